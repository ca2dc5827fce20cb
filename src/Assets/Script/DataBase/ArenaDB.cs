/*
 * Fetches arena data from the game server and keeps the parsed results as state that other code
 * reads. SendRequestAsync turns a view type into a command string, adds the caller's suffix and
 * sends it through m_NetMgr with one of this class's response handlers. Each handler parses the
 * returned XML into properties, then runs the optional app callback, so that callback always sees
 * the updated values. Rank and opponent requests share battlerRank and playerBattler. The
 * challenge, regain, cost, check and reward requests each fill their own scalar properties.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class ArenaDB : DataBase
{
    #region define
    /// <summary>
    /// One arena entry built from an info node of a rank or opponent response. For playerBattler,
    /// the challenge and regain parsers also write challengeCount and regainTime. The string fields
    /// hold text ready to display, not numbers.
    /// </summary>
    public class ArenaBattler
    {
        /// <summary>
        /// One-based position in the order of the response, kept apart from ranking, which the
        /// server supplies.
        /// </summary>
        public int index;
        public int ranking;
        public string nickName = string.Empty;
        public int lv = 1;
        public int winCount;
        /// <summary>
        /// Text of the form "current/max", for example "3/5". It is written only on playerBattler.
        /// </summary>
        public string challengeCount = string.Empty;
        public string regainTime = string.Empty;
        public string cardIdGroup = string.Empty;
        public string account = string.Empty;
        public string score = string.Empty;
        public string getScore = string.Empty;
        public bool isPlayer = false;
        /// <summary>
        /// Holds "min-max" text, such as "120-150" built from minAttack 120 and maxAttack 150.
        /// defense is built the same way.
        /// </summary>
        public string attack = string.Empty;
        public string defense = string.Empty;
    }
    #endregion

    #region value
    #region resultSlots
    /// <summary>
    /// Starts with three zeros, from the constructor or from F_InitData when the list is null, so
    /// indices 0 to 2 can be read at once.
    /// </summary>
    public List<int> resultSlots = new List<int>();
    /// <summary>
    /// rankDelegate is created anew on every rank or opponent request and is cleared in
    /// OnRankResponse. The other five delegates are created on first use and then reused.
    /// </summary>
    private CustomDelegate.ReqAsyncDelegate rankDelegate = null;
    private CustomDelegate.ReqAsyncDelegate costDelegate = null;
    private CustomDelegate.ReqAsyncDelegate challengeDelegate = null;
    private CustomDelegate.ReqAsyncDelegate rewardDelegate = null;
    private CustomDelegate.ReqAsyncDelegate regainTimeDelegate = null;
    private CustomDelegate.ReqAsyncDelegate checkDelegate = null;
    /// <summary>
    /// Set from postValue on every SendRequestAsync call, including the empty default, so a suffix
    /// from an earlier call never carries over. It is joined to the command name with no separator.
    /// </summary>
    private string n_PostValue = string.Empty;
    #endregion
    #endregion

    #region function
    #region Constructor
    /// <summary>
    /// Fills three zero slots so that resultSlots has a fixed size of three from the start.
    /// </summary>
    public ArenaDB()
    {
        resultSlots.Add(0);
        resultSlots.Add(0);
        resultSlots.Add(0);
    }
    
    public List<ArenaBattler> battlerRank
    {
        set;
        get;
    }

    public ArenaBattler playerBattler
    {
        set;
        get;
    }
	
	public int playerWinCount
	{
		set;
		get;
	}

    /// <summary>
    /// Stays 1 until a challenge-count or regain response replaces it with ChallengeCount.
    /// </summary>
    private int surplus = 1;
    public int surplusCount
    {
        set
        {
            surplus = value;
        }
        get
        {
            return surplus;
        }
    }

    public int maxCount
    {
        set;
        get;
    }

    /// <summary>
    /// -1 means the prize IDs are not loaded yet. SendRequestAsync sends ARENA_PRIZE_GROUP_ID only
    /// while the value is -1, so after one successful parse, later reward requests return false and
    /// send nothing.
    /// </summary>
    private int rewardGroupID = -1;
    public int rewardGroup
    {
        set
        {
            rewardGroupID = value;
        }
        get
        {
            return rewardGroupID;
        }
    }

    /// <summary>
    /// Stays -1 until the same reward response supplies everyDayPrizeId.
    /// </summary>
    private int dallyGroupID = -1;
    public int dallyGroup
    {
        set
        {
            dallyGroupID = value;
        }
        get
        {
            return dallyGroupID;
        }
    }

    /// <summary>
    /// Holds the first five characters of Season_time. dallyTime is cut the same way from
    /// Daily_time.
    /// </summary>
    public string rewardTime
    {
        set;
        get;
    }

    public int rewardDate
    {
        set;
        get;
    }

    public string dallyTime
    {
        set;
        get;
    }

    /// <summary>
    /// Result of the CHECK_ARENA_CHALLENGE response. If several info nodes come back, the last one
    /// wins.
    /// </summary>
    public int challengeCheck
    {
        set;
        get;
    }

    /// <summary>
    /// Result of the ARENA_RECOVE_CHALLENGE response. If several info nodes come back, the last one
    /// wins.
    /// </summary>
    public int payToChallenge
    {
        set;
        get;
    }

    public bool showWinningStreak
    {
        set;
        get;
    }
    #endregion
    #region override
    public override void F_GetGameDataFromServer()
    {
    }

    /// <summary>
    /// Replaces only null members, so calling it again keeps a loaded rank list and player.
    /// </summary>
    public override void F_InitData()
    {
        if (battlerRank == null)
        {
            battlerRank = new List<ArenaBattler>();
        }
        if (resultSlots == null)
        {
            resultSlots = new List<int>
            {
                0,
                0,
                0
            };
        }
        if (playerBattler == null)
        {
            playerBattler = new ArenaBattler();
        }
    }

    public override void F_ReSetData()
    {
    }

    protected override void CheckAllDataReal()
    {
    }
    #endregion

    #region custom function
    /// <summary>
    /// Picks the command and the response handler for requestType, sends them with the optional app
    /// callback, and returns true when a request went out. It returns false and sends nothing for
    /// view types not listed here, and for ArenaReward once rewardGroup is no longer -1.
    /// </summary>
    public bool SendRequestAsync(ArenaViewHandle.ViewType requestType = ArenaViewHandle.ViewType.ArenaBattler, CustomDelegate.AppDelegate nAppDelegate = null, string postValue = "")
    {
        bool result = false;
        n_PostValue = postValue;
        switch (requestType)
        {
            // The list is emptied before sending, so code that reads battlerRank while the request
            // is pending sees no entries rather than those of an earlier request.
            case ArenaViewHandle.ViewType.ArenaBattler:
                if (battlerRank == null)
                {
                    battlerRank = new List<ArenaBattler>();
                }
                else
                {
                    battlerRank.Clear();
                }
                result = true;
                rankDelegate = new CustomDelegate.ReqAsyncDelegate(OnRankResponse);
                if (nAppDelegate != null)
                {
                    m_NetMgr.F_SendGameRequestAsync("ARENA_OPPONENT_LIST" + n_PostValue, rankDelegate, nAppDelegate, false, 0, true);
                }
                else
                {
                    m_NetMgr.F_SendGameRequestAsync("ARENA_OPPONENT_LIST" + n_PostValue, rankDelegate, null, false, 0, true);
                }
                break;
            case ArenaViewHandle.ViewType.ArenaRank:
                if (battlerRank == null)
                {
                    battlerRank = new List<ArenaBattler>();
                }
                else
                {
                    battlerRank.Clear();
                }
                result = true;
                rankDelegate = new CustomDelegate.ReqAsyncDelegate(OnRankResponse);
                if (nAppDelegate != null)
                {
                    m_NetMgr.F_SendGameRequestAsync("ARENA_RANKING" + n_PostValue, rankDelegate, nAppDelegate, false, 0, true);
                }
                else
                {
                    m_NetMgr.F_SendGameRequestAsync("ARENA_RANKING" + n_PostValue, rankDelegate, null, false, 0, true);
                }
                break;
            case ArenaViewHandle.ViewType.ArenaReward:
                // A reward request is sent only while the prize IDs are unloaded. Otherwise result
                // stays false.
                if (rewardGroup == -1)
                {
                    result = true;
                    if (rewardDelegate == null)
                    {
                        rewardDelegate = new CustomDelegate.ReqAsyncDelegate(OnRewardGroupIDResponse);
                    }
                    if (nAppDelegate != null)
                    {
                        m_NetMgr.F_SendGameRequestAsync("ARENA_PRIZE_GROUP_ID" + n_PostValue, rewardDelegate, nAppDelegate, false, 0, true);
                    }
                    else
                    {
                        m_NetMgr.F_SendGameRequestAsync("ARENA_PRIZE_GROUP_ID" + n_PostValue, rewardDelegate, null, false, 0, true);
                    }
                }
                break;
            case ArenaViewHandle.ViewType.ArenaCost:
                result = true;
                if (costDelegate == null)
                {
                    costDelegate = new CustomDelegate.ReqAsyncDelegate(OnCostResponse);
                }
                if (nAppDelegate != null)
                {
                    m_NetMgr.F_SendGameRequestAsync("ARENA_RECOVE_CHALLENGE" + n_PostValue, costDelegate, nAppDelegate, false, 0, true);
                }
                else
                {
                    m_NetMgr.F_SendGameRequestAsync("ARENA_RECOVE_CHALLENGE" + n_PostValue, costDelegate, null, false, 0, true);
                }
                break;
            case ArenaViewHandle.ViewType.ArenaChallengeCheck:
                result = true;
                if (checkDelegate == null)
                {
                    checkDelegate = new CustomDelegate.ReqAsyncDelegate(OnCheckResponse);
                }
                if (nAppDelegate != null)
                {
                    m_NetMgr.F_SendGameRequestAsync("CHECK_ARENA_CHALLENGE" + n_PostValue, checkDelegate, nAppDelegate, false, 0, true);
                }
                else
                {
                    m_NetMgr.F_SendGameRequestAsync("CHECK_ARENA_CHALLENGE" + n_PostValue, checkDelegate, null, false, 0, true);
                }
                break;
            // ArenaChallengeCount and ArenaRegainTime send the same ARENA_INFO command but go to
            // different parsers. The regain parser also reads needTime and ContinuousWinCount.
            case ArenaViewHandle.ViewType.ArenaChallengeCount:
                result = true;
                if (challengeDelegate == null)
                {
                    challengeDelegate = new CustomDelegate.ReqAsyncDelegate(OnUpdateChallengeResponse);
                }
                if (nAppDelegate != null)
                {
                    m_NetMgr.F_SendGameRequestAsync("ARENA_INFO" + n_PostValue, challengeDelegate, nAppDelegate, false, 0, true);
                }
                else
                {
                    m_NetMgr.F_SendGameRequestAsync("ARENA_INFO" + n_PostValue, challengeDelegate, null, false, 0, true);
                }
                break;
            case ArenaViewHandle.ViewType.ArenaRegainTime:
                result = true;
                if (regainTimeDelegate == null)
                {
                    regainTimeDelegate = new CustomDelegate.ReqAsyncDelegate(OnRegainTimeResponse);
                }
                if (nAppDelegate != null)
                {
                    m_NetMgr.F_SendGameRequestAsync("ARENA_INFO" + n_PostValue, regainTimeDelegate, nAppDelegate, false, 0, true);
                }
                else
                {
                    m_NetMgr.F_SendGameRequestAsync("ARENA_INFO" + n_PostValue, regainTimeDelegate, null, false, 0, true);
                }
                break;
        }
        return result;
    }

    /// <summary>
    /// Empties the list again right before parsing, so a response adds only its own nodes. It drops
    /// rankDelegate, and it calls the app callback last, once battlerRank and playerBattler are
    /// filled.
    /// </summary>
    private void OnRankResponse(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        InitRank();
        ParserRankXML(XML);
        rankDelegate = null;
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// Turns each Data/info node into a battler and appends it in document order. A missing
    /// attribute makes the indexer return null, so reading .Value throws. A non-numeric ranking, lv
    /// or winCount makes int.Parse throw. In either case, the battlers added before the failing
    /// node stay in the list.
    /// </summary>
    private void ParserRankXML(string XML)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, LoadXml does not fetch external DTDs or entities that the response
        // text refers to.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(XML);
        XmlNodeList listNodes = xmlDoc.SelectNodes("Data/info");
        // Three info nodes get index 1, 2 and 3, whatever their ranking attributes say.
        int count = 1;
        Debug.Log("********ParserRankXML**********");
        if (listNodes.Count > 0)
        {
            //parser battler infomations
            foreach (XmlNode node in listNodes)
            {
                ArenaBattler battler = new ArenaBattler();
                battler.index = count;
                battler.ranking = int.Parse(node.Attributes["ranking"].Value);
                battler.nickName = node.Attributes["nickName"].Value;
                battler.lv = int.Parse(node.Attributes["lv"].Value);
                battler.winCount = int.Parse(node.Attributes["winCount"].Value);
                battler.cardIdGroup = node.Attributes["cardIdGroup"].Value;
                battler.account = node.Attributes["account"].Value;
                battler.score = node.Attributes["score"].Value;
                battler.getScore = node.Attributes["getScore"].Value;
                battler.attack = node.Attributes["minAttack"].Value + "-" + node.Attributes["maxAttack"].Value;
                battler.defense = node.Attributes["minDefense"].Value + "-" + node.Attributes["maxDefense"].Value;
                count++;
                battlerRank.Add(battler);
                // When the account matches the string in m_LoginDB's login info, playerBattler
                // becomes that same list object, so later writes through playerBattler also show
                // in battlerRank. If no node matches, playerBattler keeps its earlier value.
                if (battler.account == m_DBMgr.m_LoginDB.n_LoginInfo.m_strAccount)
                {
                    battler.isPlayer = true;
                    playerBattler = battler;
                }
            }
        }
    }

    /// <summary>
    /// Keeps the existing list instance and empties it. A new list is created only when none
    /// exists.
    /// </summary>
    public void InitRank()
    {
        if (battlerRank == null)
        {
            battlerRank = new List<ArenaBattler>();
        }
        else
        {
            battlerRank.Clear();
        }
    }

    private void OnCostResponse(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        ParserCostXML(XML);
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// Each info node overwrites payToChallenge. If there are no nodes, the earlier value stays and
    /// is logged as it is.
    /// </summary>
    private void ParserCostXML(string XML)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(XML);
        XmlNodeList listNodes = xmlDoc.SelectNodes("Data/info");
        if (listNodes.Count > 0)
        {
            foreach (XmlNode node in listNodes)
            {
                payToChallenge = int.Parse(node.Attributes["result"].Value);
            }
        }
        Debug.Log("pay to play result = " + payToChallenge);
    }

    private void OnUpdateChallengeResponse(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        ParserChallengeXML(XML);
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// Creates playerBattler first so the loop can write to it before any rank response has
    /// arrived. ChallengeCount="3" and MaxChallengeCount="5" give challengeCount "3/5",
    /// surplusCount 3 and maxCount 5.
    /// </summary>
    private void ParserChallengeXML(string XML)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        if (playerBattler == null)
        {
            playerBattler = new ArenaBattler();
        }
        xmlDoc.LoadXml(XML);
        XmlNodeList listNodes = xmlDoc.SelectNodes("Data/info");
        if (listNodes.Count > 0)
        {
            foreach (XmlNode node in listNodes)
            {
                playerBattler.challengeCount = node.Attributes["ChallengeCount"].Value + "/" + node.Attributes["MaxChallengeCount"].Value;
                surplusCount = int.Parse(node.Attributes["ChallengeCount"].Value);
                maxCount = int.Parse(node.Attributes["MaxChallengeCount"].Value);
            }
        }
        Debug.Log("current player surplusCount = " + surplusCount);
    }

    private void OnRegainTimeResponse(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        ParserRegainXML(XML);
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// Does the same work as the challenge parser, and also stores needTime as raw text in
    /// regainTime. It is the only place that sets playerWinCount, from ContinuousWinCount.
    /// </summary>
    private void ParserRegainXML(string XML)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        if (playerBattler == null)
        {
            playerBattler = new ArenaBattler();
        }
        xmlDoc.LoadXml(XML);
        XmlNodeList listNodes = xmlDoc.SelectNodes("Data/info");
        if (listNodes.Count > 0)
        {
            foreach (XmlNode node in listNodes)
            {
                playerBattler.regainTime = node.Attributes["needTime"].Value;
                playerBattler.challengeCount = node.Attributes["ChallengeCount"].Value + "/" + node.Attributes["MaxChallengeCount"].Value;
                surplusCount = int.Parse(node.Attributes["ChallengeCount"].Value);
                maxCount = int.Parse(node.Attributes["MaxChallengeCount"].Value);
				playerWinCount = int.Parse(node.Attributes["ContinuousWinCount"].Value);
            }
        }
        Debug.Log("current player regainTime = " + playerBattler.regainTime);
    }

    private void OnRewardGroupIDResponse(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        ParserRewardXML(XML);
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// Reads two independent node sets. If PrizeGroupId is missing, rewardGroup stays -1 and the
    /// next reward request is sent again. If ArenaOtherConfig is missing, the time and date
    /// properties keep their earlier values.
    /// </summary>
    private void ParserRewardXML(string XML)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(XML);

        XmlNodeList listNodes = xmlDoc.SelectNodes("Data/PrizeGroupId");
        if (listNodes.Count > 0)
        {
            foreach (XmlNode node in listNodes)
            {
                rewardGroup = int.Parse(node.Attributes["seasonPrizeId"].Value);
                dallyGroup = int.Parse(node.Attributes["everyDayPrizeId"].Value);
            }
        }
        listNodes = xmlDoc.SelectNodes("Data/ArenaOtherConfig");
        if (listNodes.Count > 0)
        {
            foreach (XmlNode node in listNodes)
            {
                // A value such as "21:00:00" becomes "21:00". A value shorter than five characters
                // makes Substring throw ArgumentOutOfRangeException.
                rewardTime = node.Attributes["Season_time"].Value.Substring(0, 5);
                rewardDate = int.Parse(node.Attributes["Season_date"].Value);
                dallyTime = node.Attributes["Daily_time"].Value.Substring(0, 5);
            }
        }
        Debug.Log("current player rewardGroup = " + rewardGroup);
    }

    private void OnCheckResponse(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        ParserCheckXML(XML);
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// Reads the result attribute of each Data/info node into challengeCheck. When there are no
    /// nodes, the earlier value stays.
    /// </summary>
    private void ParserCheckXML(string XML)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(XML);

        XmlNodeList listNodes = xmlDoc.SelectNodes("Data/info");
        if (listNodes.Count > 0)
        {
            foreach (XmlNode node in listNodes)
            {
                challengeCheck = int.Parse(node.Attributes["result"].Value);
            }
        }
        Debug.Log("challenge check result = " + challengeCheck);
    }
    #endregion
    #endregion
}
