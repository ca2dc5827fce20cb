/*
 * Runs the client-side state for one battle mode: where monsters and items may appear on screen,
 * the build-up of attack MP that is sent to the server, and the boss cycle of appearing, being
 * hit, leaving and opening a reward box. F_InitData or F_Init must run first: it fills the
 * free-seat list, creates the BossInfo and BoxInfo holders, and starts a repeating one-second
 * timer whose handler sends any pending valid MP. Seat methods take a free index from
 * m_IdleMonstSeat into m_UseMonstSeat and raise a game event so the view can spawn the object; the
 * remove methods put the index back. Each server call goes out through m_NetMgr with a callback
 * that parses the XML reply, writes the parsed values into the shared BossInfo/BoxInfo/TmpMp
 * objects or the global values in m_DBMgr, and then runs the caller's optional AppDelegate.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Timers;
using System.Collections.Generic;

/// <summary>
/// Most state is per instance and mutated both from game calls and from the timer handler; the
/// getters only read the BossInfo and BoxInfo objects that the network replies fill.
/// </summary>
public class XianFuDB : DataBase
{
    #region 数据结构

    //当前盒子信息
    public class BoxInfo
    {
        public int n_OpenPlayerBox_CardId;//当前打开的盒子的卡片ID
        public int n_OpenBossBox_CardID;//当前打开的盒子的卡片ID

        public int m_KillBossRewardPay;//击杀boss后评分的奖励
        public float m_RewardDiscount;//击杀boss后结算奖励的倍率
        /// <summary>
        /// Set in RecvNet_ForHitTheBoss as m_KillBossRewardPay times m_RewardDiscount, with the
        /// fraction dropped. For example, 99 × 0.5 = 49.5 gives 49. F_GetKillBossRealCash returns
        /// it as the cash charged when a boss box is opened with choice 1.
        /// </summary>
        public int m_KillBossRealPay; //击杀boss后实际结算的奖励
    }

    //当前boss信息
    public class BossInfo
    {
        /// <summary>
        /// RecvNet_BossAppear sets this equal to m_nHpMax. RecvNet_BossIfAppear sets it to -1, and
        /// m_nHpMax to 0, when the server reports that no boss is present.
        /// </summary>
        public int m_nHpNow; //boss当前血量
        public int m_nHpMax; //boss最大血量

        public int m_nBId; //boss基础ID
        public int m_nCardId; //boss的卡片ID

        public int m_nDefMin; //boss最小防御力
        public int m_nDefMax; //boss最大防御力

        public int m_nDialogue_come; //boss出现时的台词
        public int m_nDialogue_death; //boss死亡时的台词
        public int m_nDialogue_leave; //boss离开时的台词
        public int m_nEndtimeCD; //boss停留的时间

        /// <summary>
        /// Set to true by a type-1 hit result and to false by a type-2 (counter-attack) result in
        /// RecvNet_ForHitTheBoss.
        /// </summary>
        public bool m_bossFightIfSuc; //这次打boss的结果
    }

    /// <summary>
    /// Holds two MP pools. F_AddMediumMp adds attack MP to the medium pool,
    /// F_ChangeMediumMpToAbleMp moves it to the valid pool one enemy-max-HP at a time, and the send
    /// methods report the pools and then zero them.
    /// </summary>
    public class TmpMp
    {
        /// <summary>
        /// Holds MP that has been gathered but not yet counted as valid. Only SendNet_CommitData
        /// reports it, as "invalid".
        /// </summary>
        public int n_medium_Mp; //有效攻击暂存
        public int n_AbleMp; //此次有效攻击
    }
    #endregion

    #region 数据成员

    ///////////////线程句柄
    protected ThreadSafeHandle n_ThreadSafeHandle;

    ///////////////数据成员
    private int m_MonstTopNum = 6;//玩家屏幕中同时能出现怪物最大值（初始6个）
    /// <summary>
    /// Created in F_Init with a 1000 ms interval and AutoReset. Its Elapsed handler is F_UpDate.
    /// Because no SynchronizingObject is set, System.Timers raises Elapsed on a thread-pool thread,
    /// not on the Unity main thread.
    /// </summary>
    private System.Timers.Timer m_UpdateDateTimer; //同步箱子相关数据，计时器

    //玩家当前的战斗情况
    private bool m_IsBossMode; //是否处于boss战模式
    private int m_killMonstGold; //玩家此项杀怪获取的金币
    private int m_killMonstExp; //玩家此项杀怪获取的经验

    //当前出怪情况
    private int m_ItemNum; //当前屏幕出现的道具数量
    private int m_BoxNum;
    private int m_AddMonstTime = 1000;//计时器循环时间，1000
    private System.Timers.Timer m_AddMonstTimer; //添加怪物计时器
    /// <summary>
    /// The cap that every F_AddBoxItemInSeat / F_AddItemInSeat_* method checks against m_ItemNum
    /// before it places another item.
    /// </summary>
    private int m_ItemTopNum = 2;//玩家屏幕中同时能出现道具最大值,2
    private BoxInfo m_BoxInfo; //当前盒子信息
    private BossInfo m_bossInfo; //当前boss信息

    //玩家等级决定刷新怪物的配置
    private int m_1StarLvUp = 10;//玩家等级决定刷新怪物的配置_1星_等级上限   10
    /// <summary>
    /// The four level bands are contiguous: 1–10, 11–30, 31–60 and 61–500. GetNewMonstBaseId picks
    /// the star settings from the band the player level falls in, and a level outside 1–500 matches
    /// no band.
    /// </summary>
    private int m_1StarLvDown = 1;  //玩家等级决定刷新怪物的配置_1星_等级下限   
    private int m_2_1StarLvUp = 30;  //玩家等级决定刷新怪物的配置_2-1星_等级上限
    private int m_2_1StarLvDown = 11;    //玩家等级决定刷新怪物的配置_2-1星_等级下限   
    private int m_3_1StarLvUp = 60;  //玩家等级决定刷新怪物的配置_3-1星_等级上限
    private int m_3_1StarLvDown = 31;    //玩家等级决定刷新怪物的配置_3-1星_等级下限   
    private int m_3_2StarLvUp = 500; //玩家等级决定刷新怪物的配置_3-2星_等级上限
    private int m_3_2StarLvDown = 61;   //玩家等级决定刷新怪物的配置_3-2星_等级下限      61

    //怪物，宝箱出现坐标缓存
    private Dictionary<int, int> m_UseMonstSeat = new Dictionary<int, int>();//key:怪物坐标值，value：怪物怪物误差计数
    /// <summary>
    /// Every seat index 0..m_SeatNum-1 is meant to be either in this idle list or a key of
    /// m_UseMonstSeat. In m_UseMonstSeat the value stored is the monster base id for monsters and
    /// -1 for items and boxes.
    /// </summary>
    private List<int> m_IdleMonstSeat = new List<int>();//可作为怪物、道具、木桶等出现的坐标集合
    /// <summary>
    /// F_Init fills m_IdleMonstSeat with the indices 0 to 25 from this count.
    /// </summary>
    private int m_SeatNum = 26;//可出现物体的坐标总数量

    //提交杀怪数目界面
    private int KillEnemyCommitSer = 1;//提交到服务器只是分段提交的
    private int n_KillEnemyCommitSer;

    //boss模式触发途径
    private int m_KillEnemyCount_CreatBoss;//触发boss的杀怪计数
    /// <summary>
    /// This is the number of kills needed before a boss is requested. It is compared in
    /// F_Add_m_KillEnemyCount_CreatBoss and assigned only in
    /// F_set_KillEnemyCount_CreatBoss_Constant.
    /// </summary>
    private int m_KillEnemyCount_CreatBoss_Constant;//触发boss的杀怪常数

    //缓存上次的有效过攻击的mp是否需要提交
    private TmpMp m_TmpMp = new TmpMp();

    //击中敌人坐标缓存
    private GameSoundManager.EM_FightEff m_HitEff;

    //boss出现回调
    private CustomDelegate.AppDelegate bossAppear_AppDelegate;

    //加封印任务
    private int FinishTaskCount;

    #endregion

    #region 处理模块事件接口



    /// <summary>
    /// 初始化本地数据层接口
    /// </summary>
    public override void F_InitData()
    {

        // F_Init runs before the info objects are created. It refills the seat list and starts or
        // re-enables the sync timer. The null checks keep existing BossInfo/BoxInfo data when this
        // is called again.
        F_Init();

        if (m_bossInfo == null)
        {
            m_bossInfo = new BossInfo();
        }
        if (m_BoxInfo == null)
        {
            m_BoxInfo = new BoxInfo();
        }
    }

    //去取服务器同步数据
    public override void F_GetGameDataFromServer()
    {

    }

    /// <summary>
    /// 重置数据层数据接口
    /// </summary>
    public override void F_ReSetData()
    {
        // Clears both seat collections. F_Init has to run again before spawning, or
        // GetNewMonstSeat finds no free seat and returns -1.
        F_ReSet();
    }
    #endregion

    #region 数据层基础接口

    //检测数据是否同步
    protected override void CheckAllDataReal()
    {
        // Always marks this data layer as synced, with no check; the boss reply handlers call it
        // after they change the boss state.
        V_IsRealData = true;
    }
    #endregion

    #region 怪怪管理

    public void F_IsNeedAddMonster(bool isNeed)
    {
        // Only empties the occupied-seat map; the flag is just logged. Seats that were occupied
        // are not returned to m_IdleMonstSeat here.
        m_UseMonstSeat.Clear();
        Debug.Log("isNeed_________::  " + isNeed);
    }


    //增加怪物计时器
    private void AddMonstTime(System.Object source, ElapsedEventArgs e)
    {
        // Spawns at most one monster per tick, and only while the number of occupied seats
        // (monsters and items together) is below m_MonstTopNum.
        if (m_UseMonstSeat.Count < m_MonstTopNum)
        {
            AddMonstInSeat();
        }
    }

    /// <summary>
    /// 随机位置出怪
    /// </summary>
    private void AddMonstInSeat()
    {
        // The seat is taken out of the idle list before the base id is looked up. The seat is
        // recorded as occupied and the AddMonster event carries it, so the view can later ask
        // F_GetNewMonstBaseIdBySeat for the monster to build.
        int newSeat = GetNewMonstSeat();
        if (newSeat > -1)
        {
            int baseId = GetNewMonstBaseId();
            if (baseId != -1 && !m_UseMonstSeat.ContainsKey(newSeat))
            {
                m_UseMonstSeat.Add(newSeat, baseId);
                m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.AddMonster, newSeat);
            }
            else
            {
            }
        }
    }

    //获取随机的出怪位置
    private int GetNewMonstSeat()
    {
        // A new Random is made on each call, and a value from 0 to 99 is reduced modulo the idle
        // count to pick an index.
        System.Random RandSeat = new System.Random();
        int nSeat = RandSeat.Next(0, 100);

        if (m_IdleMonstSeat.Count > 0)
        {
            // Example: with 26 idle seats and a random value of 57, 57 % 26 = 5, so the seat at
            // index 5 is returned and removed from the idle list. When the list is empty, -1 means
            // that no seat is free.
            nSeat = nSeat % m_IdleMonstSeat.Count;
            int nRtnSeat = m_IdleMonstSeat[nSeat];
            m_IdleMonstSeat.RemoveAt(nSeat);
            return nRtnSeat;
        }

        return -1;
    }

    //根据玩家等级获取随机的出怪baseid
    private int GetNewMonstBaseId()
    {
        // The level comes from PlayerDB. The general config then supplies a random human base id
        // for the star settings of the matching band; for example, level 45 falls in 31–60 and
        // calls it with (3, 1).
        int imyLv = m_DBMgr.m_PlayerDB.F_getPlayerLv();
        int nMonstBaseId = -1;
        // The bands are tested in order, and when none matches, nMonstBaseId stays -1, which
        // AddMonstInSeat treats as "spawn nothing".
        if (imyLv >= m_1StarLvDown && imyLv <= m_1StarLvUp)
        {
            nMonstBaseId = m_DBMgr.m_ConfigDB.m_GeneralConfig.F_GetRandLessEqualStartHumanBaseId(1, 1);
        }
        else if (imyLv >= m_2_1StarLvDown && imyLv <= m_2_1StarLvUp)
        {
            nMonstBaseId = m_DBMgr.m_ConfigDB.m_GeneralConfig.F_GetRandLessEqualStartHumanBaseId(2, 1);
        }
        else if (imyLv >= m_3_1StarLvDown && imyLv <= m_3_1StarLvUp)
        {
            nMonstBaseId = m_DBMgr.m_ConfigDB.m_GeneralConfig.F_GetRandLessEqualStartHumanBaseId(3, 1);
        }
        else if (imyLv >= m_3_2StarLvDown && imyLv <= m_3_2StarLvUp)
        {
            nMonstBaseId = m_DBMgr.m_ConfigDB.m_GeneralConfig.F_GetRandLessEqualStartHumanBaseId(3, 2);
        }
        else
        {
        }

        return nMonstBaseId;
    }

    //根据座位号获得怪物ID
    public int F_GetNewMonstBaseIdBySeat(int seat)
    {
        // Items and boxes are stored with -1 too, so -1 comes back both for an item seat and for a
        // seat that is not occupied.
        if (m_UseMonstSeat.ContainsKey(seat))
        {
            return m_UseMonstSeat[seat];
        }
        return -1;//异常
    }

    #endregion

    #region 道具管理

    /// <summary>
    /// 开启时刷新箱子道具
    /// </summary>
    public void F_AddBoxItemInSeat()
    {
        // Returns early when the item cap is already reached, so no seat is taken from the idle
        // list.
        if (m_ItemNum >= m_ItemTopNum)
        {
            return;
        }

        // The item shares the monster seat pool, so it can take a seat that a monster would
        // otherwise use, and it counts toward m_MonstTopNum in AddMonstTime.
        int newSeat = GetNewMonstSeat();
        if (newSeat > -1)
        {
            // -1 marks the seat as an item, not a monster, for F_GetNewMonstBaseIdBySeat.
            int baseId = -1;//道具的BaseId为-1标记
            if (!m_UseMonstSeat.ContainsKey(newSeat))
            {
                m_ItemNum++;
                m_UseMonstSeat.Add(newSeat, baseId);
                m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.AddBox, newSeat);

            }
            else
            {
            }
        }
    }

    /// <summary>
    /// 恢复道具—addMp(初代仙符)
    /// </summary>
    public void F_AddItemInSeat_AddMp()
    {
        // Same flow as F_AddBoxItemInSeat: cap check, take a seat, mark it -1, bump m_ItemNum. The
        // difference is that it raises AddXianFuProps with prop type 6.
        if (m_ItemNum >= m_ItemTopNum)
        {
            return;
        }

        int newSeat = GetNewMonstSeat();
        if (newSeat > -1)
        {
            int baseId = -1;//道具的BaseId为-1标记
            if (!m_UseMonstSeat.ContainsKey(newSeat))
            {
                m_ItemNum++;
                m_UseMonstSeat.Add(newSeat, baseId);
                m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.AddXianFuProps, 6, newSeat);//6是无限符，7是无巨符，8是无灭符，9是无反符，10是金树
            }
            else
            {
            }
        }
    }

    /// <summary>
    /// 恢复道具—minusMp(初代仙符)
    /// </summary>
    public void F_AddItemInSeat_MinusMp()
    {
        // Same placement flow as the other item spawners; only the prop type passed with the event
        // (7) differs.
        if (m_ItemNum >= m_ItemTopNum)
        {
            return;
        }

        int newSeat = GetNewMonstSeat();
        if (newSeat > -1)
        {
            int baseId = -1;//道具的BaseId为-1标记
            if (!m_UseMonstSeat.ContainsKey(newSeat))
            {
                m_ItemNum++;
                m_UseMonstSeat.Add(newSeat, baseId);
                m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.AddXianFuProps, 7, newSeat);//6是无限符，7是无巨符，8是无灭符，9是无反符，10是金树
            }
            else
            {
            }
        }
    }

    /// <summary>
    /// 恢复道具—addHp(初代仙符)
    /// </summary>
    public void F_AddItemInSeat_AddHp()
    {
        // Same placement flow; raises AddXianFuProps with prop type 8.
        if (m_ItemNum >= m_ItemTopNum)
        {
            return;
        }

        int newSeat = GetNewMonstSeat();
        if (newSeat > -1)
        {
            int baseId = -1;//道具的BaseId为-1标记
            if (!m_UseMonstSeat.ContainsKey(newSeat))
            {
                m_ItemNum++;
                m_UseMonstSeat.Add(newSeat, baseId);
                m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.AddXianFuProps, 8, newSeat);//6是无限符，7是无巨符，8是无灭符，9是无反符，10是金树
            }
            else
            {
            }
        }
    }

    /// <summary>
    /// 恢复道具—minusHp(初代仙符)
    /// </summary>
    public void F_AddItemInSeat_MinusHp()
    {
        // Same placement flow; raises AddXianFuProps with prop type 9.
        if (m_ItemNum >= m_ItemTopNum)
        {
            return;
        }

        int newSeat = GetNewMonstSeat();
        if (newSeat > -1)
        {
            int baseId = -1;//道具的BaseId为-1标记
            if (!m_UseMonstSeat.ContainsKey(newSeat))
            {
                m_ItemNum++;
                m_UseMonstSeat.Add(newSeat, baseId);
                m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.AddXianFuProps, 9, newSeat);//6是无限符，7是无巨符，8是无灭符，9是无反符，10是金树
            }
            else
            {
            }
        }
    }

    /// <summary>
    /// 金树—刷新箱子道具
    /// </summary>
    public void F_AddItemInSeat_GoldTree()
    {
        // Same placement flow; raises AddXianFuProps with prop type 10.
        if (m_ItemNum >= m_ItemTopNum)
        {
            return;
        }

        int newSeat = GetNewMonstSeat();
        if (newSeat > -1)
        {
            int baseId = -1;//道具的BaseId为-1标记
            if (!m_UseMonstSeat.ContainsKey(newSeat))
            {
                m_ItemNum++;
                m_UseMonstSeat.Add(newSeat, baseId);
                m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.AddXianFuProps, 10, newSeat);//6是无限符，7是无巨符，8是无灭符，9是无反符，10是金树
            }
            else
            {
            }
        }
    }

    #endregion

    #region 出怪点管理

    //删除怪怪点
    public void F_RemoveMonstInSeat(int seat)
    {
        // Returns the seat to the idle pool so GetNewMonstSeat can hand it out again. A seat that
        // is not occupied is ignored, so the idle list never gets a duplicate from here.
        if (m_UseMonstSeat.ContainsKey(seat))
        {
            m_UseMonstSeat.Remove(seat);
            m_IdleMonstSeat.Add(seat);
        }
        else
        {
        }
    }

    //删除道具点
    public void F_RemoveItemInSeat(int seat)
    {
        // Works like F_RemoveMonstInSeat and does not change m_ItemNum; that counter only moves
        // through the add methods and F_changeItemCount / F_setItemCount.
        if (m_UseMonstSeat.ContainsKey(seat))
        {
            m_UseMonstSeat.Remove(seat);
            m_IdleMonstSeat.Add(seat);
        }
    }

    #endregion

    #region 杀怪同步接口
    private void F_UpDate(System.Object source, ElapsedEventArgs e)
    {
        // Runs on every timer tick, once per second while the timer is enabled.
        SendNet_ForSetPlayerBoxCount();
    }


    /// <summary>
    /// 贡献出获得的有效mp，和其他卡牌数量，以增加爆卡几率接口
    /// </summary>
    public void SendNet_ForSetPlayerBoxCount()
    {
        // A request is sent only when there is valid MP waiting; the useSkill flag becomes 1 when
        // StoryObstacleDB reports that the big skill was used.
        if (m_TmpMp.n_AbleMp != 0)
        {
            int nSkill = 0;
            if (m_DBMgr.m_StoryObstacleDB.isUseBigSkill == true)
            {
                nSkill = 1;
            }

            CustomDelegate.ReqAsyncDelegate reqAsyncDelegate = new CustomDelegate.ReqAsyncDelegate(ForSetPlayerBoxCount_Delegate);
            // KILL_OGRE reports only valid MP; boxCount and invalid are sent as 0.
            // RecvNet_ForSetPlayerBoxCount handles the reply.
            m_NetMgr.F_SendGameRequestAsync("KILL_OGRE&boxCount=" + 0 + "&valid=" + m_TmpMp.n_AbleMp + "&invalid=" + 0 + "&useSkill=" + nSkill + "&ogreCount=" + n_KillEnemyCommitSer, reqAsyncDelegate);

        }
        // Cleared right after the send, without waiting for the reply, so MP that arrives between
        // ticks is counted once, in the next request.
        m_TmpMp.n_AbleMp = 0;
    }

    /// <summary>
    /// 需要将伤害值大于怪物最大值的mp提交出去
    /// </summary>
    public void SendNet_CommitData()
    {
        // This log parses the global values with "-1" as the default, so it throws if a stored
        // value is not numeric.
        Debug.Log("n_AbleMp:  " + m_TmpMp.n_AbleMp + "  n_UnAbleMp:  " + m_TmpMp.n_medium_Mp + "  boxCount::  " + int.Parse(m_DBMgr.F_GetGlobalVal(EM_GlobalKey.CCboxCount, "-1")) + "  ogreCount::  " + int.Parse(m_DBMgr.F_GetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "-1")));
        CustomDelegate.ReqAsyncDelegate reqAsyncDelegate = new CustomDelegate.ReqAsyncDelegate(ForSetPlayerBoxCount_Delegate);
        // Unlike the timer send, this goes out even when both pools are 0, and it includes the
        // medium pool as invalid MP.
        m_NetMgr.F_SendGameRequestAsync("KILL_OGRE&boxCount=" + 0 + "&valid=" + m_TmpMp.n_AbleMp + "&invalid=" + m_TmpMp.n_medium_Mp + "&ogreCount=" + n_KillEnemyCommitSer, reqAsyncDelegate);

        // Both pools are zeroed right after the request is queued.
        m_TmpMp.n_AbleMp = 0;
        m_TmpMp.n_medium_Mp = 0;
    }



    //delegat
    private void ForSetPlayerBoxCount_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Adapts the async request signature to the parser; the AppDelegate argument is not used.
        RecvNet_ForSetPlayerBoxCount(xml);
    }

    //recv
    private void RecvNet_ForSetPlayerBoxCount(string xml)//杀怪事件刷新
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);
        // SelectNodes returns an empty list when nothing matches, so with no result nodes nType
        // stays 0 and the default branch runs.
        XmlNodeList nodeLists = xmlDoc.SelectNodes("Data/addition/result");

        if (nodeLists != null)
        {
            int nType = 0;

            // Only the id of the last result node is kept.
            foreach (XmlNode node in nodeLists)
            {
                nType = int.Parse(node.Attributes["id"].Value);
            }

            // Every branch clears the kill counter and the pending box count in the global values;
            // the branches differ in whether PlayerDB is updated or n_AbleMp is cleared.
            switch (nType)
            {
                // Cases 1 and 2 both push the pending CCboxCount into PlayerDB before zeroing it;
                // if the global value is missing, -1 is passed.
                case 1:
                    //消杀成功，更新宝箱数目，清零杀怪计数，刷新成功得到的宝箱计数1
                    m_DBMgr.m_PlayerDB.F_ChangePlayerBoxCount(int.Parse(m_DBMgr.F_GetGlobalVal(EM_GlobalKey.CCboxCount, "-1")));
                    m_DBMgr.F_SetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "0");
                    m_DBMgr.F_SetGlobalVal(EM_GlobalKey.CCboxCount, "0");
                    break;

                case 2:
                    //消怪仍要同步玩家宝箱信息
                    m_DBMgr.m_PlayerDB.F_ChangePlayerBoxCount(int.Parse(m_DBMgr.F_GetGlobalVal(EM_GlobalKey.CCboxCount, "-1")));
                    m_DBMgr.F_SetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "0");
                    m_DBMgr.F_SetGlobalVal(EM_GlobalKey.CCboxCount, "0");
                    break;

                // Any other id, including 0 for an empty reply, drops the valid MP without
                // updating the box count.
                default:
                    //没有结果
                    m_TmpMp.n_AbleMp = 0;
                    m_DBMgr.F_SetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "0");
                    m_DBMgr.F_SetGlobalVal(EM_GlobalKey.CCboxCount, "0");
                    break;
            }
        }
        else
        {
            Debug.Log("获取箱子数目接口：当前收到空数据包，可能是没有箱子信息或者网络有问题");
        }
    }

    /// <summary>
    /// 玩家开启自己盒子卡包回调
    /// </summary>
    public void SendNet_ForOpenPlayerBox()
    {
        CustomDelegate.ReqAsyncDelegate reqAsyncDelegate = new CustomDelegate.ReqAsyncDelegate(SendNet_ForOpenPlayerBox_Delegate);
        // OPEN_BOX has no parameters; the card that is won is read in RecvNet_ForOpenPlayerBox.
        m_NetMgr.F_SendGameRequestAsync("OPEN_BOX", reqAsyncDelegate);
    }

    //delegat
    private void SendNet_ForOpenPlayerBox_Delegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        RecvNet_ForOpenPlayerBox(XML);
    }

    //recv
    private void RecvNet_ForOpenPlayerBox(string xml)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);

        // Each card node sets the card id and raises OpenPlayerBox, so a reply with several cards
        // raises the event once per card, and the stored id ends as the last one.
        XmlNodeList nodeLists1 = xmlDoc.SelectNodes("Data/card");

        if (nodeLists1 != null)
        {
            long nId = 0; //怪物id
            int nCardId = 0;//卡牌id

            foreach (XmlNode node in nodeLists1)
            {
                nId = long.Parse(node.Attributes["id"].Value);
                // An id of -1 stops all processing, including any card nodes after it.
                if (nId == -1)
                {
                    return;//没有开出卡
                }
                nCardId = int.Parse(node.Attributes["cardId"].Value);

                m_BoxInfo.n_OpenPlayerBox_CardId = nCardId;
                m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.OpenPlayerBox);
            }
        }
        else
        {
            Debug.Log("玩家打开箱子接口：当前收到空数据包，可能是没有剩余箱子或者网络有问题");
        }
    }

    #endregion

    #region boss模式

    /// <summary>
    /// 是否需要开启boss模式：网络同步
    /// </summary>
    /// <param name="nAppDelegate"></param>
    public void SendNet_BossIfAppear(CustomDelegate.AppDelegate nAppDelegate = null)
    {
        CustomDelegate.ReqAsyncDelegate reqAsyncDelegate = new CustomDelegate.ReqAsyncDelegate(BossIfAppear_Delegate);
        // The caller's AppDelegate goes through the network manager and comes back to
        // BossIfAppear_Delegate, which runs it after parsing.
        m_NetMgr.F_SendGameRequestAsync("CHECK_BOSS", reqAsyncDelegate, nAppDelegate);
    }

    //回调
    private void BossIfAppear_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        RecvNet_BossIfAppear(xml);
        // Runs only after RecvNet_BossIfAppear has updated the boss state, so the callback sees
        // the new values.
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    private void RecvNet_BossIfAppear(string xml)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);

        // Only the result list is required to be non-empty; the boss and dialogue lists are read
        // only if they have nodes.
        XmlNodeList nodeLists = xmlDoc.SelectNodes("Data/result");
        XmlNodeList nodeLists2 = xmlDoc.SelectNodes("Data/boss");
        XmlNodeList nodeLists3 = xmlDoc.SelectNodes("Data/dialogue");

        if (nodeLists.Count > 0)
        {
            int nType = 0;//0消失，1出现
            int nId = 0;//boss的模型
            int nHpMax = 0;
            int nHpNow = 0;
            int nLeaveCD = 0;

            if (nodeLists.Count > 0)
            {
                // When there are several result nodes, the last one decides nType.
                foreach (XmlNode node in nodeLists)
                {
                    nType = int.Parse(node.Attributes["type"].Value);
                }
            }

            if (nodeLists2.Count > 0)
            {
                // Each boss node switches the music to the boss track, copies HP, card id and the
                // remaining time into m_bossInfo, and turns on boss mode.
                foreach (XmlNode node in nodeLists2)
                {
                    m_SoundMgr.F_setBGMusic(GameSoundManager.EM_BGMusic.BossBG);
                    nId = int.Parse(node.Attributes["cid"].Value);
                    nHpMax = int.Parse(node.Attributes["hpMax"].Value);
                    nHpNow = int.Parse(node.Attributes["hp"].Value);
                    nLeaveCD = int.Parse(node.Attributes["endtime"].Value);  //剩余生存时间

                    m_bossInfo.m_nHpMax = nHpMax;
                    m_bossInfo.m_nHpNow = nHpNow;
                    m_bossInfo.m_nCardId = nId;
                    m_bossInfo.m_nEndtimeCD = nLeaveCD;

                    // This happens before the nType check below, so a reply that has a boss node
                    // but a type other than 1 turns boss mode on and then off again.
                    m_IsBossMode = true;

                    CheckAllDataReal();
                }
            }

            if (nodeLists3.Count > 0)
            {
                foreach (XmlNode node in nodeLists3)
                {
                    m_bossInfo.m_nDialogue_come = int.Parse(node.Attributes["come"].Value);
                    m_bossInfo.m_nDialogue_leave = int.Parse(node.Attributes["leave"].Value);
                }
            }

            // Any type other than 1 counts as "boss gone". It clears the boss, box and kill-count
            // global values, restores the normal music, and sets m_nHpNow to -1.
            if (nType != 1)
            {
                m_SoundMgr.F_setBGMusic(GameSoundManager.EM_BGMusic.gameBG);
                //关闭boss模式
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.BossMode, "0");
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.BossIfThere, "0");

                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.BossIfDeath, "0");
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.CCboxCount, "0");
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "0");

                m_bossInfo.m_nHpMax = 0;
                m_bossInfo.m_nHpNow = -1;
                m_IsBossMode = false;
                CheckAllDataReal();
            }
        }
        else
        {
            Debug.Log("boss出现接口：当前收到空数据包，可能是没有达到boss出现条件或者网络有问题");
        }
    }

    /// <summary>
    /// 向后台请求是否需要出现boss
    /// </summary>
    /// <param name="nAppDelegate"></param>
    public void SendNet_BossAppear(CustomDelegate.AppDelegate nAppDelegate = null)
    {
        CustomDelegate.ReqAsyncDelegate reqAsyncDelegate = new CustomDelegate.ReqAsyncDelegate(BossAppear_Delegate);
        // REFRESH_BOSS asks the server to spawn a boss; when this comes from
        // F_Add_m_KillEnemyCount_CreatBoss, the callback is F_ShowMonOrBossFinish.
        m_NetMgr.F_SendGameRequestAsync("REFRESH_BOSS", reqAsyncDelegate, nAppDelegate);
    }

    private void BossAppear_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        RecvNet_BossAppear(xml);
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    private void RecvNet_BossAppear(string xml)
    {
        Debug.Log("请求出现boss的回调" + xml);
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);

        // The result list is checked for non-emptiness but not read; the boss values come from the
        // boss nodes.
        XmlNodeList nodeLists = xmlDoc.SelectNodes("Data/result");
        XmlNodeList nodeLists2 = xmlDoc.SelectNodes("Data/boss");
        XmlNodeList nodeLists3 = xmlDoc.SelectNodes("Data/dialogue");

        if (nodeLists.Count > 0)
        {
            int nLeaveCD = 0;
            int nId = 0;//boss的模型
            int nHpMax = 0;

            if (nodeLists.Count > 0)
            {
            }


            if (nodeLists2.Count > 0)
            {
                foreach (XmlNode node in nodeLists2)
                {
                    m_SoundMgr.F_setBGMusic(GameSoundManager.EM_BGMusic.BossBG);
                    nId = int.Parse(node.Attributes["cid"].Value);
                    nHpMax = int.Parse(node.Attributes["hpMax"].Value);
                    // Three seconds are taken off the server time. Example: an endtime of 20 gives
                    // 17, and 2 gives -1, which the next line clamps to 0.
                    nLeaveCD = int.Parse(node.Attributes["endtime"].Value) - 3;//毕竟是人，会有延迟

                    if (nLeaveCD <= 0) nLeaveCD = 0;
                }
            }

            if (nodeLists3.Count > 0)
            {
                foreach (XmlNode node in nodeLists3)
                {
                    m_bossInfo.m_nDialogue_come = int.Parse(node.Attributes["come"].Value);
                    m_bossInfo.m_nDialogue_leave = int.Parse(node.Attributes["leave"].Value);
                }
            }

            // These are written even if the reply had no boss node, in which case HP, card id and
            // the timer are all 0. Current HP starts equal to max HP.
            m_bossInfo.m_nHpMax = nHpMax;
            m_bossInfo.m_nHpNow = nHpMax;
            m_bossInfo.m_nCardId = nId;
            m_bossInfo.m_nEndtimeCD = nLeaveCD;

            //攻击次数清零
            m_DBMgr.m_PlayerDB.F_ReSet_KillEnemyCount_CreatBoss();
        }
        else
        {
            Debug.Log("请求出现boss接口：当前收到空数据包，可能是没有达到boss条件或者网络有问题");
        }
    }

    /// <summary>
    /// 击中boss后网络同步
    /// </summary>
    /// <param name="n_Power"></param>
    /// <param name="nAppDelegate"></param>
    public void SendNet_ForHitTheBoss(int n_Power, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        CustomDelegate.ReqAsyncDelegate reqAsyncDelegate = new CustomDelegate.ReqAsyncDelegate(SendNet_ForHitTheBoss_Delegate);
        // The damage value is sent as the blood parameter, and the reply is parsed by
        // RecvNet_ForHitTheBoss.
        m_NetMgr.F_SendGameRequestAsync("KILL_BOSS&blood=" + n_Power, reqAsyncDelegate, nAppDelegate);
    }

    //回调
    private void SendNet_ForHitTheBoss_Delegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        RecvNet_ForHitTheBoss(XML);
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// 同步击中boss后的结果
    /// </summary>
    /// <param name="xml"></param>
    private void RecvNet_ForHitTheBoss(string xml)
    {
        Debug.Log("击中boss回调：" + xml);

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);

        XmlNodeList nodeLists = xmlDoc.SelectNodes("Data/result");

        if (nodeLists != null)
        {
            int n_Type = 0;
            // Each result node is handled by its own type, so a reply with several nodes runs
            // several cases in order.
            foreach (XmlNode node in nodeLists)
            {
                n_Type = int.Parse(node.Attributes["type"].Value);
                switch (n_Type)
                {
                    case 1:
                        //血量小于等奖励血线
                        m_BoxInfo.m_KillBossRewardPay = int.Parse(node.Attributes["getBoxPrice"].Value);
                        m_BoxInfo.m_RewardDiscount = float.Parse(node.Attributes["getDiscount"].Value);
                        // Example: getBoxPrice 200 and getDiscount 0.75 give 150.0, which is
                        // stored as 150. This value is what a choice-1 boss box later costs in
                        // cash.
                        float result = m_BoxInfo.m_KillBossRewardPay * m_BoxInfo.m_RewardDiscount;
                        m_BoxInfo.m_KillBossRealPay = (int)result;
                        // Goes through m_DBMgr.m_XianFuDB rather than this, which only reaches the
                        // same object when the manager holds this instance.
                        m_DBMgr.m_XianFuDB.f_setBossFightSwitch_true();
                        m_bossInfo.m_nDefMin = int.Parse(node.Attributes["bossMinDefence"].Value);
                        m_bossInfo.m_nDefMax = int.Parse(node.Attributes["bossMaxDefence"].Value);

                        F_ChangePlayerKillBossCount(1);

                        break;

                    case 2:
                        //boss反击
                        m_bossInfo.m_nDefMin = int.Parse(node.Attributes["bossMinDefence"].Value);
                        m_bossInfo.m_nDefMax = int.Parse(node.Attributes["bossMaxDefence"].Value);
                        // After a counter-attack, the whole reply XML is handed to FightingDB to
                        // build the power comparison.
                        m_DBMgr.m_XianFuDB.f_setBossFightSwitch_false();
                        //发送战斗界面请求
                        m_DBMgr.m_FightingDB.RecvNet_ForPowerContrast(xml);
                        break;

                    case 3:
                        //未达反击血线
                        break;

                    case 4:
                        //无mp
                        Debug.Log("not enought Mp");
                        break;

                    case 5:
                        //超时
                        Debug.Log("Said time-out");
                        // On timeout only the minimum defence is updated; the maximum keeps its
                        // earlier value.
                        m_bossInfo.m_nDefMin = int.Parse(node.Attributes["bossMinDefence"].Value);
                        break;

                    default:
                        break;
                }

            }
        }
        else
        {
            Debug.Log("击中boss接口：当前收到空数据包，可能是击打条件不足或者网络有问题");
        }
    }

    /// <summary>
    /// boss开启盒子网络数据同步
    /// </summary>
    /// <param name="n_choiceType"></param>
    /// <param name="nAppDelegate"></param>
    public void SendNet_ForGetBossBox(int n_choiceType, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // The card data is reset to GID 0 and card ID 60001 before the request, so F_GetCardData
        // returns those values until F_GetBossBoxRequestData fills them from the reply.
        n_CardData.n_CardGID = 0;
        n_CardData.n_CardID = 60001;
        n_ChoiceStatus = n_choiceType;
        // The callback is created once and reused. The chosen option is kept in n_ChoiceStatus
        // because the callback has no parameter that carries it.
        if (n_BossBoxReqAsyncDelegate == null)
        {
            n_BossBoxReqAsyncDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetBossBoxRequestData);
        }
        // The choice number goes in the number parameter; F_GetBossBoxRequestData handles the
        // reply and then runs nAppDelegate.
        m_NetMgr.F_SendGameRequestAsync("CHOOSE_BOX&number=" + n_choiceType, n_BossBoxReqAsyncDelegate, nAppDelegate);
    }

    /// <summary>
    /// 请求boss开启箱子网络数据同步回调
    /// </summary>
    /// <param name="xml"></param>
    /// <param name="n_choiceType"></param>
    private void RecvNet_ForGetBossBox(string xml, int n_choiceType)
    {
        Debug.Log("收到boss开启箱子回调：" + xml);

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);

        XmlNodeList nodeLists1 = xmlDoc.SelectNodes("Data/item");

        if (nodeLists1 != null)
        {
            long nId = 0;//卡牌id
            int nCardId = 0;//卡牌数量

            // Parses the same item format as F_GetBossBoxRequestData, but takes the choice as an
            // argument and does not touch n_CardData. With choice 1, cash is taken once per item
            // node.
            foreach (XmlNode node in nodeLists1)
            {
                nId = long.Parse(node.Attributes["nId"].Value);
                nCardId = int.Parse(node.Attributes["cardNum"].Value);
                if (n_choiceType == 1)
                {
                    //减去现金
                    int nRealCash = F_GetKillBossRealCash();
                    m_DBMgr.m_PlayerDB.F_ChangePlayerCash(nRealCash * -1);
                }

            }
            // Set even when there were no item nodes, in which case it becomes 0.
            m_BoxInfo.n_OpenBossBox_CardID = nCardId;
        }
        else
        {
            Debug.Log("开启boss箱子接口：当前收到空数据包，可能是没有开启条件或者网络有问题");
        }
    }

    #endregion

    #region  额外操作

    //增加KillEnemyCount_CreatBoss计数，增加怪物种类表现力
    public void F_Add_m_KillEnemyCount_CreatBoss(int nAdd)
    {
        // Each kill adds to the running count; when the count reaches the threshold outside boss
        // mode, the count resets and a boss is requested.
        m_KillEnemyCount_CreatBoss += nAdd;

        if (m_KillEnemyCount_CreatBoss >= m_KillEnemyCount_CreatBoss_Constant)
        {
            if (!m_IsBossMode)
            {
                // Boss mode is set before the request is sent, so kills made while the reply is
                // pending do not trigger a second REFRESH_BOSS.
                m_IsBossMode = true;//杀敌超过一定次数必须出boss
                m_KillEnemyCount_CreatBoss = 0;
                SendNet_BossAppear(bossAppear_AppDelegate);
            }
        }
    }

    /// <summary>
    /// Read by other layers to tell whether the boss fight is active; RecvNet_BossIfAppear,
    /// F_Add_m_KillEnemyCount_CreatBoss and F_setIsBossMode change it.
    /// </summary>
    public bool F_getIsBossMode()
    {
        return m_IsBossMode;
    }

    public void F_setIsBossMode(bool b_IsBossMode)
    {
        m_IsBossMode = b_IsBossMode;
    }

    /// <summary>
    /// Adds a signed amount to the item count, so callers can lower it when an item is collected,
    /// since F_RemoveItemInSeat does not.
    /// </summary>
    public void F_changeItemCount(int ItemNum)
    {
        m_ItemNum += ItemNum;
    }

    /// <summary>
    /// Overwrites the item count directly, for example to reset it to 0.
    /// </summary>
    public void F_setItemCount(int ItemNum)
    {
        m_ItemNum = ItemNum;
    }


    /// <summary>
    /// 玩家等级决定屏幕中怪物数目
    /// </summary>
    public void F_RefreshMonstTopNumByPlayerLv()
    {
        // Adds one monster slot for every 10 player levels on top of the base 6, with a cap of 16.
        int imyLv = m_DBMgr.m_PlayerDB.F_getPlayerLv();
        //提升怪物数量
        int num = imyLv / 10;
        // Example: level 37 gives 37/10 = 3 and a cap of 9; level 120 gives 12 and 18, which the
        // next line lowers to 16.
        m_MonstTopNum = 6 + num;//屏幕中只有最多16个怪物
        if (m_MonstTopNum > 16) m_MonstTopNum = 16;
    }

    /// <summary>
    /// 将miu与伤害作比较，可以将部分mp转化为takeMp
    /// </summary>
    /// <param name="nEnemyMaxHp"></param>
    public void F_ChangeMediumMpToAbleMp(int nEnemyMaxHp)
    {
        // Does nothing unless the medium pool covers the whole enemy max HP; for example, a pool
        // of 8 against an HP of 10 stays unchanged.
        if (m_TmpMp.n_medium_Mp - nEnemyMaxHp < 0)
        {
            return;
        }

        // Example: a medium pool of 25 and enemy max HP 10 leave 15 in medium and add 10 to valid
        // MP, which the next timer tick reports.
        m_TmpMp.n_medium_Mp = m_TmpMp.n_medium_Mp - nEnemyMaxHp;
        m_TmpMp.n_AbleMp = m_TmpMp.n_AbleMp + nEnemyMaxHp;
    }

    /// <summary>
    /// Only adds; the pool is emptied by F_ChangeMediumMpToAbleMp and SendNet_CommitData.
    /// </summary>
    public void F_AddMediumMp(int mediumMp)
    {
        m_TmpMp.n_medium_Mp = m_TmpMp.n_medium_Mp + mediumMp;
    }

    /// <summary>
    /// After this call the boss trigger needs 3 kills, which F_Add_m_KillEnemyCount_CreatBoss
    /// compares against.
    /// </summary>
    public void F_set_KillEnemyCount_CreatBoss_Constant(int nNum)
    {
        //杀多少怪后刷新boss
        m_KillEnemyCount_CreatBoss_Constant = 3;
    }

    /// <summary>
    /// 玩家仙符开启盒子获得物品的卡牌ID
    /// </summary>
    /// <returns></returns>
    public int F_getOpenPlayerBox_CardId()
    {
        return m_BoxInfo.n_OpenPlayerBox_CardId;
    }

    /// <summary>
    /// boss开启盒子获得物品的卡牌ID
    /// </summary>
    /// <returns></returns>
    public int F_getOpenBossBox_CardId()
    {
        return m_BoxInfo.n_OpenBossBox_CardID;
    }

    /// <summary>
    /// 当前boss的Hp
    /// </summary>
    /// <returns></returns>
    public int F_getBossHpMax()
    {
        // Returns 0 after the server reports that the boss is gone, and the max HP from the last
        // boss reply otherwise.
        return m_bossInfo.m_nHpMax;
    }

    /// <summary>
    /// Returns -1 after the boss is gone; otherwise it holds the value from the last boss reply.
    /// </summary>
    public int F_getBossHpNow()
    {
        return m_bossInfo.m_nHpNow;
    }

    /// <summary>
    /// 当前boss的模型ID
    /// </summary>
    /// <returns></returns>
    public int F_getBossCardId()
    {
        return m_bossInfo.m_nCardId;
    }

    /// <summary>
    /// Holds the remaining boss time in server units; REFRESH_BOSS replies store it three units
    /// short and clamped at 0.
    /// </summary>
    public int F_getBossLeaveCD()
    {
        return m_bossInfo.m_nEndtimeCD;
    }

    public int F_getBoss_DialogueCome()
    {
        return m_bossInfo.m_nDialogue_come;
    }

    public int F_getBoss_DialogueDeath()
    {
        return m_bossInfo.m_nDialogue_death;
    }

    public int F_getBoss_DialogueLeave()
    {
        return m_bossInfo.m_nDialogue_leave;
    }

    public int f_getBossInfo_DefMin()
    {
        return m_bossInfo.m_nDefMin;
    }

    public int f_getBossInfo_DefMax()
    {
        return m_bossInfo.m_nDefMax;
    }

    /// <summary>
    /// Together with the true setter below, this records whether the last boss hit succeeded;
    /// f_getBossFightIfSuc reads it.
    /// </summary>
    public void f_setBossFightSwitch_false()
    {
        m_bossInfo.m_bossFightIfSuc = false;
    }

    public void f_setBossFightSwitch_true()
    {
        m_bossInfo.m_bossFightIfSuc = true;
    }

    public bool f_getBossFightIfSuc()
    {
        return m_bossInfo.m_bossFightIfSuc;
    }



    //初始化变量
    public void F_Init()
    {
        // Adds only the indices that are missing, so calling F_Init again does not duplicate seats
        // that are still idle, but it also returns no seat that is still in m_UseMonstSeat.
        for (int i = 0; i < m_SeatNum; i++)
        {
            if (!m_IdleMonstSeat.Contains(i))
            {
                m_IdleMonstSeat.Add(i);
            }
        }

        // Created once and passed to SendNet_BossAppear when the kill count triggers a boss.
        if (bossAppear_AppDelegate == null)
        {
            bossAppear_AppDelegate = new CustomDelegate.AppDelegate(F_ShowMonOrBossFinish);
        }

        if (n_ThreadSafeHandle == null)
        {
            // Throws if no object tagged NetManager exists or it has no ThreadSafeHandle
            // component.
            n_ThreadSafeHandle = GameObject.FindGameObjectWithTag("NetManager").GetComponent<ThreadSafeHandle>();
        }

        if (m_UpdateDateTimer == null)
        {
            //添加循环计时器(定时1s)
            m_UpdateDateTimer = new System.Timers.Timer(1000);//下限为1s
            // Subscribed only when the timer is first created, so F_UpDate is not attached twice
            // on later F_Init calls.
            m_UpdateDateTimer.Elapsed += new System.Timers.ElapsedEventHandler(F_UpDate);
            m_UpdateDateTimer.AutoReset = true;//true表示我一直开启
            m_UpdateDateTimer.Enabled = true;
        }
        else
        {
            // On later calls the existing timer is only re-enabled.
            m_UpdateDateTimer.Enabled = true;
        }
    }

    //数据重置
    public void F_ReSet()
    {
        // This only clears m_UseMonstSeat, so the next line runs again on an empty map.
        F_IsNeedAddMonster(false);//不出怪
        m_UseMonstSeat.Clear();//重置持有怪，道具的map  
        m_IdleMonstSeat.Clear();
    }

    public int F_HitMonsterNeedMpCount()
    {
        //保证每个怪都有两个挥击的机会，但是在关卡中会出现低血量怪物
        //怪物算法升级后，攻击力最小为8
        int imyLv = m_DBMgr.m_PlayerDB.F_getPlayerLv() - 1;
        // Example: level 25 gives (24/10f) = 2.4, cast to 2, plus 1, which is 3 MP; level 1 gives
        // 1 MP.
        int mpCount = (int)((imyLv / 10f)) + 1;

        // Level 80 gives 7 + 1 = 8; from level 91 up the formula gives 10 or more and is capped to
        // 8.
        if (mpCount > 8) mpCount = 8;//挥击需要mp最大是8

        return mpCount;
    }

    /// <summary>
    /// 实际获得boss箱子与击杀boss评分有关
    /// </summary>
    /// <returns></returns>
    public int F_GetKillBossRealCash()
    {
        // Returns the discounted reward worked out from the last type-1 boss hit, or 0 if no such
        // hit has happened.
        return m_BoxInfo.m_KillBossRealPay;
    }

    #endregion


    //一系列需要提交的计数
    public void F_ChangePlayerKillBossCount(int nKillCount)
    {
    }

    /// <summary>
    /// Has no effect; RecvNet_ForHitTheBoss calls the matching kill-boss counter with 1, which has
    /// no effect either.
    /// </summary>
    public void F_ChangePlayerKillEnemyCount(int nKillCount)
    {
    }

    #region 自定义Delegate

    //boss出现后的表演完毕
    public void F_ShowMonOrBossFinish()
    {
        // Sets a flag on the ThreadSafeHandle found in F_Init. This callback can run from a
        // network reply, so the flag passes the event to whatever code polls the handle.
        n_ThreadSafeHandle.n_ShowMonOrBossByXianFuData = true;
    }


    #endregion

    #region boss开启宝箱需要的接口

    /// <summary>
    /// Becomes true when a boss-box reply with items has been parsed; F_SetGetCardDataResultStatus
    /// sets it back to false, so a caller can wait for the next result.
    /// </summary>
    private bool n_beGetCardDataResultStatus = false;
    public void F_SetGetCardDataResultStatus()
    {
        n_beGetCardDataResultStatus = false;
    }
    public bool F_GetCardDataResultStatus()
    {
        return n_beGetCardDataResultStatus;
    }

    /// <summary>
    /// Filled by F_GetBossBoxRequestData and reset by SendNet_ForGetBossBox; F_GetCardData returns
    /// it.
    /// </summary>
    private PlayerDB.CardData n_CardData;
    public PlayerDB.CardData F_GetCardData()
    {
        return n_CardData;
    }
    #endregion

    #region 开启boss宝箱

    /// <summary>
    /// The boss-box reply handler, made once and reused.
    /// </summary>
    private CustomDelegate.ReqAsyncDelegate n_BossBoxReqAsyncDelegate;


    /// <summary>
    /// The last option sent with CHOOSE_BOX; it decides whether the reply charges cash.
    /// </summary>
    private int n_ChoiceStatus;

    /// <summary>
    /// 请求boss开启箱子网络数据同步回调
    /// </summary>
    /// <param name="XML"></param>
    /// <param name="nAppDelegate"></param>
    private void F_GetBossBoxRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {


        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(XML);

        XmlNodeList nodeLists1 = xmlDoc.SelectNodes("Data/item");

        // Unlike the other parsers, this one checks Count, so an empty reply only logs a message
        // and still runs the callback.
        if (nodeLists1.Count > 0)
        {
            long nId = 0;//卡牌id
            int nCardId = 0;//卡牌数量

            foreach (XmlNode node in nodeLists1)
            {
                nId = long.Parse(node.Attributes["nId"].Value);
                nCardId = int.Parse(node.Attributes["cardNum"].Value);
                // With choice 1, the discounted boss reward is taken from the player's cash for
                // each item node in the reply.
                if (n_ChoiceStatus == 1)
                {
                    //减去现金
                    int nRealCash = F_GetKillBossRealCash();
                    m_DBMgr.m_PlayerDB.F_ChangePlayerCash(nRealCash * -1);
                }

            }
            // The values from the last item node are kept as the card result, and the ready flag
            // is raised for F_GetCardDataResultStatus.
            n_CardData.n_CardGID = nId;
            n_CardData.n_CardID = nCardId;
            n_beGetCardDataResultStatus = true;
            m_BoxInfo.n_OpenBossBox_CardID = nCardId;//不做结果判断
        }
        else
        {
            Debug.Log("开启boss箱子接口：当前收到空数据包，可能是没有开启条件或者网络有问题");
        }

        // Runs after parsing whether or not items came back.
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }


    #endregion


    #region 加经验同步服务器

    public void SendNet_SynExpLvGoldBySer()
    {
        CustomDelegate.ReqAsyncDelegate reqAsyncDelegate = new CustomDelegate.ReqAsyncDelegate(SendNet_SynExpLvGoldBySer_Delegate);
        // UPDATE_LEVEL_EXPERIENCE sends no parameters; the server returns the authoritative level
        // and experience.
        m_NetMgr.F_SendGameRequestAsync("UPDATE_LEVEL_EXPERIENCE", reqAsyncDelegate);
    }

    //回调
    private void SendNet_SynExpLvGoldBySer_Delegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        RecvNet_SendNet_SynExpLvGoldBySer(XML);
    }

    //处理服务器返回经验和等级值

    private void RecvNet_SendNet_SynExpLvGoldBySer(string xml)
    {
        Debug.Log("_______________04  :: " + xml);
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);

        // Looks for Result with a capital R, unlike the lowercase result used by the other
        // replies.
        XmlNodeList nodeLists = xmlDoc.SelectNodes("Data/Result");

        if (nodeLists.Count > 0)
        {
            int nLv = 0;
            int nExp = 0;

            // For each node, PlayerDB is updated and PlayerInfoChange is raised, so views refresh
            // once per node.
            foreach (XmlNode node in nodeLists)
            {
                nLv = int.Parse(node.Attributes["Level"].Value);
                nExp = int.Parse(node.Attributes["Experience"].Value);

                m_DBMgr.m_PlayerDB.F_setPlayerLv(nLv);
                m_DBMgr.m_PlayerDB.F_setPlayerExp(nExp);

                m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange);
            }
        }
        else
        {
            return;
        }
    }
    #endregion

    #region 自定义甘露封印任务需要的数据与服务端请求信息交互
    
    /// <summary>
    /// 云端和客户端杀怪数量交互
    /// </summary>
    public void SendNet_FinishTaskCount(CustomDelegate.AppDelegate nAppDelegate = null)
    {
        CustomDelegate.ReqAsyncDelegate reqAsyncDelegate = new CustomDelegate.ReqAsyncDelegate(SendNet_FinishTaskCount_Delegate);
        // GET_OPENSLOTRESULT is sent with an extra true argument to the network manager; after
        // parsing, the callback runs nAppDelegate.
        m_NetMgr.F_SendGameRequestAsync("GET_OPENSLOTRESULT", reqAsyncDelegate, nAppDelegate, true);
    }

    private void SendNet_FinishTaskCount_Delegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        RecvNet_SendNet_FinishTaskCount(XML);
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    //处理服务器返回的任务完成次数
    private void RecvNet_SendNet_FinishTaskCount(string XML)
    {

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(XML);

        // Each OpenSlot node overwrites FinishTaskCount, so the last node wins; with no nodes the
        // earlier value stays.
        XmlNodeList nodeLists = xmlDoc.SelectNodes("Data/OpenSlot");

        if (nodeLists.Count > 0)
        {
            foreach (XmlNode node in nodeLists)
            {
                FinishTaskCount = int.Parse(node.Attributes["FinishTaskCount"].Value);
            }
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// 获取完成自定义甘露封印任务的次数
    /// </summary>
    /// <returns></returns>
    public int F_GetFinishTaskCount()
    {
        // Returns the count from the last GET_OPENSLOTRESULT reply, or 0 before any reply.
        return FinishTaskCount;
    }
    
    #endregion


}
