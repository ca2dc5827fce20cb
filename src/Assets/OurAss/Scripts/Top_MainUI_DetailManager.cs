/*
 * Detail popup for one leaderboard entry. F_ShowAlert parses an index into the top list, shows
 * that player's card picture, nickname, attack and defence, and remembers the account.
 * F_BtnLookOver posts the account to the friend database and sends an async friend-formation
 * request whose callback, F_NetFinish, only sets a flag. Update then consumes the flag, closes the
 * second tips panel and reopens it with the account, attack and defence. FindDB caches managers by
 * tag and is called at the start of each entry point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Top_MainUI_DetailManager : IAlertBase 
{
	private AlertMgr script_AlertMgr; 		//警告脚本
	private DBManager script_DBManager;		//数据处理脚本  
	private AtlasManager script_AtlasManager; //图集资源管理脚本
	private Friend_MainUI_TipsPanelManager script_TipsPanelManager; //控制弹出信息面板的控制脚本
	private string account; //玩家账号	
	
	public GameObject cardId;      			//将领
	public UILabel nickName;  				//昵称
	public UILabel atk;						//战力
	public UILabel def;						//守力
	
	public GameObject InviteFriendMgr;      // 邀请好友按钮
	public GameObject Friend_MainUI_FormationMessage_SecondPanel; //初始化的界面 
	
	private CustomDelegate.AppDelegate n_AppDelegate; 
	private bool n_beNetFinish;

	public override bool F_ShowAlert(string par)
	{
		FindDB();
		// The parameter must parse as an integer and index into the current top list, or the
		// lookups below throw.
		int nIndex = int.Parse(par);

		List<TopDB.TopContent> list = script_DBManager.m_TopDB.F_getList_TopContent();		
		account = list[nIndex].account;		
		int Card_ID = 0;
		Card_ID = list[nIndex].cardId;
		
		// The card id must have a general config entry, since the result is dereferenced directly.
		string strName = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(Card_ID).pic;
		script_AtlasManager.F_ChangeCardAtlas(cardId, strName, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
		nickName.text = list[nIndex].nickName;
		atk.text = list[nIndex].atk;
		def.text = list[nIndex].def;
		return true;
	}
	
	/// <summary>
	/// Retargets the invite button's UIButtonMessage so that a click calls func on target.
	/// </summary>
	public void InitInviteFriendBtn(string func, GameObject target)
	{
		InviteFriendMgr.GetComponentInChildren<UIButtonMessage>().target = target;
		InviteFriendMgr.GetComponentInChildren<UIButtonMessage>().functionName = func;
	}

	public void HideInviteFriendBtn()
	{
		InviteFriendMgr.gameObject.SetActive(false);
	}
	
	void Update () 
	{
        //初始化查看阵型的界面的卡牌
        if (n_beNetFinish)
        {
            // Cleared first, so each response rebuilds the panel only once.
            n_beNetFinish = false;

            // Passed in the order account, attack, defence.
            ArrayList alist = new ArrayList();
            alist.Add(account);
            alist.Add(atk.text);
            alist.Add(def.text);

            // The old second panel is closed before the new one is built.
            script_TipsPanelManager.ClosePanel(Friend_MainUI_TipsPanelManager.PanelType.SecondPanel);
            script_TipsPanelManager.F_InitSecondPanel(Friend_MainUI_FormationMessage_SecondPanel, alist);
        }
	}

	public void F_BtnClose()  //离开界面 点击按钮
	{
		FindDB();
		script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
	}
	
	public void F_BtnLookOver() 
    {
		FindDB();
        Debug.Log("______F_BtnLookOver______::;   "+account);
        // The callback delegate is created once and reused for later requests.
        if (n_AppDelegate == null)
        {
            n_AppDelegate = new CustomDelegate.AppDelegate(F_NetFinish);
        }
		// The post value, which carries the selected account, is set before the request that sends
		// it.
		script_DBManager.m_FriendDB.F_SetPostValue("&friendAccount=" + account);
        script_DBManager.m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendFormation, n_AppDelegate);	
	}

    public void F_NetFinish()
    {
        // Only raises the flag; the panel work is done later in Update.
        n_beNetFinish = true;
    }
	
	private void FindDB()
	{
		if (script_DBManager == null) script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		if (script_AtlasManager == null) script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
		if (script_AlertMgr == null) script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		if (script_TipsPanelManager == null) script_TipsPanelManager = GameObject.FindGameObjectWithTag("PaihanbangManager").GetComponent<Friend_MainUI_TipsPanelManager>();
	}
}
