/*
 * On click, sends a revenge request for the sender's account with a completion callback, then a
 * separate read-mark for the message. The callback only sets a flag. The next Update clears it,
 * acknowledges the alert manager with OK and opens the revenge detail alert with name and account.
 * All UI work on the response therefore happens inside Update.
 */
using UnityEngine;

public class Friend_MessageListCell_ItemButton_Revenge : MonoBehaviour 
{
    public GameObject n_RevengeDetailPrefab;
    private string n_FriendName;
    private string n_FriendAccount;
    private string n_MessageID;
    private AlertMgr n_AlertManager;
    private FriendDB m_FriendDB;
    private CustomDelegate.AppDelegate n_AppDelegate;
    private bool n_beNetFinish = false;
	
	void Update()
    {
        if (n_beNetFinish)
        {
            n_beNetFinish = false;
            // Acknowledge with OK before showing the detail alert.
            n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
            // Example: "Ann,1001"; the message ID is not passed on.
            string m_Data = n_FriendName + "," + n_FriendAccount; 
            n_AlertManager.F_ShowAlert(n_RevengeDetailPrefab, m_Data, null, null, string.Empty);
        }
    }

	private void OnClick()
	{
        if (null == n_AlertManager)
        {
            n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }
        if (m_FriendDB == null)
        {
            m_FriendDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FriendDB;
        }
        if (null == n_AppDelegate)
        {
            // Created once and reused, so every revenge request reports back to this same method.
            n_AppDelegate = new CustomDelegate.AppDelegate(F_NetFinish);
        }
        // Each post value is set just before its own request, in the order account then ID.
        m_FriendDB.F_SetPostValue("&playerAccount=" + n_FriendAccount);
        m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendRevenge, n_AppDelegate);
        m_FriendDB.F_SetPostValue("&id=" + n_MessageID);
        m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendMessageReaded, null);
	}

    public void F_SetMessageData(string nData, string nAccount, string nMessageID)
    {
        n_FriendName = nData;
        n_FriendAccount = nAccount;
        n_MessageID = nMessageID;
    }

    public void F_NetFinish()
    {
        n_beNetFinish = true;
    }
}
