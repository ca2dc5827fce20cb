/*
 * Runs the beginner guide as a step machine. Start finds the DB, alert and guide managers by tag,
 * stores F_SetGameGuideStep as a delegate and enters step One. Each step reports itself to the
 * server, then sets up either the opening dialogue panel (One to Six) or the main panel (Seven to
 * Eleven); Twelve leaves for the story scene. Steps One to Five hand the delegate and the
 * following step to the opening panel's cover. Ten starts a one-second timer, and its expiry moves
 * the guide to Eleven on the next frame.
 */
using UnityEngine;
using System;
using System.Timers;
public class BeginnerGuide_UIManager : BeginnerGuideDataType
{
	
	public BeginnerGuide_MainUIPanelManager n_MainUIPanelManager;
	public BeginnerGuide_FormationUIPanelManager n_FormationUIPanelManager;
	public BeginnerGuide_OpeningUIPanelManager n_OpeningUIPanelManager;//开场剧情UI管理
	
	private DBManager n_DBManager;
	private AlertMgr n_AlertManager;
	
	private BeginnerGuide_Manager n_BeginnerGuide_Manager;
	
	#region 状态量
	
	/// <summary>
	/// Only the accessor pair below reads or writes this; this class never changes it on its own.
	/// </summary>
	private bool n_beKillMonster;//有没有杀死怪物
	/// <summary>
	/// Only grows, by one per F_SetKillMonsterCount call; nothing here resets it.
	/// </summary>
	private int n_ReKillMonsterCount;//杀死怪物累加次数
	private bool n_beOpenPrice = true;
	/// <summary>
	/// Starts true and is cleared the first time F_ShowKillOneMonsterTips runs, so text 415 is
	/// shown once per instance.
	/// </summary>
	private bool n_beKillOneMonsterStatus = true;
	#endregion
	
	#region 引导步骤
	/// <summary>
	/// Written at the top of every F_SetGameGuideStep call and returned by F_GetGuideStep.
	/// </summary>
	private BeginnerGuideDataType.BeginnerGuideStep n_GuideStep;
	/// <summary>
	/// Points back at F_SetGameGuideStep and is assigned in Start, because step One already passes
	/// it to the opening panel.
	/// </summary>
	private CustomDelegate.BeginnerGuideStepDelegate n_BeginnerGuideStepDelegate;
	#endregion
	
	#region 引导定时器
	private Timer n_Timer;
    /// <summary>
    /// Set by the timer's worker thread and read and cleared by Update on the main thread.
    /// </summary>
    private bool n_beTimeUp = false;
	#endregion
	
	/// <summary>
	/// 界面类型
	/// </summary>
	public enum UIType
	{
		MainUI,
		FormationUI,
	}
	
	//作战界面初始化函数，NGUI 库加载函数，生命周期优先于NGUI控件的加载函数
	void Start()
	{
		if(n_DBManager == null)
		{
			// Must be found before step One, since every step sends its server request through the
			// DB manager.
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		
		if(n_AlertManager == null)
		{
			n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}
		n_BeginnerGuide_Manager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<BeginnerGuide_Manager>();
		
		//剧情对话
		n_OpeningUIPanelManager.F_InitScript();
		
		// Must come before the step One call below, which passes this delegate on; if the order
		// were swapped, a null delegate would reach the opening panel.
		n_BeginnerGuideStepDelegate = F_SetGameGuideStep;
		F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.One);
	}
	
	void Update()
	{
		// The timer's Elapsed handler runs on a thread-pool thread, where Unity objects must not
		// be touched, so it only sets this flag and the step change happens here. Clearing the
		// flag first means each expiry advances the guide once.
		if(n_beTimeUp)
		{
			n_beTimeUp = false;
			F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Eleven);
		}
	}
	
	//界面切换
	public void F_ChangeUI(BeginnerGuide_UIManager.UIType nUIType)
	{
		switch(nUIType)
		{
		case BeginnerGuide_UIManager.UIType.MainUI:
			//主UI
			n_DBManager.m_LoginDB.F_SendFinishGameGuideRequest();
			n_DBManager.m_LoginDB.F_SetLoginValue(LoginDB.LoginDataType.BeginnerGuideSceneID,0);
			GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>().F_DelegateEM(EM_GAMEEVENT.Task_Action,1,null);
			n_DBManager.m_LoginDB.n_beBeginnerGuide = false;
			n_DBManager.m_LoginDB.F_SetBeginnerGuideStep(LoginDB.LoginDataType.BeginnerGuideSceneID,0);
			n_DBManager.F_ChangeScence("XianFu_XT",UnderBarNew_BtnMgr.showBtn_type.ShouYe);
			break;
		case BeginnerGuide_UIManager.UIType.FormationUI:
			//编队UI
			n_MainUIPanelManager.F_PanelManager(false);
			n_FormationUIPanelManager.gameObject.active = true;
			break;
		}
	}
	
	#region 设置引导步骤
	
	/// <summary>
	/// 设置引导步骤
	/// </summary>
	/// <param name="nStep">步骤顺序</param>
	public void F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep nStep)
	{
		// Stored first, so F_GetGuideStep already returns the new step while the case below runs.
		n_GuideStep = nStep;
		
		// Twelve is reported as type Null with 0; every other step is reported as MainUI with its
		// ordinal.
		if(nStep != BeginnerGuideStep.Twelve)
		{
			n_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.MainUI,(int)nStep);
		}
		else
		{
			n_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.Null,0);
		}
		switch(nStep)
		{
		case BeginnerGuideDataType.BeginnerGuideStep.One:
			n_OpeningUIPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left);
			// Text 400 has its {0} placeholder replaced with the player's name from the login
			// data.
			string tempString = n_DBManager.F_GetStrById(400).Replace("{0}",n_DBManager.m_LoginDB.F_GetLoginValue().m_strName);
			n_OpeningUIPanelManager.F_SetTipsText(tempString);
			n_OpeningUIPanelManager.F_SetTipsCoverPanelStatus(true);
			// The cover keeps the delegate together with step Two. Steps Two to Five repeat this
			// pattern with the next step, giving a fixed dialogue chain up to Six.
			n_OpeningUIPanelManager.F_SetTipsCoverPanelData(n_BeginnerGuideStepDelegate,BeginnerGuideDataType.BeginnerGuideStep.Two);
			break;
		case BeginnerGuideDataType.BeginnerGuideStep.Two:
			n_OpeningUIPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Right);
			n_OpeningUIPanelManager.F_SetTipsText(410);
			n_OpeningUIPanelManager.F_SetTipsCoverPanelStatus(true);
			n_OpeningUIPanelManager.F_SetTipsCoverPanelData(n_BeginnerGuideStepDelegate,BeginnerGuideDataType.BeginnerGuideStep.Three);
			break;
		case BeginnerGuideDataType.BeginnerGuideStep.Three:
			n_OpeningUIPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left);
			n_OpeningUIPanelManager.F_SetTipsText(411);
			n_OpeningUIPanelManager.F_SetTipsCoverPanelStatus(true);
			n_OpeningUIPanelManager.F_SetTipsCoverPanelData(n_BeginnerGuideStepDelegate,BeginnerGuideDataType.BeginnerGuideStep.Four);
			break;
		case BeginnerGuideDataType.BeginnerGuideStep.Four:
			n_OpeningUIPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Right);
			n_OpeningUIPanelManager.F_SetTipsText(412);
			n_OpeningUIPanelManager.F_SetTipsCoverPanelStatus(true);
			n_OpeningUIPanelManager.F_SetTipsCoverPanelData(n_BeginnerGuideStepDelegate,BeginnerGuideDataType.BeginnerGuideStep.Five);
			break;
		case BeginnerGuideDataType.BeginnerGuideStep.Five:
			n_OpeningUIPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left);
			n_OpeningUIPanelManager.F_SetTipsText(413);
			n_OpeningUIPanelManager.F_SetTipsCoverPanelStatus(true);
			n_OpeningUIPanelManager.F_SetTipsCoverPanelData(n_BeginnerGuideStepDelegate,BeginnerGuideDataType.BeginnerGuideStep.Six);
			break;
		case BeginnerGuideDataType.BeginnerGuideStep.Six:
			// The dialogue ends here: the tip panel is hidden and the opening panel shows finger
			// animation 1 with cover animation 1.
			n_OpeningUIPanelManager.F_SetTips3ShowStatus(false);
			n_OpeningUIPanelManager.F_ResetAniamtoin();
			n_OpeningUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation1);
			n_OpeningUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation1);
			break;
		case BeginnerGuideDataType.BeginnerGuideStep.Seven:
			n_OpeningUIPanelManager.gameObject.SetActiveRecursively(false);
			
			// The opening panel is off; F_InitScript runs first because the ID-based text lookups
			// below use the DB manager it fetches.
			n_MainUIPanelManager.F_InitScript();
			n_MainUIPanelManager.F_ResetMainUIPanel();
			n_MainUIPanelManager.F_ResetAniamtoin();
			// Turns the scripts back on after F_ResetAniamtoin just above had turned them off.
			n_MainUIPanelManager.F_ResetScript();
			
			n_MainUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation1);
			n_MainUIPanelManager.F_SetTipsCoverStatus(false);
			n_MainUIPanelManager.F_SetTipsShowStatus(true);
			n_MainUIPanelManager.F_SetTipsAlphaAnimationStatus(false);
			n_MainUIPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left);
			n_MainUIPanelManager.F_SetTipsText(414);
			break;
		case BeginnerGuideDataType.BeginnerGuideStep.Eight:
			// The finger is hidden, then the kill tip is shown, but only the first time step Eight
			// is reached.
			F_CancelFingerAnimation();
			F_ShowKillOneMonsterTips();
			break;
		case BeginnerGuideDataType.BeginnerGuideStep.Nine:
			n_MainUIPanelManager.F_ResetAniamtoin();
			n_MainUIPanelManager.F_SetBGEffect(false);
			n_MainUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation1);
			n_MainUIPanelManager.F_SetTipsAlphaAnimationStatus(true);
			n_MainUIPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left);
			
			// Same {0} substitution as step One, using text 416.
			string endTips = n_DBManager.F_GetStrById(416).Replace("{0}",n_DBManager.m_LoginDB.F_GetLoginValue().m_strName);
			n_MainUIPanelManager.F_SetTipsText(endTips);
			n_MainUIPanelManager.F_ItemPanelManagerStatus(true);
			break;
		case BeginnerGuideDataType.BeginnerGuideStep.Ten:
			n_MainUIPanelManager.F_ResetAniamtoin();
			n_MainUIPanelManager.F_SetBGEffect(false);
			
			n_MainUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation2);
			n_MainUIPanelManager.F_OpenTipsManagerStatus(true);
			// Starts the one-second countdown that leads to step Eleven through Update.
			F_InitTimer();
			break;
		case BeginnerGuideDataType.BeginnerGuideStep.Eleven:
			n_MainUIPanelManager.F_SetFinishMainUIPanel();
			n_MainUIPanelManager.F_ResetAniamtoin();

			n_MainUIPanelManager.F_SetTipsCoverStatus(false);
			n_MainUIPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left);
			n_MainUIPanelManager.F_SetTipsText(417);
			
			n_MainUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation3);
			break;
		case BeginnerGuideDataType.BeginnerGuideStep.Twelve:

			// Raises a Task_Action event and sets the current obstacle to 1. It then looks up that
			// obstacle's big ID, loads all its child obstacles and requests their info from the
			// server, before loading XianFu_XT on the XianFu tab.
			GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>().F_DelegateEM(EM_GAMEEVENT.Task_Action,1,null);
			n_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_SetCurrentObstacleId(1);
			int tempId = n_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfIdSql(n_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId()).m_bigID;
			n_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetAllChildObstacle(tempId);
			n_DBManager.m_StoryObstacleDB.GetStoryObstacleInfoForServer(tempId,null);
			n_DBManager.F_ChangeScence("XianFu_XT",UnderBarNew_BtnMgr.showBtn_type.XianFu);
			break;
		}
		#endregion
	}
	
	#region 设置击杀怪物的状态量
	/// <summary>
	/// 设置击杀怪物的状态量
	/// </summary>
	/// <param name="nStatus">true false（默认）</param>
	public void F_SetKillMonsterSignStatus(bool nStatus)
	{
		n_beKillMonster = nStatus;
	}
	
	/// <summary>
	/// 得到击杀怪物的状态量
	/// </summary>
	/// <returns>true false（默认）</returns>
	public bool F_GetKillMonsterSignStatus()
	{
		return n_beKillMonster;
	}
	
	public void F_SetOpenPriceSignStatus(bool nStatus)
	{
		n_beOpenPrice = nStatus;
	}
	
	public bool F_GetOpenPriceSignStatus()
	{
		return n_beOpenPrice;
	}
	#endregion
	
	#region 设置击杀怪物的累加计数器
	/// <summary>
	/// 设置击杀怪物累加计数器
	/// </summary>
	public void F_SetKillMonsterCount()
	{
		// Has no upper bound; each call adds one.
		n_ReKillMonsterCount ++;
	}
	
	/// <summary>
	/// 得到击杀怪物累加计数器
	/// </summary>
	/// <returns>击杀怪物累加计数器</returns>
	public int F_GetKillMonsterCount()
	{
		return n_ReKillMonsterCount;
	}
	#endregion
	
	#region 设置引导步骤状态量
	/// <summary>
	/// 得到当前引导步骤
	/// </summary>
	/// <returns>步骤</returns>
	public BeginnerGuideDataType.BeginnerGuideStep F_GetGuideStep()
	{
		return n_GuideStep;
	}
	#endregion
	
	#region 取消指示动画
	/// <summary>
	/// 取消指示动画
	/// </summary>
	public void F_CancelFingerAnimation()
	{
		// Passing AnimationNull hides every finger animation on the main panel.
		n_MainUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.AnimationNull);
	}
	#endregion
	
	#region 显示击杀怪物的提示
	/// <summary>
	/// 显示击杀怪物的提示
	/// </summary>
	public void F_ShowKillOneMonsterTips()
	{
		if(n_beKillOneMonsterStatus)
		{
			n_beKillOneMonsterStatus = false;
			// The fading effect is reset and then switched on (the default argument is true)
			// before text 415 is shown.
			n_MainUIPanelManager.F_ResetAlphaAnimation();
			n_MainUIPanelManager.F_SetTipsAlphaAnimationStatus();
			n_MainUIPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left);
			n_MainUIPanelManager.F_SetTipsText(415);
		}
	}
	#endregion
	
	#region 引导定时器器函数
	/// <summary>
	/// 初始化定时器
	/// </summary>
	private void F_InitTimer()
	{
		// The timer is created only once, with a 1000 ms interval; AutoReset false makes each
		// start fire Elapsed a single time.
		if(n_Timer == null)
		{
			n_Timer = new Timer(1000);
			n_Timer.Elapsed += new ElapsedEventHandler(F_Update);
			n_Timer.AutoReset = false;
			n_Timer.Enabled = true;
		}
		// Restarts the countdown on every call, including repeat visits to step Ten.
		n_Timer.Start();
	}
	
	/// <summary>
	/// 停止定时器
	/// </summary>
	private void F_StopTimer()
	{
		if(n_Timer != null)
		{
			// Closes the timer only if one has been created.
			n_Timer.Close();
			n_Timer.Enabled = false;
		}
	}
	#endregion
	
	private void F_Update(object source, ElapsedEventArgs e)
	{
	 	// Runs on a worker thread, so only the flag is set here and Update does the step change.
	 	n_beTimeUp = true;
    }
}
