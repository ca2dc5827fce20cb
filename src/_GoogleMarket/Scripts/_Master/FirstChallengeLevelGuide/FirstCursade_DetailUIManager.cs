using UnityEngine;

public class FirstCursade_DetailUIManager : MonoBehaviour {

	
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
