/*
 * Handles adding the sender of a system message as a friend. A click sends a FriendAdd request
 * with a completion callback and also marks the message read. The callback only sets a flag, and
 * the next Update reads the first value of the FriendAddCountType result. "1" refreshes the top
 * bar tips, shows string 209 and asks the owner to remove this cell through the delegate. "2", "3"
 * and "4" only show strings 204, 206 and 205. Any other value shows nothing.
 */
using UnityEngine;

public class Friend_MessageListCell_ItemButton_System : MonoBehaviour 
{
    private string n_FriendAccount;
    private string n_MessageID;
    private AlertMgr n_AlertManager;
    private FriendDB m_FriendDB;
    private DBManager n_DBManager;
    private CustomDelegate.AppDelegate n_AppDelegate;
    private bool n_beNetFinish = false;
	public GameObject n_TipsPrefab;
	/// <summary>
	/// Optional; when set, it is called with n_RemoveDataIndex after a "1" result.
	/// </summary>
	private CustomDelegate.ReturnCellIndex n_RemoveCellDelegate;
	/// <summary>
	/// Position passed back to the remove delegate; F_SetDataIndex can change it without resetting
	/// the rest of the data.
	/// </summary>
	private int n_RemoveDataIndex;

	
	void Update()
    {
        if (n_beNetFinish)
        {
            // Cleared first, so the result is handled only once per response.
            n_beNetFinish = false;
			// Each branch reads the result again and compares its first element as a string.
			// Example: a result starting with "1" takes this branch and no other.
			if (m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendAddCountType)[0].ToString().Equals("1"))
			{
				GameObject m_FriendPanel = GameObject.FindGameObjectWithTag("FriendPanelManager");
				// The friend panel may be missing; the top bar is refreshed only when it is found.
				if (m_FriendPanel)
				{
					m_FriendPanel.GetComponent<FriendManager>().n_MainUIPanel.GetComponent<Friend_MainUIPanelManager>().F_ReflashTopBarTips();
				}
				// The tips panel is initialised before each tip is shown.
				GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>().F_InitTipsPanel();
				GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>().F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(209), -70, false, null);
				if (n_RemoveCellDelegate != null)
				{
					n_RemoveCellDelegate(n_RemoveDataIndex);
				}
			}
			else if(m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendAddCountType)[0].ToString().Equals("2"))
			{
				GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>().F_InitTipsPanel();
				GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>().F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(204), -70, false, null);
			}
			else if(m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendAddCountType)[0].ToString().Equals("3"))
			{
				GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>().F_InitTipsPanel();
				GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>().F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(206), -70, false, null);
			}
			else if(m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendAddCountType)[0].ToString().Equals("4"))
			{
				GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>().F_InitTipsPanel();
				GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>().F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(205), -70, false, null);
			}
        }
    }

	private void OnClick()
	{
		if (null == n_AlertManager)
		{
			n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}
		// DBManager is cached after the first lookup, but m_FriendDB is read from it again on
		// every click.
		if (null == n_DBManager)
		{
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		if (null != n_DBManager)
		{
			m_FriendDB = n_DBManager.m_FriendDB;
		}
        if (null == n_AppDelegate)
        {
			n_AppDelegate = new CustomDelegate.AppDelegate(F_NetFinish);
        }
        // The message ID is handed to FriendDB before the FriendAdd request that follows.
        m_FriendDB.F_SetAddFriendMessageID(n_MessageID);
        m_FriendDB.F_SetPostValue("&playerAccount=" + n_FriendAccount);
        m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendAdd, n_AppDelegate);
        m_FriendDB.F_SetPostValue("&id=" + n_MessageID);
        m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendMessageReaded, null);
	}

	/// <summary>
	/// The delegate and index default to none and 0, so callers without a list to update can leave
	/// them out.
	/// </summary>
	public void F_SetMessageData(string nData, string nAccount, string nMessageID, CustomDelegate.ReturnCellIndex nDelegate = null, int nDataIndex = 0)
    {
        // An empty account is replaced by a fixed placeholder; the name argument is not stored.
        if (nAccount.Equals(string.Empty))
        {
            n_FriendAccount = "1213123";
        }
        else
        {
            n_FriendAccount = nAccount;
        }
        n_MessageID = nMessageID;
		n_RemoveCellDelegate = nDelegate;
		n_RemoveDataIndex = nDataIndex;
    }

	public void F_SetDataIndex(int nIndex = 0)
	{
		n_RemoveDataIndex = nIndex;
	}

    public void F_NetFinish()
    {
        n_beNetFinish = true;
    }
}
