/*
 * Holds the player's and the current boss's state on the client and keeps it in step with the game
 * server through text requests whose XML replies are parsed into the nested PlayerInfoType,
 * BossInfo and CardData holders. Requests go out through m_NetMgr with a response handler. Each
 * handler reads attributes with int.Parse or float.Parse, writes the shared holders, and in many
 * cases raises PlayerInfoChange through m_DelegateMgr so views can refresh. F_InitData must run
 * first because many members dereference m_PlayerInfo, m_bossInfo or CD_countdownMgr without a
 * null check, and the data counts as ready only once both the player-info reply and the boss check
 * have set their flags. Local changes go through ChangeInfoInPlayer as clamped deltas, server
 * snapshots go through setInfoPlayer as absolute overwrites, and pending kill, box and mana counts
 * pile up until a KILL_OGRE report commits them.
 */
using System;
using System.Timers;
using System.Xml;
using UnityEngine;

public class PlayerDB : DataBase {
    /// <summary>
    /// Card id from the last OPEN_BOX reply that produced a card. It is kept apart from n_CardData,
    /// so it survives the reset that the next box request makes to n_CardData.
    /// </summary>
    private int n_OpenPlayerBox_CardId;
    /// <summary>
    /// Card id from the last CHOOSE_BOX reply that had an item node, kept for the same reason as
    /// n_OpenPlayerBox_CardId.
    /// </summary>
    private int n_OpenBossBox_CardID;
    /// <summary>
    /// Drives HP and MP regeneration. F_InitData creates it, InitCountDownMgr gives it its rates
    /// after each PLAYER_INFO reply, and its MP and HP switches are turned on whenever that stat is
    /// below its cap after a delta or a snapshot.
    /// </summary>
    public CountDownMgr CD_countdownMgr;
    /// <summary>
    /// Three mana buckets. n_medium_Mp holds pending mana, F_RefreshMpStatus moves part of it into
    /// n_AbleMp, and F_RefreshUnableMp moves the rest into n_UnAbleMp. The kill report sends
    /// n_AbleMp as valid and n_UnAbleMp as invalid.
    /// </summary>
    private int n_medium_Mp;
    private int n_UnAbleMp;
    private int n_AbleMp;
    /// <summary>
    /// Box price and discount from a type 1 KILL_BOSS reply. m_KillBossRealPay is their product
    /// truncated to int, and it is the amount that choice 1 of CHOOSE_BOX takes from cash.
    /// </summary>
    private int m_KillBossRewardPay;
    private float m_RewardDiscount;
    private int m_KillBossRealPay;
    public int m_playerAttackValue;
    public int XXXX;
    private bool b_XianFuRef;
    private PlayerDB.CardData n_CardData;
    /// <summary>
    /// Set true by a box reply that produced a card. It is read through F_GetCardDataResultStatus
    /// and cleared through F_SetGetCardDataResultStatus.
    /// </summary>
    private bool n_beGetCardDataResultStatus;
    private CustomDelegate.ReqAsyncDelegate n_BossBoxReqAsyncDelegate;
    /// <summary>
    /// Choice number from the last SendNet_ForGetBossBox call. It is kept here because the reply
    /// handler has only the XML and the finish delegate to work with, and it needs the choice to
    /// decide whether to charge cash.
    /// </summary>
    private int n_ChoiceStatus;
    private PlayerDB.PlayerInfoType m_PlayerInfo;
    private PlayerDB.BossInfo m_bossInfo;
    /// <summary>
    /// Readiness flags. PlayerInfoReal is set by a parsed playerInfo node and BossIfAppearReal by a
    /// conclusive boss check. CheckAllDataReal raises V_IsRealData only when both are true.
    /// </summary>
    private bool PlayerInfoReal;
    private bool BossIfAppearReal;
    /// <summary>
    /// The request and finish delegates for kill reports and player-info refreshes are built lazily
    /// on first use and then reused for every later request.
    /// </summary>
    private CustomDelegate.ReqAsyncDelegate n_KillMonsterReqAsyncDelegate;
    private CustomDelegate.ReqAsyncDelegate n_PlayerInfoReqAsyncDelegate;
    private CustomDelegate.AppDelegate n_KillMonsterAppDelegate;
    private CustomDelegate.AppDelegate n_PlayerInfoReqAppDelegate;
    /// <summary>
    /// Set by the finish callbacks that the matching reply handlers invoke at their end.
    /// n_KillMonsterNetFinish is read and reset through the public accessors.
    /// </summary>
    private bool n_KillMonsterNetFinish;
    private bool n_PlayerInfoNetFinish;
    /// <summary>
    /// Counts consecutive UPDATE_ENGERGY replies that matched local mana while mana was below the
    /// cap. With synchronizationMax at 3 it allows two delayed resends, then returns to 0.
    /// </summary>
    private int tryIndex;
    public float m_PlayerAtkmultiple = 1f;
    /// <summary>
    /// Fallback trail effect. F_SetDefaultEffectType records it, so F_GetDefaultEffectType can give
    /// it back after F_setEffectType has changed the current effect.
    /// </summary>
    private GameSoundManager.EM_FightEff nDefaultEff = GameSoundManager.EM_FightEff.knife;
    /// <summary>
    /// Number from the last SET_MOBILE request. It is held until the reply shows success, because
    /// the reply carries only a money value and not the number.
    /// </summary>
    private string t_PhoneNum = string.Empty;
    private int synchronizationMax = 3;

    public PlayerDB() {
    }

    /// <summary>
    /// Clearing the flag before a box request means a true left over from an earlier box is not
    /// read as the new result.
    /// </summary>
    public void F_SetGetCardDataResultStatus() {
        n_beGetCardDataResultStatus = false;
    }

    public bool F_GetCardDataResultStatus() {
        return n_beGetCardDataResultStatus;
    }

    public PlayerDB.CardData F_GetCardData() {
        return n_CardData;
    }

    /// <summary>
    /// Each holder is created only when missing, so repeated calls keep the existing state. This
    /// must run before F_ReSetData and the plain accessors, which dereference these objects without
    /// a null check.
    /// </summary>
    public override void F_InitData() {
        if (m_PlayerInfo == null) {
            m_PlayerInfo = new PlayerDB.PlayerInfoType();
        }
        if (m_bossInfo == null) {
            m_bossInfo = new PlayerDB.BossInfo();
        }
        if (CD_countdownMgr == null) {
            CD_countdownMgr = new CountDownMgr();
        }
    }

    public override void F_GetGameDataFromServer() {
        SendMsg_ForGetPlayerInfo();
    }

    /// <summary>
    /// Clears both readiness flags, so V_IsRealData can be raised again only after fresh
    /// PLAYER_INFO and CHECK_BOSS replies. The level is zeroed, so the next snapshot's level is
    /// logged as a rise by F_setPlayerLv.
    /// </summary>
    public override void F_ReSetData() {
        PlayerInfoReal = false;
        BossIfAppearReal = false;
        m_PlayerInfo.m_nPlayerLv = 0;
        Debug.LogWarning("重置等级");
    }

    /// <summary>
    /// Sets V_IsRealData when both halves are in; with either flag still false it only logs the two
    /// flags.
    /// </summary>
    protected override void CheckAllDataReal() {
        Debug.LogWarning("玩家基本消息完成：PlayerInfoReal:  " + PlayerInfoReal + "\nBossIfAppearReal:  " + BossIfAppearReal);
        if (PlayerInfoReal && BossIfAppearReal) {
            V_IsRealData = true;
        }
    }

    /// <summary>
    /// No finish delegate is passed, so the reply goes to RecvMsg_ForGetPlayerInfo without a
    /// completion signal. F_SendPlayerInfoRequest is the variant that reports completion.
    /// </summary>
    public void SendMsg_ForGetPlayerInfo() {
        CustomDelegate.ReqAsyncDelegate callback = new CustomDelegate.ReqAsyncDelegate(ForGetPlayerInfo_Delegate);
        m_NetMgr.F_SendGameRequestAsync("PLAYER_INFO", callback, null, false, 0, true);
    }

    /// <summary>
    /// The number is concatenated into the query string exactly as given, and it is also stored in
    /// t_PhoneNum for the reply handler.
    /// </summary>
    public void SendMsg_BindPhoneNum(string _PhoneNum) {
        t_PhoneNum = _PhoneNum;
        CustomDelegate.ReqAsyncDelegate callback = new CustomDelegate.ReqAsyncDelegate(ForGetBindPhone_Delegate);
        m_NetMgr.F_SendGameRequestAsync("SET_MOBILE&mobile=" + _PhoneNum, callback, null, false, 0, true);
    }

    private void ForGetBindPhone_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null) {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList results = doc.SelectNodes("Data/Result");
        if (results.Count > 0) {
            foreach (XmlNode result in results) {
                // A positive money attribute counts as success. The pending number is then stored,
                // and cash is overwritten with that value rather than added to. A zero or negative
                // value leaves both unchanged, but PlayerInfoChange is still raised once for each
                // Result node.
                if (int.Parse(result.Attributes["money"].Value) > 0) {
                    m_PlayerInfo.m_UserPhoneNum = t_PhoneNum;
                    F_setPlayerCash(int.Parse(result.Attributes["money"].Value));
                    m_NetMgr.OutStr("绑定成功,获得100元宝!");
                }
                m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange, null, null);
            }
        }
    }

    private void ForGetPlayerInfo_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null) {
        RecvMsg_ForGetPlayerInfo(xml);
    }

    /// <summary>
    /// Applies a full PLAYER_INFO snapshot. The playerInfo section is parsed into locals, combined
    /// with config caps for the level, and written through setInfoPlayer. The show, showAtk and
    /// showDef sections then fill display counters directly. A missing section only sets isEmpty
    /// for a log line. The countdown manager is restarted at the end even when playerInfo was
    /// absent.
    /// </summary>
    private void RecvMsg_ForGetPlayerInfo(string xml) {
        XmlDocument doc = new XmlDocument();
        Debug.LogWarning("收到玩家基本信息：" + xml);
        doc.LoadXml(xml);
        // The regen rates and the countdown value stay 0 unless a playerInfo node supplies them,
        // and they are handed to InitCountDownMgr at the end either way.
        float mpAcc = 0f;
        float hpAcc = 0f;
        int mianZhangTime = 0;
        bool isEmpty = false;
        XmlNodeList nodes = doc.SelectNodes("Data/playerInfo");
        if (nodes.Count > 0) {
            int dropPropCount = 0;
            // Each local is seeded from the current value, but the loop overwrites all of them.
            // With several playerInfo nodes, the last node wins.
            int level = F_getPlayerLv();
            Debug.LogWarning("玩家本地等级=" + level);
            int gold = F_getPlayerGold();
            int cash = F_getPlayerCash();
            int hp = F_getPlayerHp();
            int mp = F_getPlayerMp();
            int exp = F_getPlayerExp();
            int boxCount = F_getPlayerBoxCount();
            int atkMin = m_PlayerInfo.m_nAllAtkMin;
            int atkMax = m_PlayerInfo.m_nAllAtkMax;
            int defMin = m_PlayerInfo.m_nAllDefMin;
            int defMax = m_PlayerInfo.m_nAllDefMax;
            foreach (XmlNode node in nodes) {
                dropPropCount = int.Parse(node.Attributes["dropPropCount"].Value);
                level = int.Parse(node.Attributes["level"].Value);
                gold = int.Parse(node.Attributes["gold"].Value);
                cash = int.Parse(node.Attributes["cash"].Value);
                hp = int.Parse(node.Attributes["hp"].Value);
                mp = int.Parse(node.Attributes["mp"].Value);
                exp = int.Parse(node.Attributes["exp"].Value);
                boxCount = int.Parse(node.Attributes["boxCount"].Value);
                atkMin = int.Parse(node.Attributes["atkMin"].Value);
                atkMax = int.Parse(node.Attributes["atkMax"].Value);
                defMin = int.Parse(node.Attributes["defMin"].Value);
                defMax = int.Parse(node.Attributes["defMax"].Value);
                mpAcc = float.Parse(node.Attributes["mpAcc"].Value);
                hpAcc = float.Parse(node.Attributes["hpAcc"].Value);
                mianZhangTime = int.Parse(node.Attributes["mianZhangRtime"].Value);
                m_PlayerInfo.m_FExpAddper = float.Parse(node.Attributes["ExpAddper"].Value);
                m_PlayerInfo.m_FGoldAddper = float.Parse(node.Attributes["GoldAddper"].Value);
                // The kill counters go straight into m_PlayerInfo and are copied into info below,
                // because setInfoPlayer overwrites these four fields from info.
                m_PlayerInfo.m_KillEnemyCount = int.Parse(node.Attributes["KillEnemyCount"].Value);
                m_PlayerInfo.m_KillBossCount = int.Parse(node.Attributes["KillBossCount"].Value);
                m_PlayerInfo.m_KillEnemyCount_Daily = int.Parse(node.Attributes["KillEnemyCount_Daily"].Value);
                m_PlayerInfo.m_KillBossCount_Daily = int.Parse(node.Attributes["KillBossCount_Daily"].Value);
                m_PlayerInfo.GameBgType = int.Parse(node.Attributes["GameBgType"].Value);
                m_PlayerInfo.m_KillEnemyCount_CreatBoss = int.Parse(node.Attributes["ogreCount"].Value);
                m_PlayerInfo.m_KillEnemyCount_CreatBoss_Constant = int.Parse(node.Attributes["ogreConfigCount"].Value);
                // The same ogreConfigCount value is also written to m_XianFuDB, so both holders
                // carry it.
                m_DBMgr.m_XianFuDB.F_set_KillEnemyCount_CreatBoss_Constant(int.Parse(node.Attributes["ogreConfigCount"].Value));
                m_PlayerInfo.m_UserPhoneNum = node.Attributes["Mobile"].Value;
            }
            PlayerDB.PlayerInfoType info = new PlayerDB.PlayerInfoType();
            info.m_KillEnemyCount = m_PlayerInfo.m_KillEnemyCount;
            info.m_KillBossCount = m_PlayerInfo.m_KillBossCount;
            info.m_KillEnemyCount_Daily = m_PlayerInfo.m_KillEnemyCount_Daily;
            info.m_KillBossCount_Daily = m_PlayerInfo.m_KillBossCount_Daily;
            // dropPropCount goes to m_XianFuPropsDB and is not kept in m_PlayerInfo.
            m_DBMgr.m_XianFuPropsDB.F_Set_RemainingNumber(dropPropCount);
            info.m_nPlayerLv = level;
            Debug.LogWarning("玩家服务器设置到本地的等级=" + info.m_nPlayerLv);
            info.m_nGold = gold;
            info.m_nCash = cash;
            info.m_nHp = hp;
            // The caps come from the game config for the received level, not from the reply. For
            // example, a reply with level 7 takes the HP, MP and needed-experience limits of level
            // 7.
            info.m_nHpMax = m_DBMgr.m_ConfigDB.m_GameConfig.F_getLimitHp(level);
            info.m_nMp = mp;
            info.m_nMpMax = m_DBMgr.m_ConfigDB.m_GameConfig.F_getLimitMp(level);
            info.m_nExp = exp;
            info.m_nNeedTheExp = m_DBMgr.m_ConfigDB.m_GameConfig.F_getLimitExp(level);
            info.m_nBoxCount = boxCount;
            // The attack and defence totals are written directly, since setInfoPlayer does not
            // copy them.
            m_PlayerInfo.m_nAllAtkMin = atkMin;
            m_PlayerInfo.m_nAllAtkMax = atkMax;
            m_PlayerInfo.m_nAllDefMin = defMin;
            m_PlayerInfo.m_nAllDefMax = defMax;
            // info's m_FMpAdder and m_FHpAdder are still 0, so setInfoPlayer zeroes them. The show
            // section below has to be parsed after this call to put real values back.
            setInfoPlayer(ref info);
            // Marks the player half of readiness; CheckAllDataReal then sets V_IsRealData if the
            // boss check has also finished.
            PlayerInfoReal = true;
            CheckAllDataReal();
        } else {
            isEmpty = true;
        }
        nodes = doc.SelectNodes("Data/show");
        if (nodes.Count > 0) {
            foreach (XmlNode node in nodes) {
                m_PlayerInfo.m_FMpAdder = float.Parse(node.Attributes["mpPercent"].Value);
                m_PlayerInfo.m_FHpAdder = float.Parse(node.Attributes["hpPercent"].Value);
                m_PlayerInfo.m_strGnlCount = node.Attributes["GnlCount"].Value;
            }
        } else {
            isEmpty = true;
        }
        nodes = doc.SelectNodes("Data/showAtk");
        if (nodes.Count > 0) {
            foreach (XmlNode node in nodes) {
                m_PlayerInfo.m_nAtkCount = int.Parse(node.Attributes["atkCount"].Value);
                m_PlayerInfo.m_nAtkSucsCount = int.Parse(node.Attributes["atkSucsCount"].Value);
                m_PlayerInfo.m_nRobGold = int.Parse(node.Attributes["robGold"].Value);
                m_PlayerInfo.m_nRobThing = int.Parse(node.Attributes["robThing"].Value);
            }
        } else {
            isEmpty = true;
        }
        nodes = doc.SelectNodes("Data/showDef");
        if (nodes.Count != 0) {
            foreach (XmlNode node in nodes) {
                m_PlayerInfo.m_nDefCount = int.Parse(node.Attributes["defCount"].Value);
                m_PlayerInfo.m_nDefSucsCount = int.Parse(node.Attributes["defSucsCount"].Value);
                m_PlayerInfo.m_nDefGold = int.Parse(node.Attributes["defGold"].Value);
                // An activeNowStatus of -1 means unactiveNowStatus is used instead. For example,
                // active -1 with unactive 4 gives obstacle position 4.
                m_PlayerInfo.m_CurrObstaclePos = int.Parse(node.Attributes["activeNowStatus"].Value);
                if (m_PlayerInfo.m_CurrObstaclePos == -1) {
                    m_PlayerInfo.m_CurrObstaclePos = int.Parse(node.Attributes["unactiveNowStatus"].Value);
                }
                Debug.Log("UUUUUUUU:::::   " + m_PlayerInfo.m_CurrObstaclePos);
            }
        } else {
            isEmpty = true;
        }
        if (isEmpty) {
            Debug.Log("玩家基本信息接口：当前收到空数据包，可能是玩家信息有误或者网络有问题");
        }
        // Called unconditionally. It sets the rates from the last playerInfo node, or zeros, and
        // switches the clock on.
        InitCountDownMgr(mpAcc, hpAcc, mianZhangTime);
    }

    /// <summary>
    /// Hands the MP rate, HP rate and countdown value from PLAYER_INFO to the countdown manager,
    /// then switches its clock on.
    /// </summary>
    private void InitCountDownMgr(float fMpVel, float fHpVel, int nMianZhangRt) {
        CD_countdownMgr.F_setAllVelocity(fMpVel, fHpVel, nMianZhangRt);
        CD_countdownMgr.F_setCountDownClockISRun(true);
    }

    /// <summary>
    /// Sends a kill report only when the box global, n_AbleMp, n_UnAbleMp or the kill global is
    /// positive. A missing global reads as "-1", which fails the check, but it would still be sent
    /// as -1 if another counter triggers the request. The invalid field is a literal 0 here, while
    /// F_SendKillMonsterRequest sends n_UnAbleMp.
    /// </summary>
    public void SendNet_ForSetPlayerBoxCount() {
        if (int.Parse(m_DBMgr.F_GetGlobalVal(EM_GlobalKey.CCboxCount, "-1")) > 0 || n_AbleMp > 0 || n_UnAbleMp > 0 || int.Parse(m_DBMgr.F_GetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "-1")) > 0) {
            CustomDelegate.ReqAsyncDelegate callback = new CustomDelegate.ReqAsyncDelegate(ForSetPlayerBoxCount_Delegate);
            string request = "KILL_OGRE&boxCount=" + int.Parse(m_DBMgr.F_GetGlobalVal(EM_GlobalKey.CCboxCount, "-1"))
                + "&valid=" + n_AbleMp
                + "&invalid=" + 0
                + "&ogreCount=" + int.Parse(m_DBMgr.F_GetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "-1"));
            m_NetMgr.F_SendGameRequestAsync(request, callback, null, false, 0, true);
        }
    }

    /// <summary>
    /// Commits the pending counts through F_SendKillMonsterRequest, which, unlike
    /// SendNet_ForSetPlayerBoxCount, sends without checking whether any counter is positive.
    /// </summary>
    public void SendNet_CommitData() {
        F_SendKillMonsterRequest();
    }

    private void ForSetPlayerBoxCount_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null) {
        RecvNet_ForSetPlayerBoxCount(xml);
    }

    /// <summary>
    /// Applies the reply to SendNet_ForSetPlayerBoxCount with the same rules as
    /// F_KillMonsterDelegate. Only the id of the last result node decides the case.
    /// </summary>
    private void RecvNet_ForSetPlayerBoxCount(string xml) {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList results = doc.SelectNodes("Data/addition/result");
        if (results.Count > 0) {
            int resultId = 0;
            foreach (XmlNode result in results) {
                resultId = int.Parse(result.Attributes["id"].Value);
            }
            // Ids 1 and 2 add the pending global counts to the held totals before zeroing them.
            // For example, CCboxCount "3" and KillEnemyCountMutual "12" add 3 boxes and 12 kills,
            // then both globals become "0".
            switch (resultId) {
            case 1:
                m_DBMgr.m_PlayerDB.F_ChangePlayerBoxCount(int.Parse(m_DBMgr.F_GetGlobalVal(EM_GlobalKey.CCboxCount, "-1")));
                string killCount = m_DBMgr.F_GetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "-1");
                F_ChangePlayerKillEnemyCount(int.Parse(killCount));
                n_AbleMp = 0;
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "0");
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.CCboxCount, "0");
                break;
            case 2:
                m_DBMgr.m_PlayerDB.F_ChangePlayerBoxCount(int.Parse(m_DBMgr.F_GetGlobalVal(EM_GlobalKey.CCboxCount, "-1")));
                string killCountTwo = m_DBMgr.F_GetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "-1");
                F_ChangePlayerKillEnemyCount(int.Parse(killCountTwo));
                n_AbleMp = 0;
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "0");
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.CCboxCount, "0");
                Debug.Log("_________commit________Success!!!!2 ");
                break;
            // Any other id zeroes n_AbleMp and both globals without adding them, so those boxes
            // and kills never reach the held totals.
            default:
                n_AbleMp = 0;
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "0");
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.CCboxCount, "0");
                break;
            }
        } else {
            Debug.Log("获取箱子数目接口：当前收到空数据包，可能是没有箱子信息或者网络有问题");
        }
    }

    /// <summary>
    /// Builds the KILL_OGRE report from the global box and kill counts plus both mana buckets.
    /// n_KillMonsterAppDelegate goes with the request and reaches the handler as nAppDelegate,
    /// which is how F_KillMonsterNetFinish gets called.
    /// </summary>
    private void F_SendKillMonsterRequest() {
        if (n_KillMonsterReqAsyncDelegate == null) {
            n_KillMonsterReqAsyncDelegate = new CustomDelegate.ReqAsyncDelegate(F_KillMonsterDelegate);
        }
        if (n_KillMonsterAppDelegate == null) {
            n_KillMonsterAppDelegate = new CustomDelegate.AppDelegate(F_KillMonsterNetFinish);
        }
        string request = "KILL_OGRE&boxCount=" + int.Parse(m_DBMgr.F_GetGlobalVal(EM_GlobalKey.CCboxCount, "-1"))
            + "&valid=" + n_AbleMp
            + "&invalid=" + n_UnAbleMp
            + "&ogreCount=" + int.Parse(m_DBMgr.F_GetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "-1"));
        m_NetMgr.F_SendGameRequestAsync(request, n_KillMonsterReqAsyncDelegate, n_KillMonsterAppDelegate, false, 0, true);
    }

    /// <summary>
    /// Reads the id of the last result node. Ids 1 and 2 apply the pending global counts to the box
    /// and kill totals, and any other id discards them. Whenever a result node exists, n_AbleMp and
    /// both globals end at 0, while n_UnAbleMp keeps its value. With no result node, nothing is
    /// reset.
    /// </summary>
    private void F_KillMonsterDelegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null) {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList results = doc.SelectNodes("Data/addition/result");
        if (results.Count > 0) {
            int resultId = 0;
            foreach (XmlNode result in results) {
                resultId = int.Parse(result.Attributes["id"].Value);
            }
            switch (resultId) {
            case 1:
                m_DBMgr.m_PlayerDB.F_ChangePlayerBoxCount(int.Parse(m_DBMgr.F_GetGlobalVal(EM_GlobalKey.CCboxCount, "-1")));
                string killCount = m_DBMgr.F_GetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "-1");
                F_ChangePlayerKillEnemyCount(int.Parse(killCount));
                n_AbleMp = 0;
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "0");
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.CCboxCount, "0");
                break;
            case 2:
                m_DBMgr.m_PlayerDB.F_ChangePlayerBoxCount(int.Parse(m_DBMgr.F_GetGlobalVal(EM_GlobalKey.CCboxCount, "-1")));
                string killCountTwo = m_DBMgr.F_GetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "-1");
                F_ChangePlayerKillEnemyCount(int.Parse(killCountTwo));
                n_AbleMp = 0;
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "0");
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.CCboxCount, "0");
                break;
            default:
                n_AbleMp = 0;
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "0");
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.CCboxCount, "0");
                break;
            }
        } else {
            Debug.Log("获取箱子数目接口：当前收到空数据包，可能是没有箱子信息或者网络有问题");
        }
        // The finish callback runs even when the reply had no result node, so whatever waits on
        // the finish flag is released in both cases.
        if (nAppDelegate != null) {
            nAppDelegate();
        }
    }

    private void F_KillMonsterNetFinish() {
        n_KillMonsterNetFinish = true;
    }

    public bool F_GetKillMonsterNetFinishStatus() {
        return n_KillMonsterNetFinish;
    }

    /// <summary>
    /// Resetting the flag, false by default, before a new report makes
    /// F_GetKillMonsterNetFinishStatus reflect only that report.
    /// </summary>
    public void F_SetKillMonsterNetFinishStatus(bool nStatus = false) {
        n_KillMonsterNetFinish = nStatus;
    }

    /// <summary>
    /// Player-info refresh with a completion signal. The reply goes to F_GetPlayerInfoDelegate,
    /// which calls F_GetPlayerInfoNetFinish at its end to set n_PlayerInfoNetFinish.
    /// </summary>
    public void F_SendPlayerInfoRequest() {
        if (n_PlayerInfoReqAsyncDelegate == null) {
            n_PlayerInfoReqAsyncDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetPlayerInfoDelegate);
        }
        if (n_PlayerInfoReqAppDelegate == null) {
            n_PlayerInfoReqAppDelegate = new CustomDelegate.AppDelegate(F_GetPlayerInfoNetFinish);
        }
        m_NetMgr.F_SendGameRequestAsync("PLAYER_INFO", n_PlayerInfoReqAsyncDelegate, n_PlayerInfoReqAppDelegate, false, 0, true);
    }

    /// <summary>
    /// Parses PLAYER_INFO the same way as RecvMsg_ForGetPlayerInfo, but skips dropPropCount, the
    /// Mobile attribute and the obstacle position. It calls the finish delegate after restarting
    /// the countdown manager.
    /// </summary>
    private void F_GetPlayerInfoDelegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null) {
        XmlDocument doc = new XmlDocument();
        Debug.Log("收到玩家基本信息Delegate：" + xml);
        doc.LoadXml(xml);
        float mpAcc = 0f;
        float hpAcc = 0f;
        int mianZhangTime = 0;
        bool isEmpty = false;
        XmlNodeList nodes = doc.SelectNodes("Data/playerInfo");
        if (nodes.Count > 0) {
            int level = F_getPlayerLv();
            int gold = F_getPlayerGold();
            int cash = F_getPlayerCash();
            int hp = F_getPlayerHp();
            int mp = F_getPlayerMp();
            int exp = F_getPlayerExp();
            int boxCount = F_getPlayerBoxCount();
            int atkMin = m_PlayerInfo.m_nAllAtkMin;
            int atkMax = m_PlayerInfo.m_nAllAtkMax;
            int defMin = m_PlayerInfo.m_nAllDefMin;
            int defMax = m_PlayerInfo.m_nAllDefMax;
            foreach (XmlNode node in nodes) {
                level = int.Parse(node.Attributes["level"].Value);
                gold = int.Parse(node.Attributes["gold"].Value);
                cash = int.Parse(node.Attributes["cash"].Value);
                hp = int.Parse(node.Attributes["hp"].Value);
                mp = int.Parse(node.Attributes["mp"].Value);
                exp = int.Parse(node.Attributes["exp"].Value);
                boxCount = int.Parse(node.Attributes["boxCount"].Value);
                atkMin = int.Parse(node.Attributes["atkMin"].Value);
                atkMax = int.Parse(node.Attributes["atkMax"].Value);
                defMin = int.Parse(node.Attributes["defMin"].Value);
                defMax = int.Parse(node.Attributes["defMax"].Value);
                mpAcc = float.Parse(node.Attributes["mpAcc"].Value);
                hpAcc = float.Parse(node.Attributes["hpAcc"].Value);
                mianZhangTime = int.Parse(node.Attributes["mianZhangRtime"].Value);
                m_PlayerInfo.m_FExpAddper = float.Parse(node.Attributes["ExpAddper"].Value);
                m_PlayerInfo.m_FGoldAddper = float.Parse(node.Attributes["GoldAddper"].Value);
                m_PlayerInfo.m_KillEnemyCount = int.Parse(node.Attributes["KillEnemyCount"].Value);
                m_PlayerInfo.m_KillBossCount = int.Parse(node.Attributes["KillBossCount"].Value);
                m_PlayerInfo.m_KillEnemyCount_Daily = int.Parse(node.Attributes["KillEnemyCount_Daily"].Value);
                m_PlayerInfo.m_KillBossCount_Daily = int.Parse(node.Attributes["KillBossCount_Daily"].Value);
                m_PlayerInfo.GameBgType = int.Parse(node.Attributes["GameBgType"].Value);
                m_PlayerInfo.m_KillEnemyCount_CreatBoss = int.Parse(node.Attributes["ogreCount"].Value);
                m_PlayerInfo.m_KillEnemyCount_CreatBoss_Constant = int.Parse(node.Attributes["ogreConfigCount"].Value);
                m_DBMgr.m_XianFuDB.F_set_KillEnemyCount_CreatBoss_Constant(int.Parse(node.Attributes["ogreConfigCount"].Value));
            }
            PlayerDB.PlayerInfoType info = new PlayerDB.PlayerInfoType();
            info.m_KillEnemyCount = m_PlayerInfo.m_KillEnemyCount;
            info.m_KillBossCount = m_PlayerInfo.m_KillBossCount;
            info.m_KillEnemyCount_Daily = m_PlayerInfo.m_KillEnemyCount_Daily;
            info.m_KillBossCount_Daily = m_PlayerInfo.m_KillBossCount_Daily;
            info.m_nPlayerLv = level;
            info.m_nGold = gold;
            info.m_nCash = cash;
            info.m_nHp = hp;
            info.m_nHpMax = m_DBMgr.m_ConfigDB.m_GameConfig.F_getLimitHp(level);
            info.m_nMp = mp;
            info.m_nMpMax = m_DBMgr.m_ConfigDB.m_GameConfig.F_getLimitMp(level);
            info.m_nExp = exp;
            info.m_nNeedTheExp = m_DBMgr.m_ConfigDB.m_GameConfig.F_getLimitExp(level);
            info.m_nBoxCount = boxCount;
            m_PlayerInfo.m_nAllAtkMin = atkMin;
            m_PlayerInfo.m_nAllAtkMax = atkMax;
            m_PlayerInfo.m_nAllDefMin = defMin;
            m_PlayerInfo.m_nAllDefMax = defMax;
            // As in the other handler, setInfoPlayer zeroes the MP and HP adders here, so the show
            // section must be parsed after this call.
            setInfoPlayer(ref info);
            PlayerInfoReal = true;
            CheckAllDataReal();
        } else {
            isEmpty = true;
        }
        nodes = doc.SelectNodes("Data/show");
        if (nodes.Count > 0) {
            foreach (XmlNode node in nodes) {
                m_PlayerInfo.m_FMpAdder = float.Parse(node.Attributes["mpPercent"].Value);
                m_PlayerInfo.m_FHpAdder = float.Parse(node.Attributes["hpPercent"].Value);
                m_PlayerInfo.m_strGnlCount = node.Attributes["GnlCount"].Value;
            }
        } else {
            isEmpty = true;
        }
        nodes = doc.SelectNodes("Data/showAtk");
        if (nodes.Count > 0) {
            foreach (XmlNode node in nodes) {
                m_PlayerInfo.m_nAtkCount = int.Parse(node.Attributes["atkCount"].Value);
                m_PlayerInfo.m_nAtkSucsCount = int.Parse(node.Attributes["atkSucsCount"].Value);
                m_PlayerInfo.m_nRobGold = int.Parse(node.Attributes["robGold"].Value);
                m_PlayerInfo.m_nRobThing = int.Parse(node.Attributes["robThing"].Value);
            }
        } else {
            isEmpty = true;
        }
        nodes = doc.SelectNodes("Data/showDef");
        if (nodes.Count != 0) {
            foreach (XmlNode node in nodes) {
                m_PlayerInfo.m_nDefCount = int.Parse(node.Attributes["defCount"].Value);
                m_PlayerInfo.m_nDefSucsCount = int.Parse(node.Attributes["defSucsCount"].Value);
                m_PlayerInfo.m_nDefGold = int.Parse(node.Attributes["defGold"].Value);
            }
        } else {
            isEmpty = true;
        }
        if (isEmpty) {
            Debug.Log("玩家基本信息接口：当前收到空数据包，可能是玩家信息有误或者网络有问题");
        }
        InitCountDownMgr(mpAcc, hpAcc, mianZhangTime);
        // Runs after all sections are applied, including when the reply was empty, so the finish
        // flag is set in every case that gets this far.
        if (nAppDelegate != null) {
            nAppDelegate();
        }
    }

    private void F_GetPlayerInfoNetFinish() {
        n_PlayerInfoNetFinish = true;
    }

    /// <summary>
    /// Resets n_CardData to fixed defaults before sending, so F_GetCardData returns those values
    /// until a reply writes a card.
    /// </summary>
    public void SendNet_ForOpenPlayerBox() {
        n_CardData.n_CardGID = 0L;
        n_CardData.n_CardID = 60001;
        CustomDelegate.ReqAsyncDelegate callback = new CustomDelegate.ReqAsyncDelegate(SendNet_ForOpenPlayerBox_Delegate);
        m_NetMgr.F_SendGameRequestAsync("OPEN_BOX", callback, null, false, 0, true);
    }

    private void SendNet_ForOpenPlayerBox_Delegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null) {
        RecvNet_ForOpenPlayerBox(XML);
    }

    /// <summary>
    /// A card node with id -1 ends the handler at once, leaving n_CardData at the defaults and the
    /// ready flag unchanged. Otherwise the card is stored, the ready flag is set, and its id is
    /// copied to n_OpenPlayerBox_CardId. With several card nodes, the last one wins.
    /// </summary>
    private void RecvNet_ForOpenPlayerBox(string xml) {
        Debug.Log("玩家打开箱子回调消息：" + xml);
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList cards = doc.SelectNodes("Data/card");
        if (cards.Count > 0) {
            long cardGid = 0L;
            int cardId = 0;
            foreach (XmlNode card in cards) {
                cardGid = long.Parse(card.Attributes["id"].Value);
                if (cardGid == -1L) {
                    return;
                }
                cardId = int.Parse(card.Attributes["cardId"].Value);
                n_CardData.n_CardGID = cardGid;
                n_CardData.n_CardID = cardId;
                n_beGetCardDataResultStatus = true;
                n_OpenPlayerBox_CardId = cardId;
            }
        } else {
            Debug.Log("玩家打开箱子接口：当前收到空数据包，可能是没有剩余箱子或者网络有问题");
        }
    }

    /// <summary>
    /// The boss check is the second readiness half; its handler sets BossIfAppearReal once the
    /// outcome is known.
    /// </summary>
    public void SendNet_BossIfAppear() {
        CustomDelegate.ReqAsyncDelegate callback = new CustomDelegate.ReqAsyncDelegate(BossIfAppear_Delegate);
        m_NetMgr.F_SendGameRequestAsync("CHECK_BOSS", callback, null, false, 0, true);
    }

    private void BossIfAppear_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null) {
        // Only an exact empty Data element counts as "no boss" and goes straight to readiness. Any
        // other text, even the same element with different whitespace, goes through full parsing.
        if (xml.Equals("<Data></Data>")) {
            BossIfAppearReal = true;
            CheckAllDataReal();
        } else {
            RecvNet_BossIfAppear(xml);
        }
    }

    /// <summary>
    /// Parses the boss check. A boss node switches to boss mode with boss music, clears the pending
    /// box and kill globals, and loads HP, card and end time. A result type other than 1 then
    /// forces normal mode and marks the boss absent, even if a boss node was read. A reply of type
    /// 1 without a boss node, or with no result node, leaves BossIfAppearReal false.
    /// </summary>
    private void RecvNet_BossIfAppear(string xml) {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList results = doc.SelectNodes("Data/result");
        XmlNodeList bosses = doc.SelectNodes("Data/boss");
        XmlNodeList dialogues = doc.SelectNodes("Data/dialogue");
        if (results.Count > 0) {
            int resultType = 0;
            int cardId = 0;
            int hpMax = 0;
            int hpNow = 0;
            int endTime = 0;
            if (results.Count > 0) {
                foreach (XmlNode result in results) {
                    resultType = int.Parse(result.Attributes["type"].Value);
                }
            }
            if (bosses.Count > 0) {
                foreach (XmlNode boss in bosses) {
                    m_SoundMgr.F_setBGMusic(GameSoundManager.EM_BGMusic.BossBG);
                    // Zeroing CCboxCount and KillEnemyCountMutual here drops any counts not yet
                    // committed by a kill report before boss mode starts.
                    m_DBMgr.F_SetGlobalVal(EM_GlobalKey.BossMode, "1");
                    m_DBMgr.F_SetGlobalVal(EM_GlobalKey.BossIfThere, "0");
                    m_DBMgr.F_SetGlobalVal(EM_GlobalKey.BossIfDeath, "0");
                    m_DBMgr.F_SetGlobalVal(EM_GlobalKey.CCboxCount, "0");
                    m_DBMgr.F_SetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "0");
                    cardId = int.Parse(boss.Attributes["cid"].Value);
                    hpMax = int.Parse(boss.Attributes["hpMax"].Value);
                    hpNow = int.Parse(boss.Attributes["hp"].Value);
                    endTime = int.Parse(boss.Attributes["endtime"].Value);
                    m_bossInfo.m_nHpMax = hpMax;
                    m_bossInfo.m_nHpNow = hpNow;
                    m_bossInfo.m_nCardId = cardId;
                    m_bossInfo.m_nEndtimeCD = endTime;
                    BossIfAppearReal = true;
                    CheckAllDataReal();
                }
            }
            if (dialogues.Count > 0) {
                foreach (XmlNode dialogue in dialogues) {
                    m_bossInfo.m_nDialogue_come = int.Parse(dialogue.Attributes["come"].Value);
                    m_bossInfo.m_nDialogue_leave = int.Parse(dialogue.Attributes["leave"].Value);
                }
            }
            // This branch runs after the boss section. A non-1 type therefore overrides the boss
            // mode, music and HP that a boss node may have just set.
            if (resultType != 1) {
                m_SoundMgr.F_setBGMusic(GameSoundManager.EM_BGMusic.gameBG);
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.BossMode, "0");
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.BossIfThere, "0");
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.BossIfDeath, "0");
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.CCboxCount, "0");
                m_DBMgr.F_SetGlobalVal(EM_GlobalKey.KillEnemyCountMutual, "0");
                m_bossInfo.m_nHpMax = 0;
                // An HP of -1 with a max of 0 marks "no boss"; F_ReSetBossHpNow writes the same
                // -1.
                m_bossInfo.m_nHpNow = -1;
                BossIfAppearReal = true;
                CheckAllDataReal();
                return;
            }
        } else {
            Debug.Log("boss出现接口：当前收到空数据包，可能是没有达到boss出现条件或者网络有问题");
        }
    }

    /// <summary>
    /// Uses F_SendGameRequest, which returns the reply text directly, so the boss is loaded before
    /// this method returns.
    /// </summary>
    public void SendNet_BossAppear() {
        string response = m_NetMgr.F_SendGameRequest("REFRESH_BOSS");
        RecvNet_BossAppear(response);
    }

    /// <summary>
    /// Loads a freshly spawned boss at full HP and resets the kill counter kept in m_PlayerInfo. If
    /// a result node comes with no boss node, HP, card id and end time are written as 0.
    /// </summary>
    private void RecvNet_BossAppear(string xml) {
        Debug.Log("请求出现boss的回调" + xml);
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList results = doc.SelectNodes("Data/result");
        XmlNodeList bosses = doc.SelectNodes("Data/boss");
        XmlNodeList dialogues = doc.SelectNodes("Data/dialogue");
        if (results.Count > 0) {
            int endTime = 0;
            int cardId = 0;
            int hpMax = 0;
            if (bosses.Count > 0) {
                foreach (XmlNode boss in bosses) {
                    cardId = int.Parse(boss.Attributes["cid"].Value);
                    hpMax = int.Parse(boss.Attributes["hpMax"].Value);
                    // The end time is shortened by 3 and floored at 0. For example, endtime 60
                    // gives 57, and endtime 2 gives 0.
                    endTime = int.Parse(boss.Attributes["endtime"].Value) - 3;
                    if (endTime <= 0) {
                        endTime = 0;
                    }
                }
            }
            if (dialogues.Count > 0) {
                foreach (XmlNode dialogue in dialogues) {
                    m_bossInfo.m_nDialogue_come = int.Parse(dialogue.Attributes["come"].Value);
                    m_bossInfo.m_nDialogue_leave = int.Parse(dialogue.Attributes["leave"].Value);
                }
            }
            m_bossInfo.m_nHpMax = hpMax;
            m_bossInfo.m_nHpNow = hpMax;
            m_bossInfo.m_nCardId = cardId;
            m_bossInfo.m_nEndtimeCD = endTime;
            m_PlayerInfo.m_KillEnemyCount_CreatBoss = 0;
        } else {
            Debug.Log("请求出现boss接口：当前收到空数据包，可能是没有达到boss条件或者网络有问题");
        }
    }

    /// <summary>
    /// Sends n_Power as the blood value. The caller's nAppDelegate goes with the request and is run
    /// by the handler after the reply is parsed.
    /// </summary>
    public void SendNet_ForHitTheBoss(int n_Power, CustomDelegate.AppDelegate nAppDelegate = null) {
        CustomDelegate.ReqAsyncDelegate callback = new CustomDelegate.ReqAsyncDelegate(SendNet_ForHitTheBoss_Delegate);
        m_NetMgr.F_SendGameRequestAsync("KILL_BOSS&blood=" + n_Power, callback, nAppDelegate, false, 0, true);
    }

    private void SendNet_ForHitTheBoss_Delegate(string XML, CustomDelegate.AppDelegate nAppDelegate = null) {
        RecvNet_ForHitTheBoss(XML);
        if (nAppDelegate != null) {
            nAppDelegate();
        }
    }

    /// <summary>
    /// Each result node is handled in turn by its type. Type 1 records the box price and discounted
    /// pay and marks the fight won. Type 2 records boss defence, marks it lost, and passes the
    /// whole reply to FightingDB. Type 5 updates only the minimum defence, and types 3 and 4 change
    /// nothing.
    /// </summary>
    private void RecvNet_ForHitTheBoss(string xml) {
        Debug.Log("击中boss回调：" + xml);
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList results = doc.SelectNodes("Data/result");
        if (results.Count > 0) {
            int resultType = 0;
            foreach (XmlNode result in results) {
                resultType = int.Parse(result.Attributes["type"].Value);
                switch (resultType) {
                case 1:
                    m_KillBossRewardPay = int.Parse(result.Attributes["getBoxPrice"].Value);
                    m_RewardDiscount = float.Parse(result.Attributes["getDiscount"].Value);
                    // Pay is price times discount, truncated toward zero by the int cast. For
                    // example, 150 at 0.8 gives 120, and 99 at 0.5 gives 49.
                    float realPay = m_KillBossRewardPay * m_RewardDiscount;
                    m_KillBossRealPay = (int)realPay;
                    m_PlayerInfo.m_bossFightIfSuc = true;
                    m_bossInfo.m_nDefMin = int.Parse(result.Attributes["bossMinDefence"].Value);
                    m_bossInfo.m_nDefMax = int.Parse(result.Attributes["bossMaxDefence"].Value);
                    break;
                case 2:
                    m_bossInfo.m_nDefMin = int.Parse(result.Attributes["bossMinDefence"].Value);
                    m_bossInfo.m_nDefMax = int.Parse(result.Attributes["bossMaxDefence"].Value);
                    m_PlayerInfo.m_bossFightIfSuc = false;
                    m_DBMgr.m_FightingDB.RecvNet_ForPowerContrast(xml);
                    break;
                case 3:
                    break;
                case 4:
                    Debug.Log("not enought Mp");
                    break;
                case 5:
                    Debug.Log("Said time-out");
                    m_bossInfo.m_nDefMin = int.Parse(result.Attributes["bossMinDefence"].Value);
                    break;
                default:
                    break;
                }
            }
        } else {
            Debug.Log("击中boss接口：当前收到空数据包，可能是击打条件不足或者网络有问题");
        }
    }

    /// <summary>
    /// Resets n_CardData to the fixed defaults and stores the choice in n_ChoiceStatus. The reply
    /// handler reads it from there, because only the XML and the finish delegate are passed to it.
    /// </summary>
    public void SendNet_ForGetBossBox(int n_choiceType, CustomDelegate.AppDelegate nAppDelegate = null) {
        n_CardData.n_CardGID = 0L;
        n_CardData.n_CardID = 60001;
        n_ChoiceStatus = n_choiceType;
        if (n_BossBoxReqAsyncDelegate == null) {
            n_BossBoxReqAsyncDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetBossBoxRequestData);
        }
        m_NetMgr.F_SendGameRequestAsync("CHOOSE_BOX&number=" + n_choiceType, n_BossBoxReqAsyncDelegate, nAppDelegate, false, 0, true);
    }

    /// <summary>
    /// Choice 1 charges F_GetKillBossRealCash once per item node, through ChangeInfoInPlayer, so
    /// cash stops at 0. For example, a pay of 120 against cash 100 leaves 0. The card from the last
    /// item becomes n_CardData and the ready flag is set. The caller's delegate runs whether or not
    /// items came back.
    /// </summary>
    private void F_GetBossBoxRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null) {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(XML);
        XmlNodeList items = doc.SelectNodes("Data/item");
        if (items.Count > 0) {
            long cardGid = 0L;
            int cardId = 0;
            foreach (XmlNode item in items) {
                cardGid = long.Parse(item.Attributes["nId"].Value);
                cardId = int.Parse(item.Attributes["cardNum"].Value);
                if (n_ChoiceStatus == 1) {
                    int realCash = F_GetKillBossRealCash();
                    F_ChangePlayerCash(realCash * -1);
                }
            }
            n_CardData.n_CardGID = cardGid;
            n_CardData.n_CardID = cardId;
            n_beGetCardDataResultStatus = true;
            n_OpenBossBox_CardID = cardId;
        } else {
            Debug.Log("开启boss箱子接口：当前收到空数据包，可能是没有开启条件或者网络有问题");
        }
        if (nAppDelegate != null) {
            nAppDelegate();
        }
    }

    private void RecvNet_ForGetBossBox(string xml, int n_choiceType) {
        Debug.Log("收到boss开启箱子回调：" + xml);
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList items = doc.SelectNodes("Data/item");
        if (items.Count > 0) {
            long cardGid = 0L;
            int cardId = 0;
            foreach (XmlNode item in items) {
                cardGid = long.Parse(item.Attributes["nId"].Value);
                cardId = int.Parse(item.Attributes["cardNum"].Value);
                if (n_choiceType == 1) {
                    int realCash = F_GetKillBossRealCash();
                    F_ChangePlayerCash(realCash * -1);
                }
            }
            n_CardData.n_CardGID = cardGid;
            n_CardData.n_CardID = cardId;
            n_beGetCardDataResultStatus = true;
            n_OpenBossBox_CardID = cardId;
        } else {
            Debug.Log("开启boss箱子接口：当前收到空数据包，可能是没有开启条件或者网络有问题");
        }
    }

    /// <summary>
    /// DEFEN_COUNT refresh; its reply overwrites the defence counters that PLAYER_INFO filled from
    /// showDef.
    /// </summary>
    public void SendNet_DefCount() {
        CustomDelegate.ReqAsyncDelegate callback = new CustomDelegate.ReqAsyncDelegate(DefCount_Delegate);
        m_NetMgr.F_SendGameRequestAsync("DEFEN_COUNT", callback, null, false, 0, true);
    }

    private void DefCount_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null) {
        RecvNet_DefCount(xml);
    }

    /// <summary>
    /// With several Def nodes, only the last one's TotalCount and DefSuccess are kept. The counters
    /// stay unchanged when no Def node arrives.
    /// </summary>
    private void RecvNet_DefCount(string xml) {
        Debug.Log("防守成功和总共的次数回调：" + xml);
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList defs = doc.SelectNodes("Data/Def");
        if (defs.Count > 0) {
            int totalCount = 0;
            int successCount = 0;
            int defGold = 0;
            foreach (XmlNode def in defs) {
                totalCount = int.Parse(def.Attributes["TotalCount"].Value);
                successCount = int.Parse(def.Attributes["DefSuccess"].Value);
                defGold = 10;
            }
            m_PlayerInfo.m_nDefCount = totalCount;
            m_PlayerInfo.m_nDefSucsCount = successCount;
            m_PlayerInfo.m_nDefGold = defGold;
        } else {
            Debug.Log("防守成功和总共次数接口：当前收到空数据包，可能是没有防守次数或者网络有问题");
        }
    }

    public void SendNet_UPDATE_ENGERGY() {
        CustomDelegate.ReqAsyncDelegate callback = new CustomDelegate.ReqAsyncDelegate(UPDATE_ENGERGY_Delegate);
        m_NetMgr.F_SendGameRequestAsync("UPDATE_ENGERGY", callback, null, false, 0, true);
    }

    private void UPDATE_ENGERGY_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null) {
        RecvNet_UPDATE_ENGERGY(xml);
        if (nAppDelegate != null) {
            nAppDelegate();
        }
    }

    /// <summary>
    /// A server mana value that differs from local mana is adopted. A value that matches while mana
    /// is below the cap schedules a delayed resend instead, up to the synchronizationMax limit.
    /// PlayerInfoChange is raised for each Result node either way.
    /// </summary>
    private void RecvNet_UPDATE_ENGERGY(string xml) {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList results = doc.SelectNodes("Data/Result");
        if (results.Count > 0) {
            foreach (XmlNode result in results) {
                int value = int.Parse(result.Attributes["value"].Value);
                if (value != m_PlayerInfo.m_nMp) {
                    m_PlayerInfo.m_nMp = value;
                } else if (F_getPlayerMp() != F_getPlayerMpMax()) {
                    // Trace with synchronizationMax 3. The first match makes tryIndex 1 and starts
                    // a timer, and the second makes it 2 and starts another. The third makes it 3,
                    // starts no timer, and resets it to 0. A differing value does not reset it.
                    if (tryIndex < synchronizationMax) {
                        tryIndex++;
                    }
                    if (tryIndex < synchronizationMax) {
                        // System.Timers.Timer raises Elapsed on a thread-pool thread, so
                        // ReSendNet_UPDATE_ENGERGY runs off Unity's main thread. AutoReset false
                        // makes each timer fire once after 8000 ms.
                        Timer retryTimer = new Timer(8000d);
                        retryTimer.Elapsed += new ElapsedEventHandler(ReSendNet_UPDATE_ENGERGY);
                        retryTimer.AutoReset = false;
                        retryTimer.Enabled = true;
                    } else {
                        tryIndex = 0;
                    }
                }
                m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange, null, null);
            }
        }
    }

    private void ReSendNet_UPDATE_ENGERGY(object source, ElapsedEventArgs e) {
        Debug.LogWarning("=============== 重新尝试更新法力 ===============");
        SendNet_UPDATE_ENGERGY();
    }

    public void SendNet_UPDATE_PHYSICAL() {
        CustomDelegate.ReqAsyncDelegate callback = new CustomDelegate.ReqAsyncDelegate(UPDATE_PHYSICAL_Delegate);
        m_NetMgr.F_SendGameRequestAsync("UPDATE_PHYSICAL", callback, null, false, 0, true);
    }

    private void UPDATE_PHYSICAL_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null) {
        RecvNet_UPDATE_PHYSICAL(xml);
    }

    /// <summary>
    /// The server's HP is written directly. This bypasses the clamp to m_nHpMax and the HP
    /// countdown switch that ChangeInfoInPlayer applies.
    /// </summary>
    private void RecvNet_UPDATE_PHYSICAL(string xml) {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList results = doc.SelectNodes("Data/Result");
        if (results.Count > 0) {
            foreach (XmlNode result in results) {
                int value = int.Parse(result.Attributes["value"].Value);
                m_PlayerInfo.m_nHp = value;
                m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange, null, null);
            }
        }
    }

    public void SendNet_UPDATE_LEVEL_EXPERIENCE() {
        CustomDelegate.ReqAsyncDelegate callback = new CustomDelegate.ReqAsyncDelegate(UPDATE_LEVEL_EXPERIENCE_Delegate);
        m_NetMgr.F_SendGameRequestAsync("UPDATE_LEVEL_EXPERIENCE", callback, null, false, 0, true);
    }

    private void UPDATE_LEVEL_EXPERIENCE_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null) {
        RecvNet_UPDATE_LEVEL_EXPERIENCE(xml);
        if (nAppDelegate != null) {
            nAppDelegate();
        }
    }

    /// <summary>
    /// Level and experience are written directly, bypassing F_setPlayerLv and leaving the HP, MP
    /// and experience caps unchanged. The up-level flag is raised when a node's level exceeds the
    /// level held before the loop, for example 4 to 5. It is not cleared on an equal level.
    /// </summary>
    private void RecvNet_UPDATE_LEVEL_EXPERIENCE(string xml) {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList results = doc.SelectNodes("Data/Result");
        if (results.Count > 0) {
            int oldLevel = m_PlayerInfo.m_nPlayerLv;
            foreach (XmlNode result in results) {
                int level = int.Parse(result.Attributes["Level"].Value);
                int experience = int.Parse(result.Attributes["Experience"].Value);
                m_PlayerInfo.m_nPlayerLv = level;
                m_PlayerInfo.m_nExp = experience;
                if (oldLevel < level) {
                    F_setPlayerIs_UpLv(true);
                }
            }
        }
    }

    public void SendNet_UPDATE_GOLD(CustomDelegate.AppDelegate nAppDelegate = null) {
        CustomDelegate.ReqAsyncDelegate callback = new CustomDelegate.ReqAsyncDelegate(UPDATE_GOLD_Delegate);
        m_NetMgr.F_SendGameRequestAsync("UPDATE_GOLD", callback, nAppDelegate, false, 0, true);
    }

    private void UPDATE_GOLD_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null) {
        RecvNet_UPDATE_GOLD(xml);
        if (nAppDelegate != null) {
            nAppDelegate();
        }
    }

    /// <summary>
    /// silver maps to gold and money to cash, both as absolute values, with one PlayerInfoChange
    /// per Result node.
    /// </summary>
    private void RecvNet_UPDATE_GOLD(string xml) {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList results = doc.SelectNodes("Data/Result");
        if (results.Count > 0) {
            foreach (XmlNode result in results) {
                m_PlayerInfo.m_nGold = int.Parse(result.Attributes["silver"].Value);
                m_PlayerInfo.m_nCash = int.Parse(result.Attributes["money"].Value);
                m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange, null, null);
            }
        }
    }

    /// <summary>
    /// Applies info as a set of deltas; a zero field means "no change". Gold and cash are floored
    /// at 0 with an error log, and HP and MP are clamped to the range from 0 to their caps. The
    /// regen switches are re-evaluated and PlayerInfoChange is raised on every call.
    /// </summary>
    private void ChangeInfoInPlayer(ref PlayerDB.PlayerInfoType info) {
        if (info.m_nPlayerLv != 0) {
            // The level delta is added to the current level and stored through F_setPlayerLv, so a
            // negative delta lowers the level.
            int newLevel = m_PlayerInfo.m_nPlayerLv + info.m_nPlayerLv;
            F_setPlayerLv(newLevel);
        }
        if (info.m_nGold != 0) {
            m_PlayerInfo.m_nGold += info.m_nGold;
            // A spend larger than the balance leaves 0. For example, gold 30 with a delta of -50
            // logs an error and stores 0.
            if (m_PlayerInfo.m_nGold < 0) {
                Debug.LogError("m_PlayerInfo.m_nGold < 0");
                m_PlayerInfo.m_nGold = 0;
            }
        }
        Debug.Log("m_PlayerInfo.m_nCash___" + info.m_nCash);
        if (info.m_nCash != 0) {
            m_PlayerInfo.m_nCash += info.m_nCash;
            if (m_PlayerInfo.m_nCash < 0) {
                Debug.LogError("m_PlayerInfo.m_nCash < 0");
                m_PlayerInfo.m_nCash = 0;
            }
        }
        // Caps are updated before current values, so a delta that raises both clamps against the
        // new cap.
        if (info.m_nHpMax != 0) {
            m_PlayerInfo.m_nHpMax += info.m_nHpMax;
        }
        if (info.m_nHp != 0) {
            m_PlayerInfo.m_nHp += info.m_nHp;
            // For example, HP 95 of 100 plus 10 gives 100, and HP 5 minus 8 gives 0.
            if (m_PlayerInfo.m_nHp > m_PlayerInfo.m_nHpMax) {
                m_PlayerInfo.m_nHp = m_PlayerInfo.m_nHpMax;
            } else if (m_PlayerInfo.m_nHp < 0) {
                m_PlayerInfo.m_nHp = 0;
            }
        }
        if (info.m_nMpMax != 0) {
            m_PlayerInfo.m_nMpMax += info.m_nMpMax;
        }
        if (info.m_nMp != 0) {
            m_PlayerInfo.m_nMp += info.m_nMp;
            if (m_PlayerInfo.m_nMp > m_PlayerInfo.m_nMpMax) {
                m_PlayerInfo.m_nMp = m_PlayerInfo.m_nMpMax;
            } else if (m_PlayerInfo.m_nMp < 0) {
                m_PlayerInfo.m_nMp = 0;
            }
        }
        if (info.m_nExp != 0) {
            m_PlayerInfo.m_nExp += info.m_nExp;
        }
        if (info.m_nNeedTheExp != 0) {
            // The previous requirement is kept in m_nLastNeedExp. For example, need 200 plus 50
            // leaves last 200 and need 250.
            m_PlayerInfo.m_nLastNeedExp = m_PlayerInfo.m_nNeedTheExp;
            m_PlayerInfo.m_nNeedTheExp += info.m_nNeedTheExp;
        }
        if (info.m_nBoxCount != 0) {
            m_PlayerInfo.m_nBoxCount += info.m_nBoxCount;
        }
        // These checks run after every delta, whether or not HP or MP changed, so the switches
        // also follow cap changes.
        if (m_PlayerInfo.m_nMp < m_PlayerInfo.m_nMpMax) {
            CD_countdownMgr.setMpCD_switch(true);
        } else {
            CD_countdownMgr.setMpCD_switch(false);
        }
        if (m_PlayerInfo.m_nHp < m_PlayerInfo.m_nHpMax) {
            CD_countdownMgr.setHpCD_switch(true);
        } else {
            CD_countdownMgr.setHpCD_switch(false);
        }
        if (info.m_FMpAdder != 0f) {
            m_PlayerInfo.m_FMpAdder += info.m_FMpAdder;
        }
        if (info.m_FHpAdder != 0f) {
            m_PlayerInfo.m_FHpAdder += info.m_FHpAdder;
        }
        if (info.m_KillEnemyCount != 0) {
            m_PlayerInfo.m_KillEnemyCount += info.m_KillEnemyCount;
        }
        if (info.m_KillBossCount != 0) {
            m_PlayerInfo.m_KillBossCount += info.m_KillBossCount;
        }
        if (info.m_KillEnemyCount_Daily != 0) {
            m_PlayerInfo.m_KillEnemyCount_Daily += info.m_KillEnemyCount_Daily;
        }
        if (info.m_KillBossCount_Daily != 0) {
            m_PlayerInfo.m_KillBossCount_Daily += info.m_KillBossCount_Daily;
        }
        m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange, null, null);
    }

    /// <summary>
    /// Absolute overwrite from a server snapshot. Every field copied here replaces the held value,
    /// including zeros from fields the caller left unset, such as the MP and HP adders. Attack and
    /// defence totals, display counters and phone number are not touched. PlayerInfoChange goes out
    /// through both m_EventMgr and m_DelegateMgr.
    /// </summary>
    private void setInfoPlayer(ref PlayerDB.PlayerInfoType info) {
        // Goes through F_setPlayerLv, which accepts a lower level as well as a higher one.
        F_setPlayerLv(info.m_nPlayerLv);
        m_PlayerInfo.m_nGold = info.m_nGold;
        m_PlayerInfo.m_nCash = info.m_nCash;
        m_PlayerInfo.m_nHpMax = info.m_nHpMax;
        m_PlayerInfo.m_nHp = info.m_nHp;
        m_PlayerInfo.m_nMpMax = info.m_nMpMax;
        m_PlayerInfo.m_nMp = info.m_nMp;
        m_PlayerInfo.m_nExp = info.m_nExp;
        m_PlayerInfo.m_nNeedTheExp = info.m_nNeedTheExp;
        m_PlayerInfo.m_nBoxCount = info.m_nBoxCount;
        m_PlayerInfo.m_FMpAdder = info.m_FMpAdder;
        m_PlayerInfo.m_FHpAdder = info.m_FHpAdder;
        m_PlayerInfo.m_KillEnemyCount = info.m_KillEnemyCount;
        m_PlayerInfo.m_KillBossCount = info.m_KillBossCount;
        m_PlayerInfo.m_KillEnemyCount_Daily = info.m_KillEnemyCount_Daily;
        m_PlayerInfo.m_KillBossCount_Daily = info.m_KillBossCount_Daily;
        if (m_PlayerInfo.m_nMp < m_PlayerInfo.m_nMpMax) {
            CD_countdownMgr.setMpCD_switch(true);
        } else {
            CD_countdownMgr.setMpCD_switch(false);
        }
        if (m_PlayerInfo.m_nHp < m_PlayerInfo.m_nHpMax) {
            CD_countdownMgr.setHpCD_switch(true);
        } else {
            CD_countdownMgr.setHpCD_switch(false);
        }
        m_EventMgr.SendEvent(EM_GAMEEVENT.PlayerInfoChange, null, null);
        m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange, null, null);
    }

    /// <summary>
    /// New caps are looked up for the level plus nChangeNum while m_nPlayerLv still holds the old
    /// level. The delta then moves the level, and HP and MP are refilled to the new caps. For
    /// example, level 5 with nChangeNum 1 takes the level 6 limits, sets level 6, and fills HP and
    /// MP.
    /// </summary>
    public void F_ChangePlayerLv(int nChangeNum) {
        PlayerDB.PlayerInfoType change = new PlayerDB.PlayerInfoType();
        change.m_nPlayerLv += nChangeNum;
        m_PlayerInfo.m_nMpMax = m_DBMgr.m_ConfigDB.m_GameConfig.F_getLimitMp(m_PlayerInfo.m_nPlayerLv + nChangeNum);
        m_PlayerInfo.m_nHpMax = m_DBMgr.m_ConfigDB.m_GameConfig.F_getLimitHp(m_PlayerInfo.m_nPlayerLv + nChangeNum);
        m_PlayerInfo.m_nNeedTheExp = m_DBMgr.m_ConfigDB.m_GameConfig.F_getLimitExp(m_PlayerInfo.m_nPlayerLv + nChangeNum);
        ChangeInfoInPlayer(ref change);
        m_PlayerInfo.m_nMp = m_PlayerInfo.m_nMpMax;
        m_PlayerInfo.m_nHp = m_PlayerInfo.m_nHpMax;
    }

    /// <summary>
    /// Each F_ChangePlayer method wraps one value in a zeroed PlayerInfoType, so ChangeInfoInPlayer
    /// applies only that delta with its clamping, switch updates and change event.
    /// </summary>
    public void F_ChangePlayerGold(int nChangeNum) {
        Debug.Log("F_Invoke<F_ChangePlayerGold>(" + nChangeNum + ")");
        PlayerDB.PlayerInfoType change = new PlayerDB.PlayerInfoType();
        change.m_nGold += nChangeNum;
        ChangeInfoInPlayer(ref change);
    }

    public void F_ChangePlayerCash(int nChangeNum) {
        PlayerDB.PlayerInfoType change = new PlayerDB.PlayerInfoType();
        change.m_nCash += nChangeNum;
        ChangeInfoInPlayer(ref change);
    }

    public void F_ChangePlayerHp(int nChangeNum) {
        PlayerDB.PlayerInfoType change = new PlayerDB.PlayerInfoType();
        change.m_nHp += nChangeNum;
        ChangeInfoInPlayer(ref change);
    }

    public void F_ChangePlayerMp(int nChangeNum) {
        PlayerDB.PlayerInfoType change = new PlayerDB.PlayerInfoType();
        change.m_nMp += nChangeNum;
        ChangeInfoInPlayer(ref change);
    }

    /// <summary>
    /// Asks the server for level, experience and energy. PlayerInfoChange is raised at once, before
    /// either reply arrives, and the reply handlers update the fields later.
    /// </summary>
    public void F_ChangePlayerExp(int nChangeNum) {
        SendNet_UPDATE_LEVEL_EXPERIENCE();
        SendNet_UPDATE_ENGERGY();
        m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange, null, null);
    }

    private void addPlayerOldExp(int nChangeNum) {
        PlayerDB.PlayerInfoType change = new PlayerDB.PlayerInfoType();
        change.m_nExp += nChangeNum;
        ChangeInfoInPlayer(ref change);
    }

    /// <summary>
    /// The kill-report handlers call this with the pending global box count when a report succeeds.
    /// </summary>
    public void F_ChangePlayerBoxCount(int nChangeNum) {
        PlayerDB.PlayerInfoType change = new PlayerDB.PlayerInfoType();
        change.m_nBoxCount += nChangeNum;
        ChangeInfoInPlayer(ref change);
    }

    public void F_ChangePlayerKillEnemyCount(int nKillCount) {
        PlayerDB.PlayerInfoType change = new PlayerDB.PlayerInfoType();
        change.m_KillEnemyCount += nKillCount;
        ChangeInfoInPlayer(ref change);
    }

    /// <summary>
    /// Both branches store nLv. A level not above the current one changes only the log message, so
    /// snapshots can also lower the level.
    /// </summary>
    public void F_setPlayerLv(int nLv) {
        Debug.LogWarning("m_PlayerInfo.m_nPlayerLv::  " + m_PlayerInfo.m_nPlayerLv);
        if (m_PlayerInfo.m_nPlayerLv < nLv) {
            m_PlayerInfo.m_nPlayerLv = nLv;
        } else {
            Debug.LogWarning("如果等级小于当前等级，这说明账号可能重置！！！");
            m_PlayerInfo.m_nPlayerLv = nLv;
        }
    }

    /// <summary>
    /// Returns false before F_InitData has created m_PlayerInfo, instead of dereferencing null.
    /// </summary>
    public bool F_getPlayerIs_UpLv() {
        if (m_PlayerInfo == null) {
            return false;
        }
        return m_PlayerInfo.Is_UpLv;
    }

    public void F_setPlayerIs_UpLv(bool Is_Tem) {
        m_PlayerInfo.Is_UpLv = Is_Tem;
    }

    /// <summary>
    /// These direct setters neither clamp nor update the countdown switches or raise an event,
    /// unlike the F_ChangePlayer methods.
    /// </summary>
    public void F_setPlayerMp(int nMp) {
        m_PlayerInfo.m_nMp = nMp;
    }

    public void F_setPlayerHp(int nHp) {
        m_PlayerInfo.m_nHp = nHp;
    }

    public void F_setPlayerExp(int nExp) {
        m_PlayerInfo.m_nExp = nExp;
    }

    public void F_setPlayerGold(int nGold) {
        m_PlayerInfo.m_nGold = nGold;
    }

    public void F_setPlayerCash(int nCash) {
        m_PlayerInfo.m_nCash = nCash;
    }

    /// <summary>
    /// Plain getters over m_PlayerInfo; they need F_InitData to have run.
    /// </summary>
    public int F_getPlayerCampType() {
        return m_PlayerInfo.m_nCampType;
    }

    public int F_getPlayerGold() {
        return m_PlayerInfo.m_nGold;
    }

    public int F_getPlayerCash() {
        return m_PlayerInfo.m_nCash;
    }

    public int F_getPlayerLv() {
        return m_PlayerInfo.m_nPlayerLv;
    }

    public int F_getPlayerHp() {
        return m_PlayerInfo.m_nHp;
    }

    public int F_getPlayerHpMax() {
        return m_PlayerInfo.m_nHpMax;
    }

    public int F_getPlayerMp() {
        return m_PlayerInfo.m_nMp;
    }

    public int F_getPlayerMpMax() {
        return m_PlayerInfo.m_nMpMax;
    }

    public int F_getPlayerExp() {
        return m_PlayerInfo.m_nExp;
    }

    public int F_getPlayerNeedTheExp() {
        return m_PlayerInfo.m_nNeedTheExp;
    }

    public int F_getPlayerLastNeedTheExp() {
        return m_PlayerInfo.m_nLastNeedExp;
    }

    public int F_getPlayerBoxCount() {
        return m_PlayerInfo.m_nBoxCount;
    }

    /// <summary>
    /// Holds the showDef obstacle value from the last RecvMsg_ForGetPlayerInfo reply.
    /// </summary>
    public int F_getCurrObstaclePosId() {
        return m_PlayerInfo.m_CurrObstaclePos;
    }

    public int F_getKillEnemyCount() {
        return m_PlayerInfo.m_KillEnemyCount;
    }

    public int F_getKillBossCount() {
        return m_PlayerInfo.m_KillBossCount;
    }

    public int F_getKillEnemyCount_Daily() {
        return m_PlayerInfo.m_KillEnemyCount_Daily;
    }

    public int F_getKillBossCount_Daily() {
        return m_PlayerInfo.m_KillBossCount_Daily;
    }

    public string F_getUserPhoneNum() {
        return m_PlayerInfo.m_UserPhoneNum;
    }

    /// <summary>
    /// After a no-boss result, F_getBossHpMax returns 0 and F_getBossHpNow returns -1.
    /// </summary>
    public int F_getBossHpMax() {
        return m_bossInfo.m_nHpMax;
    }

    public int F_getBossHpNow() {
        return m_bossInfo.m_nHpNow;
    }

    public int F_getBossBId() {
        return m_bossInfo.m_nBId;
    }

    public int F_getBossCardId() {
        return m_bossInfo.m_nCardId;
    }

    /// <summary>
    /// Seconds left for the boss, as received, and 3 less when the boss was loaded by
    /// RecvNet_BossAppear.
    /// </summary>
    public int F_getBossLeaveCD() {
        return m_bossInfo.m_nEndtimeCD;
    }

    public int F_getCountDown() {
        return 0;
    }

    public int F_getOpenPlayerBox_CardId() {
        return n_OpenPlayerBox_CardId;
    }

    public int F_getOpenBossBox_CardId() {
        return n_OpenBossBox_CardID;
    }

    public int F_getAllAtkMin() {
        return m_PlayerInfo.m_nAllAtkMin;
    }

    public int F_getAllAtkMax() {
        return m_PlayerInfo.m_nAllAtkMax;
    }

    public int F_getAllDefMin() {
        return m_PlayerInfo.m_nAllDefMin;
    }

    public int F_getAllDefMax() {
        return m_PlayerInfo.m_nAllDefMax;
    }

    public int F_getPlayerAtkMin() {
        return m_PlayerInfo.m_nAtkMin;
    }

    public int F_getPlayerAtkMax() {
        return m_PlayerInfo.m_nAtkMax;
    }

    public int F_getPlayerDefMin() {
        return m_PlayerInfo.m_nDefMin;
    }

    public int F_getPlayerDefMax() {
        return m_PlayerInfo.m_nDefMax;
    }

    /// <summary>
    /// Current values of the three mana buckets used by the kill report.
    /// </summary>
    public int F_getMedium_Mp() {
        return n_medium_Mp;
    }

    public int F_getUnAbleMp() {
        return n_UnAbleMp;
    }

    public int F_getAbleMp() {
        return n_AbleMp;
    }

    public float F_getFExpAddper() {
        return m_PlayerInfo.m_FExpAddper;
    }

    public float F_getFGoldAddper() {
        return m_PlayerInfo.m_FGoldAddper;
    }

    public float F_getMpAdder() {
        return m_PlayerInfo.m_FMpAdder;
    }

    public float F_getHpAdder() {
        return m_PlayerInfo.m_FHpAdder;
    }

    public string F_getGnlCount() {
        return m_PlayerInfo.m_strGnlCount;
    }

    public int F_getAtkCount() {
        return m_PlayerInfo.m_nAtkCount;
    }

    public int F_getAtkSucsCount() {
        return m_PlayerInfo.m_nAtkSucsCount;
    }

    public int F_getRobGold() {
        return m_PlayerInfo.m_nRobGold;
    }

    public int F_getRobThing() {
        return m_PlayerInfo.m_nRobThing;
    }

    public int F_getDefCount() {
        return m_PlayerInfo.m_nDefCount;
    }

    public int F_getDefSucsCount() {
        return m_PlayerInfo.m_nDefSucsCount;
    }

    public int F_getDefGold() {
        return m_PlayerInfo.m_nDefGold;
    }

    /// <summary>
    /// True after a type 1 KILL_BOSS result and false after type 2. The two switch methods below
    /// also set it.
    /// </summary>
    public bool f_getBossFightIfSuc() {
        return m_PlayerInfo.m_bossFightIfSuc;
    }

    public int f_getBossInfo_DefMin() {
        return m_bossInfo.m_nDefMin;
    }

    public int f_getBossInfo_DefMax() {
        return m_bossInfo.m_nDefMax;
    }

    public GameSoundManager.EM_FightEff F_getEffectType() {
        return m_PlayerInfo.m_TrailRanderEffectType;
    }

    public int F_getGameBgType() {
        return m_PlayerInfo.GameBgType;
    }

    public bool F_getB_UpLevel() {
        return m_PlayerInfo.b_UpLevel;
    }

    public int F_getBoss_DialogueCome() {
        return m_bossInfo.m_nDialogue_come;
    }

    public int F_getBoss_DialogueDeath() {
        return m_bossInfo.m_nDialogue_death;
    }

    public int F_getBoss_DialogueLeave() {
        return m_bossInfo.m_nDialogue_leave;
    }

    public int F_getKillEnemyCount_CreatBoss() {
        return m_PlayerInfo.m_KillEnemyCount_CreatBoss;
    }

    public int F_getKillEnemyCount_CreatBoss_Constant() {
        return m_PlayerInfo.m_KillEnemyCount_CreatBoss_Constant;
    }

    /// <summary>
    /// m_KillBossRealPay is derived as price times discount, truncated, while the other two hold
    /// the raw reply values.
    /// </summary>
    public int F_GetKillBossRealCash() {
        return m_KillBossRealPay;
    }

    public int F_GetKillBossNeedCash() {
        return m_KillBossRewardPay;
    }

    public float F_GetKillBossDiscount() {
        return m_RewardDiscount;
    }

    /// <summary>
    /// These methods add to the attack and rob counters. F_setRobThing adds too, despite its name,
    /// while the defence setters that follow assign.
    /// </summary>
    public void F_setAtkCount_Addition(int nAddCount) {
        m_PlayerInfo.m_nAtkCount = m_PlayerInfo.m_nAtkCount + nAddCount;
    }

    public void F_setAtkSucsCount_Addition(int nAddCount) {
        m_PlayerInfo.m_nAtkSucsCount = m_PlayerInfo.m_nAtkSucsCount + nAddCount;
    }

    public void F_setRobGold_Addition(int nAddCount) {
        m_PlayerInfo.m_nRobGold = m_PlayerInfo.m_nRobGold + nAddCount;
    }

    public void F_setRobThing(int nAddCount) {
        m_PlayerInfo.m_nRobThing = m_PlayerInfo.m_nRobThing + nAddCount;
    }

    public void F_setDefCount(int nCount) {
        m_PlayerInfo.m_nDefCount = nCount;
    }

    public void F_setDefSucsCount(int nCount) {
        m_PlayerInfo.m_nDefSucsCount = nCount;
    }

    public void F_setDefGold(int nCount) {
        Debug.Log("F_SetDefGold **** " + nCount);
        m_PlayerInfo.m_nDefGold = nCount;
    }

    public void F_setGameBgType(int nGameBgType) {
        m_PlayerInfo.GameBgType = nGameBgType;
    }

    public void F_setAllAtkMin(int nAtk) {
        m_PlayerInfo.m_nAllAtkMin = nAtk;
    }

    public void F_setAllAtkMax(int nAtk) {
        m_PlayerInfo.m_nAllAtkMax = nAtk;
    }

    public void F_setAllDefMin(int nDef) {
        m_PlayerInfo.m_nAllDefMin = nDef;
    }

    public void F_setAllDefMax(int nDef) {
        m_PlayerInfo.m_nAllDefMax = nDef;
    }

    /// <summary>
    /// The set methods replace a mana bucket, and the Add methods increase it.
    /// </summary>
    public void F_setUnAbleMp(int UnAbleMp) {
        n_UnAbleMp = UnAbleMp;
    }

    public void F_setAbleMp(int AbleMp) {
        n_AbleMp = AbleMp;
    }

    public void F_AddAbleMp(int AbleMp) {
        n_AbleMp = n_AbleMp + AbleMp;
    }

    public void F_AddMediumMp(int mediumMp) {
        n_medium_Mp = n_medium_Mp + mediumMp;
    }

    public void F_AddUnAbleMp(int UnAbleMp) {
        n_UnAbleMp = n_UnAbleMp + UnAbleMp;
    }

    public void F_setFExpAddper(float fExpAddper) {
        m_PlayerInfo.m_FExpAddper = fExpAddper;
    }

    public void F_setFGoldAddper(float fGoldAddper) {
        m_PlayerInfo.m_FGoldAddper = fGoldAddper;
    }

    /// <summary>
    /// -1 is the same "no boss" marker that RecvNet_BossIfAppear writes.
    /// </summary>
    public void F_ReSetBossHpNow() {
        m_bossInfo.m_nHpNow = -1;
    }

    public void F_setEffectType(GameSoundManager.EM_FightEff eff) {
        m_PlayerInfo.m_TrailRanderEffectType = eff;
    }

    /// <summary>
    /// Updates the current effect together with the remembered default, while F_setEffectType
    /// changes only the current one.
    /// </summary>
    public void F_SetDefaultEffectType(GameSoundManager.EM_FightEff eff) {
        m_PlayerInfo.m_TrailRanderEffectType = eff;
        nDefaultEff = eff;
    }

    public GameSoundManager.EM_FightEff F_GetDefaultEffectType() {
        return nDefaultEff;
    }

    public void f_setBossFightSwitch_false() {
        m_PlayerInfo.m_bossFightIfSuc = false;
    }

    public void f_setBossFightSwitch_true() {
        m_PlayerInfo.m_bossFightIfSuc = true;
    }

    public void F_setB_UpLevel(bool b) {
        m_PlayerInfo.b_UpLevel = b;
    }

    /// <summary>
    /// Adds to the kill counter that RecvNet_BossAppear resets to 0 and PLAYER_INFO overwrites with
    /// ogreCount.
    /// </summary>
    public void F_setAddKillEnemyCount_CreatBoss(int nKillEnemyAdd) {
        m_PlayerInfo.m_KillEnemyCount_CreatBoss = m_PlayerInfo.m_KillEnemyCount_CreatBoss + nKillEnemyAdd;
    }

    public void F_ReSet_KillEnemyCount_CreatBoss() {
        m_PlayerInfo.m_KillEnemyCount_CreatBoss = 0;
    }

    public bool F_getb_XianFuRef() {
        return b_XianFuRef;
    }

    public void F_setb_XianFuRef(bool b) {
        b_XianFuRef = b;
    }

    /// <summary>
    /// Moves nMpChange from pending to usable mana. For example, medium 10 and able 0 with a change
    /// of 4 give medium 6 and able 4. A result below 0 in n_medium_Mp is only logged, not
    /// corrected.
    /// </summary>
    public void F_RefreshMpStatus(int nMpChange) {
        F_AddMediumMp(nMpChange * -1);
        F_AddAbleMp(nMpChange);
        if (n_medium_Mp < 0) {
            Debug.LogError("PlayerDB_F_RefreshMpStatus");
        }
    }

    /// <summary>
    /// Moves all pending mana into n_UnAbleMp, replacing rather than adding to its old value, and
    /// empties n_medium_Mp. For example, medium 6 and unable 2 give unable 6 and medium 0.
    /// </summary>
    public void F_RefreshUnableMp() {
        n_UnAbleMp = n_medium_Mp;
        n_medium_Mp = 0;
    }

    public void AddPlayerThing(long nId, int nCardId) {
        // Adds one unit of nCardId to the props DB only when the props config has an entry for
        // that card id.
        if (m_DBMgr.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(nCardId) != null) {
            m_DBMgr.m_PropsDB.F_AddPropInPlayer(nCardId, 1);
        }
        Debug.Log("bb");
    }

    private void LoginShangCheng(int btnStyle) {
        m_DBMgr.F_ChangeScence("Shop", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
    }

    /// <summary>
    /// Formats a seconds string as HH:MM:SS. int.Parse throws on text that is not a whole number,
    /// and zero or negative input gives 00:00:00. Each part gets a leading 0 when it is 9 or less,
    /// so 3725 gives 01:02:05. TimeSpan.Hours excludes whole days, so 90000 seconds shows 01:00:00.
    /// </summary>
    public string CountDown_ClockView(string strSecond) {
        int seconds = int.Parse(strSecond);
        string clockText = string.Empty;
        if (seconds > 0) {
            TimeSpan span = new TimeSpan(0, 0, 0, seconds, 0);
            string hourPad = string.Empty;
            string minutePad = string.Empty;
            string secondPad = string.Empty;
            if (span.Hours <= 9) {
                hourPad = "0";
            }
            if (span.Minutes <= 9) {
                minutePad = "0";
            }
            if (span.Seconds <= 9) {
                secondPad = "0";
            }
            clockText = string.Format(hourPad + "{0}:" + minutePad + "{1}:" + secondPad + "{2}", span.Hours, span.Minutes, span.Seconds);
        } else {
            clockText = "00:00:00";
        }
        return clockText;
    }

    /// <summary>
    /// Mutable player state. The same type is also used as a delta record for ChangeInfoInPlayer
    /// and as a snapshot for setInfoPlayer. So a freshly built instance means "no change" in the
    /// first use but "zero" in the second.
    /// </summary>
    public class PlayerInfoType {
        public int m_nPlayerLv;
        public int m_nCampType;
        public int m_nGold;
        public int m_nCash;
        public int m_nHp;
        public int m_nHpMax;
        public int m_nMp;
        public int m_nMpMax;
        /// <summary>
        /// The current experience; m_nNeedTheExp is the requirement for the current level, and
        /// m_nLastNeedExp is the value it had before the last delta to it.
        /// </summary>
        public int m_nExp;
        public int m_nNeedTheExp;
        public int m_nLastNeedExp;
        public int m_nKillEmenyCount;
        public int m_nBoxCount;
        public int m_nAtkMin;
        public int m_nAtkMax;
        public int m_nDefMin;
        public int m_nDefMax;
        public int m_nAllAtkMin;
        public int m_nAllAtkMax;
        public int m_nAllDefMin;
        public int m_nAllDefMax;
        public float m_FGoldAddper;
        public float m_FExpAddper;
        public float m_FMpAdder;
        public float m_FHpAdder;
        public int m_nAtkCount;
        public int m_nAtkSucsCount;
        public int m_nRobGold;
        public int m_nRobThing;
        public int m_nDefCount;
        public int m_nDefSucsCount;
        public int m_nDefGold;
        public int m_KillEnemyCount;
        public int m_KillBossCount;
        public int m_KillEnemyCount_Daily;
        public int m_KillBossCount_Daily;
        /// <summary>
        /// Outcome of the last KILL_BOSS reply of type 1 or 2.
        /// </summary>
        public bool m_bossFightIfSuc;
        public int GameBgType;
        public bool b_UpLevel;
        /// <summary>
        /// Kill count kept in step with ogreCount, and the value from ogreConfigCount that is also
        /// given to the XianFu DB.
        /// </summary>
        public int m_KillEnemyCount_CreatBoss;
        public int m_KillEnemyCount_CreatBoss_Constant;
        /// <summary>
        /// Up-level flag raised by RecvNet_UPDATE_LEVEL_EXPERIENCE, separate from b_UpLevel, which
        /// only its own setter changes.
        /// </summary>
        public bool Is_UpLv;
        /// <summary>
        /// Filled from showDef's activeNowStatus, or from unactiveNowStatus when that is -1.
        /// </summary>
        public int m_CurrObstaclePos;
        public string m_strGnlCount = string.Empty;
        public string m_UserPhoneNum = string.Empty;
        public GameSoundManager.EM_FightEff m_TrailRanderEffectType = GameSoundManager.EM_FightEff.knife;

        public PlayerInfoType() {
        }
    }

    /// <summary>
    /// Current boss. m_nHpNow -1 with m_nHpMax 0 marks no active boss.
    /// </summary>
    public class BossInfo {
        public int m_nHpNow;
        public int m_nHpMax;
        public int m_nBId;
        public int m_nCardId;
        public int m_nDefMin;
        public int m_nDefMax;
        public int m_nDialogue_come;
        public int m_nDialogue_death;
        public int m_nDialogue_leave;
        public int m_nEndtimeCD;

        public BossInfo() {
        }
    }

    /// <summary>
    /// CardData is a struct, so F_GetCardData returns a copy. PlayerDB edits n_CardData field by
    /// field, which works because it is a field and not a property.
    /// </summary>
    public struct CardData {
        public long n_CardGID;
        public int n_CardID;
    }
}
