/*
 * Runs the login-time resource update as a step machine. Start finds the shared managers and
 * re-initialises the sibling CommonFunction, CheckResouresLocal and CheckResouresNet components,
 * then sends every step through F_CheckResouresFunction. The network requests in CheckResouresNet
 * receive n_AppDelegate as their callback, and that delegate points back at
 * F_CheckResouresFunction. Alerts are shown through AlertMgr with this gameObject and handler
 * method names such as F_UpdateDataBaseFunction. UpdateFinish starts a 100 ms timer whose callback
 * only sets a flag. Update polls that flag and then opens the game database and picks the login UI
 * on the main thread.
 */
using UnityEngine;

public class CheckResouresUpdate : MonoBehaviour {

	/// <summary>
	/// The switch in F_CheckResouresFunction has no case for Null or
	/// CheckUpdateImageResouresStatus's predecessor-free entry, so passing Null does nothing.
	/// </summary>
	public enum CheckResouresUpdateStep
	{
		Null,
		GetServerVerInfo,
		CheckUpdateStatus,
		CheckUpdateImageResouresStatus,
		CheckUpdateADResourcesStatus,
		UpdaetDataBase,
		UpdateImageResoures,
		UpdateADResources,
		UpdateFinish,
	};
	
	#region 脚本变量定义
	private CustomDelegate.AppStepDelegate n_AppDelegate;		//脚本动作回调委托
	private DBManager n_DBManager;								//数据库
	private NetManager n_NetManager;							//网络管理
	private AlertMgr n_AlertManager;							//本地弹出窗
	private LoginADDB n_LoginADDB;								//试玩图片管理
	#endregion
	
	#region COCOS2D-X 和 unity 3d 调用
	public GamePanelManager n_GamePanelManager;					//UI 管理
	public GameObject n_AppVersionTipsPrefab;					//版本检查提示
	#endregion

	#region 脚本本地变量
	private string n_AppVersionTipsText = string.Empty;			//版本检查提示语句
	/// <summary>
	/// System.Timers.Timer raises Elapsed on a worker thread, which is why its handler only sets
	/// n_BeginGameStatus and leaves the Unity calls to Update.
	/// </summary>
	private System.Timers.Timer n_Timer;						//进度条压位计时器
	/// <summary>
	/// Written by the timer thread in F_CheckBeginGameStatus, then read and cleared on the main
	/// thread in Update.
	/// </summary>
	private bool n_BeginGameStatus = false;						//ccontrol 进度条的委托
	/// <summary>
	/// Lets F_BeginGame run F_InitAllConfig only while true; it starts true, F_BeginGame clears it,
	/// and the UpdaetDataBase step sets it again.
	/// </summary>
	private bool n_UpdateConfig = true;
	#endregion

	#region 调试变量
	private bool debug = true;
	#endregion

	// Use this for initialization
	void Start () {
		if (debug){Debug.LogWarning("检查资源更新=开始");}
		F_InitScript ();
		F_InitAppData ();
		F_InitDelegate ();
		// Only the Web91 build on an iPhone whose screen is taller than 960 pixels (for example
		// 1136) gets the toolbar call.
		if (n_DBManager.V_GameType == EM_GameVerType.Web91 
		    && Screen.height > 960 &&
		    Application.platform == RuntimePlatform.IPhonePlayer)
		{
			n_DBManager.m_DeviceFun.F_Set91iPhone5ToolBar();
		}
		F_CheckResouresFunction (CheckResouresUpdateStep.GetServerVerInfo);
	}
	
	// Update is called once per frame
	void Update () {
		// Clearing the flag first means one timer firing leads to exactly one F_BeginGame call.
		if (n_BeginGameStatus)
		{
			n_BeginGameStatus = false;
			n_NetManager.F_SetLoadingAnimation(NetManager.NetLoadingAnimationType.UnLoading);
			Debug.Log("NetLoadingAnimationType.UnLoading_________01");
			F_BeginGame();
		}
	}
	#region 功能函数
	//初始化所有需要的数据
	void F_InitAppData()
	{
		if (debug) {Debug.Log ("F_Invoke<InitAppData>()");}
		// Closing before opening makes the database file open afresh even if an earlier scene left
		// it open.
		n_DBManager.m_SQLBaseHandle.F_CloseDBFile ();
		n_DBManager.m_SQLBaseHandle.F_OpenDBFile ();
		GetComponent<CommonFunction> ().F_InitData ();
		GetComponent<CheckResouresLocal> ().F_InitData ();
		GetComponent<CheckResouresNet> ().F_InitData ();
	}
	
	//初始化脚本变量
	void F_InitScript()
	{
		// FindGameObjectWithTag returns null when no object has the tag, so each tag must exist in
		// the scene or the GetComponent call throws.
		n_DBManager = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ();
		n_NetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
		n_AlertManager = GameObject.FindGameObjectWithTag ("EventManager").GetComponent<AlertMgr> ();
		n_LoginADDB = GameObject.FindGameObjectWithTag ("NetManager").GetComponent<LoginADDB> ();
	}
	
	//初始化回调委托
	void F_InitDelegate()
	{
		// The null check keeps the same delegate instance across repeated calls.
		if (n_AppDelegate == null)
		{
			n_AppDelegate = F_CheckResouresFunction;
		}
	}
	
	//动作检查更新
	void F_CheckResouresFunction(CheckResouresUpdateStep nStep = CheckResouresUpdateStep.GetServerVerInfo)
	{
		if (debug) {Debug.LogWarning("nStep = " + nStep);}
		switch (nStep)
		{
		case CheckResouresUpdateStep.GetServerVerInfo:
			if (debug) {Debug.LogWarning("nStep = (" + 1 + ")" + "从服务器获取版本信息");}
			GetComponent<CheckResouresNet> ().F_SendUpdateVersionDataRequest(n_AppDelegate);
			break;
		case CheckResouresUpdateStep.CheckUpdateStatus:
			// When the database needs no update, the game asset database is opened here, before
			// any alert is shown.
			if (!GetComponent<CheckResouresLocal>().F_CheckUpdateDataBaseStatus())
			{
				n_DBManager.m_SQLBaseHandle.openDbAssetsGame();
			}
			// App update types: 1 offers an optional update with a cancel handler (skipped on
			// Android and the Windows editor, which go straight to the cancel path), 2 forces the
			// update with no cancel handler, 3 shows the tips prefab whose only handler quits. Any
			// other value shows nothing and no further step runs.
			if (GetComponent<CheckResouresLocal>().F_CheckUpdateAppStatus()) 
			{
				if (GetComponent<CheckResouresLocal>().F_CheckUpdateAppStatusType() == 1)
				{
					if (Application.platform != RuntimePlatform.Android &&
					    Application.platform != RuntimePlatform.WindowsEditor)
					{
						n_AlertManager.F_ShowAlert((GameObject)Resources.Load("Login/UpdatePanel_prefab"),"1",gameObject,"F_UpdateAppVersionFunction","F_CanelUpdateAppVersionFunction");
					}else{
						F_CanelUpdateAppVersionFunction(AlertMgr.EM_AlertRetVal.Cancel);
					}
				}else if (GetComponent<CheckResouresLocal>().F_CheckUpdateAppStatusType() == 2){
					n_AlertManager.F_ShowAlert((GameObject)Resources.Load("Login/UpdatePanel_prefab"),"2",gameObject,"F_UpdateAppVersionFunction","");
				}else if(GetComponent<CheckResouresLocal>().F_CheckUpdateAppStatusType() == 3){
					n_AlertManager.F_ShowAlert(n_AppVersionTipsPrefab,"2",gameObject,"F_CheckAppVersionStatusFunction");
				}
			}else{
				// With no app update, the flow goes straight to UpdateFinish only if the database,
				// image and AD checks all report nothing to do; otherwise the user is asked to
				// start the database update.
				if (!GetComponent<CheckResouresLocal>().F_CheckUpdateDataBaseStatus() 
				    && !GetComponent<CheckResouresLocal>().F_CheckUpdateImageStatus()
				    && !GetComponent<CheckResouresLocal>().F_CheckUpdateADStatus())
					{
						F_CheckResouresFunction(CheckResouresUpdateStep.UpdateFinish);
					}else{
						n_AlertManager.F_ShowAlert(n_AppVersionTipsPrefab,"1",gameObject,"F_UpdateDataBaseFunction");
					}
			}
			break;
		// Images are checked before AD resources, so AD resources are only looked at here when no
		// image update is pending.
		case CheckResouresUpdateStep.CheckUpdateImageResouresStatus:
			if(GetComponent<CheckResouresLocal>().F_CheckUpdateImageStatus())
			{
				F_CheckResouresFunction(CheckResouresUpdateStep.UpdateImageResoures);
			}else if(GetComponent<CheckResouresLocal>().F_CheckUpdateADStatus()){
				F_CheckResouresFunction(CheckResouresUpdateStep.UpdateADResources);
			}else{
				F_CheckResouresFunction(CheckResouresUpdateStep.UpdateFinish);
			}
			break;
		case CheckResouresUpdateStep.CheckUpdateADResourcesStatus:
			if (GetComponent<CheckResouresLocal>().F_CheckUpdateADStatus())
			{
				F_CheckResouresFunction(CheckResouresUpdateStep.UpdateADResources);
			}else{
				F_CheckResouresFunction(CheckResouresUpdateStep.UpdateFinish);
			}
			break;
			
		// Logs the start of a database update with both versions, e.g.
		// before_ver=3&after_ver=5&start_times=1 plus the platform number, then asks
		// CheckResouresNet for the data with n_AppDelegate as its callback.
		case CheckResouresUpdateStep.UpdaetDataBase:
			n_UpdateConfig = true;
			string requestStr = "client_update?type=send_status&before_ver="+GetComponent<CheckResouresLocal>().GetVersionData().n_DataBaseVersion+"&after_ver="+GetComponent<CheckResouresLocal>().GetNewVersionData().n_DataBaseVersion + "&start_times=1&plat_id="+((int)n_DBManager.V_NetType);
			n_NetManager.F_SendRequestAsyncToLog(requestStr);
			GetComponent<CheckResouresNet> ().F_SendGetDataBaseDataRequest(n_AppDelegate);
			break;
		case CheckResouresUpdateStep.UpdateImageResoures:
			GetComponent<CheckResouresNet> ().F_SendGetImageResourcesRequest(n_AppDelegate);
			break;
		case CheckResouresUpdateStep.UpdateADResources:
			GetComponent<CheckResouresNet> ().F_SendGetADResourcesRequest(n_AppDelegate);
			break;
		// Fills the progress bar to 1 and updates the tips label; the matching end_times log is
		// sent only when a database update was needed, mirroring the start log in UpdaetDataBase.
		case CheckResouresUpdateStep.UpdateFinish:
			n_LoginADDB.F_SetADImageURL(GetComponent<CheckResouresNet>().F_GetFTPURL());
			GetComponent<CheckResouresLocal> ().F_SetProgressValue2 (1);
			GetComponent<CheckResouresLocal> ().F_SetTipsLabel ("游戏初始化中……");
			if (GetComponent<CheckResouresLocal>().F_CheckUpdateDataBaseStatus()){
				string endRequestStr = "client_update?type=send_status&before_ver="+GetComponent<CheckResouresLocal>().GetVersionData().n_DataBaseVersion+"&after_ver="+GetComponent<CheckResouresLocal>().GetNewVersionData().n_DataBaseVersion +"&end_times=1"+"&plat_id="+((int)n_DBManager.V_NetType);
				n_NetManager.F_SendRequestAsyncToLog(endRequestStr);
			}
			F_ShowProgress();
			break;
		}
	}

	/// <summary>
	/// Reached both from the alert's cancel button and directly from the type 1 branch on Android
	/// and in the Windows editor; the button value is not read.
	/// </summary>
	void F_CanelUpdateAppVersionFunction(AlertMgr.EM_AlertRetVal n_ClickButtonType)
	{
		if (!GetComponent<CheckResouresLocal>().F_CheckUpdateDataBaseStatus()
		    && !GetComponent<CheckResouresLocal>().F_CheckUpdateImageStatus()
		    && !GetComponent<CheckResouresLocal>().F_CheckUpdateADStatus())
		{
			F_CheckResouresFunction(CheckResouresUpdateStep.UpdateFinish);
		}else{
			n_AlertManager.F_ShowAlert(n_AppVersionTipsPrefab,"1",gameObject,"F_UpdateDataBaseFunction");
		}
	}

	/// <summary>
	/// Switches on the loading animation, then delays the real work with Invoke so it starts no
	/// earlier than a later frame.
	/// </summary>
	void F_UpdateDataBaseFunction(AlertMgr.EM_AlertRetVal n_ClickButtonType)
	{
		n_NetManager.F_SetLoadingAnimation (NetManager.NetLoadingAnimationType.Loading);
		Debug.Log("NetLoadingAnimationType.Loading_________03");
		Invoke ("F_UpdateDataBase", 0.01f);
	}
	/// <summary>
	/// Same pattern as F_UpdateDataBaseFunction, but for image resources.
	/// </summary>
	void F_UpdateImageResouresFunction(AlertMgr.EM_AlertRetVal n_ClickButtonType)
	{
		n_NetManager.F_SetLoadingAnimation (NetManager.NetLoadingAnimationType.Loading);
		Debug.Log("NetLoadingAnimationType.Loading_________04");
		Invoke ("F_UpdateImageResoures", 0.01f);
	}
	/// <summary>
	/// Same pattern as F_UpdateDataBaseFunction, but for AD resources.
	/// </summary>
	void F_UpdateADResouresFunction(AlertMgr.EM_AlertRetVal n_ClickButtonType)
	{
		n_NetManager.F_SetLoadingAnimation (NetManager.NetLoadingAnimationType.Loading);
		Debug.Log("NetLoadingAnimationType.Loading_________05");
		Invoke ("F_UpdateADResoures", 0.01f);
	}
	/// <summary>
	/// Handler for the type 3 alert: the only way out is to quit the application.
	/// </summary>
	void F_CheckAppVersionStatusFunction(AlertMgr.EM_AlertRetVal n_ClickButtonType)
	{
		Application.Quit ();
	}
	/// <summary>
	/// Opens the App Store page through the device layer; used as the OK handler for update types 1
	/// and 2.
	/// </summary>
	void F_UpdateAppVersionFunction(AlertMgr.EM_AlertRetVal n_ClickButtonType)
	{
		n_DBManager.m_DeviceFun.Dev_ConstrolOpenUrl ("itms-apps://itunes.apple.com/cn/app/sou-shen-lu-q-ban-shui-mo/idAPP_STORE_ID?mt=8");
		Debug.Log("itms-apps://itunes.apple.com/cn/app/sou-shen-lu-q-ban-shui-mo/idAPP_STORE_ID?mt=8");
	}

	/// <summary>
	/// File sizes are gathered before the step request is sent, and the tips label state is set
	/// after it.
	/// </summary>
	void F_UpdateDataBase()
	{
		GetComponent<CheckResouresNet> ().F_GetAllFileSize ();
		F_CheckResouresFunction (CheckResouresUpdateStep.UpdaetDataBase);
		GetComponent<CheckResouresLocal> ().F_SetTipsLableShowStatus ();
	}

	void F_UpdateImageResoures()
	{
		GetComponent<CheckResouresNet> ().F_GetAllFileSize ();
		F_CheckResouresFunction (CheckResouresUpdateStep.UpdateImageResoures);
		GetComponent<CheckResouresLocal> ().F_SetTipsLableShowStatus ();
	}

	void F_UpdateADResoures()
	{
		GetComponent<CheckResouresNet> ().F_GetAllFileSize ();
		F_CheckResouresFunction (CheckResouresUpdateStep.UpdateADResources);
		GetComponent<CheckResouresLocal> ().F_SetTipsLableShowStatus ();
	}
	#endregion

	#region 进度条功能
	/// <summary>
	/// The timer is created once with AutoReset off, so each call fires it a single time after 100
	/// ms; later calls reuse it through Start.
	/// </summary>
	void F_ShowProgress()
	{
		if (n_Timer == null)
		{
			n_Timer = new System.Timers.Timer(100);
			n_Timer.Elapsed += new System.Timers.ElapsedEventHandler(F_CheckBeginGameStatus);
			n_Timer.AutoReset = false;
			n_Timer.Enabled = true;
		}
		n_Timer.Start();
	}
	
	/// <summary>
	/// Runs on a timer thread, so it only sets the flag that Update acts on.
	/// </summary>
	void F_CheckBeginGameStatus(object source, System.Timers.ElapsedEventArgs e)
	{
		n_BeginGameStatus = true;
	}

	/// <summary>
	/// Opens the game database, loads game info, loads config once per n_UpdateConfig cycle and
	/// saves local data before choosing the UI. Web91 gets the 91 login UI; apple and testLocal get
	/// the first-game UI when the stored login name is "0" and the normal UI otherwise; Wan37 gets
	/// its own login UI; any other type selects no UI.
	/// </summary>
	void F_BeginGame() 
	{
		n_DBManager.m_SQLBaseHandle.openDbAssetsGame();
		n_DBManager.F_InitGameDBInfo ();
		if (n_UpdateConfig)
		{
			n_UpdateConfig = false;
			n_DBManager.m_ConfigDB.F_InitAllConfig ();	
		}
		GetComponent<CheckResouresLocal> ().F_SaveLocalData ();
		if (n_DBManager.V_GameType == EM_GameVerType.Web91)
		{
			n_GamePanelManager.F_SelectUI(GamePanelManager.LoginUIType.Login91UI);
		}else if (n_DBManager.V_GameType == EM_GameVerType.apple || n_DBManager.V_GameType == EM_GameVerType.testLocal)
		{
			if(n_DBManager.m_LoginDB.F_GetLoginValue().m_strName.Equals("0")){
				n_GamePanelManager.F_SelectUI(GamePanelManager.LoginUIType.FirstGameUI);
			}else
			{
				n_GamePanelManager.F_SelectUI(GamePanelManager.LoginUIType.NormalGameUI);
			}
		}else if(n_DBManager.V_GameType == EM_GameVerType.Wan37)
		{
			n_GamePanelManager.F_SelectUI(GamePanelManager.LoginUIType.Login37wanUI);
		}
	}
	#endregion
	
}
