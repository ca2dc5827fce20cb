/*
 * Drives a stage HUD's two skill charge bars (the rage bar for the big skill and the blade bar),
 * the potion counter and the timed Xuanwu effect. Background timers only set flags, bump a counter
 * or dispose themselves. Update, on the main thread, consumes those flags: it reads cooldowns from
 * the DB manager, fills the bars and decrements the cooldowns. A click asks the server to use a
 * skill, and the reply callback sets a flag so Update starts the skill on a later frame. Start
 * must run FindDB before anything touches Script_DBManager.
 */
using UnityEngine;
using System;

public class DaoGuan_TXMgr : MonoBehaviour {

	#region ------- 参数列表 ------------
	public GuanQia_DaZhaoMgr Script_GuanQia_DaZhao;
	public GameObject DaZhao_All_New;
	public GameObject GuanQia_Use_CashToBuyDaoGuan;			//刀光购买Prefab
	public GameObject GuanQia_Use_CashToBuyDaZhao;			//大招购买Prefab	

	public GameObject AnimMgr;

	//药剂相关
	public UILabel Yao_GeShu_Font;
	public UISlicedSprite Yao_Background;
	public GameObject GuanQia_Use_HuiFuMp;		//蓝药剂Prefab

	public UIFilledSprite FG_Nu;	//怒气条
	System.Timers.Timer NuQi_Timer;	//怒气计时器
	/// <summary>
	/// Set true by NuQi_Timer's thread-pool callback each second and cleared by Update, so the
	/// Unity calls it triggers run on the main thread.
	/// </summary>
	bool NuQi_Add;	//怒气是否自加

	public UIFilledSprite FG_Lei;	//雷(刀光)条
	System.Timers.Timer Lei_Timer;	//雷(刀光)计时器
	bool Lei_Add;	//刀光是否自加

	System.Timers.Timer Xuanwu_Timer;	//玄武狂潮技能计时器
	
	/// <summary>
	/// Seconds the blade effect lasts once started; F_Start_DaoGuang copies it into ReSet_Add.
	/// </summary>
	int ReSet_Add_Enum = 60;  //暂时刀光持续时间设定
	System.Timers.Timer ReSet_Timer;	
	/// <summary>
	/// Remaining seconds of the blade effect, counted down by Update; zero means no blade effect is
	/// running.
	/// </summary>
	float ReSet_Add;	

	//DB
	DBManager Script_DBManager;
	DelegateMgr m_DelegateMgr;	//委托管理器
	AlertMgr script_AlertMgr;	//弹窗接口
	GameSoundManager script_GameSoundManager;
	RefreshEnemy_ByGuanQia m_RefreshEnemy_ByGuanQia;	//怪物刷新

	#endregion
	
	#region ------- 引擎接口 ------------
	void Start () {
		FindDB();
		// Init only builds timers that do not exist yet and enables none, so the bars stay still
		// until F_SetNuQi_Timer_Enabled or F_Lei_Timer_Enabled turns them on.
		if (NuQi_Timer == null) {
			Init();
		}
		// Requests current cooldowns from the server, passing no callback.
		Script_DBManager.m_DaoGuanXT_DB.GetMsgFormServer_GetDaZhaoAndDaoGuan_CD(null);
	}
	
	void Init(){
		if (NuQi_Timer == null) {
			NuQi_Timer = new System.Timers.Timer(1*1000); 
			NuQi_Timer.Elapsed += new System.Timers.ElapsedEventHandler((object sender, System.Timers.ElapsedEventArgs e) => {
				NuQi_Add = true;
			}); 
			// AutoReset keeps the timer ticking every second until Enabled is set false.
			NuQi_Timer.AutoReset = true;			
		}
		if (Lei_Timer == null) {
			Lei_Timer = new System.Timers.Timer(1*1000); 
			Lei_Timer.Elapsed += new System.Timers.ElapsedEventHandler((object sender, System.Timers.ElapsedEventArgs e) => {
				Lei_Add = true;
			}); 
			Lei_Timer.AutoReset = true;
		}

		if (ReSet_Timer == null) {
			ReSet_Timer = new System.Timers.Timer(1*1000); 
			ReSet_Timer.Elapsed += new System.Timers.ElapsedEventHandler((object sender, System.Timers.ElapsedEventArgs e) => {
				ReSet_Add = ReSet_Add + 1;
			}); 
			ReSet_Timer.AutoReset = true;
		}
	}

	void OnEnable(){
	}

	void OnDisable(){
		NuQi_Timer.Enabled = false;
	}


	void Update () {
		DaoGuanXT_DB.DaoGuan_CD m_DaoGuan_CD = Script_DBManager.m_DaoGuanXT_DB.F_getDaoGuan_CD();

		if(bool_DaZhaoDelegate){
			bool_DaZhaoDelegate = false;
			F_Start_DaZhao();
		}

		if(bool_DaoGuangDelegate){
			bool_DaoGuangDelegate = false;
			F_Start_DaoGuang();
		}

		// Counts down in frame time. For example, after F_Start_DaoGuang sets 60, the value
		// crosses zero about 60 seconds later, is clamped to 0, and Change_ReSet_ShouShi_Effect is
		// raised once.
		if (ReSet_Add > 0) {
			
			ReSet_Add -= Time.deltaTime;
			
			if (ReSet_Add <= 0) {
				
				ReSet_Add = 0 ;
				
				m_DelegateMgr.F_DelegateEM (EM_GAMEEVENT.Change_ReSet_ShouShi_Effect, null, null);
				
			}
			
		}

		if (NuQi_Add) {
			NuQi_Add = false;
			DaoGuanXT_DB.DaoGuan_CD getDaoGuan_CD= Script_DBManager.m_DaoGuanXT_DB.F_getDaoGuan_CD();
			// Fill is elapsed over total, computed before the decrement: with DaZhaoTime 10 and
			// DaZhao 4 it shows 0.6, and it reaches exactly 1 only when DaZhao is 0. DaZhaoTime
			// must be nonzero.
			FG_Nu.fillAmount = ((float)getDaoGuan_CD.DaZhaoTime - (float)getDaoGuan_CD.DaZhao)/(float)getDaoGuan_CD.DaZhaoTime;
			Script_DBManager.m_DaoGuanXT_DB.F_MinusDaZhao_CD();
				// A full bar stops the ticking, marks the big skill ready for Click_DaZhao and
				// starts the ready animation.
				if(FG_Nu.fillAmount == 1){
					NuQi_Timer.Enabled = false;
					IsClick_DaZhao_Switch = true;
					AnimMgr.GetComponent<DaoGuan_TX_AnimMgr>().F_PlayNuAnim(true);
				}
		}


		if (Lei_Add) {
			Lei_Add = false;
			DaoGuanXT_DB.DaoGuan_CD getDaoGuan_CD= Script_DBManager.m_DaoGuanXT_DB.F_getDaoGuan_CD();
			FG_Lei.fillAmount = ((float)getDaoGuan_CD.DaoGuanTime - (float)getDaoGuan_CD.DaoGuan)/(float)getDaoGuan_CD.DaoGuanTime;
			Script_DBManager.m_DaoGuanXT_DB.F_MinusDaoGuan_CD();
			if(FG_Lei.fillAmount == 1){
				Lei_Timer.Enabled = false;
				IsClick_DaoGuan_Switch = true;
				AnimMgr.GetComponent<DaoGuan_TX_AnimMgr>().F_PlayLeiAnim(true);
			}
		}

		//药剂数量检测
		if (m_DelegateMgr != null && m_DelegateMgr.F_Get_IsChange_GuanQia_YaoCount()) {
			// Shows one fewer than the held potion count, clamped at 0: holding 1 shows 0 and
			// greys the button, holding 3 shows 2.
			Yao_GeShu_Font.text = (GetHuiFuYao_Count() - 1).ToString();

			if(int.Parse(Yao_GeShu_Font.text) < 0){
				Yao_GeShu_Font.text = "0";
			}

			if (Yao_GeShu_Font.text == "0") {			
				Yao_Background.color = new Color (0.25f, 0.25f, 0.25f, 1f);		
			} else {							
				Yao_Background.color = new Color (1f, 1f, 1f, 1f);		
			}
		}

		//结束召唤技能
		if(IsFinishFinishUseXuanwuSkill == true){
			IsFinishFinishUseXuanwuSkill = false;
			m_RefreshEnemy_ByGuanQia.UseXuanwuSkill(false);
		}

	}

	void OnDestroy(){
		if (NuQi_Timer != null) {
			NuQi_Timer.Enabled = false;
		}
		if (Lei_Timer != null) {
			Lei_Timer.Enabled = false;
		}
	}
	#endregion	


	#region ------- 函数调用 ------------
	/// <summary>
	/// Each missing reference is looked up by tag and stays null if no tagged object exists;
	/// DelegateMgr and GameSoundManager both come from the NetManager-tagged object.
	/// </summary>
	void FindDB(){
		if(Script_DBManager == null){
			if(GameObject.FindGameObjectWithTag("DBManager") != null){
				Script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
			}
		}
		if(script_AlertMgr == null){
			if(GameObject.FindGameObjectWithTag("EventManager") != null){
				script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
			}
		}
		if(m_DelegateMgr == null){
			if(GameObject.FindGameObjectWithTag("NetManager") != null){
				m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
			}
		}
		if(script_GameSoundManager == null){
			if(GameObject.FindGameObjectWithTag("NetManager") != null){
				script_GameSoundManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
			}
		}
	}
	
	/// <summary>
	/// Throws NullReferenceException if called before Init has built the timer.
	/// </summary>
	public void F_SetNuQi_Timer_Enabled (bool IsSwitch) {
		NuQi_Timer.Enabled = IsSwitch;
	}

	public void F_Lei_Timer_Enabled (bool IsSwitch) {
		Lei_Timer.Enabled = IsSwitch;
	}

	bool IsClick_DaZhao_Switch;
	bool IsClick_DaoGuan_Switch;	

	CustomDelegate.AppDelegate n_DaZhaoDelegate;
	bool bool_DaZhaoDelegate;
	/// <summary>
	/// If the bar is not ready and cooldown remains, the purchase alert is shown instead. Otherwise
	/// the server is asked to use the big skill, and its reply reaches F_Start_DaZhao through
	/// bool_DaZhaoDelegate on a later Update.
	/// </summary>
	void Click_DaZhao(){
		Debug.Log("Click_DaZhao_______");

		if (IsClick_DaZhao_Switch == false) {
			DaoGuanXT_DB.DaoGuan_CD getDaoGuan_CD= Script_DBManager.m_DaoGuanXT_DB.F_getDaoGuan_CD();
			if(getDaoGuan_CD.DaZhao > 0){
				script_AlertMgr.F_ShowAlert(GuanQia_Use_CashToBuyDaZhao,string.Empty,null,string.Empty,string.Empty);
				return;
			}
		}
		// The callback delegate is created once and reused on later clicks.
		if(n_DaZhaoDelegate == null){
			n_DaZhaoDelegate = n_DaZhaoDelegate_CallBack;
		}
		Script_DBManager.m_DaoGuanXT_DB.GetMsgFormServer_DaoGuan_Use(DaoGuanXT_DB.EM_UseDaoGuan.DaZhao,n_DaZhaoDelegate);
	}
	void n_DaZhaoDelegate_CallBack(){
		bool_DaZhaoDelegate = true;
	}
	
	/// <summary>
	/// The bar reset and timer restart happen before the early return, so the rage bar recharges
	/// even when an effect object already exists.
	/// </summary>
	public void F_Start_DaZhao(){
		Script_DBManager.m_StoryObstacleDB.isUseBigSkill = true;
		IsClick_DaZhao_Switch = false;
		NuQi_Timer.Enabled = true;
		FG_Nu.fillAmount = 0 ;
		
		// Only one object named DaZhao_All_New may exist; an existing one blocks a new spawn.
		if (GameObject.Find ("DaZhao_All_New")!=null) {
			return;		
		}

		GameObject gj = Instantiate(Resources.Load ("DaZhao_All_New/Prefab/DaZhao_All_New")) as GameObject;
		gj.name = "DaZhao_All_New";		
		gj.transform.parent = Script_GuanQia_DaZhao.gameObject.gameObject.transform;
		gj.transform.parent.gameObject.SetActive(true); 
		gj.transform.localPosition = new Vector3(0,0,0); 
		gj.transform.localScale = new Vector3(1,1,1); 		

		int nNuLevel = UnityEngine.Random.Range(0,100);
		// The random roll is overwritten with 80, so the last branch runs and BaiHu with the knife
		// effect is chosen every time.
		nNuLevel = 80;
		if(nNuLevel < 25){
			gj.GetComponent<DaZhao_All_NewMgr>().F_SetMonster(Ohter_EffectMgr.EM_Monster.ZhuQie,null);
			Script_DBManager.m_PlayerDB.F_setEffectType(GameSoundManager.EM_FightEff.fire);
		}else if(nNuLevel < 50){
			gj.GetComponent<DaZhao_All_NewMgr>().F_SetMonster(Ohter_EffectMgr.EM_Monster.XuanWu,null);
			Script_DBManager.m_PlayerDB.F_setEffectType(GameSoundManager.EM_FightEff.ice);
		}else if(nNuLevel < 75){
			gj.GetComponent<DaZhao_All_NewMgr>().F_SetMonster(Ohter_EffectMgr.EM_Monster.QingLong,null);
			Script_DBManager.m_PlayerDB.F_setEffectType(GameSoundManager.EM_FightEff.mine);
		}else{
			gj.GetComponent<DaZhao_All_NewMgr>().F_SetMonster(Ohter_EffectMgr.EM_Monster.BaiHu,null);
			Script_DBManager.m_PlayerDB.F_setEffectType(GameSoundManager.EM_FightEff.knife);
		}	
		
		AnimMgr.GetComponent<DaoGuan_TX_AnimMgr>().F_PlayNuAnim(false);

		Script_DBManager.m_DaoGuanXT_DB.GetMsgFormServer_GetDaZhaoAndDaoGuan_CD(null);	
	}



	CustomDelegate.AppDelegate n_DaoGuangDelegate;
	bool bool_DaoGuangDelegate;

	/// <summary>
	/// Unlike Click_DaZhao, no cooldown is read here: anything short of a full blade bar shows the
	/// purchase alert.
	/// </summary>
	void Click_DaoGuan(){
		Debug.Log("Click_DaoGuan_______");
				
		if (IsClick_DaoGuan_Switch == false) {
			script_AlertMgr.F_ShowAlert(GuanQia_Use_CashToBuyDaoGuan,string.Empty,null,string.Empty,string.Empty);
				return;
		}

		if(n_DaoGuangDelegate == null){
			n_DaoGuangDelegate = n_DaoGuangDelegate_CallBack;
		}

		Script_DBManager.m_DaoGuanXT_DB.GetMsgFormServer_DaoGuan_Use(DaoGuanXT_DB.EM_UseDaoGuan.DaoGuang,n_DaoGuangDelegate);
	}

	void n_DaoGuangDelegate_CallBack(){
		bool_DaoGuangDelegate = true;
	}
	
	public void F_Start_DaoGuang(){
		IsClick_DaoGuan_Switch = false;
		Lei_Timer.Enabled = true;		
		// Opens the 60-second blade window that Update counts down.
		ReSet_Add = ReSet_Add_Enum;		
		FG_Lei.fillAmount = 0 ;		
		Script_DBManager.m_PlayerDB.F_setEffectType(GameSoundManager.EM_FightEff.mine);	//当前效果类型			
		m_DelegateMgr.F_DelegateEM (EM_GAMEEVENT.Change_ShouShi_Effect, null, null);		
		AnimMgr.GetComponent<DaoGuan_TX_AnimMgr>().F_PlayLeiAnim(false);		

		Script_DBManager.m_DaoGuanXT_DB.GetMsgFormServer_GetDaZhaoAndDaoGuan_CD(null);
	}
	





	
	/// <summary>
	/// Refreshes the potion label with the full count before opening the mana potion alert.
	/// </summary>
	void Click_Yao(){
		Debug.Log("Click_Yao______");	
		RetYaoBtn_State();			
		script_AlertMgr.F_ShowAlert(GuanQia_Use_HuiFuMp,string.Empty,null,string.Empty,string.Empty);		
	}
	
	
	
	
	void CallBackFun(){		
		

	}

	/// <summary>
	/// True when either of the two potion item IDs has a positive count; also false when the DB
	/// manager cannot be found.
	/// </summary>
	bool CheckIfHave_HuiFuYao(){
		FindDB();
		if (Script_DBManager != null) {
			if(Script_DBManager.m_PropsDB.F_GetHasPropsNum(80001) > 0 || Script_DBManager.m_PropsDB.F_GetHasPropsNum(80002) > 0){
				return true;
			}
		}
		return false;
	}
	
	int GetHuiFuYao_Count(){
		FindDB();
		int nCount = 0;
		if (Script_DBManager != null) {
			nCount = Script_DBManager.m_PropsDB.F_GetHasPropsNum (80001) + Script_DBManager.m_PropsDB.F_GetHasPropsNum (80002);
		}
		return nCount;
	}
	
	/// <summary>
	/// The label shows the full count here, whereas Update shows the count minus one.
	/// </summary>
	void RetYaoBtn_State(){
		Yao_GeShu_Font.text = GetHuiFuYao_Count().ToString();		
		if(CheckIfHave_HuiFuYao()){
			Yao_Background.color = new Color (1f, 1f, 1f, 1f);	
		}else{
			Yao_Background.color = new Color (0.25f, 0.25f, 0.25f, 1f);	
		}		
	}
	
	/// <summary>
	/// Same spawn as F_Start_DaZhao with BaiHu fixed, but the bar, timer and animation are left
	/// untouched.
	/// </summary>
	public void UseBaihuEffect(){
		Script_DBManager.m_StoryObstacleDB.isUseBigSkill = true;
		
		if (GameObject.Find ("DaZhao_All_New")!=null) {
			return;		
		}
		
		GameObject gj = Instantiate(Resources.Load ("DaZhao_All_New/Prefab/DaZhao_All_New")) as GameObject;
		gj.name = "DaZhao_All_New";		
		gj.transform.parent = Script_GuanQia_DaZhao.gameObject.gameObject.transform;
		gj.transform.parent.gameObject.SetActive(true); 
		gj.transform.localPosition = new Vector3(0,0,0); 
		gj.transform.localScale = new Vector3(1,1,1); 
		
		gj.GetComponent<DaZhao_All_NewMgr>().F_SetMonster(Ohter_EffectMgr.EM_Monster.BaiHu,null);

		Script_DBManager.m_PlayerDB.F_setEffectType(GameSoundManager.EM_FightEff.knife);
	}	

	/// <summary>
	/// Spawns the XuanWu effect, switches the enemy refresher's Xuanwu skill on, and starts a
	/// 5-second timer. Calling it again before that timer fires disposes the old timer, so the
	/// window restarts from zero. The effect type ends as knife, because ice is overwritten before
	/// the method returns.
	/// </summary>
	public void UseXuanwuEffect(){
		if (GameObject.Find ("DaZhao_All_New")!=null) {
			return;		
		}
		
		GameObject dzall = Instantiate(Resources.Load ("DaZhao_All_New/Prefab/DaZhao_All_New")) as GameObject;
		dzall.name = "DaZhao_All_New";		
		dzall.transform.parent = Script_GuanQia_DaZhao.gameObject.gameObject.transform;
		dzall.transform.parent.gameObject.SetActive(true); 
		dzall.transform.localPosition = new Vector3(0,0,0); 
		dzall.transform.localScale = new Vector3(1,1,1); 
		dzall.GetComponent<DaZhao_All_NewMgr>().F_SetMonster(Ohter_EffectMgr.EM_Monster.XuanWu,null);
		Script_DBManager.m_PlayerDB.F_setEffectType(GameSoundManager.EM_FightEff.ice);
		// m_RefreshEnemy_ByGuanQia must be set through SetRefreshEnemy_ByGuanQia first.
		m_RefreshEnemy_ByGuanQia.UseXuanwuSkill(true);

		if (Xuanwu_Timer == null) {
			Xuanwu_Timer = new System.Timers.Timer(5*1000); 
			Xuanwu_Timer.Elapsed += new System.Timers.ElapsedEventHandler(FinishXuanwuSkillTime); 
			Xuanwu_Timer.AutoReset = true;
		}else{
			Xuanwu_Timer.Enabled = false;
			Xuanwu_Timer.Close ();
			Xuanwu_Timer.Dispose ();
			Xuanwu_Timer = null;
			Xuanwu_Timer = new System.Timers.Timer(5*1000); 
			Xuanwu_Timer.Elapsed += new System.Timers.ElapsedEventHandler(FinishXuanwuSkillTime); 
			Xuanwu_Timer.AutoReset = true; 
		}
		Xuanwu_Timer.Enabled = true;

		Script_DBManager.m_PlayerDB.F_setEffectType(GameSoundManager.EM_FightEff.knife);
	}

	bool IsFinishFinishUseXuanwuSkill  = false;
	/// <summary>
	/// Runs on a thread-pool thread. It only raises the flag for Update and disposes its own timer,
	/// so the window fires once even though AutoReset is true.
	/// </summary>
	void FinishXuanwuSkillTime(object source, System.Timers.ElapsedEventArgs e){
		IsFinishFinishUseXuanwuSkill = true;
		Xuanwu_Timer.Enabled = false;
		Xuanwu_Timer.Close ();
		Xuanwu_Timer.Dispose ();
		Xuanwu_Timer = null;
	}

	public void SetRefreshEnemy_ByGuanQia(RefreshEnemy_ByGuanQia _m_RefreshEnemy_ByGuanQia){
		m_RefreshEnemy_ByGuanQia = _m_RefreshEnemy_ByGuanQia;
	}
	#endregion

}
