/*
 * Message-view filter tabs. All four tab sprites are reset to cyan, the chosen one turns white,
 * and the message list switches to that type. Entering the message view activates this bar and
 * selects the all-messages tab, while other views deactivate it.
 */
using UnityEngine;

public class Friend_BG_TopBar_MessageButtonManager : MonoBehaviour {

	public UIFilledSprite n_SpriteAll;
	public UIFilledSprite n_SpriteSystem;
	public UIFilledSprite n_SpriteFriend;
	public UIFilledSprite n_SpriteFight;
	
	public UIPanel n_MessageUIPanel;
	
	private Friend_MessageCreateListCellManager n_MessageCreateListCellManager;

	
	
	public void F_SetTopBarStatus(Friend_MainUIPanelManager.Friend_MainUIType n_UIType){
		
		// Found on the first status change. F_SetTopBarStatus must run once before
		// F_ButtonFunction, which uses this reference.
		if(n_MessageCreateListCellManager == null){
			n_MessageCreateListCellManager = GameObject.FindGameObjectWithTag("FriendPanelManager").GetComponent<FriendManager>().n_MainUIPanel.GetComponent<Friend_MainUIPanelManager>().n_MessageListScrollPanel.GetComponent<Friend_MessageCreateListCellManager>();
		}
		
		if(n_UIType == Friend_MainUIPanelManager.Friend_MainUIType.MessageUI){
			
			this.gameObject.SetActiveRecursively(true);
			F_ButtonFunction(FriendDB.ParseXMLType.FriendMessageType);
			
		}else{
			
			this.gameObject.SetActiveRecursively(false);	
		}
	}
	
	public void F_ButtonFunction(FriendDB.ParseXMLType n_ButtonType){
		
		// Colour (0,1,1,1) is cyan for unselected tabs and (1,1,1,1) white marks the chosen one. A
		// type outside the four cases leaves all tabs cyan but still switches the list.
		n_SpriteAll.color = new Color(0,1,1,1);
		n_SpriteSystem.color = new Color(0,1,1,1);
		n_SpriteFriend.color = new Color(0,1,1,1);
		n_SpriteFight.color = new Color(0,1,1,1);
		
        switch(n_ButtonType)
        {
            case FriendDB.ParseXMLType.FriendMessageType :
            {
			    n_SpriteAll.color = new Color(1,1,1,1);
			    break;
            }

            case FriendDB.ParseXMLType.FriendMessageSystemType:
            {
                n_SpriteSystem.color = new Color(1,1,1,1);
			    break;
            }
                
            case FriendDB.ParseXMLType.FriendMessageFightType:
            {
			    n_SpriteFight.color = new Color(1,1,1,1);
			    break;
            }

            case FriendDB.ParseXMLType.FriendMessageFriendType:
            {
			    n_SpriteFriend.color = new Color(1,1,1,1);
			    break;
            }
            
        }
		
		n_MessageCreateListCellManager.F_ChangeListTypeButton(n_ButtonType);
	}
}
