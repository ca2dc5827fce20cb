/*
 * On click, closes the drop-down menu, but only if the linked item button reports it open. It
 * clears that flag and asks the list's cell manager to move the cells back from this item's index.
 */
using UnityEngine;

public class Friend_MessageListCell_Item_DropDownMenu_HideMenuButton : MonoBehaviour 
{
    public Friend_MessageListCell_Item_System_Button n_Button;
    private int n_ButtonIndex;

    private void OnClick()
    {
        // The guard stops a second click from starting another close.
        if (n_Button.F_GetShowMenuSignStatus())
        {
            n_Button.F_SetShowMenuSignStatus(false);
			GameObject l_DataManager = GameObject.FindGameObjectWithTag("DataManager");
			l_DataManager.GetComponent<FriendManager>().n_MainUIPanel.GetComponent<Friend_MainUIPanelManager>().n_MessageListScrollPanel.GetComponent<Friend_MessageCreateListCellManager>().F_BackCell(n_ButtonIndex);
        }
    }

	public void F_SetButtonIndex(int nIndex)
	{
		n_ButtonIndex = nIndex;
	}
}
