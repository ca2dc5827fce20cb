/*
 * Keeps one game-wide MonoBehaviour alive across scene loads. It works out platform-specific
 * resource paths, builds the game data modules into one list and runs their init, server fetch and
 * reset steps. Tab switches go through F_ChangeStats and scene switches through F_ChangeScence:
 * both notify listeners, request player info, start the loading animation and, in some cases, free
 * atlases and unused assets. Awake must run before other scripts call getInstance, and Start must
 * finish before the modules, paths or NetManager-tagged components are used. It also holds a keyed
 * table of global string values, DES string helpers, and the purchase and notification callbacks
 * that Update and the network responses finish.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;
using System.Security.Cryptography;
using UnityEngine;

public class DBManager : MonoBehaviour {
	
	public ConfigDB 				m_ConfigDB;
	public SQLBaseHandle 			m_SQLBaseHandle;
	public LoginDB					m_LoginDB;
	public PlayerDB					m_PlayerDB;
	public CardDB					m_CardDB;
	public PropsDB					m_PropsDB;
	public FightingDB				m_FightingDB;
	public ServiceURLDB				m_ServiceURLDB;
	public MessageDB				m_MsgDB;
	public FormationDB 				m_FormationDB;
	public FriendDB 				m_FriendDB;
	public SettingDB 				m_SettingDB;
	public GalleryDB 				m_GalleryDB;
	public XianFuDB					m_XianFuDB;
	public XianFuPropsDB			m_XianFuPropsDB;
	public TaskDB					m_TaskDB;
	public CheckPointDB				m_checkDB;
	public DeviceFunction			m_DeviceFun;
	public ShopDB					m_ShopDB;
	public BagDB					m_BagDB;
	public TopDB 					m_TopDB;
	public DaoGuanXT_DB				m_DaoGuanXT_DB;	
	public FirstDB					m_FirstDB;
	public ArenaDB					m_ArenaDB;
	public BattleDB					m_BattleDB;
	public StoryObstacleDB			m_StoryObstacleDB;
	
	
	/// <summary>
	/// Encrypt and Decrypt turn key and iv into UTF-8 bytes for the DES key and IV, and DES needs
	/// exactly 8 bytes for each. If either string gives a different byte length, cipher setup
	/// throws inside the inner try, so both methods return their input unchanged.
	/// </summary>
	const string key = "KEY_HERE";                        
	const string iv = "IV__HERE";					

	/// <summary>
	/// F_SetGlobalVal writes this table and F_GetGlobalVal reads it; keys never set give back the
	/// caller's default.
	/// </summary>
	private Dictionary<EM_GlobalKey,string> m_GlobalKey = new Dictionary<EM_GlobalKey, string>();
	
	private string				m_wantScence;
	private string 				m_ShotImgPath;
	private string				m_ResPath;
	private string				m_StreamPath;
	/// <summary>
	/// Holds every module built in CreatGameDB, in creation order, and the three loops below call
	/// the modules in that order. ConfigDB is kept outside this list.
	/// </summary>
	private List<DataBase> 		m_AllGameDB = new List<DataBase>();
	private EM_GameVerType		m_AppVer = EM_GameVerType.testLocal;
	private EM_GameNetType		m_NetStyle = EM_GameNetType.AppStore;
	private pay_type 			m_payType = pay_type.uc;
	public android_channel 		m_channel = android_channel.uc;
	private int					m_ScreenWidth;
	private int					m_ScreenHeight;
	private NetManager			m_NetMgr;
	private Texture2D 			m_shot2d;
	/// <summary>
	/// Stays 1 until GetCpuCount parses a value.
	/// </summary>
	private int					m_CPUCount = 1;
    private CustomDelegate.ReqAsyncDelegate n_GetActiveNotificationCallFun = null;
	
	public GameObject Pre_BeginLoadAnim;
	
	private ThreadSafeHandle		n_ThreadSafeHandle;
	private DelegateMgr				n_DelegateManager;
	
	private string					n_ADResPath = string.Empty;
	public bool						mIsPause = false;
	
	public string F_GetADResPath()
	{
		return n_ADResPath;
	}
	
	private static DBManager		instance = null;
	/// <summary>
	/// Returns null until the first DBManager's Awake has run; a later Awake replaces the stored
	/// instance.
	/// </summary>
	public static DBManager getInstance()
	{
		return instance;
	}
	
	private void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () 
	{
		// Keeps this object and its AtlasManager alive through the LoadLevel calls made below.
		DontDestroyOnLoad(gameObject);
	
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// For a path ending in /App/Library/Caches, dropping 8 characters leaves /App/Librar,
			// and cutting at the last slash leaves /App. The resource path then ends in /App/tmp/.
			m_ResPath = Application.temporaryCachePath.Substring(0,Application.temporaryCachePath.Length - 8);
        	m_ResPath = m_ResPath.Substring(0,m_ResPath.LastIndexOf ('/')) + "/tmp/";
			n_ADResPath = m_ResPath + "AD/";
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			m_ResPath = Application.persistentDataPath + "/doc/";
			n_ADResPath = Application.persistentDataPath + "/doc/AD/";
		}
		else 
		{
			// Dropping 5 characters from a dataPath ending in /Game/Assets leaves /Game/A; cutting
			// at the last slash and appending gives /Game/XXX/, a folder in the project root.
			m_ResPath = Application.dataPath.Substring(0,Application.dataPath.Length - 5);
			m_ResPath = m_ResPath.Substring(0,m_ResPath.LastIndexOf ('/')) + "/XXX/";
			
			n_ADResPath = Application.dataPath.Substring(0,Application.dataPath.Length - 5);
			n_ADResPath = n_ADResPath.Substring(0,n_ADResPath.LastIndexOf ('/')) + "/XXX/AD/";
		}
		m_StreamPath = Application.streamingAssetsPath;
		
		m_DeviceFun = new DeviceFunction();
		m_SQLBaseHandle = new SQLBaseHandle();
		// ConfigDB is built before the other modules, and F_GetStrById returns an empty string
		// until this line has run.
		m_ConfigDB = new ConfigDB();			//配置表
		CreatGameDB();	
		
		m_ScreenWidth = Screen.width;
		m_ScreenHeight = Screen.height;
		
		// All four lookups need a NetManager-tagged object carrying these components; if none
		// exists, FindGameObjectWithTag returns null and Start throws here.
		GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>().InitSoundData();
		m_NetMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
		n_ThreadSafeHandle	= GameObject.FindGameObjectWithTag("NetManager").GetComponent<ThreadSafeHandle>();
		n_DelegateManager	= GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
		
		if(!Directory.Exists(n_ADResPath))
		{
			// CreateDirectory also creates missing parent folders, so the resource folder exists
			// afterwards too.
			Directory.CreateDirectory(n_ADResPath);
		}
	}
	
	/// <summary>
	/// The order of creation here sets the order in which every loop over m_AllGameDB visits the
	/// modules.
	/// </summary>
	private void CreatGameDB()
	{
		m_LoginDB = new LoginDB();									//登录
		m_AllGameDB.Add(m_LoginDB);
		m_PlayerDB = new PlayerDB();								//玩家自身数据信息
		m_AllGameDB.Add(m_PlayerDB);
		m_CardDB = new CardDB();									//卡牌
		m_AllGameDB.Add(m_CardDB);
		m_PropsDB = new PropsDB();									//道具
		m_AllGameDB.Add(m_PropsDB);
		m_FightingDB = new FightingDB();							//对战
		m_AllGameDB.Add(m_FightingDB);
		m_FormationDB = new FormationDB();							// 阵容
		m_AllGameDB.Add(m_FormationDB);
		m_FriendDB = new FriendDB();								// 好友
		m_AllGameDB.Add(m_FriendDB);
		m_SettingDB = new SettingDB();								// 设置
		m_AllGameDB.Add(m_SettingDB);
		m_MsgDB = new MessageDB();									//消息
		m_AllGameDB.Add(m_MsgDB);
		m_GalleryDB = new GalleryDB();								//图鉴
		m_AllGameDB.Add(m_GalleryDB);
		m_TaskDB = new TaskDB();									//每日任务
		m_AllGameDB.Add(m_TaskDB);
		m_checkDB = new CheckPointDB();							//关卡
		m_AllGameDB.Add(m_checkDB);
		m_ShopDB = new ShopDB();			
		m_AllGameDB.Add(m_ShopDB);	
		m_XianFuDB = new XianFuDB();	
		m_AllGameDB.Add(m_XianFuDB);	
		m_TopDB = new TopDB();
		m_AllGameDB.Add(m_TopDB);
		m_ArenaDB = new ArenaDB();
		m_AllGameDB.Add(m_ArenaDB);
		m_BattleDB = new BattleDB();
		m_AllGameDB.Add(m_BattleDB);
		m_DaoGuanXT_DB = new DaoGuanXT_DB();
		m_AllGameDB.Add(m_DaoGuanXT_DB);
		m_FirstDB = new FirstDB();
		m_AllGameDB.Add(m_FirstDB);
		m_BagDB = new BagDB();
		m_AllGameDB.Add(m_BagDB);
		m_XianFuPropsDB = new XianFuPropsDB();
		m_AllGameDB.Add(m_XianFuPropsDB);
		m_StoryObstacleDB = new StoryObstacleDB();
		m_AllGameDB.Add(m_StoryObstacleDB);
	}
	
	public void F_InitGameDBInfo()
	{
		foreach(DataBase _db in m_AllGameDB)
		{
			_db.F_InitData();
		}
	}
	
	public void F_GetGameNeedInfo()
	{
		foreach(DataBase _db in m_AllGameDB)
		{
			_db.F_GetGameDataFromServer();
		}
	}
	
	/// <summary>
	/// The PlayerPrefs flag is written only after every module has reset.
	/// </summary>
	public void F_ReSetGameNeedInfo()
	{
		foreach(DataBase _db in m_AllGameDB)
		{
			_db.F_ReSetData();
		}
		
		PlayerPrefs.SetInt("ResetData", 2);
	}
	
	public delegate void	ChangeGameStats(UnderBarNew_BtnMgr.showBtn_type _StatsType);
	public static event ChangeGameStats OnChangeGameStats;
	
	/// <summary>
	/// Returns true only when these eight modules report real data. The other modules in
	/// m_AllGameDB are not checked, and the checks stop at the first false.
	/// </summary>
	public bool F_IsAllDataReal()
	{
		if(!m_PlayerDB.V_IsRealData)
			return false;
		if(!m_CardDB.V_IsRealData)
			return false ;
		if(!m_PropsDB.V_IsRealData)
			return false ;
		if(!m_MsgDB.V_IsRealData)
			return false ;
		if(!m_FormationDB.V_IsRealData)
			return false ;
		if(!m_TaskDB.V_IsRealData)
			return false ;
		if(!m_ShopDB.V_IsRealData)
			return false;
		if(!m_XianFuPropsDB.V_IsRealData)
			return false;
		return true;
	}
	
	public string F_GetStrById(int strId)
	{
		if(m_ConfigDB != null)
		{
			return m_ConfigDB.m_LanguageConfig.F_GetStringById(strId);
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Counts rows by giving each line fontNumInLine*2 width units. Characters from 0x00 to 0xFF
	/// cost 1 unit and others cost 2. A character that does not fit starts a new row and its cost
	/// is counted there. With fontNumInLine 2 the limit is 4: for "ab中文", a→1, b→2, 中→4, then 文
	/// would reach 6, so it starts row 2, giving 2. str must not be null, because Replace is called
	/// on it.
	/// </summary>
	public int F_GetStrRowNum(int fontNumInLine,string str)
	{
		int rowNum = 1;
		int mobileNum = 0;
		int lenLimite = fontNumInLine *2;
		// Turns the two-character escape sequence backslash-n into a real newline, so both forms
		// break a row.
		string tmpStr = str.Replace("\\n","\n");
		int length = tmpStr.Length;
		for(int i = 0;i<length;i++)
		{
			char charItem = tmpStr[i];
			if(charItem == '\n')//分行
			{
				mobileNum = 0;
				rowNum = rowNum +1;
				continue;
			}
			
			// Bracket markup takes no width: "[-]" is skipped as 3 characters, and a '[' whose ']'
			// sits 7 positions later is skipped as 8 characters. A tag is skipped only if its
			// closing bracket lies inside the string.
			if(charItem == '[' && i+2 < length)
			{
				if(tmpStr[i+1] == '-' && tmpStr[i+2] == ']')
				{
					i = i+2;
					continue;
				}
				else if(i+7 < length)
				{
					if(tmpStr[i+7] == ']')
					{
						i = i+7;
						continue;
					}
				}
			}
			
			if(charItem >= 0x00 && charItem <= 0xff)//单字节
			{
				// With fontNumInLine 0 the limit is 0, so every character starts a new row; "ab"
				// gives 3.
				if(mobileNum+1 > lenLimite)
				{
					mobileNum = 1;
					rowNum = rowNum +1;
					continue;
				}
				else
				{
					mobileNum = mobileNum +1;
				}
			}
			else
			{
				if(mobileNum+2 > lenLimite)
				{
					mobileNum = 2;
					rowNum = rowNum +1;
					continue;
				}
				else
				{
					mobileNum = mobileNum +2;
				}
			}
		}
		return rowNum;
	}
	
	//--------------------------判断一个CardId属于哪个数据库-----------------------------------------------
	public EM_configDB F_CheckCardIdBelongToDB(int nCardId)
	{
		if(m_ConfigDB.m_WeaponConfig.F_IsEquCardId(nCardId))
		{
			return EM_configDB.equDB;
		}
		else if(m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nCardId))
		{
			return EM_configDB.generalDB;
		}
		else if(m_ConfigDB.m_PropsConfig.F_IsPropsId(nCardId))
		{
			return EM_configDB.propsDB;
		}
		else if(m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(nCardId))
		{
			return EM_configDB.shatterDB;
		}
		
		return EM_configDB.none;
	}
	
	public string V_ResPath
	{
		get{return m_ResPath;}
	}
	public string V_StreamPath
	{
		get{return m_StreamPath;}
	}
	
	/// <summary>
	/// Switches the shown tab without loading a scene. When isCheckCurrStats is true, it returns
	/// early if ControlManager already shows that tab. The OnChangeGameStats event fires last,
	/// after the refresh requests and the loading animation have started.
	/// </summary>
	public void F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type _StatsType, bool isCheckCurrStats = false)
	{
		if(isCheckCurrStats)
		{
			if(GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>().mGshowBtn_type == _StatsType)
			{
				return;
			}
		}
		
		// Tabs whose underlying enum value is below 6 force a full atlas cleanup through
		// OnLevelWasLoaded(0) before the switch.
		if((int)GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>().mGshowBtn_type < 6)
		{
			this.OnLevelWasLoaded(0);
		}
		
		n_DelegateManager.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange, null);
		F_SendPlayerInfoReq();
		GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>().F_setBGMusic(GameSoundManager.EM_BGMusic.gameBG);
		if(_StatsType == UnderBarNew_BtnMgr.showBtn_type.Taofa || _StatsType == UnderBarNew_BtnMgr.showBtn_type.XianFu || _StatsType == UnderBarNew_BtnMgr.showBtn_type.ShangCheng)
		{
			m_BagDB.F_SendItemCountRequest(n_ThreadSafeHandle.F_GetShowBagCapaciryAppDelegate());
		}
		// Uses the scene that is loaded now, so the animation event is skipped while in XianFu_XT,
		// System or login.
		if(Application.loadedLevelName != "XianFu_XT" && Application.loadedLevelName != "System" && Application.loadedLevelName != "login" )
		{
			GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>().F_DelegateEM(EM_GAMEEVENT.PlayGuanQiaShouYe_Anim,null);
		}
		m_NetMgr.F_SetLoadingAnimation(NetManager.NetLoadingAnimationType.Loading);
		Debug.Log("NetLoadingAnimationType.Loading_________01");
		
		if(OnChangeGameStats != null)
		{
			OnChangeGameStats(_StatsType );
		}
	}
	
	/// <summary>
	/// Loads a scene after running the same refresh steps as F_ChangeStats. Player info is not
	/// requested when the target is login, and the full atlas cleanup happens only when the target
	/// is XianFu_XT. It also shows the device wait animation and resets NetManager before loading.
	/// </summary>
	public void F_ChangeScence(string scenceName, UnderBarNew_BtnMgr.showBtn_type _typr = UnderBarNew_BtnMgr.showBtn_type.noShowBtn)
	{
		if(scenceName == "XianFu_XT")
		{
			this.OnLevelWasLoaded(0);
		}
		n_DelegateManager.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange, null);
		if("login" != scenceName)
		{
			F_SendPlayerInfoReq();
		}
		Debug.Log("scenceName = "+scenceName);
		if(_typr == UnderBarNew_BtnMgr.showBtn_type.Taofa || _typr == UnderBarNew_BtnMgr.showBtn_type.XianFu || _typr == UnderBarNew_BtnMgr.showBtn_type.ShangCheng)
		{
			m_BagDB.F_SendItemCountRequest(n_ThreadSafeHandle.F_GetShowBagCapaciryAppDelegate());
		}
		if(Application.loadedLevelName != "XianFu_XT" && Application.loadedLevelName != "System" && Application.loadedLevelName != "login" )
		{
			GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>().F_DelegateEM(EM_GAMEEVENT.PlayGuanQiaShouYe_Anim,null);
		}
		m_NetMgr.F_SetLoadingAnimation(NetManager.NetLoadingAnimationType.Loading);
		Debug.Log("NetLoadingAnimationType.Loading_________02");
		m_DeviceFun.Dev_ConstrolWaitNetAnim(true);
		
		m_NetMgr.Reset();
		// The target tab is stored before the load; F_ChangeStats later compares against this
		// field.
		GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>().mGshowBtn_type = _typr;
		Application.LoadLevel (scenceName);
		
		GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>().F_setBGMusic(GameSoundManager.EM_BGMusic.gameBG);
	}
	
	private void ChangeScenceAnimPlayEnd()
	{
		// ReadPixels copies from the active render target into m_shot2d, which F_GetShotImg
		// returns. Apply uploads the pixels before the ChangeScence scene loads.
		m_shot2d.ReadPixels(new Rect(0, 0, m_ScreenWidth, m_ScreenHeight), 0,0);
		m_shot2d.Apply();
		Application.LoadLevel ("ChangeScence");
	}
	
	/// <summary>
	/// Also called by hand with 0 to force a full cleanup. Level 0 removes all atlases plus the AD
	/// and illustration atlases; any other level removes only the monster atlases. It needs an
	/// AtlasManager on this GameObject.
	/// </summary>
	public void OnLevelWasLoaded(int level)
	{
		Debug.Log("清除不用的图嗰------------------------");
		if(level == 0)
		{
			this.transform.GetComponent<AtlasManager>().F_RemoveAllAtlas();
			this.transform.GetComponent<AtlasManager>().F_ClearADAtlas();
			this.transform.GetComponent<AtlasManager>().F_ClearIllstrantiosAtlas();
		}
		else
		{
			this.transform.GetComponent<AtlasManager>().F_RemoveAtlasForMonst();
		}
		
		// The coroutine is started by name, so the string must match the method name exactly.
		StartCoroutine("UnloadUnusedassets_Corountine");
	}
	
	IEnumerator UnloadUnusedassets_Corountine()
	{
		yield return Resources.UnloadUnusedAssets();
	}
	
	public string F_GetWantScenceName()
	{
		return m_wantScence;
	}
	
	public Texture2D F_GetShotImg()
	{
		return m_shot2d;
	}

	/// <summary>
	/// Either way, the key ends up mapped to value.
	/// </summary>
	public void F_SetGlobalVal(EM_GlobalKey key , string value)
	{
		if(!m_GlobalKey.ContainsKey(key))
		{
			m_GlobalKey.Add(key,"-1");
		}
		m_GlobalKey[key] = value;
	}

	public string F_GetGlobalVal(EM_GlobalKey key , string DefRetVal = "-1")
	{
		if(!m_GlobalKey.ContainsKey(key))
			return DefRetVal;
		else 
			return m_GlobalKey[key];
	}
	
	/// <summary>
	/// Logs out of the device session on quit, but only for the Web91 version type and only when
	/// logged in.
	/// </summary>
	void OnApplicationQuit()
	{
		if(m_AppVer == EM_GameVerType.Web91)
			if(m_DeviceFun.isLogined())
				m_DeviceFun.loginOut();
	}
	
	public void OnApplicationBackground()
	{
		// Player info is refreshed in every scene except System, Login, Login91 and ChangeScence.
		if(Application.loadedLevelName != "System" 
		   && Application.loadedLevelName != "Login" 
		   && Application.loadedLevelName != "Login91" 
		   && Application.loadedLevelName != "ChangeScence")
		{
			m_PlayerDB.SendMsg_ForGetPlayerInfo();
		}
		
		mIsAppBackground = true;
		
		Debug.Log("OnApplicationBackground____mIsAppBackground_______:"+mIsAppBackground);
	}
	
	public void OnApplicationBecomeActive()
	{
		if(Application.loadedLevelName != "System" 
		   && Application.loadedLevelName != "Login" 
		   && Application.loadedLevelName != "Login91" 
		   && Application.loadedLevelName != "ChangeScence")
		{
			m_PlayerDB.SendMsg_ForGetPlayerInfo();
		}
	}
	
	public EM_GameVerType V_GameType
	{
		get{return m_AppVer;}
	}
	
	public EM_GameNetType V_NetType
	{
		get{return m_NetStyle;}
	}
	
	public pay_type V_payType
	{
		set{m_payType = value;}
		get{return m_payType;}
	}
	
	public void GetCpuCount(string _InfoStr)
	{
		Debug.Log("GetCpuCount*************"+_InfoStr);
		// int.Parse throws a FormatException if the text is not an integer, and m_CPUCount then
		// keeps its old value.
		m_CPUCount = int.Parse(_InfoStr);
	}
	
	public int CPUCount
	{
		get{return m_CPUCount;}
	}
	
	public void Relogin()
	{	
		// Modules reset before the scene change. Because the target is login, F_ChangeScence sends
		// no player info request.
		F_ReSetGameNeedInfo();
		F_ChangeScence("login",UnderBarNew_BtnMgr.showBtn_type.ShouYe);
	}
	public bool	mIsAppBackground = false;
	
	public bool	mActiveNotification = false;
	
	public bool isAddFriend = false;
	
	//--------------------AppStore购买092正式服--------------------------
	public void F_SendAppStoreRequest()
	{
		// The delegate is created once and reused for every purchase request.
		if(n_GetPlayerInfoDelegate == null)
		{
			n_GetPlayerInfoDelegate = F_GetPlayerInfoDelegate;
		}	
		
		m_ShopDB.F_SendRequestAsync( ShopDB.RequestType.AppStoreBuyCash, n_GetPlayerInfoDelegate );
		
		// After sending the purchase request, it also logs a user action through NetManager.
		string url = "user_action?type=send&start_action_type=213&start_times=1";
		GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>().F_SendRequestAsyncToLog(url);
	}
	
	CustomDelegate.AppDelegate n_GetPlayerInfoDelegate = null;
	/// <summary>
	/// The purchase callback sets this flag and Update consumes it, so the tip UI is built inside
	/// Update.
	/// </summary>
	bool n_GetPlayerInfoStatus = false;
	private void F_GetPlayerInfoDelegate()
	{
		n_GetPlayerInfoStatus = true;
	}
	
	public InitTipsManager n_InitTipsManager;
	public GameObject n_TipsPrefab;
	void Update()
	{
		// The flag is cleared first so the result is handled once per callback. The tip using
		// language string 21 appears only when the purchase result is "0".
		if( n_GetPlayerInfoStatus )
		{
			n_GetPlayerInfoStatus = false;
			
			m_ShopDB.m_isFirstBuy = false;
			
			if(m_ShopDB.F_GetAppStoreBuyCashResult().Equals("0"))
			{
				n_InitTipsManager.F_InitTipsPanel();
				n_InitTipsManager.F_InitTips(n_TipsPrefab,F_GetStrById (21),-70,false,null);
			}
		}
	}
					
	public void F_SendPlayerInfoReq()
	{
		m_PlayerDB.F_SendPlayerInfoRequest();	
	}
			
	//----------------------DES加密------------------------
	public static string Encrypt(string sourceString)                
    {
        try
        {
            byte[] btKey = Encoding.UTF8.GetBytes(key);
            byte[] btIV = Encoding.UTF8.GetBytes(iv);
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            using (MemoryStream ms = new MemoryStream())
            {

                byte[] inData = Encoding.UTF8.GetBytes(sourceString);
                try
                {
                    using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(btKey, btIV), CryptoStreamMode.Write))
                    {
                        cs.Write(inData, 0, inData.Length);
                        cs.FlushFinalBlock();
                    }
                    // Disposing the CryptoStream also closes the MemoryStream, but ToArray still
                    // works on a closed MemoryStream.
                    return Convert.ToBase64String(ms.ToArray());
                }
                catch
                {
                    return sourceString;
                }
            }
        }
        catch { }

        return "ERROR";
    }

	//----------------------DES解密------------------------
	public static string Decrypt(string encryptedString)
    {
        byte[] btKey = Encoding.UTF8.GetBytes(key);
        byte[] btIV = Encoding.UTF8.GetBytes(iv);
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        using (MemoryStream ms = new MemoryStream())
        {
            byte[] inData = Convert.FromBase64String(encryptedString);
            try
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(btKey, btIV), CryptoStreamMode.Write))
                {
                    cs.Write(inData, 0, inData.Length);
                    cs.FlushFinalBlock();
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
            catch
            {
                return encryptedString;
            }
        }


    }
	
	private void ActiveNotification()
	{
		// ActiveNotificationToServer clears this flag again.
		mActiveNotification = true;
	}
	
	/// <summary>
	/// Sends the ACTIVE_NOTIFICATION request with a cached callback. It calls the device
	/// notification hook right away, and F_GetActiveNotification calls the same hook again when the
	/// response arrives.
	/// </summary>
	public void ActiveNotificationToServer()
	{
        if (n_GetActiveNotificationCallFun == null)
        {
            n_GetActiveNotificationCallFun = F_GetActiveNotification;
        }

		UnityEngine.Debug.Log("ACTIVE_NOTIFICATION______________________");
        m_NetMgr.F_SendGameRequestAsync("ACTIVE_NOTIFICATION",n_GetActiveNotificationCallFun);

		mActiveNotification = false;
		
		m_DeviceFun.F_ActiveNotification();
	}
	
	private void F_GetActiveNotification(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
	{
		XmlDocument xml = new XmlDocument();
		// With no resolver, external DTDs and entities in the response are not fetched. Malformed
		// XML throws before the device hook is called.
		xml.XmlResolver = null;
		xml.LoadXml(XML);
		
		UnityEngine.Debug.LogWarning("F_GetActiveNotification="+XML);
		
		m_DeviceFun.F_ActiveNotification();
	}
	
	#region GetInforFromType

    /// <summary>
    /// Picks the config table through F_CheckCardIdBelongToDB, then maps that entry's name id
    /// through the language table. An id that no table accepts logs an error and gives an empty
    /// string.
    /// </summary>
    public string GetItemNmaeByCardId(long nCardId)
    {
        string _name = string.Empty;
        EM_configDB _DataType = F_CheckCardIdBelongToDB((int)nCardId);
        switch (_DataType)
        {
            case EM_configDB.equDB:
                WeaponConfigDB.EquBase _equbase = m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nCardId);
                _name = m_ConfigDB.m_LanguageConfig.F_GetStringById(_equbase.name);
                break;
            case EM_configDB.generalDB:
                GeneralConfigDB.generalBase _generalBase = m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId);
                _name = m_ConfigDB.m_LanguageConfig.F_GetStringById(_generalBase.name);
                break;
            case EM_configDB.propsDB:
                PropsConfigDB.propsBase _propsInfo = m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(nCardId);
                _name = m_ConfigDB.m_LanguageConfig.F_GetStringById(_propsInfo.nameId);
                break;
            case EM_configDB.shatterDB:
                ShatterConfigDB.ShatterBasic _shatterInfo = m_ConfigDB.m_ShatterConfigDB.F_getShatterById(nCardId);
                _name = m_ConfigDB.m_LanguageConfig.F_GetStringById(_shatterInfo.nShatterNameId);
                break;
            default:
                Debug.LogError(0);
                break;
        }
        return _name;
    }
	
	#endregion
}
