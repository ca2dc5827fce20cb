/*
 * Main-menu panel for the player's basic details. Awake exposes the component through a static
 * instance. showView fills level, nickname, silver and cash from DBManager, then shows HP,
 * experience and MP as "current / limit", with limits taken per level from the game config. Update
 * redraws the panel when DelegateMgr reports a player info change, or when another script sets
 * IsUpdateView. Start and showView both raise the PlayerInfoChange event through DelegateMgr.
 */
using UnityEngine;

//主菜单上，基本信息管理

public class BasicPlayerInfoMgr: MonoBehaviour {
	
	public UILabel PlayerLevel;
	
	public UILabel NickName;
	public UILabel Gold;
	public UILabel Cash;
	public UIFilledSprite ExpBar;
	public UILabel HpBarFont;
	public UILabel ExpBarFont;
	public UILabel MpBarFont;
	
	private DBManager script_DBManager;
	private DelegateMgr script_DelegateMgr;

	private static BasicPlayerInfoMgr instance = null;
	
	[HideInInspector]
	public bool IsUpdateView = false;
	
	/// <summary>
	/// Returns null until some instance's Awake has run. If several exist, the one that woke last
	/// is returned.
	/// </summary>
	public static BasicPlayerInfoMgr getInstance()
	{
		return instance;
	}
	
	public BasicPlayerInfoMgr()
	{
		
	}
	
	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		FindDB();
		showView();
		
		if (script_DelegateMgr != null)
		{
			script_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange,null,null);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This relies on Start having found DelegateMgr through FindDB.
		if (script_DelegateMgr.F_Get_IsPlayerInfoChange())
		{
			showView();
		}
		
		if (IsUpdateView)
		{
			// The flag is cleared before redrawing, so one request produces one refresh.
			IsUpdateView = false;
			showView();
		}
	}
	
	/* 控制显示
	*/
	public void showView()
	{
		if ( script_DelegateMgr != null)
		{
			script_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange,null,null);
		}
		
		if (script_DBManager == null)
		{
			FindDB();
		}
		
		PlayerLevel.text = script_DBManager.m_PlayerDB.F_getPlayerLv().ToString();
		
		NickName.text = script_DBManager.m_LoginDB.F_GetLoginValue().m_strName;

		Gold.text = script_DBManager.m_PlayerDB.F_getPlayerGold().ToString();
		Cash.text = script_DBManager.m_PlayerDB.F_getPlayerCash().ToString();
		
		//用于血条显示
		int a = 0;	//level
		float b = 0;	//hp max
		float c = 0;	//limit
		float d = 0;	//ratio
		
		// The player's level selects all three limits used below.
		a = script_DBManager.m_PlayerDB.F_getPlayerLv();
		b = script_DBManager.m_PlayerDB.F_getPlayerHp();
		c = script_DBManager.m_ConfigDB.m_GameConfig.F_getLimitHp(a);
		HpBarFont.text = b.ToString() + " / " + c.ToString();
		
		b = script_DBManager.m_PlayerDB.F_getPlayerExp();
		c = script_DBManager.m_ConfigDB.m_GameConfig.F_getLimitExp(a);
		// The values are floats, so this is not integer division. For example, an experience of 50
		// against a limit of 200 gives a fill of 0.25.
		d = b/c;
		
		ExpBar.fillAmount = d;
		ExpBarFont.text = b.ToString() + " / " + c.ToString();
		
		b = script_DBManager.m_PlayerDB.F_getPlayerMp();
		c = script_DBManager.m_ConfigDB.m_GameConfig.F_getLimitMp(a);
		MpBarFont.text = b.ToString() + " / " + c.ToString();
		
	}
	
	
	
	private void FindDB()
	{
		if(script_DBManager == null)
		{
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		
		if(script_DelegateMgr == null)
		{
			script_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
		}
	}
	
	
	
	
}
