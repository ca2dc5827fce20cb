/*
 * Fills the friend detail popup and routes its buttons. F_ShowAlert parses the name and account
 * from the alert parameter and reads the first friend-detail record already held by FriendDB for
 * the card image and the attack and defense counts. Viewing the formation sends an asynchronous
 * request whose callback only raises a flag; Update then opens the formation sub-panel. The
 * message and delete buttons close any open sub-panel before opening theirs, and close returns
 * forgo to the alert manager.
 */
using UnityEngine;
using System.Collections;
using CustomDelegate;

/// <summary>
/// 好友详细界面 (好友列表点击好友后弹出): 显示将领、昵称、战力、守力; 查看阵容、发送消息、删除好友
/// 参数: 昵称,账号 (好友详细数据由 FRIEND_DETAIL 先取得)
/// </summary>
public class Friend_MainUI_DetailManager : IAlertBase
{
    public GameObject cardId;
    public UILabel nickName;
    public UILabel atk;
    public UILabel def;

    public GameObject Friend_MainUI_FormationMessage_SecondPanel;
    public GameObject Friend_MainUI_SendMessage_SecondPanel;
    public GameObject Friend_MainUI_DeleteFriend_SecondPanel;

    string n_FriendName;
    string n_FriendAccount;

    bool n_beNetFinish = false;
    AppDelegate n_AppDelegate;

    DBManager n_DBManager;
    AlertMgr n_AlertManager;
    Friend_MainUI_TipsPanelManager n_TipsPanelManager;

    public override bool F_ShowAlert(string par)
    {
        FindDB();
        string[] strs = par.Split(',');
        n_FriendName = strs[0];
        n_FriendAccount = strs[1];

        // Uses index 0 of the detail list, so the detail request must have completed before this
        // alert is shown.
        FriendNetDataType.FriendDetailData nDetail = (FriendNetDataType.FriendDetailData)n_DBManager.m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendDetailType)[0];
        string nPic = n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(int.Parse(nDetail.n_CardID)).pic;
        n_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(cardId, nPic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
        nickName.text = n_FriendName;
        atk.text = nDetail.n_ATKCount;
        def.text = nDetail.n_DEFCount;
        return true;
    }

    void Update()
    {
        if (n_beNetFinish)
        {
            n_beNetFinish = false;
            // The formation panel receives only the account, while the message panel below gets
            // the name and then the account.
            ArrayList nData = new ArrayList();
            nData.Add(n_FriendAccount);
            n_TipsPanelManager.ClosePanel(Friend_MainUI_TipsPanelManager.PanelType.SecondPanel);
            n_TipsPanelManager.F_InitSecondPanel(Friend_MainUI_FormationMessage_SecondPanel, nData);
        }
    }

    public void F_BtnLookOver()
    {
        FindDB();
        if (n_AppDelegate == null)
        {
            n_AppDelegate = new AppDelegate(F_NetFinish);
        }
        n_DBManager.m_FriendDB.F_SetPostValue("&friendAccount=" + n_FriendAccount);
        n_DBManager.m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendFormation, n_AppDelegate);
    }

    public void F_BtnSendMessage()
    {
        FindDB();
        ArrayList nData = new ArrayList();
        nData.Add(n_FriendName);
        nData.Add(n_FriendAccount);
        n_TipsPanelManager.ClosePanel(Friend_MainUI_TipsPanelManager.PanelType.SecondPanel);
        n_TipsPanelManager.F_InitSecondPanel(Friend_MainUI_SendMessage_SecondPanel, nData);
    }

    public void F_BtnDelete()
    {
        FindDB();
        ArrayList nData = new ArrayList();
        nData.Add(n_FriendAccount);
        n_TipsPanelManager.ClosePanel(Friend_MainUI_TipsPanelManager.PanelType.SecondPanel);
        n_TipsPanelManager.F_InitSecondPanel(Friend_MainUI_DeleteFriend_SecondPanel, nData);
    }

    public void F_BtnClose()
    {
        FindDB();
        n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
    }

    void F_NetFinish()
    {
        // Runs when the request completes; it only sets a flag, and Update does the UI work on its
        // next frame.
        n_beNetFinish = true;
    }

    void FindDB()
    {
        // Each lookup runs only while its cached reference is still null.
        if (n_DBManager == null) n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        if (n_AlertManager == null) n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        if (n_TipsPanelManager == null) n_TipsPanelManager = GameObject.FindGameObjectWithTag("FriendPanelManager").GetComponent<Friend_MainUI_TipsPanelManager>();
    }
}
