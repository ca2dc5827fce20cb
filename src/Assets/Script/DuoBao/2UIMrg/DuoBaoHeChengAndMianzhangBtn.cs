/*
 * A button that starts the He2Cheng2, Shou1Bao2 or Mian2Zhang4 action, chosen by emBtnType set in
 * the inspector. The first two send a log request and then hand the work to
 * DuoBaoHeChengAndMianzhangBtnMgr, passing delegates built in Start so the manager can call back
 * here after the network reply is processed. A MianZhan_DuoBao event only sets a flag, and the
 * next Update does the redraw.
 */
using UnityEngine;

public class DuoBaoHeChengAndMianzhangBtn : EventHandler 
{
	// 点击领取的按钮类型
	public enum EM_BtnType
	{
		He2Cheng2	= 1,// 合成
		Shou1Bao2	= 2,// 收宝
		Mian2Zhang4 = 3,// 免战
	}

	public GameObject HeChengAndMianZhang_Mgr;//小牌子管理器	
	private GameObject m_DBManager;//数据管理器

	public GameObject BasicUI_Mgr;

	private bool Is_refreshUI = false;
	
	public EM_BtnType emBtnType;
	void Update()
	{
		
		// HandleEventMsg only raises this flag, so the redraw runs once per event on the next
		// frame; Find_m_DBManager runs first so the callbacks can read m_DBManager.
		if(Is_refreshUI)	// 当收到升级消息后重新刷新
		{
			Find_m_DBManager();
			BasicUI_Mgr.GetComponent<BasicUIMgr_Duobao>().F_RefUILayer();
			Is_refreshUI = false;
		}
	}
	//点击合成，再次刷新画面的delegate函数
	private void F_beReflashLable()
	{
		BasicUI_Mgr.GetComponent<BasicUIMgr_Duobao>().F_RefUILayer();
	}
	CustomDelegate.AppDelegate n_AppDelegate;
	bool n_beReflashLayer = false;
	
	//点击领取网络返回
	CustomDelegate.AppDelegate n_ShouBaoAppDelegate;
	bool n_beShouBaoStatus = false;
	/// <summary>
	/// Given to the manager as the Shou1Bao2 finish callback: it reads the animation parameter from
	/// the fighting data, shows the collect-success alert with it, then redraws the fragment layer
	/// and the scroll layer's item types.
	/// </summary>
	private void F_beShouBaoReflash()
	{
		string garbage = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_GetPlayAnimNeedPar();
		GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(AlertMgr.EM_AlertStyle.Anim_ShouQuSucess,garbage);
		BasicUI_Mgr.GetComponent<BasicUIMgr_Duobao>().F_RefUILayer();
		GameObject.Find("4ScrollLayer_Mgr").GetComponent<ScrollLayerMgr>().F_Show_UpdateBaoWuType();
	}
	void OnClick()
	{
		// F_beShouBaoReflash reads m_DBManager without a lookup of its own, so the manager has to
		// be found here before the request goes out.
		Find_m_DBManager();
		switch (emBtnType) 
		{
		case EM_BtnType.He2Cheng2://右下角的合成法宝
			// 添加新系统开启日志
			string url = "user_action?type=send&start_action_type=207&start_times=1";	// 合成
			GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>().F_SendRequestAsyncToLog(url);
			// If n_AppDelegate is null, the manager keeps the finish callback it stored on an
			// earlier click.
			HeChengAndMianZhang_Mgr.GetComponent<DuoBaoHeChengAndMianzhangBtnMgr>().F_HeChengBtn(n_AppDelegate);
			break;

		case EM_BtnType.Shou1Bao2://右下角的收宝方法
			// 添加新系统开启日志
			string url2 = "user_action?type=send&start_action_type=208&start_times=1";	// 收宝
			GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>().F_SendRequestAsyncToLog(url2);
			HeChengAndMianZhang_Mgr.GetComponent<DuoBaoHeChengAndMianzhangBtnMgr>().F_ShouBaoBtn(n_ShouBaoAppDelegate);
			break;

		case EM_BtnType.Mian2Zhang4://左下角的免战方法
			HeChengAndMianZhang_Mgr.GetComponent<DuoBaoHeChengAndMianzhangBtnMgr>().F_MianZhangBtn();
			break;
		
		default:
			Debug.LogError(0);
			break;
		}
	}
	
	// 事件响应
	public override void HandleEventMsg (EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
	{
		// 初始化操作
		Is_refreshUI = true;
	}
	
	// 查找系统管理器
	private void Find_m_DBManager()
	{
		if(m_DBManager == null)
		{
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
		}
	}
	
	void Start()
	{
		// Registering for MianZhan_DuoBao is what lets HandleEventMsg flag the redraw.
		RegisterEventHandle(EM_GAMEEVENT.MianZhan_DuoBao);
		
		// Each delegate is built once and reused, so every click hands the manager the same
		// instance.
		if(this.n_AppDelegate == null)
		{
			this.n_AppDelegate = new CustomDelegate.AppDelegate(this.F_beReflashLable);
		}

		if(this.n_ShouBaoAppDelegate == null)
		{
			this.n_ShouBaoAppDelegate = new CustomDelegate.AppDelegate(this.F_beShouBaoReflash);
		}
	}
	void OnDestroy()
	{
		UnregisterNetEvent(EM_GAMEEVENT.MianZhan_DuoBao);
	}
}
