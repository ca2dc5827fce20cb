/*
 * On click, finds the object tagged FriendPanelManager and follows its main UI panel to the list
 * scroll panel, which loads the next page.
 */
using UnityEngine;

public class Friend_ListCell_MoreButton : MonoBehaviour
{

    private void OnClick()
    {
        GameObject FriendPanelManager = GameObject.FindGameObjectWithTag("FriendPanelManager");
        FriendPanelManager.GetComponent<FriendManager>().n_MainUIPanel.GetComponent<Friend_MainUIPanelManager>().n_ListScrollPanel.GetComponent<Friend_CreateListCellManager>().F_MoreButton();
    }
}
