/*
 * On click, opens the send-message alert prefab and passes it the sender name, account and message
 * ID joined into one comma-separated string.
 */
using UnityEngine;

public class Friend_MessageListCell_ItemButton_Reply : MonoBehaviour 
{
    public GameObject n_SendMessagePrefab;
    private string n_FriendName;
    private string n_FriendAccount;
    private string n_MessageID;
    private AlertMgr n_AlertManager;
    private bool n_beNetFinish = false;

    void Update()
    {
        if (n_beNetFinish)
        {
            n_beNetFinish = false; 
        }
    }

    private void OnClick()
    {
        if (null == n_AlertManager)
        {
            n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }

        // Example: name "Ann", account "1001" and ID "77" give "Ann,1001,77".
        string nData = n_FriendName + "," + n_FriendAccount + "," + n_MessageID;    

        n_AlertManager.F_ShowAlert(n_SendMessagePrefab, nData, null, null, string.Empty);
    }

    public void F_SetMessageData(string nData, string nAccount, string nMessageID)
    {
        n_FriendName = nData;
        // An empty account or message ID is replaced by a fixed placeholder string. A null
        // argument throws here, because Equals is called on it.
        if (nAccount.Equals(string.Empty))
        {
            n_FriendAccount = "53153110";
        }
        else
        {
            n_FriendAccount = nAccount;
        }
        if (nMessageID.Equals(string.Empty))
        {
            n_MessageID = "53153110";
        }
        else
        {
            n_MessageID = nMessageID;
        }
    }

    public void F_NetFinish()
    {
        n_beNetFinish = false;
    }
}
