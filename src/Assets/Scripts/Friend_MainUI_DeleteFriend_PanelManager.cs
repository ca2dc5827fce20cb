/*
 * Passes the first entry of the panel's init data, as a string, to the delete button manager as
 * the friend account it will delete.
 */
using UnityEngine;
using System.Collections;

public class Friend_MainUI_DeleteFriend_PanelManager : Friend_MainUI_TipsPanel 
{
    public Friend_MainUI_DeleteFriend_ButtonManager n_ButtonManager;

    public override void F_InitData(ArrayList nData = null)
    {
        n_ButtonManager.F_SetFriendData(nData[0].ToString());
    }
}
