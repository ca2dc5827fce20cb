/*
 * A level-select button that shows a name, an image, an entry requirement and a refresh countdown.
 * F_InitPointBtn decides from the player level whether entry is allowed, then draws the text and
 * starts a one-second System.Timers.Timer. That timer fires on a thread-pool thread, so its
 * callback only bumps a counter. Update drains the counter on the main thread, counting down and
 * redrawing. A click with zero cooldown opens the refresh alert, whose callback may refresh and
 * then enter; otherwise the click enters directly or shows the locked tip.
 */
using UnityEngine;

public class CheckPointBtnGrp : MonoBehaviour {
	
	public UILabel PtName;
	public UILabel PtDesc;
	
	public UIFilledSprite PtImg;

	public GameObject Pre_RefreshAlert;
	public GameObject Pre_InitTip;
	
	public UILabel PtTip;
	
	private DBManager m_DBMgr;
	private AlertMgr  m_AlertMgr;
	
	int m_id = 0; //// 关卡ID
	int m_needLv = 1;// 需要Lv才能进入
	bool isCanIn;//是否可以进
	/// <summary>
	/// Seconds remaining; -1 from the database suppresses the countdown text.
	/// </summary>
	int m_coolDown = 0;
	/// <summary>
	/// Written by the timer thread through Interlocked and drained by Update.
	/// </summary>
	int m_pendingTicks = 0;

	System.Timers.Timer m_Timer;
	
	public void F_InitPointBtn(int id , string BtName, string BtImg, int needLv ){

		
		safeUseDb();
		
		m_id = id;
		// Ids outside 1 to 4 leave PtTip unchanged.
		switch(id)
		{
			case 1:
			PtTip.text = m_DBMgr.F_GetStrById(232);
			break;
			case 2:
			PtTip.text = m_DBMgr.F_GetStrById(233);
			break;
			case 3:
			PtTip.text = m_DBMgr.F_GetStrById(234);
			break;
			case 4:
			PtTip.text = m_DBMgr.F_GetStrById(235);
			break;
		}
		
		m_needLv = needLv;
		
		PtName.text = BtName;
		
		GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>().F_ChangeImageAtlas(
			PtImg.transform.gameObject,BtImg,new Rect(0f,0f,256f,256f),AtlasManager.SpriteType.FilledSprite);

		if(needLv <= m_DBMgr.m_PlayerDB.F_getPlayerLv())
		{
			isCanIn = true;
		}else{
			isCanIn = false;
		}
		
		drawDescLab();
		
		// Created once, so re-initialising does not attach CheckTime twice.
		if(m_Timer == null){
			m_Timer = new System.Timers.Timer(1000); //设置定时间隔(毫秒为单位)
			m_Timer.Elapsed += new System.Timers.ElapsedEventHandler(CheckTime); //设置回调函数
			m_Timer.AutoReset = true;
		}
		
		m_Timer.Enabled = true;
	}

public void SetImage(string _BtImg)
	{
	GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>().F_ChangeImageAtlas(
			PtImg.transform.gameObject,_BtImg,new Rect(0f,0f,256f,256f),AtlasManager.SpriteType.FilledSprite);
	}

	
	
	public void drawDescLab(){
		string desc = string.Empty;
		if(isCanIn){
		// A value at or below zero is reloaded here. When Update counts down to zero, this reload
		// runs first, so the timer stops only if the database also gives zero or less.
		if(m_coolDown <= 0){
				m_coolDown = m_DBMgr.m_checkDB.F_GetScenceCoolTime(m_id);
				}
			
			
			desc = m_DBMgr.F_GetStrById(60)+"\n";		
			if(m_coolDown != -1)
			{
				desc += CheckTimeStr();
				if(m_Timer != null){
				if(m_coolDown > 0){
					m_Timer.Enabled = true;
					}
				}
			}
			}else{
			desc =  string.Format(m_DBMgr.F_GetStrById(59),m_needLv);
		}


		PtDesc.text = desc;
	}

	void CheckTime(System.Object source, System.Timers.ElapsedEventArgs e){
		System.Threading.Interlocked.Increment(ref m_pendingTicks);
		}

	void Update(){
		// Exchange reads and zeroes the counter in one step, so ticks arriving during the loop
		// wait for the next frame. For example, three queued ticks cut the cooldown by three, with
		// a redraw each.
		int ticks = System.Threading.Interlocked.Exchange(ref m_pendingTicks, 0);
		for(int i = 0; i < ticks; i++){
		m_coolDown--;
		drawDescLab();
		
		// Clamps to 0, so a -1 reload becomes 0. Any ticks left in this batch are dropped.
		if(m_coolDown <= 0){
			m_coolDown = 0;
			m_Timer.Enabled = false;		
			break;
			}
		}
		}


	void  OnClick(){
		// The id is stored before either path, so the refresh alert can tell which level it acts
		// on.
		m_DBMgr.m_checkDB.ReSetAlert_Tmp = m_id;

		
		if(m_coolDown == 0 && isCanIn)
		{
			m_AlertMgr.F_ShowAlert(Pre_RefreshAlert,string.Empty,transform.gameObject,"RefreshAlert_CallBack", string.Empty);
		}else{
			GotoPointLayer();
		}


		
		}

	void GotoPointLayer(){
		
		if(isCanIn)
		{
			m_Timer.Enabled = true;
			gameObject.transform.parent.SendMessage("OnPointBtnClick",m_id);
		}else{
			GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>().F_InitTipsPanel();
			GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>().F_InitTips(Pre_InitTip,m_DBMgr.F_GetStrById(211),-70,false,null);
		}
	}
	
	void RefreshAlert_CallBack(){
		// Confirm refreshes the level first. Any result other than Cancel then goes on to enter.
		if(m_AlertMgr.F_getLastAlertRetVal() == AlertMgr.EM_AlertRetVal.Confirm)
		{
			m_DBMgr.m_checkDB.F_RefreshScence(m_id);
		}
		
		if(m_AlertMgr.F_getLastAlertRetVal() != AlertMgr.EM_AlertRetVal.Cancel)
		{
		GotoPointLayer();
		}
	}

	void safeUseDb(){

		if(m_DBMgr == null){
			m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
			}

		if(m_AlertMgr == null)
		{
		   m_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}
	}
	
	string CheckTimeStr() {
		string str = string.Empty;
		if(m_coolDown > 0) {
			// Hours include whole days. For example, 90061 seconds is 1 day 1:01:01, which shows
			// as "25:01:01"; values at or below 9 get a leading zero.
			System.TimeSpan ts2 = new System.TimeSpan(0,0,0,m_coolDown,0);	
			
			int tmpHour = 0;
			tmpHour = ts2.Days * 24 + ts2.Hours;
			
			string tmpHourStr=string.Empty;
			string tmpMinutesStr=string.Empty;
			string tmpSecondsStr=string.Empty;
			
			if(tmpHour <= 9){
			tmpHourStr = "0";
			}
			
			if(ts2.Minutes <=9){
			tmpMinutesStr = "0";
			}
			if(ts2.Seconds <=9){
			tmpSecondsStr = "0";
			}
			
			str = string.Format(tmpHourStr + "{0}:" + tmpMinutesStr + "{1}:" + tmpSecondsStr + "{2}", tmpHour , ts2.Minutes , ts2.Seconds);
		}else {
			str = "00:00:00"; 
		}
	return str;
	}
	
	public void F_ReSet_CoolDown(){
		m_coolDown = -1;
	}
}
