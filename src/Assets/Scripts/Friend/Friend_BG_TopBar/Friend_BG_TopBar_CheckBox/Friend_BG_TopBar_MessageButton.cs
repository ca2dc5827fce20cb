/*
 * On click, walks from the tagged friend panel through the main and background panel managers to
 * the message button manager, and applies this button's list type.
 */
using UnityEngine;

public class Friend_BG_TopBar_MessageButton : MonoBehaviour {
	
	public FriendDB.ParseXMLType n_ButtonType;

	
	private void OnClick(){
		GameObject.FindGameObjectWithTag("FriendPanelManager").GetComponent<FriendManager>().n_MainUIPanel.GetComponent<Friend_MainUIPanelManager>().n_BGPanel.GetComponent<Friend_MainUIPanel_BGPanelManager>().n_TopBarMessageManager.F_ButtonFunction(n_ButtonType);
	}
}
