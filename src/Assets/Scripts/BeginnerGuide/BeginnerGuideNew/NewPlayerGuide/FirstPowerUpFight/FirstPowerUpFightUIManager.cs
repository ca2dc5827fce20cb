/*
 * Runs the beginner-guide tutorial for the first power-up and boss fight as a numbered step
 * machine driven by F_SetGameGuideStep. Start looks up shared managers through tagged scene
 * objects, initializes the boss-fight and power-up panels, wraps F_SetGameGuideStep in a delegate
 * and enters step One. Each step reconfigures tips, finger animations, tip covers and panel
 * visibility on the boss-fight panel, the power-up panel or the card list panel. Steps One to
 * Three chain themselves by handing the delegate and the next step to the tips cover. Step
 * Thirteen reaches Fourteen through an alert callback, and the other steps are entered through the
 * public F_SetGameGuideStep. Step Nineteen records completion and requests a level reward; the
 * reward callback only raises a flag, Update then shows the reward alert, and that alert's OK
 * button changes scene.
 */
using UnityEngine;

public class FirstPowerUpFightUIManager : BeginnerGuideDataType {

	/********************************************public value******************************************/
	public GameObject			n_ListPanel;
	public GameObject			n_PowerUpPanel;
	
	/********************************************private value****************************************/
	private AlertMgr            n_AlertManager;
	private DBManager           n_DBManager;
	private EventManager        n_EventManager;
	private BeginnerGuide_Manager n_BeginnerGuide_Manager;
	private DelegateMgr           n_DelegateMgr;
	
	/********************************************others***********************************************/
	private bool                     n_beKilledBossResult = false;
	/// <summary>
	/// Last step passed to F_SetGameGuideStep, stored before the switch runs, so unhandled step
	/// values are recorded too.
	/// </summary>
	private BeginnerGuideStep        n_BeginnerGuideStep;
	public GameObject              	 n_SelMainCard;
	public PowerUpPanelManager       n_PowerUpPanelManager;
	public FirstPowerUpFight_ListPanelManager 					n_FirstPowerUpFight_ListPanelManager;
	public FirstPowerUpFight_BossFightUIPanelManager 			n_FirstPowerUpFight_BossFightUIPanelManager;
	/// <summary>
	/// Wraps F_SetGameGuideStep and is built in Start before step One runs, because step One
	/// already hands it to the tips cover; building it later would pass an unset delegate.
	/// </summary>
	private CustomDelegate.BeginnerGuideStepDelegate            n_BeginnerGuideStepDelegate;
	/// <summary>
	/// Rebuilt each time step Nineteen runs and passed to the reward request for level 5.
	/// </summary>
	private CustomDelegate.AppDelegate					m_GetRWDelegate;//幸运扑克机会领取成功返回
	public GameObject							n_FightAnimation;
	public GameObject 							n_FightFailTips;
	public GameObject 							n_FightSuccessTips;
	
	/// <summary>
	/// Raised by Callback_m_GetRWDelegate and consumed by Update, so the reward alert is shown
	/// during the next Update rather than inside the reward callback.
	/// </summary>
	private bool								Is_Callback_m_GetRWDelegate = false;

	public enum UIType : int
	{
		MainUI = 0,
		ListUI = 1,
		PowerUpUI = 2,
	}
	/********************************************public function***************************************/
	// Use this for initialization
	void Start () {
		n_AlertManager 		= GameObject.FindGameObjectWithTag ("EventManager").GetComponent<AlertMgr>();
		n_DBManager 	    = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		n_EventManager 		= GameObject.FindGameObjectWithTag ("EventManager").GetComponent<EventManager>();
		n_BeginnerGuide_Manager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<BeginnerGuide_Manager>();
		n_DelegateMgr       = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
		
		n_FirstPowerUpFight_BossFightUIPanelManager.F_InitScript();
		n_PowerUpPanelManager.F_InitScript();
		n_BeginnerGuideStepDelegate     = new CustomDelegate.BeginnerGuideStepDelegate(F_SetGameGuideStep);
		
		F_SetGameGuideStep(BeginnerGuideStep.One);
		
		// Sets the ControlManager's button type to XianFu, the same value later passed to the
		// scene change in F_NewButtonFunction_LuckyPoke.
		GameObject			nGameObject_ControlManager = GameObject.FindGameObjectWithTag("ControlManager");
		nGameObject_ControlManager.GetComponent<ControlManager>().mGshowBtn_type = UnderBarNew_BtnMgr.showBtn_type.XianFu;
	}
	
	
	
	
	/// <summary>
	/// Stores the step, then applies that step's UI setup. Steps One to Three pass the step
	/// delegate and the following step to the tips cover, so the chain runs One, Two, Three, Four.
	/// Step Nineteen also sends the guide request before its switch case runs.
	/// </summary>
	public void F_SetGameGuideStep(BeginnerGuideStep nStep)                   //记录游戏进度
	{
		Debug.Log("xxx = " + nStep);
		n_BeginnerGuideStep = nStep;
		if(nStep == BeginnerGuideStep.Nineteen)
		{
			// Runs before the Nineteen case, which saves the finish status locally and requests
			// the reward, so the request goes out first.
			n_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.PowerUpFight,-1);
		}
		
		switch (nStep)
		{
		    case BeginnerGuideStep.One:     //开始第一步                                 新的第一步
			{
				// Steps One to Three switch the tip icon Left, Right, Left and show texts 427, 428
				// and 429 with the cover panel on.
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsText(427);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsCoverPanelStatus(true);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsCoverPanelData(n_BeginnerGuideStepDelegate, BeginnerGuideStep.Two);
				break;
			}
		    case BeginnerGuideStep.Two:     //开始第二步
			{
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Right);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsText(428);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsCoverPanelStatus(true);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsCoverPanelData(n_BeginnerGuideStepDelegate, BeginnerGuideStep.Three);
				break;
			}
		    case BeginnerGuideStep.Three:                               //新的第三步
			{
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsText(429);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsCoverPanelStatus(true);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsCoverPanelData(n_BeginnerGuideStepDelegate, BeginnerGuideStep.Four);
				break;
			}
			 
		    case BeginnerGuideStep.Four:     //开始第四步                                 新的第四步
			{
				// Step Four hides the text tip and its cover and clears old animations, leaving
				// only the first finger animation and tips cover on the boss.
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTips3ShowStatus(false);           //Boss tips不显示
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsCoverPanelStatus(false);        //Boss tips背景不显示
				n_FirstPowerUpFight_BossFightUIPanelManager.F_ResetAniamtoin();                      //关闭之前动画
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation1);     //点击BOSS动画
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation1);    
				break;
			}
		    case BeginnerGuideStep.Five:     //开始第五步
			{
				// Step Five only clears animations and hides the boss panel; it sets no next step.
				n_FirstPowerUpFight_BossFightUIPanelManager.F_ResetAniamtoin();                      //关闭动画
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetBossPanelShowStatus(false);         //预留
				break;
			}
		    case BeginnerGuideStep.Six:  //开始第六步：成功打死BOSS
			{
				// The only place the boss-killed result is set. The alert return value is set to
				// OK before the alert is shown.
				n_beKilledBossResult = true;
				n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK,string.Empty);
				n_AlertManager.F_ShowAlert(n_FightFailTips, string.Empty, null, string.Empty);
				
				n_FirstPowerUpFight_BossFightUIPanelManager.F_ResetAniamtoin();
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation2);     //点击BOSS动画
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation2);     
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTips3ShowStatus(true);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsPositionY(445);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsText(430);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsCoverPanelStatus(false);
				break;
			}
		    case BeginnerGuideStep.Seven:            //开始第七步
			{
				n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK,string.Empty);
				// Step Seven swaps panels: the boss-fight object is deactivated with all its
				// children and the power-up object is activated, then its empty card slots are
				// reset.
				n_FirstPowerUpFight_BossFightUIPanelManager.gameObject.SetActiveRecursively(false);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTips3ShowStatus(false);            //关闭Boss提示框
				
				n_PowerUpPanelManager.gameObject.SetActiveRecursively(true);                         //开启强化背景 角色数据提示框 左边数据显示 
				n_PowerUpPanelManager.F_ResetPowerUpPanel();                                         //重置强化界面中空卡牌
				
				n_PowerUpPanelManager.F_ResetAniamtoin(true);                                        //清空动画
				n_PowerUpPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation1);   //设置动画 点击强化
				n_PowerUpPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation1);   //Tip框显示效果
				
				// Text 431 has every "{0}" replaced by the login name, so a template "{0} ..."
				// becomes "<login name> ..."; a template without "{0}" is left unchanged.
				string		nTextText = n_DBManager.F_GetStrById(431).Replace("{0}",n_DBManager.m_LoginDB.F_GetLoginValue().m_strName);
				n_PowerUpPanelManager.F_SetTipsText(nTextText);                                    //设置新的文字
				n_PowerUpPanelManager.F_SetTipsPositionY(360);                                     //提示框的位置设置即可
				
				n_PowerUpPanelManager.n_MainUIPanelManager.n_InfoPanelManager.F_SetBackgroundShowStatus(true);      //开启角色信息显示框
				
				break;
			}
		    case BeginnerGuideStep.Eight:                      //开始第八步 弹出缘分选择列表
			{
				// Step Eight clears the power-up panel, hides the info background and the left
				// label panel, then opens the card list in single-select guide mode.
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTips3ShowStatus(false);           //关闭Boss提示框
				n_PowerUpPanelManager.F_ResetPowerUpPanel();                                         //重置强化界面中空卡牌
				n_PowerUpPanelManager.n_MainUIPanelManager.n_InfoPanelManager.F_SetBackgroundShowStatus(false);        //关闭角色信息显示框
				
				n_PowerUpPanelManager.F_SetLablePanelShowStatus(false);                              //关闭左边框
				
				// PlayerPrefs values persist beyond this scene until they are overwritten; step
				// Ten writes the same isQiangHua value but sets ShowInfoStyle to 3.
				PlayerPrefs.SetInt("isQiangHua",1);                                                  //强化模式
				PlayerPrefs.SetInt("ShowInfoStyle",2);												//说明当前是从强化栏位点击打开list卡牌列表的，而不是我的卡牌列表，那么在卡牌队列中不显示强化强化和替换按钮 and   都是从我的卡牌列表里面点击
				n_PowerUpPanelManager.F_SetSceneStatus(false);
				
				n_ListPanel.active = true;                                                           //开启列表
				n_FirstPowerUpFight_ListPanelManager.F_SetPanelStatus(true);
				
				n_FirstPowerUpFight_ListPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation1);
				n_FirstPowerUpFight_ListPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation1);
				// Runs after n_ListPanel is activated, so PropsView receives the guide setup on an
				// active panel.
				n_ListPanel.GetComponent<PropsView>().F_SelectCardInitData();                           //设置指引参数
				
				break;
			}
		    case BeginnerGuideStep.Nine:                      //开始第九步   右边卡牌点击完毕
			{
				// Step Nine reverses step Eight: the list closes, the power-up scene status is
				// turned back on, and the second label panel and card info appear.
				n_FirstPowerUpFight_ListPanelManager.F_SetPanelStatus(false);
				
				n_FirstPowerUpFight_ListPanelManager.F_ResetAniamtoin(false);
				n_ListPanel.active = false;
				
				n_PowerUpPanelManager.F_SetLablePanel2ShowStatus(true);
				n_PowerUpPanelManager.n_MainUIPanelManager.n_InfoPanelManager.F_SetCardInfoShowStatus(true);
				n_PowerUpPanelManager.F_SetSceneStatus(true);
				
				n_PowerUpPanelManager.n_MainUIPanelManager.n_InfoPanelManager.F_SetPanelStatus(false);
				
				n_PowerUpPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation2);
				n_PowerUpPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation2);
				
				break;
			}
		    case BeginnerGuideStep.Ten:                      //开始第十步  进行多种卡牌缘分选择
			{
				// Step Ten reopens the list for multi-card selection; initView runs before
				// F_MultipleSelCardInitData so the list view is set up before the guide data is
				// applied.
				PlayerPrefs.SetInt("isQiangHua",1);                                                  //强化模式
				PlayerPrefs.SetInt("ShowInfoStyle",3);												//说明当前是从强化栏位点击打开list卡牌列表的，而不是我的卡牌列表 只有从我的卡牌列表里面打开的才可以强化和替换
				
				n_PowerUpPanelManager.F_SetLablePanel2ShowStatus(false);
				n_PowerUpPanelManager.n_MainUIPanelManager.n_InfoPanelManager.F_SetCardInfoShowStatus(false);        //关闭信息显示框右下角的卡牌
				n_PowerUpPanelManager.F_SetSceneStatus(false);
				n_PowerUpPanelManager.n_MainUIPanelManager.n_InfoPanelManager.F_SetPanelStatus(false);
				n_ListPanel.active = true;                                                           //开启列表
				n_FirstPowerUpFight_ListPanelManager.F_SetPanelStatus(true);                           //恢复列表界面
				
				n_FirstPowerUpFight_ListPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation2);
				n_FirstPowerUpFight_ListPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation1);
				n_ListPanel.GetComponent<PropsView>().initView();
				n_ListPanel.GetComponent<PropsView>().F_MultipleSelCardInitData();                                         //设置指引参数
				
				break;
			}
		    case BeginnerGuideStep.Eleven:                       //开始第十一步
			{
				n_PowerUpPanelManager.n_MainUIPanelManager.n_InfoPanelManager.F_SetPanelStatus(false);     //关闭显示信息界面
				// The selected-card sign turned on here stays on until step Thirteen turns it off.
				n_FirstPowerUpFight_ListPanelManager.F_SetSelCardSign(true);												//开启标记直观
				
				n_FirstPowerUpFight_ListPanelManager.F_ResetAniamtoin(true);
				n_FirstPowerUpFight_ListPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation2);
				n_FirstPowerUpFight_ListPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation3);     
				n_FirstPowerUpFight_ListPanelManager.F_ShowTips(false);
				
				break;
			}
		    case BeginnerGuideStep.Twelve:                //开始第十二步    缘分卡牌选择完毕
			{
				// Step Twelve closes the list again and fills the power-up card info for the
				// chosen cards.
				n_FirstPowerUpFight_ListPanelManager.F_SetPanelStatus(false);
				n_FirstPowerUpFight_ListPanelManager.F_ResetAniamtoin(false);
				n_ListPanel.active = false;
				n_PowerUpPanelManager.n_MainUIPanelManager.n_InfoPanelManager.F_SetCardInfoShowStatus(true);
				n_PowerUpPanelManager.F_SetSceneStatus(true);
				n_PowerUpPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation3);
				n_PowerUpPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation3);
				n_PowerUpPanelManager.F_SetPowerUpCardInfo();
				n_PowerUpPanelManager.n_MainUIPanelManager.n_InfoPanelManager.F_SetPanelStatus(false); 
				break;
			}
		    case BeginnerGuideStep.Thirteen:                     //开始第十三步  请求强化
			{
				n_FirstPowerUpFight_ListPanelManager.F_SetSelCardSign(false);                            //关闭那个牌的界面显示
				n_PowerUpPanelManager.n_MainUIPanelManager.n_InfoPanelManager.F_SetPanelStatus(false); 
				
				n_PowerUpPanelManager.F_ResetAniamtoin(true);
				// Reads the formation card under key 1. The gameObject and the method-name string
				// passed to the alert identify CallBack_QiangHua, which enters step Fourteen, so
				// keep that string equal to the method's name.
				FormationNetDataType.FormationCardData			nCardData = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[1];
				n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Anim_QHZSSuccess,nCardData.n_CardID, gameObject, "CallBack_QiangHua");
				
				break;
			}
		    case BeginnerGuideStep.Fourteen:                //开始第十四步     成功之后动画
			{
				n_PowerUpPanelManager.n_MainUIPanelManager.n_InfoPanelManager.F_SetPanelStatus(false);
				FormationNetDataType.FormationCardData			nCardData = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[1];
				// Joins the key-1 card's fields with commas: id, level, attack min and max,
				// defence min and max, then two zeros; id 101, level 3, attack 10 to 20 and
				// defence 5 to 8 give "101,3,10,20,5,8,0,0".
				string		nCardStr = nCardData.n_CardID+","+nCardData.n_CardLevel+","+nCardData.n_CardATKMin+","+nCardData.n_CardATKMax+","+nCardData.n_CardDEFMin+","+nCardData.n_CardDEFMax+","+0+","+0;
				n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Qiang2Hua4Success,nCardStr,null,string.Empty);
				
				n_PowerUpPanelManager.F_ResetAniamtoin(true);
				n_PowerUpPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation4);
			    n_PowerUpPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation4); 
				break;
			}
		    case BeginnerGuideStep.Fifteen:                //开始第十五步    强化成功结束后进行界面调整 
			{
				// Step Fifteen keeps the power-up panel open and moves the text tip to Y 340 with
				// text 437 and no cover panel.
				n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK,string.Empty);
				n_PowerUpPanelManager.F_ResetAniamtoin(true);
				n_PowerUpPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation5);
				n_PowerUpPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation5); 
				
				n_PowerUpPanelManager.F_SetTips3ShowStatus(true);
				n_PowerUpPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left);
				n_PowerUpPanelManager.F_SetTipsPositionY(340);
				n_PowerUpPanelManager.F_SetTipsText(437);
				n_PowerUpPanelManager.F_SetTipsCoverPanelStatus(false);
				break;
			}
		    case BeginnerGuideStep.Sixteen:                //开始第十六步
			{
				// Step Sixteen reverses step Seven: the power-up object is deactivated, the
				// boss-fight object is reactivated with its boss display hidden, and text 439 is
				// shown at Y 0.
				n_PowerUpPanelManager.gameObject.SetActiveRecursively(false);                           //关闭强化界面
				n_FirstPowerUpFight_BossFightUIPanelManager.gameObject.SetActiveRecursively(true);     //开启BOSS战斗界面
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetBossPanelShowStatus(false);             //关闭BOSS展示界面
				
				n_FirstPowerUpFight_BossFightUIPanelManager.F_ResetAniamtoin();                         //清除动画
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation3);     
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation3);     
				
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTips3ShowStatus(true);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsPositionY(0);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsText(439);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsCoverPanelStatus(false);
				break;
			}
		    case BeginnerGuideStep.Seventeen:            //开始第十七步
			{
				// Step Seventeen hides the tip, clears animations and hides the boss panel, like
				// step Five.
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTips3ShowStatus(false);        //关闭Boss提示框
				n_FirstPowerUpFight_BossFightUIPanelManager.F_ResetAniamtoin();                 //关闭动画
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetBossPanelShowStatus(false);    //预留
				break;
			}
		    case BeginnerGuideStep.Eighteen:   //开始第十八步  战斗结束  成功打死他
			{
				// The alert return value is set to OK before the success tips alert is shown.
				n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK,string.Empty);
				n_AlertManager.F_ShowAlert(n_FightSuccessTips, string.Empty, null, string.Empty);
				
				StoryObstacleConfigDB.ChildObstacleConfigBasic				nChildMainObstacle = n_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfId(5);
				
				n_FirstPowerUpFight_BossFightUIPanelManager.F_ResetAniamtoin();
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation4);     
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation6);     
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTips3ShowStatus(true);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsPositionY(445);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsText(438);
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsCoverPanelStatus(false);
				break;
			}
		    case BeginnerGuideStep.Nineteen:   //开始第十九步 获得幸运扑克的一次机会
			{
				// Step Nineteen fires the task event, saves the finish status, resets the stored
				// guide scene step to 0 and marks the power-up fight as finished, all before the
				// reward request; the reward itself arrives through Callback_m_GetRWDelegate.
				n_FirstPowerUpFight_BossFightUIPanelManager.F_ResetAniamtoin();    
				
				n_PowerUpPanelManager.n_MainUIPanelManager.n_InfoPanelManager.F_SetPanelStatus(false);
				
				n_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.Task_Action,2);
				n_DBManager.m_LoginDB.F_SaveBeginnerGuideFinishStatus(LoginDB.GameGuideType.PowerUpFight);
				n_DBManager.m_LoginDB.F_SetBeginnerGuideStep(LoginDB.LoginDataType.BeginnerGuideSceneID,0);
				n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.PowerUpFightFinishStatus,true);
				
				m_GetRWDelegate      = new CustomDelegate.AppDelegate(Callback_m_GetRWDelegate);
				n_DBManager.m_StoryObstacleDB.GetObstacleReward(5,2,m_GetRWDelegate);      //5号关卡
				break;
			}
		    case BeginnerGuideStep.Twenty:                //开始第二十步   提示框消失啦  点击幸运扑克
			{
				// Step Twenty only sets the seventh finger animation and the fifth tips cover.
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation7);     
				n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation5);     
				
				break;
			}
			
		    // Values outside One to Twenty change no UI, but they are still stored as the current
		    // step.
		    default:
			{
				break;
			}
		}
	}
	
	
	
	
	/// <summary>
	/// Reached only through the alert shown in step Thirteen, which names this method as its
	/// callback.
	/// </summary>
	void CallBack_QiangHua()
	{
		F_SetGameGuideStep(BeginnerGuideStep.Fourteen);                          
	}
	
	
	
	/// <summary>
	/// True once step Six has run on this component; false before that.
	/// </summary>
	public bool F_GetKilledBossResult()
	{
		return n_beKilledBossResult;
	}
	
	/// <summary>
	/// Returns the last value passed to F_SetGameGuideStep, including values that have no case in
	/// the switch.
	/// </summary>
	public BeginnerGuideStep F_GetBeginnerGuideStep()
	{
		return n_BeginnerGuideStep;
	}
    /// <summary>
    /// Button handler named by the reward alert in Update. Only OK acts: it clears the animations,
    /// sets the current level to 6, loads the child levels of 2, requests server info for 2 without
    /// a callback, flags boss-guide mode and loads the "XianFu_XT" scene. Any other button value
    /// does nothing.
    /// </summary>
    private void F_NewButtonFunction_LuckyPoke(AlertMgr.EM_AlertRetVal n_ClickButtonType)
    {
        if (n_ClickButtonType == AlertMgr.EM_AlertRetVal.OK)
        {
			n_FirstPowerUpFight_BossFightUIPanelManager.F_ResetAniamtoin();
			
			n_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_SetCurrentObstacleId(6);
			n_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetAllChildObstacle(2);
			n_DBManager.m_StoryObstacleDB.GetStoryObstacleInfoForServer(2 ,null);
			n_DBManager.m_StoryObstacleDB.IsBossGuide = true;
			n_DBManager.F_ChangeScence("XianFu_XT",UnderBarNew_BtnMgr.showBtn_type.XianFu);
		}
	}
	
	/// <summary>
	/// Checks the reward flag on every frame and clears it before acting, so each reward callback
	/// produces exactly one alert.
	/// </summary>
	void Update()
	{
		if(Is_Callback_m_GetRWDelegate)
		{
			Is_Callback_m_GetRWDelegate = false;
			// The alert return value is set to forgo before the reward alert is shown.
			n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo,string.Empty);
			int				nObstacleGetRWCardId = n_DBManager.m_StoryObstacleDB.GetObstacleReward_CardId;
			// Builds the alert text from a fixed prefix and the rewarded card id twice; card id 7
			// gives "80030,7,7".
			string			nStrText = "80030,"+nObstacleGetRWCardId.ToString()+","+nObstacleGetRWCardId.ToString();
			n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Anim_UseBagSucess,nStrText,gameObject,"F_NewButtonFunction_LuckyPoke");	
			n_FirstPowerUpFight_BossFightUIPanelManager.F_SetTips3ShowStatus(false);
		}
	}
	
	/// <summary>
	/// Only raises the flag; the alert and tip changes happen in Update.
	/// </summary>
	void Callback_m_GetRWDelegate()
	{
		Is_Callback_m_GetRWDelegate = true;
	}

}
