using UnityEngine;

public class PUR_ListPanel_PowerUpCardMakeSureButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
