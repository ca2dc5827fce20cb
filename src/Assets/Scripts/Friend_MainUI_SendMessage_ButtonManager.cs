/*
 * Sends a message to a friend. F_SetPostValue stores the target account, and OK posts the input
 * text as a FriendSendMessage request only when it is non-empty, telling NetManager through
 * F_ShowSendFriendMsg whether a message went out. The completion delegate only raises a flag.
 * Update later reads the parsed result, signals OK to the alert manager on "1", and always closes
 * the second tips panel. Start finds the panel manager and FriendDB by tag, so OK must not be
 * pressed before Start has run.
 */
using UnityEngine;
using CustomDelegate;
public class Friend_MainUI_SendMessage_ButtonManager : MonoBehaviour {

    public enum ButtonType
    {
        OK,
        Cancel
    }

    public UIInput n_InputMessage;

    string n_Account;

    /// <summary>
    /// Cleared in Update before the result is read, so each completion is handled once.
    /// </summary>
    bool n_beNetFinish = false;
    Friend_MainUI_TipsPanelManager n_TipsPanelManager;

    AppDelegate n_AppDelegate;

    FriendDB m_FriendDB;

    void Start()
    {
        if (n_TipsPanelManager == null)
        {
            n_TipsPanelManager = GameObject.FindGameObjectWithTag("FriendPanelManager").GetComponent<Friend_MainUI_TipsPanelManager>();
        }
        if (n_AppDelegate == null)
        {
            n_AppDelegate = new AppDelegate(F_NetFinish);
        }
        if (m_FriendDB == null)
        {
            m_FriendDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FriendDB;
        }
    }

    void Update()
    {
        if (n_beNetFinish)
        {
            n_beNetFinish = false;
            // Any first entry other than "1" counts as failure, and the panel closes either way.
            if (m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendSendMessageType)[0].ToString().Equals("1"))
            {
                Debug.Log("Send Message Success");
                GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
            }
            else
            {
                Debug.Log("Send Message Fail");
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
        NetManager nNetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
        // An empty input sends nothing and leaves the panel open, and NetManager is told false.
        if (n_InputMessage.text.Length > 0)
        {
            m_FriendDB.F_SetPostValue("&friendAccount=" + n_Account + "&info=" + n_InputMessage.text);
            m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendSendMessage, n_AppDelegate);
            nNetManager.F_ShowSendFriendMsg(true);
        }
        else
        {
            nNetManager.F_ShowSendFriendMsg(false);            
        }
    }

    void F_CancelButton()
    {
        n_TipsPanelManager.ClosePanel(Friend_MainUI_TipsPanelManager.PanelType.SecondPanel);
    }

    public void F_SetPostValue(string nAccount)
    {
        n_Account = nAccount;
    }

    void F_NetFinish()
    {
        n_beNetFinish = true;
    }
}
