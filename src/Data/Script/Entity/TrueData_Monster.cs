/*
 * Tracks an enemy's hit points and, for a boss, a leave countdown and teardown. Damage arrives
 * through oneHitEnemy. A boss hit taken at exactly 1 HP sends a network request whose callback
 * only raises a flag. Update handles that flag on the main thread: it builds a parameter string
 * from the player database and shows the fight alert. On success the alert calls back pro_Rw,
 * which takes the last point. Boss_LeaveTimeCD events count the boss down, and Update destroys the
 * boss once death is flagged.
 */
using UnityEngine;
using System;


public class TrueData_Monster : EventHandler {
	/// <summary>
	/// Set by Update when the database boss HP is negative, or by HandleEventMsg once the countdown
	/// is spent; for a boss the next Update then clears the global boss keys and destroys the
	/// object.
	/// </summary>
	private bool BossDeath;
	private bool BossTall_Leave = false;
	private int n_Boss_HpMax = 0;
	public bool b_IsBoss;

	/// <summary>
	/// Drops by one per Boss_LeaveTimeCD event. The leave bubble appears once it is 8 or less.
	/// Death is flagged on the event after it reaches 0, so from 10 that is the eleventh event.
	/// </summary>
	private int n_BossLeaveCD = 10;
	public string StrPic = string.Empty;
	private int n_Enemy_Hp;
	private int n_CCBossHp_Sub = 0;
	private int n_Enemy_HpMax;
	private int HitEnemy_Hp = 0;
	
	public int n_Seat;
	
	private bool b_SignPointInIts = false;
	private bool b_SignPointOutIts = false;
	
	public GameObject Anim_Fighting;
	public GameObject pro_ChoiceBox;
	public GameObject enemy;
	private GameObject m_DBManager;
	private AlertMgr script_AlertMgr;
	public GameObject BubblePop;
	public int CardId;
	private DBManager script_DBManager;
	private CustomDelegate.AppDelegate n_AppDelegate;
	/// <summary>
	/// Raised by F_NetFinish and cleared by Update before use, so each network reply is handled
	/// once.
	/// </summary>
	private bool n_NetFinish = false;
	
	void Start()
	{
		Find_DBManager();
		
		
	}

	void Update()
	{
		if(m_DBMgr == null)
		{
		    return ;
		}
		if(m_DBMgr.m_PlayerDB == null)
		{
		    return ;
		}
		if(m_DBMgr.m_PlayerDB.F_getBossHpNow() < 0)
		{
			BossDeath = true;
		}
		
		if(BossDeath==true && b_IsBoss==true )
		{
			
			m_DBMgr.F_SetGlobalVal(EM_GlobalKey.BossMode,"0");
			m_DBMgr.F_SetGlobalVal(EM_GlobalKey.BossIfThere,"0");
			m_DBMgr.F_SetGlobalVal(EM_GlobalKey.BossIfDeath,"0");
			
			GameObject.FindGameObjectWithTag("NetManager").
			    GetComponent<GameSoundManager>().F_setBGMusic(GameSoundManager.EM_BGMusic.gameBG);
			    			
			m_DBMgr.m_PlayerDB.F_ReSetBossHpNow();
			Destroy(gameObject);
		}
		// BossTall_Leave makes sure the leave bubble is created only once per object.
		if(n_BossLeaveCD<=8&&BossTall_Leave==false && b_IsBoss==true)
		{
			m_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK,string.Empty);
			GameObject NewPopTip = (GameObject)Instantiate(BubblePop);
			//设置名称
			NewPopTip.name = "popTip_Leave" ;
			
			string str = "200," + m_DBManager.GetComponent<DBManager>().m_PlayerDB.F_getBoss_DialogueLeave().ToString();//播放的内容ID
				
			NewPopTip.GetComponent<TipBubblePop>().F_ShowTip(str,null,string.Empty);
			
			NewPopTip.transform.parent = transform;
			NewPopTip.transform.localPosition = new Vector3(0f, 175f, -150f);
			NewPopTip.transform.localScale = new Vector3(1f, 1f, 1f);
			NewPopTip.SetActiveRecursively(true);
			
			
			BossTall_Leave=true;
		}
		
		if(n_NetFinish == true)//在网络得到数据后执行下面的操作
		{
			n_NetFinish = false;
			int _nPlayerLv = m_DBManager.GetComponent<DBManager>().m_PlayerDB.F_getPlayerLv();//玩家等级
			
			int _nBossDefMin = m_DBManager.GetComponent<DBManager>().m_PlayerDB.f_getBossInfo_DefMin(); //最小等级
			Debug.Log("______nBossDefMin:::  "+ _nBossDefMin);
			int _nBossDefMax = m_DBManager.GetComponent<DBManager>().m_PlayerDB.f_getBossInfo_DefMax(); //最大等级
			
			int _nHitNum = 1; //攻击次数
			
			int _nResult; // 战斗结果
			if(m_DBManager.GetComponent<DBManager>().m_PlayerDB.f_getBossFightIfSuc())//战斗成功或者失败
			{
				_nResult = 1;
			}else
			{
				_nResult = 0;
			}
			
			int _nCradId = m_DBManager.GetComponent<DBManager>().m_PlayerDB.F_getBossCardId();//魂Id
			
			
		// _nHitNum is fixed at 1. For example, level 12, defence 3 and 5, a win and card 7 give
		// "12,3,5,1,1,7".
		string strParam = _nPlayerLv +","+ _nBossDefMin +","+ _nBossDefMax 
						+","+ _nHitNum +","+ _nResult +","+ _nCradId;
			// A win passes this object and "pro_Rw" as the alert's callback target; a loss passes
			// none, so HP stays at 1.
			if(n_Enemy_Hp<=1)
			{
			   if(m_DBManager.GetComponent<DBManager>().m_PlayerDB.f_getBossFightIfSuc())
			    {
			   	   script_AlertMgr.F_ShowAlert(Anim_Fighting, strParam,gameObject, "pro_Rw",string.Empty);	
			    }else
			    {
			   	   script_AlertMgr.F_ShowAlert(Anim_Fighting,strParam,null, string.Empty,string.Empty);	
			    }
			    			
			}
		}
		
		
	}
	
	
	void OnDestroy()
	{
		UnregisterNetEvent(EM_GAMEEVENT.Boss_LeaveTimeCD);
		
	}
	
	
	public override void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2) {
		if(EventId == EM_GAMEEVENT.Boss_LeaveTimeCD && b_IsBoss==true)
		{
			if(n_BossLeaveCD > 0)
			{
				n_BossLeaveCD--;
			}
			else
			{
				BossDeath = true;
			}
			
		}

	}
	public void setEnemyHpAndHpMax(int nHpMax)
	{	
		Find_DBManager();
		// Both branches set current and max HP; only the boss branch also records n_Boss_HpMax.
		if(b_IsBoss == false)
		{
			n_Enemy_Hp = nHpMax;
			n_Enemy_HpMax = nHpMax;
		}
		else
		{
			n_Enemy_Hp = nHpMax;
			n_Enemy_HpMax = nHpMax;
			n_Boss_HpMax = nHpMax;
			Debug.LogError(0);
		}
	}
	public void setSignPointInIts(bool bSignPointInIts)
	{
		b_SignPointInIts = bSignPointInIts;
	}
	public void setSignPointOutIts(bool bSignPointOutIts)
	{
		b_SignPointOutIts = bSignPointOutIts;
	}
	public int getEnemyHp()
	{
		return n_Enemy_Hp;
	}
	public int getEnemyHpMax()
	{
		return n_Enemy_HpMax;
	}
	public int getBossHpMax()
	{
		return n_Boss_HpMax;
	}
	
	//判定是否为Boss来为扣血量的大小
	public void oneHitEnemy(int n)
	{
		// For a boss, a hit taken while HP is exactly 1 subtracts nothing and sends the request
		// instead, so HP stays 1 until pro_Rw runs. For example, HP 5 hit by 4 becomes 1, and the
		// next hit sends the request. n_CCBossHp_Sub adds up every boss hit either way.
		HitEnemy_Hp = n;
		if(b_IsBoss == true)
		{
			Find_DBManager();
			n_CCBossHp_Sub = n_CCBossHp_Sub + n;//攻击次数
			
			if(n_Enemy_Hp == 1)//血量为1
			{
				if(n_AppDelegate == null)
				{
					// Created once and reused for every later request.
					n_AppDelegate = new CustomDelegate.AppDelegate(F_NetFinish);
				}
				
				
				m_DBManager.GetComponent<DBManager>().m_PlayerDB.SendNet_ForHitTheBoss(1000 , n_AppDelegate);
			}
			else
			{
				n_Enemy_Hp = n_Enemy_Hp - n;
			}
			Debug.Log("_____n_Enemy_Hp::::     !!!!!   "+n_Enemy_Hp);
		}
		else
		{
			n_Enemy_Hp = n_Enemy_Hp - n;
			
		}
	}
	/// <summary>
	/// Alert callback after a won boss fight: it takes the last point (1 to 0), shows the choice
	/// box, plays the enemy hit and resets the database boss HP.
	/// </summary>
	public void pro_Rw()
	{
		script_AlertMgr.F_ShowAlert(pro_ChoiceBox,string.Empty,null ,string.Empty,string.Empty);
		n_Enemy_Hp = n_Enemy_Hp - 1;
		enemy.GetComponent<HitTheEnemy>().hitEnemy();
		m_DBManager.GetComponent<DBManager>().m_PlayerDB.F_ReSetBossHpNow();//将敌人的血量战斗数据都重置
	}
	public bool getSignPointInIts()
	{
		return b_SignPointInIts;
	}
	public bool getSignPointOutIts()
	{
		return b_SignPointOutIts;
	}
	private void Find_DBManager()
	{
		// Each reference is looked up only while null, so repeated calls from Start,
		// setEnemyHpAndHpMax and boss hits are cheap.
		if(m_DBManager == null)
		{
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
		}
		if(script_DBManager == null)
		{
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		if(script_AlertMgr == null)
		{
			script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();		
		}
	}
	
	//网络通讯完成后会调用此函数
	void F_NetFinish()
	{
		// Only raises a flag, so the follow-up work runs in Update rather than inside the network
		// callback.
		n_NetFinish = true;
	}
}
