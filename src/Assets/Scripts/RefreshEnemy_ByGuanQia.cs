/*
 * Runs one stage's monster-wave play. It spawns monsters, boxes, item pickups and props into
 * seat-keyed dictionaries whenever the shared DelegateMgr and the story DB ask for them, and it
 * sends finger taps and drags to each object's hit test. It also decides when the boss appears and
 * when the level is won or lost. Server replies and System.Timers callbacks only raise flags, and
 * Update turns those flags into Unity work on the main thread. A won level runs PlayLevelSuccess,
 * then the KO animation, FinishAnimFun, the closing dialogue and SettleAccountsAnim, which reports
 * the result and later lists the reward cards.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;

public class RefreshEnemy_ByGuanQia : MonoBehaviour {
    
    private DelegateMgr script_DelegateMgr;
    /// <summary>
    /// Resolved lazily by FindDB from the object tagged DBManager. Almost every method reads game
    /// state through it, so FindDB or OnGameStart's own lookup must run before those methods.
    /// </summary>
    private DBManager script_DBManager;   
    private AlertMgr script_AlertMgr;

    public GameObject MonstParentRoot;
    public GameObject SoulsList;
    public GameObject Pre_OpenPlayerBox;
    public GameObject Pre_Monst;
    public GameObject Pre_BoxItem;
    public GameObject Pre_ItemAddMp;
    public GameObject Pre_ItemMinusMp;
    public GameObject Pre_ItemAddHp;
    public GameObject Pre_ItemMinusHp;
    public GameObject Pre_ItemGoldTree;

    public GameObject BallAnim_Exp;
    public GameObject BallAnim_Gold;

    public GameObject XianFu_GameBg;    
    public GameObject AddBoxMgrObj;
    public GameObject UnderBarNew_Obj;    


    private DelegateMgr m_DelegateMgr;
    private GameSoundManager m_SoundMgr;  

    private GDelegateManager m_GlobalDelegateManager;
    private ControlManager Script_ControlManager;
    private AtlasManager script_AtlasManager;

    private MonstPath_PointMgr nMonstPath_PointMgr;

    /// <summary>
    /// Starts false. While it stays false, instantiateSoul raises the gold and experience events
    /// directly instead of animating soul objects.
    /// </summary>
    private bool IsShowSoul = false;

    /// <summary>
    /// The two soul objects that instantiateSoul reactivates for one monster key, looked up in
    /// m_MonstSoulObjMap.
    /// </summary>
    struct SoulOBj{
        public GameObject m_childObj1; 
        public GameObject m_childObj2; 
    }

    private bool IsBossCD_CallBack = false;
    public GameObject m_RootGameObj;
    public GameObject mEffectMgr;
    public GameObject[] m_OtherActiveObj;
    public GameObject[] m_OtherObj;
    public GameObject m_dialogueAminObj;
    public GameObject m_SettleAccountsObj;
    public GameObject m_BossAnimObj;
    public GameObject m_FightingAminObj;
    public GameObject m_ObstacleStartAnimObj;
    public GameObject m_BossImgObj;
    public DaoGuan_TXMgr script_DaoGuan_TXMgr;
    public Top_UI_Mgr m_Top_UI_Mgr;
    public GameObject m_MonstAtkMask_Obj;
    /// <summary>
    /// Scratch list for keys gathered while Update enumerates m_MonstList. The entries are removed
    /// only after the loop ends, and the list is cleared after each use.
    /// </summary>
    private List<int> nlistKey = new List<int>();

    private bool IsShowBossImg = false;
    private bool n_IsStartFight = false;
    private Dictionary<int,SoulOBj>  m_MonstSoulObjMap = new Dictionary<int,SoulOBj>();
    


    public DBManager getDB()
    {
        return script_DBManager;
    }

    /// <summary>
    /// Monsters, boxes and item pickups all share this map, keyed by seat number. A seat can
    /// therefore hold only one of them at a time, and the ContainsKey guards in the Add methods
    /// depend on that.
    /// </summary>
    private Dictionary<int,XianFuItemBasicPre> m_MonstList = new Dictionary<int, XianFuItemBasicPre>();
    /// <summary>
    /// Props are keyed by m_PropList.Count at the moment they are added, so the keys run 0, 1, 2
    /// and so on. The touch handlers skip null entries.
    /// </summary>
    private Dictionary<int,XianFuItemBasicPre> m_PropList = new Dictionary<int, XianFuItemBasicPre>();  

    public Dictionary<int, XianFuItemBasicPre> GetMonstList() 
    {
        return m_MonstList;
    }
    
    /// <summary>
    /// Holds the 25 local positions that InitMonstPoint creates. Seat numbers index into it, so a
    /// seat is valid only from 0 to 24.
    /// </summary>
    private List<Vector3> m_MonstPoint = new List<Vector3>();
    /// <summary>
    /// The seat fields use -1 to mean nothing is pending. Update fills m_AddMonstSeat and
    /// m_AddMonstSeatNum only for one AddMonsterInList call and then puts -1 back.
    /// </summary>
    private int m_AddMonstSeat = -1;
    private int m_AddMonstSeatNum = -1;
    private int m_AddBoxSeat = -1;
    private int m_AddAddMpSeat = -1;
    private int m_AddMinusMpSeat = -1;
    private int m_AddAddHpSeat = -1;
    private int m_AddMinusHpSeat = -1;

    private int m_OpenBoxCardId = -1;
    
    private NSpriteAnimation.UIAnimation.OnDelegateAnimationFinished QinglongAtk_Delegate;
    private CustomDelegate.AppDelegate bossAppear_AppDelegate;
    private CustomDelegate.AppDelegate bossIfAppear_AppDelegate;
    private CustomDelegate.AppDelegate UnderBarNew_AppDelegate;
    private CustomDelegate.LifeCDDelegate LifeCD_AppDelegate;
    private CustomDelegate.AppDelegate KillBossFail_AppDelegate;
    private CustomDelegate.AppDelegate KillBossSuccess_AppDelegate;
    private CustomDelegate.AppDelegate PlayLevelSuccess_AppDelegate;

    
    private NSpriteAnimation n_QinglongSpriteAnim;
    
    private NSpriteAnimation.UIAnimation.OnDelegateAnimationFinished ShowBoss_Delegate;
    
    private bool bossAppearFinish = false;
    private bool bossIfAppearFinish = false;
    private GameObject nBossAppearObj; 
    /// <summary>
    /// Disabled in OnDestroy and in OpenObstacleByID. When it fires, Timer_Mgr switches it off and
    /// flags the boss image so Update destroys it.
    /// </summary>
    private System.Timers.Timer m_AppBossTimer;
    private int m_Time_Constant = 1;
    
    private CustomDelegate.AppDelegate n_FinshAnimDelegate;
   
    private CustomDelegate.AppDelegate n_DialogueEndDelegate;
    private CustomDelegate.AppDelegate n_SettleAccountsDelegate;
    private CustomDelegate.AppDelegate n_StartNextObstacleDelegate;
    private int m_TimeBossApp;
    private GameObject BossObj;

    private int m_currBossObstacleId;
    private int m_MonstDeathCount;
    private bool m_isOpenObstacle;
    private int m_OpenId;
    private bool m_isBig;
    private CustomDelegate.AppDelegate UpdateKillMonstDelegate;
    private bool m_NesxtObstacle;
    private bool m_isUpdateKillMonst = false;
    private bool m_isBossFightAnim;
    private bool m_isDestroyBoss;

    // get ObstacleStart Anim delegate
    private CustomDelegate.AppDelegate StartAnimEndDelegate;

    //进阶奖励效果动画
    private CustomDelegate.AppDelegate EffectPayResultDelegate;

    // start fight to server
    private CustomDelegate.AppDelegate n_StartFightToServerDelegate;

    // get fight result to server
    private CustomDelegate.AppDelegate n_GetFightResultToServerDelegate;
    /// <summary>
    /// Set by a server callback and consumed once by Update. Update clears the flag before acting,
    /// so GetFightResultSuccessFun runs a single time on Unity's main thread.
    /// </summary>
    private bool nGetFightResultSuccess = false;

    private Transform nMyTransform;

    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread. Its handlers therefore only set
    /// nIsActiveMonstSay or nIsQinglongAtk, and Update does the Unity work.
    /// </summary>
    private System.Timers.Timer n_TimerMonstSay = null;
    private System.Timers.Timer n_TimerQinglongAtk = null;
    private bool nIsActiveMonstSay = false;
    private bool nIsQinglongAtk = false;
    private int nMyAttackValue = 0;

    /// <summary>
    /// Assigned in OnEnable, so getInstance returns the instance that was enabled most recently.
    /// </summary>
    private static RefreshEnemy_ByGuanQia self;

    //====Boss时间更改音乐
    bool isBossTime = false;
    
    //====新手添加
    private BeginnerGuideGroupProp prophelper;
    
    Dictionary<int,MonstPre> n_MonsterScriptDic = new Dictionary<int, MonstPre>();

	// Use this for initialization
	void Start () {
        Init();
	}

    /// <summary>
    /// The early return makes this body run once per component. n_TimerMonstSay is created only
    /// here and is never set back to null (OnDisable only disables it). Later calls, such as the
    /// one from ResetXianfu, return at once, so the point list is not built twice and
    /// OpenObstacleByID is not subscribed twice.
    /// </summary>
    void Init()
    {
        if (n_TimerMonstSay != null)
        {
            return;
        }

        // FindDB must run before the DB calls below. InitMonstPoint appends 25 points, so a second
        // run would double the list; the guard above prevents that.
        FindDB();
        InitMonstPoint();
        m_MonstDeathCount = 0;
        if (null == bossAppear_AppDelegate)
        {
            bossAppear_AppDelegate = new CustomDelegate.AppDelegate(F_bossAppearFinish);
        }
        if (null == bossIfAppear_AppDelegate)
        {
            bossIfAppear_AppDelegate = new CustomDelegate.AppDelegate(F_bossIfAppearFinish);
        }
        if (null == UnderBarNew_AppDelegate)
        {
            UnderBarNew_AppDelegate = new CustomDelegate.AppDelegate(F_UnderBarNewFinish);
        }
        if (null == LifeCD_AppDelegate)
        {
            LifeCD_AppDelegate = new CustomDelegate.LifeCDDelegate(F_RemoveMonstListBySeat);
        }
        if (nMonstPath_PointMgr == null)
        {
            nMonstPath_PointMgr = GetComponent<MonstPath_PointMgr>();
        }
        script_DBManager.m_StoryObstacleDB.F_Init();
        if (null == n_TimerMonstSay)
        {
            // An auto-resetting 5000 ms timer. Every five seconds Timer_Monst_Say sets
            // nIsActiveMonstSay, and Update then makes one randomly chosen monster speak.
            n_TimerMonstSay = new System.Timers.Timer(5000);
            n_TimerMonstSay.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Monst_Say);
            n_TimerMonstSay.AutoReset = true;
            n_TimerMonstSay.Enabled = true;
        }
        // The story DB raises this event to request another obstacle. OpenObstacleByID only
        // records the id and whether the obstacle is big.
        script_DBManager.m_StoryObstacleDB.n_OpenNextObstacleDelegate += new StoryObstacleDB.OpenNextObstacleDelegate(OpenObstacleByID);
        m_isOpenObstacle = false;
        m_OpenId = 0;
        m_isBig = false;
        nMyTransform = this.transform;
        if (null == KillBossFail_AppDelegate)
        {
            KillBossFail_AppDelegate = new CustomDelegate.AppDelegate(KillBossFail);
        }
        if (null == KillBossSuccess_AppDelegate)
        {
            KillBossSuccess_AppDelegate = new CustomDelegate.AppDelegate(KillBossSuccess);
        }
        if (null == PlayLevelSuccess_AppDelegate)
        {
            PlayLevelSuccess_AppDelegate = new CustomDelegate.AppDelegate(PlayLevelSuccess);
        }
        // PlayLevelSuccess is handed to the story DB as the callback it calls when the level is
        // finished.
        script_DBManager.m_StoryObstacleDB.SetPlayLevelSuccessCallFun(PlayLevelSuccess_AppDelegate);
        script_DaoGuan_TXMgr.SetRefreshEnemy_ByGuanQia(this);
    }
    /// <summary>
    /// Builds the battle from BattleDB. The scene type is set and both sides' data are initialised
    /// before anything is read. Each battler is then copied field by field into a
    /// BattleManager.SoldierInfo, BattleManager.Init runs before any rank is assigned, and
    /// InitFightRanks receives the four rank lists last.
    /// </summary>
    void OnGameStart()
    {
        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        script_DBManager.m_BattleDB.curScene = BattleDB.SceneType.Faery;
        script_DBManager.m_BattleDB.InitMyEnemyData("PVE",String.Empty,null,String.Empty);
        script_DBManager.m_BattleDB.InitMyPlayerData();
        Dictionary<int,BattleDB.Battler> myPlayerData = script_DBManager.m_BattleDB.myPlayerData;
        Dictionary<int,BattleDB.Battler> myEnemyData = script_DBManager.m_BattleDB.myEnemyData;
        // The battle UI is placed under this object's parent at z -300. The survive counts start
        // full, so 6 players and 4 enemies show as 6 of 6 and 4 of 4.
        GameObject battleUIObject = InstantiateTool.InstantiateByPrefab(Resources.Load("BattleView/BattleUIPanel"),transform.parent,Vector3.one,new Vector3(0,0,-300),false);
        BattleUI battleUIScript = battleUIObject.GetComponent<BattleUI>();
        battleUIScript.ShowFormationSurviveCountLabel(myPlayerData.Count,myPlayerData.Count,myEnemyData.Count,myEnemyData.Count);
        battleUIScript.ShowBattleSurplusSecond(null);
        
        // When PVEType is 3, the enemy cloud on the battle UI is hidden.
        if (script_DBManager.m_BattleDB.PVEType == 3)
        {
            battleUIScript.enemyCloud.gameObject.SetActive(false);
        }
        gameObject.GetComponent<BattleManager>().Init();
        List<BattleManager.SoldierInfo> playerFrontRankInfo = new List<BattleManager.SoldierInfo>();
        List<BattleManager.SoldierInfo> playerBackRankInfo = new List<BattleManager.SoldierInfo>();
        foreach (KeyValuePair<int, BattleDB.Battler> item in myPlayerData)
        {
            BattleManager.SoldierInfo _info = new BattleManager.SoldierInfo();
            _info.cardid = item.Value.cardId;
            _info.atk = item.Value.minAttack;
            _info.atkMax = item.Value.maxAttack;
            _info.atkdis = item.Value.attackRange;
            _info.atktime = item.Value.attackInterval;
            Debug.LogError("_info.atktime____:" + _info.atktime);
            _info.def = item.Value.minDefense;
            _info.defMax = item.Value.maxDefense;
            _info.hp = item.Value.hpMax;
            _info.lv = item.Value.level;
            _info.key = item.Value.index;
            _info.moveSpeed = (int)item.Value.moveSpeed;
            _info.nAtk_anger = item.Value.attackAnger;
            _info.nDef_anger = item.Value.defenseAnger;
            _info.nAnger_limit = item.Value.angerMax;
            // Wrapping the skill ids in a new List gives each SoldierInfo its own collection,
            // separate from the battler's.
            _info.nSkillIdList = new List<int>(item.Value.skillID);
            // Player keys of 9 or less go to the front rank and higher keys go to the back. For
            // example, key 3 goes to the front and key 12 to the back.
            if (item.Key <= 9)
            {
                playerFrontRankInfo.Add(_info);
            }
            else
            {
                playerBackRankInfo.Add(_info);
            }
        }
        List<BattleManager.SoldierInfo> enemyFrontRankInfo = new List<BattleManager.SoldierInfo>();
        List<BattleManager.SoldierInfo> enemyBackRankInfo = new List<BattleManager.SoldierInfo>();
        foreach (KeyValuePair<int, BattleDB.Battler> item in myEnemyData)
        {
            BattleManager.SoldierInfo _info = new BattleManager.SoldierInfo();
           
            _info.cardid = item.Value.cardId;
            _info.atk = item.Value.minAttack;
            _info.atkMax = item.Value.maxAttack;
            _info.atkdis = item.Value.attackRange;
            _info.atktime = item.Value.attackInterval;
            Debug.LogError("_info.atktime666____:" + _info.atktime);
            _info.def = item.Value.minDefense;
            _info.defMax = item.Value.maxDefense;
            _info.hp = item.Value.hpMax;
            _info.lv = item.Value.level;
            _info.key = item.Value.index;
            _info.moveSpeed = (int)item.Value.moveSpeed;
            _info.nAtk_anger = item.Value.attackAnger;
            _info.nDef_anger = item.Value.defenseAnger;
            _info.nAnger_limit = item.Value.angerMax;
            _info.nSkillIdList = new List<int>(item.Value.skillID);
            // Enemy keys 0 to 9 go to the front and keys 10 and above go to the back. Negative
            // keys are dropped, so an enemy keyed -1 ends up in neither list.
            if (item.Key <= 9 && item.Key >= 0)
            {
                enemyFrontRankInfo.Add(_info);
            }
            else
            {
                if (item.Key >= 0)
                {
                    enemyBackRankInfo.Add(_info);
                }
            }
        }
        // When a friend helper is selected, it is built with index -2 and always appended to the
        // player's front rank.
        if(script_DBManager.m_StoryObstacleDB.CurrentFriend!=null)
        {
            StoryObstacleDB.HelpPlayer currentFriend = script_DBManager.m_StoryObstacleDB.CurrentFriend;
            BattleDB.Battler friendBattler = script_DBManager.m_BattleDB.InitMyHelper(currentFriend, -2);
            BattleManager.SoldierInfo _friendInfo = new BattleManager.SoldierInfo();
            _friendInfo.cardid = friendBattler.cardId;
            _friendInfo.atk = friendBattler.minAttack;
            _friendInfo.atkMax = friendBattler.maxAttack;
            _friendInfo.atkdis = friendBattler.attackRange;
            _friendInfo.def = friendBattler.minDefense;
            _friendInfo.defMax = friendBattler.maxDefense;
            _friendInfo.atktime = friendBattler.attackInterval;
            Debug.LogError("_info.atktime____:" + _friendInfo.atktime);
            _friendInfo.hp = friendBattler.hpMax;
           
            _friendInfo.lv = friendBattler.level;
            _friendInfo.key = friendBattler.index;
            _friendInfo.moveSpeed = (int)friendBattler.moveSpeed;
            _friendInfo.nAtk_anger = friendBattler.attackAnger;
            _friendInfo.nDef_anger = friendBattler.defenseAnger;
            _friendInfo.nAnger_limit = friendBattler.angerMax;
            _friendInfo.nSkillIdList = new List<int>(friendBattler.skillID);
            playerFrontRankInfo.Add(_friendInfo);
        }
        // The boss joins no rank. It goes to BattleManager separately through InitBossInfo, before
        // the ranks are handed over.
        BattleDB.Battler boss = script_DBManager.m_BattleDB.currentBoss;
        if(boss!=null)
        {
            BattleManager.SoldierInfo _info = new BattleManager.SoldierInfo();
            
            _info.atk = boss.minAttack;
            _info.atkMax = boss.maxAttack;
            _info.atktime = boss.attackInterval;
            _info.atkdis = boss.attackRange;
            _info.cardid = boss.cardId;
            _info.def = boss.minDefense;
            _info.defMax = boss.maxDefense;
            _info.hp = boss.hpMax;
            Debug.Log("boss.hp = " + _info.hp);
            _info.lv = boss.level;
            _info.key = boss.index;
            _info.moveSpeed = (int)boss.moveSpeed;
            _info.nAtk_anger = boss.attackAnger;
            _info.nDef_anger = boss.defenseAnger;
            _info.nAnger_limit = boss.angerMax;
            _info.nSkillIdList = new List<int>(boss.skillID);
            gameObject.GetComponent<BattleManager>().InitBossInfo(_info);
        }
        gameObject.GetComponent<BattleManager>().InitFightRanks(playerFrontRankInfo, enemyFrontRankInfo, playerBackRankInfo, enemyBackRankInfo);
    }

    /// <summary>
    /// Re-entry point for a new round. Init does nothing after its first run. The method hides the
    /// top UI, refreshes the background, switches the control mode and fight music, updates the
    /// last-obstacle record and opens the prop selection dialog.
    /// </summary>
    public void ResetXianfu()
    {
        Init();
        m_Top_UI_Mgr.gameObject.SetActive(false);
        XianFu_GameBg.GetComponent<XianFu_GameBg>().UpdateEX();
        Script_ControlManager.mGshowBtn_type = UnderBarNew_BtnMgr.showBtn_type.XianFu;
        m_SoundMgr.F_setBGMusic(GameSoundManager.EM_BGMusic.fightBG);

        // The last-obstacle id only moves forward, and only when FairyMapActivity exists with type
        // 0. For example, last 4 and current 5 sets it to 5, while last 6 and current 5 leaves it
        // unchanged.
        if (script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetLastObstacleId() < script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId())
        {
            if (FairyMapActivity.getInstance() != null && FairyMapActivity.getInstance().type == 0)
            {
                script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_SetLastObstacleId(script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId());   
            }
        }
        OpenPropDialog();
    }
    /// <summary>
    /// The top panel is reset before the prop selection dialog is created under this transform at
    /// (0, 33, -380).
    /// </summary>
    void OpenPropDialog()
    {
        m_Top_UI_Mgr.ResetPanel();
        GameObject script_PropDialog_obj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GuanqiaOhter/PropSelectDlg_Prefab"));
        script_PropDialog_obj.transform.parent = nMyTransform;
        script_PropDialog_obj.transform.localPosition = new Vector3(0, 33, -380);
        script_PropDialog_obj.transform.localScale = new Vector3(1, 1, 1);
    }
    public void ResetXianFuBG()
    {
        XianFu_GameBg.SetActiveRecursively(true);
        XianFu_GameBg.GetComponent<XianFu_GameBg>().UpdateEX();
    }
    /// <summary>
    /// Returns true only when the current obstacle's index is 1. In that case the start animation
    /// is created once under the root, wired to StartAnimEnd and given the chapter number. Callers
    /// call DialogueAmin themselves only on false, so the opening dialogue never starts twice.
    /// </summary>
    bool IsFirstObstacleAndStartAnim()
    {
        if (script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetIdToIndex(script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId()) == 1) // 是第几关
        {
            if (m_ObstacleStartAnimObj == null)
            {
                m_ObstacleStartAnimObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Guanqia/GuanQia_StartAnim"));
                m_ObstacleStartAnimObj.transform.parent = m_RootGameObj.transform;
                m_ObstacleStartAnimObj.transform.localScale = new Vector3(1, 1, 1);
                m_ObstacleStartAnimObj.transform.localPosition = new Vector3(0, 0, 0);
            }
            if (StartAnimEndDelegate == null)
            {
                StartAnimEndDelegate = new CustomDelegate.AppDelegate(StartAnimEnd);
            }
            m_ObstacleStartAnimObj.GetComponent<GuanQia_StartAnimMgr>().SetCallFun(StartAnimEndDelegate);
            m_ObstacleStartAnimObj.GetComponent<GuanQia_StartAnimMgr>().F_SetChapterNum(script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentChapter());
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// The start animation object is destroyed before the opening dialogue begins, so the two are
    /// not shown together.
    /// </summary>
    void StartAnimEnd()
    {
        GameObject.Destroy(m_ObstacleStartAnimObj);
        DialogueAmin(true);
    }
    void SetObstacleInfo()
    {
        Debug.Log("_____________SetObstacleInfo()");
        m_Top_UI_Mgr.InitLevelInfo();
    }
    void F_dialogueEnd()
    {
        Debug.Log("F_dialogueEnd--------------------------------------");
        StartPlayLevel();
    }
    /// <summary>
    /// The flag set here is only cleared by Update; no other work follows from it.
    /// </summary>
    void UpdateKillMonstFun()
    {
        m_isUpdateKillMonst = true;
    }
    /// <summary>
    /// Activates the chosen props in the top UI, then sends the start request for the current
    /// obstacle. The reply goes through StartFightCallFun to n_IsStartFight, and Update runs
    /// StartFight in a later frame.
    /// </summary>
    void StartFightToServer(String _patameter)
    {
        m_Top_UI_Mgr.ActiveProp(_patameter);
        if (n_StartFightToServerDelegate == null)
        {
            n_StartFightToServerDelegate = new CustomDelegate.AppDelegate(StartFightCallFun);
        }
        script_DBManager.m_StoryObstacleDB.StartFightToServer(_patameter, script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId(), n_StartFightToServerDelegate);
    }
    void StartFightCallFun()
    {
        n_IsStartFight = true;
    }
    /// <summary>
    /// Asks for player info, then starts either the first-obstacle animation or the opening
    /// dialogue directly.
    /// </summary>
    void StartFight()
    {
        script_DBManager.F_SendPlayerInfoReq();
        if (IsFirstObstacleAndStartAnim() == false)
        {
            DialogueAmin();
        }
    }
    void StartPlayLevel()
    {
        OnGameStart();
    }
    /// <summary>
    /// Runs on a timer thread, so it only sets a flag. Update reactivates n_QinglongSpriteAnim on
    /// the main thread.
    /// </summary>
    private void Timer_QinglongAtk(object source, System.Timers.ElapsedEventArgs e)
    {
        nIsQinglongAtk = true;
    }
    /// <summary>
    /// Hides the animation and strikes one monster picked from a random index. If that monster is
    /// not Normal, the method returns at once and the boss strike below is skipped too. The strike
    /// effect is placed 210 above the monster and 150 nearer in z, scaled 200 by 512, under the
    /// monster root.
    /// </summary>
    private void QinglongAtkCallFun(NSpriteAnimation nAnimation, int _SkillId = 0)
    {
        n_QinglongSpriteAnim.gameObject.SetActive(false);
        if (m_MonstList.Count > 0)
        {
            List<int> nKeys = new List<int>(m_MonstList.Keys);
            int nIndex = nKeys[UnityEngine.Random.Range(0, nKeys.Count - 1)];
            if (m_MonstList.ContainsKey(nIndex))
            {
                if((m_MonstList[nIndex] as MonstPre).GetMonstType()!=MonstPre.MonstType.Normal)
                {
                    return;
                }
                GameObject QinglongAtkObj = (GameObject)Instantiate(Resources.Load("DaZhao_All_New/qinglong_lei"));
                //设置大招的父节点为怪物节点
                QinglongAtkObj.transform.parent = MonstParentRoot.transform;
                QinglongAtkObj.transform.localPosition = m_MonstList[nIndex].transform.localPosition;
                QinglongAtkObj.transform.localPosition += new Vector3(0, 210, -150);
                QinglongAtkObj.transform.localScale = new Vector3(200, 512, 1);
                
                (m_MonstList[nIndex] as MonstPre).AttackDeathEx();
                // Removal goes through F_RemoveMonstListBySeat so that the empty-list check for
                // the boss and the level end runs as well.
                if (m_MonstList[nIndex].m_life <= 0 && m_MonstList.ContainsKey(nIndex))
                {
                    F_RemoveMonstListBySeat(nIndex);
                }
            }
        }
        // With a boss on the field, it gets the same strike effect at its own position and takes
        // the hit through AttackMeEx.
        if(BossObj)
        {
            GameObject QinglongAtkObj = (GameObject)Instantiate(Resources.Load("DaZhao_All_New/qinglong_lei"));
            //设置大招的父节点为怪物节点
            QinglongAtkObj.transform.parent = MonstParentRoot.transform;
            QinglongAtkObj.transform.localPosition = BossObj.transform.localPosition;
            QinglongAtkObj.transform.localPosition += new Vector3(0, 210, -150);
            QinglongAtkObj.transform.localScale = new Vector3(200, 512, 1);

            BossObj.GetComponent<MonstPre>().AttackMeEx();
        }
    }
    
    /// <summary>
    /// For the opening dialogue, an obstacle whose m_isStart is false skips the dialogue and starts
    /// the battle at once. The closing dialogue (_isBegin false) always goes through
    /// DialogueAminEx.
    /// </summary>
    void DialogueAmin(bool _isBegin = true)
    {
        if (!script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_isStart && _isBegin)
        {
            F_dialogueEnd();
        }
        else
        {
            DialogueAminEx(_isBegin);
        }
    }
    /// <summary>
    /// The text "-1" marks a missing dialogue. A missing opening dialogue goes to F_dialogueEnd,
    /// and a missing closing dialogue goes to SettleAccountsAnim. Otherwise the dialogue object is
    /// created once under the root at (0, -352, -480), and its list is cleared before it is
    /// refilled.
    /// </summary>
    void DialogueAminEx(bool _isBegin)
    {
        if (_isBegin)
        {
            if (script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_dialogue == "-1")
            {
                F_dialogueEnd();
                return;
            }
        }
        else
        {
            if (script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_dialogueafter == "-1")
            {
                SettleAccountsAnim();
                return;
            }
        }
        if (m_dialogueAminObj == null)
        {
            m_dialogueAminObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Guanqia/Dislog_ByGuanQai"));
            m_dialogueAminObj.transform.parent = m_RootGameObj.transform;
            m_dialogueAminObj.transform.localScale = new Vector3(1, 1, 1);
            m_dialogueAminObj.transform.localPosition = new Vector3(0, -352, -480);
        }
        Dislog_ByGuanQaiMgr nScript = m_dialogueAminObj.GetComponent<Dislog_ByGuanQaiMgr>();
        nScript.ClearDialogueList();
        //dialogueType   对话类别,1 旁白, 2对话, 3 场景图

        if (script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_dialogueType == 2)
        {
            // Only dialogue type 2 queues entries. For any other type nothing is queued and no
            // callback is set, so neither F_dialogueEnd nor SettleAccountsAnim follows from here.
            string[] TempDialogueList;
            if (_isBegin)
            {
                TempDialogueList = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_dialogue.Split(',');
            }
            else
            {
                TempDialogueList = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_dialogueafter.Split(',');
            }
            // A value "a,b" is an inclusive range, so "101,104" queues 101, 102, 103 and 104,
            // while "7" queues just 7. int.Parse throws on any part that is not a number.
            if (TempDialogueList.Length > 1)
            {
                for (int i = int.Parse(TempDialogueList[0]); i < int.Parse(TempDialogueList[1]) + 1; i++)
                {
                    nScript.AddDialogueData(i);
                }
            }
            else if (TempDialogueList.Length > 0)
            {
                nScript.AddDialogueData(int.Parse(TempDialogueList[0]));
            }
        
            // The callback depends on the phase. The opening dialogue leads to F_dialogueEnd,
            // StartPlayLevel and OnGameStart; the closing dialogue leads to SettleAccountsAnim and
            // the result screen.
            if (_isBegin)
            {
                if (n_DialogueEndDelegate == null)
                {
                    n_DialogueEndDelegate = new CustomDelegate.AppDelegate(F_dialogueEnd);
                }
                nScript.SetCallFun(n_DialogueEndDelegate);
            }
            else
            {
                if (n_SettleAccountsDelegate == null)
                {
                    n_SettleAccountsDelegate = new CustomDelegate.AppDelegate(SettleAccountsAnim);
                }
                nScript.SetCallFun(n_SettleAccountsDelegate);
            }
            return;
        }


    }
    // Update is called once per frame
    void Update () {        
        // Update is where flags from timers and server callbacks become Unity work. Each flag is
        // cleared before it is acted on. This flag comes from StartNextObstacleFun. A big obstacle
        // loads and unlocks its child obstacles, selects the first child and reloads level 0.
        // Otherwise m_OpenId becomes the current obstacle.
        if (m_isOpenObstacle)
        {
            RemoveAllMonster();
            if (m_isBig == true)
            {
                script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetAllChildObstacle(m_OpenId);
                script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.SetStoryObstacleLockStats(m_OpenId, 1, 0);
                script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_SetCurrentObstacleId(script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrFirstObstacleId());
            }
            else
            {
                script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_SetCurrentObstacleId(m_OpenId);
            }
            if (m_isBig == true)
            {
                script_DBManager.OnLevelWasLoaded(0);
            }
            // The open request is cleared before the new obstacle starts. The start then follows
            // the same path as StartFight: the start animation for the first obstacle, the opening
            // dialogue otherwise.
            m_isOpenObstacle = false;
            m_OpenId = 0;
            m_isBig = false;
            SetObstacleInfo();
            if (IsFirstObstacleAndStartAnim() == false)
            {
                DialogueAmin();
            }
            XianFu_GameBg.GetComponent<XianFu_GameBg>().UpdateEX();
        }
        // The server's start-fight reply is turned into StartFight here, on the main thread.
        if (n_IsStartFight)
        {
            n_IsStartFight = false;
            StartFight();
        }
        if (m_isUpdateKillMonst)
        {
            m_isUpdateKillMonst = false;
        }
        if (nGetFightResultSuccess)
        {
            nGetFightResultSuccess = false;
            GetFightResultSuccessFun();
        }
        // Timer_Mgr requests this, and the boss image is destroyed here.
        if (m_isDestroyBoss)
        {
            m_isDestroyBoss = false;
            if (m_BossImgObj != null)
            {
                Destroy(m_BossImgObj);
            }
        }

        //==============怪物添加到视野
        if (m_DelegateMgr.F_Get_IsAddMonster_Seat() > 0)
        {
            // A positive count means a seat is waiting. One seat is handled per frame; the
            // DelegateMgr request is then reset and both seat fields go back to -1.
            DelegateMgr.MonstSeat monsterSeat = m_DelegateMgr.F_Get_IsAddMonster_SeatEx();
            m_AddMonstSeat = monsterSeat.seatIndex;
            m_AddMonstSeatNum = monsterSeat.seatNum;
            AddMonsterInList();
            m_DelegateMgr.F_ReSet_IsAddMonster_Seat();
            m_AddMonstSeat = -1;
            m_AddMonstSeatNum = -1;
        }
        if (nIsQinglongAtk)
        {
            nIsQinglongAtk = false;
            n_QinglongSpriteAnim.gameObject.SetActive(true);
        }
        // A value of -1 means no prop is pending. Any other value is the prop type passed to
        // AddPropItem.
        if (m_DelegateMgr.F_Get_IsAddXianFuProps_seat() != -1)
        {
            AddPropItem(m_DelegateMgr.F_Get_IsAddXianFuProps_seat());
            m_DelegateMgr.F_ReSet_IsAddXianFuProps_seat();
        }
        // The big skill kills every Normal monster. Their keys go into nlistKey and are removed
        // after the loop, because removing from a Dictionary while enumerating its keys throws.
        // F_RemoveMonstListBySeat(-1) then reruns the boss and level-end check without removing a
        // seat. With no monsters left, the boss takes one hit instead, and only that branch clears
        // isUseBigSkill.
        if(script_DBManager.m_StoryObstacleDB.isUseBigSkill)
        {
            if(m_MonstList.Count>0)
            {
                Dictionary<int,XianFuItemBasicPre>.KeyCollection keys = m_MonstList.Keys;
                foreach(int n in keys)
                {
                    if((m_MonstList[n] as MonstPre).GetMonstType()==MonstPre.MonstType.Normal)
                    {
                        m_MonstList[n].F_KillDeadMonst(0);
                        nlistKey.Add(n);
                    }
                }
                foreach (int key in nlistKey)
                {
                    m_MonstList.Remove(key);
                }
                nlistKey.Clear();
                F_RemoveMonstListBySeat(-1);
            }
            else
            {
                if(BossObj!=null)
                {
                    MonstPre _monstPre = BossObj.GetComponent<MonstPre>();
                    if (script_DBManager.m_PlayerDB.F_getEffectType() == GameSoundManager.EM_FightEff.knife)
                    {
                        // The attack value is zeroed before AttackMe, so any positive value
                        // afterwards is this hit's damage, which the top UI shows as a score
                        // animation.
                        script_DBManager.m_PlayerDB.m_playerAttackValue = 0;
                        _monstPre.AttackMe();
                        if (script_DBManager.m_PlayerDB.m_playerAttackValue > 0)
                        {
                            m_Top_UI_Mgr.SetAttackScoreAnim(script_DBManager.m_PlayerDB.m_playerAttackValue);
                        }
                    }
                    script_DBManager.m_StoryObstacleDB.isUseBigSkill = false;
                }
            }
        }
        // Picks a key from a random index and makes that monster speak. The key stays in
        // nActiveMonstSayID.
        if (nIsActiveMonstSay)
        {
            nIsActiveMonstSay = false;
            if (m_MonstList.Count > 0)
            {
                List<int> nKeys = new List<int>(m_MonstList.Keys);
                nActiveMonstSayID = nKeys[UnityEngine.Random.Range(0, nKeys.Count - 1)];
                if (m_MonstList.ContainsKey(nActiveMonstSayID))
                {
                    m_MonstList[nActiveMonstSayID].GetComponent<MonstPre>().SayTo();
                }
            }
        }
	}
    private int nActiveMonstSayID = -1;
    /// <summary>
    /// Stops the boss timer so its callback cannot touch this object after it is destroyed, and
    /// switches off the slide sound effect.
    /// </summary>
    void OnDestroy()
    {
        if (m_AppBossTimer != null)
        {
            m_AppBossTimer.Enabled = false;
        }
        if (m_SoundMgr != null)
        {
            m_SoundMgr.F_PlaySlideEff(script_DBManager.m_PlayerDB.F_getEffectType(), false);
        }
    }
    /// <summary>
    /// Clears every seat and the boss, then tells the story DB to stop adding monsters.
    /// </summary>
    public void F_ReSetFun()
    {
        RemoveAllMonster();
        script_DBManager.m_StoryObstacleDB.F_IsNeedAddMonster(false);
    }
    /// <summary>
    /// OnEnable calls this and OnDisable calls UnRegFinger, so the gesture handlers follow the
    /// object's active state.
    /// </summary>
    void RegFinger()
    {
        FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
        FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
    }
    void UnRegFinger()
    {
        FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
    }


    public static RefreshEnemy_ByGuanQia getInstance()
    {
        return self;
    }
    /// <summary>
    /// Registers the gesture handlers, publishes this instance for getInstance, resets the
    /// boss-music flag and hides the top UI 0.1 seconds later through Invoke.
    /// </summary>
    private void OnEnable()
    {
        RegFinger();
        self = this;
        isBossTime = false;
        FindDB();
        Invoke("HideTopUI", 0.1f); 
    }

    private void HideTopUI()
    {
        m_Top_UI_Mgr.gameObject.SetActive(false);
    }

    /// <summary>
    /// Tears down the round. It restores the normal music, clears monsters, disposes the strike
    /// timer and animation, stops the DB from adding normal or gold monsters, and destroys the
    /// boss, the boss image and the dialogue and result objects.
    /// </summary>
    void OnDisable()
    {
        m_SoundMgr.F_setBGMusic(GameSoundManager.EM_BGMusic.gameBG);
        isBossTime = false;

        RemoveAllMonster();
        if (n_TimerQinglongAtk != null)
        {
            n_TimerQinglongAtk.Close();
            n_TimerQinglongAtk.Dispose();
            n_TimerQinglongAtk = null;
        }
        if (n_QinglongSpriteAnim)
        {
            Destroy(n_QinglongSpriteAnim.gameObject);
            n_QinglongSpriteAnim = null;
        }

        if (script_DBManager)
        {
            script_DBManager.m_StoryObstacleDB.F_IsNeedAddMonster(false);
            script_DBManager.m_StoryObstacleDB.F_IsNeedAddGoldMonster(false);
        }
        UnRegFinger();
        if (m_BossImgObj != null)
        {
            Destroy(m_BossImgObj);
        }

        if (BossObj != null)
        {
            Destroy(BossObj);
        }
        DestroyOtherObj();
        // Disabled rather than released, so the guard at the top of Init still finds it.
        n_TimerMonstSay.Enabled = false;
    }
    /// <summary>
    /// Ignored while an alert is showing, for any finger but the first, and while paused. Props are
    /// hit-tested first. If a boss exists, only the boss is tested and the method returns, so
    /// regular monsters can't be tapped during a boss fight.
    /// </summary>
    void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        
        if (script_AlertMgr.F_IsHasAlert())
        {
           return;
        }
        if (fingerIndex != 0)
        {
            return;
        }
        if (script_DBManager.mIsPause)
        {
            return;
        }
        int nRemoveKeyIndex = -1;
        // Exceptions thrown inside the hit tests are swallowed, so a failure simply ends this
        // pass.
        try
        {
            Dictionary<int, XianFuItemBasicPre>.KeyCollection propKeys = m_PropList.Keys;
            foreach (int n in propKeys)
            {
                if (m_PropList[n] == null)
                {
                    continue;
                }
                m_PropList[n].F_CheckIsHitByDown(fingerPos);
            }
            if(BossObj!=null)
            {
                MonstPre _monstPre = BossObj.GetComponent<MonstPre>();
                script_DBManager.m_PlayerDB.m_playerAttackValue = 0;
                _monstPre.F_CheckIsHitByDown(fingerPos);
                if (script_DBManager.m_PlayerDB.m_playerAttackValue > 0)
                {
                    m_Top_UI_Mgr.SetAttackScoreAnim(script_DBManager.m_PlayerDB.m_playerAttackValue);
                }
                return;
            }

            // Each monster's attack value is reset before its own test, so the score animation
            // shows that monster's damage alone.
            Dictionary<int, XianFuItemBasicPre>.KeyCollection keys = m_MonstList.Keys;
            foreach (int n in keys)
            {
                //本次攻击数值的属性值设置
                script_DBManager.m_PlayerDB.m_playerAttackValue = 0;
                m_MonstList[n].F_CheckIsHitByDown(fingerPos);
                if (script_DBManager.m_PlayerDB.m_playerAttackValue > 0)
                {
                    m_Top_UI_Mgr.SetAttackScoreAnim(script_DBManager.m_PlayerDB.m_playerAttackValue);
                }
                
                if (m_MonstList[n].m_life <= 0)
                {
                    nRemoveKeyIndex = n;
                    Debug.Log("m_MonstList[n].m_HpMax____________:" + m_MonstList[n].m_HpMax);
                }
            }
        }
        catch (Exception) { }
    }
    /// <summary>
    /// Re-resolves the managers and switches off the slide sound effect when the finger lifts.
    /// </summary>
    void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        FindDB();
        m_SoundMgr.F_PlaySlideEff(script_DBManager.m_PlayerDB.F_getEffectType(), false);
    }
    void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
    {    
    }
    /// <summary>
    /// Uses the same checks as FingerGestures_OnFingerDown, except pause: a drag is also ignored
    /// while a result or strength panel is shown, or while timeScale is below 1 (KillBossFail sets
    /// it to 0).
    /// </summary>
    void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        if (script_AlertMgr.F_IsHasAlert())
        {
            return;
        }
        if (fingerIndex != 0)
        {
            return;
        }
        if (m_SettleAccountsObj != null)
        {
            return;
        }
        if (Time.timeScale < 1)
        {
            return;
        }
        // On Android the position is converted and then shifted by half the screen. On a 720x1280
        // screen, a converted (0, 0) becomes (360, 640).
        if (Application.platform == RuntimePlatform.Android)
        {
            fingerPos = AndroidApi.toAndroidVector3(fingerPos.x, fingerPos.y, 0);
            fingerPos.x = fingerPos.x + Screen.width / 2f;
            fingerPos.y = fingerPos.y + Screen.height / 2f;
        }
        int nRemoveKeyIndex = -1;
        try
        {
            Dictionary<int, XianFuItemBasicPre>.KeyCollection propKeys = m_PropList.Keys;
            foreach (int n in propKeys)
            {
                 // Each prop is probed at four points 100 pixels left, right, above and below the
                 // finger. A finger at (200, 300) probes (100, 300), (300, 300), (200, 400) and
                 // (200, 200).
                 int _n_ScanValue = 100;
    
                 Vector2 _v2 = new Vector2(fingerPos.x - _n_ScanValue, fingerPos.y);
                 Vector2 _v2_b = new Vector2(fingerPos.x + _n_ScanValue, fingerPos.y);
                 Vector2 _v2_c = new Vector2(fingerPos.x, fingerPos.y + _n_ScanValue);
                 Vector2 _v2_d = new Vector2(fingerPos.x, fingerPos.y - _n_ScanValue);
                if (m_PropList[n] == null)
                {
                    continue;
                }
                m_PropList[n].F_CheckIsHitByMove(_v2); 
                m_PropList[n].F_CheckIsHitByMove(_v2_b);
                m_PropList[n].F_CheckIsHitByMove(_v2_c);
                m_PropList[n].F_CheckIsHitByMove(_v2_d);
            }



            // As with a tap, a present boss takes every drag hit, and regular monsters are
            // skipped.
            if(BossObj!=null)
            {
                MonstPre _monstPre = BossObj.GetComponent<MonstPre>();
                //本次攻击数值的属性值设置
                script_DBManager.m_PlayerDB.m_playerAttackValue = 0;
                _monstPre.F_CheckIsHitByMove(fingerPos);
                if (script_DBManager.m_PlayerDB.m_playerAttackValue > 0)
                {
                    m_Top_UI_Mgr.SetAttackScoreAnim(script_DBManager.m_PlayerDB.m_playerAttackValue);
                }
                return;
            }

            Dictionary<int, XianFuItemBasicPre>.KeyCollection keys = m_MonstList.Keys;
            foreach (int n in keys)
            {
                //本次攻击数值的属性值设置
                script_DBManager.m_PlayerDB.m_playerAttackValue = 0;
                m_MonstList[n].F_CheckIsHitByMove(fingerPos);
                if (script_DBManager.m_PlayerDB.m_playerAttackValue > 0)
                {
                    m_Top_UI_Mgr.SetAttackScoreAnim(script_DBManager.m_PlayerDB.m_playerAttackValue);
                }
	
                if (m_MonstList[n].m_life <= 0)
                {
                    nRemoveKeyIndex = n;
                    Debug.Log("m_MonstList[n].m_HpMax____________:" + m_MonstList[n].m_HpMax);
                }
            }
        }
        catch (Exception) { }
    }
    /// <summary>
    /// Plays the reward for the monster keyed n. With IsShowSoul set, that monster's two soul
    /// objects are reset to (0, 0, 1), shown and started from the monster's position with n_HpMax.
    /// Otherwise Add_GoldNum and Add_ExpNum are raised at once with n_HpMax as the amount.
    /// </summary>
    void instantiateSoul(GameObject MonstPos, int n_HpMax , int n)
    {
        if (IsShowSoul)
        {            
            GameObject obj1 = m_MonstSoulObjMap[n].m_childObj1;
            obj1.transform.localPosition = new Vector3(0, 0, 1);            
            obj1.SetActiveRecursively(true);
            Vector2 vector2  = new Vector2(MonstPos.transform.localPosition.x, MonstPos.transform.localPosition.y);
            obj1.GetComponent<soulsMove>().F_init(vector2, n_HpMax);

            GameObject obj2 = m_MonstSoulObjMap[n].m_childObj2;
            obj2.transform.localPosition = new Vector3(0, 0, 1);
            obj2.SetActiveRecursively(true);            
            obj2.GetComponent<soulsMove>().F_init(vector2, n_HpMax);            
        }
        else
        {
            m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.Add_GoldNum, n_HpMax, null);
            m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.Add_ExpNum, n_HpMax, null);
        }
    }
    /// <summary>
    /// Runs every five seconds on a timer thread and only flags Update to pick a monster to speak.
    /// </summary>
    void Timer_Monst_Say(object source, System.Timers.ElapsedEventArgs e)
    {
        nIsActiveMonstSay = true;
    }
    /// <summary>
    /// Fires once: it disables its own timer and leaves the destruction of the boss image to
    /// Update.
    /// </summary>
    void Timer_Mgr(object source, System.Timers.ElapsedEventArgs e)
    {
        m_AppBossTimer.Enabled = false;
        m_isDestroyBoss = true;
    }
    public bool GetBossTime()
    {
        return isBossTime;
    }
    /// <summary>
    /// Called when the boss-appear effect's tween finishes. The null guard keeps it to one boss.
    /// The boss is not stored in m_MonstList; BossObj tracks it alone. It starts at the first boss
    /// path point, so that path must not be empty, and 1 is passed where monsters pass a seat
    /// number.
    /// </summary>
    void AddBossObj(TweenSequence t)
    {
        if (BossObj != null)
        {
            return;
        }
        BossObj = (GameObject)UnityEngine.Object.Instantiate(Pre_Monst);
        BossObj.transform.parent = MonstParentRoot.transform;            
        
        List<Vector3> nListPath = new List<Vector3>(nMonstPath_PointMgr.F_GetBossPathList().ToArray());
        BossObj.transform.localScale = new Vector3(1f,1f,1f);
        BossObj.name = "BossMonster";

        MonstPre _monstPre = BossObj.GetComponent<MonstPre>();
        _monstPre.SetnPathList(nListPath);
        _monstPre.SetMonstType(MonstPre.MonstType.Boss);
        // The boss registers the same LifeCD callback as regular monsters, which routes to
        // F_RemoveMonstListBySeat.
        _monstPre.F_LifeCD(LifeCD_AppDelegate);

        int id = script_DBManager.m_StoryObstacleDB.F_GetBossId();
        _monstPre.F_InitMonst(id, (int)nListPath[0].x, (int)nListPath[0].y, 1, m_MonstAtkMask_Obj, m_Top_UI_Mgr);
        _monstPre.F_ResetAnimation();
        //Boss设置显示
        BossObj.SetActive(true);
        Debug.LogWarning("Add Boss Obj !!!");
        // Marks boss time, removes the appear effect and switches to boss music.
        isBossTime = true;
        if(nBossAppearObj)
            GameObject.Destroy(nBossAppearObj);
        m_SoundMgr.F_setBGMusic(GameSoundManager.EM_BGMusic.BossBG);
    }

    /// <summary>
    /// The story DB gives the monster type for the pending seat, and a negative type aborts. The
    /// monster is registered under m_AddMonstSeatNum before it is initialised, and it is given a
    /// path for m_AddMonstSeat. It spawns at that seat's m_MonstPoint entry, so the seat must be 0
    /// to 24.
    /// </summary>
    void AddMonsterInList()
    {
        FindDB();
        int monsterType = script_DBManager.m_StoryObstacleDB.F_GetNewMonstBaseIdBySeat(m_AddMonstSeat);
        if(monsterType<0)
        {
            return;
        }
        if (m_AddMonstSeat >= 0 && (!m_MonstList.ContainsKey(m_AddMonstSeatNum)))
        {
            GameObject MonsterObj = null;
            if (!m_MonstList.ContainsKey(m_AddMonstSeatNum))
            {
                MonsterObj = (GameObject)UnityEngine.Object.Instantiate(Pre_Monst);                
                m_MonstList.Add(m_AddMonstSeatNum, MonsterObj.GetComponent<MonstPre>());
                MonsterObj.transform.parent = MonstParentRoot.transform;
                Debug.Log("m_AddMonstSeat____" + m_AddMonstSeat);
                List<Vector3> nListPath = new List<Vector3>(nMonstPath_PointMgr.F_GetPathList(m_AddMonstSeat).ToArray());
                MonsterObj.transform.localScale = new Vector3(1f, 1f, 1f);
                MonsterObj.name = "monster" + m_AddMonstSeatNum;
                MonstPre nMonstPre = MonsterObj.GetComponent<MonstPre>();

                nMonstPre.SetnPathList(nListPath);
            }
            else
            {
                Debug.LogError("m_AddMonstSeatNum________error:" + m_AddMonstSeatNum);
                MonsterObj = m_MonstList[m_AddMonstSeatNum].gameObject;
                MonsterObj.GetComponent<MonstPre>().F_InitLife();
                List<Vector3> nListPath = new List<Vector3>(nMonstPath_PointMgr.F_GetPathList(m_AddMonstSeat).ToArray());
                MonsterObj.GetComponent<MonstPre>().SetnPathList(nListPath);
            }
            MonsterObj.SetActiveRecursively(true);
           MonstPre _monstPre = MonsterObj.GetComponent<MonstPre>();
            // Types 1 and 2 become Glod and Bomb monsters and both use id 220001. Any other value
            // is used as the monster id itself with Normal type. For example, 2 gives a Bomb with
            // 220001, and 310005 gives a Normal with 310005.
            switch (monsterType)
            {
                case 1:
                    _monstPre.SetMonstType(MonstPre.MonstType.Glod);
                    monsterType = 220001;
                    break;
                case 2:
                    _monstPre.SetMonstType(MonstPre.MonstType.Bomb);
                    monsterType = 220001;
                    break;
                default:
                    _monstPre.SetMonstType(MonstPre.MonstType.Normal);
                    break;
            }
            _monstPre.F_LifeCD(LifeCD_AppDelegate);
            if (_monstPre != null)
            {
                _monstPre.F_InitMonst(monsterType, (int)m_MonstPoint[m_AddMonstSeat].x, (int)m_MonstPoint[m_AddMonstSeat].y, m_AddMonstSeatNum, m_MonstAtkMask_Obj, m_Top_UI_Mgr);
                _monstPre.F_ResetAnimation();
            }
            else
            {
                script_DBManager.m_StoryObstacleDB.F_RemoveMonstInSeat(m_AddMonstSeat);
                Debug.LogError("_________MonstScp is null _______");
            }
        }
        else
        {
            // When the seat is negative or the number is already taken, the seat is released in
            // the story DB so that the DB and m_MonstList stay in step.
            script_DBManager.m_StoryObstacleDB.F_RemoveMonstInSeat(m_AddMonstSeat);
        }
        
    }

    /// <summary>
    /// Type 1 creates a RestoreDefensePre and any other type a DoubleScorePre. Each gets its own
    /// sprite, a link to the top UI and the next m_PropList key.
    /// </summary>
    void AddPropItem(int _type)
    {
        GameObject PropItemObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GuanqiaOhter/PropItemSprite"));
        PropItemObj.transform.parent = MonstParentRoot.transform;
        PropItemObj.transform.localScale = new Vector3(206, 129, 1);
        // Unity's integer Random.Range excludes its maximum, so x falls in -270 to 269 and y in
        // -350 to 379, with z fixed at -5.
        PropItemObj.transform.localPosition = new Vector3((float)UnityEngine.Random.Range(-270, 270), (float)UnityEngine.Random.Range(-350, 380), -5);
        if (_type == 1)
        {
            script_AtlasManager.F_ChangeCardAtlas(PropItemObj, "DJ_0030.png", AtlasManager.ImageType.Monster, AtlasManager.SpriteType.FilledSprite, false, false);
            RestoreDefensePre _FarmPropPrePre = PropItemObj.AddComponent<RestoreDefensePre>() as RestoreDefensePre;
            // The key is m_PropList.Count, and F_init gets the same number. The first prop is 0
            // and the second is 1.
            _FarmPropPrePre.F_init(m_PropList.Count);
            
            _FarmPropPrePre.SetTop_UI_Mgr(m_Top_UI_Mgr);
            m_PropList.Add(m_PropList.Count, _FarmPropPrePre);
            
        }
        else
        {
            script_AtlasManager.F_ChangeCardAtlas(PropItemObj, "DJ_0029.png", AtlasManager.ImageType.Monster, AtlasManager.SpriteType.FilledSprite, false, false);
            DoubleScorePre _DoubleScorePre = PropItemObj.AddComponent<DoubleScorePre>() as DoubleScorePre;
            _DoubleScorePre.F_init(m_PropList.Count);
            _DoubleScorePre.SetTop_UI_Mgr(m_Top_UI_Mgr);
            m_PropList.Add(m_PropList.Count, _DoubleScorePre);
        }
        
    }
    /// <summary>
    /// Places a box at the pending seat's point if that seat is within m_MonstPoint and free. The
    /// box object comes from AddBoxMgr rather than a new instance. It gets the empty
    /// F_UnderBarNewFinish callback and the LifeCD callback, and it is stored under its seat.
    /// </summary>
    void AddBoxInList()
    {
        FindDB();
        if (m_MonstPoint.Count > m_AddBoxSeat && m_AddBoxSeat >= 0 && (!m_MonstList.ContainsKey(m_AddBoxSeat)))
        {
            Vector3 monstPoint = m_MonstPoint[m_AddBoxSeat];
            GameObject boxObj = AddBoxMgrObj.GetComponent<AddBoxMgr>().F_getCurrentBoxObj();
            BoxItemPre nBoxItemPre = boxObj.GetComponent<BoxItemPre>();
            AddBoxMgrObj.GetComponent<AddBoxMgr>().F_setPosition(monstPoint);
            nBoxItemPre.F_SetDelegate(UnderBarNew_AppDelegate);
            nBoxItemPre.F_LifeCD(LifeCD_AppDelegate);
            nBoxItemPre.F_init(m_AddBoxSeat);
            
            m_MonstList.Add(m_AddBoxSeat, nBoxItemPre);
        }
    }

    /// <summary>
    /// Passes the card id read from the XianFu DB to the OpenPlayerBox prefab's list.
    /// </summary>
    void AddOpenBoxTip()
    {
        FindDB();
        m_OpenBoxCardId = script_DBManager.m_XianFuDB.F_getOpenPlayerBox_CardId();
        
        Pre_OpenPlayerBox.GetComponent<OpenPlayerBoxPre>().F_Add_list_CardId(m_OpenBoxCardId);
    }
    
    /// <summary>
    /// Same pattern for each item pickup: check the seat against m_MonstPoint and m_MonstList,
    /// create the prefab at that seat's point under the monster root, register the LifeCD callback,
    /// initialise it with the seat and store it under that seat.
    /// </summary>
    void Add_ItemAddMp()
    {
        FindDB();
        if (m_MonstPoint.Count > m_AddAddMpSeat && m_AddAddMpSeat >= 0 && (!m_MonstList.ContainsKey(m_AddAddMpSeat)))
        {
            GameObject AddMpItemObj = (GameObject)UnityEngine.Object.Instantiate(Pre_ItemAddMp);
            AddMpItemObj.transform.parent = MonstParentRoot.transform;
            Vector3 monstPoint = m_MonstPoint[m_AddAddMpSeat];
            AddMpItemObj.transform.localPosition = new Vector3(monstPoint.x, monstPoint.y, monstPoint.z);
            AddMpItemObj.transform.localScale = new Vector3(1, 1, 1);
            AddMpItemPre _AddMpItemPre = AddMpItemObj.GetComponent<AddMpItemPre>();
            _AddMpItemPre.F_LifeCD(LifeCD_AppDelegate);
            if (_AddMpItemPre != null)
            {
                _AddMpItemPre.F_init(m_AddAddMpSeat);
                m_MonstList.Add(m_AddAddMpSeat, _AddMpItemPre);
            }
        }
        else
        {
            Debug.LogError("生成的位置超过了当前保存的位置点上限，位置为："+m_AddAddMpSeat);
        }
    }
    void Add_ItemMinusMp()
    {
        FindDB();
        if (m_MonstPoint.Count > m_AddMinusMpSeat && m_AddMinusMpSeat >= 0 && (!m_MonstList.ContainsKey(m_AddMinusMpSeat)))
        {
            GameObject MinusMpItemObj = (GameObject)UnityEngine.Object.Instantiate(Pre_ItemMinusMp);
            MinusMpItemObj.transform.parent = MonstParentRoot.transform;
            Vector3 monstPoint = m_MonstPoint[m_AddMinusMpSeat];
            MinusMpItemObj.transform.localPosition = new Vector3(monstPoint.x, monstPoint.y, monstPoint.z);
            MinusMpItemObj.transform.localScale = new Vector3(1, 1, 1);
            MinusMpItemPre _MinusMpItemPre = MinusMpItemObj.GetComponent<MinusMpItemPre>();
            _MinusMpItemPre.F_LifeCD(LifeCD_AppDelegate);
            if (_MinusMpItemPre != null)
            {
                _MinusMpItemPre.F_init(m_AddMinusMpSeat);
                m_MonstList.Add(m_AddMinusMpSeat, _MinusMpItemPre);
            }
        }
        else
        {
            Debug.LogError("生成的位置超过了当前保存的位置点上限，位置为：" + m_AddMinusMpSeat);
        }
    }

    /// <summary>
    /// Unlike the other item methods, a rejected seat here produces no log line.
    /// </summary>
    void Add_ItemAddHp()
    {
        FindDB();
        if (m_MonstPoint.Count > m_AddAddHpSeat && m_AddAddHpSeat >= 0 && (!m_MonstList.ContainsKey(m_AddAddHpSeat)))
        {
            GameObject AddHpItemObj = (GameObject)UnityEngine.Object.Instantiate(Pre_ItemAddHp);
            AddHpItemObj.transform.parent = MonstParentRoot.transform;
            Vector3 monstPoint = m_MonstPoint[m_AddAddHpSeat];
            AddHpItemObj.transform.localPosition = new Vector3(monstPoint.x, monstPoint.y, monstPoint.z);
            AddHpItemObj.transform.localScale = new Vector3(1, 1, 1);
            AddHpItemPre _AddHpItemPre = AddHpItemObj.GetComponent<AddHpItemPre>();
            _AddHpItemPre.F_LifeCD(LifeCD_AppDelegate);
            if (_AddHpItemPre != null)
            {
                _AddHpItemPre.F_init(m_AddAddHpSeat);
                m_MonstList.Add(m_AddAddHpSeat, _AddHpItemPre);
            }
        }
    }

    void Add_ItemMinusHp()
    {
        FindDB();
        if (m_MonstPoint.Count > m_AddMinusHpSeat && m_AddMinusHpSeat >= 0 && (!m_MonstList.ContainsKey(m_AddMinusHpSeat)))
        {
            GameObject MinusHpItemObj = (GameObject)UnityEngine.Object.Instantiate(Pre_ItemMinusHp);
            MinusHpItemObj.transform.parent = MonstParentRoot.transform;
            Vector3 monstPoint = m_MonstPoint[m_AddMinusHpSeat];
            MinusHpItemObj.transform.localPosition = new Vector3(monstPoint.x, monstPoint.y, monstPoint.z);
            MinusHpItemObj.transform.localScale = new Vector3(1, 1, 1);
            MinusHpItemPre _MinusHpItemPre = MinusHpItemObj.GetComponent<MinusHpItemPre>();
            _MinusHpItemPre.F_LifeCD(LifeCD_AppDelegate);
            if (_MinusHpItemPre != null)
            {
                _MinusHpItemPre.F_init(m_AddMinusHpSeat);
                m_MonstList.Add(m_AddMinusHpSeat, _MinusHpItemPre);
            }
        }
        else
        {
            Debug.LogError("生成的位置超过了当前保存的位置点上限，位置为：" + m_AddMinusHpSeat);
        }
    }

    /// <summary>
    /// Uses m_AddMinusHpSeat for its seat, sharing that field and its bounds check with
    /// Add_ItemMinusHp.
    /// </summary>
    void Add_ItemGoldTree()
    {
        FindDB();
        if (m_MonstPoint.Count > m_AddMinusHpSeat && m_AddMinusHpSeat >= 0 && (!m_MonstList.ContainsKey(m_AddMinusHpSeat)))
        {
            GameObject GoldTreeItemObj = (GameObject)UnityEngine.Object.Instantiate(Pre_ItemGoldTree);
            GoldTreeItemObj.transform.parent = MonstParentRoot.transform;
            Vector3 monstPoint = m_MonstPoint[m_AddMinusHpSeat];
            GoldTreeItemObj.transform.localPosition = new Vector3(monstPoint.x, monstPoint.y, monstPoint.z);
            GoldTreeItemObj.transform.localScale = new Vector3(1, 1, 1);
            GoldTreeItemPre _GoldTreeItemPre = GoldTreeItemObj.GetComponent<GoldTreeItemPre>();
            _GoldTreeItemPre.F_LifeCD(LifeCD_AppDelegate);
            if (_GoldTreeItemPre != null)
            {
                _GoldTreeItemPre.F_init(m_AddMinusHpSeat);
                m_MonstList.Add(m_AddMinusHpSeat, _GoldTreeItemPre);
            }
        }
        else
        {
            Debug.LogError("生成的位置超过了当前保存的位置点上限，位置为：" + m_AddMinusHpSeat);
        }
    }

    /// <summary>
    /// Passes the inverse of _isUse to PauseMonstMove on every list entry, cast to MonstPre. The
    /// boss is affected only when m_MonstList is empty.
    /// </summary>
    public void UseXuanwuSkill(bool _isUse)
    {
        if (m_MonstList.Count > 0)
        {
            Dictionary<int, XianFuItemBasicPre>.KeyCollection keys = m_MonstList.Keys;
            foreach (int n in keys)
            {
                ((MonstPre)m_MonstList[n]).PauseMonstMove(!_isUse);
            }
        }
        else
        {
            if(BossObj!=null)
            {
                BossObj.GetComponent<MonstPre>().PauseMonstMove(!_isUse);
            }
        }
    }

    /// <summary>
    /// Objects are destroyed immediately because the map is cleared right afterwards. The story
    /// DB's seat records are reset to match, and the boss is destroyed through the ordinary
    /// deferred Destroy.
    /// </summary>
    public void RemoveAllMonster()
    {
        FindDB();
        Dictionary<int, XianFuItemBasicPre>.KeyCollection keys = m_MonstList.Keys;
        foreach (int n in keys)
        {
            UnityEngine.Object.DestroyImmediate(m_MonstList[n].gameObject);
        }
        script_DBManager.m_StoryObstacleDB.F_ResetItemInSeat();
        m_MonstList.Clear();
        if(BossObj)
        {
            Destroy(BossObj);
        }
    }
    /// <summary>
    /// The loop runs for i = 1 to 25 and adds 25 zero vectors, one for each seat index from 0 to
    /// 24.
    /// </summary>
    void InitMonstPoint()
    {
        Vector3 V3 = Vector3.zero;
        for (int i = 1; i < 26; i = i + 1)
        {
            m_MonstPoint.Add(V3);
        }
    }
    void F_bossAppearFinish()
    {
        bossAppearFinish = true;
    }
    /// <summary>
    /// Normal monsters keep coming only when the XianFu DB is not in boss mode.
    /// </summary>
    void F_bossIfAppearFinish()
    {
        bossIfAppearFinish = true;
        bool isBossMode = script_DBManager.m_XianFuDB.F_getIsBossMode();
        script_DBManager.m_StoryObstacleDB.F_IsNeedAddMonster(!isBossMode);
    }
    void F_UnderBarNewFinish()
    {
        
    }
    /// <summary>
    /// A seat of -1 only reruns the check. The check acts when no seat is left, the wave is 30 or
    /// more and no monster seat is pending. At wave 30 with no appear effect, an active boss time
    /// is simply cleared; otherwise the appear effect is spawned. At wave 40 the level is won. A
    /// wave of 35 does neither.
    /// </summary>
    void F_RemoveMonstListBySeat(int n_Seat)
    {
        if (n_Seat != -1)
        {
            m_MonstList.Remove(n_Seat);
        }
        int nWave = script_DBManager.m_StoryObstacleDB.GetWaveNum();

        if (m_MonstList.Count == 0 && nWave >= 30 &&
            m_DelegateMgr.F_Get_IsAddMonster_Seat() == 0)
        {
            if (nWave == 30)
            {
                if (nBossAppearObj == null)
                {
                    if (isBossTime)
                    {
                        isBossTime = false;
                        if (nWave == 40)
                        {
                            Debug.LogWarning("Can not call second Boss by Wave 30 agin!");
                            PlayLevelSuccess();
                        }
                        return;              
                    }
                    Debug.LogWarning("Call Boss Appear Animat !");
                    Trashcan.trash();
                    // The appear effect is scaled 1.8 and gets this object as its go. Its third
                    // animation's TweenSequence calls AddBossObj when it finishes, which also
                    // destroys this effect.
                    nBossAppearObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GuanqiaOhter/BossAppear_Eff"));
                    nBossAppearObj.transform.parent = MonstParentRoot.transform;
                    nBossAppearObj.transform.localPosition = new Vector3(0, 0, 0);
                    nBossAppearObj.transform.localScale = new Vector3(1.8f, 1.8f, 1);

                    nBossAppearObj.GetComponent<AnimationSequence>().go = gameObject;
                    nBossAppearObj.GetComponent<AnimationSequence>().Animats[2].GetComponent<TweenSequence>().SetFinishedDo(AddBossObj);
                }
            }
            else if(nWave == 40)
            {
                PlayLevelSuccess();
            }
        }
    }
    /// <summary>
    /// Each manager is found once by tag and then cached. The NetManager object provides both
    /// DelegateMgr and GameSoundManager, DBManager also provides AtlasManager, and EventManager
    /// provides AlertMgr and GDelegateManager.
    /// </summary>
    void FindDB()
    {
        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (script_AlertMgr == null)
        {
            script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }

        if (null == m_DelegateMgr)
        {
            m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();

        }
        if (m_SoundMgr == null)
        {
            m_SoundMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
        }
        if (null == m_GlobalDelegateManager)
        {
            m_GlobalDelegateManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<GDelegateManager>();
        }
        if (null == Script_ControlManager)
        {
            Script_ControlManager = GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>();
        }
        if (null == script_AtlasManager)
        {
            script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
            Debug.Log("script_AtlasManager____1111:" + script_AtlasManager);
        }

        if (null == m_DelegateMgr)
        {
            m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
        }
    }
    void F_ResetMonsterAnima()
    {
    }
    void MonstDeathFun()
    {
    }
    /// <summary>
    /// Reports _num kills for the current obstacle. The reply sets m_isUpdateKillMonst through
    /// UpdateKillMonstFun.
    /// </summary>
    void MonstDeathFunEx(int _num)
    {
        if (null == UpdateKillMonstDelegate)
        {
            UpdateKillMonstDelegate = new CustomDelegate.AppDelegate(UpdateKillMonstFun);
        }
        script_DBManager.m_StoryObstacleDB.UpdateKillMonstToServer(script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId(), _num, UpdateKillMonstDelegate);
    }

    /// <summary>
    /// A repeated id is ignored, except -1. Any other id stops the big skill, monster spawning and
    /// the boss timer. Only m_OpenId and m_isBig are stored; the switch itself waits for
    /// m_isOpenObstacle in Update.
    /// </summary>
    public void OpenObstacleByID(int _id, bool _isBig)
    {
        if (m_OpenId == _id && _id!=-1)
        {
            return;
        }
        if (_id != -1)
        {
            script_DBManager.m_StoryObstacleDB.isUseBigSkill = false;
            script_DBManager.m_StoryObstacleDB.F_IsNeedAddMonster(false);
            if (m_AppBossTimer != null)
            {
                m_AppBossTimer.Enabled = false;
            }
        }
        m_OpenId = _id;
        m_isBig = _isBig;
        if (m_OpenId != -1)
        {
            m_NesxtObstacle = true;
        }
    }
    /// <summary>
    /// Fills the win panel. Gold is the obstacle's m_rewardSliver plus the gold gathered in the top
    /// UI, so 500 and 120 show 620. The current experience and the limit for the player's level are
    /// passed unchanged.
    /// </summary>
    void SetInfoWin(ResultUIMgr _ResultUIMgr)
    {
        string _title = m_Top_UI_Mgr.GetTitle();
        int _lv = script_DBManager.m_PlayerDB.F_getPlayerLv();

        //关底金币数量处理
        int _gold = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_rewardSliver
            + m_Top_UI_Mgr.GetGold();
        int _exp = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_rewardExperience;
        int _needExp = script_DBManager.m_ConfigDB.m_GameConfig.F_getLimitExp(_lv);
       
        int _oldExp = script_DBManager.m_PlayerDB.F_getPlayerExp();

        Debug.LogWarning("Current Lev = " + _lv);
        _ResultUIMgr.SetInfo_Win(_title, _lv, _gold, _exp, _oldExp,0, _needExp);
    }
    /// <summary>
    /// The result UI is built, and the result sent, only when no result object exists yet, so a
    /// repeated call won't report the fight twice. Unused assets are unloaded on every call.
    /// </summary>
    void SettleAccountsAnim()
    {
        if (n_StartNextObstacleDelegate == null)
        {
            n_StartNextObstacleDelegate = new CustomDelegate.AppDelegate(StartNextObstacleFun);
        }

        if (m_SettleAccountsObj == null)
        {
            m_SettleAccountsObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GuanqiaOhter/05ResultUI"));
            m_SettleAccountsObj.transform.parent = nMyTransform;
            m_SettleAccountsObj.transform.localScale = new Vector3(1, 1, 1);
            m_SettleAccountsObj.transform.localPosition = new Vector3(0, 0, -600);

            ResultUIMgr _ResultUIMgr = m_SettleAccountsObj.GetComponent<ResultUIMgr>();
            _ResultUIMgr.ShowWinUI(null);
            SetInfoWin(_ResultUIMgr);

            //取通关奖励的物品列表
            //改变星级评价
            if (n_GetFightResultToServerDelegate == null)
            {
                n_GetFightResultToServerDelegate = new CustomDelegate.AppDelegate(GetFightResultCallFun);
            }
            // Star rating: a score below m_Star2Score gives 1 and a score below m_Star3Score gives
            // 2; otherwise 3. With thresholds 1000 and 2000, a score of 1500 gives 2 stars.
            int _starNum = 3;
            int _starScore= m_Top_UI_Mgr.GetStarScore();
            if (_starScore < script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_Star2Score)
            {
                _starNum = 1;
            }
            else if (_starScore < script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_Star3Score)
            {
                _starNum = 2;
            }

            Debug.LogWarning("根据星级评价(_starNum) = " + _starNum);

            // The card argument is monster cards and boss cards joined by a comma, such as "3,1".
            // The reply sets nGetFightResultSuccess through GetFightResultCallFun.
            script_DBManager.m_StoryObstacleDB.GetFightResultToServer(
                script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId(),//obstacleId
                m_Top_UI_Mgr.GetCardNumForMonst() + "," + m_Top_UI_Mgr.GetCardNumForBoss(),//cardIdFromMonster
                _starNum,//星星数量
                m_Top_UI_Mgr.GetGold(),
                n_GetFightResultToServerDelegate, false);

            // After the big-level step, reaching obstacle 3, 5, 12, 20, 40 or 50 sets the matching
            // LoginDB flag.
            script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.StepFinishBigLevel();
            if (script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId() == 3)
            {
                script_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish1Level3, true);
            }
            else if (script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId() == 5)
            {
                script_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish1Level5, true);
            }
            else if (script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId() == 20)
            {
                script_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish4Level5, true);
            }
            else if (script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId() == 40)
            {
                script_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish6Level10, true);
            }
            else if (script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId() == 50)
            {
                script_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish7Level10, true);
            }
            else if (script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId() == 12)
            {
                script_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.Finish2Level2, true);
            }
        }

        Resources.UnloadUnusedAssets();
    }
    void GetFightResultCallFun()
    {
        nGetFightResultSuccess = true;
    }
    /// <summary>
    /// Runs from Update after the result reply. It records the next obstacle id as the last one and
    /// reads m_FightResultCardList as pairs of card id and count, so the list needs an even length.
    /// The pairs [1001, 2, 2002, 1] create three cards, and card creation stops after the tenth.
    /// </summary>
    void GetFightResultSuccessFun()
    {
        script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_SetLastObstacleId(script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId() + 1);
        List<int> _list = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.m_FightResultCardList;
        int m = 0;
        for (int i = 0; i < _list.Count; i += 2)
        {
            for (int j = 0; j < _list[i + 1]; j++)
            {
                GameObject _Card = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GuanqiaOhter/ResultCard_Prefab"));
                GameObject _ResultCard = _Card.transform.FindChild("ResultCard").gameObject;
                UILabel _name = _Card.GetComponentInChildren<UILabel>() as UILabel;

                Debug.Log("_list[i]___:" + _list[i]);
                Debug.Log("script_AtlasManager___:" + script_AtlasManager);
                script_AtlasManager.F_ChangeCardAtlas(_ResultCard, GetPicPathByCardId(_list[i]), AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false,false);
                _name.text = script_DBManager.GetItemNmaeByCardId(_list[i]);
                
                // The cards are still created even when no result object exists to receive them.
                if(m_SettleAccountsObj)//判断运行时获得的宝箱是否不为空，以免报错
                {
                    m_SettleAccountsObj.GetComponent<ResultUIMgr>().AddCard(_Card, m);
                }
                
                m++;
                if (m > 9)
                {
                    return;
                }
            }

        }
    }
    /// <summary>
    /// Checks the card id against the general, weapon, props and shatter configs in that order and
    /// uses the picture of the first match. An id matching none keeps the default picture.
    /// </summary>
    string GetPicPathByCardId(int nCardId)
    {
        string _pic = "JS_0020.png";
        if (script_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nCardId))
        {
            _pic = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(nCardId))
        {
            _pic = script_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(nCardId))
        {
            _pic = script_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(nCardId))
        {
            _pic = script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(nCardId).strPicName;
        }
        return _pic;
    }
    /// <summary>
    /// Called from the result screen. Update then opens the obstacle recorded by OpenObstacleByID.
    /// </summary>
    void StartNextObstacleFun()
    {
        m_isOpenObstacle = true;
    }

    /// <summary>
    /// The KO animation's callback. It removes the animation and plays the closing dialogue, which
    /// then leads on to SettleAccountsAnim.
    /// </summary>
    void FinishAnimFun()
    {
        if (m_BossAnimObj)
        {
            GameObject.Destroy(m_BossAnimObj);
        }
       
        DialogueAmin(false);
    }
    /// <summary>
    /// With a positive m_OpenId, only the next-obstacle flag is set. Otherwise the strength panel
    /// is stored in m_SettleAccountsObj, which also blocks drag attacks, and the boss cooldown is
    /// requested.
    /// </summary>
    void BossFightingEndFun()
    {
        GameObject.Destroy(m_FightingAminObj);
        m_FightingAminObj = null;
        if (m_OpenId > 0)
        {
            m_NesxtObstacle = true;
        }
        else
        {
            m_SettleAccountsObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Guanqia/Pro_CompStrength_ByGuanQia"));
            m_SettleAccountsObj.transform.parent = m_RootGameObj.transform;
            m_SettleAccountsObj.transform.localScale = new Vector3(1, 1, 1);
            m_SettleAccountsObj.transform.localPosition = new Vector3(0, 0, -600);
            ResetBossCD();
        }
    }
    void EffectPayResultFun()
    {
    }
    /// <summary>
    /// Re-enables monster spawning and asks the server for the cooldowns. The reply sets
    /// IsBossCD_CallBack.
    /// </summary>
    void ResetBossCD()
    {
        if (script_DBManager)
        {
            script_DBManager.m_StoryObstacleDB.F_IsNeedAddMonster(true);
        }

        CustomDelegate.AppDelegate nCB = new CustomDelegate.AppDelegate(BossCD_CallBack);
        script_DBManager.m_DaoGuanXT_DB.GetMsgFormServer_GetDaZhaoAndDaoGuan_CD(nCB);

    }
    void BossCD_CallBack()
    {
        IsBossCD_CallBack = true;
    }
    /// <summary>
    /// Destroys the dialogue, result, KO animation and start animation objects when they exist.
    /// OnDisable calls it.
    /// </summary>
    void DestroyOtherObj()
    {
        if (m_dialogueAminObj)
        {
            Destroy(m_dialogueAminObj);
        }
        if (m_SettleAccountsObj)
        {
            Destroy(m_SettleAccountsObj);
        }
        if (m_BossAnimObj)
        {
            Destroy(m_BossAnimObj);
        }
        if (m_ObstacleStartAnimObj)
        {
            Destroy(m_ObstacleStartAnimObj);
        }
    }
    /// <summary>
    /// Alert return handler. It clears the field, reloads level 0 and unpauses before passing the
    /// choice on to the top UI.
    /// </summary>
    void OnBackLastPanel(AlertMgr.EM_AlertRetVal notify)
    {
        RemoveAllMonster();
        script_DBManager.OnLevelWasLoaded(0);
        ResetPause();
        m_Top_UI_Mgr.OnBackLastPanel(notify);
    }

    void useBaihuEffect()
    {
        script_DaoGuan_TXMgr.UseBaihuEffect();
    }

    void useXuanwuEffect()
    {
        script_DaoGuan_TXMgr.UseXuanwuEffect();
    }

    public BeginnerGuideGroupProp GetProphelper()
    {
        return prophelper;
    }

    /// <summary>
    /// The pause check stops a second failure from stacking dialogs. The method freezes monster
    /// spawning and time, opens the resurrection dialog, and hides the guide's skill finger if a
    /// prop guide is present.
    /// </summary>
    private void KillBossFail()
    {
        if (script_DBManager.mIsPause)
        {
            return;
        }
        script_DBManager.m_StoryObstacleDB.F_PauseAddMonst(true);
        Time.timeScale = 0;
        script_DBManager.mIsPause = true;
        GameObject script_ResurrectionDialog_obj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GuanqiaOhter/Resurrectiondialog_prefab"));
        script_ResurrectionDialog_obj.transform.parent = nMyTransform;
        script_ResurrectionDialog_obj.transform.localScale = new Vector3(1, 1, 1);
        script_ResurrectionDialog_obj.transform.localPosition = new Vector3(0, 0, -600);
        Transform trs = transform.parent.FindChild("BeginnerGuideGroup(Prop)(Clone)");
        if (trs)
        {
            prophelper = trs.gameObject.GetComponent<BeginnerGuideGroupProp>();
            prophelper.skillFinger.SetActive(false);
        }       
    }

    /// <summary>
    /// The guide is sent OnDestroyInstance before the fail UI shows. The panel is built first and
    /// parented under this transform at z -600 last.
    /// </summary>
    private void ShowFailDialog()
    {
        m_SettleAccountsObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GuanqiaOhter/05ResultUI"));
        Transform trs = transform.parent.FindChild("BeginnerGuideGroup(Prop)(Clone)");
        if (trs)
        {
            trs.gameObject.SendMessage("OnDestroyInstance");
        }
        m_SettleAccountsObj.GetComponent<ResultUIMgr>().ShowFailUI(BattleUI.getInstance());

        string _title = m_Top_UI_Mgr.GetTitle();
        int _lv = script_DBManager.m_PlayerDB.F_getPlayerLv();
        int _exp = script_DBManager.m_PlayerDB.F_getPlayerExp();
        int _needExp = script_DBManager.m_ConfigDB.m_GameConfig.F_getLimitExp(_lv);
         Debug.Log("exp = " + _exp);
         Debug.Log("needExp = " + _needExp);
        m_SettleAccountsObj.GetComponent<ResultUIMgr>().SetInfo_Fail(_title, _lv, _exp,_needExp);
        m_SettleAccountsObj.transform.parent = nMyTransform;
        m_SettleAccountsObj.transform.localScale = new Vector3(1, 1, 1);
        m_SettleAccountsObj.transform.localPosition = new Vector3(0, 0, -600);
    }
    /// <summary>
    /// A level of type 1 with a player star score of 0 stops here, naming OpenSpecialLevel on this
    /// object as the alert's target. Every other case goes straight to PlayLevelSuccess.
    /// </summary>
    private void KillBossSuccess()
    {
        script_DBManager.m_StoryObstacleDB.F_IsNeedAddMonster(false);
        print("Kill Boss Success !!!!!!!");
        if (script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_LevelType == 1)
        {
            if (script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_playerStarScore == 0)
            {
                script_AlertMgr.F_ShowAlert(Resources.Load("AlertPrefab/OpenHideLevel_Dialog_prefab") as GameObject, string.Empty, this.gameObject, "OpenSpecialLevel", string.Empty);
                print("has hide Level !!!!!!!");
                isBossTime = false;
                return;
            }
        }
        PlayLevelSuccess();
    }
    public int GetCurrentStory()
    {
        int lev = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId();
        return lev;
    }
    public int GetCurrentChapter()
    {
        int chapter = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentChapter();
        return chapter;
    }
    /// <summary>
    /// Ends the level. It restores the normal music, advances the PlayerPrefs beginner steps for
    /// chapter 1, dismisses the guide, clears the field, then plays the KO animation with a star
    /// count. That animation's callback leads to FinishAnimFun and on to the settlement.
    /// </summary>
    private void PlayLevelSuccess()
    {
        m_SoundMgr.F_setBGMusic(GameSoundManager.EM_BGMusic.gameBG);
        print("Play Level Success !!!!!!!");
        Trashcan.trash();
        isBossTime = false;
        int lev = GetCurrentStory();
        Debug.LogWarning("lev = " + lev);
        int chapter = GetCurrentChapter();
        Debug.LogWarning("chapter = " + chapter);
        if (chapter == 1)
        {
            // In chapter 1, obstacle 1 moves "newer" to 3, and obstacle 2 moves it to 4 once
            // "strengthen" is set. Both steps need an existing nonzero "newer" and report step 5
            // to the server.
            if (lev == 1 && PlayerPrefs.HasKey("newer") && PlayerPrefs.GetInt("newer") != 0)
            {
                PlayerPrefs.SetInt("newer", 3);
                //向服务器发送该步骤完成
                ServerNewerStatusHandle.getInstance().F_SendRequestForNewerStorage(5);
            }
            if (lev == 2 && PlayerPrefs.HasKey("newer") && PlayerPrefs.GetInt("newer") != 0 && !PlayerPrefs.HasKey("strengthen"))
            {
                PlayerPrefs.SetInt("strengthen", 1);
                PlayerPrefs.SetInt("newer", 4);
                //向服务器发送该步骤完成
                ServerNewerStatusHandle.getInstance().F_SendRequestForNewerStorage(5);
            }
            // Clearing chapter 1's obstacle 5 removes the "hideActivity" key if it is present.
            if (lev == 5)
            {
                if (PlayerPrefs.HasKey("hideActivity"))
                {
                    PlayerPrefs.DeleteKey("hideActivity");
                    Debug.LogWarning("DeleteKey = hideActivity(" + chapter + "-" + lev + ")");
                }
            }
        }
        Transform trs = transform.parent.FindChild("BeginnerGuideGroup(Prop)(Clone)");
        if (trs)
        {
            trs.gameObject.SendMessage("OnDestroyInstance");
        }
        RemoveAllMonster();

        if (n_FinshAnimDelegate == null)
        {
            n_FinshAnimDelegate = new CustomDelegate.AppDelegate(FinishAnimFun);
        }
        // The KO animation is created once, under this transform at z -500.
        if (m_BossAnimObj == null)
        {
            m_BossAnimObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GuanqiaOhter/KO_Boss_Pre"));
            m_BossAnimObj.transform.parent = transform;
            m_BossAnimObj.transform.localScale = new Vector3(1, 1, 1);
            m_BossAnimObj.transform.localPosition = new Vector3(0, 0, -500);
        }

        StoryObstacleConfigDB.ChildObstacleConfigBasic childObstacleConfigBasic = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo();
        int battleScore = m_Top_UI_Mgr.GetStarScore();
        Debug.LogWarning("KOBossEffectMgr(battleScore)=" + battleScore);
        // Uses the same thresholds as SettleAccountsAnim, so the KO animation and the reported
        // result show the same star count.
        int starNum = 3;
        if (battleScore < childObstacleConfigBasic.m_Star2Score)
        {
            starNum = 1;
        }
        else if (battleScore < childObstacleConfigBasic.m_Star3Score)
        {
            starNum = 2;
        }
        Debug.LogWarning("KOBossEffectMgr(starNum)=" + starNum);

        m_BossAnimObj.GetComponent<KOBossEffectMgr>().PlayAnimate(starNum, n_FinshAnimDelegate);
        //播放庆祝音乐
        GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>().F_CeleEff(music_CeleEffect.Celebrate_GuanQia);
        script_DBManager.OnLevelWasLoaded(1);
    }

    /// <summary>
    /// Clears the field and turns on gold-monster spawning for the hidden level.
    /// </summary>
    void OpenSpecialLevel()
    {
        RemoveAllMonster();
        script_DBManager.m_StoryObstacleDB.F_IsNeedAddGoldMonster(true);
    }

    /// <summary>
    /// Resumes after revival: it unpauses, restarts monster spawning and refills the player's HP in
    /// the top UI.
    /// </summary>
    void ContinueFightFun()
    {
        ResetPause();
        script_DBManager.m_StoryObstacleDB.F_PauseAddMonst(false);
        m_Top_UI_Mgr.RenewHp();
    }

    /// <summary>
    /// Undoes KillBossFail's freeze by restoring timeScale to 1 and clearing the DB's pause flag.
    /// </summary>
    void ResetPause()
    {
        Time.timeScale = 1.0f;
        script_DBManager.mIsPause = false;
    }
}
