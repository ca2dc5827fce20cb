/*
 * Runs the monster-spawning schedule for a story-obstacle battle and sends story-obstacle requests
 * to the server, parsing the XML replies into player, fighting and config data. F_Init builds a
 * pool of 16 seats and a repeating timer. F_IsNeedAddMonster plans which waves get bomb, gold and
 * prop spawns, then each AddMonstTime tick takes seats from m_IdleMonstSeat, records them in
 * m_UseMonstSeat and raises AddMonster events. Timer ticks arrive on pool threads, so seat state
 * is guarded by m_SeatLock. Most request methods bind their private parser to a delegate field on
 * first use; each parser updates shared data and then calls the caller's AppDelegate.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Serialization;

public class StoryObstacleDB : DataBase
{

	/// <summary>
	/// Filled lazily by FindDB during F_InitData. Timer ticks read its mIsPause flag, so F_InitData
	/// must run before any spawning starts.
	/// </summary>
	DBManager script_DBManager;
	// NetStoryObstacle functions
	CustomDelegate.ReqAsyncDelegate n_StoryObstacleInfoCallFun;
	/// <summary>
	/// Each field caches a private parser delegate the first time its request method runs, so later
	/// requests reuse the same instance.
	/// </summary>
	CustomDelegate.ReqAsyncDelegate n_UpdateKillMonstCallFun;
	CustomDelegate.ReqAsyncDelegate n_UGetObstacleRewardCallFun;
	CustomDelegate.ReqAsyncDelegate n_GetAllStoryObstacleLockStatsCallFun;
	CustomDelegate.ReqAsyncDelegate n_GetUpdateKillTimerCallFun;
	CustomDelegate.ReqAsyncDelegate n_StoryObstaclePssCallFun;
	CustomDelegate.ReqAsyncDelegate n_GetUpdateEffectPayResultFun;
	CustomDelegate.AppDelegate n_PlayLevelSuccessAppDelegate;

	CustomDelegate.ReqAsyncDelegate n_StartFightToServerCallfun;
	CustomDelegate.ReqAsyncDelegate n_GetFightResultToServerCallfun;
	CustomDelegate.ReqAsyncDelegate n_FightUsePropToServerCallfun;
	CustomDelegate.ReqAsyncDelegate n_SubtractMoneyCallFun;
	CustomDelegate.ReqAsyncDelegate n_GetStoryObstacleStarsRewardCallFun;
	
	/// <summary>
	/// F_GetUpdateKillMonstInfo invokes this with the next child obstacle id and false, with the
	/// next big obstacle id and true, or with -1 and false when neither exists.
	/// </summary>
	public  OpenNextObstacleDelegate n_OpenNextObstacleDelegate;

	public delegate void OpenNextObstacleDelegate(int _id,bool _isBig);

	StoryObstacleConfigDB m_StoryObstacleConfigDB;
	
	int m_MonstTopNum = 6;
	/// <summary>
	/// Initial timer interval in milliseconds. F_IsNeedAddMonster replaces it with the configured
	/// refresh interval before enabling the timer.
	/// </summary>
	int m_AddMonstTime = 1000;
	/// <summary>
	/// Index of the next wave to spawn. Waves 0 to 29 are the normal phase and 30 to 39 the gold
	/// phase. F_PauseAddMonst acts only below 30.
	/// </summary>
	int nWaveNum = 0;

	System.Timers.Timer m_AddMonstTimer;
	System.Timers.Timer m_AddGoldMonstTimer;
	
	/// <summary>
	/// Maps an occupied seat index to the base id spawned there: 2 for bomb, 1 for gold, otherwise
	/// an id from the config. A seat should sit either here or in m_IdleMonstSeat, not in both.
	/// </summary>
	Dictionary<int,int> m_UseMonstSeat = new Dictionary<int, int>();
	List<int> m_IdleMonstSeat = new List<int>();
	readonly object m_SeatLock = new object();
	
	/// <summary>
	/// Seats are numbered 0 to m_SeatNum - 1.
	/// </summary>
	int m_SeatNum = 16;

	bool m_isUseBigSkill = false;
	bool m_isUseXuanwuSkill = false;

	bool m_isBossGuideEnd = false;

	bool m_isEffectPayResult = false;
	
	/// <summary>
	/// F_InitData sets this to null, so readers of CurrentFriend must allow null until a helper is
	/// assigned.
	/// </summary>
	HelpPlayer currentFriend = new HelpPlayer();
	public HelpPlayer CurrentFriend
	{
		get { return currentFriend; }
		set { currentFriend = value; }
	}

	/// <summary>
	/// Plain data holder for a helper player's card and stats. Level is kept as a string.
	/// </summary>
	public class HelpPlayer
	{
		public int cardID;

		public int minAtk;

		public int maxAtk;
	
		public int minDef;

		public int maxDef;

		public int passivityID;
	
		public string account;

		public string name;

		public string generalName;

		public string imgPath;

		public string level;

		public bool isNewFriend;
	}

	/// <summary>
	/// Runs the tag lookup only once. If no object carries the tag, FindGameObjectWithTag returns
	/// null and GetComponent throws.
	/// </summary>
	void FindDB()
	{
		if(script_DBManager == null)
		{
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
	}
	
	/// <summary>
	/// Must run before F_IsNeedAddMonster and the parsers, because they use m_StoryObstacleConfigDB
	/// and script_DBManager.
	/// </summary>
	public override void F_InitData() {
		FindDB();
		m_StoryObstacleConfigDB = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB;
		currentFriend = null;
	}
	
	public override void F_ReSetData(){}

	protected override void CheckAllDataReal(){}

	/// <summary>
	/// Counts set by SetSpecialMonstNum. F_IsNeedAddMonster turns them into sorted lists of wave
	/// numbers, and spawning consumes those lists from the front.
	/// </summary>
	int nGoldMonstNum = 0;
	int nBombMonstNum = 0;
	List<int> n_GoldMonstIndexList = null;
	List<int> n_BombMonstIndexList = null;
	List<int> n_propIndexList = null;

	/// <summary>
	/// Prop ids added through SetUseProp. While it is non-empty, F_IsNeedAddMonster schedules prop
	/// waves, and AddPropInSeat picks ids from it at random.
	/// </summary>
	List<int> n_PropIdList = null;
	/// <summary>
	/// Set by F_GetObstacleRewardInfo. It keeps its previous value when a reply item has no CardId
	/// attribute.
	/// </summary>
	public int GetObstacleReward_CardId = 0;

	/// <summary>
	/// Duplicates are kept, so adding an id twice doubles its chance in AddPropInSeat's random
	/// pick.
	/// </summary>
	public void SetUseProp(int _propId)
	{
		if(n_PropIdList == null)
		{
			n_PropIdList = new List<int>();
		}
		n_PropIdList.Add(_propId);
	}

	/// <summary>
	/// Leaves n_propIndexList untouched. Waves already scheduled for props stay scheduled until the
	/// next F_IsNeedAddMonster call.
	/// </summary>
	public void ClearPropList()
	{
		if(n_PropIdList != null)
		{
			n_PropIdList.Clear();
		}
	}

	public bool GetEffectPayResult()
	{
		return m_isEffectPayResult;
	}

	public bool isUseBigSkill
	{
		set
		{
			m_isUseBigSkill = value;
		}
		get
		{
			return m_isUseBigSkill;
		}
	}

	public  bool isUseXuanwuSkill
	{
		set
		{
			m_isUseXuanwuSkill = value;
		}
		get
		{
			return m_isUseXuanwuSkill;
		}
	}

	public bool IsBossGuide
	{
		set
		{
			m_isBossGuideEnd = value;
		}
		get
		{
			return m_isBossGuideEnd;
		}
	}

	/// <summary>
	/// Call this before F_IsNeedAddMonster. Each count must be at most 29, because the picker loops
	/// until it finds that many distinct waves among 0 to 28.
	/// </summary>
	public void SetSpecialMonstNum(int _goldNum,int _bombNum)
	{
		nGoldMonstNum = _goldNum;
		nBombMonstNum = _bombNum;
	}

	/// <summary>
	/// 为无限车轮ui作基本初始化工作，在界面加载完毕后，进行初始化
	/// </summary>
	public  void F_Init()
	{
		// Frees every seat, then creates the spawn timer once. A newly constructed
		// System.Timers.Timer is disabled until Enabled is set, so nothing spawns yet.
		ResetMonstSeat();
		if (m_AddMonstTimer == null)
		{
			m_AddMonstTimer = new System.Timers.Timer(m_AddMonstTime);
			m_AddMonstTimer.Elapsed += new System.Timers.ElapsedEventHandler(AddMonstTime);
			m_AddMonstTimer.AutoReset = true;
		}
	}

	/// <summary>
	/// Adds back any index from 0 to 15 that is missing from the idle list and clears the used map,
	/// leaving all 16 seats idle. The idle list order may not be ascending afterwards. C# lock is
	/// re-entrant, so this is safe to call while the wave ticks already hold m_SeatLock.
	/// </summary>
	public void ResetMonstSeat()
	{
		lock (m_SeatLock)
		{
		for(int i = 0; i < m_SeatNum; i++)
		{
			if(!m_IdleMonstSeat.Contains(i))
			{
				m_IdleMonstSeat.Add(i);
			}
		}
		m_UseMonstSeat.Clear();
		}
	}

	/// <summary>
	/// Expects the caller to hold m_SeatLock. When fewer than 3 seats are idle, F_Init resets every
	/// seat to idle first. The pick is a random 0 to 99 value modulo the idle count: with 16 idle
	/// seats and value 37, index 5 is taken and removed. Returns -1 only when the list is empty.
	/// </summary>
	private int GetNewMonstSeat()
	{
		if(m_IdleMonstSeat.Count < 3)
		{
			F_Init();
		}
		
		System.Random rand = new System.Random();
		int value = rand.Next(0, 100);
		
		if (m_IdleMonstSeat.Count > 0)
		{
			value = value % m_IdleMonstSeat.Count;
			int resultSeat = m_IdleMonstSeat[value];
			m_IdleMonstSeat.RemoveAt(value);
			return resultSeat;
		}
		return -1;
	}
	
	/// <summary>
	/// A bomb due on this wave takes priority over a gold monster due on the same wave. Example:
	/// bomb list [4, 9], gold list [4], wave 4. The first call returns 2 and leaves bomb list [9];
	/// the next call returns 1 and empties the gold list; later calls use config ids.
	/// </summary>
	private int GetNewMonstBaseId()
	{
		int resultSeat = 0;

		if(n_BombMonstIndexList.Count > 0 && nWaveNum== n_BombMonstIndexList[0])
		{
			resultSeat =2;
			n_BombMonstIndexList.RemoveAt(0);
		}
		if(resultSeat == 0 && n_GoldMonstIndexList.Count > 0 &&nWaveNum == n_GoldMonstIndexList[0])
		{
			resultSeat =1;
			n_GoldMonstIndexList.RemoveAt(0);
		}
		if(resultSeat == 0)
		{
			resultSeat = m_StoryObstacleConfigDB.GetRandMonstID();
		}
		return resultSeat;
	}

	/// <summary>
	/// Does not use a seat. It raises AddXianFuProps with a random id from n_PropIdList and drops
	/// the head of the prop wave schedule, so each scheduled entry yields exactly one prop.
	/// </summary>
	void AddPropInSeat()
	{
		System.Random rand = new System.Random();
		m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.AddXianFuProps, 0, n_PropIdList[rand.Next(0,n_PropIdList.Count)]);
		n_propIndexList.RemoveAt(0);
	}


	/// <summary>
	/// Gold-phase spawn with base id fixed at 1. The event's second argument is seat + wave*20: for
	/// example, seat 7 in wave 32 gives 647.
	/// </summary>
	void AddGoldMonstInSeat()
	{
		int intSeat = GetNewMonstSeat();
		
		if (intSeat > -1)
		{
			int intBaseId =  1;
			// If the seat is somehow still marked used, it goes back to the idle list and no event
			// is raised.
			if (!m_UseMonstSeat.ContainsKey(intSeat))
			{
				m_UseMonstSeat.Add(intSeat, intBaseId);
				m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.AddMonster, intSeat, intSeat + nWaveNum*20);
			}
			else
			{
				m_IdleMonstSeat.Add(intSeat);
			}
		}
	}
	
	/// <summary>
	/// A prop due on this wave is released on the first call in that wave, because AddPropInSeat
	/// pops the head. The event's second argument is seat + wave*30: for example, seat 3 in wave 5
	/// gives 153. A base id of -1 returns the seat to the idle list.
	/// </summary>
	void AddMonstInSeat()
	{
		if(n_propIndexList.Count > 0 && n_propIndexList[0] == nWaveNum)
		{
			AddPropInSeat();
		}

		int intSeat = GetNewMonstSeat();
		
		if (intSeat > -1)
		{
			int intBaseId =  GetNewMonstBaseId();
			if(intBaseId != -1)
			{
				if (!m_UseMonstSeat.ContainsKey(intSeat))
				{
					m_UseMonstSeat.Add(intSeat, intBaseId);
					Debug.Log("m_UseMonstSeat----"+intSeat+"***"+ intBaseId);
					m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.AddMonster, intSeat, intSeat + nWaveNum*30);
				}
				else
				{
					m_IdleMonstSeat.Add(intSeat);
				}
			}
			else
			{
				m_IdleMonstSeat.Add(intSeat);
			}
		}
	}

	/// <summary>
	/// Ascending order, so each schedule list can be consumed by comparing only its first element
	/// with nWaveNum.
	/// </summary>
	static int CompareInt(int x, int y)
	{
		return x.CompareTo(y);
	}

	
	/// <summary>
	/// Both timers are stopped and the used seats and special schedules are cleared before the new
	/// plan is built. Passing false leaves everything stopped, which F_ReSet relies on.
	/// </summary>
	public void F_IsNeedAddMonster(bool isNeed)
	{
		lock (m_SeatLock)
		{
		m_UseMonstSeat.Clear();
		if(n_GoldMonstIndexList == null)
		{
			n_GoldMonstIndexList = new List<int>();
		}
		if(n_BombMonstIndexList == null)
		{
			n_BombMonstIndexList = new List<int>();
		}
		n_GoldMonstIndexList.Clear();
		n_BombMonstIndexList.Clear();
		if(m_AddGoldMonstTimer != null)
		{
			m_AddGoldMonstTimer.Enabled = false;
		}
		if(!isNeed)
		{
			if(m_AddMonstTimer != null)
			{
				m_AddMonstTimer.Enabled = false;
			}
			return;
		}
		// UnityEngine.Random.Range with ints excludes its maximum, so gold and bomb waves fall in
		// 0 to 28. Drawing a wave that is already chosen repeats the iteration.
		for(int i = 0 ;i<nGoldMonstNum;i++)
		{
			int num = UnityEngine.Random.Range(0,29);
			if(n_GoldMonstIndexList.Contains(num))
			{
				i--;
				continue;
			}
			n_GoldMonstIndexList.Add(num);
		}
		for(int i = 0 ;i<nBombMonstNum;i++)
		{
			int num = UnityEngine.Random.Range(0,29);
			if(n_BombMonstIndexList.Contains(num))
			{
				i--;
				continue;
			}
			n_BombMonstIndexList.Add(num);
		}
		n_BombMonstIndexList.Sort(CompareInt);
		n_GoldMonstIndexList.Sort(CompareInt);

		if(n_propIndexList == null)
		{
			n_propIndexList = new List<int>();
		}
		n_propIndexList.Clear();
		// The prop plan is one or two waves in 10 to 20, two or three in 21 to 29, and two or
		// three in 30 to 40. The last group lies past the normal waves and is drained one per tick
		// by AddMonstTime's final branch.
		if(n_PropIdList != null &&n_PropIdList.Count>0)
		{
			int num1 = UnityEngine.Random.Range(1,3);
			for(int i = 0 ;i < num1;i++)
			{
				int num = UnityEngine.Random.Range(10,21);
				if(n_propIndexList.Contains(num))
				{
					i--;
					continue;
				}
				n_propIndexList.Add(num);
			}
			num1 = UnityEngine.Random.Range(2,4);
			for(int i = 0 ;i < num1;i++)
			{
				int num = UnityEngine.Random.Range(21,30);
				if(n_propIndexList.Contains(num))
				{
					i--;
					continue;
				}
				n_propIndexList.Add(num);
			}
			num1 = UnityEngine.Random.Range(2,4);
			for(int i = 0 ;i <num1;i++)
			{
				int num = UnityEngine.Random.Range(30,41);
				if(n_propIndexList.Contains(num))
				{
					i--;
					continue;
				}
				n_propIndexList.Add(num);
			}
			n_propIndexList.Sort(CompareInt);
		}

		// Restarts at wave 0 with the configured interval, which must be positive for
		// Timer.Interval. The direct AddMonstTime call spawns the first wave at once instead of
		// waiting one interval. If F_Init never ran, the timer is null and the plan is built
		// without any spawning.
		nWaveNum = 0;
		if(m_AddMonstTimer != null)
		{
			m_AddMonstTimer.Interval = m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_RefreshMonstInterval;
			m_AddMonstTimer.Enabled = isNeed;
			AddMonstTime(null, null);
		}
		}
	}
	
	/// <summary>
	/// Switches to the gold phase: the normal timer is stopped, a 3000 ms timer is created once,
	/// and the wave is set to 30. The first gold wave spawns immediately.
	/// </summary>
	public void F_IsNeedAddGoldMonster(bool isNeed)
	{
		lock (m_SeatLock)
		{
		m_UseMonstSeat.Clear();
		if(m_AddMonstTimer != null)
		{
			m_AddMonstTimer.Enabled = false;
		}
		if(!isNeed)
		{
			if(m_AddGoldMonstTimer != null)
			{
				m_AddGoldMonstTimer.Enabled = false;
			}
			return;
		}
		if(m_AddGoldMonstTimer == null)
		{
			m_AddGoldMonstTimer = new System.Timers.Timer(3000);
			m_AddGoldMonstTimer.Elapsed += new System.Timers.ElapsedEventHandler(AddGoldMonstTime);
			m_AddGoldMonstTimer.AutoReset = true;
		}
		nWaveNum = 30;
		m_AddGoldMonstTimer.Enabled = isNeed;
		AddGoldMonstTime(null, null);
		}
	}

	private void AddGoldMonstTime(object source, System.Timers.ElapsedEventArgs e)
	{
		lock (m_SeatLock)
		{
		// A paused tick returns without advancing nWaveNum, so a pause delays the schedule rather
		// than skipping waves.
		if(script_DBManager.mIsPause)
		{
			return;
		}
		// All seats are freed at the start of each tick, so seats from the previous wave are
		// reused whether or not F_RemoveMonstInSeat was called. Waves 30 to 39 each add three gold
		// monsters, up to 30 in total, and the timer stops at 40.
		ResetMonstSeat();
		if(nWaveNum<40)
		{
			for(int i=0; i< 3; i++)
			{
				AddGoldMonstInSeat();
			}
		}else
		{
			m_AddGoldMonstTimer.Enabled = false;
			return;
		}
		nWaveNum++;
		}
	}

	/// <summary>
	/// Has no effect once nWaveNum reaches 30, which covers both the gold phase and the
	/// prop-draining tail of the normal phase.
	/// </summary>
	public void F_PauseAddMonst(bool _isPause)
	{
		if(m_AddMonstTimer != null && nWaveNum <30)
		{
			m_AddMonstTimer.Enabled = !_isPause;
		}
	}
	
	/// <summary>
	/// Runs on a timer thread and is also called directly with null arguments. Due bomb and gold
	/// monsters are spawned before the wave's normal count. The normal count is element 0, 1 or 2
	/// of the configured list for waves 0 to 9, 10 to 19 and 20 to 29.
	/// </summary>
	private void AddMonstTime(object source, System.Timers.ElapsedEventArgs e)
	{
		lock (m_SeatLock)
		{
		if(script_DBManager.mIsPause)
		{
			return;
		}
		ResetMonstSeat();

		if(n_BombMonstIndexList.Count > 0&&n_BombMonstIndexList[0] == nWaveNum)
		{
			AddMonstInSeat();
		}
		if(n_GoldMonstIndexList.Count > 0 &&n_GoldMonstIndexList[0] == nWaveNum)
		{
			AddMonstInSeat();
		}

		if(nWaveNum <10)
		{
			for(int i=0; i< m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_monstNumListInt[0]; i++)
			{
				AddMonstInSeat();
			}
		}
		else if(nWaveNum <20)
		{
			for(int i=0; i< m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_monstNumListInt[1]; i++)
			{
				AddMonstInSeat();
			}
		}
		else if(nWaveNum <30)
		{
			for(int i=0; i< m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_monstNumListInt[2]; i++)
			{
				AddMonstInSeat();
			}
		}else
		{
			// From wave 30 on, nWaveNum stays at 30. Each tick releases one leftover prop, and the
			// timer stops once none remain.
			if(n_propIndexList.Count >0)
			{
				AddPropInSeat();
			}else
			{
				m_AddMonstTimer.Enabled = false;
			}
			return;
		}
		nWaveNum++;
		}
	}

	/// <summary>
	/// Because the counter advances after spawning, this returns 1 after the first wave has been
	/// added.
	/// </summary>
	public int GetWaveNum()
	{
		return nWaveNum;
	}

	/// <summary>
	/// Stops both timers and clears the gold, bomb and prop schedules.
	/// </summary>
	public void F_ReSet()
	{
		F_IsNeedAddMonster(false);
	}


	/// <summary>
	/// Maps six specific current obstacle ids to login flags. Any other id sets nothing.
	/// </summary>
	public void SetLevelFinishedStatus()
	{
		if(m_DBMgr.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId() == 3)
		{
			m_DBMgr.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish1Level3,true);
		}
		else if(m_DBMgr.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId() == 5)
		{
			m_DBMgr.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish1Level5,true);
		}
		else	if(m_DBMgr.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId() == 20)
		{
			m_DBMgr.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish4Level5,true);
		}
		else	if(m_DBMgr.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId() == 40)
		{
			m_DBMgr.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish6Level10,true);
		}
		else	if(m_DBMgr.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId() == 50)
		{
			m_DBMgr.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish7Level10,true);
		}
		else	if(m_DBMgr.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId() == 12)
		{
			m_DBMgr.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish2Level2,true);
		}
	}
	
	public void GetStoryObstacleRewardStatsForServer(int _bidID, CustomDelegate.ReqAsyncDelegate nDelegate)
	{
		
		// The raw XML reply goes straight to the caller's delegate and is not parsed here.
		m_NetMgr.F_SendGameRequestAsync("HURDLES_PRIZE_NUMBER&id=" + _bidID, nDelegate, null, false, 0, true);
	}

	public void GetStoryObstacleStarsRewardForServer(int _bidID, int _rewardIndex, CustomDelegate.AppDelegate _nAppDelegate)
	{
		if(n_GetStoryObstacleStarsRewardCallFun == null)
		 n_GetStoryObstacleStarsRewardCallFun = F_GetStoryObstacleStarsReward;
		m_NetMgr.F_SendGameRequestAsync("BIG_HURDLES_RESULT&id=" + _bidID + "&number=" + _rewardIndex, n_GetStoryObstacleStarsRewardCallFun, _nAppDelegate, false, 0, true);
	}

	/// <summary>
	/// Each PlayerInfo node must carry gold and money attributes, or int.Parse or the attribute
	/// access throws. With several nodes, the last one wins. PlayerInfoChange is raised even when
	/// the reply has no PlayerInfo node.
	/// </summary>
	private void F_GetStoryObstacleStarsReward(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
	{
		XmlDocument _doc = new XmlDocument();
		_doc.XmlResolver = null;
		_doc.LoadXml(XML);
		Debug.LogWarning ("GET StarsReward=" +XML);

		XmlNodeList list = _doc.SelectNodes("Data/PlayerInfo");


		if(list.Count > 0)
		{
			foreach(XmlNode node in list)
			{
				int _goldNum = int.Parse(node.Attributes["gold"].Value);
				int _moneyNum = int.Parse(node.Attributes["money"].Value);
				
				m_DBMgr.m_PlayerDB.F_setPlayerGold(_goldNum);
				m_DBMgr.m_PlayerDB.F_setPlayerCash(_moneyNum);
			}
		}
		m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange, null, null);


		if(nAppDelegate != null)
		{
			nAppDelegate();
		}
	}

	public void SubtractMoneyToServer(int _moneyNum, CustomDelegate.AppDelegate _nAppDelegate)
	{
		if(n_SubtractMoneyCallFun == null)
			n_SubtractMoneyCallFun = F_SubtractMoney;
		m_NetMgr.F_SendGameRequestAsync("SUBTRACT_MONEY&SubtractMoney="+ _moneyNum, n_SubtractMoneyCallFun, _nAppDelegate, false, 0, true);
	}
	
	/// <summary>
	/// Only money is read here. A reply with no PlayerInfo still raises PlayerInfoChange and calls
	/// the callback.
	/// </summary>
	private void F_SubtractMoney(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
	{
		XmlDocument _doc = new XmlDocument();
		_doc.XmlResolver = null;
		_doc.LoadXml(XML);
		XmlNodeList list = _doc.SelectNodes("Data/PlayerInfo");
		if(list.Count > 0)
		{
			foreach(XmlNode node in list)
			{
				int _moneyNum = int.Parse(node.Attributes["money"].Value);
				m_DBMgr.m_PlayerDB.F_setPlayerCash(_moneyNum);
			}
		}
		m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange, null, null);
		if(nAppDelegate != null)
		{
			nAppDelegate();
		}
	}

	/// <summary>
	/// 使用道具
	/// </summary>
	/// <param name="_propId">Property identifier.</param>
	/// <param name="nDelegate">N delegate.</param>
	public void FightUsePropToServer(int _propId, CustomDelegate.ReqAsyncDelegate nDelegate)
	{
		// The reply is passed unparsed to nDelegate, and no AppDelegate is forwarded.
		m_NetMgr.F_SendGameRequestAsync("BUY_HURDLES_PROPS&configId="+ _propId, nDelegate, null, false, 0, true);
	}

	public  void StartFightToServer(string _str, int _smallHurdlesId , CustomDelegate.AppDelegate _nAppDelegate)
	{
		if(n_StartFightToServerCallfun == null)
			n_StartFightToServerCallfun = F_StartFightToServer;
		// _str is concatenated into the request as-is, so the caller must pass it already in the
		// form the server expects.
		m_NetMgr.F_SendGameRequestAsync("USE_HURDLES_PROPS&configIds="+ _str +"&smallHurdlesId="+ _smallHurdlesId, n_StartFightToServerCallfun, _nAppDelegate, false, 0, true);
	}

	/// <summary>
	/// Updates the player's MP from each Result node's playerMp attribute before notifying
	/// listeners.
	/// </summary>
	private void F_StartFightToServer(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
	{
		XmlDocument _doc = new XmlDocument();
		_doc.XmlResolver = null;
		_doc.LoadXml(XML);
		
		XmlNodeList list = _doc.SelectNodes("Data/Result");
		if(list.Count > 0)
		{
			foreach(XmlNode node in list)
			{
				int _mp = int.Parse(node.Attributes["playerMp"].Value);
				
				m_DBMgr.m_PlayerDB.F_setPlayerMp(_mp);
			}
		}

		m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange, null, null);


		if(nAppDelegate != null)
		{
			nAppDelegate();
		}
	}

	public void GetFightResultToServer(int _smallHurdlesId, string _str,int _starScore , int _goldNum ,  CustomDelegate.AppDelegate _nAppDelegate,bool isBack)
	{
		if(n_GetFightResultToServerCallfun == null)
			n_GetFightResultToServerCallfun = F_GetFightResultToServer;
		// The score comes from BattleUI only when an instance exists and isBack is false;
		// otherwise 0 is sent.
		int score =0;
		if(BattleUI.getInstance()!= null && !isBack)
		{
			score = BattleUI.getInstance().score;
		}
		m_NetMgr.F_SendGameRequestAsync("HURDLES_FIGHTING_RESULT&cardCount="+ _str +"&id="+ _smallHurdlesId +"&scoreType="+ _starScore +"&score=" + score +"&gold="+ _goldNum, n_GetFightResultToServerCallfun, _nAppDelegate, false, 0, true);
	}

	/// <summary>
	/// The result card list is cleared first, so it never keeps cards from an earlier fight. It is
	/// filled as flat pairs: two Goods nodes give [configId1, count1, configId2, count2]. Unlike
	/// the other parsers, this one raises no PlayerInfoChange event.
	/// </summary>
	private void F_GetFightResultToServer(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
	{
		XmlDocument _doc = new XmlDocument();
		_doc.XmlResolver = null;
		_doc.LoadXml(XML);
		
		m_StoryObstacleConfigDB.m_FightResultCardList.Clear();

		XmlNodeList list = _doc.SelectNodes("Data/PlayerInfo");
		if(list.Count > 0)
		{
			foreach(XmlNode node in list)
			{
				int _exp = int.Parse(node.Attributes["exp"].Value);
				int _level = int.Parse(node.Attributes["level"].Value);
				int _gold = int.Parse(node.Attributes["gold"].Value);
				script_DBManager.m_PlayerDB.F_setPlayerExp(_exp);
				script_DBManager.m_PlayerDB.F_setPlayerLv(_level);
				script_DBManager.m_PlayerDB.F_setPlayerGold(_gold);
			}
		}
		list = _doc.SelectNodes("Data/Goods");
		if(list.Count > 0)
		{
			foreach(XmlNode node in list)
			{
				m_StoryObstacleConfigDB.m_FightResultCardList.Add(int.Parse( node.Attributes["configId"].Value));
				m_StoryObstacleConfigDB.m_FightResultCardList.Add(int.Parse( node.Attributes["count"].Value));
			}
		}

		if(nAppDelegate != null)
		{
			nAppDelegate();
		}
	}

	public void GetPropsListInfoForServer(CustomDelegate.ReqAsyncDelegate nDelegate = null, CustomDelegate.AppDelegate _nAppDelegate = null)
	{
		// Both delegates are passed through unchanged; no parser is bound here.
		m_NetMgr.F_SendGameRequestAsync("HURDLES_PROPS_LIST", nDelegate, _nAppDelegate, false, 0, true);
	}

	public void GetStoryObstacleInfoForServer(int _bigID , CustomDelegate.AppDelegate _nAppDelegate)
	{
		if(n_StoryObstacleInfoCallFun == null)
			n_StoryObstacleInfoCallFun = F_GetStoryObstacleInfo;


		// When the status handle exists, its result must parse as an int or int.Parse throws. For
		// 3, a fixed local reply with all five child obstacles at state 0 is parsed. For 4, the
		// first child is at state 1 with scoreType 3. In both cases no request is sent.
		if( ServerNewerStatusHandle.getInstance() != null )
		{
			Debug.Log("F_Invoke<False Data>()");
			int strResule = int.Parse( ServerNewerStatusHandle.getInstance().result );
			if( strResule == 3)
			{
				string strTemp = "<Data>" +
					"<ChildObstacle id='1' scoreType='0' state='0' ChallengeCount = '0' />" +
					"<ChildObstacle id='2' scoreType='0' state='0' ChallengeCount = '0' />" +
					"<ChildObstacle id='3' scoreType='0' state='0' ChallengeCount = '0' />" +
					"<ChildObstacle id='4' scoreType='0' state='0' ChallengeCount = '0' />" +
					"<ChildObstacle id='5' scoreType='0' state='0' ChallengeCount = '0' />" +
					"</Data>";
				F_GetStoryObstacleInfo( strTemp, _nAppDelegate );
				return;
			}
			else if( strResule == 4)
			{
				string strTemp = "<Data>" +
					"<ChildObstacle id='1' scoreType='3' state='1' ChallengeCount = '1' />" +
						"<ChildObstacle id='2' scoreType='0' state='0' ChallengeCount = '0' />" +
						"<ChildObstacle id='3' scoreType='0' state='0' ChallengeCount = '0' />" +
						"<ChildObstacle id='4' scoreType='0' state='0' ChallengeCount = '0' />" +
						"<ChildObstacle id='5' scoreType='0' state='0' ChallengeCount = '0' />" +
						"</Data>";

				F_GetStoryObstacleInfo( strTemp, _nAppDelegate );
				
				return;
			}
		}
		m_NetMgr.F_SendGameRequestAsync("XF_BIGHURDLES&bigID=" + _bigID, n_StoryObstacleInfoCallFun, _nAppDelegate, false, 0, true);
	}

	public void GetStoryObstaclePssForServer( CustomDelegate.AppDelegate _nAppDelegate)
	{
		if(n_StoryObstaclePssCallFun == null)
			n_StoryObstaclePssCallFun = F_GetStoryObstaclePss;
		m_NetMgr.F_SendGameRequestAsync("GET_XFAllBIGHURDLES_STATE", n_StoryObstaclePssCallFun, _nAppDelegate, false, 0, true);
	}

	/// <summary>
	/// Each HurdlesStatus node supplies an id and the attribute spelled progess, which is stored as
	/// that obstacle's completion progress.
	/// </summary>
	private void F_GetStoryObstaclePss(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
	{
		XmlDocument _doc = new XmlDocument();
		_doc.XmlResolver = null;
		_doc.LoadXml(XML);

		XmlNodeList list = _doc.SelectNodes("Data/HurdlesStatus");
		
		if(list.Count > 0)
		{
			foreach(XmlNode node in list)
			{
				int _id = int.Parse(node.Attributes["id"].Value);
				int _progess = int.Parse(node.Attributes["progess"].Value);
				
				m_StoryObstacleConfigDB.SetStoryObstacleCompleteProgressById(_id, _progess);
			}
		}
		
		if(nAppDelegate != null)
		{
			nAppDelegate();
		}
	}
	
	/// <summary>
	/// Progress is always written as 100. A state of 1 means unlocked; any other state means
	/// locked. For example, state='0' yields _isLockStats true.
	/// </summary>
	private void F_GetStoryObstacleInfo(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
	{
		XmlDocument _doc = new XmlDocument();
		_doc.XmlResolver = null;
		_doc.LoadXml(XML);
		Debug.LogWarning ("All Strory Lev="+XML);
		XmlNodeList list = _doc.SelectNodes("Data/ChildObstacle");

		if(list.Count > 0)
		{
			foreach(XmlNode node in list)
			{
				int _id = int.Parse(node.Attributes["id"].Value);
				int _scoreType = int.Parse(node.Attributes["scoreType"].Value);
				int _stats = int.Parse(node.Attributes["state"].Value);
				int _challengeCount = int.Parse(node.Attributes["ChallengeCount"].Value);
				bool _isLockStats = _stats == 1 ? false : true;

				m_StoryObstacleConfigDB.SetChildObstacleCompleteProgress(_id, 100,_scoreType,_isLockStats,_challengeCount);
			}
		}

		if(nAppDelegate != null)
		{
			nAppDelegate();
		}
	}

	/// <summary>
	/// Reuses the child-obstacle info parser, so the reply must have the Data/ChildObstacle shape.
	/// </summary>
	public  void OpenObstacleByPrice(int _id, CustomDelegate.AppDelegate _nAppDelegate = null)
	{
		if(n_StoryObstacleInfoCallFun == null)
			n_StoryObstacleInfoCallFun = F_GetStoryObstacleInfo;
		
		m_NetMgr.F_SendGameRequestAsync("REPEAT_XFBIGHURDLES&smallId="+_id, n_StoryObstacleInfoCallFun, _nAppDelegate, false, 0, true);

	}

	public  void UpdateEffectPay(int _type, CustomDelegate.AppDelegate _nAppDelegate = null)
	{
		 
		if(n_GetUpdateEffectPayResultFun == null)
			n_GetUpdateEffectPayResultFun = F_GetUpdateEffectPayResult;
		m_NetMgr.F_SendGameRequestAsync("EFFECT_PAY&type="+_type, n_GetUpdateEffectPayResultFun, _nAppDelegate, false, 0, true);
	}
	/// <summary>
	/// The flag is reset before parsing, so an empty reply leaves it false. With several Row nodes,
	/// the last one decides. Result 1 with type 1 also sets the big-skill flag, which this parser
	/// never clears.
	/// </summary>
	private void F_GetUpdateEffectPayResult(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
	{
		m_isEffectPayResult = false;

		XmlDocument _doc = new XmlDocument();
		_doc.XmlResolver = null;
		_doc.LoadXml(XML);
		XmlNodeList list = _doc.SelectNodes("Data/Row");
		foreach(XmlNode node in list)
		{
			if(list.Count > 0)
			{
				if (int.Parse( node.Attributes["Result"].Value ) == 1 ) {
					if(int.Parse(node.Attributes["type"].Value) == 1)
					{
						m_isUseBigSkill = true;
					}
					m_isEffectPayResult = true;
				}
				else {
					m_isEffectPayResult = false;
				}
			}
		}
		if( nAppDelegate != null )
		{
			nAppDelegate();		
		}
	}

	public  void UpdateKillMonstToServer(int _ID, int _killNum, CustomDelegate.AppDelegate _nAppDelegate = null)
	{
		// The player and opponent arrays are cleared before the request is sent, so the reply's
		// p_Gnl and o_Gnl values fill empty arrays.
		script_DBManager.m_FightingDB.F_ClearArr_PlayerAndOpp();
		if(n_UpdateKillMonstCallFun == null)
			n_UpdateKillMonstCallFun = F_GetUpdateKillMonstInfo;
		m_NetMgr.F_SendGameRequestAsync("XF_SMALLHURDLES_UPDATE&id="+_ID+"&completenum="+_killNum, n_UpdateKillMonstCallFun, _nAppDelegate, true, 0, false);
	}

	/// <summary>
	/// The opponent's Def is applied only when it is positive, so a zero or negative value keeps
	/// the previous defence. The caller's callback runs before the childobstacle nodes are
	/// processed, so it sees the fighting data but not the next-obstacle or progress updates.
	/// </summary>
	private void F_GetUpdateKillMonstInfo(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
	{
		XmlDocument _doc = new XmlDocument();
		_doc.XmlResolver = null;
		_doc.LoadXml(XML);
		XmlNodeList list = _doc.SelectNodes("Data/p_Gnl");
		if(list.Count > 0)
		{
			int _intValue = 0;
			foreach(XmlNode node in list)
			{
				if (node.Name == "p_Gnl") 
				{
					_intValue = int.Parse(node.Attributes["CardId"].Value);
					script_DBManager.m_FightingDB.F_Player_CardId(_intValue);
					_intValue = int.Parse(node.Attributes["Restraint"].Value);
					script_DBManager.m_FightingDB.F_Player_Restraint(_intValue);
					_intValue = int.Parse(node.Attributes["BeRestraint"].Value);
					script_DBManager.m_FightingDB.F_Player_BeRestraint(_intValue);
					_intValue = int.Parse(node.Attributes["atk"].Value);
					script_DBManager.m_FightingDB.F_Player_Atk(_intValue);
				}
			}
		}
		list = _doc.SelectNodes("Data/o_Gnl");
		if(list.Count > 0)
		{
			int _intValue = 0;
			foreach(XmlNode node in list)
			{
				if (node.Name == "o_Gnl") 
				{
					_intValue = int.Parse(node.Attributes["Restraint"].Value);
					script_DBManager.m_FightingDB.F_Opponent_Restraint(_intValue);
					_intValue = int.Parse(node.Attributes["BeRestraint"].Value);
					script_DBManager.m_FightingDB.F_Opponent_BeRestraint(_intValue);
					_intValue = int.Parse(node.Attributes["Def"].Value);
					if( _intValue > 0 )
					{
						script_DBManager.m_FightingDB.F_Opponent_Def(_intValue);
						script_DBManager.m_FightingDB.F_SetOpponent_BasicDef(_intValue);
					}
				}
			}
		}
		if( nAppDelegate != null )
		{
			nAppDelegate();		
		}

		list = _doc.SelectNodes("Data/childobstacle");
		if(list.Count > 0)
		{
			int intNumber = 0;
			foreach(XmlNode node in list)
			{
				// Example: nextobstacleid='-1' and nextBigId='7' calls the delegate with (7,
				// true). Progress is written by child Id even when no delegate is set.
				if(n_OpenNextObstacleDelegate != null && node.Name == "childobstacle" )
				{
					intNumber = int.Parse(node.Attributes["nextobstacleid"].Value);
					if( intNumber != -1 )
					{
						n_OpenNextObstacleDelegate(int.Parse(node.Attributes["nextobstacleid"].Value),false);

					}
					else
					{
						if(int.Parse(node.Attributes["nextBigId"].Value) != -1)
						{
							n_OpenNextObstacleDelegate(int.Parse(node.Attributes["nextBigId"].Value),true);
						}
						else
						{
							n_OpenNextObstacleDelegate(-1,false);
						}
					}
				}
				m_StoryObstacleConfigDB.SetStoryObstacleCompleteProgressByChildID( int.Parse(node.Attributes["Id"].Value) , int.Parse(node.Attributes["parentcompleteProgress"].Value));
			}
		}
	}

	/// <summary>
	/// Gets the obstacle reward.
	/// typeIndex 达成星级 领取不同奖励
	/// </summary>
	public void GetObstacleReward(int _id, int _type, CustomDelegate.AppDelegate _nAppDelegate)
	{
		if(n_UGetObstacleRewardCallFun == null)
			n_UGetObstacleRewardCallFun = F_GetObstacleRewardInfo;
		// _type is sent as the reward type; the reply is read by F_GetObstacleRewardInfo.
		m_NetMgr.F_SendGameRequestAsync("GET_XFHURDLESREWARDS&id=" + _id + "&type=" + _type, n_UGetObstacleRewardCallFun, _nAppDelegate, false, 0, true);
	}

	private void F_GetObstacleRewardInfo(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
	{
		XmlDocument _doc = new XmlDocument();
		_doc.XmlResolver = null;
		_doc.LoadXml(XML);

		XmlNodeList list = _doc.SelectNodes("Data/Item");
		if(list.Count > 0)
		{
			foreach(XmlNode node in list)
			{
				if(node.Attributes["CardId"] != null)
				{
					GetObstacleReward_CardId = int.Parse(node.Attributes["CardId"].Value);
				}
				
			}
		}

		if(nAppDelegate != null)
		{
			nAppDelegate();
			
		}
	}
	
	public  void GetAllStoryObstacleLockStats(CustomDelegate.AppDelegate _nAppDelegate)
	{
		if(n_GetAllStoryObstacleLockStatsCallFun == null)
			n_GetAllStoryObstacleLockStatsCallFun = F_GetAllStoryObstacleLockStats;

		// When the status handle's result is below 5, a fixed local list of 21 obstacle statuses
		// is parsed instead of sending a request. Any non-numeric result makes int.Parse throw.
		if( ServerNewerStatusHandle.getInstance() != null && int.Parse( ServerNewerStatusHandle.getInstance().result ) < 5 )
		{
			Debug.Log("F_Invoke<False Data>()");
			string strTemp = "<Data>" +
				"<HurdlesStatus id='1' Status='2' TotalStar='0' />" +
					"<HurdlesStatus id='2' Status='4' TotalStar='0' />" +
					"<HurdlesStatus id='3' Status='4' TotalStar='0' />" +
					"<HurdlesStatus id='4' Status='4' TotalStar='0' />" +
					"<HurdlesStatus id='5' Status='4' TotalStar='0' />" +
					"<HurdlesStatus id='6' Status='4' TotalStar='0' />" +
					"<HurdlesStatus id='7' Status='4' TotalStar='0' />" +
					"<HurdlesStatus id='8' Status='4' TotalStar='0' />" +
					"<HurdlesStatus id='9' Status='4' TotalStar='0' />" +
					"<HurdlesStatus id='10' Status='4' TotalStar='0' />" +
					"<HurdlesStatus id='11' Status='4' TotalStar='0' />" +
					"<HurdlesStatus id='12' Status='4' TotalStar='0' />" +
					"<HurdlesStatus id='13' Status='4' TotalStar='0' />" +
					"<HurdlesStatus id='14' Status='4' TotalStar='0' />" +
					"<HurdlesStatus id='15' Status='4' TotalStar='0' />" +
					"<HurdlesStatus id='16' Status='4' TotalStar='0' />" +
					"<HurdlesStatus id='17' Status='4' TotalStar='0' />" +
					"<HurdlesStatus id='18' Status='4' TotalStar='0' />" +
					"<HurdlesStatus id='101' Status='2' TotalStar='0' />" +
					"<HurdlesStatus id='102' Status='2' TotalStar='0' />" +
					"<HurdlesStatus id='103' Status='2' TotalStar='0' />" +
					"</Data>";
			F_GetAllStoryObstacleLockStats(strTemp,_nAppDelegate);
			return;
		}

		// Sends the same command as GetStoryObstaclePssForServer, but this parser reads the Status
		// and TotalStar attributes instead of progess.
		m_NetMgr.F_SendGameRequestAsync("GET_XFAllBIGHURDLES_STATE", n_GetAllStoryObstacleLockStatsCallFun, _nAppDelegate, false, 0, true);
	}
	
	private void F_GetAllStoryObstacleLockStats(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
	{
		XmlDocument _doc = new XmlDocument();
		_doc.XmlResolver = null;
		_doc.LoadXml(XML);

		XmlNodeList list = _doc.SelectNodes("Data/HurdlesStatus");
		
		if(list.Count > 0)
		{
			foreach(XmlNode node in list)
			{
				int _id = int.Parse(node.Attributes["id"].Value);
				int _stats = int.Parse(node.Attributes["Status"].Value);
				int _totalStarMark = int.Parse(node.Attributes["TotalStar"].Value);
				
				m_StoryObstacleConfigDB.SetStoryObstacleLockStats(_id, _stats, _totalStarMark);
			}
		}
		
		if(nAppDelegate != null)
		{
			nAppDelegate();
		}
	}

	/// <summary>
	/// 返回当前刷怪的异形怪兽形象
	/// </summary>
	/// <param name="seat">加入的位置</param>
	/// <returns>怪物的形象</returns>
	public int F_GetNewMonstBaseIdBySeat(int seat)
	{
		// Returns -1 for a seat that is not currently occupied, including every seat freed by the
		// last tick's reset.
		lock (m_SeatLock)
		{
		if (m_UseMonstSeat.ContainsKey(seat))
		{
			return m_UseMonstSeat[seat];
		}
		return -1;
		}
	}

	/// <summary>
	/// 返回当前关卡的boss形象
	/// </summary>
	public int F_GetBossId()
	{
		// Reads the boss id from the current obstacle's config entry.
		return m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_bossId;
	}



	public void F_RemoveMonstInSeat(int seat)
	{
		lock (m_SeatLock)
		{
		// Only an occupied seat is moved back to idle, so repeated calls for one seat cannot add
		// duplicate idle entries.
		if (m_UseMonstSeat.ContainsKey(seat))
		{
			m_UseMonstSeat.Remove(seat);
			m_IdleMonstSeat.Add(seat);
		}
		}
	}

	public void F_RemoveItemInSeat(int seat)
	{
		lock (m_SeatLock)
		{
		// Behaves the same as F_RemoveMonstInSeat: the seat returns to the idle list only if it
		// was occupied.
		if (m_UseMonstSeat.ContainsKey(seat))
		{
			m_UseMonstSeat.Remove(seat);
			m_IdleMonstSeat.Add(seat);
		}
		}
	}


	/// <summary>
	/// 重置播怪的位置，关卡结束怪物消失使用
	/// </summary>
	public void F_ResetItemInSeat()
	{

		// F_Init frees every seat and creates the spawn timer if missing, but does not start it.
		lock (m_SeatLock)
		{
		m_UseMonstSeat.Clear();
		F_Init();
		}
	}

	public int F_GetUseMonstCount()
	{
		// Because every wave tick clears the map, this counts only seats filled since the last
		// tick and not yet removed.
		return m_UseMonstSeat.Count;
	}

	public void SetPlayLevelSuccessCallFun(CustomDelegate.AppDelegate _nAppDelegate = null)
	{
		// Passing null clears the stored callback.
		n_PlayLevelSuccessAppDelegate = _nAppDelegate;
	}

	public void GetFriendHlepForServer(CustomDelegate.ReqAsyncDelegate _nReqAsyncDelegate)
	{
		Debug.Log ("Invoke<GetFriendHlepForServer>");
		// The helper list reply is handed unparsed to the caller's delegate.
		m_NetMgr.F_SendGameRequestAsync("HELP_PLAYER_LIST", _nReqAsyncDelegate, null, false, 0, true);
	}

	public void SetFriendHlepForServer(CustomDelegate.ReqAsyncDelegate _nReqAsyncDelegate,string nFriendAccount)
	{
		// The account is appended to the request as-is, and the reply goes unparsed to the
		// delegate.
		m_NetMgr.F_SendGameRequestAsync("HELPER_PLAYER&HelperAccount="+nFriendAccount, _nReqAsyncDelegate, null, false, 0, true);
	}
}
