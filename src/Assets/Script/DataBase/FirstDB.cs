/*
 * Sends a fight request against a fixed guide opponent and keeps the reward parsed from the reply.
 * F_SendNet_FIGHTING registers FIGHTING_Delegate as the reply handler. That handler parses the
 * reply into a fresh Crusade, then calls the caller's callback. V_IsRealData becomes true once a
 * reply containing Data/whetherVictory is parsed, and F_ReSetData clears that state again.
 */
using UnityEngine;
using System.Xml;

/// <summary>
/// 新手引导 第一次讨伐 (FirstCrusade): 向引导用的对手发 FIGHTING, 保存奖励
/// </summary>
public class FirstDB : DataBase
{
    /// <summary>
    /// 第一次讨伐的奖励
    /// </summary>
    public class Crusade
    {
        /// <summary>
        /// 获得经验
        /// </summary>
        public int GetRW_EXP = 0;
        /// <summary>
        /// 获得金钱
        /// </summary>
        public int GetRW_Gold = 0;
        /// <summary>
        /// 获得的碎片(卡牌)ID  0代表没有
        /// </summary>
        public int GetRW_cNumber = 0;
    }

    /// <summary>
    /// 引导用的讨伐对手账号 (服务器上的新手引导对手)
    /// </summary>
    private const string GUIDE_OPPONENT_ACCOUNT = "guide_crusade";

    /// <summary>
    /// Created on the first send and reused for every later request.
    /// </summary>
    private CustomDelegate.ReqAsyncDelegate n_FightingDelegate = null;

    private Crusade n_Crusade = new Crusade();

    private bool n_beCrusadeDataGet = false;

    //==========================================================================================
    //
    //  Constructure Function
    //
    //==========================================================================================
    public FirstDB() : base() {}

    //==========================================================================================
    //
    //  Public Function
    //
    //==========================================================================================
    public override void F_InitData()
    {
        n_Crusade = new Crusade();
    }

    public override void F_ReSetData()
    {
        V_IsRealData = false;
        n_beCrusadeDataGet = false;
        n_Crusade = new Crusade();
    }

    /// <summary>
    /// Only the crusade reply is needed for the data to count as real.
    /// </summary>
    protected override void CheckAllDataReal()
    {
        if (n_beCrusadeDataGet)
        {
            V_IsRealData = true;
        }
    }

    /// <summary>
    /// 讨伐引导对手 (与 FightingDB 讨伐相同: FIGHTING&opponentAccount=..&cnumber=0)
    /// </summary>
    public void F_SendNet_FIGHTING(CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (n_FightingDelegate == null)
        {
            n_FightingDelegate = new CustomDelegate.ReqAsyncDelegate(FIGHTING_Delegate);
        }
        // The request string is "FIGHTING&opponentAccount=guide_crusade&cnumber=0".
        m_NetMgr.F_SendGameRequestAsync("FIGHTING&opponentAccount=" + GUIDE_OPPONENT_ACCOUNT + "&cnumber=" + 0,
                                        n_FightingDelegate,
                                        nAppDelegate,
                                        false, 0, true);
    }

    public Crusade F_get_Crusade()
    {
        return n_Crusade;
    }

    //==========================================================================================
    //
    //  Private Function
    //
    //==========================================================================================
    void FIGHTING_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Parsing runs before the caller's callback, so the callback can already read the new
        // reward through F_get_Crusade.
        Recv_FIGHTING(xml);
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// 解析 Data/whetherVictory/result (与 FightingDB.RecvNet_ForResultInfo 相同)
    /// type 1 胜: cNumber getExp getGold;  type 2 败: 经验 1, 没有金钱
    /// </summary>
    void Recv_FIGHTING(string xml)
    {
        // Starts at all zeros. On an unreadable or error reply this empty reward replaces the
        // stored one, and the received flag is left as it was.
        Crusade tempCrusade = new Crusade();

        XmlDocument tempXmlDoc = new XmlDocument();
        // Stops the parser from resolving external references in the reply.
        tempXmlDoc.XmlResolver = null;
        try
        {
            tempXmlDoc.LoadXml(xml);
        }
        catch (XmlException e)
        {
            Debug.LogError("FirstDB: bad FIGHTING reply " + e.Message + " : " + xml);
            n_Crusade = tempCrusade;
            return;
        }

        if (tempXmlDoc.SelectNodes("Data/Error").Count > 0)
        {
            Debug.LogError("FirstDB: FIGHTING error " + xml);
            n_Crusade = tempCrusade;
            return;
        }

        if (tempXmlDoc.SelectNodes("Data/whetherVictory").Count > 0)
        {
            // Only the children of the first whetherVictory element are read.
            XmlNodeList opponentWin = tempXmlDoc.SelectNodes("Data/whetherVictory").Item(0).ChildNodes;

            int tempInt_type = 0;
            int tempInt_cNumber = 0;
            int tempInt_getExp = 0;
            int tempInt_getGold = 0;

            // Nodes without a type attribute are skipped. Values carry over between nodes, so each
            // field ends with the last value set. One node with type=1, cNumber=0, getExp=30 and
            // getGold=100 gives 30 experience, 100 gold and no card. A single type=2 node gives 1
            // experience and nothing else.
            foreach (XmlNode node in opponentWin)
            {
                if (node.Attributes == null || node.Attributes["type"] == null)
                {
                    continue;
                }
                tempInt_type = int.Parse(node.Attributes["type"].Value);

                if (tempInt_type == 1)
                {
                    // int.Parse throws if any of these attributes is missing or not a number, and
                    // nothing in this method catches it.
                    tempInt_cNumber = int.Parse(node.Attributes["cNumber"].Value);
                    tempInt_getExp = int.Parse(node.Attributes["getExp"].Value);
                    tempInt_getGold = int.Parse(node.Attributes["getGold"].Value);
                }
                else if (tempInt_type == 2)
                {
                    tempInt_getExp = 1;
                }
            }

            tempCrusade.GetRW_cNumber = tempInt_cNumber;
            tempCrusade.GetRW_EXP = tempInt_getExp;
            tempCrusade.GetRW_Gold = tempInt_getGold;

            // The received flag is set only when whetherVictory is present; an empty reply leaves
            // it unchanged.
            n_beCrusadeDataGet = true;
            CheckAllDataReal();
        }
        else
        {
            Debug.Log("FirstDB: FIGHTING 当前收到空数据包，可能是不能战斗或者网络有问题");
        }

        // A new Crusade object is stored on this path and both early-return paths, so references
        // taken earlier from F_get_Crusade keep their old values.
        n_Crusade = tempCrusade;
    }
}
