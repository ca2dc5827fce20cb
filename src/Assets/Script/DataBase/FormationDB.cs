/*
 * Holds the player's formation: cards keyed by slot, four equipment pieces per slot, summary
 * counts with captain slots, and home-screen hints. F_SendRequestAsync sends one of six commands,
 * each with its own handler that is created once and reused. The three update commands append the
 * text set by F_SetPostValue and then clear it. Each handler parses the reply through F_LoadXML,
 * replaces the stored data and calls F_CheckFormationData to keep cards, equipment and captains
 * consistent. It always runs the caller's callback last, even when the reply failed to load.
 * V_IsRealData turns true once both the card and the equipment reply have arrived.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 阵容数据库: 阵容中的卡牌, 阵位上的装备, 更换卡牌/装备, 开启新位置抽卡, 主页提示
/// </summary>
public class FormationDB : DataBase
{
    /// <summary>
    /// Only CardUpdate, ItemUpdate and NewCard append the post value; the other three send the bare
    /// command name.
    /// </summary>
    public enum RequestType
    {
        Formation   = 0,    // 阵容卡牌         FORMATION_INFO
        Item        = 1,    // 阵位装备         FORMATION_ITEM_INFO
        CardUpdate  = 2,    // 更换阵容卡牌     UPDATE_FORMATION_CARD + &slot=..&id=..
        ItemUpdate  = 3,    // 更换阵位装备     UPDATE_FORMATION_ITEM + &slot=..&id=..&type=1..4
        NewCard     = 4,    // 开启新位置抽卡   NEW_CARD + &type=N
        NewWizard   = 5,    // 主页提示         NEW_WIZARD
    }

    //==========================================================================================
    //
    //  Delegate
    //
    //==========================================================================================
    private CustomDelegate.ReqAsyncDelegate     n_FormationDelegate     = null;
    /// <summary>
    /// Reply handlers for each command. F_SendRequestAsync creates each one on first use and reuses
    /// it afterwards.
    /// </summary>
    private CustomDelegate.ReqAsyncDelegate     n_ItemDelegate          = null;
    private CustomDelegate.ReqAsyncDelegate     n_CardUpdateDelegate    = null;
    private CustomDelegate.ReqAsyncDelegate     n_ItemUpdateDelegate    = null;
    private CustomDelegate.ReqAsyncDelegate     n_NewCardDelegate       = null;
    private CustomDelegate.ReqAsyncDelegate     n_NewWizardDelegate     = null;

    // F_GetFormationFromServer: 先取卡牌, 再取装备, 两个都到了才回调
    private CustomDelegate.AppDelegate          n_FormationFromServerCardDelegate   = null;
    /// <summary>
    /// Second link of the F_GetFormationFromServer chain; it runs after the equipment reply has
    /// been handled.
    /// </summary>
    private CustomDelegate.AppDelegate          n_FormationFromServerItemDelegate   = null;
    /// <summary>
    /// Callbacks from F_GetFormationFromServer, in call order. Each finished card-then-equipment
    /// round dequeues one, so overlapping calls are answered first in, first out. Null callbacks
    /// are queued too, so the count stays matched with the rounds.
    /// </summary>
    private Queue<CustomDelegate.AppDelegate>   n_FormationFromServerAppDelegateQueue = new Queue<CustomDelegate.AppDelegate>();

    // 附加在下一个带参数的命令 (CardUpdate, ItemUpdate, NewCard) 后面, 发送后清空
    private string                              n_PostValue = string.Empty;

    //==========================================================================================
    //
    //  Data
    //
    //==========================================================================================
    // 阵容卡牌  key: 阵位 (从1开始, 连续)
    private Dictionary<int, FormationNetDataType.FormationCardData>         n_OnFormationCardDataDic = new Dictionary<int, FormationNetDataType.FormationCardData>();
    // 阵位装备  key: 阵位 (与卡牌相同)
    private Dictionary<int, FormationNetDataType.FormationItemGroupData>    n_OnFormationItemDataDic = new Dictionary<int, FormationNetDataType.FormationItemGroupData>();
    // 阵容统计
    private FormationNetDataType.FormationDataCount                         n_OnFormationDataCount   = F_CreateEmptyDataCount();
    // 抽卡得到的新卡
    private FormationNetDataType.FormationCardData                          n_NewCardData            = F_CreateEmptyCardData("0");

    // 更换卡牌/装备的结果  "1" 成功
    private string  n_OnFormationUpdateResult   = "0";
    // 抽卡是否成功
    private bool    n_beNewCardResult           = false;
    // 主页提示: 冷却结束的关卡ID  -1 代表没有
    private int     n_PassLevelPointID          = -1;
    // 主页提示: 可以开启新位置
    private bool    n_beOpenSlotResult          = false;
    // 主页提示: 有新手任务完成
    private bool    n_beNewTaskResult           = false;

    // 界面用的标志 (界面自己设置, 在 Update 中查询)
    private bool    n_beFormationDataResult     = false;
    /// <summary>
    /// Like the flag before it, this changes only through its setter; no reply handler in this
    /// class sets it.
    /// </summary>
    private bool    n_beFormationItemDataResult = false;

    // ThreadSafeHandle 在主线程查询的标志
    private bool    n_beUpdateCardStatus        = false;
    /// <summary>
    /// Set together with n_beUpdateCardStatus when a NEW_CARD reply succeeds; it stays true until
    /// cleared through F_SetbeUpdatePlayerDataStatus or F_ReSetData.
    /// </summary>
    private bool    n_beUpdatePlayerDataStatus  = false;

    // 是否收到服务器数据
    private bool    n_beFormationDataGet        = false;
    /// <summary>
    /// CheckAllDataReal needs both this flag and the card flag.
    /// </summary>
    private bool    n_beFormationItemDataGet    = false;

    //==========================================================================================
    //
    //  Constructure Function
    //
    //==========================================================================================
    public FormationDB() : base() {}

    //==========================================================================================
    //
    //  Public Function
    //
    //==========================================================================================
    public override void F_InitData()
    {
        // Clears data and hint values but leaves the received flags, the callback queue and any
        // pending post value untouched.
        F_ClearFormationData();
    }

    public override void F_GetGameDataFromServer()
    {
        // The two requests are independent; whichever reply arrives second makes V_IsRealData
        // true.
        F_SendRequestAsync(RequestType.Formation);
        F_SendRequestAsync(RequestType.Item);
    }

    public override void F_ReSetData()
    {
        V_IsRealData                = false;
        n_beFormationDataGet        = false;
        n_beFormationItemDataGet    = false;
        n_beUpdateCardStatus        = false;
        n_beUpdatePlayerDataStatus  = false;
        n_PostValue                 = string.Empty;
        // Pending F_GetFormationFromServer callbacks are dropped. A reply still in flight then
        // finds the queue empty and calls nothing.
        n_FormationFromServerAppDelegateQueue.Clear();
        F_ClearFormationData();
    }

    protected override void CheckAllDataReal()
    {
        if (n_beFormationDataGet && n_beFormationItemDataGet)
        {
            V_IsRealData = true;
        }
    }

    public void F_SendRequestAsync(RequestType nRequestType, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        switch (nRequestType)
        {
        case RequestType.Formation:
            // Each handler delegate is built once here and reused for every later send of the same
            // command.
            if (n_FormationDelegate == null)
            {
                n_FormationDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFormationData);
            }
            m_NetMgr.F_SendGameRequestAsync("FORMATION_INFO", n_FormationDelegate, nAppDelegate, false, 0, true);
            break;
        case RequestType.Item:
            if (n_ItemDelegate == null)
            {
                n_ItemDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetFormationItemData);
            }
            m_NetMgr.F_SendGameRequestAsync("FORMATION_ITEM_INFO", n_ItemDelegate, nAppDelegate, false, 0, true);
            break;
        case RequestType.CardUpdate:
            if (n_CardUpdateDelegate == null)
            {
                n_CardUpdateDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetCardUpdateData);
            }
            // Reset before sending, so the result reads "0" before the reply arrives and after a
            // failed reply.
            n_OnFormationUpdateResult = "0";
            // After F_SetPostValue("&slot=2&id=1001"), this sends
            // "UPDATE_FORMATION_CARD&slot=2&id=1001". The value is cleared right after, so the
            // next command goes out without parameters unless a new one is set.
            m_NetMgr.F_SendGameRequestAsync("UPDATE_FORMATION_CARD" + n_PostValue, n_CardUpdateDelegate, nAppDelegate, false, 0, true);
            n_PostValue = string.Empty;
            break;
        case RequestType.ItemUpdate:
            if (n_ItemUpdateDelegate == null)
            {
                n_ItemUpdateDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetItemUpdateData);
            }
            n_OnFormationUpdateResult = "0";
            m_NetMgr.F_SendGameRequestAsync("UPDATE_FORMATION_ITEM" + n_PostValue, n_ItemUpdateDelegate, nAppDelegate, false, 0, true);
            n_PostValue = string.Empty;
            break;
        case RequestType.NewCard:
            if (n_NewCardDelegate == null)
            {
                n_NewCardDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetNewCardData);
            }
            // Cleared before sending, so the flag can only turn true from this request's reply.
            n_beNewCardResult = false;
            m_NetMgr.F_SendGameRequestAsync("NEW_CARD" + n_PostValue, n_NewCardDelegate, nAppDelegate, false, 0, true);
            n_PostValue = string.Empty;
            break;
        case RequestType.NewWizard:
            if (n_NewWizardDelegate == null)
            {
                n_NewWizardDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetNewWizardData);
            }
            // Formation, Item and NewWizard neither use nor clear n_PostValue, so a value set
            // before them waits for the next parameterised command.
            m_NetMgr.F_SendGameRequestAsync("NEW_WIZARD", n_NewWizardDelegate, nAppDelegate, false, 0, true);
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// 设置下一个命令的参数 如 "&slot=2&id=1001"
    /// </summary>
    public void F_SetPostValue(string nPostValue)
    {
        // Replaces any earlier value that has not been sent yet.
        n_PostValue = nPostValue;
    }

    /// <summary>
    /// 重新取阵容卡牌和装备, 两个都收到后调用 nAppDelegate
    /// </summary>
    public void F_GetFormationFromServer(CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // The chain works in four steps. This sends FORMATION_INFO with
        // F_GetFormationFromServerCardFinish as the callback. The card handler calls it, and it
        // sends FORMATION_ITEM_INFO with F_GetFormationFromServerItemFinish. The equipment handler
        // calls that, and it dequeues and runs the caller's callback. Both handlers call back even
        // on failed replies, so the chain completes either way.
        if (n_FormationFromServerCardDelegate == null)
        {
            n_FormationFromServerCardDelegate = new CustomDelegate.AppDelegate(F_GetFormationFromServerCardFinish);
        }
        // Queued before sending, so the callback is in place when the chain finishes.
        n_FormationFromServerAppDelegateQueue.Enqueue(nAppDelegate);
        F_SendRequestAsync(RequestType.Formation, n_FormationFromServerCardDelegate);
    }

    //------------------------------------------------------------------------------------------
    //  阵容数据
    //------------------------------------------------------------------------------------------
    public Dictionary<int, FormationNetDataType.FormationCardData> F_GetOnFormationCardDataDic()
    {
        // Returns the live dictionary. It is cleared and refilled on each card reply, and any
        // change a caller makes goes straight into the stored data.
        return n_OnFormationCardDataDic;
    }

    public Dictionary<int, FormationNetDataType.FormationItemGroupData> F_GetOnFormationItemDataDic()
    {
        return n_OnFormationItemDataDic;
    }

    public FormationNetDataType.FormationDataCount F_GetOnFormationDataCount()
    {
        // The count is a struct, so this returns a copy; its captain array is still the same array
        // object as the stored one.
        return n_OnFormationDataCount;
    }

    /// <summary>
    /// 队长所在阵位, 以逗号分隔 如 "1,6"
    /// </summary>
    public string F_GetOnFormationCaptainsString()
    {
        // Joins captain slots with commas: [1, 6] gives "1,6", and an empty array gives an empty
        // string.
        string tempCaptains = string.Empty;
        int[] tempCaptainArr = n_OnFormationDataCount.n_FormationCaptains;
        if (tempCaptainArr != null)
        {
            for (int i = 0; i < tempCaptainArr.Length; i++)
            {
                if (i > 0)
                {
                    tempCaptains = tempCaptains + ",";
                }
                tempCaptains = tempCaptains + tempCaptainArr[i].ToString();
            }
        }
        return tempCaptains;
    }

    /// <summary>
    /// 更换卡牌/装备的结果  "1" 成功
    /// </summary>
    public string F_GetOnFormationUpdateResult()
    {
        return n_OnFormationUpdateResult;
    }

    public bool F_GetbeNewCardResult()
    {
        return n_beNewCardResult;
    }

    public int F_GetPassLevelPointID()
    {
        return n_PassLevelPointID;
    }

    public bool F_GetBeOpenSlotResult()
    {
        return n_beOpenSlotResult;
    }

    public bool F_GetBeNewTaskResult()
    {
        return n_beNewTaskResult;
    }

    //------------------------------------------------------------------------------------------
    //  界面标志
    //------------------------------------------------------------------------------------------
    public bool F_GetFormationDataResult()
    {
        return n_beFormationDataResult;
    }

    public void F_SetFormationDataResult(bool nStatus)
    {
        n_beFormationDataResult = nStatus;
    }

    public bool F_GetFormationItemDataResult()
    {
        return n_beFormationItemDataResult;
    }

    public void F_SetFormationItemDataResult(bool nStatus)
    {
        n_beFormationItemDataResult = nStatus;
    }

    //------------------------------------------------------------------------------------------
    //  ThreadSafeHandle 在主线程处理
    //------------------------------------------------------------------------------------------
    public bool F_GetbeUpdateCardStatus()
    {
        return n_beUpdateCardStatus;
    }

    public void F_SetBeUpdateCardDataStatus()
    {
        // Always clears the flag; it takes no value.
        n_beUpdateCardStatus = false;
    }

    /// <summary>
    /// 把抽到的新卡加入玩家的卡牌 (已在阵容中)
    /// </summary>
    public void F_UpdateCardData()
    {
        // Both ids must parse to positive numbers. The empty default card (ids "0") or a
        // non-numeric id adds nothing. A missing level, experience or rebirth value falls back to
        // 1, 0 or -1.
        long tempGID = F_ParseLong(n_NewCardData.n_CardGID, 0);
        int tempCardID = F_ParseInt(n_NewCardData.n_CardID, 0);
        if (tempGID <= 0 || tempCardID <= 0)
        {
            return;
        }
        m_DBMgr.m_CardDB.F_AddCardInPlayer(tempGID,
                                           tempCardID,
                                           F_ParseInt(n_NewCardData.n_CardLevel, 1),
                                           F_ParseInt(n_NewCardData.n_CardExp, 0),
                                           0,
                                           F_ParseInt(n_NewCardData.n_CardRebirthSkillID, -1),
                                           true);
    }

    public bool F_GetUpdatePlayerDataStatus()
    {
        return n_beUpdatePlayerDataStatus;
    }

    public void F_SetbeUpdatePlayerDataStatus(bool nStatus = false)
    {
        // With no argument, the call clears the flag.
        n_beUpdatePlayerDataStatus = nStatus;
    }

    /// <summary>
    /// 抽卡花费了元宝, 重新取玩家信息
    /// </summary>
    public void F_UpdatePlayerData()
    {
        m_DBMgr.m_PlayerDB.F_SendPlayerInfoRequest();
    }

    //==========================================================================================
    //
    //  Private Function
    //
    //==========================================================================================
    private void F_GetFormationFromServerCardFinish()
    {
        // Runs once the card reply has been handled, then asks for the equipment.
        if (n_FormationFromServerItemDelegate == null)
        {
            n_FormationFromServerItemDelegate = new CustomDelegate.AppDelegate(F_GetFormationFromServerItemFinish);
        }
        F_SendRequestAsync(RequestType.Item, n_FormationFromServerItemDelegate);
    }

    private void F_GetFormationFromServerItemFinish()
    {
        // An empty queue, for example after F_ReSetData, leaves nothing to call.
        if (n_FormationFromServerAppDelegateQueue.Count > 0)
        {
            CustomDelegate.AppDelegate tempAppDelegate = n_FormationFromServerAppDelegateQueue.Dequeue();
            if (tempAppDelegate != null)
            {
                tempAppDelegate();
            }
        }
    }

    /// <summary>
    /// FORMATION_INFO: Data/Count + Data/Card
    /// </summary>
    private void F_GetFormationData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // A null document (empty, malformed or error reply) leaves all stored data and flags as
        // they were; only the callback still runs.
        XmlDocument xmlDoc = F_LoadXML(XML);
        if (xmlDoc != null)
        {
            // Cleared first, so the reply fully replaces the formation. Cards without a slot
            // attribute take the current count plus one, so three such cards fill slots 1, 2 and
            // 3. A card whose slot is already a key replaces the earlier entry.
            n_OnFormationCardDataDic.Clear();
            XmlNodeList nodeList = xmlDoc.SelectNodes("Data/Card");
            foreach (XmlNode node in nodeList)
            {
                F_AddCardData(F_ParserCardData(node, n_OnFormationCardDataDic.Count + 1));
            }

            // Without a Count element, only the on-formation count is refreshed, from the number
            // of cards; the other count fields and the captains keep their previous values.
            XmlNode countNode = xmlDoc.SelectSingleNode("Data/Count");
            if (countNode != null)
            {
                n_OnFormationDataCount = F_ParserDataCount(countNode);
            }
            else
            {
                n_OnFormationDataCount.n_FormationOnCount = n_OnFormationCardDataDic.Count.ToString();
            }
            // Runs after both the cards and the count are updated, since it pads the captain array
            // held in the count.
            F_CheckFormationData();

            n_beFormationDataGet = true;
            CheckAllDataReal();
        }

        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// FORMATION_ITEM_INFO: Data/Item
    /// </summary>
    private void F_GetFormationItemData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        XmlDocument xmlDoc = F_LoadXML(XML);
        if (xmlDoc != null)
        {
            n_OnFormationItemDataDic.Clear();
            XmlNodeList nodeList = xmlDoc.SelectNodes("Data/Item");
            foreach (XmlNode node in nodeList)
            {
                // Same slot rule as for cards: a missing or non-numeric slot falls back to the
                // current count plus one, and indexing overwrites a repeated slot.
                int tempSlot = F_ParseInt(F_GetNetData(node, "slot", string.Empty), n_OnFormationItemDataDic.Count + 1);
                n_OnFormationItemDataDic[tempSlot] = F_ParserItemGroupData(node);
            }
            // Re-adds empty equipment groups for card slots this reply did not list. The card
            // handler also adds such placeholders, and the Clear above removes them before
            // refilling.
            F_CheckFormationData();

            n_beFormationItemDataGet = true;
            CheckAllDataReal();
        }

        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// UPDATE_FORMATION_CARD: Data/Result@Result  卡牌数据由界面和之后的 FORMATION_INFO 更新
    /// </summary>
    private void F_GetCardUpdateData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Only the result string changes, and it is "0" for any failed or missing result. Stored
        // cards wait for a later FORMATION_INFO.
        n_OnFormationUpdateResult = F_GetResultData(F_LoadXML(XML));

        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// UPDATE_FORMATION_ITEM: Data/Result@Result  装备数据由界面更新 (界面先读旧的装备)
    /// </summary>
    private void F_GetItemUpdateData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Stored equipment is not changed here; only the result string is set.
        n_OnFormationUpdateResult = F_GetResultData(F_LoadXML(XML));

        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// NEW_CARD: Data/Result@Result + Data/Count + Data/Card (新卡, 在新开启的阵位上)
    /// </summary>
    private void F_GetNewCardData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Starts false, so every failure path below leaves it false.
        n_beNewCardResult = false;

        XmlDocument xmlDoc = F_LoadXML(XML);
        // F_GetResultData returns "0" for a null document, so xmlDoc is non-null inside this
        // branch. A result of "1" without a Card element still leaves all three flags false.
        if (F_GetResultData(xmlDoc).Equals("1"))
        {
            XmlNode cardNode = xmlDoc.SelectSingleNode("Data/Card");
            if (cardNode != null)
            {
                // Without a slot attribute, the new card takes the current card count plus one;
                // five cards on the formation give slot 6.
                n_NewCardData = F_ParserCardData(cardNode, n_OnFormationCardDataDic.Count + 1);
                F_AddCardData(n_NewCardData);

                XmlNode countNode = xmlDoc.SelectSingleNode("Data/Count");
                if (countNode != null)
                {
                    n_OnFormationDataCount = F_ParserDataCount(countNode);
                }
                else
                {
                    n_OnFormationDataCount.n_FormationOnCount = n_OnFormationCardDataDic.Count.ToString();
                }
                F_CheckFormationData();

                // Read through F_GetbeNewCardResult, F_GetbeUpdateCardStatus and
                // F_GetUpdatePlayerDataStatus. The last two stay true until cleared with their
                // setters.
                n_beNewCardResult           = true;
                n_beUpdateCardStatus        = true;
                n_beUpdatePlayerDataStatus  = true;
            }
        }

        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// NEW_WIZARD: Data/Wizard@OpenSlot@NewTask@PassLevelPointID
    /// </summary>
    private void F_GetNewWizardData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Reset first, so a failed or empty reply reports no hints.
        n_beOpenSlotResult  = false;
        n_beNewTaskResult   = false;
        n_PassLevelPointID  = -1;

        XmlDocument xmlDoc = F_LoadXML(XML);
        if (xmlDoc != null)
        {
            XmlNode node = xmlDoc.SelectSingleNode("Data/Wizard");
            if (node != null)
            {
                // OpenSlot and NewTask count as set only for "1" or "true". A missing or
                // non-numeric PassLevelPointID gives -1.
                n_beOpenSlotResult  = F_GetNetData(F_GetNetData(node, "OpenSlot", "0"));
                n_beNewTaskResult   = F_GetNetData(F_GetNetData(node, "NewTask", "0"));
                n_PassLevelPointID  = F_ParseInt(F_GetNetData(node, "PassLevelPointID", "-1"), -1);
            }
        }

        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    //======================================================
    //
    //  XML
    //
    //======================================================
    /// <summary>
    /// 读入返回的XML  空的, 不完整的或者有 Data/Error 的返回 null
    /// </summary>
    private XmlDocument F_LoadXML(string XML)
    {
        // Null or empty replies are rejected before any parsing.
        if (string.IsNullOrEmpty(XML))
        {
            Debug.LogError("FormationDB: empty reply");
            return null;
        }

        XmlDocument xmlDoc = new XmlDocument();
        // Keeps the parser from resolving external references in the reply.
        xmlDoc.XmlResolver = null;
        try
        {
            xmlDoc.LoadXml(XML);
        }
        catch (XmlException e)
        {
            Debug.LogError("FormationDB: bad reply " + e.Message + " : " + XML);
            return null;
        }

        // A reply with any Data/Error element is treated the same as an unreadable one.
        if (xmlDoc.SelectNodes("Data/Error").Count > 0)
        {
            Debug.LogError("FormationDB: error reply " + XML);
            return null;
        }
        return xmlDoc;
    }

    /// <summary>
    /// Data/Result@Result  没有则为 "0"
    /// </summary>
    private string F_GetResultData(XmlDocument nXmlDoc)
    {
        if (nXmlDoc == null)
        {
            return "0";
        }
        // A missing document, a missing Result element and an empty Result attribute all give "0".
        XmlNode node = nXmlDoc.SelectSingleNode("Data/Result");
        if (node == null)
        {
            return "0";
        }
        return F_GetNetData(node, "Result", "0");
    }

    private FormationNetDataType.FormationCardData F_ParserCardData(XmlNode node, int nDefaultSlot)
    {
        FormationNetDataType.FormationCardData tempCardData;
        // The slot is parsed and written back, so "02" becomes "2", and a missing or non-numeric
        // slot becomes nDefaultSlot. This keeps int.Parse in F_AddCardData from failing.
        tempCardData.n_CardSlot             = F_ParseInt(F_GetNetData(node, "slot", string.Empty), nDefaultSlot).ToString();
        tempCardData.n_CardID               = F_GetNetData(node, "cardId", "0");
        tempCardData.n_CardGID              = F_GetNetData(node, "gid", "0");
        tempCardData.n_CardLevel            = F_GetNetData(node, "level", "1");
        tempCardData.n_CardExp              = F_GetNetData(node, "exp", "0");
        tempCardData.n_CardATKMin           = F_GetNetData(node, "minAtk", "0");
        tempCardData.n_CardATKMax           = F_GetNetData(node, "maxAtk", "0");
        tempCardData.n_CardDEFMin           = F_GetNetData(node, "minDef", "0");
        tempCardData.n_CardDEFMax           = F_GetNetData(node, "maxDef", "0");
        tempCardData.n_CardRebirthSkillID   = F_GetNetData(node, "rebirthSkillId", "-1");
        return tempCardData;
    }

    private FormationNetDataType.FormationDataCount F_ParserDataCount(XmlNode node)
    {
        FormationNetDataType.FormationDataCount tempDataCount;
        tempDataCount.n_FormationATKCount   = F_GetNetData(node, "ATKCount", "0");
        tempDataCount.n_FormationDEFCount   = F_GetNetData(node, "DEFCount", "0");
        // The default is the current card count. In F_GetFormationData that count already includes
        // this reply's cards.
        tempDataCount.n_FormationOnCount    = F_GetNetData(node, "OnCount", n_OnFormationCardDataDic.Count.ToString());
        tempDataCount.n_FormationCount      = F_GetNetData(node, "Count", "0");

        List<int> tempCaptainList = new List<int>();
        // Captains come as a comma list. Blank entries are dropped and non-numeric ones become 0,
        // so "1, 6,,x" gives [1, 6, 0].
        string[] tempCaptainStr = F_GetNetData(node, "Captains", string.Empty).Split(',');
        for (int i = 0; i < tempCaptainStr.Length; i++)
        {
            if (tempCaptainStr[i].Trim().Length > 0)
            {
                tempCaptainList.Add(F_ParseInt(tempCaptainStr[i].Trim(), 0));
            }
        }
        tempDataCount.n_FormationCaptains   = tempCaptainList.ToArray();

        // Each of these is -1 when missing or non-numeric.
        tempDataCount.n_FormationOpenLevelDescription       = F_ParseInt(F_GetNetData(node, "OpenLevelDescription", "-1"), -1);
        tempDataCount.n_FormationOpenFriendDescription      = F_ParseInt(F_GetNetData(node, "OpenFriendDescription", "-1"), -1);
        tempDataCount.n_FormationOpenMicroBlogDescription   = F_ParseInt(F_GetNetData(node, "OpenMicroBlogDescription", "-1"), -1);
        return tempDataCount;
    }

    private FormationNetDataType.FormationItemGroupData F_ParserItemGroupData(XmlNode node)
    {
        FormationNetDataType.FormationItemGroupData tempItemGroup;
        // Attribute names are the prefix plus Id and Gid, such as weaponId and weaponGid.
        tempItemGroup.n_WeaponData      = F_ParserItemData(node, "weapon");
        tempItemGroup.n_WearingData     = F_ParserItemData(node, "wearing");
        tempItemGroup.n_MountData       = F_ParserItemData(node, "mount");
        tempItemGroup.n_TreasureData    = F_ParserItemData(node, "treasure");
        return tempItemGroup;
    }

    private FormationNetDataType.FormationItemData F_ParserItemData(XmlNode node, string nKey)
    {
        FormationNetDataType.FormationItemData tempItem;
        tempItem.n_ItemID   = F_GetNetData(node, nKey + "Id", "0");
        tempItem.n_ItemGID  = F_GetNetData(node, nKey + "Gid", "0");
        return tempItem;
    }

    private string F_GetNetData(XmlNode nXmlNode, string nKey, string nDefault)
    {
        string tempGetStr = nDefault;

        // An attribute with an empty value counts as missing and yields nDefault.
        if (nXmlNode.Attributes[nKey] != null && nXmlNode.Attributes[nKey].Value != null && nXmlNode.Attributes[nKey].Value.Length > 0)
        {
            tempGetStr = nXmlNode.Attributes[nKey].Value;
        }

        return tempGetStr;
    }

    /// <summary>
    /// Boolean overload of the same name: true only for "1" or "true", and the match is
    /// case-sensitive.
    /// </summary>
    private bool F_GetNetData(string nKey)
    {
        return nKey == "1" || nKey == "true";
    }

    private int F_ParseInt(string nStr, int nDefault)
    {
        int tempInt;
        // Non-numeric, empty or out-of-range text gives nDefault instead of throwing.
        if (int.TryParse(nStr, out tempInt))
        {
            return tempInt;
        }
        return nDefault;
    }

    private long F_ParseLong(string nStr, long nDefault)
    {
        long tempLong;
        if (long.TryParse(nStr, out tempLong))
        {
            return tempLong;
        }
        return nDefault;
    }

    //======================================================
    //
    //  Other
    //
    //======================================================
    private void F_AddCardData(FormationNetDataType.FormationCardData nCardData)
    {
        // Adding a card to an existing slot replaces the card there.
        n_OnFormationCardDataDic[int.Parse(nCardData.n_CardSlot)] = nCardData;
    }

    /// <summary>
    /// 每个有卡牌的阵位都要有装备数据 (没有装备为 "0"), 每组都要有队长的位置
    /// </summary>
    private void F_CheckFormationData()
    {
        // Every card slot gets an equipment group with zero ids if it has none, and the captain
        // array is padded so each slot group has an entry.
        int tempGroupCount = 0;
        foreach (int tempSlot in n_OnFormationCardDataDic.Keys)
        {
            if (!n_OnFormationItemDataDic.ContainsKey(tempSlot))
            {
                n_OnFormationItemDataDic.Add(tempSlot, F_CreateEmptyItemGroupData());
            }

            // 阵位所在的组 (与 CreateIconManager 相同): 1-5 第0组, 6-9 第1组, 10以后每5个一组
            int tempGroup = tempSlot >= 10 ? tempSlot / 5 : (tempSlot - 1) / 5;
            // With the formula above, slots 1-5 are group 0 and slots 6-9 are group 1 ((6-1)/5 =
            // 1, (9-1)/5 = 1). Slots 10-14 are group 2 and slots 15-19 are group 3. The group
            // count is the highest group plus one, so slots 1 to 7 need 2 captain entries.
            if (tempGroup + 1 > tempGroupCount)
            {
                tempGroupCount = tempGroup + 1;
            }
        }

        int[] tempCaptainArr = n_OnFormationDataCount.n_FormationCaptains;
        if (tempCaptainArr == null)
        {
            tempCaptainArr = new int[0];
        }
        // Missing entries are padded with 0 and existing ones are kept; a longer array is never
        // shortened.
        if (tempCaptainArr.Length < tempGroupCount)
        {
            int[] tempNewCaptainArr = new int[tempGroupCount];
            for (int i = 0; i < tempCaptainArr.Length; i++)
            {
                tempNewCaptainArr[i] = tempCaptainArr[i];
            }
            tempCaptainArr = tempNewCaptainArr;
        }
        n_OnFormationDataCount.n_FormationCaptains = tempCaptainArr;
    }

    private void F_ClearFormationData()
    {
        // Flags, the callback queue and the post value are not touched here.
        n_OnFormationCardDataDic.Clear();
        n_OnFormationItemDataDic.Clear();
        n_OnFormationDataCount      = F_CreateEmptyDataCount();
        n_NewCardData               = F_CreateEmptyCardData("0");
        n_OnFormationUpdateResult   = "0";
        n_beNewCardResult           = false;
        n_PassLevelPointID          = -1;
        n_beOpenSlotResult          = false;
        n_beNewTaskResult           = false;
    }

    /// <summary>
    /// Static because it also initialises instance fields at their declaration, where instance
    /// methods cannot be called.
    /// </summary>
    private static FormationNetDataType.FormationDataCount F_CreateEmptyDataCount()
    {
        FormationNetDataType.FormationDataCount tempDataCount;
        tempDataCount.n_FormationATKCount                   = "0";
        tempDataCount.n_FormationDEFCount                   = "0";
        tempDataCount.n_FormationOnCount                    = "0";
        tempDataCount.n_FormationCount                      = "0";
        tempDataCount.n_FormationCaptains                   = new int[0];
        tempDataCount.n_FormationOpenLevelDescription       = -1;
        tempDataCount.n_FormationOpenFriendDescription      = -1;
        tempDataCount.n_FormationOpenMicroBlogDescription   = -1;
        return tempDataCount;
    }

    private static FormationNetDataType.FormationCardData F_CreateEmptyCardData(string nSlot)
    {
        FormationNetDataType.FormationCardData tempCardData;
        tempCardData.n_CardSlot             = nSlot;
        tempCardData.n_CardID               = "0";
        tempCardData.n_CardGID              = "0";
        tempCardData.n_CardLevel            = "1";
        tempCardData.n_CardExp              = "0";
        tempCardData.n_CardATKMin           = "0";
        tempCardData.n_CardATKMax           = "0";
        tempCardData.n_CardDEFMin           = "0";
        tempCardData.n_CardDEFMax           = "0";
        tempCardData.n_CardRebirthSkillID   = "-1";
        return tempCardData;
    }

    private static FormationNetDataType.FormationItemGroupData F_CreateEmptyItemGroupData()
    {
        // These are structs, since their fields are assigned without new, so each of the four
        // slots below gets its own copy of tempItem.
        FormationNetDataType.FormationItemData tempItem;
        tempItem.n_ItemID   = "0";
        tempItem.n_ItemGID  = "0";

        FormationNetDataType.FormationItemGroupData tempItemGroup;
        tempItemGroup.n_WeaponData      = tempItem;
        tempItemGroup.n_WearingData     = tempItem;
        tempItemGroup.n_MountData       = tempItem;
        tempItemGroup.n_TreasureData    = tempItem;
        return tempItemGroup;
    }
}
