/*
 * On click, finds the friend panel through its tag and asks the main panel manager to return to
 * the last remembered view.
 */
using UnityEngine;

public class Friend_BG_TopBar_AddFriend_BackButton : MonoBehaviour {

	private void OnClick(){
		GameObject.FindGameObjectWithTag("FriendPanelManager").GetComponent<FriendManager>().n_MainUIPanel.GetComponent<Friend_MainUIPanelManager>().F_FriendChangeUI(Friend_MainUIPanelManager.Friend_MainUIType.LastUI);
    }	
	
}
