/*
 * Holds a list cell's friend name and account, set by F_SetListCellData. F_FunctionButton opens
 * the invite prefab as an alert with "name,account" as its text.
 */
using UnityEngine;

public class Friend_ListCell_InviteFriend_ButtonManager : MonoBehaviour
{
    public GameObject n_Friend_InviteFriend_Prefab;

    private string n_FriendName;

    private string n_FriendAccount;

    public void F_FunctionButton()
    {
        // If F_SetListCellData was never called, both fields are null and the text is just ",".
        string temp = n_FriendName + "," + n_FriendAccount;
        GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(n_Friend_InviteFriend_Prefab, temp, null, null, string.Empty);
    }

    public void F_SetListCellData(string nName, string nAccount)
    {
        n_FriendName = nName;
        n_FriendAccount = nAccount;
    }
}
