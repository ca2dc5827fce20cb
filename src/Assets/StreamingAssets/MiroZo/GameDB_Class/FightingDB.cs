/*
 * Keeps the client-side state for one fight and for the opponent and treasure lists around it, and
 * fills that state from XML replies sent by the game server. Each SendNet method builds a request
 * string and hands a private callback to m_NetMgr; the callback passes the reply text to a RecvNet
 * method, which writes into the nested Player, Opponent and result objects, the m_arrCrusade row
 * list or the m_ShatterManage count map. m_loginfightScenePath is the shared switch: some senders
 * set it, SendNet_ForResultInfo picks its request from it, and RecvNet_ForResultInfo reads it and
 * moves DuoBaoGuide on to DuoBao. m_player, m_opponent and m_result start null, so F_InitData has
 * to run before any parser or F_get accessor that touches them. The accessors and the
 * F_Player_/F_Opponent_ adders at the end read the same containers or rebuild them by hand.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using System.Xml;

/// <summary>
/// m_NetMgr, m_DBMgr and m_DelegateMgr are not declared in this class and come from the DataBase
/// base class; every request and cross-database update here goes through them.
/// </summary>
public class FightingDB : DataBase
{
    #region 存储战斗与获取结果信息包

    /// <summary>
    /// Records which screen led into the fight. SendNet_ForResultInfo branches only on TaoFa,
    /// DuoBao, DuoBaoGuide and Arena, so with ChuangGuan (the field default) or Revenge it sends no
    /// request at all. SendNet_ForCrusadeAndRevege sets Revenge when the list type is 3.
    /// </summary>
    public enum Em_LoginFightScenePath
    {
        TaoFa = 1,
        DuoBao = 2,
        ChuangGuan = 3,
        DuoBaoGuide = 4,
        Arena = 5,
        Revenge = 6
    }

    /// <summary>
    /// Picks the side in the F_getShangZhenGnl_ getters; any other cast value makes them log an
    /// error and return 0.
    /// </summary>
    public enum OppType
    { 
        Player = 1,//发起人
        Opponent = 2//对手
    }

    //玩家发起人
    public class Player 
    {
        /// <summary>
        /// In RecvNet_ForResultInfo n_CardId comes from the formation entry with key 1, not from
        /// the reply XML.
        /// </summary>
        public int                      n_CardId                = 0;
        public int                      n_level                 = 0;
        /// <summary>
        /// n_atkMin and n_atkMax are copied from the atkMin and atkMax attributes of
        /// fightingInfo/player.
        /// </summary>
        public int                      n_atkMin                = 0;
        public int                      n_atkMax                = 0;
        /// <summary>
        /// Filled from the formation's n_FormationOnCount, not from the battleGnlCount attribute in
        /// the reply.
        /// </summary>
        public int                      n_battleGnlCount        = 0;
        
        public int   n_dislog           = 0;//退出对话框Id

        public string str_nickName        = string.Empty;

        /// <summary>
        /// Total attack after a parse: the sum of every p_Gnl atk plus the player BasicAtk
        /// attribute. With the guide data that is 94 + 2180 = 2274. F_ClearArr_PlayerAndOpp resets
        /// it to a level limit, and F_Player_Atk adds to it.
        /// </summary>
        public int                      n_AllAtk                = 0;
        public int                      n_BasicAtk              = 0;

        /// <summary>
        /// The four lists run in parallel: every p_Gnl node appends once to each of them, in this
        /// order, so index i in all four describes the same card. The index getters rely on this.
        /// Entries are boxed ints.
        /// </summary>
        public ArrayList                arr_CardId              = new ArrayList();
        public ArrayList                arr_Restraint           = new ArrayList();
        public ArrayList                arr_BeRestraint         = new ArrayList();
        public ArrayList                arr_Atk                 = new ArrayList();
    }

    //玩家对手
    public class Opponent
    {
        /// <summary>
        /// Opponent mirrors Player, with defence in place of attack. n_CardId, the def range,
        /// battleGnlCount, nickName and level all come from fightingInfo/opponent.
        /// </summary>
        public int                      n_CardId                = 0;
        public int                      n_level                 = 0;
        public int                      n_defMin                = 0;
        public int                      n_defMax                = 0;
        public int                      n_battleGnlCount        = 0;
    
        public int                      n_dislog                = 0;//退出对话框Id

        public string                   str_nickName            = string.Empty;

        /// <summary>
        /// Total defence after a parse: the sum of every o_Gnl def plus the opponent BasicDef
        /// attribute. With the guide data that is 155 + 140 = 295.
        /// </summary>
        public int                      n_AllDef                = 0;
        public int                      n_BasicDef              = 0;

        /// <summary>
        /// Parallel lists filled from o_Gnl nodes, kept in step the same way as the player lists,
        /// with arr_Def in place of arr_Atk.
        /// </summary>
        public ArrayList                arr_CardId              = new ArrayList();
        public ArrayList                arr_Restraint           = new ArrayList();
        public ArrayList                arr_BeRestraint         = new ArrayList();
        public ArrayList                arr_Def                 = new ArrayList();
    }

    //战斗结果
    public class result
    { 
        public bool                     Is_MoreThanNumAttacks       = false;
        /// <summary>
        /// The parsers branch on 1 and 2. Type 1 carries gold and exp; type 2 gets a fixed exp of 1
        /// and a negated loseGold. In RecvNet_ForResultInfo a Data/Info section overrides this
        /// value when present.
        /// </summary>
        public int                      n_WinOrLose                 = 0;
        public long                     n_Id                        = 0;
        public int                      n_CNumber                   = 0;
        public int                      n_getExp                    = 0;
        public int                      n_getGold                   = 0;
        /// <summary>
        /// Stored as a negative number: loseGold='30' is saved as -30.
        /// </summary>
        public int                      n_loseGold                  = 0;

        /// <summary>
        /// 0 when no CheckPoint was parsed, the server's IsBoss value otherwise, and 2 when the
        /// server sent 1 while m_checkDB.m_IsBigBoss was set.
        /// </summary>
        public int                      nIsBoss_CheckPoint          = 0;
        public float                    fDiscount_CheckPoint        = 0.0f;
        public int                      nYuanjia_CheckPoint         = 0;
        public int                      nXianjia_CheckPoint         = 0;

        /// <summary>
        /// Written only by RecvNet_ChuanGuanChoiceQKD, from the last Data/Card node of its reply.
        /// </summary>
        public int                      nCId_QKD                    = 0;
        public long                     nBId_QKD                    = 0;

        /// <summary>
        /// Set only through F_setResultScore; the parsers never touch it.
        /// </summary>
        public int                      score                       = 0;
    }
    #endregion
    #region 讨伐数据列表信息
    //讨伐数据列表信息
    public class crusade
    { 
        /// <summary>
        /// One row of the opponent list. It is built from an Opponent element by
        /// RecvNet_ForCrusadeAndRevege or RecvNet_ForDuoBaoBtn, or filled with fixed values by
        /// RecvFalseData_ForDuoBaoBtn.
        /// </summary>
        public string       str_account             = string.Empty;
        public int          n_Cid                   = 0;
        public string       str_NickName            = string.Empty;
        public int          n_HomeId                = 0;
        public int          n_lv                    = 0;
        public int          n_atkMin                = 0;
        public int          n_atkMax                = 0;
        public int          n_defMin                = 0;
        public int          n_defMax                = 0;
        public int          n_getGold               = 0;
        public int          n_getWinExp             = 0;
        public int          n_lostGold              = 0;
        public int          n_getLostExp            = 0;
    }
    #endregion
    #region 夺宝数据列表信息
    public class DuoBao
    { 
        public int          n_wholeCount            = 0;

        public ArrayList    arr_Component           = new ArrayList();
    }

    //夺宝对手信息列表
    public class DuoBao_Opp
    {
        public string       str_account             = string.Empty;
        public string       str_NickName            = string.Empty;
        public int          n_HomeId                = 0;
        public int          n_lv                    = 0;
        public int          n_atkMin                = 0;
        public int          n_atkMax                = 0;
        public int          n_defMin                = 0;
        public int          n_defMax                = 0;
        public int          n_getGold               = 0;
        public int          n_getWinExp             = 0;
        public int          n_lostGold              = 0;
        public int          n_getLostExp            = 0;
    }
    #endregion

    //战斗双发,用来保存卡片信息
    Player                  m_player    = null;
    /// <summary>
    /// These three stay null until F_InitData runs; any accessor or parser that reads them before
    /// that throws NullReferenceException.
    /// </summary>
    Opponent                m_opponent  = null;
    result                  m_result    = null;
    crusade                 m_crusade   = null;

    //战斗对手的ID
    string                  str_nOpponentAccount    = string.Empty;
    
    //更新讨伐节点使用
    List<crusade>           m_arrCrusade            = new List<crusade>();

    //记录进入战斗节点
    Em_LoginFightScenePath  m_loginfightScenePath   = Em_LoginFightScenePath.ChuangGuan;

    //保存选中是碎片ID
    public int                                      nSelect_ShatterId           = 0;

    //碎片管理器
    private Dictionary<int, int>                    m_ShatterManage             = new Dictionary<int, int>();

    //保存宝物总合成时间
    public Dictionary<int, int>                     n_SaveCompositeTimeDic      = new Dictionary<int, int>();

    //保存合成按钮状态
    public Dictionary<int, bool>                    n_SaveCompositeButtomStatusDic = new Dictionary<int,bool>();

    //保存当前查士备宝使用是否已经获得状态
    public Dictionary<int, bool>                    n_SaveGetResultDic          = new Dictionary<int, bool>();


    //宝物合成状态
    private int                                     n_FaBaoHeCheng_Type         = 0;
    //宝物ID
    private int                                     n_FaBao_Id                  = 0;
    //宝物合成倒计时时间
    private int                                     n_FaBao_HCCountDown_Time    = 0;
    //合成成功后宝物ID
    private long                                    n_HeChengSucess_FaBaoId     = 0;

    //存储查寻备宝左右滚动按钮锁
    public bool n_beShouBaoButtonStatue = false;
    //存储合成回调结果
    public bool n_beheChengButtonOnClickResult = false;

    //存储倒计时记录
    public struct RecordTimeData
    {
        public int n_Time;
        public int n_Key; 
    }
    //存储当前查看备用按钮
    public int n_RecordOnClickScrollButtonID = 0;
    public ArrayList n_RecordTimeDataArr = new ArrayList();


    //存储从并发线程里等到的回调
    CustomDelegate.ReqAsyncDelegate             n_ReqAsyncDelegate          = null;

    #region 副本战斗

    /// <summary>
    /// Both flags are cleared near the start of every RecvNet_ForResultInfo that has no Data/Error.
    /// The first becomes true when a fightingInfo result has type 3. The second becomes true when
    /// no result node exists at either path and the scene is neither DuoBaoGuide nor Arena.
    /// </summary>
    public bool                                     m_IsLimiteHitOpeTopNum      = false;
    public bool                                     m_IsOnline                  = false;

    #endregion

    #region 玩法指引

    /// <summary>
    /// While true, SendNet_ForDuoBaoBtn and SendNet_ForDuoBaoBtn_Refesh send nothing.
    /// SendNet_ForDuoBaoBtn still stores the shard id first.
    /// </summary>
    public bool                                     isGuideDuoBao               = false;

    #endregion

    /// <summary>
    /// Creates nothing; the fight containers are built lazily by F_InitData.
    /// </summary>
    public FightingDB()
    {}
    #region 结果访问器
    //战斗结果
    public result Result
    {
        // Assigning null here makes the next F_InitData build a fresh result. Until then every
        // result getter throws.
        set { m_result = value; }
        get
        {
            return m_result;
        }
    }

    //战斗对手的ID
    public string OpponentAccount
    {
        // Writes the same field as F_setOpponentAccount. The fight and arena requests read it when
        // they build their query strings.
        set { str_nOpponentAccount = value; }
        get
        {
            return str_nOpponentAccount;
        }
    }

    //存储从哪个界面进来进入fighting界面
    public Em_LoginFightScenePath n_loginfightScenePath
    {
        // Plain access to the scene path. Unlike F_getloginfightScenePath, it logs nothing for
        // DuoBaoGuide, Arena or Revenge.
        set { m_loginfightScenePath = value; }
        get
        {
            return m_loginfightScenePath;
        }
    }
    #endregion

    #region 父类函数重写
    //将初始数据写入容器--初始化
    public override void F_InitData()
    {
        // Each object is created only when it is null, so calling F_InitData again keeps the data
        // already parsed.
        if (m_player == null)
        {//初始化-发起人
            m_player = new Player();
        }

        if (m_opponent == null)
        {//初始化-对手
            m_opponent = new Opponent();
        }

        if (m_result == null)
        {//初始化-结果
            m_result = new result();
        }
    }

    //发包
    public override void F_GetGameDataFromServer()
    {
    }

    /// <summary>
    /// Does nothing, so fight data, lists and treasure maps survive a reset through this method.
    /// </summary>
    public override void F_ReSetData()
    {
        
    }

    protected override void CheckAllDataReal()
    {
    }
    #endregion

    #region 网络部分
    //checkLevel:通关
    public void SendNet_ForResultInfo(CustomDelegate.AppDelegate nAppDelegate = null)
    {
        //cnumber:碎片Id
        //opponentAccount:对手账号
        Debug.Log("XXX___   " + str_nOpponentAccount);
        // Each branch builds its own query. DuoBao sends the selected shard id as cnumber, for
        // example account "abc" and shard 5 give "FIGHTING&opponentAccount=abc&cnumber=5". TaoFa
        // always sends cnumber 0. DuoBaoGuide sends a fixed request with no parameters, and Arena
        // sends only the opponent account.
        if (m_loginfightScenePath == Em_LoginFightScenePath.DuoBao)
        {
            // Every branch registers ForResultInfo_Delegate, so all fight replies end in
            // RecvNet_ForResultInfo. nAppDelegate is handed on unchanged with the request.
            CustomDelegate.ReqAsyncDelegate tempAsyncDelegateSaleReqCallBack = new CustomDelegate.ReqAsyncDelegate(ForResultInfo_Delegate);

            m_NetMgr.F_SendGameRequestAsync("FIGHTING&opponentAccount=" + str_nOpponentAccount + "&cnumber=" + nSelect_ShatterId,
                                            tempAsyncDelegateSaleReqCallBack,
                                            nAppDelegate,
                                            false);

        }
        else if (m_loginfightScenePath == Em_LoginFightScenePath.TaoFa)
        {
            CustomDelegate.ReqAsyncDelegate tempAsyncDelegateSaleReqCallBack = new CustomDelegate.ReqAsyncDelegate(ForResultInfo_Delegate);

            // The TaoFa request differs from DuoBao only in the constant cnumber of 0.
            m_NetMgr.F_SendGameRequestAsync("FIGHTING&opponentAccount=" + str_nOpponentAccount + "&cnumber=" + 0,
                                            tempAsyncDelegateSaleReqCallBack,
                                            nAppDelegate,
                                            false);
            Debug.Log("FIGHTING&opponentAccount=" + str_nOpponentAccount + "&cnumber=" + 0);
        }
        else if(m_loginfightScenePath == Em_LoginFightScenePath.DuoBaoGuide)
        {
            CustomDelegate.ReqAsyncDelegate tempAsyncDelegateSaleReqCallBack = new CustomDelegate.ReqAsyncDelegate(ForResultInfo_Delegate);

            // The reply to this request is replaced inside RecvNet_ForResultInfo by a fixed XML
            // string, so the guide fight always parses to the same result.
            m_NetMgr.F_SendGameRequestAsync("NEW_PLAYER_GUIDE_TREASURE",
                                            tempAsyncDelegateSaleReqCallBack,
                                            nAppDelegate,
                                            false);

        }
        else if (m_loginfightScenePath == Em_LoginFightScenePath.Arena)
        {
            CustomDelegate.ReqAsyncDelegate tempAsyncDelegateSaleReqCallBack = new CustomDelegate.ReqAsyncDelegate(ForResultInfo_Delegate);

            // Arena replies skip the attack-count increment in RecvNet_ForResultInfo and are not
            // marked offline when result nodes are missing.
            m_NetMgr.F_SendGameRequestAsync("ARENA_CHALLENGE&opponentAccount=" + str_nOpponentAccount,
                                            tempAsyncDelegateSaleReqCallBack,
                                            nAppDelegate,
                                            false);
            Debug.Log("ARENA_CHALLENGE&opponentAccount=" + str_nOpponentAccount);
        }
    }

    /// <summary>
    /// The reply is parsed before the app callback runs, so the callback already sees the updated
    /// m_result, m_player and m_opponent.
    /// </summary>
    void ForResultInfo_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        RecvNet_ForResultInfo(xml);
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }
    //checkLevel:通关
    public void RecvNet_ForResultInfo(string xml)
    {
        Debug.Log("ScenePath*************" + m_loginfightScenePath.ToString());

        // The guide path throws away the server text and parses this canned reply: a type 1 win
        // with getExp 9 and getGold 35, one card per side, and a CheckPoint marked IsBoss 1.
        if (m_loginfightScenePath == Em_LoginFightScenePath.DuoBaoGuide)
        {
            xml = "<Data><fightingInfo><result type='1' />" +
                                            "<player atkMin='2265' atkMax='2277' battleGnlCount='1' />" +
                                            "<opponent CardId='60060' defMin='400' defMax='600' battleGnlCount='1' nickName='小试牛刀' level='1' />" +
                                            "</fightingInfo>" +
                                            "<whetherVictory><result type='1' bid='0' cNumber='82002' getExp='9' getGold='35' /></whetherVictory>" +
                                            "<powerContrast><player level='70' BasicAtk='2180' />" +
                                            "<opponent BasicDef='140' />" +
                                            "<p_Gnl CardId='60127' Restraint='0' BeRestraint='0' atk='94' />" +
                                            "<o_Gnl CardId='60060' Restraint='0' BeRestraint='0' def='155' /></powerContrast>" +
                                            "<CheckPoint><cpData IsBoss='1' discount='8' yuanjia='100' xianjia='80'/></CheckPoint></Data>";
        }
        
        Debug.Log("_____01" + xml);
        XmlDocument tempXmlDoc = new XmlDocument();
        // With XmlResolver cleared, LoadXml resolves no external DTDs or entities. Malformed text
        // still makes LoadXml throw XmlException.
        tempXmlDoc.XmlResolver = null;
        tempXmlDoc.LoadXml(xml);
        // Any Data/Error element shows a tip popup and returns before the flags are reset or the
        // attack count changes, so earlier fight data stays as it was.
        if (tempXmlDoc.SelectNodes("Data/Error").Count > 0)
        {
            GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().
                        F_ShowPopTipsWindow(AlertMgr.EM_TipsStyle.Tips_TiShi, "0,1");
            return;
        }
        bool Is_Null = false;

        m_IsLimiteHitOpeTopNum = false;
        m_IsOnline = false;
        // The attack counter rises for every error-free non-Arena reply, including ones that later
        // return early for type 3 or the offline case.
        if (m_loginfightScenePath != Em_LoginFightScenePath.Arena)
        {
            m_DBMgr.m_PlayerDB.F_setAtkCount_Addition(1);
        }

        XmlNodeList fight = null;
        XmlNodeList opponentWin = null;
        XmlNodeList powerContrast = null;
        XmlNodeList resultInfo = null;
        XmlNodeList checkPoint = null;

        // fight is always null at this point, so the result nodes are first looked up under
        // Data/fightingInfo and then under Data/ResultInfo/fightingInfo.
        if (fight == null)
            fight = tempXmlDoc.SelectNodes("Data/fightingInfo/result");
        if (fight.Count > 0)
        {
            Debug.Log("_____02");
            foreach (XmlNode node1 in fight)
            {
                // A result of type 3 sets the limit flag and returns before anything is parsed.
                // int.Parse throws if the type attribute is missing or not numeric.
                if (int.Parse(node1.Attributes["type"].Value) == 3)
                {
                    m_IsLimiteHitOpeTopNum = true;
                    return;
                }
            }
        }
        else
        {
            Debug.Log("_____03");

            fight = tempXmlDoc.SelectNodes("Data/ResultInfo/fightingInfo/result");
            if (fight.Count > 0)
            {
                Debug.Log("_____04");
                foreach (XmlNode node1 in fight)
                {
                    if (int.Parse(node1.Attributes["type"].Value) == 3)
                    {
                        m_IsLimiteHitOpeTopNum = true;
                        return;
                    }
                }
            }
            else
            {
                Debug.Log("_____05");
                // No result node at either path: for ordinary scenes the reply counts as offline
                // and parsing stops. DuoBaoGuide and Arena go on to the section checks below.
                if (m_loginfightScenePath != Em_LoginFightScenePath.DuoBaoGuide && m_loginfightScenePath != Em_LoginFightScenePath.Arena)
                {
                    Debug.Log("_____06");
                    m_IsOnline = true;
                    return;
                }
            }
        }

        // After its first reply the guide path becomes DuoBao, so a later SendNet_ForResultInfo
        // sends the ordinary FIGHTING request with the selected shard.
        if (m_loginfightScenePath == Em_LoginFightScenePath.DuoBaoGuide)
        {
            m_loginfightScenePath = Em_LoginFightScenePath.DuoBao;
        }

        // fightingInfo, whetherVictory and powerContrast are required; missing any of them sets
        // Is_Null. CheckPoint and Info are optional and only parsed when present.
        if (tempXmlDoc.SelectNodes("Data/fightingInfo").Count > 0)
        {
            // fight now holds the children of fightingInfo, such as result, player and opponent,
            // in place of the result list used above.
            fight = tempXmlDoc.SelectNodes("Data/fightingInfo").Item(0).ChildNodes;
        }
        else
        {
            Is_Null = true;
        }

        if (tempXmlDoc.SelectNodes("Data/whetherVictory").Count > 0)
        {
            opponentWin = tempXmlDoc.SelectNodes("Data/whetherVictory").Item(0).ChildNodes;
        }
        else
        {
            Is_Null = true;
        }

        if (tempXmlDoc.SelectNodes("Data/powerContrast").Count > 0)
        {
            powerContrast = tempXmlDoc.SelectNodes("Data/powerContrast").Item(0).ChildNodes;
        }
        else
        {
            Is_Null = true;
        }
        if (tempXmlDoc.SelectNodes("Data/CheckPoint").Count > 0)
        {
            // Unlike the required sections, this selects the cpData elements themselves rather
            // than the children of CheckPoint.
            checkPoint = tempXmlDoc.SelectNodes("Data/CheckPoint/cpData");
        }
        if (tempXmlDoc.SelectNodes("Data/Info").Count > 0)
        {
            resultInfo = tempXmlDoc.SelectNodes("Data/Info");
        }

        // This return comes before the card lists are cleared, so a reply missing a required
        // section keeps the previous lists and totals.
        if (Is_Null)
        {
            Debug.Log("战斗信息接口：当前收到空数据包，可能是不能战斗或者网络有问题");
            return;
        }

        // The lists are cleared only after every required section was found; powerContrast refills
        // them below.
        m_player.arr_Atk.Clear();
        m_player.arr_BeRestraint.Clear();
        m_player.arr_CardId.Clear();
        m_player.arr_Restraint.Clear();

        m_opponent.arr_BeRestraint.Clear();
        m_opponent.arr_CardId.Clear();
        m_opponent.arr_Def.Clear();
        m_opponent.arr_Restraint.Clear();

        if (fight != null)
        {
            int tempInt_result              = 0;

            int tempInt_CardId_player       = 0;
            int tempInt_level               = 0;
            int tempInt_atkMin              = 0;
            int tempInt_atkMax              = 0;
            int tempInt_battleGnlCount_Play = 0;

            int tempInt_CardId_Opponent     = 0;
            int tempInt_defMin              = 0;
            int tempInt_defMax              = 0;
            int tempInt_battleGnlCount_Oppo = 0;

            int tempInt_dislogid            = 0;

            string tempstr_nickName         = string.Empty;

            // Children are matched by element name and unknown names are ignored; when a name
            // repeats, the last node's values win.
            foreach (XmlNode node in fight)
            {
                if (node.Name == "result")
                {
                    tempInt_result = int.Parse(node.Attributes["type"].Value);
                }
                else if (node.Name == "player")
                {
                    // The player side is built from local formation data. Its card id comes from
                    // the on-formation entry with key 1, whatever the reply says.
                    FormationNetDataType.FormationCardData tempFormationCardData = m_DBMgr.m_FormationDB.F_GetOnFormationCardDataDic()[1];
                    FormationNetDataType.FormationDataCount tempFormationDataCnt= m_DBMgr.m_FormationDB.F_GetOnFormationDataCount();

                    tempInt_CardId_player = int.Parse(tempFormationCardData.n_CardID);
                    tempInt_atkMin = int.Parse(node.Attributes["atkMin"].Value);
                    tempInt_atkMax = int.Parse(node.Attributes["atkMax"].Value);
                    tempInt_battleGnlCount_Play = int.Parse(tempFormationDataCnt.n_FormationOnCount);
                }
                else if (node.Name == "opponent")
                {
                    tempInt_CardId_Opponent = int.Parse(node.Attributes["CardId"].Value);
                    tempInt_defMin = int.Parse(node.Attributes["defMin"].Value);
                    tempInt_defMax = int.Parse(node.Attributes["defMax"].Value);
                    tempInt_battleGnlCount_Oppo = int.Parse(node.Attributes["battleGnlCount"].Value);
                    tempstr_nickName = node.Attributes["nickName"].Value.ToString();
                    tempInt_level = int.Parse(node.Attributes["level"].Value);
                }
                // Type 4 is only logged; the parsed values are still stored below.
                if (tempInt_result == 4)
                {
                    Debug.Log("___result: 4 !!!!!!!!!");
                }
            }
            m_player.n_CardId = tempInt_CardId_player;
            m_player.n_atkMin = tempInt_atkMin;
            m_player.n_atkMax = tempInt_atkMax;
            m_player.n_battleGnlCount = tempInt_battleGnlCount_Play;
            // The player's nickname comes from the login data, not from the reply.
            m_player.str_nickName = m_DBMgr.m_LoginDB.F_GetLoginValue().m_strName; ;

            m_opponent.n_CardId = tempInt_CardId_Opponent;
            m_opponent.n_defMin = tempInt_defMin;
            m_opponent.n_defMax = tempInt_defMax;
            m_opponent.n_battleGnlCount = tempInt_battleGnlCount_Oppo;
            // tempInt_dislogid is never changed, so n_dislog is set back to 0 on every parse.
            m_opponent.n_dislog = tempInt_dislogid;
            m_opponent.str_nickName = tempstr_nickName;
            m_opponent.n_level = tempInt_level;
        }

        if (opponentWin != null)
        {
            int tempInt_type = 0;

            long tempLong_bid = 0;
            int tempInt_cNumber = 0;
            int tempInt_getExp = 0;
            int tempInt_getGold = 0;
            int tempInt_loseGold = 0;

            // Every child of whetherVictory is read, and n_WinOrLose ends with the type of the
            // last one. Each type 1 node also adds one to the player's success count.
            foreach (XmlNode node in opponentWin)
            {
                tempInt_type = int.Parse(node.Attributes["type"].Value);

                if (tempInt_type == 1)
                {
                    tempLong_bid = long.Parse(node.Attributes["bid"].Value);
                    tempInt_cNumber = int.Parse(node.Attributes["cNumber"].Value);
                    tempInt_getExp = int.Parse(node.Attributes["getExp"].Value);
                    tempInt_getGold = int.Parse(node.Attributes["getGold"].Value);
                    m_DBMgr.m_PlayerDB.F_setAtkSucsCount_Addition(1);
                }
                else if (tempInt_type == 2)
                {
                    // On a loss the exp is fixed at 1 and loseGold is negated. A loss with
                    // loseGold='30' stores getExp 1, getGold 0, loseGold -30 and bid 0, because
                    // those temps start at zero.
                    tempInt_getExp = 1;
                    tempInt_loseGold = int.Parse(node.Attributes["loseGold"].Value) * (-1);
                }
                else if (tempInt_type == 4)
                {
                    Debug.Log("SendNet_ForResultInfo()___result: 4 !!!!!!!!!");
                }
            }
            m_result.n_WinOrLose = tempInt_type;
            m_result.n_Id = tempLong_bid;
            m_result.n_CNumber = tempInt_cNumber;
            m_result.n_getExp = tempInt_getExp;
            m_result.n_getGold = tempInt_getGold;
            m_result.n_loseGold = tempInt_loseGold;


        }

        // When Data/Info exists it overrides the win flag and gold. silver is read only when
        // result is 1, so any other result stores gold 0.
        if (resultInfo != null)
        {
            int result = 0;
            int changeSilver = 0;
            foreach (XmlNode node in resultInfo)
            {
                result = int.Parse(node.Attributes["result"].Value);
                if (result == 1)
                {
                    changeSilver = int.Parse(node.Attributes["silver"].Value);
                }
            }
            m_result.n_WinOrLose = result;
            m_result.n_getGold = changeSilver;
        }

        // Rebuilds both sides' card lists and totals from powerContrast. The Restraint and
        // BeRestraint values are stored as given and are not used in any sum.
        if (powerContrast != null)
        {
            int tempInt_level_player = 0;//玩家等级
            int tempInt_BasicAtk_Pro = 0;//玩家基础攻击力
            int tempInt_BasicAtk_Play = 0;//玩家宠物攻击力总加成
            int tempInt_BasicDef = 0;//玩家基础防卫值
            int tempInt_BasicDef_Oppo = 0;//对手宠物防卫总加成

            foreach (XmlNode node in powerContrast)
            {

                if (node.Name == "player")
                {
                    tempInt_level_player = int.Parse(node.Attributes["level"].Value);
                    // Here the BasicAtk attribute goes into tempInt_BasicAtk_Play and the p_Gnl
                    // atk sum into tempInt_BasicAtk_Pro, so n_BasicAtk holds the attribute. The
                    // guide data gives n_BasicAtk 2180 and n_AllAtk 2274.
                    tempInt_BasicAtk_Play = int.Parse(node.Attributes["BasicAtk"].Value);
                }
                else if (node.Name == "opponent")
                {
                    tempInt_BasicDef = int.Parse(node.Attributes["BasicDef"].Value);
                }
                else if (node.Name == "p_Gnl")
                {
                    int temp = 0;
                    temp = int.Parse(node.Attributes["CardId"].Value);
                    m_player.arr_CardId.Add(temp);

                    temp = int.Parse(node.Attributes["Restraint"].Value);
                    m_player.arr_Restraint.Add(temp);

                    temp = int.Parse(node.Attributes["BeRestraint"].Value);
                    m_player.arr_BeRestraint.Add(temp);

                    temp = int.Parse(node.Attributes["atk"].Value);
                    m_player.arr_Atk.Add(temp);

                    // Running sum over all p_Gnl cards, for example 94 for the single guide card.
                    tempInt_BasicAtk_Pro += temp;

                }
                else if (node.Name == "o_Gnl")
                {
                    int temp = 0;
                    temp = int.Parse(node.Attributes["CardId"].Value);
                    m_opponent.arr_CardId.Add(temp);

                    temp = int.Parse(node.Attributes["Restraint"].Value);
                    m_opponent.arr_Restraint.Add(temp);

                    temp = int.Parse(node.Attributes["BeRestraint"].Value);
                    m_opponent.arr_BeRestraint.Add(temp);

                    temp = int.Parse(node.Attributes["def"].Value);
                    m_opponent.arr_Def.Add(temp);

                    tempInt_BasicDef_Oppo += temp;
                }
            }
            m_player.n_level = tempInt_level_player;
            // Total is the card sum plus the attribute value; the base part alone is kept in
            // n_BasicAtk.
            m_player.n_AllAtk = tempInt_BasicAtk_Pro + tempInt_BasicAtk_Play;
            m_player.n_BasicAtk = tempInt_BasicAtk_Play;

            // Opponent total is the o_Gnl def sum plus the BasicDef attribute, for example 155 +
            // 140 = 295.
            m_opponent.n_AllDef = tempInt_BasicDef_Oppo + tempInt_BasicDef;
            m_opponent.n_BasicDef = tempInt_BasicDef;
        }

        if (checkPoint != null)
        {
            int tempInt_IsBoss = 0;
            float tempFloat_discount = 0.0f;
            int tempInt_yuanjia = 0;
            int tempInt_xianjia = 0;
            foreach (XmlNode node in checkPoint)
            {
                tempInt_IsBoss = int.Parse(node.Attributes["IsBoss"].Value);
                // discount is parsed as a float, so '8' becomes 8.0. With several cpData nodes the
                // last one's values are stored.
                tempFloat_discount = float.Parse(node.Attributes["discount"].Value);
                tempInt_yuanjia = int.Parse(node.Attributes["yuanjia"].Value);
                tempInt_xianjia = int.Parse(node.Attributes["xianjia"].Value);

                //在战斗通关时，第一次通关某boss完毕，战斗结果下发 IsBoss=1；如果第一次不通关boss也发送，IsBoss仍等于1，客户端用本地记录判断boss是否第一次通关过
                if (tempInt_IsBoss == 1)
                {
                    // m_IsBigBoss is cleared here, so only the first IsBoss=1 reply after the flag
                    // was set turns into 2.
                    if (m_DBMgr.m_checkDB.m_IsBigBoss == true)
                    {
                        tempInt_IsBoss = 2;
                        m_DBMgr.m_checkDB.m_IsBigBoss = false;
                    }
                }
            }
            m_result.nIsBoss_CheckPoint         = tempInt_IsBoss;
            m_result.fDiscount_CheckPoint       = tempFloat_discount;
            m_result.nYuanjia_CheckPoint        = tempInt_yuanjia;
            m_result.nXianjia_CheckPoint        = tempInt_xianjia;
        }

        // Asks for fresh player info only after a fully parsed reply; every early return above
        // skips it.
        m_DBMgr.m_PlayerDB.SendMsg_ForGetPlayerInfo();
    }

    //接受生成战力对比
    public void RecvNet_ForPowerContrast(string xml)
    {
        Debug.Log("boss战斗信息对比消息：" + xml);
        XmlDocument tempXmlDoc = new XmlDocument();
        tempXmlDoc.XmlResolver = null;
        tempXmlDoc.LoadXml(xml);
        bool Is_Null = false;

        XmlNodeList winORlose = null;
        XmlNodeList powerContrast = null;

        winORlose = tempXmlDoc.SelectNodes("Data/result");
        if(winORlose.Count == 0)
        {
            Is_Null = true;
        }
        
        powerContrast = tempXmlDoc.SelectNodes("Data/powerContrast/*");
        if (powerContrast.Count == 0)
        {
            Is_Null = true;
        }

        if (Is_Null)
        {
            Debug.Log("boss战斗信息接口：当前收到空数据包，可能是没有攻击boss或者网络有问题");
        }

        m_player.arr_Atk.Clear();
        m_player.arr_BeRestraint.Clear();
        m_player.arr_CardId.Clear();
        m_player.arr_Restraint.Clear();

        m_opponent.arr_BeRestraint.Clear();
        m_opponent.arr_CardId.Clear();
        m_opponent.arr_Def.Clear();
        m_opponent.arr_Restraint.Clear();

        // Boss fights have no card number in their reply, so n_CNumber is always reset to 0 here.
        m_result.n_CNumber = 0;


        if (winORlose != null)
        {
            foreach (XmlNode node in winORlose)
            {
                // Type 2 zeroes exp and gold, and type 1 reads getExp and getGold. Any other type
                // leaves n_WinOrLose, exp and gold as they were, while n_loseGold is set to 0 for
                // each node.
                if (int.Parse(node.Attributes["type"].Value) == 2)
                {
                    m_result.n_getExp = 0;
                    m_result.n_getGold = 0;
                    m_result.n_WinOrLose = 2;//2:失败
                }
                else if (int.Parse(node.Attributes["type"].Value) == 1)
                {
                    m_result.n_WinOrLose = int.Parse(node.Attributes["type"].Value);
                    m_result.n_getExp = int.Parse(node.Attributes["getExp"].Value);
                    m_result.n_getGold = int.Parse(node.Attributes["getGold"].Value);
                }
                m_result.n_loseGold = 0;
            }
        }

        if (powerContrast != null)
        {
            int tempInt_level_player = 0;//玩家等级
            int tempInt_BasicAtk_Pro = 0;//玩家基础攻击力
            int tempInt_BasicAtk_Play = 0;//玩家宠物攻击力总加成
            int tempInt_level_oppo = 0;//对手等级
            int tempInt_BasicDef = 0;//玩家基础防卫值
            int tempInt_BasicDef_Oppo = 0;//对手宠物防卫总加成

            foreach (XmlNode node in powerContrast)
            {

                if (node.Name == "player")
                {
                    tempInt_level_player = int.Parse(node.Attributes["level"].Value);
                    // The opponent's level is copied from the player's level; no opponent level is
                    // read from this reply.
                    tempInt_level_oppo = tempInt_level_player;

                    // The attributes go the opposite way to RecvNet_ForResultInfo. BasicAtk goes
                    // into tempInt_BasicAtk_Pro and the p_Gnl atk sum into tempInt_BasicAtk_Play,
                    // so here n_BasicAtk ends as the card sum. BasicAtk 2180 with one atk of 94
                    // gives n_AllAtk 2274 and n_BasicAtk 94.
                    tempInt_BasicAtk_Pro = int.Parse(node.Attributes["BasicAtk"].Value);

                }
                else if (node.Name == "opponent")
                {
                    tempInt_BasicDef = int.Parse(node.Attributes["BasicDef"].Value);
                }
                else if (node.Name == "p_Gnl")
                {
                    int temp = 0;
                    temp = int.Parse(node.Attributes["CardId"].Value);
                    m_player.arr_CardId.Add(temp);

                    temp = int.Parse(node.Attributes["Restraint"].Value);
                    m_player.arr_Restraint.Add(temp);

                    temp = int.Parse(node.Attributes["BeRestraint"].Value);
                    m_player.arr_BeRestraint.Add(temp);

                    temp = int.Parse(node.Attributes["atk"].Value);
                    m_player.arr_Atk.Add(temp);

                    tempInt_BasicAtk_Play += temp;

                }
                else if (node.Name == "o_Gnl")
                {
                    int temp = 0;
                    temp = int.Parse(node.Attributes["CardId"].Value);
                    m_opponent.arr_CardId.Add(temp);

                    temp = int.Parse(node.Attributes["Restraint"].Value);
                    m_opponent.arr_Restraint.Add(temp);

                    temp = int.Parse(node.Attributes["BeRestraint"].Value);
                    m_opponent.arr_BeRestraint.Add(temp);

                    temp = int.Parse(node.Attributes["def"].Value);
                    m_opponent.arr_Def.Add(temp);

                    tempInt_BasicDef_Oppo += temp;
                }
            }
            m_player.n_level = tempInt_level_player;
            m_player.n_AllAtk = tempInt_BasicAtk_Pro + tempInt_BasicAtk_Play;
            m_player.n_BasicAtk = tempInt_BasicAtk_Play;

            m_opponent.n_level = tempInt_level_oppo;
            m_opponent.n_AllDef = tempInt_BasicDef_Oppo + tempInt_BasicDef;
            m_opponent.n_BasicDef = tempInt_BasicDef;
        }
    }

    //讨伐界面列表刷新、夺宝界面列表刷新
    public void SendNet_ForCrusadeAndRevege(int nRefreshType)
    {
        //msg.attributes["type"] 类型（1：等级相近 2：虚弱目标 3：复仇 默认为1）

        m_loginfightScenePath = Em_LoginFightScenePath.TaoFa;
        // List type 3 sets the path to Revenge and every other type leaves it at TaoFa. Clearing
        // nSelect_ShatterId means a fight started from this list carries no shard.
        if (nRefreshType == 3)
        {
            m_loginfightScenePath = Em_LoginFightScenePath.Revenge;
        }
        nSelect_ShatterId = 0;
        CustomDelegate.ReqAsyncDelegate tempAsyncDelegateSaleReqCallBack = new CustomDelegate.ReqAsyncDelegate(ForCrusadeAndRevege_Delegate);

        // The reply is parsed by RecvNet_ForCrusadeAndRevege through ForCrusadeAndRevege_Delegate.
        m_NetMgr.F_SendGameRequestAsync("CRUSADE_LIST&type=" + nRefreshType, tempAsyncDelegateSaleReqCallBack);
    }

    public void SendNet_ForCrusadeSearch(string strNickname)
    {
        // A search always uses the TaoFa path and does not clear nSelect_ShatterId. The nickname
        // is appended to the request string exactly as given.
        m_loginfightScenePath = Em_LoginFightScenePath.TaoFa;

        CustomDelegate.ReqAsyncDelegate tempAsyncDelegateSaleReqCallBack = new CustomDelegate.ReqAsyncDelegate(ForCrusadeAndRevege_Delegate);

        m_NetMgr.F_SendGameRequestAsync("SEARCH_OPPONENT&nickname=" + strNickname, tempAsyncDelegateSaleReqCallBack);
    }

    /// <summary>
    /// Parses the reply and ignores nAppDelegate.
    /// </summary>
    void ForCrusadeAndRevege_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        RecvNet_ForCrusadeAndRevege(xml);
    }

    //讨伐界面列表刷新、夺宝界面列表刷新
    public void RecvNet_ForCrusadeAndRevege(string xml)
    {
        Debug.Log("讨伐发来信息：" + xml);
        XmlDocument tempXmlDoc = new XmlDocument();
        tempXmlDoc.XmlResolver = null;
        tempXmlDoc.LoadXml(xml);
        XmlNodeList nodesCrusade = null;
        nodesCrusade = tempXmlDoc.SelectNodes("Data/Opponent");

        // The list is emptied before parsing, so the rows always reflect the latest reply only.
        m_arrCrusade.Clear();
        if (nodesCrusade.Count > 0)
        {
            foreach (XmlNode node in nodesCrusade)
            {
                if (node.Name == "Opponent")
                { 
                    crusade Crusade     = new crusade();

                    // Every attribute is required. int.Parse or a missing attribute throws
                    // mid-loop and leaves the list holding only the rows added before the bad one.
                    Crusade.str_account     = node.Attributes["account"].Value.ToString();
                    Crusade.n_Cid           = int.Parse(node.Attributes["cid"].Value);
                    Crusade.str_NickName    = node.Attributes["nickName"].Value.ToString();
                    Crusade.n_HomeId        = int.Parse(node.Attributes["HomeId"].Value);
                    Crusade.n_lv            = int.Parse(node.Attributes["level"].Value);
                    Crusade.n_atkMin        = int.Parse(node.Attributes["atkMin"].Value);
                    Crusade.n_atkMax        = int.Parse(node.Attributes["atkMax"].Value);
                    Crusade.n_defMin        = int.Parse(node.Attributes["defMin"].Value);
                    Crusade.n_defMax        = int.Parse(node.Attributes["defMax"].Value);
                    Crusade.n_getGold       = int.Parse(node.Attributes["getGold"].Value);//胜利获得金币
                    Crusade.n_getWinExp     = int.Parse(node.Attributes["getWinExp"].Value);//胜利获得经验
                    Crusade.n_lostGold      = int.Parse(node.Attributes["lostGold"].Value);//失败失去金币
                    Crusade.n_getLostExp    = int.Parse(node.Attributes["getLostExp"].Value);//失败获得经验

                    m_arrCrusade.Add(Crusade);
                }
            }

            // A non-empty list sets the TitleBtnView show flag; an empty reply sets its hide flag
            // instead.
            TitleBtnView.getInstance().isShowViewContent = true;
        }
        else
        { 
            Debug.Log("讨伐收到空数据，可能是攻打对手不存在或者网络连接不稳定");
            m_arrCrusade.Clear();
            TitleBtnView.getInstance().isHideViewContent = true;
        }

        // The icon count is capped at 10 while the list keeps every row: 14 opponents give an icon
        // count of 10 and 14 rows.
        m_DelegateMgr.n_DuobaoIconActiveCount = m_arrCrusade.Count;
        if (m_DelegateMgr.n_DuobaoIconActiveCount > 10)
        {
            m_DelegateMgr.n_DuobaoIconActiveCount = 10;
        }
        // The TaoFa wait event fires for both empty and non-empty replies.
        m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.AsyncWait_TaoFa);
    }

    //进入夺宝场景
    public void SendNet_ForEntersTheDuoBaoScene(int nFaBaoId, int nClickWhere, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        //msg.attributes["cnumber"] 宝物ID
        m_loginfightScenePath                   = Em_LoginFightScenePath.DuoBao;

        // Both fields get the treasure id. The parser later keys the countdown map by
        // n_RecordOnClickScrollButtonID and the button-status map by n_FaBao_Id.
        n_FaBao_Id                              = nFaBaoId;
        n_RecordOnClickScrollButtonID           = nFaBaoId;   

        // The callback delegate is created on the first call and reused for every later request.
        if (n_ReqAsyncDelegate == null)
        {
            n_ReqAsyncDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetDuoBaoRequestData);
        }
        // The two branches send the same request and differ only in whether a non-null app
        // delegate travels with it.
        if (nAppDelegate == null)
        {
            m_NetMgr.F_SendGameRequestAsync("TREASURE_INFO&cnumber=" + nFaBaoId + "&action=" + nClickWhere, 
                                            n_ReqAsyncDelegate, null);
        }
        else
        {
           
            m_NetMgr.F_SendGameRequestAsync("TREASURE_INFO&cnumber=" + nFaBaoId + "&action=" + nClickWhere,
                                            n_ReqAsyncDelegate,
                                            nAppDelegate);
        }
        
    }

    /// <summary>
    /// Parses the treasure info reply. A Data root element is required: without it Item(0) returns
    /// null and reading ChildNodes throws. When Data has no children, nothing is changed apart from
    /// a log line.
    /// </summary>
    void F_GetDuoBaoRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    { 
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.LoadXml(XML);
        XmlNodeList nodesCrusade = null;

        nodesCrusade = xml.SelectNodes("Data").Item(0).ChildNodes;
        if (nodesCrusade.Count > 0)
        {
            // Shard counts are rebuilt from scratch only when Data has children, so an empty reply
            // keeps the previous counts.
            m_ShatterManage.Clear();

            int                             nFaBaoId        = 0;
            int                             nCount          = 0;

            int                             n_Status        = 0;
            int                             n_CountDown     = 0;

            long                            l_FaBaoResId    = 0;

            //宝物合成状态
            XmlNodeList nodestatus = xml.SelectNodes("Data/Status");
            if (nodestatus.Count > 0)
            {
                foreach (XmlNode node in nodestatus)
                {
                    if (nodestatus != null)
                    {
                        // res and CountDown are copied into fields read by the getters below. With
                        // several Status nodes the last one wins.
                        n_Status = int.Parse(node.Attributes["res"].Value);
                        n_FaBaoHeCheng_Type = n_Status;

                        n_CountDown = int.Parse(node.Attributes["CountDown"].Value);
                        n_FaBao_HCCountDown_Time = n_CountDown;

                        // Removing before adding makes this an overwrite: the map always holds the
                        // latest countdown for the clicked treasure.
                        if (n_SaveCompositeTimeDic.ContainsKey(n_RecordOnClickScrollButtonID))
                        {
                            n_SaveCompositeTimeDic.Remove(n_RecordOnClickScrollButtonID);
                        }
                        n_SaveCompositeTimeDic.Add(n_RecordOnClickScrollButtonID, n_CountDown);
                        m_DBMgr.m_PlayerDB.CD_countdownMgr.F_setHeChengRTime(n_CountDown);

                        // A button status is only touched when the treasure already has an entry.
                        // It is then set back to false and the get-result flag is set to true;
                        // treasures with no entry get none.
                        if (n_SaveCompositeButtomStatusDic.ContainsKey(n_FaBao_Id))
                        {
                            n_SaveCompositeButtomStatusDic.Remove(n_FaBao_Id);
                            n_SaveCompositeButtomStatusDic.Add(n_FaBao_Id, false);
                            n_SaveGetResultDic[n_FaBao_Id] = true;
                        }

                        // Only status 4 carries an Id, read as a long and kept as the id of the
                        // composed treasure.
                        if (n_Status == 4)
                        {
                            l_FaBaoResId = long.Parse(node.Attributes["Id"].Value);
                            n_HeChengSucess_FaBaoId = l_FaBaoResId;
                        }
                    }
                }
            }

            // Uses the countdown from the last Status node. A positive value sets Is_HeCheng,
            // while zero leaves the flag as it was rather than clearing it.
            if (n_CountDown > 0)
            {
                m_DBMgr.m_PlayerDB.CD_countdownMgr.Is_HeCheng = true;
            }

            //宝物管理信息
            XmlNodeList node_FaBao = xml.SelectNodes("Data/FaBao");
            // Treasure counts and shard counts share m_ShatterManage. Dictionary.Add throws
            // ArgumentException when an id appears twice, including an id that shows up both as
            // FaBao and as Shatter.
            foreach (XmlNode node in node_FaBao)
            {
                if (node_FaBao != null)
                {
                    nFaBaoId = int.Parse(node.Attributes["id"].Value);
                    nCount   = int.Parse(node.Attributes["count"].Value);

                    m_ShatterManage.Add(nFaBaoId, nCount);
                }
            }

            // Only the id of the last FaBao node is compared with the requested treasure. Shard
            // counts are stored only on a match; otherwise error 0 is logged and none are stored.
            // With no FaBao nodes the id stays 0.
            if (nFaBaoId == n_FaBao_Id)
            {//宝物对应其碎片信息
                int nShatterId = 0;
                int nShatterCount = 0;
                XmlNodeList node_Shatter = xml.SelectNodes("Data/Shatter");
                foreach (XmlNode node in node_Shatter)
                {
                    nShatterId      = int.Parse(node.Attributes["id"].Value);
                    nShatterCount   = int.Parse(node.Attributes["count"].Value);

                    m_ShatterManage.Add(nShatterId, nShatterCount);
                }
            }
            else
            {
                Debug.LogError(0);
            }

        }
        else
        {
            Debug.Log("夺宝信息为空，可能是宝物id有问题或者网络不通");
        }

        // Runs the app callback after parsing, or after the empty-data log, unless parsing threw.
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// Passes the stored n_FaBao_Id as the expected treasure and ignores nAppDelegate.
    /// </summary>
    void ForEntersTheDuoBaoScene_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        RecvNet_ForEntersTheDuoBaoScene(xml, n_FaBao_Id);
    }

    //进入夺宝场景
    public void RecvNet_ForEntersTheDuoBaoScene(string xml, int faBaoId)
    { 
        // Same parse as F_GetDuoBaoRequestData, except the expected treasure comes from faBaoId
        // and no app callback runs. The countdown map is still keyed by
        // n_RecordOnClickScrollButtonID, not by faBaoId.
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xml);
        XmlNodeList nodesCrusade = null;

        nodesCrusade = xmlDoc.SelectNodes("Data").Item(0).ChildNodes;
        if (nodesCrusade.Count > 0)
        {
            m_ShatterManage.Clear();

            int                             nFaBaoId        = 0;
            int                             nCount          = 0;

            int                             n_Status        = 0;
            int                             n_CountDown     = 0;

            long                            l_FaBaoResId    = 0;

            //宝物合成状态
            XmlNodeList nodestatus = xmlDoc.SelectNodes("Data/Status");
            if (nodestatus.Count > 0)
            {
                foreach (XmlNode node in nodestatus)
                {
                    if (nodestatus != null)
                    {
                        n_Status                    = int.Parse(node.Attributes["res"].Value);
                        n_FaBaoHeCheng_Type         = n_Status;

                        n_CountDown = int.Parse(node.Attributes["CountDown"].Value);
                        n_FaBao_HCCountDown_Time    = n_CountDown;

                        if (n_SaveCompositeTimeDic.ContainsKey(n_RecordOnClickScrollButtonID))
                        {
                            n_SaveCompositeTimeDic.Remove(n_RecordOnClickScrollButtonID);
                        }
                        n_SaveCompositeTimeDic.Add(n_RecordOnClickScrollButtonID, n_CountDown);
                        m_DBMgr.m_PlayerDB.CD_countdownMgr.F_setHeChengRTime(n_CountDown);

                        if (n_SaveCompositeButtomStatusDic.ContainsKey(faBaoId))
                        {
                            n_SaveCompositeButtomStatusDic.Remove(faBaoId);
                            n_SaveCompositeButtomStatusDic.Add(faBaoId,false);
                            n_SaveGetResultDic[faBaoId] = true;
                        }

                        if (n_Status == 4)
                        {
                            l_FaBaoResId = long.Parse(node.Attributes["Id"].Value);
                            n_HeChengSucess_FaBaoId = l_FaBaoResId;
                        }
                    }
                }
            }

            if (n_CountDown > 0)
            {
                m_DBMgr.m_PlayerDB.CD_countdownMgr.Is_HeCheng = true;
            }

            //宝物管理信息
            XmlNodeList node_FaBao = xmlDoc.SelectNodes("Data/FaBao");
            foreach (XmlNode node in node_FaBao)
            {
                if (node_FaBao != null)
                {
                    nFaBaoId = int.Parse(node.Attributes["id"].Value);
                    nCount   = int.Parse(node.Attributes["count"].Value);

                    m_ShatterManage.Add(nFaBaoId, nCount);
                }
            }
            
            if (nFaBaoId == faBaoId)
            {//宝物对应其碎片信息
                int nShatterId = 0;
                int nShatterCount = 0;
                XmlNodeList node_Shatter = xmlDoc.SelectNodes("Data/Shatter");
                foreach (XmlNode node in node_Shatter)
                {
                    nShatterId      = int.Parse(node.Attributes["id"].Value);
                    nShatterCount   = int.Parse(node.Attributes["count"].Value);

                    m_ShatterManage.Add(nShatterId, nShatterCount);
                }
            }
            else
            {
                Debug.LogError(0);
            }

        }
        else
        {
            Debug.Log("夺宝信息为空，可能是宝物id有问题或者网络不通");
        }
    }

    //夺宝列表刷新方法用
    public void SendNet_ForDuoBaoBtn(int nShatterId, int nFaBaoId)
    {
        // The shard id is stored before the guide check, so in guide mode it is still stored for
        // the later DuoBao fight request even though no list request goes out.
        nSelect_ShatterId = nShatterId;
        if (isGuideDuoBao)
        {
            Debug.Log("***BeginnerGuideGroupTreasure.Say : [ForDuoBaoBtn! return]");
            return;
        }
        CustomDelegate.ReqAsyncDelegate tempAsyncDelegateSaleReqCallBack = new CustomDelegate.ReqAsyncDelegate(ForDuoBaoBtn_Delegate);

        // Reuses nSelect_ShatterId as cnumber, which SendNet_ForDuoBaoBtn_Refesh also relies on
        // when it repeats the request.
        m_NetMgr.F_SendGameRequestAsync("TREASURE_PLAYER_LIST&cnumber=" + nSelect_ShatterId, tempAsyncDelegateSaleReqCallBack);

    }

    public void SendNet_ForDuoBaoBtn_Refesh()
    {
        if (isGuideDuoBao)
        {
            return;
        }
        CustomDelegate.ReqAsyncDelegate tempAsyncDelegateSaleReqCallBack = new CustomDelegate.ReqAsyncDelegate(ForDuoBaoBtn_Delegate);

        m_NetMgr.F_SendGameRequestAsync("TREASURE_PLAYER_LIST&cnumber=" + nSelect_ShatterId, tempAsyncDelegateSaleReqCallBack);
    }

    void ForDuoBaoBtn_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Parses the list reply and ignores nAppDelegate.
        RecvNet_ForDuoBaoBtn(xml);
    }
    /// <summary>
    /// Fills the opponent list with two fixed rows without any request and then fires the TaoFa
    /// wait event. n_DuobaoIconActiveCount is left unchanged.
    /// </summary>
    public void RecvFalseData_ForDuoBaoBtn()
    {
        m_arrCrusade.Clear();

        for (int i = 0; i < 2; i++)
        {
            crusade Crusade = new crusade();


            // The index picks each row's values: accounts are built by appending i to a fixed
            // prefix, and card id, home id and level rise by i.
            Crusade.str_account     = "72792520" + i;
            Crusade.n_Cid           = 60060 + i;

            Crusade.str_NickName    = i == 0 ? "小试牛刀 " : "初出茅庐";
            Crusade.n_HomeId        = 3 + i;
            Crusade.n_lv            = 10 + i;
            Crusade.n_atkMin        = i == 0 ? 600 : 500;
            Crusade.n_atkMax        = i == 0 ? 800 : 600;
            Crusade.n_defMin        = 400;
            Crusade.n_defMax        = 600;
            Crusade.n_getGold       = 20;       //胜利获得金币
            Crusade.n_getWinExp     = 9;        //胜利获得经验
            Crusade.n_lostGold      = 5;        //失败失去金币
            Crusade.n_getLostExp    = 1;        //失败获得经验

            m_arrCrusade.Add(Crusade);
        }

        m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.AsyncWait_TaoFa);
    }
    /// <summary>
    /// Same row parsing as RecvNet_ForCrusadeAndRevege, but the icon count is not capped at 10 and
    /// the TitleBtnView flags are not touched.
    /// </summary>
    public void RecvNet_ForDuoBaoBtn(string xml)
    {
        Debug.Log("夺宝消息发回：" + xml);
        XmlDocument tempXmlDoc = new XmlDocument();
        tempXmlDoc.XmlResolver = null;
        tempXmlDoc.LoadXml(xml);
        XmlNodeList nodesCrusade = null;
        nodesCrusade = tempXmlDoc.SelectNodes("Data/Opponent");

        m_arrCrusade.Clear();
        if (nodesCrusade.Count > 0)
        {
            foreach (XmlNode node in nodesCrusade)
            {
                if (node.Name == "Opponent")
                {
                    crusade Crusade     = new crusade();
                    Crusade.str_account     = node.Attributes["account"].Value.ToString();
                    Crusade.n_Cid           = int.Parse(node.Attributes["cid"].Value);
                    Crusade.str_NickName    = node.Attributes["nickName"].Value.ToString();
                    Crusade.n_HomeId        = int.Parse(node.Attributes["HomeId"].Value);
                    Crusade.n_lv            = int.Parse(node.Attributes["level"].Value);
                    Crusade.n_atkMin        = int.Parse(node.Attributes["atkMin"].Value);
                    Crusade.n_atkMax        = int.Parse(node.Attributes["atkMax"].Value);
                    Crusade.n_defMin        = int.Parse(node.Attributes["defMin"].Value);
                    Crusade.n_defMax        = int.Parse(node.Attributes["defMax"].Value);
                    Crusade.n_getGold       = int.Parse(node.Attributes["getGold"].Value);//胜利获得金币
                    Crusade.n_getWinExp     = int.Parse(node.Attributes["getWinExp"].Value);//胜利获得经验
                    Crusade.n_lostGold      = int.Parse(node.Attributes["lostGold"].Value);//失败失去金币
                    Crusade.n_getLostExp    = int.Parse(node.Attributes["getLostExp"].Value);//失败获得经验

                    m_arrCrusade.Add(Crusade);
                }
            }
            

            // Set to the full row count; the event fires whether or not rows arrived.
            m_DelegateMgr.n_DuobaoIconActiveCount = m_arrCrusade.Count;
            m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.AsyncWait_TaoFa);
        }
        else
        {
            m_arrCrusade.Clear();
            m_DelegateMgr.n_DuobaoIconActiveCount = m_arrCrusade.Count;
            m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.AsyncWait_TaoFa);
            Debug.Log("夺宝回调接口：当前收到空数据包，可能是对手不存在或者网络有问题");
        }
    }

    //DUOBAO左右下标转换面板
    Dictionary<int, int> m_Dic_DuoBaoBtn_ShowType ;
    //更新爆物类型
    //宝物类型更新
    public void F_Sent_UpdateBaoWuType(CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // nAppDelegate is handed to the request, and ForUpdateBaoWuType runs it after
        // RecvNet_UpdateBaoWuType finishes.
        CustomDelegate.ReqAsyncDelegate tempAsyncDelegateSaleReqCallBack = new CustomDelegate.ReqAsyncDelegate(ForUpdateBaoWuType);
        m_NetMgr.F_SendGameRequestAsync("UPDATE_BAO_WU_TYPE", tempAsyncDelegateSaleReqCallBack,nAppDelegate);
    }

    void ForUpdateBaoWuType(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        RecvNet_UpdateBaoWuType(xml);
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    //宝物类型更新
    public void RecvNet_UpdateBaoWuType(string xml)
    {
        // Rebuilds the treasure-to-type map from Data/FaBao, reading the capitalised Id and Type
        // attributes.
        Debug.Log("___________   :::  "+xml);
        XmlDocument tempXmlDoc = new XmlDocument();
        tempXmlDoc.XmlResolver = null;
        tempXmlDoc.LoadXml(xml);
        XmlNodeList nodesCrusade = null;
        nodesCrusade = tempXmlDoc.SelectNodes("Data/FaBao");

        // The map is created on first use and cleared otherwise, so each reply replaces the whole
        // map and an empty reply leaves it empty.
        if (m_Dic_DuoBaoBtn_ShowType == null)
        {
            m_Dic_DuoBaoBtn_ShowType = new Dictionary<int, int>();
        }
        else 
        {
            m_Dic_DuoBaoBtn_ShowType.Clear();
        }

        if (nodesCrusade.Count > 0)
        {
            foreach (XmlNode node in nodesCrusade)
            {
                int _FaBaoId= int.Parse(node.Attributes["Id"].Value);
                int _Type   = int.Parse(node.Attributes["Type"].Value);
                // A treasure id repeated in one reply makes Dictionary.Add throw
                // ArgumentException.
                m_Dic_DuoBaoBtn_ShowType.Add(_FaBaoId, _Type);
            }

        }
        else
        {
            Debug.Log("夺宝回调接口：当前收到空数据包");
        }
    }
    public DuobaoScrollBtn.Pic_Show_Type F_getFaBaoTypeByFaBaoId(int _FaBaoId)
    {
        // Throws when no update reply has been parsed yet, because the map is still null, and
        // KeyNotFoundException when the id was not in the last reply. The int is cast to
        // Pic_Show_Type without a range check.
        return (DuobaoScrollBtn.Pic_Show_Type)m_Dic_DuoBaoBtn_ShowType[_FaBaoId];
    }
    //关卡界面选择七块大洋
    public void SendNet_ChuanGuanChoiceQKD(int nType)
    {
        string xml_sendData = string.Empty;
        // This uses the blocking F_SendGameRequest, and its returned text is parsed right away, so
        // cash and the QKD ids are already updated when this method returns.
        xml_sendData = m_NetMgr.F_SendGameRequest("GET_HURDLES_AWARD&nType=" + nType);
        RecvNet_ChuanGuanChoiceQKD(xml_sendData, nType);
    }

    //关卡界面选择七块大洋
    void RecvNet_ChuanGuanChoiceQKD(string xml, int nType)
    {
        XmlDocument tempXmlDoc = new XmlDocument();
        tempXmlDoc.XmlResolver = null;
        tempXmlDoc.LoadXml(xml);
        XmlNodeList nodesCrusade = null;
        nodesCrusade = tempXmlDoc.SelectNodes("Data/Card");
        int nCId = 0;
        long nBId = 0;
        if (nodesCrusade.Count > 0)
        {
            foreach (XmlNode node in nodesCrusade)
            {
                // When several Card nodes arrive, the last one's ids are kept.
                nCId = int.Parse(node.Attributes["cId"].Value);
                nBId = long.Parse(node.Attributes["bId"].Value);
            }

            // For type 2 the stored xianjia price is taken from the player's cash, for example
            // xianjia 80 becomes -80. This happens only when the reply has at least one Card.
            if (nType == 2)
            {
                m_DBMgr.m_PlayerDB.F_ChangePlayerCash(m_result.nXianjia_CheckPoint * -1);
            }

            m_result.nCId_QKD = nCId;
            m_result.nBId_QKD = nBId;
        }
        Debug.Log("xml = " + xml);
    }
    #endregion

    #region 数据访问器

    #region Player
    /// <summary>
    /// Player getters return the values last parsed or added. They throw before F_InitData, while
    /// m_player is still null.
    /// </summary>
    public int F_getPlayer_CardId()
    {
        return m_player.n_CardId;
    }
    public int F_getPlayer_Level()
    {
        return m_player.n_level;
    }
    public string F_getPlayer_NickName()
    {
        return m_player.str_nickName;
    }
    public int F_getPlayer_AtkMin()
    {
        return m_player.n_atkMin;
    }
    public int F_getPlayer_AtkMax()
    {
        return m_player.n_atkMax;
    }
    public int F_getPlayer_BattleGnlCount()
    {
        return m_player.n_battleGnlCount;
    }
    public int F_getPlayer_AllAtk()
    {
        return m_player.n_AllAtk;
    }
    public int F_getPlayer_BasicAtk()
    {
        return m_player.n_BasicAtk;
    }


    //上阵宠物图片
    public int F_getShangZhenGnl_PicId(OppType nOppType, int nUnderSign)
    {
        if (nOppType == OppType.Player)
        {
            // The player side reads the formation from the DBManager found by tag, not from the
            // current fight lists.
            DBManager tempDBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>(); 
            // nUnderSign is a 0-based index mapped to formation key nUnderSign + 1. With three
            // entries, index 3 fails the count check, while index 0 reads key 1.
            if (tempDBMgr.m_FormationDB.F_GetOnFormationCardDataDic().Count - 1 < nUnderSign)
            {
                return 60299;
            }

            if (tempDBMgr.m_FormationDB.F_GetOnFormationCardDataDic().ContainsKey(nUnderSign + 1))
            {
                return int.Parse(tempDBMgr.m_FormationDB.F_GetOnFormationCardDataDic()[nUnderSign + 1].n_CardID);
            }

            return 60299;
        }
        else if (nOppType == OppType.Opponent)
        {
            // Opponent cards come from arr_CardId. An index past the end gets the fallback id, but
            // a negative index throws ArgumentOutOfRangeException.
            if (  m_opponent.arr_CardId.Count - 1 < nUnderSign)
            {
                return 60299;
            }
            return int.Parse(m_opponent.arr_CardId[nUnderSign].ToString());
        }

        return 0;
    }

    //先行将数据放置容器中
    public void f_setShangZhenGnl_opponentId( int nUnderSign)
    {
        // Replaces the opponent card list with a single element, the value passed in.
        m_opponent.arr_CardId.Clear();

        m_opponent.arr_CardId.Add(nUnderSign);
    }

    //上阵宠物的数量
    public int F_getShangZhenGnl_Count(OppType nOppType)
    {
        if (nOppType == OppType.Player)
        {
            // The ToString and Parse round trip returns Count unchanged; unknown sides log error 0
            // and return 0.
            return int.Parse(m_player.arr_CardId.Count.ToString());
        }
        else if (nOppType == OppType.Opponent)
        {
            return int.Parse(m_opponent.arr_CardId.Count.ToString());
        }
        Debug.LogError(0);
        return 0;
    }

    //上阵宠物克制值
    public int F_getShangZhenGnl_Restraint(OppType nOppType, int nUnderSign)
    {
        if (nOppType == OppType.Player)
        {
            // These index getters do no bounds check, so an index outside the list throws
            // ArgumentOutOfRangeException. They assume the parallel lists hold the same number of
            // entries.
            return int.Parse(m_player.arr_Restraint[nUnderSign].ToString());
        }
        else if (nOppType == OppType.Opponent)
        {
            return int.Parse(m_opponent.arr_Restraint[nUnderSign].ToString());
        }
        Debug.LogError(0);
        return 0;
    }

    //上阵宠物被克制值
    public int F_getShangZhenGnl_BeRestraint(OppType nOppType, int nUnderSign)
    {
        if (nOppType == OppType.Player)
        {
            return int.Parse(m_player.arr_BeRestraint[nUnderSign].ToString());
        }
        else if (nOppType == OppType.Opponent)
        {
            return int.Parse(m_opponent.arr_BeRestraint[nUnderSign].ToString());
        }
        Debug.LogError(0);
        return 0;
    }

    //上阵宠物攻击力值与守护力值
    public int F_getShangZhenGnl_AttOrDef(OppType nOppType, int nUnderSign)
    {
        if (nOppType == OppType.Player)
        {
            // For the player this returns the card's atk, for the opponent the card's def, both at
            // the same index.
            return int.Parse(m_player.arr_Atk[nUnderSign].ToString());
        }
        else if (nOppType == OppType.Opponent)
        {
            return int.Parse(m_opponent.arr_Def[nUnderSign].ToString());
        }
        Debug.LogError(0);
        return 0;
    }

    #endregion

    #region Opponent
    public int F_getOpponent_CardId()
    {
        return m_opponent.n_CardId;
    }

    public void F_SetOpponent_CardId(int cardId)
    {
        m_opponent.n_CardId = cardId;
    }
    //获取对手编号
    public int F_getOpponent_AllCardId(int nIndex)
    {
        Debug.Log("nIndex = " + nIndex);
        Debug.Log("m_opponent.arr_CardId.Count = " + m_opponent.arr_CardId.Count);

        // Returns 0 when the list is empty and otherwise unboxes the entry, so an index past a
        // non-empty list throws.
        return m_opponent.arr_CardId.Count == 0 ? m_opponent.arr_CardId.Count : (int)m_opponent.arr_CardId[nIndex];
    }
    public int F_getOpponent_Level()
    {
        return m_opponent.n_level;
    }
    public string F_getOpponent_NickName()
    {
        return m_opponent.str_nickName;
    }
    public int F_getOpponent_DefMin()
    {
        return m_opponent.n_defMin;
    }
    public int F_getOpponent_DefMax()
    {
        return m_opponent.n_defMax;
    }
    public int F_getOpponent_BattleGnlCount()
    {
        return m_opponent.n_battleGnlCount;
    }
    public int F_getOpponent_DislogId()
    {
        return m_opponent.n_dislog;
    }
    public int F_getOpponent_AllDef()
    {
        return m_opponent.n_AllDef;
    }
    public int F_getOpponent_BasicDef()
    {
        return m_opponent.n_BasicDef;
    }
    #endregion

    #region  result
    //int score
    public int F_getResult_Score()
    {
        return m_result.score;
    }

    //bool Is_MoreThanNumAttacks
    public bool F_getIs_MoreThanNumAttacks()
    {
        return m_result.Is_MoreThanNumAttacks;
    }

    //int n_WinOrLose
    public int F_getResult_WinOrLose()
    {
        return m_result.n_WinOrLose;
    }
    public void F_setResult_WinOrLose(int value)
    {
        m_result.n_WinOrLose = value;
    }

    //int n_CNumber
    public int F_getResult_CNumber()
    {
        return m_result.n_CNumber;
    }

    //int n_getExp
    public int F_getResult_getExp()
    {
        return m_result.n_getExp;
    }

    //int n_getGold 
    public int F_getResult_getGold()
    {
        return m_result.n_getGold;
    }
    //int n_loseGold
    public int F_getResult_loseGold()
    {
        return m_result.n_loseGold;
    }

    //int nIsBoss_CheckPoint
    public int F_getResult_CheckPoint_IsBoss()
    {
        return m_result.nIsBoss_CheckPoint;
    }
    public void F_ReSetResult_CheckPoint_IsBoss()
    {
        // Sets the boss marker back to 0; the next RecvNet_ForResultInfo with a CheckPoint section
        // sets it again.
        m_result.nIsBoss_CheckPoint = 0;
    }

    //float fDiscount_CheckPoint
    public float F_getResult_CheckPoint_Discount()
    {
        return m_result.fDiscount_CheckPoint;
    }
    //int nYuanjia_CheckPoint
    public int F_getResult_CheckPoint_Yuanjia()
    {
        return m_result.nYuanjia_CheckPoint;
    }
    //int nXianjia_CheckPoint
    public int F_getResult_CheckPoint_Xianjia()
    {
        return m_result.nXianjia_CheckPoint;
    }

    //int nCId_QKD
    public int F_getResult_CheckPoint_CId_QKD()
    {
        return m_result.nCId_QKD;
    }

    //long nBId_QKD
    public long F_getResult_CheckPoint_BId_QKD()
    {
        return m_result.nBId_QKD;
    }
    #endregion

    #region crusade
    public crusade F_getCrusadeArr(int n)
    {
        // Returns null for any index outside the list. With 3 rows, n = 3 or n = -1 both give
        // null.
        if (0 <= n && n <= m_arrCrusade.Count -1)
        {
            return m_arrCrusade[n];
        }
        return null;
    }
    #endregion

    //设置对手ID
    public void F_setOpponentAccount(string strAccount)
    {
        str_nOpponentAccount = strAccount;
    }
    public string F_getOpponentAccount()
    {
        // Both branches return the field, so an unset account comes back empty.
        if (str_nOpponentAccount != String.Empty)
        {
            return str_nOpponentAccount;
        }
        return str_nOpponentAccount;
    }
    public void F_setResultScore(int score)
    {
        // Ignored when no result object exists yet, so a score set before F_InitData is lost.
        if (m_result != null)
        {
            m_result.score = score;
        }

    }
    public Em_LoginFightScenePath F_getloginfightScenePath()
    { 
        // Returns the stored path in every case; for DuoBaoGuide, Arena and Revenge it logs error
        // 0 first.
        if (m_loginfightScenePath == Em_LoginFightScenePath.TaoFa ||
            m_loginfightScenePath == Em_LoginFightScenePath.DuoBao ||
            m_loginfightScenePath == Em_LoginFightScenePath.ChuangGuan)
        {
            return m_loginfightScenePath;
        }
        else
        {
            Debug.LogError(0);
        }
        return m_loginfightScenePath;
    }
    public void F_setloginfightScenePath(Em_LoginFightScenePath m_Em_LoginFightScenePath)
    {
        m_loginfightScenePath = m_Em_LoginFightScenePath;
    }
    #region 夺宝
    //获取选中的碎片Id
    public int F_getSelect_ShatterId()
    {
        return nSelect_ShatterId;
    }
    //获得碎片Id对应数量
    public int F_GetShatterCountByShatterId(int nShatter)
    {
        // Holds both treasure counts and shard counts from the last treasure info reply; unknown
        // ids give 0.
        if (m_ShatterManage.ContainsKey(nShatter))
        {
            return m_ShatterManage[nShatter];
        }

        return 0;
    }

    //存储当宝物合成状态
    public int F_N_FaBaoHeCheng_Type()
    {
        return n_FaBaoHeCheng_Type;
    }
    //宝物ID
    public int F_getN_FaBao_Id()
    {
        return n_FaBao_Id;
    }
    //宝物合成倒计时时间
    public int F_getN_FaBao_HCCountDown_Time()
    {
        return n_FaBao_HCCountDown_Time;
    }
    //合成成功后宝物ID
    public long F_getN_HeChengSucess_FaBaoId()
    {
        return n_HeChengSucess_FaBaoId;
    }
    //播放当前宝物合成使用碎片
    public string F_GetPlayAnimNeedPar()
    {
        // Builds the treasure id followed by nCount consecutive shard ids. Treasure 7 with 3
        // shards starting at 100 gives "7,100,101,102", and a count of 0 gives just "7".
        string strResult = n_FaBao_Id.ToString();
        int nCount = m_DBMgr.m_ConfigDB.m_ShatterConfigDB.F_getFaBaoNeedShatterCount(n_FaBao_Id);
        int nStartId = m_DBMgr.m_ConfigDB.m_ShatterConfigDB.F_getShatterIdStart(n_FaBao_Id);
        for (int i = 0; i < nCount; i++)
        {
            strResult = strResult + "," + (nStartId +i ).ToString();
        }

        return strResult;
    }
    #endregion
    #endregion

    #region 整理重构
    /// <summary>
    /// Starts a hand-built power comparison. It empties all eight lists, zeroes opponent defence
    /// and seeds the player's total with the level-based attack limit from config. The adders below
    /// then append to these lists, so calling them without this reset leaves the old entries in
    /// place.
    /// </summary>
    public void F_ClearArr_PlayerAndOpp()
    {
        m_opponent.n_BasicDef   = 0;
        m_opponent.n_AllDef     = 0;

        m_player.arr_Atk.Clear();
        m_player.arr_BeRestraint.Clear();
        m_player.arr_CardId.Clear();
        m_player.arr_Restraint.Clear();

        m_opponent.arr_Def.Clear();
        m_opponent.arr_BeRestraint.Clear();
        m_opponent.arr_CardId.Clear();
        m_opponent.arr_Restraint.Clear();
        int nLv = m_DBMgr.m_PlayerDB.F_getPlayerLv();

        m_player.n_AllAtk = m_DBMgr.m_ConfigDB.m_GameConfig.F_getLimitAtk(nLv);
    }
    /// <summary>
    /// Sets the base and total defence to the same value. F_Opponent_Def does not add to n_AllDef
    /// afterwards, so the total stays at this value.
    /// </summary>
    public void F_SetOpponent_BasicDef(int _Def)
    {
        m_opponent.n_BasicDef   = _Def; 
        m_opponent.n_AllDef = _Def;
    }
    #region Player重载
    /// <summary>
    /// Adds to the total as well as the list. After F_ClearArr_PlayerAndOpp seeds a limit of 500,
    /// F_Player_Atk(94) leaves n_AllAtk at 594.
    /// </summary>
    public void F_Player_Atk(int _nAtk)
    {
        m_player.n_AllAtk = m_player.n_AllAtk +_nAtk;
        m_player.arr_Atk.Add(_nAtk);
    }
    public void F_Player_BeRestraint(int _BeRestraint)
    {
        m_player.arr_BeRestraint.Add(_BeRestraint);
    }
    /// <summary>
    /// Call each player adder once per card, in the same card order, so the lists stay parallel for
    /// the index getters.
    /// </summary>
    public void F_Player_CardId(int _CardId)
    {
        m_player.arr_CardId.Add(_CardId);
    }
    public void F_Player_Restraint(int _Restraint)
    {
        m_player.arr_Restraint.Add(_Restraint);
    }
    #endregion
    #region Opponent重载
    public void F_Opponent_Def(int _nDef)
    {
        m_opponent.arr_Def.Add(_nDef);
    }
    public void F_Opponent_BeRestraint(int _BeRestraint)
    {
        m_opponent.arr_BeRestraint.Add(_BeRestraint);
    }
    /// <summary>
    /// Opponent adders keep the same parallel layout; F_getShangZhenGnl_Count reads the card list
    /// length as the number of cards.
    /// </summary>
    public void F_Opponent_CardId(int _nCardId)
    {
        m_opponent.arr_CardId.Add(_nCardId);
    }
    public void F_Opponent_Restraint(int _Restraint)
    {
        m_opponent.arr_Restraint.Add(_Restraint);
    }
    #endregion
    #endregion
}
