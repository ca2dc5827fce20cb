using UnityEngine;

public class ShopManager : MonoBehaviour {

    public GameObject n_MainUIPanel;

    // Use this for initialization
    void Start()
    {
    }
}
