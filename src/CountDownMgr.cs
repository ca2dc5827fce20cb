/*
 * Keeps the player's MP and HP regeneration timers and a few other countdowns, driven by a
 * System.Timers.Timer that raises theout every second on a thread-pool thread. On each tick, while
 * a switch is on, it calls add_mpAcc or add_hpAcc on the player record's CD_countdownMgr; these
 * add the rate to a fractional accumulator and send an update once a whole point builds up. It
 * also decrements the MianZhang and composite timers and refreshes the HH:MM:SS strings that the
 * getters return. F_setCountDownClockISRun(true) must supply the player record before any switch
 * or rate is used.
 */
using System;
using System.Timers;
using UnityEngine;

public class CountDownMgr {
    /// <summary>
    /// Points regained per second; F_setMpVelocity stores the given rate minus 1/3600.
    /// </summary>
    private float MpVelocity;
    private int STMPpercent;
    /// <summary>
    /// Fraction of the next MP point gathered so far; add_mpAcc takes 1 off each time it reaches 1.
    /// </summary>
    private float mpAcc;   
   
    private float HpVelocity;
    private int STHPpercent;  
    private float hpAcc;  
    
    private int MianZhangRTime;
    private int HeChengRTime;

    private System.Timers.Timer sys_TimeCountDown = null;
    
    private string MpCDTime = "00:00:00";
    private string MpAllCDTime = "00:00:00";
    private string HpCDTime = "00:00:00";
    private string HpAllCDTime = "00:00:00";
    
    
    private bool mpCD_switch;
    private bool hpCD_switch;
    private CountDownMgr m_CountDownMgr = null;
    private PlayerDB m_playDB;
    
    private DBManager Script_DBManager = null;
    private EventManager Script_EventManager = null;
    private GameSoundManager script_GameSoundManager;
    
    private int EV_AdderBgMusic = 0;
    /// <summary>
    /// Raised by theout after 60 ticks while false; it stays true until something outside clears
    /// it.
    /// </summary>
    public bool Is_ShowXianFuTip = false;
    private int messageTip_XianFu = 60;
    public bool Is_HeCheng = false;

    private DelegateMgr m_DelegateMgr;

    public CountDownMgr() {
        Find_Db();
        InitSys_TimeCountDown();
    }

   

    private void InitSys_TimeCountDown() {
        if (sys_TimeCountDown == null) {
            // 1000 ms interval with AutoReset, so theout repeats every second from construction
            // on; the null check keeps a single Elapsed handler.
            sys_TimeCountDown = new System.Timers.Timer(1000 * 1);         
            sys_TimeCountDown.Elapsed += new System.Timers.ElapsedEventHandler(theout);
            sys_TimeCountDown.AutoReset = true;
            sys_TimeCountDown.Enabled = true;
        }
    }

    public void theout(object source, System.Timers.ElapsedEventArgs e) {
        // During boss mode, the Boss_LeaveTimeCD event is raised on every tick.
        if (Script_DBManager.m_XianFuDB.F_getIsBossMode()) {
        	m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.Boss_LeaveTimeCD, null, null);//boss战中
        }
        if (mpCD_switch) {
            m_playDB.CD_countdownMgr.add_mpAcc();
        }
        if (hpCD_switch) {
            m_playDB.CD_countdownMgr.add_hpAcc();
        }
        if (MianZhangRTime > 0) { 
            MianZhangRTime--;
        }
        // The composite timers are rebuilt rather than written back in the loop, since assigning
        // through the indexer while enumerating Keys breaks the enumeration. For example, {7: 10}
        // becomes {7: 9}, and values keep going below zero because there is no floor.
        Script_DBManager.m_FightingDB.n_RecordTimeDataArr.Clear();
        foreach (int key in Script_DBManager.m_FightingDB.n_SaveCompositeTimeDic.Keys) {
        	int value = Script_DBManager.m_FightingDB.n_SaveCompositeTimeDic[key];
            value--;
            FightingDB.RecordTimeData recordTimeData;
            recordTimeData.n_Time = value;
            recordTimeData.n_Key = key;
            
            Script_DBManager.m_FightingDB.n_RecordTimeDataArr.Add(recordTimeData);
        }
        Script_DBManager.m_FightingDB.n_SaveCompositeTimeDic.Clear();
        for (int i = 0; i < Script_DBManager.m_FightingDB.n_RecordTimeDataArr.Count; i++) {
         	FightingDB.RecordTimeData recordTimeData = (FightingDB.RecordTimeData)Script_DBManager.m_FightingDB.n_RecordTimeDataArr[i];
            Script_DBManager.m_FightingDB.n_SaveCompositeTimeDic.Add(recordTimeData.n_Key, recordTimeData.n_Time);
        }
        
      
        // Counts 1 to 20 and then wraps to 0, giving a 21-tick cycle.
        EV_AdderBgMusic++;
        if (EV_AdderBgMusic > 20) 
        {
            EV_AdderBgMusic = 0;
        }
        // Needs at least one tick's worth in the accumulator and a positive rate; the int casts
        // truncate. Trace with MpVelocity 0.125 and mpAcc 0.5: the next point is (1-0.5)/0.125 = 4
        // s, "00:00:04". With 2 MP missing, a full refill is (2-0.5)/0.125 = 12 s, "00:00:12".
        if (mpAcc >= MpVelocity && MpVelocity > 0)
        {
            int T_CDTime = 0;
            T_CDTime = (int)((1 - mpAcc) / MpVelocity);            
            setMpCDTime(T_CDTime);
            
            int MPValue = m_playDB.F_getPlayerMpMax() - m_playDB.F_getPlayerMp();            
            T_CDTime = (int)((MPValue - mpAcc) / MpVelocity);            
            setMpAllCDTime(T_CDTime);            
        }
        // HP uses the same formulas without the 300-second cap that setMpCDTime applies.
        if (hpAcc >= HpVelocity && HpVelocity > 0)
        {
            int T_CDTime = 0;
            T_CDTime = (int)((1 - hpAcc) / HpVelocity);
            setHpCDTime(T_CDTime);            
            
            int HpValue = m_playDB.F_getPlayerHpMax() - m_playDB.F_getPlayerHp();            
            T_CDTime = (int)((HpValue - hpAcc) / HpVelocity);
            setHpAllCDTime(T_CDTime);            
        }
        
        if(!Is_ShowXianFuTip)
        {
        	messageTip_XianFu--;
        	if(messageTip_XianFu <= 0)
        	{
        		messageTip_XianFu = 60;
        		Is_ShowXianFuTip = true;
        	}
        }
    }

    /// <summary>
    /// 等于true，就启动；等于false，就关闭
    /// </summary>
    public void F_setCountDownClockISRun(bool bRun) {

        if (bRun) {
            // m_playDB is assigned only here, and theout dereferences it whenever a switch is on
            // or a rate check passes.
            m_playDB = Script_DBManager.m_PlayerDB;
            sys_TimeCountDown.Enabled = true;
        } else {
            sys_TimeCountDown.Enabled = false;
        }
    }

    public void setMpCD_switch(bool bSwitch) {        
        mpCD_switch = bSwitch;
    }

    void add_mpAcc() {
        // Trace with a rate of 0.4: 0.4, 0.8, then 1.2, which sends one update and keeps 0.2.
        mpAcc += MpVelocity;

        if (mpAcc >= 1) {
            mpAcc -= 1;
            m_playDB.SendNet_UPDATE_ENGERGY();
            // Once MP reads full right after the update is sent, the leftover fraction is dropped
            // and regeneration stops until setMpCD_switch turns it back on.
            if (m_playDB.F_getPlayerMp() == m_playDB.F_getPlayerMpMax()) {
                mpAcc = 0;
                mpCD_switch = false;
            }
        }
    }

    public void setHpCD_switch(bool bSwitch) {
        hpCD_switch = bSwitch;
    }

    void add_hpAcc() {
        hpAcc += HpVelocity;

        if (hpAcc >= 1) {
            hpAcc -= 1;
            m_playDB.SendNet_UPDATE_PHYSICAL();
            if (m_playDB.F_getPlayerHp() == m_playDB.F_getPlayerHpMax()) {
                hpAcc = 0;
                hpCD_switch = false;
            }
        }
    }

    public void F_setMpVelocity(float mpVel) {
        // Negative rates are logged and leave the velocity unchanged. Otherwise one point per hour
        // is taken off, e.g. 0.01 becomes about 0.00972, and rates under 1/3600 end up negative,
        // so theout's time refresh skips them.
        if (mpVel >= 0) {
            MpVelocity = mpVel - 1.0f/3600;
	    }else{
            Debug.LogError(0);
        }
    }

    public float F_getMpVelocity() { 
        return MpVelocity;
    }

    void setMpCDTime(int nCD) {
        // For example, 450 becomes 299 and shows "00:04:59".
        if (nCD > 300) { // 加入客户端临时处理
            nCD = 299;
        }
        string strTemp = nCD.ToString();
        MpCDTime = TimeProcessFunction(strTemp);
    }
    public string F_getMpCDTime() {
        return MpCDTime;
    }
    void setMpAllCDTime(int nCD) {
        string strTemp = nCD.ToString();
        MpAllCDTime = TimeProcessFunction(strTemp);
    }
    public string F_getMpAllCDTime() {
        return MpAllCDTime;
    }

    public void F_setSTMPpercent(int nST) {
        STMPpercent = nST;
    }
    public int F_getSTMPpercent() {
        return STMPpercent;
    }
    /// <summary>
    /// 设置体力速度
    /// </summary>
    public void F_setHpVelocity(float hpVel) {
        if (hpVel >= 0) {
            HpVelocity = hpVel - 1.0f/3600;
        } else {
            Debug.LogError(0);
        }
    }
    public float F_getHpVelocity() {
        return HpVelocity;
    }

    void setHpCDTime(int nCD) {
        string strTemp = nCD.ToString();
        HpCDTime = TimeProcessFunction(strTemp);
    }
    public string F_getHpCDTime() {
        return HpCDTime;
    }
    void setHpAllCDTime(int nCD) {
        string strTemp = nCD.ToString();
        HpAllCDTime = TimeProcessFunction(strTemp);
    }
    public string F_getHpAllCDTime() {
        return HpAllCDTime;
    }

    public void F_setSTHPpercent(int nST) {
        STHPpercent = nST;
    }
    public int F_getSTHPpercent() {
        return STHPpercent;
    }

    public void F_setMianZhangRTime(int mianRTime) {
        if (mianRTime >= 0) {
            MianZhangRTime = mianRTime;
        } else {
            Debug.LogError(0);
        }
    }
    public int F_getMianZhangRTime() {
        return MianZhangRTime;
    }
    public bool F_getIsMianZhang() {
        // Negative values only arise through F_setAllVelocity, since theout stops decrementing at
        // 0 and F_setMianZhangRTime rejects them; they are logged and count as false.
        if (MianZhangRTime > 0) {
            return true;
        } else if (MianZhangRTime == 0) {
            return false;
        } else {
            Debug.Log("MianZhangRTime__  " + MianZhangRTime);
            Debug.LogError(0);
            return false;
        }
    }

    public bool F_getMianZhang_Ing() {
        if (MianZhangRTime > 0) {
            return true;
        } else {
            return false;
        }
    }
    /// <summary>
    /// HeChengRTime isn't counted down by theout; it changes only through this setter.
    /// </summary>
    public void F_setHeChengRTime(int nHeChengRTime) {
        if (nHeChengRTime >= 0) {
            HeChengRTime = nHeChengRTime;
        } else {
            Debug.LogError(0);
        }
    }
    public int F_getHeChengRTime() {
        return HeChengRTime;
    }

    /// <summary>
    /// Unlike the separate setters, nothing is validated here, and only the MP rate gets the 1/3600
    /// offset.
    /// </summary>
    public void F_setAllVelocity(float mpVel, float hpVel, int mianZhangRtime) {
        MpVelocity = mpVel - 1.0f/3600;
        HpVelocity = hpVel;
        MianZhangRTime = mianZhangRtime;
    }
    /// <summary>
    /// Each component is looked up by tag once; if a tagged object is missing,
    /// FindGameObjectWithTag returns null and GetComponent throws. GameSoundManager and DelegateMgr
    /// both come from the NetManager object.
    /// </summary>
    private void Find_Db()
	{
		if(Script_DBManager == null)		
		{
			Script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		if(script_GameSoundManager == null)		
		{
			script_GameSoundManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
		}
		if(Script_EventManager == null)		
		{
			Script_EventManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<EventManager>();
		}
		if(m_DelegateMgr == null) {
			m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
		}
	}
	
	/// <summary>
	/// Uses TimeSpan to split the seconds, so 3725 gives "01:02:05". The Days part is left out, so
	/// 90000 seconds shows "01:00:00", and zero or negative input gives "00:00:00".
	/// </summary>
	public string TimeProcessFunction(string TimeSecond)
	{
		string TimeProcess = string.Empty;
		int value = int.Parse(TimeSecond);
		if(value>0)
		{
			TimeSpan cc = new TimeSpan(0,0,0,value,0);
			string str_Hour = string.Empty;
			string str_Minute = string.Empty;
			string str_Second = string.Empty;
			if(cc.Hours <= 9)
			{
				str_Hour = "0";				
			}
			if(cc.Minutes <= 9)
			{
				str_Minute = "0";				
			}
			if(cc.Seconds <= 9)
			{
				str_Second = "0";				
			}		
			TimeProcess = str_Hour +"{0}:"+str_Minute +"{1}:"+ str_Second +"{2}";
			TimeProcess = string.Format(TimeProcess,cc.Hours,cc.Minutes,cc.Seconds);
		}else
		{
			TimeProcess = "00:00:00";
		}
		return TimeProcess;	
	}
}
