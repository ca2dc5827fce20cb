/*
 * Keeps the player's login record and beginner-guide progress in a local SQLite table named
 * LoginDB, and mirrors it in the m_LoginInfo struct. It also handles the reward-list, reward,
 * player-info and version requests sent through m_NetMgr. F_InitData reads the last account from
 * PlayerPrefs, creates and seeds the table if it is missing, then loads the matching row into
 * m_LoginInfo. Most later updates target the row whose Account equals n_LastGamePlayerAccount, so
 * that field, its PlayerPrefs key and the Account column must stay in step. Server replies arrive
 * as XML strings in ReqAsyncDelegate callbacks, which parse them into the reward dictionary,
 * counters and flags and then call the optional AppDelegate. Many setters change only the
 * in-memory struct; only the paths that build an UPDATE or INSERT persist anything.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

public class LoginDB : DataBase
{
    #region 公共数据成员

    // 引导场景枚举
    public enum GameGuideType
    {
        /// <summary>
        /// The numeric values are sent to the server as SecenID and stored in the
        /// BeginnerGuideSceneID column, and loading casts stored numbers straight back, so
        /// renumbering changes what saved rows and requests mean.
        /// </summary>
        Null = 0,
        MainUI = 1,         // 主界面
        Cursade = 2,        // 关卡
        PowerUpFight = 3,   // 强化
        PassLevel = 4,      // 过关斩将
        Formation = 5,      // 阵法
        SkillFinishStatus = 6,
        EffectFinishStatus = 7, 
        ShopQKD = 8,
        Duobao = 9,
    }

    // 登录信息结构体
    public struct LoginType
    {
        /// <summary>
        /// Only name, account, password, email, service address, login count, guide scene and step,
        /// and the crusade, power-up, pass-level, formation and duobao flags have LoginDB columns;
        /// no method here writes the session, UIN, binding account, update, first-card, shop,
        /// skill, effect, level or unlock fields to the table.
        /// </summary>
        public string m_strName;                            // 名字
        public string m_strAccount;                         // 账号
        public string m_bandingAccount;                     //绑定的账号                        
        public string m_strPassWord;                        // 密码
        public string m_strEmail;                           // 邮箱
        public string m_strServiceAddress;                  // 游戏注册时的服务器地址
        public string m_strLoginCount;                      // 登录次数
        public string m_strSessionID;                       // 客户登录后分配的ID
        public string m_strUIN;                             // 帐号的UID

        public bool m_isUpdatePassWord;						// 是否修改密码
		public bool m_isUpdateNickName;						// 是否修改昵称
        public bool m_isGetFirstCard;                       // 是否领取过首充卡

        /// <summary>
        /// Loaded with int.Parse and a cast, so a stored number outside the enum still loads as an
        /// unnamed GameGuideType value, while non-numeric text makes int.Parse throw.
        /// </summary>
        public GameGuideType m_BeginnerGuideSceneID;        // 当前引导ID
        public int m_BeginnerGuideStep;                     // 当前引导步骤

        public bool m_CrusadeFinishStatus;                  // 是否完成新手出征引导
        public bool m_PowerUpFightFinishStatus;             // 是否完成新手强化引导
        public bool m_PassLevelFinishStatus;                // 是否完成新手过关斩将引导
        public bool m_FormationFinishStatus;                // 是否完成新手阵法引导
        public bool m_SkillFinishStatus;                    // 是否完成技能引导
        public bool m_EffectFinishStatus;                   // 是否完成效果引导
        public bool m_ShopFinishStatus;                     // 是否完成商城引导
        public bool m_Finish1Level3Stats;                   // 完成过1-3关
        public bool m_PackageUnlock;                        // 背包解锁
        public bool m_ShopUnlock;                           // 商城解锁
        public bool m_Finish1Level5Stats;                   // 完成过1-5关
        public bool m_DuoBaoFinish;                         // 完成过夺宝
        public bool m_Finish4Level5Stats;                   // 完成过4-5关
        public bool m_Finish6Level10Stats;                  // 完成过6-10关
        public bool m_Finish7Level10Stats;                  // 完成过7-10关

        public bool m_Finish2Level2Stats;                     // 完成过2-2关
        public bool m_HeroLevelsUnlock;                        // 英雄之路关卡 解锁
        public bool m_ActivityLevelsUnlock;                       //活动关卡解锁
    }

    // 奖励数据类型结构体
    public struct RewardData
    {
        /// <summary>
        /// Filled from the ID, Value, Type and Index attributes of a RewardData node in
        /// F_ParserXML, where n_RewardGID is set to "0" and n_RewardDataIndex doubles as the
        /// dictionary key.
        /// </summary>
        public string n_RewardID;
        public string n_RewardGID;
        public RewardType n_RewardType;
        public int n_RewardValue;
        public int n_RewardDataIndex;
    }

    // 登录数据类型枚举
    public enum LoginDataType
    {
        /// <summary>
        /// Acts as a selector for the F_SetLoginValue overloads, F_SetLoginValueStatus and
        /// F_SetBeginnerGuideStep; each of those methods handles its own subset of members.
        /// </summary>
        Name,            // 名字
        Account,         // 账号
        PassWord,        // 密码
        Email,           // 邮箱
        ServiceAddress,  // 游戏注册时的服务器地址
        LoginCount,      // 登录次数

        UpdatePassWord,  // 更改密码
        UpdateNickName,  //修改昵称
        GetFirstCard,    // 领取首充卡
        BeginnerGuideSceneID,   //新手引导场景ID
        BeginnerGuideStep,      //新手引导的步骤
        UIN,                    //帐号的UID

        // 新手引导相关
        CrusadeFinishStatus,        // 是否完成新手出征引导
        PowerUpFightFinishStatus,   // 是否完成新手强化引导
        PassLevelFinishStatus,      // 是否完成新手过关斩将引导
        FormationFinishStatus,      // 是否完成新手阵法引导
        SkillFinishStatus,          // 是否完成技能引导
        EffectFinishStatus,         // 是否完成效果引导
        ShopFinishStatus,           // 是否完成商城引导
        Finish1Level3,              // 完成过1-3关
        PackageUnlock,              // 背包解锁
        ShopUnlock,                 // 商城解锁
        Finish1Level5,              // 完成过1-5关
        DuoBaoFinishStatus,         // 完成过夺宝引导
        Finish4Level5,              // 完成过4-5关
        Finish6Level10,             // 完成过6-10关
        Finish7Level10,              // 完成过7-10关
        /// <summary>
        /// Handled by the string F_SetLoginValue overload, which keeps it in memory and PlayerPrefs
        /// only, since LoginDB has no BandingAccount column.
        /// </summary>
        BandingAccount,

        Finish2Level2,              // 完成过2-2关
        HeroLevelsUnlock,           // 英雄之路 解锁
        ActivityLevelsUnlock,       // 活动关卡 解锁
    }

    // 登录信息
    public LoginType n_LoginInfo
    {
        // LoginType is a struct, so this returns a copy; changing the returned value leaves
        // m_LoginInfo untouched, and changes must go through the setter methods.
        get { return m_LoginInfo; }
    }

    // 奖励类型枚举
    public enum RewardType
    {
        /// <summary>
        /// Parsed from the Type attribute of each reward node; F_CountGetRewardResult applies Card,
        /// Gold, Cash and EXP, while QianKunDai reaches its default case and changes nothing there.
        /// </summary>
        Card = 1,
        Gold = 2,
        Cash = 3,
        EXP = 4,
        QianKunDai = 5,
    }

    /// <summary>
    /// Clears nine progress and unlock flags in memory only; m_Finish2Level2Stats, m_DuoBaoFinish
    /// and the guide finish flags keep their values, and nothing is written to LoginDB.
    /// </summary>
    public void  InitUnlockStatus()
    {
        m_LoginInfo.m_Finish1Level3Stats = false;//完成过1-3关
        m_LoginInfo.m_PackageUnlock = false;//背包解锁
        m_LoginInfo.m_ShopUnlock = false;//商城解锁
        m_LoginInfo.m_Finish1Level5Stats = false;//完成过1-5关
        m_LoginInfo.m_Finish4Level5Stats = false;//完成过4-5关
        m_LoginInfo.m_Finish6Level10Stats = false;//完成过6-10关
        m_LoginInfo.m_Finish7Level10Stats = false;//完成过7-10关
        m_LoginInfo.m_HeroLevelsUnlock = false;//英雄之路 解锁
        m_LoginInfo.m_ActivityLevelsUnlock = false;//活动关卡 解锁
    }

    // 新手引导标志
    public bool n_beBeginnerGuide = true;
    #endregion

    #region 私有数据成员

    /// <summary>
    /// The single in-memory login record; GetLoginInfoInSQL and F_Get91LoginInfoForAccount
    /// overwrite it from the table, and the setters change it field by field.
    /// </summary>
    private LoginType m_LoginInfo;  // 登录数据结构体
    private bool m_beHaveCharater = false;  // 是否具有角色（没有角色为第一次进入游戏）

    /// <summary>
    /// Each request delegate is created on first use and then reused, so repeated requests pass the
    /// same instance to m_NetMgr.
    /// </summary>
    private CustomDelegate.ReqAsyncDelegate n_GetRewardListDelegate;    // 获取奖励列表委托
    private CustomDelegate.ReqAsyncDelegate n_GetRewardDelegate;        // 获取奖励委托

    /// <summary>
    /// Reset to 0 on each reward-list reply and then set from the Times attribute of CountData;
    /// F_SendRewardRequest sends nothing while it is 0 or below, and F_SetRewardTimes lowers it
    /// locally with no floor.
    /// </summary>
    int n_RewardTimes;  // 可领取次数
    /// <summary>
    /// Keyed by each reward's Index attribute; stays null until the first reward-list reply, so
    /// F_GetRewardListDataDic returns null before then.
    /// </summary>
    private Dictionary<int , RewardData> n_RewardDataListDic = null;    // 奖励数据字典
    /// <summary>
    /// Reset to 0 before each GET_REWARD reply is parsed and then set from its Index attribute; 0
    /// makes F_CountGetRewardResult apply nothing.
    /// </summary>
    int n_RewardDataIndex;  // 领取奖励数据索引
    int n_RewardCardId;     // 领取到的卡牌Id
    RewardData n_RewardData;// 获得的奖励内容

    // 新手进度
    CustomDelegate.ReqAsyncDelegate n_PlayerInfoReqDelegate;    // 玩家信息委托
    /// <summary>
    /// Becomes true once a player-info reply carries a nonzero level; no method here sets it back
    /// to false.
    /// </summary>
    bool n_beGetPlayerInfoDataStatus = false;                   // 是否获得数据状态
    /// <summary>
    /// Reset to 0 when a player-info request starts, then set from the level attribute of the
    /// reply.
    /// </summary>
    int n_PlayerLevel = 0;                                  // 玩家等级 
    #region 检查账号是否存在
    // 最后一次登陆游戏账号
    string n_LastGamePlayerAccount = "";
    string n_LastGamePlayerPassword = "";
    #endregion

    #region 登录前检查版本 
    private CustomDelegate.ReqAsyncDelegate n_LoginCheckReqAsyncDelegate;		// 登录检查异步消息委托
    
    /// <summary>
    /// Set only by F_GetLoginCheckStatusData when the local version is at least the server's
    /// appVersion, and read by F_GetLoginOperationStatus only on iPhone.
    /// </summary>
    private bool n_beCanLoginStatus = false;                                    // 可登录标识
    /// <summary>
    /// Kept on every platform except iPhone, where F_GetVersion replaces it with the app version;
    /// float.Parse reads it during the version check, so it must stay a plain number.
    /// </summary>
    private string n_Version = "1.0";                                           // 版本号
    #endregion


    #region 是否看视频广告
    /// <summary>
    /// Starts true; calling F_SetShowADStatsu with no argument sets it to false.
    /// </summary>
    bool n_ShowADStatus = true;
    #endregion
    #endregion

    #region 数据初始化
    /// <summary>
    /// 初始化数据：读取本地账号并加载数据库中的登录信息
    /// </summary>
    public override void F_InitData()
    {
        // The last account must be loaded before GetLoginInfoInSQL, which picks rows by it, and
        // CreateTable must run before that select so the table exists; until an account has been
        // saved, the row seeded by CreateTable with Account "0" is the one there to match.
        n_LastGamePlayerAccount = PlayerPrefs.GetString("LastGamePlayerAccount");
        CreateTable();
        GetLoginInfoInSQL();
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public override void F_ReSetData()
    {
        // Only the guide flag is reset; m_LoginInfo and the reward state keep their values.
        n_beBeginnerGuide = true;
    }

    /// <summary>
    /// 从服务器获取游戏数据
    /// </summary>
    public override void F_GetGameDataFromServer()
    {
        // The reward list is the only server data fetched for this class; its reply handler marks
        // the data real through CheckAllDataReal.
        F_SendRewardListRequest();
    }

    /// <summary>
    /// 检查数据是否全部获取
    /// </summary>
    protected override void CheckAllDataReal()
    {
        // Called once the reward list and count have been parsed, so that single reply is enough
        // for the data to count as complete.
        V_IsRealData = true;
    }

    /// <summary>
    /// 获取客户端版本号
    /// </summary>
    public void F_GetVersion()
    {
        // Other platforms keep the default n_Version, and F_GetLoginOperationStatus ignores the
        // version there anyway.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            n_Version = m_DBMgr.m_DeviceFun.F_CheckAppVersion();
        }
    }
    #endregion

    #region 私有方法

    #region 基础功能
    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    /// <param name="nValue">原始值</param>
    /// <returns>转义后的值</returns>
    private string F_EscapeSqlValue(string nValue)
    {
        // Doubles each single quote so the value can sit inside '...', for example it's becomes
        // it''s; null stays null and concatenates as nothing, giving ''.
        return nValue == null ? null : nValue.Replace("'", "''");
    }

    /// <summary>        
    /// 对数据库的数据进行插入 
    /// </summary>
    /// <param name="items">items 要插入的数据数组</param>
    /// <returns>insert query</returns>
    private string InsertDataQuery(string TableName, string[] items)
    {
        string insert_query = "";
        // No column list is given, so items must match the CREATE TABLE order and count; {"a",
        // "b'c"} gives INSERT INTO LoginDB VALUES ('a', 'b''c'). items needs at least one element
        // or items[0] throws.
        insert_query = "INSERT INTO " + TableName + " VALUES ('" + F_EscapeSqlValue(items[0]) + "'";

        for(int i = 1; i < items.Length; i++)
        {
            insert_query += (", '" + F_EscapeSqlValue(items[i]) + "'");
        }

        insert_query += ")";
        return insert_query;
    }

    /// <summary>
    /// 清空指定数据表中的数据
    /// </summary>
    /// <param name="TableName">Table name.</param>
    private string DeleteDataQuery(string TableName)
    {
        string insert_query = "";
        // Only builds the statement; the caller must run it, and with no WHERE clause it removes
        // every row.
        insert_query = "DELETE FROM " + TableName;

        return insert_query;
    }

    /// <summary>
    /// 更新指定数据表中的指定数据
    /// </summary>
    /// <param name="TableName"></param>
    /// <param name="UpdateTag"></param>
    /// <param name="Value"></param>
    /// <returns></returns>
    private string UpdateDataQuery(string TableName, string UpdateTag, string Value)
    {
        string insert_query = "";
        // Targets the row of n_LastGamePlayerAccount, not m_LoginInfo.m_strAccount; with UpdateTag
        // Email, value x and last account p1 it gives UPDATE LoginDB SET Email = 'x' WHERE Account
        // = 'p1'. UpdateTag goes in unquoted as a column name.
        insert_query = "UPDATE " + TableName + " SET " + UpdateTag + " = '" + F_EscapeSqlValue(Value) + "' WHERE Account = '" + F_EscapeSqlValue(n_LastGamePlayerAccount) + "'";

        return insert_query;
    }

    /// <summary>
    /// 检查指定数据表中记录是否存在
    /// </summary>
    /// <param name="nTableName">表名</param>
    /// <param name="nCheckTag">记录标志</param>
    /// <returns>状态</returns>
    public bool F_CheckDataStatus(string nTableName, string nCheckTag)
    {
        bool beCheckStatus = false;
        int nTotalCheckTagRows = 0;

        // The count comes back as a single SumCount row and the loop keeps the last value read; no
        // row or a count of 0 both give false, and duplicate rows for one account still give true.
        string nSelect = "SELECT COUNT (*) AS SumCount FROM " + nTableName + " WHERE Account = '" + F_EscapeSqlValue(nCheckTag) + "'";
        SqliteDataReader nSqliteDataReader = m_DBMgr.m_SQLBaseHandle.LoginExecuteQuery(nSelect);
        while (nSqliteDataReader.Read())
        {
            nTotalCheckTagRows = nSqliteDataReader.GetInt32(nSqliteDataReader.GetOrdinal("SumCount"));
        }

        if (nTotalCheckTagRows > 0)
        {
            beCheckStatus = true;
        }
        nSqliteDataReader.Close();

        return beCheckStatus;
    }

    /// <summary>
    /// 更新已存在的数据
    /// </summary>
    /// <param name="nTableName">更新表名</param>
    /// <param name="nUpdateTagArr">更新的标志数组</param>
    /// <param name="nUpdateValueArr">更新的数值数组</param>
    private void F_UpdataData(string nTableName, ArrayList nUpdateTagArr, ArrayList nUpdateValueArr)
    {
        string nUpdateString;

        // Tags and values are paired by index, so nUpdateValueArr needs at least as many items as
        // nUpdateTagArr and at least one pair, and each value must be non-null because ToString is
        // called on it; one pair gives UPDATE LoginDB Set Name = 'x' and each further pair appends
        // , Tag = 'value'.
        nUpdateString = "UPDATE " + nTableName + " Set " + nUpdateTagArr[0].ToString() + " = '" + F_EscapeSqlValue(nUpdateValueArr[0].ToString()) + "'";

        for (int i = 1; i < nUpdateTagArr.Count; i++)
        {
            nUpdateString += ", " + nUpdateTagArr[i].ToString() + " = '" + F_EscapeSqlValue(nUpdateValueArr[i].ToString()) + "'";
        }
        // The WHERE uses n_LastGamePlayerAccount, which F_SetLoginValue(string[]) sets to the new
        // account just before calling this.
        nUpdateString += " WHERE Account = '" + F_EscapeSqlValue(n_LastGamePlayerAccount) + "'";

        SqliteDataReader nSqliteDataReader = null;
        // An UPDATE returns no rows, but the returned reader is still closed.
        nSqliteDataReader = m_DBMgr.m_SQLBaseHandle.LoginExecuteQuery(nUpdateString);
        nSqliteDataReader.Close();
    }

    #endregion

    #region 功能

    /// <summary>
    /// 获取密解信息
    /// </summary>
    public void GetLoginInfoInSQL()
    {
        SqliteDataReader nSqliteDataReader = null;
        // Every row is scanned and each match overwrites m_LoginInfo, so the values come from
        // whichever matching row is read last.
        nSqliteDataReader = m_DBMgr.m_SQLBaseHandle.LoginExecuteQuery("select * from LoginDB");
        while (nSqliteDataReader.Read())
        {
            // A row matches when its Account equals the saved last account or is the literal "0"
            // of the row seeded by CreateTable, so the seeded row can match even when a real
            // account row also exists.
            if (nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("Account")).Equals(n_LastGamePlayerAccount) || nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("Account")).Equals("0"))
            {
                m_LoginInfo.m_strName = nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("Name"));
                m_LoginInfo.m_strAccount = nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("Account"));
                m_LoginInfo.m_strPassWord = nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("PassWord"));
                m_LoginInfo.m_strEmail = nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("Email"));
                m_LoginInfo.m_strServiceAddress = nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("ServiceAddress"));
                m_LoginInfo.m_strLoginCount = nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("LoginCount"));
                // The guide columns hold numbers as text; int.Parse throws on any other content.
                m_LoginInfo.m_BeginnerGuideSceneID = (GameGuideType)(int.Parse(nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("BeginnerGuideSceneID"))));
                m_LoginInfo.m_BeginnerGuideStep = int.Parse(nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("BeginnerGuideStep")));

                // Only the text "1" counts as finished (see F_GetStatusData), so the seeded "0"
                // reads as false; the PowerUpFinishStatus column feeds m_PowerUpFightFinishStatus
                // and MissionFinishStatus feeds m_DuoBaoFinish.
                m_LoginInfo.m_CrusadeFinishStatus = F_GetStatusData(nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("CrusadeFinishStatus")));
                m_LoginInfo.m_PowerUpFightFinishStatus = F_GetStatusData(nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("PowerUpFinishStatus")));
                m_LoginInfo.m_PassLevelFinishStatus = F_GetStatusData(nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("PassLevelFinishStatus")));
                m_LoginInfo.m_FormationFinishStatus = F_GetStatusData(nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("FormationFinishStatus")));
                m_LoginInfo.m_DuoBaoFinish = F_GetStatusData(nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("MissionFinishStatus")));
                // Skill and effect guides have no column and are marked done on every load, while
                // session, UIN and the update and first-card flags are cleared rather than read.
                m_LoginInfo.m_SkillFinishStatus = true;
                m_LoginInfo.m_EffectFinishStatus = true;
                m_LoginInfo.m_strSessionID = string.Empty;
                m_LoginInfo.m_strUIN = string.Empty;
				m_LoginInfo.m_isUpdatePassWord = false;
				m_LoginInfo.m_isUpdateNickName = false;
                m_LoginInfo.m_isGetFirstCard = false;
            }
        }

        nSqliteDataReader.Close();
    }

    //合作方服务器登录（登陆验证信息保存在客户端，每次登陆从数据库中取出，不需要登录）
    public void F_Get91LoginInfoForAccount(string nAccount)
    {
        // Loads the row for nAccount directly instead of the saved last account and leaves
        // n_LastGamePlayerAccount unchanged; if no row matches, m_LoginInfo keeps its previous
        // values.
        string nSelect = "select * from LoginDB WHERE Account = '" + F_EscapeSqlValue(nAccount) + "'";
        SqliteDataReader nSqliteDataReader = m_DBMgr.m_SQLBaseHandle.LoginExecuteQuery(nSelect);
        while (nSqliteDataReader.Read())
        {
            m_LoginInfo.m_strName = nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("Name"));
            m_LoginInfo.m_strAccount = nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("Account"));
            m_LoginInfo.m_strPassWord = nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("PassWord"));
            m_LoginInfo.m_strEmail = nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("Email"));
            m_LoginInfo.m_strServiceAddress = nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("ServiceAddress"));
            m_LoginInfo.m_strLoginCount = nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("LoginCount"));
            m_LoginInfo.m_BeginnerGuideSceneID = (GameGuideType)(int.Parse(nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("BeginnerGuideSceneID"))));
            m_LoginInfo.m_BeginnerGuideStep = int.Parse(nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("BeginnerGuideStep")));

            m_LoginInfo.m_CrusadeFinishStatus = F_GetStatusData(nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("CrusadeFinishStatus")));
            // Same column-to-field mapping as GetLoginInfoInSQL in a different order, with
            // MissionFinishStatus again feeding m_DuoBaoFinish.
            m_LoginInfo.m_DuoBaoFinish = F_GetStatusData(nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("MissionFinishStatus")));
            m_LoginInfo.m_PowerUpFightFinishStatus = F_GetStatusData(nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("PowerUpFinishStatus")));
            m_LoginInfo.m_PassLevelFinishStatus = F_GetStatusData(nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("PassLevelFinishStatus")));
            m_LoginInfo.m_FormationFinishStatus = F_GetStatusData(nSqliteDataReader.GetString(nSqliteDataReader.GetOrdinal("FormationFinishStatus")));
            m_LoginInfo.m_SkillFinishStatus = true;
            m_LoginInfo.m_EffectFinishStatus = true;
            m_LoginInfo.m_strSessionID = string.Empty;
            m_LoginInfo.m_strUIN = string.Empty;
            m_LoginInfo.m_isUpdatePassWord = false;
            m_LoginInfo.m_isUpdateNickName = false;
            m_LoginInfo.m_isGetFirstCard = false;
        }

        nSqliteDataReader.Close();
    }

    /// <summary>
    /// 数据库表格初始化
    /// </summary>
    /// <returns>创建成功与否</returns>
    private bool CreateTable()
    {
        bool beCreateSucceed = false;

        // The 13-column table is created and seeded only when it is missing; the method returns
        // true just in that case and false when the table already existed.
        if (!m_DBMgr.m_SQLBaseHandle.isLoginDBTableExist("LoginDB"))
        {
            string create_query = "CREATE TABLE LoginDB (" + "Name text, Account text, PassWord text, Email text, ServiceAddress text, LoginCount text, BeginnerGuideSceneID text, BeginnerGuideStep text, CrusadeFinishStatus text, PowerUpFinishStatus text, PassLevelFinishStatus text, FormationFinishStatus text, MissionFinishStatus)";
            m_DBMgr.m_SQLBaseHandle.LoginExecuteQuery(create_query);
            // Seed row: Account "0", guide scene 1 (MainUI), step 1 and all five finish flags "0",
            // thirteen values in column order.
            m_DBMgr.m_SQLBaseHandle.LoginExecuteQuery(InsertDataQuery("LoginDB", new string[] { "0", "0", "0", "0", "0", "0", "1", "1", "0", "0", "0", "0", "0" }));
            return true;
        }

        return beCreateSucceed;
    }

    /// <summary>
    /// 查询登录信息值
    /// </summary>
    /// <returns>登录数据结构体</returns>
    public LoginType F_GetLoginValue()
    {
        // The defaults below apply only when the table check fails; otherwise the struct already
        // loaded is returned unchanged, and in both cases the caller gets a copy.
        if (!m_DBMgr.m_SQLBaseHandle.isLoginDBTableExist("LoginDB"))
        {
            //0  没有值
            m_LoginInfo.m_strName = "0";
            m_LoginInfo.m_strAccount = "0";
            m_LoginInfo.m_bandingAccount = "0";
            m_LoginInfo.m_strPassWord = "0";
            m_LoginInfo.m_strEmail = "0";
            m_LoginInfo.m_strServiceAddress = "0";
            m_LoginInfo.m_strLoginCount = "0";
            m_LoginInfo.m_strSessionID = "0";
            m_LoginInfo.m_strUIN = "0";
            m_LoginInfo.m_isUpdatePassWord = false;
            m_LoginInfo.m_isUpdateNickName = false;
            m_LoginInfo.m_isGetFirstCard = false;
            // Guide flags default to finished, so F_GetGotoBeginnerGuideResult returns false for
            // crusade, power-up, pass-level, formation and duobao while no table exists.
            m_LoginInfo.m_BeginnerGuideSceneID = GameGuideType.MainUI;
            m_LoginInfo.m_BeginnerGuideStep = 1;
            m_LoginInfo.m_CrusadeFinishStatus = true;
            m_LoginInfo.m_PowerUpFightFinishStatus = true;
            m_LoginInfo.m_PassLevelFinishStatus = true;
            m_LoginInfo.m_FormationFinishStatus = true;
            m_LoginInfo.m_SkillFinishStatus = true;
            m_LoginInfo.m_EffectFinishStatus = true;
            m_LoginInfo.m_DuoBaoFinish = true;
            Debug.LogError("m_LoginInfo.m_isUpdatePassWord999_____" + m_LoginInfo.m_isUpdatePassWord);
        }
        return m_LoginInfo;
    }

    /// <summary>
    /// Returns a copy of m_LoginInfo without the table check that F_GetLoginValue performs.
    /// </summary>
    public LoginType F_GetBeginnerValue()
    {
        return m_LoginInfo;
    }

    // 内存中设置信息值
    public void F_SetLoginValue(LoginDataType n_LoginDataType, string Data)
    {
        string Tag = null;
        // Every value is logged, except that a password is masked.
        Debug.LogWarning("LoginValue = " + (n_LoginDataType == LoginDataType.PassWord ? "******" : Data));
        switch (n_LoginDataType)
        {
            case LoginDataType.Name:
                m_LoginInfo.m_strName = Data;
                Tag = "Name";
                break;
            case LoginDataType.Account:
                m_LoginInfo.m_strAccount = Data;
                Tag = "Account";
                break;
            case LoginDataType.BandingAccount:
                m_LoginInfo.m_bandingAccount = Data;
                // The binding account becomes the saved last account in memory and PlayerPrefs, so
                // later updates target the row named by it; the return skips the table update
                // because LoginDB has no BandingAccount column.
                F_SetLastGamePlayerAccount(m_LoginInfo.m_bandingAccount);
                Tag = "BandingAccount";
                return;
            case LoginDataType.PassWord:
                m_LoginInfo.m_strPassWord = Data;
                Tag = "PassWord";
                break;
            case LoginDataType.Email:
                m_LoginInfo.m_strEmail = Data;
                Tag = "Email";
                break;
            case LoginDataType.ServiceAddress:
                m_LoginInfo.m_strServiceAddress = Data;
                Tag = "ServiceAddress";
                break;
            case LoginDataType.LoginCount:
                m_LoginInfo.m_strLoginCount = Data;
                Tag = "LoginCount";
                break;
            default:
                break;
        }

        // For Name, Account, PassWord, Email, ServiceAddress and LoginCount the matching column of
        // the last account's row is written.
        string nUpdate = UpdateDataQuery("LoginDB", Tag, Data);
        SqliteDataReader nSqliteDataReader = m_DBMgr.m_SQLBaseHandle.LoginExecuteQuery(nUpdate);
        nSqliteDataReader.Close();
        // The account change is written first, matching on the old last account, and only then is
        // the saved account switched; in the opposite order the UPDATE would look for a row that
        // does not yet carry the new account.
        if (n_LoginDataType == LoginDataType.Account)
        {
            F_SetLastGamePlayerAccount(m_LoginInfo.m_strAccount);
        }
    }

    public void F_SetLoginValueStatus(LoginDataType n_LoginDataType, bool Data)
    {
        // Changes flags in memory only; no case here writes to LoginDB, so finish flags that must
        // survive a reload go through F_SaveBeginnerGuideFinishStatus. Members without a case
        // change nothing.
        switch (n_LoginDataType)
        {
            case LoginDataType.UpdatePassWord:
                m_LoginInfo.m_isUpdatePassWord = Data;
                break;
            case LoginDataType.UpdateNickName:
                m_LoginInfo.m_isUpdateNickName = Data;
                break;
            case LoginDataType.GetFirstCard:
                m_LoginInfo.m_isGetFirstCard = Data;
                break;
            case LoginDataType.CrusadeFinishStatus:
                m_LoginInfo.m_CrusadeFinishStatus = Data;
                break;
            case LoginDataType.PowerUpFightFinishStatus:
                m_LoginInfo.m_PowerUpFightFinishStatus = Data;
                break;
            case LoginDataType.Finish1Level3:
                m_LoginInfo.m_Finish1Level3Stats = Data;
                break;
            case LoginDataType.PackageUnlock:
                m_LoginInfo.m_PackageUnlock = Data;
                break;
            case LoginDataType.ShopUnlock:
                m_LoginInfo.m_ShopUnlock = Data;
                break;
            case LoginDataType.ActivityLevelsUnlock:
                m_LoginInfo.m_ActivityLevelsUnlock = Data;
                break;
            case LoginDataType.HeroLevelsUnlock:
                m_LoginInfo.m_HeroLevelsUnlock = Data;
                break;
            case LoginDataType.Finish1Level5:
                m_LoginInfo.m_Finish1Level5Stats = Data;
                break;
            case LoginDataType.Finish4Level5:
                m_LoginInfo.m_Finish4Level5Stats = Data;
                break;
            case LoginDataType.Finish6Level10:
                m_LoginInfo.m_Finish6Level10Stats = Data;
                break;
            case LoginDataType.Finish7Level10:
                m_LoginInfo.m_Finish7Level10Stats = Data;
                break;

            case LoginDataType.Finish2Level2:
                m_LoginInfo.m_Finish2Level2Stats = Data;
                break;
              
            case LoginDataType.PassLevelFinishStatus:
                m_LoginInfo.m_PassLevelFinishStatus = Data;
                break;
            case LoginDataType.FormationFinishStatus:
                m_LoginInfo.m_FormationFinishStatus = Data;
                break;
            case LoginDataType.SkillFinishStatus:
                m_LoginInfo.m_SkillFinishStatus = Data;
                break;
            case LoginDataType.EffectFinishStatus:
                m_LoginInfo.m_EffectFinishStatus = Data;
                break;
            case LoginDataType.ShopFinishStatus:
                m_LoginInfo.m_ShopFinishStatus = Data;
                break;
            case LoginDataType.DuoBaoFinishStatus:
                m_LoginInfo.m_DuoBaoFinish = Data;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 内存中设置SessionID
    /// </summary>
    /// <param name="nSessionID">SessionID</param>
    public void F_SetSessionID(string nSessionID)
    {
        // Kept in memory only; the table has no session column.
        m_LoginInfo.m_strSessionID= nSessionID;
    }

    // 内存中设置信息值
    public void F_SetLoginValue(LoginDataType n_LoginDataType, int nValue)
    {
        // Choosing a guide scene restarts its step at 1, for example value 3 gives PowerUpFight
        // step 1, while setting the step alone leaves the scene; nothing is written to the table,
        // whereas F_SetBeginnerGuideStep does the same and then saves.
        switch (n_LoginDataType)
        {
            case LoginDataType.BeginnerGuideSceneID:
                m_LoginInfo.m_BeginnerGuideSceneID = (GameGuideType)nValue;
                m_LoginInfo.m_BeginnerGuideStep = 1;
                break;
            case LoginDataType.BeginnerGuideStep:
                m_LoginInfo.m_BeginnerGuideStep = nValue;
                break;
            default:
                break;
        }
    }

    public void F_SetBeginnerGuideStep(LoginDataType n_LoginDataType, int nValue)
    {
        switch (n_LoginDataType)
        {
            case LoginDataType.BeginnerGuideSceneID:
                m_LoginInfo.m_BeginnerGuideSceneID = (GameGuideType)nValue;
                m_LoginInfo.m_BeginnerGuideStep = 1;
                break;
            case LoginDataType.BeginnerGuideStep:
                m_LoginInfo.m_BeginnerGuideStep = nValue;
                break;
            default:
                break;
        }
        // Saves scene and step for the row of m_LoginInfo.m_strAccount, and runs even when the
        // type matched no case.
        F_SaveBeginnerStepData();
    }

    /// <summary>
    /// 内存中设置UIN
    /// </summary>
    /// <param name="nUIN"></param>
    public void F_SetLoginUIN(string nUIN)
    {
        m_LoginInfo.m_strUIN = nUIN;
    }

    // 更新账户
    public void F_UpdateAccount(string Data)
    {
        // The in-memory account changes even when the early return below skips the table.
        m_LoginInfo.m_strAccount= Data;

        // Nothing is written when both the saved last account and the new value are null or empty.
        if (string.IsNullOrEmpty(n_LastGamePlayerAccount) && string.IsNullOrEmpty(Data)) return;
        // As in F_SetLoginValue, the row is found by the old last account before the saved account
        // is switched to Data.
        string nUpdate = UpdateDataQuery("LoginDB", "Account", Data);
        SqliteDataReader nSqliteDataReader = m_DBMgr.m_SQLBaseHandle.LoginExecuteQuery(nUpdate);
        nSqliteDataReader.Close();
        F_SetLastGamePlayerAccount(m_LoginInfo.m_strAccount);
    }

    //是否通过账号注册成功
    public bool accountRegistSucceed
    {
        get;
        set;
    }

    /// <summary>
    /// 内存中设置信息数组值
    /// </summary>
    /// <param name="Data">数据数组</param>
    public void F_SetLoginValue(string[] Data)
    {
        // Data needs at least seven items in the order name, account, password, email, service
        // address, login count and session ID; an eighth item, when present, is the binding
        // account.
        m_LoginInfo.m_strName = Data[0];
        m_LoginInfo.m_strAccount = Data[1];
        m_LoginInfo.m_strPassWord = Data[2];
        m_LoginInfo.m_strEmail = Data[3];
        m_LoginInfo.m_strServiceAddress = Data[4];
        m_LoginInfo.m_strLoginCount = Data[5];
        m_LoginInfo.m_strSessionID = Data[6];

        if (Data.Length >7)
        {
            m_LoginInfo.m_bandingAccount = Data[7];
        }

        // The new account becomes the last account before the existence check, so both the check
        // and the UPDATE below look up the row by the new account.
        F_SetLastGamePlayerAccount(m_LoginInfo.m_strAccount);
        if (F_CheckDataStatus("LoginDB", n_LastGamePlayerAccount))
        {
            // An existing row gets its six login columns rewritten, while its guide scene, step
            // and finish flags are kept.
            ArrayList UpdateTagArr = new ArrayList();
            UpdateTagArr.Add("Name");
            UpdateTagArr.Add("Account");
            UpdateTagArr.Add("PassWord");
            UpdateTagArr.Add("Email");
            UpdateTagArr.Add("ServiceAddress");
            UpdateTagArr.Add("LoginCount");

            ArrayList UpdateValueArr = new ArrayList();
            UpdateValueArr.Add(m_LoginInfo.m_strName);
            UpdateValueArr.Add(m_LoginInfo.m_strAccount);
            UpdateValueArr.Add(m_LoginInfo.m_strPassWord);
            UpdateValueArr.Add(m_LoginInfo.m_strEmail);
            UpdateValueArr.Add(m_LoginInfo.m_strServiceAddress);
            UpdateValueArr.Add(m_LoginInfo.m_strLoginCount);
            F_UpdataData("LoginDB", UpdateTagArr, UpdateValueArr);
        }
        else
        {
            // A new row starts at guide scene 1, step 1 and with all five finish flags "0", in the
            // column order of CreateTable; session ID and binding account are not stored.
            string[] Items = new string[] { m_LoginInfo.m_strName, m_LoginInfo.m_strAccount, m_LoginInfo.m_strPassWord, m_LoginInfo.m_strEmail, m_LoginInfo.m_strServiceAddress, m_LoginInfo.m_strLoginCount, "1", "1", "0", "0", "0", "0","0" };

            string insert_query = InsertDataQuery("LoginDB", Items);
            SqliteDataReader nSqliteDataReader = m_DBMgr.m_SQLBaseHandle.LoginExecuteQuery(insert_query);
            nSqliteDataReader.Close();
        }
    }


    /// <summary>
    /// 是否拥有角色
    /// </summary>
    /// <param name="Status"></param>
    public void F_SetHaveCharaterStatus(bool Status)
    {
        m_beHaveCharater = Status;
    }

    /// <summary>
    /// 获取是否拥有角色状态
    /// </summary>
    /// <returns>ture：有角色  false：无角色（第一次进入游戏）</returns>
    public bool F_GetHaveCharaterStatus()
    {
        return m_beHaveCharater;
    }

    /// <summary>
    /// 新手指引请求
    /// </summary>
    private void F_SendGameGuideRequest()
    {
        // Reports the current guide scene with step -1; no callbacks are passed, so the reply is
        // not handled here.
        m_NetMgr.F_SendGameRequestAsync("GAME_GUIDE&SecenID=" + (int)m_LoginInfo.m_BeginnerGuideSceneID + "&Step=" + -1, null, null);
    }

    public void F_SendGameGuideRequest(GameGuideType nType, int n_Step)
    {
        m_NetMgr.F_SendGameRequestAsync("GAME_GUIDE&SecenID=" + (int)nType + "&Step=" + -1, null, null, true);

        // MainUI step 11 raises the PlayGuanQiaShouYe_Anim event through m_DelegateMgr.
        if (nType == GameGuideType.MainUI && n_Step == 11)
        {
            m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayGuanQiaShouYe_Anim, null);
        }

        // A step of -1 marks the given guide finished in memory only; LoginDB is updated
        // separately through F_SaveBeginnerGuideFinishStatus, and MainUI and Null have no flag
        // here.
        if (n_Step == -1)
        {
            switch (nType)
            {
                case GameGuideType.Cursade:
                    m_LoginInfo.m_CrusadeFinishStatus = true;
                    break;
                case GameGuideType.PowerUpFight:
                    m_LoginInfo.m_PowerUpFightFinishStatus = true;
                    break;
                case GameGuideType.PassLevel:
                    m_LoginInfo.m_PassLevelFinishStatus = true;
                    break;
                case GameGuideType.Formation:
                    m_LoginInfo.m_FormationFinishStatus = true;
                    break;
                case GameGuideType.SkillFinishStatus:
                    m_LoginInfo.m_SkillFinishStatus = true;
                    break;
                case GameGuideType.EffectFinishStatus:
                    m_LoginInfo.m_EffectFinishStatus = true;
                    break;
                case GameGuideType.ShopQKD:
                    m_LoginInfo.m_ShopFinishStatus = true;
                    break;
                case GameGuideType.Duobao:
                    m_LoginInfo.m_DuoBaoFinish = true;
                    break;
            }
        }
    }

    public void F_SendFinishGameGuideRequest()
    {
        // Sends the same request as the private F_SendGameGuideRequest, with the -1 step written
        // into the string.
        m_NetMgr.F_SendGameRequestAsync("GAME_GUIDE&SecenID=" + (int)m_LoginInfo.m_BeginnerGuideSceneID + "&Step=-1", null, null);
    }
    #endregion

    #region 奖励领取，玩家信息请求
    /// <summary>
    /// 请求奖励列表
    /// </summary>
    public void F_SendRewardListRequest()
    {
        // The reply goes to F_GetRewardListData, which rebuilds the reward dictionary and count.
        if (n_GetRewardListDelegate == null) { n_GetRewardListDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetRewardListData); }
        m_NetMgr.F_SendGameRequestAsync("GAME_REWARD", n_GetRewardListDelegate);
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public void F_SendRewardRequest(CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // While no reward times remain nothing is sent and nAppDelegate is not called; otherwise
        // the reply goes to F_GetRewardData, which passes nAppDelegate on.
        if (n_RewardTimes > 0)
        {
            if (n_GetRewardDelegate == null) { n_GetRewardDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetRewardData); }
            m_NetMgr.F_SendGameRequestAsync("GET_REWARD", n_GetRewardDelegate, nAppDelegate);
        }
    }

    /// <summary>
    /// 请求玩家信息
    /// </summary>
    public void F_SendPlayerInfoRequest(CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Clearing the level first means F_GetPlayerLevel reads 0 until a reply sets it; on iPhone
        // no request is sent, so the level stays 0 and nAppDelegate is not called.
        n_PlayerLevel = 0;
        if (n_PlayerInfoReqDelegate == null) { n_PlayerInfoReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetPlayerInfoData); }
        Debug.Log("NotificationServices.deviceToken____sdsfdsffffffffffffffffffffff:");
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            m_NetMgr.F_SendGameRequestAsync("PLAYER_INFO", n_PlayerInfoReqDelegate, nAppDelegate);
        }
    }

    /// <summary>
    /// 获取奖励列表值
    /// </summary>
    /// <param name="XML">网络数据</param>
    /// <param name="nAppDelegate">委托</param>
    private void F_GetRewardListData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // The dictionary is created on the first reply and cleared on later ones, so it holds only
        // the latest list.
        if (n_RewardDataListDic == null)
        {
            n_RewardDataListDic = new Dictionary<int, RewardData>();
        }
        else
        {
            n_RewardDataListDic.Clear();
        }

        // Times is reset before parsing, so a reply without a CountData node leaves 0, which
        // blocks F_SendRewardRequest.
        n_RewardTimes = 0;

        // Each call loads the whole XML again, once for reward nodes (mode 0) and once for the
        // count node (mode 1).
        F_ParserXML(XML, "/Data/RewardData", 0);
        F_ParserXML(XML, "/Data/CountData", 1);

        CheckAllDataReal();
    }

    /// <summary>
    /// 获取奖励数据
    /// </summary>
    /// <param name="XML"></param>
    /// <param name="nAppDelegate"></param>
    private void F_GetRewardData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Index is reset so a reply with no RewardData node leaves 0, which F_CountGetRewardResult
        // treats as nothing to apply; the card ID keeps its previous value in that case.
        n_RewardDataIndex = 0;
        F_ParserXML(XML, "/Data/RewardData", 2);

        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// 获取玩家信息数据
    /// </summary>
    /// <param name="XML"></param>
    /// <param name="nAppDelegate"></param>
    private void F_GetPlayerInfoData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // With XmlResolver set to null the document does not resolve external resources while
        // loading.
        XmlDocument nXmlDoc = new XmlDocument();
        nXmlDoc.XmlResolver = null;
        nXmlDoc.LoadXml(XML);

        XmlNodeList nXmlNodeList;
        nXmlNodeList = ((XmlNode)nXmlDoc).SelectNodes("Data/playerInfo");

        if (nXmlNodeList != null && nXmlNodeList.Count > 0)
        {
            foreach (XmlNode nXmlTmp in nXmlNodeList)
            {
                // With several playerInfo nodes the last level wins; a missing or non-numeric
                // level attribute throws.
                n_PlayerLevel = int.Parse(nXmlTmp.Attributes["level"].Value);
            }
        }

        // A level of 0, or a reply without playerInfo nodes, leaves the flag as it was.
        if (n_PlayerLevel != 0)
        {
            n_beGetPlayerInfoDataStatus = true;
        }

        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// 获取可领取的奖励数据
    /// </summary>
    /// <returns>奖励数据字典</returns>
    public Dictionary<int, RewardData> F_GetRewardListDataDic()
    {
        // Returns the dictionary itself, so callers see it cleared and refilled by the next list
        // reply; null before the first reply.
        return n_RewardDataListDic;
    }

    /// <summary>
    /// 获得可领取的次数
    /// </summary>
    /// <returns>次数</returns>
    public int F_GetRewardTimes()
    {
        return n_RewardTimes;
    }

    /// <summary>
    /// 领取后次数减1
    /// </summary>
    public void F_SetRewardTimes()
    {
        // Only the local count changes; no request is sent and the value can go below zero.
        n_RewardTimes--;
    }

    /// <summary>
    /// 获取领取奖励数据索引
    /// </summary>
    /// <returns>索引</returns>
    public int F_GetRewardDataIndex()
    {
        return n_RewardDataIndex;
    }

    /// <summary>
    /// 领取奖励卡牌Id
    /// </summary>
    /// <returns>卡牌Id</returns>
    public int F_RewardCardId()
    {
        return n_RewardCardId;
    }

    /// <summary>
    /// 获取玩家等级
    /// </summary>
    /// <returns>玩家等级</returns>
    public int F_GetPlayerLevel()
    {
        return n_PlayerLevel;
    }

    /// <summary>
    /// 获取玩家信息数据状态
    /// </summary>
    /// <returns>数据状态</returns>
    public bool F_GetPlayerInfoDataStatus()
    {
        return n_beGetPlayerInfoDataStatus;
    }

    /// <summary>
    /// 奖励XML解析
    /// </summary>
    /// <param name="XML">XML文本</param>
    /// <param name="TagPath">更改标签</param>
    /// <param name="nRequestType">请求数据类型</param>
    private void F_ParserXML(string XML, string TagPath, int nRequestType = 0)
    {
        // Loads the whole reply and applies the chosen mode to every node matching TagPath; the
        // foreach has no braces, so the switch is its body.
        XmlDocument nXmlDoc = new XmlDocument();
        nXmlDoc.XmlResolver = null;
        nXmlDoc.LoadXml(XML);

        XmlNodeList nXmlNodeList;
        nXmlNodeList = ((XmlNode)nXmlDoc).SelectNodes(TagPath);

        if (nXmlNodeList != null && nXmlNodeList.Count > 0)
        {
            foreach(XmlNode nXmlTmp in nXmlNodeList)
            switch (nRequestType)
            {
                    // 奖励列表
                    case 0:
                        // Entries are keyed by Index and a repeated Index keeps the first node
                        // read, so nodes with Index 2, 5, 2 give keys 2 and 5; a missing or
                        // non-numeric attribute throws.
                        RewardData n_RewardData;
                        n_RewardData.n_RewardID = nXmlTmp.Attributes["ID"].Value;
                        n_RewardData.n_RewardValue = int.Parse(nXmlTmp.Attributes["Value"].Value);
                        n_RewardData.n_RewardType = (LoginDB.RewardType)(int.Parse(nXmlTmp.Attributes["Type"].Value));
                        n_RewardData.n_RewardDataIndex = int.Parse(nXmlTmp.Attributes["Index"].Value);
                        n_RewardData.n_RewardGID = "0";
                        if (n_RewardDataListDic.ContainsKey(n_RewardData.n_RewardDataIndex) == false)
                        {
                            n_RewardDataListDic.Add(n_RewardData.n_RewardDataIndex, n_RewardData);
                        }
                    break;

                    // 奖励次数
                    case 1:
                        // With several CountData nodes the last Times read wins.
                        n_RewardTimes = int.Parse(nXmlTmp.Attributes["Times"].Value);
                        break;

                    // 领取奖励
                    case 2:
                        // Index and Cid come from the same node, and with several nodes the last
                        // one wins.
                        n_RewardDataIndex = int.Parse(nXmlTmp.Attributes["Index"].Value);
                        n_RewardCardId = int.Parse(nXmlTmp.Attributes["Cid"].Value);
                        break;
                }
               
        }
    }

    /// <summary>
    /// 统计领取奖励后的结果
    /// </summary>
    public void F_CountGetRewardResult()
    {
        // Index 0 short-circuits before the dictionary is touched; any other index needs the list
        // reply to have arrived, since the dictionary is null until then, and an index not in the
        // dictionary applies nothing.
        if (n_RewardDataIndex != 0 && n_RewardDataListDic.ContainsKey(n_RewardDataIndex))
        {
            RewardData nRewardData = n_RewardDataListDic[n_RewardDataIndex];
            switch (nRewardData.n_RewardType)
            {
                case RewardType.Card:
                    // A card whose ID is a general or equipment card changes nothing here; only an
                    // ID the props config recognises adds one of that prop, and the ID must parse
                    // as a number or long.Parse throws.
                    if (m_DBMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(long.Parse(nRewardData.n_RewardID)) || m_DBMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(long.Parse(nRewardData.n_RewardID)))
                    {
    
                    }
                    else if (m_DBMgr.m_ConfigDB.m_PropsConfig.F_IsPropsId(long.Parse(nRewardData.n_RewardID)))
                    {
                        m_DBMgr.m_PropsDB.F_AddPropInPlayer(int.Parse(nRewardData.n_RewardID), 1);
                    }
                    break;
                case RewardType.Gold:
                    // Gold, cash and EXP rewards pass n_RewardValue straight to the player
                    // database.
                    m_DBMgr.m_PlayerDB.F_ChangePlayerGold(nRewardData.n_RewardValue);
                    break;
                case RewardType.Cash:
                    m_DBMgr.m_PlayerDB.F_ChangePlayerCash(nRewardData.n_RewardValue);
                    break;
                case RewardType.EXP:
                    m_DBMgr.m_PlayerDB.F_ChangePlayerExp(nRewardData.n_RewardValue);
                    break;
                    
                default:
                    break;
            }
        }
    }
    #endregion

    #region 检查账号是否存在
    /// <summary>
    /// 保存本地登陆游戏密码
    /// </summary>
    /// <param name="nPassword">密码</param>
    public void F_SetLastGamePlayerPassword(string nPassword)
    {
        n_LastGamePlayerPassword = nPassword;
        PlayerPrefs.SetString("LastGamePlayerPassword", nPassword);
    }

    /// <summary>
    /// 保存本地登陆游戏账号
    /// </summary>
    /// <param name="nAccount"></param>
    public void F_SetLastGamePlayerAccount(string nAccount)
    {
        n_LastGamePlayerAccount = nAccount;        
        // The field and the PlayerPrefs key must stay equal: UpdateDataQuery and F_UpdataData use
        // the field, while F_InitData restores it from the key on the next start.
        PlayerPrefs.SetString("LastGamePlayerAccount", nAccount);
    }

    /// <summary>
    /// 获取保存在本地的游戏账号
    /// </summary>
    /// <returns>账号</returns>
    public string F_GetLastGamePlayerAccount()
    {

        // Reads PlayerPrefs rather than the field; the setters in this region write both together.
        return PlayerPrefs.GetString("LastGamePlayerAccount");
    }

    /// <summary>
    /// 保存绑定账号到本地
    /// </summary>
    /// <param name="nAccount"></param>
    public void F_SetLastGamePlayerBandingAccount(string nAccount)
    {
        // A null or empty account is ignored, so this method does not overwrite a saved account
        // with an empty value.
        if (!string.IsNullOrEmpty(nAccount))
        {
            n_LastGamePlayerAccount = nAccount;
            PlayerPrefs.SetString("LastGamePlayerAccount", nAccount);
        }
        
    }

    #endregion

    #region 新手引导步骤值
    /// <summary>
    /// 保存新手引导步骤到数据库
    /// </summary>
    public void F_SaveBeginnerStepData()
    {
        // Unlike the other updates this matches on m_LoginInfo.m_strAccount; the numbers are
        // unquoted but the columns are declared text, so SQLite stores them as text that int.Parse
        // reads back, e.g. scene 2 step 4 gives SET BeginnerGuideSceneID = 2, BeginnerGuideStep =
        // 4.
        string nUpdate = "UPDATE LoginDB Set BeginnerGuideSceneID = " + (int)m_LoginInfo.m_BeginnerGuideSceneID + ", BeginnerGuideStep = " + m_LoginInfo.m_BeginnerGuideStep + " WHERE Account = '" + F_EscapeSqlValue(m_LoginInfo.m_strAccount) + "'";
        SqliteDataReader nSqliteDataReader = m_DBMgr.m_SQLBaseHandle.LoginExecuteQuery(nUpdate);
        nSqliteDataReader.Close();
    }

    public void F_SaveBeginnerGuideFinishStatus(GameGuideType nType)
    {
        // Each handled type sets its flag in memory and writes 1 to its column, which
        // F_GetStatusData reads back as true; Duobao maps to the MissionFinishStatus column.
        string n_Tag = string.Empty;
        switch (nType)
        {
            case GameGuideType.Cursade:
                n_Tag = " CrusadeFinishStatus = 1";
                m_LoginInfo.m_CrusadeFinishStatus = true;
                break;
            case GameGuideType.PowerUpFight:
                n_Tag = " PowerUpFinishStatus = 1";
                m_LoginInfo.m_PowerUpFightFinishStatus = true;
                break;
            case GameGuideType.PassLevel:
                n_Tag = " PassLevelFinishStatus = 1";
                m_LoginInfo.m_PassLevelFinishStatus = true;
                break;
            case GameGuideType.Formation:
                n_Tag = " FormationFinishStatus = 1";
                m_LoginInfo.m_FormationFinishStatus = true;
                break;
            case GameGuideType.Duobao:
                n_Tag = " MissionFinishStatus = 1";
                m_LoginInfo.m_DuoBaoFinish = true;
                break;
        }

        // n_Tag starts with a space to keep Set and the column apart, giving for example UPDATE
        // LoginDB Set CrusadeFinishStatus = 1 WHERE Account = 'p1'.
        string nUpdate = "UPDATE LoginDB Set" + n_Tag + " WHERE Account = '" + F_EscapeSqlValue(m_LoginInfo.m_strAccount) + "'";
        SqliteDataReader nSqliteDataReader = m_DBMgr.m_SQLBaseHandle.LoginExecuteQuery(nUpdate);
        nSqliteDataReader.Close();
    }

    /// <summary>
    /// 设置新手引导类型和步骤
    /// </summary>
    /// <param name="nType">新手引导类型</param>
    /// <param name="nStep">新手引导步骤</param>
    public void F_SetBeginnerGuideValue(GameGuideType nType, int nStep = -1)
    {
        // Sets both values in memory only and, unlike F_SetLoginValue, does not reset the step to
        // 1; the default step -1 is the value F_SendGameGuideRequest treats as finished.
        m_LoginInfo.m_BeginnerGuideSceneID = nType;
        m_LoginInfo.m_BeginnerGuideStep = nStep;
    }

    #endregion

    #region 登录后检查版本
    /// <summary>
    /// 发送版本请求数据检查
    /// </summary>
    public void F_CheckVersion(CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Uses the base request with the version URL taken from m_NetMgr, and the reply goes to
        // F_GetLoginCheckStatusData.
        if (n_LoginCheckReqAsyncDelegate == null) { n_LoginCheckReqAsyncDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetLoginCheckStatusData); }
        m_NetMgr.F_SendBaseRequestAsync(m_NetMgr.F_GetVerURL(), n_LoginCheckReqAsyncDelegate, nAppDelegate);
    }

    /// <summary>
    /// 获取检查数据状态结果
    /// </summary>
    private void F_GetLoginCheckStatusData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        XmlDocument nXmlDoc = new XmlDocument();
        nXmlDoc.XmlResolver = null;
        nXmlDoc.LoadXml(XML);

        XmlNodeList nXmlNodeList;
        // The path is lowercase data/ver, unlike the Data root read by the reward and player-info
        // replies.
        nXmlNodeList = ((XmlNode)nXmlDoc).SelectNodes("data/ver");

        if (nXmlNodeList != null)
        {
            foreach (XmlNode nXmlTmp in nXmlNodeList)
            {
                if (nXmlTmp.Attributes["appVersion"] != null)
                {
                    // 最新版本
                    string bestVersion = nXmlTmp.Attributes["appVersion"].Value;

                    // The comparison is numeric on floats, so local 1.0 against 1.2 leaves login
                    // blocked, and 1.10 reads as 1.1 and ranks below 1.9; the flag is only ever
                    // raised here, so a later check cannot lower it.
                    if (float.Parse(n_Version) >= float.Parse(bestVersion))
                    {
                        n_beCanLoginStatus = true;
                    }
                }
            }
        }

        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// 获取登录操作状态
    /// </summary>
    /// <returns>状态</returns>
    public bool F_GetLoginOperationStatus()
    {
        bool beStatus = false;

        // Only iPhone builds wait for the version check; every other platform may log in straight
        // away.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {    
            beStatus = n_beCanLoginStatus;
        }
        else
        {
            beStatus = true;
        }

        return beStatus;
    }

    /// <summary>
    /// 检查是否具有阵法数据
    /// </summary>
    /// <param name="nAppDelegate"></param>
    public void F_CheckFormation(CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Passes the work entirely to FormationDB, with nAppDelegate handed on for that request's
        // reply.
        m_DBMgr.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.Formation, nAppDelegate);
    }

    /// <summary>
    /// 将字符串解析为布尔型数据
    /// </summary>
    /// <param name="nKey">字符串</param>
    /// <returns>结果</returns>
    private bool F_GetStatusData(string nKey)
    {
        bool nStatus = false;

        // Only the exact text "1" is true, so "0", "true" or " 1" give false, and a null nKey
        // throws.
        if (nKey.Equals("1"))
        {
            nStatus = true;
        }

        return nStatus;
    }
    #endregion

    #region 检查是否需要强制引导
    /// <summary>
    /// 跳转到首次引导的委托
    /// </summary>
    /// <param name="nType">引导类型</param>
    public void F_GotoBeginnerGuide(GameGuideType nType)
    {
        // Changes scene only for the four types below whose guide is not yet finished; ShopQKD,
        // Duobao and the rest do nothing here, even though F_GetGotoBeginnerGuideResult can report
        // them as pending.
        switch (nType)
        {
            case GameGuideType.Cursade:
                if (!m_LoginInfo.m_CrusadeFinishStatus)
                {
                    m_DBMgr.F_ChangeScence("FirstCrusade", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
                }
                break;
            case GameGuideType.PowerUpFight:
                if (!m_LoginInfo.m_PowerUpFightFinishStatus)
                {
                    m_DBMgr.F_ChangeScence("FirstPowerUpFight", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
                }
                break;
            case GameGuideType.Formation:
                if (!m_LoginInfo.m_FormationFinishStatus)
                {
                    m_DBMgr.F_ChangeScence("FirstFormation", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
                }
                break;
            case GameGuideType.PassLevel:
                if (!m_LoginInfo.m_PassLevelFinishStatus)
                {
                    m_DBMgr.F_ChangeScence("FirstChallengeLevelGuide", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
                }
                break;
        }
    }

    /// <summary>
    /// 获取是否需要跳转到首次引导状态
    /// </summary>
    /// <param name="nType">引导类型</param>
    /// <returns>结果=True：需要跳转</returns>
    public bool F_GetGotoBeginnerGuideResult(GameGuideType nType)
    {
        bool nStatus = false;

        // Any type without a case, such as MainUI or Null, gives false.
        switch (nType)
        {
            case GameGuideType.Cursade:
                if (!m_LoginInfo.m_CrusadeFinishStatus)
                {
                    nStatus = true;
                }
                break;
            case GameGuideType.PowerUpFight:
                if (!m_LoginInfo.m_PowerUpFightFinishStatus)
                {
                    nStatus = true;
                    
                }
                break;
            case GameGuideType.Formation:
                if (!m_LoginInfo.m_FormationFinishStatus)
                {
                    nStatus = true;
                }
                break;
            case GameGuideType.PassLevel:
                if (!m_LoginInfo.m_PassLevelFinishStatus)
                {
                    nStatus = true;
                }
                break;
            case GameGuideType.ShopQKD:
                if (!m_LoginInfo.m_ShopFinishStatus)
                {
                    nStatus = true;
                }
                break;
                 case GameGuideType.Duobao:
                if (!m_LoginInfo.m_DuoBaoFinish)
                {
                    nStatus = true;
                }
                break;
        }

        return nStatus;
    }
    #endregion

    #region 检查邮箱合法性
    /// <summary>
    /// 检查是否为邮箱地址
    /// </summary>
    /// <param name="n_Email">邮箱字符串</param>
    /// <returns>检查结果</returns>
    protected bool F_CheckEmailIsMatch(string n_Email)
    {
        bool beIsMatch = false;

        // The local part is letter-digit runs, each optionally followed by one '-', '|' or '.',
        // and it ends in a letter or digit; each domain label may hold one inner hyphen part and
        // ends in a dot, and the final label has two or more letters, so a.b-c passes as a local
        // part, a..b does not, and a one-letter final label fails. A null n_Email makes IsMatch
        // throw.
        string strRegex = @"^([a-z0-9A-Z]+[-|\.]?)+[a-z0-9A-Z]@([a-z0-9A-Z]+(-[a-z0-9A-Z]+)?\.)+[a-zA-Z]{2,}$";
        Regex re = new Regex(strRegex);

        if (re.IsMatch(n_Email))
        {
            beIsMatch = true;
        }

        return beIsMatch;
    }
    #endregion

    public void F_SetShowADStatsu(bool nStatus = false)
    {
        // Called with no argument this turns the video ad off.
        n_ShowADStatus = nStatus;
    }

    public bool F_GetShowADStatus()
    {
        return n_ShowADStatus;
    }

    #endregion
}
