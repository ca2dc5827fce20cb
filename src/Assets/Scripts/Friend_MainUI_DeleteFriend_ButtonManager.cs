/*
 * Confirms the deletion of one friend. F_SetFriendData stores the account, and the OK path posts
 * it to FriendDB as an asynchronous FriendDelete request whose completion delegate only raises a
 * flag. Update polls that flag on a later frame and reads the parsed delete result. On "1" it
 * signals OK to the alert manager and refreshes the friend list UI, and in either case it closes
 * the second tips panel. Start finds the panel manager, the FriendDB and the alert manager by tag,
 * so the OK button must not be used before Start has run.
 */
using UnityEngine;
using CustomDelegate;

public class Friend_MainUI_DeleteFriend_ButtonManager : MonoBehaviour
{
    public enum ButtonType
    {
        OK,
        Cancel
    }

    string n_FriendAccount;

    /// <summary>
    /// F_NetFinish sets this flag and Update clears it before reading the result, so each finished
    /// request is handled once.
    /// </summary>
    bool n_beNetFinish = false;
    Friend_MainUI_TipsPanelManager n_TipsPanelManager;

    FriendDB m_FriendDB;

    AppDelegate n_AppDelegate;

    AlertMgr n_AlertManager;

    void Start()
    {
        if (n_TipsPanelManager == null)
        {
            n_TipsPanelManager = GameObject.FindGameObjectWithTag("FriendPanelManager").GetComponent<Friend_MainUI_TipsPanelManager>();
        }

        if (m_FriendDB == null)
        {
            m_FriendDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FriendDB;
        }

        if (n_AppDelegate == null)
        {
            n_AppDelegate = new AppDelegate(F_NetFinish);
        }

        if (n_AlertManager == null)
        {
            n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }
    }

    void Update()
    {
        if (n_beNetFinish)
        {
            n_beNetFinish = false;
            // The first parsed entry for the delete type decides the outcome. Any value other than
            // "1" counts as failure, and the panel still closes afterwards.
            if (m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendDeleteType)[0].ToString().Equals("1"))
            {
                Debug.Log("Delete Friend Success");
                n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
                GameObject.FindGameObjectWithTag("FriendPanelManager").GetComponent<FriendManager>().n_MainUIPanel.GetComponent<Friend_MainUIPanelManager>().F_ReflashFriendUI();
            }
            else
            {
                Debug.Log("Delete Friend Fail");
            }
            n_TipsPanelManager.ClosePanel(Friend_MainUI_TipsPanelManager.PanelType.SecondPanel);
        }
    }

    public void F_ButtonFunction(ButtonType nButtonType)
    {
        switch (nButtonType)
        {
            case ButtonType.OK:
                F_OKButton();
                break;
            case ButtonType.Cancel:
                F_CancelButton();
                break;
        }
    }

    void F_OKButton()
    {
        // n_FriendAccount comes from F_SetFriendData. If that was never called, concatenating the
        // null string gives "&friendAccount=" with an empty account.
        m_FriendDB.F_SetPostValue("&friendAccount=" + n_FriendAccount);
        m_FriendDB.F_SetDeleteValue(n_FriendAccount);
        m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendDelete, n_AppDelegate);
    }

    void F_CancelButton()
    {
        n_TipsPanelManager.ClosePanel(Friend_MainUI_TipsPanelManager.PanelType.SecondPanel);
    }

    public void F_SetFriendData(string nFriendAccount)
    {
        n_FriendAccount = nFriendAccount;
    }

    void F_NetFinish()
    {
        n_beNetFinish = true;
    }
}
