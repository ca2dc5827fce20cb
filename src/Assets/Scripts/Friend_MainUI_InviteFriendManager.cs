/*
 * Shows the invite popup for one player and sends the invite. F_BtnInvite posts the account and
 * the frinendInv text as a FriendInvite request, and its callback only raises a flag that Update
 * handles on the next frame. A first result of "1" closes the alert with OK and shows the
 * add-friend tip; any other result only logs.
 */
using UnityEngine;
using CustomDelegate;

/// <summary>
/// 邀请好友界面 (添加好友列表、搜索结果点击玩家后弹出): 发送好友邀请 INVITE_FRIEND
/// 参数: 昵称,账号
/// </summary>
public class Friend_MainUI_InviteFriendManager : IAlertBase
{
    public UILabel nickName;
    public string frinendInv;

    string n_FriendAccount;

    bool n_beNetFinish = false;
    AppDelegate n_AppDelegate;

    DBManager n_DBManager;
    AlertMgr n_AlertManager;

    public override bool F_ShowAlert(string par)
    {
        // The parameter is read as name,account, with the account as the second field.
        string[] strs = par.Split(',');
        nickName.text = strs[0];
        n_FriendAccount = strs[1];
        return true;
    }

    void Update()
    {
        if (n_beNetFinish)
        {
            n_beNetFinish = false;
            // n_DBManager is set by then, because the flag can only be raised by a request sent
            // after FindDB in F_BtnInvite.
            if (n_DBManager.m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendInviteType)[0].ToString().Equals("1"))
            {
                Debug.Log("Invite Success");
                n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
                GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>().F_ShowAddFriendTip();
            }
            else
            {
                Debug.Log("Invite Fail");
            }
        }
    }

    public void F_BtnInvite()
    {
        FindDB();
        if (n_AppDelegate == null)
        {
            n_AppDelegate = new AppDelegate(F_NetFinish);
        }
        n_DBManager.m_FriendDB.F_SetPostValue("&playerAccount=" + n_FriendAccount + "&info=" + frinendInv);
        n_DBManager.m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendInvite, n_AppDelegate);
    }

    public void F_BtnClose()
    {
        FindDB();
        n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
    }

    void F_NetFinish()
    {
        n_beNetFinish = true;
    }

    void FindDB()
    {
        if (n_DBManager == null) n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        if (n_AlertManager == null) n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
    }
}
