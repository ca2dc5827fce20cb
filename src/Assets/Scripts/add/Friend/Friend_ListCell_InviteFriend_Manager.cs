/*
 * List cell for inviting a friend: F_InitData sends the name and level to the title labels, and
 * the name and account to the invite button.
 */
using UnityEngine;

public class Friend_ListCell_InviteFriend_Manager : Friend_ListCellManager 
{
    public Friend_ListCell_InviteFriend_TitleManager n_TitleManager;

    public Friend_ListCell_InviteFriend_ButtonManager n_ButtonManager;

    public override void F_InitData(string nName, string nLevel, string nAccount)
    {
        n_TitleManager.F_InitTitleManager(nName, nLevel);
        n_ButtonManager.F_SetListCellData(nName, nAccount);
    }
}
