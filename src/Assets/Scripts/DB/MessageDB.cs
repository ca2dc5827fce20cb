/*
 * Keeps three kinds of message state for the UI: broadcast system notices, a rotating list of news
 * lines, and which new-player prompt to show. F_InitData must run before F_GetGameDataFromServer,
 * because it creates the timer that the fetch then enables. Data counts as ready (V_IsRealData)
 * only after both the broadcast response and the latest-message response have been parsed. After
 * that, the timer repeats only the latest-message request every five minutes. Wizard prompt flags
 * are filled separately from FormationDB results.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Timers;

public class MessageDB : DataBase
{
    #region 消息条类型

    private enum EM_MsgStyle   /// 三类消息；1 提示 2 新闻 3 聊天
    { 
        system = 0,
        news,
        chat
    }

    private enum EM_NewStyle /// 新闻消息分类；
    {
        sysNew = 1,     //系统公告类型
        upLv = 5,       //玩家升级
        reLife = 6,     //玩家转生
        killBoss = 7,   //玩家击杀节点boss
        openBag = 8,    //开启格子 仙趣名 玩家 成功打开了
        missOk = 9      //成功完成一个任务
    }

    public enum EM_SysMsgStyle  /// 系统公告类型
    { 
        onlyText    = 1,        //仅提示内容
        hasBtnToWeb = 2,        //带链接按钮提示
        hasBtnToScence = 3,     //带游戏内链接提示
    }
    #endregion
    #region 提示界面新手引导按钮类型
    public enum EM_WizardPrompts
    {
        openNewCell = 0,    //开启新位置 有绿色+
        completeTask,       //引导新手任务 变绿
        pointCoolDown,      //引导冷却点 变绿
        NoneWizard  //啥活动也没有
    }
    #endregion
    #region 好友消息列表

    private enum EM_friendMsgStyle
    {
        addFrd = 1, //有玩家添加我为好友
        msg,        //给你发来一个字符
        atkMsg,     //来挑战你啦
    }

    #endregion

    private System.Timers.Timer sys_time;

    /// <summary>
    /// Set when a notice with an order not seen before is stored, and cleared once
    /// F_ShowSysNewMsgAlert has shown the alert.
    /// </summary>
    private bool m_isNewSysMsg = false;
    /// <summary>
    /// Keyed by the notice's order number, so a notice received again is ignored and does not raise
    /// the new-notice flag.
    /// </summary>
    private Dictionary<int, SysMsg> m_SysMsg = new Dictionary<int, SysMsg>();
    private List<SysNew> m_sysNew = new List<SysNew>();
    /// <summary>
    /// 5 * 60 * 1000 = 300000 ms, the timer interval.
    /// </summary>
    private int reGetNewTime = 5 * 60 * 1000;    //5分钟重新获取消息
    /// <summary>
    /// Index in m_sysNew of the news line last returned by F_GetNews; -1 means none has been shown
    /// yet.
    /// </summary>
    private int m_LastIndex = -1;
    public class SysMsg    ///接收到的一条消息
    {
        public int order;   //系统通知顺序编号
        public EM_SysMsgStyle type; //类型；决定style弹框
        public string title;    //主题
        public string txt;  //文本内容
        public string goTo; //跳转链接
    }

    class SysNew    ///最新一条页面滚动新闻简述 实时信息
    {
        public EM_NewStyle type;    //新闻分类
        public string text;         //新闻文本
    }

    private CustomDelegate.ReqAsyncDelegate n_BroadCastReqDelegate = null;

    private bool n_beGetBroadCastDataStatus = false;
    private bool n_beGetNetMessageDataStatus = false;
    public MessageDB()
    {
    }

    /// <summary>
    /// The callback delegate is created on the first call and reused after that.
    /// </summary>
    public void F_SendBroadCastRequest()
    {
        if (n_BroadCastReqDelegate == null)
        {
            n_BroadCastReqDelegate = F_GetBroadCastRequestData;
        }
        m_NetMgr.F_SendBaseRequestAsync(m_NetMgr.F_GetBroadCastURL(), n_BroadCastReqDelegate);
    }

    /// <summary>
    /// Every data/sys node must carry the ord, type, txt, title and to attributes, since each one
    /// is read without a check.
    /// </summary>
    private void F_GetBroadCastRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        XmlDocument nDocument = new XmlDocument();
        nDocument.XmlResolver = null;
        nDocument.LoadXml(XML);
        var nodes = nDocument.SelectNodes("data/sys");
        if (nodes.Count > 0)
        {
            foreach (XmlNode node in nodes)
            {
                SysMsg nData = new SysMsg();
                nData.order = int.Parse(node.Attributes["ord"].Value);
                nData.type = (EM_SysMsgStyle)(int.Parse(node.Attributes["type"].Value));
                nData.txt = node.Attributes["txt"].Value;
                nData.title = node.Attributes["title"].Value;
                nData.goTo = node.Attributes["to"].Value;
                if (!m_SysMsg.ContainsKey(nData.order))
                {
                    m_SysMsg.Add(nData.order, nData);
                    m_isNewSysMsg = true;
                }
            }
        }
        else
        {
            Debug.Log("广播消息接口：当前收到空数据包，可能是没有广播消息或者网络有问题");
        }
        // Set even when no nodes came back, so an empty broadcast still lets the data become
        // ready.
        n_beGetBroadCastDataStatus = true;
        CheckAllDataReal();
    }

    public override void F_InitData()
    {
        initTime();
    }

    public override void F_GetGameDataFromServer()
    {
        SendNeedNewMsg();
        sys_time.Enabled = true;
    }

    /// <summary>
    /// Stops the timer and clears both readiness flags, so the next fetch has to complete both
    /// responses again.
    /// </summary>
    public override void F_ReSetData()
    {
        n_beGetBroadCastDataStatus = false;
        n_beGetNetMessageDataStatus = false;
        V_IsRealData = false;
        sys_time.Enabled = false;
        m_SysMsg.Clear();
        m_sysNew.Clear();
    }

    protected override void CheckAllDataReal()
    {
        if(n_beGetBroadCastDataStatus && n_beGetNetMessageDataStatus)
        {
            V_IsRealData = true;
        }
    }
    private void initTime()
    {
        sys_time = new System.Timers.Timer(reGetNewTime);
        sys_time.Elapsed += new ElapsedEventHandler(theout);
        // AutoReset makes Elapsed fire every interval until Enabled is set false again.
        sys_time.AutoReset = true;
        sys_time.Enabled = false;
    }

    /// <summary>
    /// Refreshes only the latest-message list; broadcast notices are fetched just once per
    /// F_GetGameDataFromServer.
    /// </summary>
    public void theout(object source, ElapsedEventArgs e)
    {
        SendGetNewMsg();  
    }

    private void SendNeedNewMsg()
    {
        F_SendBroadCastRequest();
        SendGetNewMsg();
    }

    //    获取最新新闻和私聊信息
    private void SendGetNewMsg()
    {
        CustomDelegate.ReqAsyncDelegate re = Recv_NewMsg;
        m_NetMgr.F_SendGameRequestAsync("LAST_MESSAGE", re);
    }

    //  收到最新通知信息 写入新闻列表
    private void Recv_NewMsg(string xml,CustomDelegate.AppDelegate m = null)
    {
        XmlDocument len = new XmlDocument();
        len.XmlResolver = null;
        len.LoadXml(xml);
        // The root here is "Data", while the broadcast parser uses "data"; XPath matching is
        // case-sensitive.
        var nodes = len.SelectNodes("Data/new");
        if (nodes.Count > 0)
        {
            // The old list is replaced only when the response has at least one node, so an empty
            // response keeps the previous news.
            m_sysNew.Clear();
            foreach (XmlNode node in nodes)
            {
                SysNew orderSys = new SysNew();
                orderSys.type = (EM_NewStyle)(int.Parse(node.Attributes["type"].Value));
                orderSys.text = node.Attributes["txt"].Value;
                SetNewText(orderSys);
                m_sysNew.Add(orderSys);
            }
        }
        else
        {
        }
        n_beGetNetMessageDataStatus = true;
        CheckAllDataReal();
    }

    // 广播消息 系统公告
    private void Recv_BroadcastMsg(string xml)
    {
        XmlDocument loxml = new XmlDocument();
        loxml.XmlResolver = null;
        loxml.LoadXml(xml);
        var nodes = loxml.SelectNodes("data/sys");
        if (nodes.Count > 0)
        {
            foreach (XmlNode node in nodes)
            {
                SysMsg nData =  new SysMsg();
                nData.order = int.Parse(node.Attributes["ord"].Value);
                nData.type = (EM_SysMsgStyle)(int.Parse(node.Attributes["type"].Value));
                nData.txt = node.Attributes["txt"].Value;
                nData.title = node.Attributes["title"].Value;
                nData.goTo = node.Attributes["to"].Value;
                if (!m_SysMsg.ContainsKey(nData.order))
                {
                    m_SysMsg.Add(nData.order, nData);
                    m_isNewSysMsg = true;
                    
                }
            }        
        }
        else
        {
            Debug.Log("广播消息接口：当前收到空数据包，可能是没有广播消息或者网络有问题");
        }
    }

    /// <summary>
    /// Walks the dictionary in its enumeration order and counts up to index; an index outside
    /// 0..Count-1 returns null.
    /// </summary>
    public SysMsg F_GetSysMsgByIndex(int index)
    {
        if (index < m_SysMsg.Count && index >= 0)
        {
            int tmpNum = 0;
            foreach (KeyValuePair<int, SysMsg> pair in m_SysMsg)
            {
                if (tmpNum == index)
                {
                    return pair.Value;
                }
                tmpNum++;
            }
        }
        return null;
    }

    public int F_GetSysMsgCount()
    {
        return m_SysMsg.Count;
    }

    public void F_ShowSysNewMsgAlert()
    {
        if (m_isNewSysMsg)
        {
            m_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.SysMsg,string.Empty);
            m_isNewSysMsg = false;
        }
    }

    public string F_GetNews()
    {
        int index = getNewIndexToShow();
        if (index > -1)
        {
            return m_sysNew[index].text;
        }
        // String id 1 from the string table is the fallback when there is no news.
        return m_DBMgr.F_GetStrById(1);
    }

    /// <summary>
    /// System notices rotate forever, and player news is shown once and then dropped. Example: list
    /// [sysA, upLvB, sysC] with m_LastIndex -1 returns 0 (A). The next call advances past sysA to 1
    /// (B). The next removes B, leaving [A, C], and still returns index 1 (C). The next moves to 2,
    /// which is out of range, so it wraps to 0 (A).
    /// </summary>
    private int getNewIndexToShow()
    {
        int newNum = m_sysNew.Count;
        if (m_LastIndex > -1 && m_LastIndex < newNum)
        {
            if (m_sysNew[m_LastIndex].type != EM_NewStyle.sysNew)
            {
                // After the removal, m_LastIndex already points at the item that followed, so it
                // is not incremented.
                m_sysNew.RemoveAt(m_LastIndex);
            }
            else
            {
                m_LastIndex++;
            }
            
        }
        newNum = m_sysNew.Count;
        if (newNum > 0)
        {
            if (m_LastIndex >= 0 && m_LastIndex < newNum)
            {
                return m_LastIndex;
            }
            else
            {
                m_LastIndex = 0;
                return m_LastIndex;
            }
        }
        return -1;
    }

    /// <summary>
    /// Player news arrives as comma-separated fields that fill the numbered placeholders of a
    /// string-table template chosen by type. For example, "name,30" becomes {0}=name and {1}=30. A
    /// type without a case leaves the template empty, so the text becomes empty.
    /// </summary>
    private void SetNewText(SysNew countNew)
    {
        if (countNew.type == EM_NewStyle.sysNew)
        {
            // System announcements keep their text as received.
            return;
        }
        string outPut = string.Empty;
        string[] list = countNew.text.Split(new char[] { ',' });
        switch (countNew.type)
        {
            case EM_NewStyle.killBoss:
                outPut = m_DBMgr.F_GetStrById(803);
                break;
            case EM_NewStyle.missOk:
                outPut = m_DBMgr.F_GetStrById(805);
                break;
            case EM_NewStyle.openBag:
                outPut = m_DBMgr.F_GetStrById(804);
                break;
            case EM_NewStyle.reLife:
                outPut = m_DBMgr.F_GetStrById(802);
                break;
            case EM_NewStyle.upLv:
                outPut = m_DBMgr.F_GetStrById(801);
                break;
            default:
                break;
        }
        countNew.text = string.Format(outPut, list);
    }


    /// <summary>
    /// Slots 0 to 2 correspond to openNewCell, completeTask and pointCoolDown.
    /// </summary>
    private bool[] m_CanShowWizard = new bool[3];
    private EM_WizardPrompts m_LastWizardStyle;
    private int m_PointCoolDownId = -1;
    /// <summary>
    /// Searches round-robin, starting at the style after m_LastWizardStyle. Example: with the
    /// default openNewCell (0) and flags [true, false, false], tmp tries 1, then 2, then 0, and
    /// returns openNewCell. Returns NoneWizard when no flag is set.
    /// </summary>
    public EM_WizardPrompts F_GetNewWizardStyle()
    {
        if (m_CanShowWizard[0] || m_CanShowWizard[1] || m_CanShowWizard[2])
        {
            int tmp = (int)m_LastWizardStyle;
            for (int i = 0; i < 3; i++)
            {
                tmp = tmp + 1;
                tmp = tmp % 3;
                if (m_CanShowWizard[tmp])
                {
                    return (EM_WizardPrompts)tmp;
                }
            }
        }
        return EM_WizardPrompts.NoneWizard;
    }

    /// <summary>
    /// Flags are cleared first, so no prompt is offered until Recv_UpdateWizard has filled them
    /// from the new response.
    /// </summary>
    public void F_UpdateNewWizard()
    {
        m_CanShowWizard[0] = false;
        m_CanShowWizard[1] = false;
        m_CanShowWizard[2] = false;
        CustomDelegate.AppDelegate del = Recv_UpdateWizard;
        m_DBMgr.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.NewWizard, del);
    }

    public int F_GetCoolDownPointId()
    {
        return m_PointCoolDownId;
    }
    /// <summary>
    /// A pass-level point id of -1 means no cooldown point, and slot 2 then stays false from the
    /// earlier reset. The Task_StateInfo event is raised only after all three flags are updated.
    /// </summary>
    private void Recv_UpdateWizard()
    {
        m_PointCoolDownId = m_DBMgr.m_FormationDB.F_GetPassLevelPointID();
        if (m_PointCoolDownId != -1)
        {
            m_CanShowWizard[2] = true;
        }
        m_CanShowWizard[0] = m_DBMgr.m_FormationDB.F_GetBeOpenSlotResult();
        m_CanShowWizard[1] = m_DBMgr.m_FormationDB.F_GetBeNewTaskResult();
        m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.Task_StateInfo, null, null);
    }
}
