/*
 * Holds leaderboard rows and ranking reward tiers fetched from the server, plus the leaderboard
 * type the UI has selected. SendMsg_ForGetTop sends the numeric type, and its reply handler
 * rebuilds list_TopContent and then raises TopRefView so listeners can read the rows through the
 * getters. GetTopRewardDataFromServer fetches reward tiers into topReward and runs the caller's
 * delegate after parsing. F_InitData must run before a leaderboard reply arrives, because it
 * creates the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;


public class TopDB : DataBase
{



    /// <summary>
    /// Replaced by a new object whenever a reward reply has rows, so a reference kept from
    /// GetTopRewardData can go stale.
    /// </summary>
    private TopReward topReward = new TopReward();
    /// <summary>
    /// The numeric values are sent as the type parameter; e.g. typeLv sends
    /// PLAYER_RANKING&amp;type=2.
    /// </summary>
    public enum EM_TopType
    {
        none = -1,      // 没有选择排行榜
        typeScore = 0,
        typeFire = 1,
        typeLv = 2,     // 等级
        typeAtk = 3,
        typeDef = 4
    }

    List<TopContent> list_TopContent;             // 服务器返回的数据

    /// <summary>
    /// Only stored and returned here; SendMsg_ForGetTop takes its type as an argument and does not
    /// read this field.
    /// </summary>
    private EM_TopType m_EM_TopType = EM_TopType.typeFire;          // 默认先显示战力排行榜



    public TopDB()
        : base()
    {
       
    }


    public override void F_GetGameDataFromServer()
    {

    }

    public override void F_InitData()
    {
        if (list_TopContent == null)
        {
            list_TopContent = new List<TopContent>();
        }
    }

    public override void F_ReSetData()
    {

    }

  
    protected override void CheckAllDataReal()
    {
    }



    #region 排行榜数据从服务器获取

    // 协议号：PLAYER_RANKING
    public void SendMsg_ForGetTop(EM_TopType em_Type)
    {
        int nType = (int)em_Type;
        CustomDelegate.ReqAsyncDelegate getTopDelegate = new CustomDelegate.ReqAsyncDelegate(ForGetTop_Delegate);
        m_NetMgr.F_SendGameRequestAsync("PLAYER_RANKING&type=" + nType, getTopDelegate);

    }
    void ForGetTop_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        RecvMsg_ForGetTop(xml);
    }
    void RecvMsg_ForGetTop(string xml)
    {
        Debug.Log("____xml ::::::   " + xml);
        // Cleared first, so an empty reply leaves an empty list, and TopRefView still fires below.
        list_TopContent.Clear();

        XmlDocument xmlDoc = new XmlDocument();
        // A null resolver keeps LoadXml from fetching any external resource that the reply refers
        // to.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xml);

        XmlNodeList xmlList = xmlDoc.SelectNodes("Data/TopPLayer");

        if (xmlList.Count > 0)
        {
            foreach (XmlNode xn in xmlList)
            {
                TopContent nTopContent = new TopContent();

                // Only places and cardId are parsed to ints and the rest stay as strings; a
                // missing attribute throws, which stops the rebuild with the rows added so far and
                // skips the event.
                nTopContent.places = int.Parse(xn.Attributes["places"].Value);
                nTopContent.nickName = xn.Attributes["nickName"].Value;
                nTopContent.lv = xn.Attributes["lv"].Value;
                nTopContent.atk = xn.Attributes["atk"].Value;
                nTopContent.def = xn.Attributes["def"].Value;
                nTopContent.cardId = int.Parse(xn.Attributes["cardId"].Value);
                nTopContent.account = xn.Attributes["account"].Value;  // 帐号（关系前缀设置）
                nTopContent.score = xn.Attributes["score"].Value;
                nTopContent.sliver = xn.Attributes["sliver"].Value;

                list_TopContent.Add(nTopContent);
            }
        }
      


        m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.TopRefView);

    }

    public void GetTopRewardDataFromServer(int type, CustomDelegate.AppDelegate appDelegate)
    {
        CustomDelegate.ReqAsyncDelegate getTopDelegate = new CustomDelegate.ReqAsyncDelegate(ForGetTopReward_Delegate);
        // appDelegate is carried through to the reply handler and runs after parsing.
        m_NetMgr.F_SendGameRequestAsync("PLAYER_RANKING_REWARD&type=" + type, getTopDelegate, appDelegate);
    }
    void ForGetTopReward_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        RecvMsg_ForGetTopReward(xml);
        
        if (nAppDelegate!=null)
        {
            nAppDelegate();
        }
    }
    void RecvMsg_ForGetTopReward(string xml)
    {
        Debug.Log("____xml ::::::   " + xml);
        // Clears the current object's list before parsing; if rows follow, the object is then
        // replaced, otherwise the old object keeps an empty list and its old m_count.
        topReward.m_RewardDataList.Clear();

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xml);

        XmlNodeList xmlList = xmlDoc.SelectNodes("Data/TopReward");
        Debug.Log("1");
        if (xmlList.Count > 0)
        {

            topReward = new TopReward();
            topReward.m_count = xmlList.Count;
            foreach (XmlNode xn in xmlList)
            {
                RewardData rewardData = new RewardData();
                int index = int.Parse(xn.Attributes["topPlace"].Value);
                int lowIndex = int.Parse(xn.Attributes["lowPlace"].Value);
                // e.g. topPlace 1 and lowPlace 10 give "1-10".
                rewardData.m_TopIndex = index + "-" + lowIndex;
                rewardData.m_money = int.Parse(xn.Attributes["cash"].Value);
                // The sliver attribute feeds m_gold, while cash feeds m_money.
                rewardData.m_gold = int.Parse(xn.Attributes["sliver"].Value);
                rewardData.m_exp = int.Parse(xn.Attributes["exp"].Value);
                rewardData.m_goodsStr = xn.Attributes["card"].Value;
                topReward.m_RewardDataList.Add(rewardData);

            }
        }

    }

    #endregion




    public int F_getList_TopContent_Count()
    {
        return list_TopContent.Count;
    }

    public List<TopContent> F_getList_TopContent()
    {
        // Returns the live list, which the next leaderboard reply clears and refills.
        return list_TopContent;
    }

    // 获取 排行榜类型
    public EM_TopType F_get_m_EM_TopType()
    {
        return m_EM_TopType;
    }

    // 设置 排行榜类型
    public void F_set_m_EM_TopType(EM_TopType n_EM_TopType)
    {
        m_EM_TopType = n_EM_TopType;

    }
    /// <summary>
    /// 获取排行榜奖励数据
    /// </summary>
    /// <returns></returns>
    public TopReward GetTopRewardData()
    {
        return topReward;
    }



    /// <summary>
    /// 排行榜内容数据 - 直接反馈UI数据
    /// </summary>
    public class TopContent
    {
        public int places = 0;
        public string nickName = string.Empty;
        public string lv = string.Empty;               // 等级
        public string atk = string.Empty;              // 攻击
        public string def = string.Empty;              // 防御
        public int cardId = 0;
        public string account = string.Empty;                  // 系统分配账号
        public string score = string.Empty;            // 积分
        public string sliver = string.Empty;           // 银币

    }
    public class RewardData
    {
        public string m_TopIndex;
        public int m_gold;
        public int m_money;
        public int m_exp;
        public string m_goodsStr;
    }

    public class TopReward
    {
        /// <summary>
        /// m_id and m_type are not set by the reply parsing here, so they keep their default of 0.
        /// </summary>
        public int m_id;
        public int m_type;
        public int m_count;
        public List<RewardData> m_RewardDataList = new List<RewardData>();
    }

}
