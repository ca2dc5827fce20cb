/*
 * Requests a friend's details when the cell's button is pressed, then shows them in an alert.
 * F_SetFriendData must run first to store the name and account. F_FunctionButton finds the DB and
 * alert managers by tag on first use, posts the account and sends an async FriendDetail request.
 * The completion callback only raises a flag, and the next Update clears it and opens the detail
 * prefab with "name,account" as its text.
 */
using UnityEngine;

public class Friend_ListCell_ButtonManager : MonoBehaviour
{
    public GameObject n_Friend_MainUI_DetailPrefab;

    private string n_FriendName;

    private string n_FriendAccount;

    private DBManager n_DBManager;
    private AlertMgr n_AlertManager;
    private CustomDelegate.AppDelegate n_AppDelegate = null;
    /// <summary>
    /// Set by F_NetFinish and consumed once in Update, so the alert opens from Update rather than
    /// inside the request callback.
    /// </summary>
    private bool n_beNetFinish = false;

    void Update()
    {
        if (n_beNetFinish)
        {
            n_beNetFinish = false;
            n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
            n_AlertManager.F_ShowAlert(n_Friend_MainUI_DetailPrefab, n_FriendName + "," + n_FriendAccount, null, null, string.Empty);
        }
    }

    public void F_FunctionButton()
    {
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (n_AlertManager == null)
        {
            n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }
        if (n_AppDelegate == null)
        {
            n_AppDelegate = F_NetFinish;
        }
        n_DBManager.m_FriendDB.F_SetPostValue("&friendAccount=" + n_FriendAccount);
        n_DBManager.m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendDetail, n_AppDelegate);
    }

    public void F_SetFriendData(string nName, string nAccount)
    {
        n_FriendName = nName;
        n_FriendAccount = nAccount;
    }

    private void F_NetFinish()
    {
        n_beNetFinish = true;
    }
}
