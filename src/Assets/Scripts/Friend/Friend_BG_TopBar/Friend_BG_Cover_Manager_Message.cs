/*
 * In the message view this enables the cover button's collider and the first UISprite found on it
 * or its children, so it is clickable and visible. Other views disable both, and the GameObject
 * itself stays active.
 */
using UnityEngine;

public class Friend_BG_Cover_Manager_Message : MonoBehaviour {

	public GameObject n_TopBarCoverButton;
	
	public void F_SetTopBarCoverStatus(Friend_MainUIPanelManager.Friend_MainUIType n_UIType){
		
		if(n_UIType == Friend_MainUIPanelManager.Friend_MainUIType.MessageUI){
			
			n_TopBarCoverButton.GetComponent<BoxCollider>().enabled = true;
			n_TopBarCoverButton.GetComponentInChildren<UISprite>().enabled = true;
			
		}else{
			
			n_TopBarCoverButton.GetComponent<BoxCollider>().enabled = false;
			n_TopBarCoverButton.GetComponentInChildren<UISprite>().enabled = false;
		}
	}
}
