/*
 * Fans top-bar calls from the main friend panel out to its sub-managers. A view change updates the
 * top bar, add-friend bar, message tabs and both cover managers in that order. The tip calls go
 * only to the top-bar manager.
 */
using UnityEngine;

public class Friend_MainUIPanel_BGPanelManager : MonoBehaviour {

		public Friend_BG_TopBar_Manager n_TopBarManager;
	
		public Friend_BG_TopBar_AddFriendManager n_TopBarAddFriendManager;
	
		public Friend_BG_TopBar_MessageButtonManager n_TopBarMessageManager;
	
		public Friend_BG_Cover_Manager n_CoverManager;		
		public Friend_BG_Cover_Manager_Message n_CoverManager_Message;
	
	
	public void F_SetTopBarStatus(Friend_MainUIPanelManager.Friend_MainUIType n_UIType){
		n_TopBarManager.F_SetTopBarStatus(n_UIType);
		n_TopBarAddFriendManager.F_SetTopBarStatus(n_UIType);
		n_TopBarMessageManager.F_SetTopBarStatus(n_UIType);
		
		n_CoverManager.F_SetTopBarCoverStatus(n_UIType);
		n_CoverManager_Message.F_SetTopBarCoverStatus(n_UIType);
	}
	
	public void F_SetTopBarTips(){
		n_TopBarManager.F_SetTopBarTips();
	}
	
	public void F_SetTopBarMessageTips(){
		n_TopBarManager.F_SetTopBarMessageTips();
	}
}
