/*
 * Forwards clicks on this object to the assigned TipTiShi's OnTiShiClick.
 */
using UnityEngine;
public class OtherTipsButton : MonoBehaviour
{
    public TipTiShi n_TipTiShi;
    void OnClick()
    {
        Debug.Log("xxxx");
        n_TipTiShi.OnTiShiClick();
    }
}
