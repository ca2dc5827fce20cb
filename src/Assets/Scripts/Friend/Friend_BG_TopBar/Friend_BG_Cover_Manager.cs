/*
 * Hides the top-bar cover button and its children while the message view is shown, and shows it
 * for every other view type.
 */
using UnityEngine;

public class Friend_BG_Cover_Manager : MonoBehaviour {
	
	public GameObject n_TopBarCoverButton;
	
	public void F_SetTopBarCoverStatus(Friend_MainUIPanelManager.Friend_MainUIType n_UIType){
		
		if(n_UIType == Friend_MainUIPanelManager.Friend_MainUIType.MessageUI){
			n_TopBarCoverButton.SetActiveRecursively(false);
		}else{
			n_TopBarCoverButton.SetActiveRecursively(true);
		}
	}
}
