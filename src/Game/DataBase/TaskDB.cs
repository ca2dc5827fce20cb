/*
 * Keeps the client's copy of task state and of the item counts that tasks track. It sends the task
 * list, reward, completion, item-count and activation requests that fill this state. Each request
 * goes through m_NetMgr with a private reply handler that parses the returned XML into the
 * dictionaries or into player, prop and card data, and may then run a caller's delegate.
 * Completing a task re-requests the task list with the type of the last list request. Claiming a
 * reward raises the AsyncWait_Task event once its reply has been applied. F_InitData must run
 * before any reply arrives or any lookup is made, because it creates both dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;




// 任务数据库
public class TaskDB : DataBase
{
    /// <summary>
    /// Task id mapped to its last known status; filled from task list replies and also edited
    /// locally when a reward or completion request is sent.
    /// </summary>
    public Dictionary<int, TaskStatus> m_Dic_Task;  // 是否完成任务


    /// <summary>
    /// Item id mapped to the count from the latest item-count reply; ids left out of a later reply
    /// keep their old count.
    /// </summary>
    public Dictionary<int, int> m_Dic_CollectCount;  // 获得任务道具的数量


    //是否收到获取服务端发送卡牌静态数据接口
    private bool n_beGetCardData = false;

    //是否收到 允许循环处理 任务数据的协议  [鉴权消息] 的协议
    private bool n_beCanHandleMessageStatus = false;

    /// <summary>
    /// Type of the most recent task list request, reused to refresh the list after a task
    /// completion reply.
    /// </summary>
    private int LoginTask_Type;




    /// <summary>
    /// Card id and card instance id from the last card node of a reward reply; these start values
    /// are returned until such a reply arrives.
    /// </summary>
    private int n_CardID = 60001;
    private long n_CardGID = 1;

    private string Collect_Str = string.Empty;
    public TaskDB()
        : base()
    {

    }

    #region 任务反馈卡牌数据处理

    public void F_SetCardDataStatus(bool nStatus = false)
    {
        // Calling with no argument clears the flag once the card set by a reward reply has been
        // consumed.
        n_beGetCardData = nStatus;
    }
    public bool F_GetCardDataStatus()
    {
        return n_beGetCardData;
    }
    public int F_GetCardID()
    {
        return n_CardID;
    }
    public long F_GetCardGID()
    {
        return n_CardGID;
    }

    #endregion


    #region 是否允许循环处理数据

    public void F_SetCanHandleMessageStatus(bool nStatus = false)
    {
        n_beCanHandleMessageStatus = nStatus;
    }
    public bool F_GetCanHandleMessageStatus()
    {
        return n_beCanHandleMessageStatus;
    }

    #endregion


    #region 初始化/重置/申请数据

    // 初始化数据
    public override void F_InitData()
    {

        if (m_Dic_Task == null)
        {
            m_Dic_Task = new Dictionary<int, TaskStatus>();
        }

        if (m_Dic_CollectCount == null)
        {
            m_Dic_CollectCount = new Dictionary<int, int>();
        }
    }

    // 重置数据
    public override void F_ReSetData()
    {

    }

    /// <summary>
    /// Requests the task list with type 2, so LoginTask_Type stays 2 until another list request is
    /// made.
    /// </summary>
    public override void F_GetGameDataFromServer()
    {
        F_SendMsg_ForGetTaskStatus(2);
    }
    #endregion
    // 校验所有数据
    protected override void CheckAllDataReal()
    {
    }
    /// <summary>
    /// 发送激活码
    /// </summary>
    /// <param name="_ActiveNumber"></param>
    /// <param name="nAsyncDelegate"></param>
    public void F_SendActivation_ForServer(string _ActiveNumber,CustomDelegate.ReqAsyncDelegate nAsyncDelegate = null)
    {
        Debug.Log("USE_ACTIVATIONCODE__________1");
        // The caller's delegate is passed straight through as the reply handler, so nothing from
        // the activation reply is parsed into this class.
        m_NetMgr.F_SendGameRequestAsync("USE_ACTIVATIONCODE&ActivationCode=" + _ActiveNumber, nAsyncDelegate);
    }



    #region  ForGetTaskStatus

    /*
     * 获取任务状态
     * type:
     * 	空 当前所有的任务
     *	1 新手任务
     *	2 每日任务
     */
    public void F_SendMsg_ForGetTaskStatus(int nType, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Recorded so that ForComTaskById_Delegate can reload the same kind of list after a
        // completion.
        LoginTask_Type = nType;
        if (m_Dic_Task != null)
        {
            // Cleared before sending, so lookups find no tasks between the request and its reply;
            // if the reply has no Task nodes the dictionary stays empty.
            m_Dic_Task.Clear();
        }

        CustomDelegate.ReqAsyncDelegate getdelegate = new CustomDelegate.ReqAsyncDelegate(ForGetTaskStatus_Delegate);
        m_NetMgr.F_SendGameRequestAsync("TASK_LIST&type=" + nType, getdelegate, nAppDelegate);
    }
    void ForGetTaskStatus_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Parsing runs before the app delegate, so the delegate sees the rebuilt dictionary.
        Recv_SendMsg_ForGetTaskStatus(xml);
        if (nAppDelegate != null)
            nAppDelegate();
    }

    void Recv_SendMsg_ForGetTaskStatus(string str_xml)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // A null resolver keeps LoadXml from fetching any external resource that the reply refers
        // to.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(str_xml);

        XmlNodeList xmlList = xmlDoc.SelectNodes("Data/Task");
        if (xmlList.Count > 0)
        {
            m_Dic_Task.Clear();
            foreach (XmlNode xn in xmlList)
            {
                int taskID = 0;
                TaskStatus nTaskStatus = new TaskStatus();

                // Id and Status must be present and numeric, or int.Parse throws; the remaining
                // nodes are then skipped and the tasks already added stay.
                taskID = int.Parse(xn.Attributes["Id"].Value);
                nTaskStatus.Status = int.Parse(xn.Attributes["Status"].Value);

                // For duplicate ids the first node wins and later ones are ignored.
                if (!m_Dic_Task.ContainsKey(taskID))
                {
                    m_Dic_Task.Add(taskID, nTaskStatus);
                }
                else
                {
                }
            }
        }
        else
        {
        }
    }

    #endregion


    #region ForGetTheRwById


    /*
     * 获取任务奖励
     */
    public void F_SendMsg_ForGetTheRwById(int nTaskId)
    {
        // Unknown ids send nothing; for known ids the status changes locally at once, before any
        // server reply.
        if (m_Dic_Task.ContainsKey(nTaskId))
        {
            m_Dic_Task[nTaskId].Status = 4; //临时解决方案
            CustomDelegate.ReqAsyncDelegate getdelegate = new CustomDelegate.ReqAsyncDelegate(ForGetTheRwById_Delegate);
            m_NetMgr.F_SendGameRequestAsync("TASK_GET_AWARDS&CompleteId=" + nTaskId, getdelegate);
        }

    }

    void ForGetTheRwById_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        F_Rec_ForGetTheRwById(xml);
    }
    //获取角色任务奖励后的来自服务端的返回数据
    void F_Rec_ForGetTheRwById(string Xml)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(Xml);

        int nInt = 0;
        long nLong = 0;

        // Despite their names, isExp is set when the reply has no info node and isCard when it has
        // no card node, so the log below fires only when both are absent.
        bool isExp = false;
        bool isCard = false;

        Debug.Log("获取任务奖励回调：" + Xml);

        XmlNodeList xmlList = xmlDoc.SelectNodes("Data/info");
        if (xmlList.Count > 0)
        {
            // The task counter drops once per reply that has any info node, not once per node.
            if (taskAndAct_BtnMgr.getInstance() != null) //活动中心领奖时任务面板可能还没打开过
            {
                taskAndAct_BtnMgr.getInstance().taskCount--;
                taskAndAct_BtnMgr.getInstance().SetTaskCount(true);
            }
            // Each info node adds its gold, cash and exp to the player; e.g. two nodes with gold
            // 100 and 50 add 150 gold in total.
            foreach (XmlNode xn in xmlList)
            {
                nInt = int.Parse(xn.Attributes["gold"].Value);
                m_DBMgr.m_PlayerDB.F_ChangePlayerGold(nInt);
                nInt = int.Parse(xn.Attributes["cash"].Value);
                m_DBMgr.m_PlayerDB.F_ChangePlayerCash(nInt);
                nInt = int.Parse(xn.Attributes["exp"].Value);
                Debug.Log("____" + nInt);

                m_DBMgr.m_PlayerDB.F_ChangePlayerExp(nInt);
            }
        }
        else
        {
            isExp = true;
        }



        XmlNodeList xmlList2 = xmlDoc.SelectNodes("Data/card");
        if (xmlList2.Count > 0)
        {
            foreach (XmlNode xn in xmlList2)
            {
               
                nLong = long.Parse(xn.Attributes["bid"].Value);
                nInt = int.Parse(xn.Attributes["cid"].Value);
                // Only ids that the props config recognises are added to the player's props, one
                // each.
                if (m_DBMgr.m_ConfigDB.m_PropsConfig.F_IsPropsId(nInt))
                {
                    m_DBMgr.m_PropsDB.F_AddPropInPlayer(nInt, 1);
                    Debug.Log("_____Daoju");
                }
               
                // These lines run for every card node, props included, so after the loop the flag
                // is set and the id pair holds the last node's values.
                n_beGetCardData = true;
                n_CardGID = long.Parse(xn.Attributes["bid"].Value);
                n_CardID = int.Parse(xn.Attributes["cid"].Value);
            }
        }
        else
        {
            isCard = true;
        }

        if (isCard && isExp)
        {
            Debug.Log("获取玩家任务奖励接口：当前收到空数据包，可能是没有任务完成或者网络有问题");
        }

        // Raised for every reply, with or without rewards.
        m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.AsyncWait_Task);

    }
    #endregion
    #region ForComTaskById


    /*
     * 完成新手任务
     */


    public void F_SendMsg_ForComTaskById(int nTaskId)
    {
        if (m_Dic_Task.ContainsKey(nTaskId))
        {

            // The status changes locally before sending; the reply handler then reloads the whole
            // list, which replaces this value with the server's.
            m_Dic_Task[nTaskId].Status = 1; //玩家要在这里隐藏任务界面
            CustomDelegate.ReqAsyncDelegate getdelegate = new CustomDelegate.ReqAsyncDelegate(ForComTaskById_Delegate);
            m_NetMgr.F_SendGameRequestAsync("TASK_FINISHED&CompleteId=" + nTaskId, getdelegate);
        }
    }

    void ForComTaskById_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {

        // The reply body is ignored; the list is fetched again with the last recorded type, which
        // leaves m_Dic_Task empty until that reply arrives.
        F_SendMsg_ForGetTaskStatus(LoginTask_Type);
    }
    #endregion
    #region GETITEMNUM
    /*
     * 获取获取指定物品的数量
     * 格式 strCardID=Id,Id,Id
     */
    public void F_SendMsg_GETITEMNUM(string strCardID, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        CustomDelegate.ReqAsyncDelegate getdelegate = new CustomDelegate.ReqAsyncDelegate(GETITEMNUM_Delegate);
        // strCardID goes into the request unchanged; e.g. "1,2,3" becomes typeIds=1,2,3.
        m_NetMgr.F_SendGameRequestAsync("GETITEMNUM&typeIds=" + strCardID, getdelegate, nAppDelegate);
    }

    void GETITEMNUM_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        Recv_SendMsg_GETITEMNUM(xml);
        if (nAppDelegate != null)
            nAppDelegate();
    }

    void Recv_SendMsg_GETITEMNUM(string str_xml)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(str_xml);

        XmlNodeList xmlList = xmlDoc.SelectNodes("Data/Row");
        if (xmlList.Count > 0)
        {

            foreach (XmlNode xn in xmlList)
            {
                int cardId = int.Parse(xn.Attributes["cardId"].Value);
                int count = int.Parse(xn.Attributes["count"].Value);
                if (m_Dic_CollectCount.ContainsKey(cardId))
                {
                    m_Dic_CollectCount[cardId] = count;

                }
                else
                {
                    m_Dic_CollectCount.Add(cardId, count);
                }

            }
        }
    }
    /// <summary>
    /// 通过卡牌id获取卡牌数量
    /// </summary>
    /// <param name="nCardId"></param>
    /// <returns></returns>
    public int F_getCountByCardID(int nCardId)
    {
        // Returns 0 and logs an error when no reply so far has held a count for this id, e.g.
        // before any item-count request.
        if(m_Dic_CollectCount.ContainsKey(nCardId))
        {
            return m_Dic_CollectCount[nCardId];
        }
        else
        {
            Debug.LogError("F_getCountByCardID_____");
            return 0;   //服务端没有返回数据 则返回0 


        }
    }
    #endregion

    /// <summary>
    /// A reference type, so the local status edits change the object stored in m_Dic_Task directly.
    /// </summary>
    public class TaskStatus
    {
        public int Status;
    }

}
