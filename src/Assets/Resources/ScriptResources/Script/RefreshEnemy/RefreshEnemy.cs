/*
 * Runs the XianFu battle field. Each frame Update polls DelegateMgr for pending requests, places a
 * monster, box or prop item at the spawn point whose index is the request's seat, registers its
 * script in m_MonstList under that seat, then resets the request. FingerGestures touch and drag
 * handlers apply hits to every listed item, or to the boss in boss mode, and turn each monster
 * death into exp and gold rewards. Boss mode starts either from the network reply to Start's
 * request or from DelegateMgr's XianFu flag, which runs a one-second timer for the light flash
 * before AddBossObj spawns the boss.
 */
using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using EM__PlaySlideEff_Type = GameSoundManager.EM_FightEff;

public class RefreshEnemy : MonoBehaviour
{
    #region ==== 其他逻辑脚本 ====

    /// <summary>
    /// Filled by FindDB from the object tagged DBManager; Start calls FindDB first, so every later
    /// use in Start can rely on it.
    /// </summary>
    private DBManager script_DBManager = null;      //DBMgr职责对象;
    /// <summary>
    /// Found on the object tagged EventManager; both touch handlers return early while it reports
    /// an open alert.
    /// </summary>
    private AlertMgr script_AlertMgr = null;
    /// <summary>
    /// Found on the object tagged NetManager; Update reads and resets its spawn, box, prop and mode
    /// flags every frame.
    /// </summary>
    DelegateMgr m_DelegateMgr = null;
    /// <summary>
    /// Also taken from the NetManager object; the finger-up handler and OnDestroy call its slide
    /// effect with false.
    /// </summary>
    GameSoundManager m_SoundMgr = null;
    #endregion

    #region ==== 操作对象 ====

    /// <summary>
    /// InitMonstPoint copies the local positions of all objects under this root, in hierarchy
    /// order, and that order defines the seat numbers.
    /// </summary>
    public GameObject PointListRoot = null;         //怪物生成点列表的根节点;
    /// <summary>
    /// Monsters, prop items and the boss are all parented here; ResetXianfu deactivates it before
    /// clearing the list.
    /// </summary>
    public GameObject MonstParentRoot = null;       //怪物生成的父节点;
    public GameObject RewardParentRoot = null;      //飞到金币，经验的父节点;
    /// <summary>
    /// Parent of the pooled exp and gold fly-out objects built in Start.
    /// </summary>
    public GameObject SoulsList = null;             //飞到金币，经验的Obj;

    /// <summary>
    /// Never instantiated here: AddOpenBoxTip hands card ids straight to the OpenPlayerBoxPre on
    /// this object.
    /// </summary>
    public GameObject Pre_OpenPlayerBox = null;         //BossOpenBox的Obj;
    public GameObject Pre_Monst = null;                 //生成的怪物预设对象;
    public GameObject Pre_Boss = null;                  //生成的boss预设对象;
    public GameObject Pre_BoxItem = null;               //可点击宝箱奖励 预设对象;
    public GameObject Pre_ItemAddMp = null;             //增加mp+1 预设对象;
    public GameObject Pre_ItemMinusMp = null;           //玩家mp-1 预设对象;
    public GameObject Pre_ItemAddHp = null;             //血瓶子 预设对象;
    public GameObject Pre_ItemMinusHp = null;           //骷髅头 预设对象;
    public GameObject Pre_ItemGoldTree = null;          //摇钱树 预设对象;

    public GameObject BallAnim_Exp = null;              //经验的暴涨效果对象;
    public GameObject BallAnim_Gold = null;             //金币的暴涨效果对象;

    public GameObject XianFu_GameBg = null;             //Bg的Obj;
    /// <summary>
    /// Boxes are not instantiated: AddBoxInList moves and reuses this manager's current box object.
    /// </summary>
    public GameObject AddBoxMgrObj = null;              //挑选怪物组 对象;
    public GameObject UnderBarNew_Obj = null;           //底部导航栏;
    public GameObject mEffectMgr = null;                //赠送保存tapGameObjeciTexture对象;
    #endregion

    #region ==== 无名队列 ====
    /// <summary>
    /// 对象列表;
    /// </summary>
    Dictionary<int, XianFuItemBasicPre> m_MonstList = new Dictionary<int, XianFuItemBasicPre>();

    /// <summary>
    /// One pooled pair per seat, an exp fly-out and a gold fly-out, started together when the
    /// monster on that seat dies.
    /// </summary>
    private struct SoulOBj
    {
        public GameObject m_childObj1;
        public GameObject m_childObj2;
    }
    /// <summary>
    /// 魔法值增加或减少的队列;
    /// </summary>
    Dictionary<int, SoulOBj> m_MonstSoulObjMap = new Dictionary<int, SoulOBj>();
    /// <summary>
    /// 怪物对象缓存队列;
    /// </summary>
    Dictionary<int, GameObject> m_MonstObjMap = new Dictionary<int, GameObject>();
    /// <summary>
    /// 怪物生成坐标队列;
    /// </summary>
    List<Vector3> m_MonstPoint = new List<Vector3>();

    Dictionary<int, MonstPre> n_MonsterScriptDic = new Dictionary<int, MonstPre>();

    #endregion
    #region ==== 逻辑流 ====

    /// <summary>
    /// The Add methods take their seat from these fields rather than from parameters, so Update
    /// sets the field just before each call; -1 marks no pending seat.
    /// </summary>
    int m_AddMonstSeat = -1;                                   //生成的怪物seat;
    int m_AddBoxSeat = -1;                                     //生成的宝箱seat;
    int m_AddAddMpSeat = -1;                                   //生成的mp+1奖励seat;
    int m_AddMinusMpSeat = -1;                                 //生成的mp-1奖励seat;
    int m_AddAddHpSeat = -1;                                   //生成的hp+1奖励seat;
    int m_AddMinusHpSeat = -1;                                 //生成的hp-1奖励seat;
    /// <summary>
    /// Last card id read from the DB and forwarded to the open-box component.
    /// </summary>
    int m_OpenBoxCardId = -1;                                  //开宝箱奖励的Id;
    #endregion

    #region ==== boss行为 ====

    public GameObject[] m_OtherActiveObj = null;               //关卡中本身就处于激活的游戏物体数组;
    public GameObject[] m_OtherObj = null;                     //关卡中本身处于失活需要激活的游戏物体数组;

    /// <summary>
    /// True only when Start built the 27-pair pool; when false, instantiateSoul sends gold and exp
    /// events instead of animating fly-outs.
    /// </summary>
    bool IsShowSoul = false;                                   //控制角色死亡的时候显示涨魔法值;
    /// <summary>
    /// Null until AddBossObj runs; tests use Unity's object truth check, so a destroyed boss reads
    /// as absent and allows a new spawn.
    /// </summary>
    GameObject BossObj = null;
    /// <summary>
    /// All four delegates are created once in Start; LifeCD_AppDelegate is handed to every spawned
    /// item so it can drop its seat from m_MonstList.
    /// </summary>
    CustomDelegate.AppDelegate bossAppear_AppDelegate = null;
    CustomDelegate.AppDelegate bossIfAppear_AppDelegate = null;
    CustomDelegate.AppDelegate UnderBarNew_AppDelegate = null;
    CustomDelegate.LifeCDDelegate LifeCD_AppDelegate = null;
    /// <summary>
    /// 异步生成boss事件完成的判定;
    /// </summary>
    bool bossAppearFinish = false;
    /// <summary>
    /// Set by the network callback F_bossIfAppearFinish and consumed once by Update, which spawns
    /// the boss only if the DB reports boss mode.
    /// </summary>
    bool bossIfAppearFinish = false;
    /// <summary>
    /// The boss appears when the tick count exceeds this: with a 1000 ms timer that is on the
    /// second tick, about two seconds after the flash starts.
    /// </summary>
    int m_Time_Constant = 1;
    #endregion

    /// <summary>
    /// Order matters: FindDB before any DB access, spawn points before any add, delegates before
    /// the network request that receives one, and the timer before Update can enable it.
    /// </summary>
    void Start()
    {
        FindDB();
        InitMonstPoint();           //初始化怪物的可生成的坐标列队;
        if (bossAppear_AppDelegate == null)
        {
            bossAppear_AppDelegate = new CustomDelegate.AppDelegate(F_bossAppearFinish);
        }
        if (bossIfAppear_AppDelegate == null)
        {
            bossIfAppear_AppDelegate = new CustomDelegate.AppDelegate(F_bossIfAppearFinish);
        }
        if (UnderBarNew_AppDelegate == null)
        {
            UnderBarNew_AppDelegate = new CustomDelegate.AppDelegate(F_UnderBarNewFinish);
        }
        if (LifeCD_AppDelegate == null)
        {
            LifeCD_AppDelegate = new CustomDelegate.LifeCDDelegate(F_RemoveMonstListBySeat);
        }

        script_DBManager.m_XianFuDB.F_Init();   //初始化一个新的堂;                              
        // The reply arrives through F_bossIfAppearFinish, which raises bossIfAppearFinish for
        // Update.
        script_DBManager.m_XianFuDB.SendNet_BossIfAppear(bossIfAppear_AppDelegate);  //请求判断南天门走的是否为boss模式;

        if (m_AppBossTimer == null)
        {
            // Created disabled; AutoReset keeps it ticking every second once Update enables it.
            // Its Elapsed handler runs on a thread-pool thread, not on Unity's main thread.
            m_AppBossTimer = new System.Timers.Timer(1000);    //实例化Timer类，设置间隔时间为1000毫秒（1秒）   
            m_AppBossTimer.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Mgr);   //到达时间的时候执行事件   
            m_AppBossTimer.AutoReset = true;               //设置是否执行System.Timers.Timer.Elapsed事件   
            m_AppBossTimer.Enabled = false;                //是否执行System.Timers.Timer.Elapsed事件   
        }

        script_DBManager.m_XianFuDB.F_setItemCount(0);

        // Only a single-core iPhone skips the pool: CPUCount 1 on iPhone gives false || false, so
        // IsShowSoul stays false; any other platform builds it.
        if (script_DBManager.CPUCount > 1 || Application.platform != RuntimePlatform.IPhonePlayer)  //新增CUP不是双核时，不进行显示等资源消耗的操作!
        {
            #region ==== 初始化魔法值飞出图标 ====
            // Keys 0 to 26 match the seat range RemoveAllMonster clears; instantiateSoul looks the
            // pair up by the dying monster's seat, so a seat outside this range has no pair.
            for (int i = 0; i < 27; i++)
            {
                SoulOBj _soul = new SoulOBj();
                //经验;
                GameObject SoulObj1 = Instantiate(BallAnim_Exp) as GameObject;
                SoulObj1.transform.parent = SoulsList.GetComponent<Transform>();
                SoulObj1.transform.localScale = new Vector3(1, 1, 1);
                SoulObj1.transform.localPosition = new Vector3(0, 0, 1);
                // Pooled objects start inactive and are switched on per kill by instantiateSoul.
                SoulObj1.SetActiveRecursively(false);
                _soul.m_childObj1 = SoulObj1;
                //金币;
                GameObject SoulObj2 = Instantiate(BallAnim_Gold) as GameObject;
                SoulObj2.transform.parent = SoulsList.GetComponent<Transform>();
                SoulObj2.transform.localScale = new Vector3(1, 1, 1);
                SoulObj2.transform.localPosition = new Vector3(0, 0, 1);
                SoulObj2.SetActiveRecursively(false);
                _soul.m_childObj2 = SoulObj2;

                this.m_MonstSoulObjMap.Add(i, _soul);
            }
            IsShowSoul = true;
            #endregion
        }
        else
        {
            IsShowSoul = false;
        }
    }

    //底部导航栏切换到仙府面板时调用;
    void ResetPanel()
    {
        ResetXianfu();
    }

    /// <summary>
    /// Rebuilds the field for a fresh visit: hides and clears all items, reactivates this object,
    /// its direct children and both scene arrays (the second one recursively), then reinitialises
    /// the tap texture and the background.
    /// </summary>
    public void ResetXianfu()
    {
        MonstParentRoot.SetActiveRecursively(false);
        RemoveAllMonster();

        this.gameObject.active = true;
        foreach (Transform _child in transform)
        {
            _child.gameObject.active = true;
        }
        foreach (GameObject _child in m_OtherActiveObj)
        {
            _child.active = true;
        }
        foreach (GameObject _child in m_OtherObj)
        {
            _child.SetActiveRecursively(true);
        }

        mEffectMgr.GetComponent<TrailRenderer_AllEffect>().F_initTapGameObjectTexture2D();
        this.XianFu_GameBg.GetComponent<XianFu_GameBg>().UpdateEX();
    }

    /// <summary>
    /// 逻辑流循环，每帧运行;
    /// </summary>
    void Update()
    {
        //是否需要增加怪物;
        if (m_DelegateMgr.F_Get_IsAddMonster_Seat() > 0)
        {
            // The seat is read from the Ex record's seatIndex rather than from the value tested
            // above; resetting the DelegateMgr flag afterwards keeps the same request from being
            // handled again next frame.
            m_AddMonstSeat = m_DelegateMgr.F_Get_IsAddMonster_SeatEx().seatIndex;
            AddMonsterInList();
            m_DelegateMgr.F_ReSet_IsAddMonster_Seat();

            m_AddMonstSeat = -1;
        }

        //南天门关卡;
        if (m_DelegateMgr.F_Get_IsXianFuMode())
        {
            // Runs on every frame the XianFu flag reads true: it clears the field, stops monster
            // spawning, switches on the light flash and the timer, and arms bossAppearFinish so
            // the boss check below waits only on the tick count.
            RemoveAllMonster();                                             //移除所有怪物;
            script_DBManager.m_XianFuDB.F_IsNeedAddMonster(false);          //不再需要生成怪物;
            this.XianFu_GameBg.GetComponent<BossAppears>().F_BossAppearsAnimSwich(true);  //boss灯光的闪烁;
            m_AppBossTimer.Enabled = true;                                  //开始计数boss灯光的闪烁时间;
            bossAppearFinish = true;                                        //结束闪烁;
        }

        if (bossIfAppearFinish)
        {
            // Cleared first so the reply is handled once; in boss mode the boss spawns at once,
            // without the flash delay.
            bossIfAppearFinish = false;
            if (script_DBManager.m_XianFuDB.F_getIsBossMode())
            {
                AddBossObj();
            }
        }

        //当灯光闪烁结束后，boss出现;
        if (this.bossAppearFinish && m_TimeBossApp > m_Time_Constant)
        {
            // Reached when m_TimeBossApp is 2 or more, about two seconds after the timer started;
            // AddBossObj then zeroes the count and stops the timer.
            this.bossAppearFinish = false;
            AddBossObj();
        }

        //是否需要增加宝箱;
        if (m_DelegateMgr.F_Get_IsAddBox_Seat() != -1)
        {
            // -1 means no box is pending; any other value is the seat to fill.
            m_AddBoxSeat = m_DelegateMgr.F_Get_IsAddBox_Seat();
            AddBoxInList();
            m_DelegateMgr.F_ReSet_IsAddBox_Seat();

            m_AddBoxSeat = -1;
        }

        //开启Boss掉落宝箱的操作;
        if (m_DelegateMgr.F_Get_IsOpenPlayerBox())
        {
            // Pushes the DB's open-box card id to the open-box component on every frame this flag
            // reads true.
            AddOpenBoxTip();
        }

        //半路开启南天门boss;
        if (m_DelegateMgr.F_Get_IsMonsterMode())
        {
            // Leaves boss mode and lets the DB spawn monsters again.
            script_DBManager.m_XianFuDB.F_setIsBossMode(false);
            script_DBManager.m_XianFuDB.F_IsNeedAddMonster(true);
            Debug.Log("_______AAAABBBBCCCC");
        }

        if (m_DelegateMgr.F_Get_IsAddXianFuProps_seat() != -1)
        {
            // The prop type picks both the adder and the seat field it reads; the request is reset
            // after one prop, whatever its type.
            EM_XianFuProps _type = m_DelegateMgr.F_Get_IsAddXianFuProps();
            if (_type == EM_XianFuProps.addMp)
            {
                m_AddAddMpSeat = m_DelegateMgr.F_Get_IsAddXianFuProps_seat();
                Add_ItemAddMp();
            }
            else if (_type == EM_XianFuProps.minusMp)
            {
                m_AddMinusMpSeat = m_DelegateMgr.F_Get_IsAddXianFuProps_seat();
                Add_ItemMinusMp();
            }
            else if (_type == EM_XianFuProps.addHp)
            {
                m_AddAddHpSeat = m_DelegateMgr.F_Get_IsAddXianFuProps_seat();
                Add_ItemAddHp();
            }
            else if (_type == EM_XianFuProps.minusHp)
            {
                m_AddMinusHpSeat = m_DelegateMgr.F_Get_IsAddXianFuProps_seat();
                Add_ItemMinusHp();
            }
            else if (_type == EM_XianFuProps.goldTree)
            {
                // The gold tree stores its seat in m_AddMinusHpSeat, the field Add_ItemGoldTree
                // reads.
                m_AddMinusHpSeat = m_DelegateMgr.F_Get_IsAddXianFuProps_seat();
                Add_ItemGoldTree();
            }
            m_DelegateMgr.F_ReSet_IsAddXianFuProps_seat();
        }
    }
    #region ==== 销毁 ====
    /// <summary>
    /// Destroys the pooled fly-outs, resets the DB's XianFu state, disables the boss timer and
    /// makes the slide effect call with false.
    /// </summary>
    void OnDestroy()
    {
        //底部魔法值对象的销毁;
        System.Collections.ICollection key = m_MonstSoulObjMap.Keys;
        // Each pair holds two separate objects; both are destroyed before the map is cleared.
        foreach (int k in key)
        {
            SoulOBj _soul = m_MonstSoulObjMap[k];
            Destroy(_soul.m_childObj1);
            _soul = m_MonstSoulObjMap[k];
            Destroy(_soul.m_childObj2);
        }
        m_MonstSoulObjMap.Clear();

        script_DBManager.m_XianFuDB.F_ReSet();      //刷新一个新的堂;

        if (m_AppBossTimer != null)
        {
            m_AppBossTimer.Enabled = false;
        }
        if (this.m_SoundMgr != null)
        {
            m_SoundMgr.F_PlaySlideEff((EM__PlaySlideEff_Type)(script_DBManager.m_PlayerDB.F_getEffectType()), false);
        }
    }
    #endregion

    /// <summary>
    /// Public entry that empties the field and tells the DB to stop spawning monsters, without
    /// touching boss state.
    /// </summary>
    public void F_ReSetFun()
    {
        RemoveAllMonster();
        script_DBManager.m_XianFuDB.F_IsNeedAddMonster(false);          //不再需要生成怪物;
    }

    #region ==== 手势操作 ====

    /// <summary>
    /// FingerGestures events are static, so handlers are added in OnEnable and removed in
    /// OnDisable; removing with a new delegate instance works because delegates compare by target
    /// and method.
    /// </summary>
    void RegFinger()
    {
        FingerGestures.OnFingerDragBegin += new FingerGestures.FingerDragBeginEventHandler(FingerGestures_OnFingerDragBegin);
        FingerGestures.OnFingerDragMove += new FingerGestures.FingerDragMoveEventHandler(FingerGestures_OnFingerDragMove);
        FingerGestures.OnFingerDown += new FingerGestures.FingerDownEventHandler(FingerGestures_OnFingerDown);
        FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler(FingerGestures_OnFingerUp);
    }
    void UnRegFinger()
    {
        FingerGestures.OnFingerDragBegin -= new FingerGestures.FingerDragBeginEventHandler(FingerGestures_OnFingerDragBegin);
        FingerGestures.OnFingerDragMove -= new FingerGestures.FingerDragMoveEventHandler(FingerGestures_OnFingerDragMove);
        FingerGestures.OnFingerDown -= new FingerGestures.FingerDownEventHandler(FingerGestures_OnFingerDown);
        FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler(FingerGestures_OnFingerUp);
    }

    void OnEnable()
    {
        RegFinger();

        F_ResetMonsterAnima();
    }
    void OnDisable()
    {
        UnRegFinger();
    }

    /// <summary>
    /// Only the first finger counts, and nothing happens while an alert is open. In monster mode
    /// every listed item gets the hit test; in boss mode only the boss does, if one exists.
    /// </summary>
    void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        //若有弹出框，禁止触屏;
        if (script_AlertMgr.F_IsHasAlert())
            return;

        if (fingerIndex != 0)
            return;

        if (!script_DBManager.m_XianFuDB.F_getIsBossMode())    //普通怪物攻击;
        {
            int n_Index = -1;
            try
            {
                Dictionary<int, XianFuItemBasicPre>.KeyCollection key = m_MonstList.Keys;
                foreach (int k in key)
                {
                    // Each item decides from the touch position whether it was hit; m_life is read
                    // right after to detect a kill.
                    m_MonstList[k].F_CheckIsHitByDown(fingerPos);            //怪物受击判定;
                    if (m_MonstList[k].m_life <= 0)
                    {
                        n_Index = k;
                        if (!script_DBManager.m_XianFuDB.F_getIsBossMode() && m_MonstList[k].Is_Monster)    //普通怪物死亡掉血液;
                        {
                            // The reward amount is m_HpMax times the DB's hit count. For example,
                            // m_HpMax 3 and a count of 2 give 6, which is passed to both the exp
                            // and the gold rewards.
                            int bloodLevel = script_DBManager.m_XianFuDB.F_HitMonsterNeedMpCount();
                            instantiateSoul(m_MonstList[k].gameObject, m_MonstList[k].m_HpMax * bloodLevel, k);
                        }
                    }
                }
                // n_Index holds the last seat found dead and is removed after the loop, because
                // removing inside the foreach would invalidate the key enumeration; with no kill
                // it stays -1, which is never a key.
                if (m_MonstList.ContainsKey(n_Index))    //怪物死亡移除队列;
                {
                    m_MonstList.Remove(n_Index);
                }
            }
            catch (System.Exception)
            {
                // Any exception during the pass is logged and the removal step is skipped.
                Debug.LogError("操作已释放对象---log on line 337!");
            }

        }
        else if (BossObj)  //boss怪物攻击;
        {
            BossObj.GetComponent<BossPre>().F_CheckIsHitByDown(fingerPos);   //boss受击判定;

        }
    }

    void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        // OnEnable registers this handler before Start runs, so FindDB is called here to make sure
        // m_SoundMgr is set.
        FindDB();
        m_SoundMgr.F_PlaySlideEff((EM__PlaySlideEff_Type)(script_DBManager.m_PlayerDB.F_getEffectType()), false);
    }

    void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
    {

    }

    /// <summary>
    /// Same kill handling as the touch handler, but with the move hit test; exceptions here are
    /// swallowed without a log.
    /// </summary>
    void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        //若有弹出框，禁止触屏;
        if (script_AlertMgr.F_IsHasAlert())
            return;

        if (fingerIndex != 0)
            return;

        if (!script_DBManager.m_XianFuDB.F_getIsBossMode())  //普通怪物攻击;
        {
            int n_Index = -1;

            try
            {
                Dictionary<int, XianFuItemBasicPre>.KeyCollection key = m_MonstList.Keys;
                foreach (int k in key)
                {
                    m_MonstList[k].F_CheckIsHitByMove(fingerPos);            //怪物受击判定;
                    if (m_MonstList[k].m_life <= 0)
                    {
                        n_Index = k;

                        if (!script_DBManager.m_XianFuDB.F_getIsBossMode() && m_MonstList[k].Is_Monster)    //普通怪物死亡掉血液;
                        {
                            int bloodLevel = script_DBManager.m_XianFuDB.F_HitMonsterNeedMpCount();
                            instantiateSoul(m_MonstList[k].gameObject, m_MonstList[k].m_HpMax * bloodLevel, k);
                        }
                    }
                }

                if (m_MonstList.ContainsKey(n_Index))    //怪物死亡移除队列;
                {
                    m_MonstList.Remove(n_Index);
                }
            }
            catch (System.Exception)
            {
            }

        }
        else if (BossObj)   //boss怪物攻击;
        {
            BossObj.GetComponent<BossPre>().F_CheckIsHitByMove(fingerPos);   //boss受击判定;

        }
    }
    #endregion

    #region ==== 生成怪物的形式 ====

    /// <summary>
    /// n is the seat of the dying item and selects its pooled pair; n_HpMax is the reward amount
    /// already multiplied by the caller.
    /// </summary>
    void instantiateSoul(GameObject MonstPos, int n_HpMax, int n)
    {
        if (IsShowSoul)  //cup为双核以上执行这部分代码;
        {
            //经验;
            GameObject SoulChild1 = (GameObject)(m_MonstSoulObjMap[n].m_childObj1);
            SoulChild1.transform.localPosition = new Vector3(0, 0, 1);
            SoulChild1.SetActiveRecursively(true);
            // The start point is the monster's local x and y in MonstParentRoot space; the
            // fly-outs themselves are children of SoulsList.
            Vector2 _tf = new Vector2(MonstPos.transform.localPosition.x, MonstPos.transform.localPosition.y);
            SoulChild1.GetComponent<soulsMove>().F_init(_tf, n_HpMax);
            //金币;
            GameObject SoulChild2 = (GameObject)(m_MonstSoulObjMap[n].m_childObj2);
            SoulChild2.transform.localPosition = new Vector3(0, 0, 1);
            SoulChild2.SetActiveRecursively(true);
            SoulChild2.GetComponent<soulsMove>().F_init(_tf, n_HpMax);
        }
        else //其他只执行这部分代码;
        {
            // Without the pool, the same amount goes straight to the gold and exp totals as
            // events.
            m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.Add_GoldNum, n_HpMax, null);
            m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.Add_ExpNum, n_HpMax, null);
        }
    }
    /// <summary>
    /// boss出现的计时器;
    /// </summary>
    System.Timers.Timer m_AppBossTimer = null;
    /// <summary>
    /// 计数器：boss灯光的闪烁时间;
    /// </summary>
    int m_TimeBossApp = 0;
    /// <summary>
    /// Called by the System.Timers.Timer once per second while it is enabled; Update compares the
    /// count with m_Time_Constant.
    /// </summary>
    void Timer_Mgr(object source, ElapsedEventArgs e)
    {
        m_TimeBossApp++;
    }
    /// <summary>
    /// 生成boss物体;
    /// </summary>
    void AddBossObj()
    {
        // Does nothing while a boss exists, so the two Update paths cannot spawn two bosses.
        if (!BossObj)
        {
            // Zeroing the count and stopping the timer lets a later XianFu flag start counting
            // from zero.
            m_TimeBossApp = 0;
            m_AppBossTimer.Enabled = false;
            this.XianFu_GameBg.GetComponent<BossAppears>().F_BossAppearsAnimSwich(false);  //boss灯光的闪烁;
            BossObj = (GameObject)Instantiate(Pre_Boss);
            BossObj.transform.parent = MonstParentRoot.transform;
            BossObj.transform.localPosition = new Vector3(-56, 28, 0);
            BossObj.transform.localScale = new Vector3(1, 1, 1);
            BossObj.GetComponent<BossPre>().F_InitBoss();
        }
    }
    /// <summary>
    /// 生成怪物入列;
    /// </summary>
    void AddMonsterInList()
    {
        // A negative base id from the DB means no monster for this seat and ends the call.
        FindDB();
        int n_monsterBaseId = script_DBManager.m_XianFuDB.F_GetNewMonstBaseIdBySeat(m_AddMonstSeat);
        if (n_monsterBaseId < 0)
        {
            return;
        }
        // The seat must index a spawn point and be free in m_MonstList; m_MonstObjMap keeps one
        // GameObject per seat for reuse, so only the first monster on a seat is instantiated.
        if (m_MonstPoint.Count > m_AddMonstSeat && m_AddMonstSeat >= 0 && !m_MonstList.ContainsKey(m_AddMonstSeat))
        {
            GameObject NewMonstobj = null;
            if (!m_MonstObjMap.ContainsKey(m_AddMonstSeat))
            {
                NewMonstobj = (GameObject)Instantiate(Pre_Monst);
                m_MonstObjMap.Add(m_AddMonstSeat, NewMonstobj);
                NewMonstobj.transform.parent = MonstParentRoot.transform;
                Vector3 _curpos = m_MonstPoint[m_AddMonstSeat]; //获取怪物的初始坐标;
                NewMonstobj.transform.localPosition = new Vector3(_curpos.x, _curpos.y, _curpos.z);
                NewMonstobj.transform.localScale = new Vector3(1, 1, 1);
                NewMonstobj.name = "monster" + m_AddMonstSeat;
            }
            else
            {
                NewMonstobj = m_MonstObjMap[m_AddMonstSeat];
                // A reused object gets F_InitLife before it is reactivated and reinitialised
                // below.
                NewMonstobj.GetComponent<MonstPre>().F_InitLife();
            }
            NewMonstobj.SetActiveRecursively(true);
            MonstPre MonstScp = NewMonstobj.GetComponent<MonstPre>();
            MonstScp.F_LifeCD(LifeCD_AppDelegate);
            if (MonstScp != null)
            {
                // Spawn coordinates are truncated to int; for example, x 12.7 becomes 12.
                MonstScp.F_InitMonst(n_monsterBaseId, (int)m_MonstPoint[m_AddMonstSeat].x, (int)m_MonstPoint[m_AddMonstSeat].y, m_AddMonstSeat, null, null);
                // Dictionary.Add would throw on a duplicate seat; the ContainsKey guard above
                // prevents that.
                m_MonstList.Add(m_AddMonstSeat, MonstScp);
                MonstScp.F_ResetAnimation();
            }
            else
            {
                Debug.LogError("_________MonstScp is null _______");
            }
        }
    }
    /// <summary>
    /// 生成宝箱入列;
    /// </summary>
    void AddBoxInList()
    {
        // Reuses AddBoxMgr's current box: moves the manager to the seat's point, gives the box the
        // bottom-bar and LifeCD delegates, then inits it with the seat.
        FindDB();
        if (m_MonstPoint.Count > m_AddBoxSeat && m_AddBoxSeat >= 0 && !m_MonstList.ContainsKey(m_AddBoxSeat))
        {
            Vector3 _curpos = m_MonstPoint[m_AddBoxSeat];
            BoxItemPre _curAddBoxObj = AddBoxMgrObj.GetComponent<AddBoxMgr>().F_getCurrentBoxObj().GetComponent<BoxItemPre>();
            AddBoxMgrObj.GetComponent<AddBoxMgr>().F_setPosition(_curpos);
            _curAddBoxObj.F_SetDelegate(UnderBarNew_AppDelegate);
            _curAddBoxObj.F_LifeCD(LifeCD_AppDelegate);
            _curAddBoxObj.F_init(m_AddBoxSeat);
            m_MonstList.Add(m_AddBoxSeat, _curAddBoxObj);
        }
    }

    /// <summary>
    /// 生成boss开宝箱组件;
    /// </summary>
    void AddOpenBoxTip()
    {
        // Reads the card id from the DB and appends it to the open-box component's list.
        FindDB();
        m_OpenBoxCardId = script_DBManager.m_XianFuDB.F_getOpenPlayerBox_CardId();
        Pre_OpenPlayerBox.GetComponent<OpenPlayerBoxPre>().F_Add_list_CardId(m_OpenBoxCardId);
    }
    /// <summary>
    /// 生成魔法值+1物体;
    /// </summary>
    void Add_ItemAddMp()
    {
        // Unlike monsters, prop items are instantiated anew for each request and are not cached
        // per seat. The error log fires for an occupied seat as well as for an out-of-range one.
        FindDB();
        if (m_MonstPoint.Count > m_AddAddMpSeat && m_AddAddMpSeat >= 0 && !m_MonstList.ContainsKey(m_AddAddMpSeat))
        {
            GameObject _itemMgr = (GameObject)Instantiate(Pre_ItemAddMp);
            _itemMgr.transform.parent = MonstParentRoot.transform;
            Vector3 _curpos = m_MonstPoint[m_AddAddMpSeat]; //获取怪物的初始坐标;
            _itemMgr.transform.localPosition = new Vector3(_curpos.x, _curpos.y, _curpos.z);
            _itemMgr.transform.localScale = new Vector3(1, 1, 1);
            AddMpItemPre _item = _itemMgr.GetComponent<AddMpItemPre>();
            _item.F_LifeCD(LifeCD_AppDelegate);
            if (_item != null)
            {
                _item.F_init(m_AddAddMpSeat);
                m_MonstList.Add(m_AddAddMpSeat, _item);
            }
        }
        else
        {
            Debug.LogError("生成的位置超过了当前保存的位置点上限，位置为：" + m_AddAddMpSeat);
        }
    }
    /// <summary>
    /// 生成魔法值-1物体;
    /// </summary>
    void Add_ItemMinusMp()
    {
        // Same steps as Add_ItemAddMp, with the mp-1 prefab and its own seat field.
        FindDB();
        if (m_MonstPoint.Count > m_AddMinusMpSeat && m_AddMinusMpSeat >= 0 && !m_MonstList.ContainsKey(m_AddMinusMpSeat))
        {
            GameObject _itemMgr = (GameObject)Instantiate(Pre_ItemMinusMp);
            _itemMgr.transform.parent = MonstParentRoot.transform;
            Vector3 _curpos = m_MonstPoint[m_AddMinusMpSeat]; //获取怪物的初始坐标;
            _itemMgr.transform.localPosition = new Vector3(_curpos.x, _curpos.y, _curpos.z);
            _itemMgr.transform.localScale = new Vector3(1, 1, 1);
            MinusMpItemPre _item = _itemMgr.GetComponent<MinusMpItemPre>();
            _item.F_LifeCD(LifeCD_AppDelegate);
            if (_item != null)
            {
                _item.F_init(m_AddMinusMpSeat);
                m_MonstList.Add(m_AddMinusMpSeat, _item);
            }
        }
        else
        {
            Debug.LogError("生成的位置超过了当前保存的位置点上限，位置为：" + m_AddMinusMpSeat);
        }
    }
    /// <summary>
    /// 生成HP+1物体;
    /// </summary>
    void Add_ItemAddHp()
    {
        // Same steps as the mp adders with the hp+1 prefab, but a rejected seat is dropped without
        // a log.
        FindDB();
        if (m_MonstPoint.Count > m_AddAddHpSeat && m_AddAddHpSeat >= 0 && !m_MonstList.ContainsKey(m_AddAddHpSeat))
        {
            GameObject _itemMgr = (GameObject)Instantiate(Pre_ItemAddHp);
            _itemMgr.transform.parent = MonstParentRoot.transform;
            Vector3 _curpos = m_MonstPoint[m_AddAddHpSeat]; //获取怪物的初始坐标;
            _itemMgr.transform.localPosition = new Vector3(_curpos.x, _curpos.y, _curpos.z);
            _itemMgr.transform.localScale = new Vector3(1, 1, 1);
            AddHpItemPre _item = _itemMgr.GetComponent<AddHpItemPre>();
            _item.F_LifeCD(LifeCD_AppDelegate);
            if (_item != null)
            {
                _item.F_init(m_AddAddHpSeat);
                m_MonstList.Add(m_AddAddHpSeat, _item);
            }
        }
    }
    /// <summary>
    /// 生成HP-1物体;
    /// </summary>
    void Add_ItemMinusHp()
    {
        FindDB();
        if (m_MonstPoint.Count > m_AddMinusHpSeat && m_AddMinusHpSeat >= 0 && !m_MonstList.ContainsKey(m_AddMinusHpSeat))
        {
            GameObject _itemMgr = (GameObject)Instantiate(Pre_ItemMinusHp);
            _itemMgr.transform.parent = MonstParentRoot.transform;
            Vector3 _curpos = m_MonstPoint[m_AddMinusHpSeat]; //获取怪物的初始坐标;
            _itemMgr.transform.localPosition = new Vector3(_curpos.x, _curpos.y, _curpos.z);
            _itemMgr.transform.localScale = new Vector3(1, 1, 1);
            MinusHpItemPre _item = _itemMgr.GetComponent<MinusHpItemPre>();
            _item.F_LifeCD(LifeCD_AppDelegate);
            if (_item != null)
            {
                _item.F_init(m_AddMinusHpSeat);
                m_MonstList.Add(m_AddMinusHpSeat, _item);
            }
        }
        else
        {
            Debug.LogError("生成的位置超过了当前保存的位置点上限，位置为：" + m_AddMinusHpSeat);
        }
    }
    /// <summary>
    /// 生成摇钱树物体;
    /// </summary>
    void Add_ItemGoldTree()
    {
        // Reads m_AddMinusHpSeat, which Update fills for gold tree requests.
        FindDB();
        if (m_MonstPoint.Count > m_AddMinusHpSeat && m_AddMinusHpSeat >= 0 && !m_MonstList.ContainsKey(m_AddMinusHpSeat))
        {
            GameObject _itemMgr = (GameObject)Instantiate(Pre_ItemGoldTree);
            _itemMgr.transform.parent = MonstParentRoot.transform;
            Vector3 _curpos = m_MonstPoint[m_AddMinusHpSeat]; //获取怪物的初始坐标;
            _itemMgr.transform.localPosition = new Vector3(_curpos.x, _curpos.y, _curpos.z);
            _itemMgr.transform.localScale = new Vector3(1, 1, 1);
            GoldTreeItemPre _item = _itemMgr.GetComponent<GoldTreeItemPre>();
            _item.F_LifeCD(LifeCD_AppDelegate);
            if (_item != null)
            {
                _item.F_init(m_AddMinusHpSeat);
                m_MonstList.Add(m_AddMinusHpSeat, _item);
            }
        }
        else
        {
            Debug.LogError("生成的位置超过了当前保存的位置点上限，位置为：" + m_AddMinusHpSeat);
        }
    }
    /// <summary>
    /// 清除当前的所有怪物;
    /// </summary>
    void RemoveAllMonster()
    {
        // Tells each listed item it died with no drop, frees DB seats 0 to 26, then empties the
        // list; monster GameObjects stay in m_MonstObjMap for reuse.
        FindDB();
        Dictionary<int, XianFuItemBasicPre>.KeyCollection key = m_MonstList.Keys;
        foreach (int k in key)
        {
            m_MonstList[k].F_MonstIsDead(XianFuItemBasicPre.DropType.None);
        }
        for (int i = 0; i < 27; ++i)
        {
            script_DBManager.m_XianFuDB.F_RemoveMonstInSeat(i);
        }
        m_MonstList.Clear();
    }
    #endregion

    #region ==== 怪物生成的坐标集合 ====

    /// <summary>
    /// GetComponentsInChildren returns the root's own Transform first and walks all descendants, so
    /// the loop starts at 1. For example, a root with five child points yields seats 0 to 4.
    /// </summary>
    void InitMonstPoint()
    {
        Transform[] _list = PointListRoot.GetComponentsInChildren<Transform>();
        for (int i = 1; i < _list.Length; i++)
        {
            Vector3 _pos = new Vector3(_list[i].localPosition.x, _list[i].localPosition.y, _list[i].localPosition.z);
            m_MonstPoint.Add(_pos);
        }
    }
    #endregion

    //boss渐变出现的界面转换;
    void F_bossAppearFinish()
    {
        // Sets the same flag the XianFu branch of Update sets, so the boss then waits on the timer
        // count.
        bossAppearFinish = true;
    }
    //判断是否为boss模式;
    void F_bossIfAppearFinish()
    {
        // Network callback for Start's boss-mode request: it raises the flag for Update and lets
        // the DB spawn monsters only when not in boss mode.
        bossIfAppearFinish = true;

        bool isBoss = script_DBManager.m_XianFuDB.F_getIsBossMode();
        script_DBManager.m_XianFuDB.F_IsNeedAddMonster(!isBoss);
    }
    //底部对宝箱的操作;
    void F_UnderBarNewFinish()
    {
        // Given to each box through F_SetDelegate; plays the bottom bar's box animation.
        UnderBarNew_Obj.GetComponent<UnderBarNew>().F_PlayBoxAnim();
    }

    /// <summary>
    /// The LifeCD callback; Dictionary.Remove on a seat that is no longer listed just returns
    /// false.
    /// </summary>
    void F_RemoveMonstListBySeat(int n_Seat)
    {
        this.m_MonstList.Remove(n_Seat);
    }

    /// <summary>
    /// Each reference is looked up only while null, so repeated calls do no search after the first;
    /// DelegateMgr and GameSoundManager sit on the same NetManager object.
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

        if (m_DelegateMgr == null)
        {
            m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
        }
        if (m_SoundMgr == null)
        {
            m_SoundMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
        }
    }

    void F_ResetMonsterAnima()
    {

    }
}
