/*
 * Shows the add-friend button and search bar, with their children, only in the add-friend view. It
 * hides them in every other view, including LastUI and SearchUI.
 */
using UnityEngine;

public class Friend_BG_TopBar_AddFriendManager : MonoBehaviour {

	public GameObject n_Button;
	public GameObject n_SearchBar;
	
	public void F_SetTopBarStatus(Friend_MainUIPanelManager.Friend_MainUIType n_UIType){
		
		if(n_UIType == Friend_MainUIPanelManager.Friend_MainUIType.AddFriendUI){
			
			n_Button.SetActiveRecursively(true);
			n_SearchBar.SetActiveRecursively(true);
			
		}else{
			n_Button.SetActiveRecursively(false);
			n_SearchBar.SetActiveRecursively(false);
		}
	}
}
