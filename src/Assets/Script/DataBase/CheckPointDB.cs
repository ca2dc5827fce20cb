/*
 * Keeps the client-side state of the stage-clearing mode: cooldowns for each scene keyed by the
 * server Order value, the current scene id, the current point within it, and cooldown, life and
 * talk flags for each point. F_GetScenceCoolDown fills the scene cooldowns asynchronously.
 * F_GetPointStyle records the scene id, then fetches and parses point data synchronously, so the
 * config getters that read m_ScenceId and m_ScencePoint are meaningful only after it runs.
 * F_GetAtkPointInfo reports a fight using m_MonsterId and hands the reply to the fighting data
 * store. F_ReSetData clears both dictionaries but leaves the ids and the boss flag as they are.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class CheckPointDB : DataBase
{

    #region 成员保存

    //----请求返回信息--------
    //当前关卡
    private int m_ScenceId;

    /// <summary>
    /// Maps a scene's server Order value to its cooldown; it is written by Recv_ScenceCoolDown and
    /// F_Set_ReSetAlert_Tmp and read by F_GetScenceCoolTime.
    /// </summary>
    private Dictionary<int, int> m_ScenceCoolDown = new Dictionary<int, int>();

    /// <summary>
    /// 场景冷却信息类
    /// </summary>
    private class ScencePointInfo
    {
        /// <summary>
        /// Filled from a cp node's coolDown, life and isTalk attributes; IsTalk is read as true
        /// only when it equals 1.
        /// </summary>
        public int CoolDownTime;
        public int Life;
        public int IsTalk;
    }


    //----------请求返回信息--------//
    //小关卡ID
    private int m_ScencePoint = 1;

    /// <summary>
    /// Point info keyed by each cp node's order value; it is rebuilt from scratch by every reply
    /// that contains cp nodes.
    /// </summary>
    private Dictionary<int, ScencePointInfo> m_PointCoolDown = new Dictionary<int, ScencePointInfo>();

    public bool m_IsBigBoss;

    #endregion

    #region 成员属性

    /// <summary>
    /// 获取当前的场景Id
    /// </summary>
    public int V_ScenceId
    {
        get { return m_ScenceId; }//进入场景的时候，客户端将Id保存下来，用于客户端的各种逻辑处理以及请求
    }

    /// <summary>
    /// 获取当前的小场景点位id
    /// </summary>
    public int V_ScencePoint
    {
        get { return m_ScencePoint; }//进入关卡场景的时候获取关卡冷却，确定是否有冷却和验证是否可攻关；打完一个小等级后再获取冷却时间，验证是否有冷却和验证是否可攻关
    }

    private int m_MonsterId = 0;
    /// <summary>
    /// 士兵id
    /// </summary>
    public int V_MonsterId 
    {
        get { return m_MonsterId; }
        // Must be set before F_GetAtkPointInfo, which sends this value as the id of the request.
        set { m_MonsterId = value; }
    }





    /// <summary>
    /// Set from the matching point node's canBoss attribute, and true only when that value is 1.
    /// </summary>
    private bool m_CanAtkBoss = false;
    /// <summary>
    /// 判断是否可以打当前的boss
    /// </summary>
    public bool V_CanAtkBoss
    {
        get {return m_CanAtkBoss;}
    }

    #endregion

    //-------------------------------------------------------------------
    public override void F_InitData()
    {
    }

    //-------------------------------------------------------------------
    public override void F_GetGameDataFromServer()
    {
        //无本地数据，无法存储
        //每当进入大关重新请求服务器，更新本地数据
    }

    //-------------------------------------------------------------------
    public override void F_ReSetData()
    {
        m_ScenceCoolDown.Clear();
        m_PointCoolDown.Clear();
    }

    //-------------------------------------------------------------------
    protected override void CheckAllDataReal()
    { }

    //-------------------------------------------------------------------
    #region 关卡部分
    //-----------------------------------------------------------------
    /// <summary>
    /// 发送获取闯关大关卡信息请求
    /// </summary>
    public void F_GetScenceCoolDown()
    {
        // The reply lands in m_ScenceCoolDown later, through Recv_ScenceCoolDown, so
        // F_GetScenceCoolTime returns -1 for every order until that reply is parsed.
        CustomDelegate.ReqAsyncDelegate tmpReq = new CustomDelegate.ReqAsyncDelegate(this.Recv_ScenceCoolDown);
        m_NetMgr.F_SendGameRequestAsync("BIGHURDLES_LIST", tmpReq, null, false, 0, true);
    }


    /// <summary>
    /// 收到的闯关大关卡消息
    /// </summary>
    /// <param name="xml"></param>
    private void Recv_ScenceCoolDown(string xml, CustomDelegate.AppDelegate m = null)
    {
        XmlDocument tDataXml = new XmlDocument();
        tDataXml.LoadXml(xml);
        XmlNodeList tXmlNodeList = tDataXml.SelectNodes("Data/scence");
        if (tXmlNodeList.Count > 0)
        {
            int mOrder = 0;
            foreach (XmlNode tNode in tXmlNodeList)
            {
                // Entries are updated in place, not rebuilt: an Order missing from a later reply
                // keeps its old value. A repeated Order in one reply ends with its last coolDown;
                // for example, Order 3 with 120 and then Order 3 with 60 stores 60.
                mOrder = int.Parse(tNode.Attributes["Order"].Value);
                if (m_ScenceCoolDown.ContainsKey(mOrder))
                {
                    m_ScenceCoolDown[mOrder] = int.Parse(tNode.Attributes["coolDown"].Value);
                }
                else
                {
                    m_ScenceCoolDown.Add(mOrder, int.Parse(tNode.Attributes["coolDown"].Value));
                }
            }
        }
        else
        {
            Debug.Log("闯关大关卡接口：当前收到空数据包，可能是没有关卡信息或者网络有问题");
        }

    }

    public int ReSetAlert_Tmp;
    /// <summary>
    /// 设置指定大关卡的冷却时间
    /// </summary>
    /// <param name="n_Id"></param>
    /// <param name="nSetType"></param>
    public void F_Set_ReSetAlert_Tmp(int n_Id , int nSetType)
    {
        // Only overwrites orders that have already been received; an unknown n_Id is ignored, so
        // this method never adds an entry. The second argument is stored directly as the cooldown.
        if (m_ScenceCoolDown.ContainsKey(n_Id))
        {
            m_ScenceCoolDown[n_Id] = nSetType;
        }
    }


    //------------------------------------------------------------------
    /// <summary>
    /// 发送获取闯关小关卡信息请求
    /// </summary>
    public void F_GetPointStyle(int scenceId)
    {
        ///填充当前的大关id
        m_ScenceId = scenceId;
        // m_ScenceId is assigned first because the request id, the reply filter in
        // Recv_ScencePoint and the config getters all use it. The call waits for the reply string;
        // for example, scenceId 4 sends SMALLHURDLES_LIST&id=4.
        string mStr = m_NetMgr.F_SendGameRequest("SMALLHURDLES_LIST&id=" + m_ScenceId);
        Debug.Log("小场景返回消息为:" + mStr);
        Recv_ScencePoint(mStr);
    }


    /// <summary>
    /// 接受关卡信息返回信息
    /// </summary>
    /// <param name="xml"></param>
    private void Recv_ScencePoint(string xml, CustomDelegate.AppDelegate m = null)
    {
        // m1 and m2 record that the point list and the cp list were empty; the empty-packet log
        // fires only when both are.
        bool m1 = false;
        bool m2 = false;
        XmlDocument tDataXml = new XmlDocument();
        tDataXml.LoadXml(xml);
        XmlNodeList tXmlNodeList = tDataXml.SelectNodes("Data/point");
        if (tXmlNodeList.Count > 0)
        {
            int mScenceId = 0;
            foreach (XmlNode tNode in tXmlNodeList)
            {
                // Only a point node whose scence equals m_ScenceId updates m_ScencePoint and
                // m_CanAtkBoss. If none matches, both keep their previous values; if several
                // match, the last one wins.
                mScenceId = int.Parse(tNode.Attributes["scence"].Value);
                if (mScenceId == m_ScenceId)
                {
                    m_ScencePoint = int.Parse(tNode.Attributes["to"].Value);
                    m_CanAtkBoss = (int.Parse(tNode.Attributes["canBoss"].Value) == 1);
                }
            }
        }
        else
        {
            m1 = true;
        }
        tXmlNodeList = tDataXml.SelectNodes("Data/cp");
        if (tXmlNodeList.Count > 0)
        {
            int tOrder = 0;
            // Cleared only when cp nodes exist, so a reply with no cp nodes leaves the previous
            // point data in place.
            m_PointCoolDown.Clear();
            foreach (XmlNode tNode in tXmlNodeList)
            {
                ScencePointInfo tCD = new ScencePointInfo();
                tOrder = int.Parse(tNode.Attributes["order"].Value);
                // When an order repeats, its first entry is kept and later duplicates are skipped.
                if (!m_PointCoolDown.ContainsKey(tOrder))
                {
                    tCD.CoolDownTime = int.Parse(tNode.Attributes["coolDown"].Value);
                    tCD.Life = int.Parse(tNode.Attributes["life"].Value);
                    tCD.IsTalk = int.Parse(tNode.Attributes["isTalk"].Value);
                    m_PointCoolDown.Add(tOrder, tCD);
                    Debug.Log("当前序号为" + tOrder + "剩余生命：" + tCD.Life + "冷却时间" + tCD.CoolDownTime);
                }
            }
        }
        else
        {
            m2 = true;
        }
        if (m1 && m2)
        {
            Debug.Log("闯关小关卡接口：当前收到空数据包，可能是没有数据或者网络有问题");
        }
    }


    //-----------------------------------------------------------
    /// <summary>
    /// 发送当前关卡完成请求
    /// </summary>
    public void F_GetAtkPointInfo(string friendList = "")
    {
        // With m_MonsterId 12 and friendList "5", the request becomes UPDATE_HURDLES&id=12&frd=5;
        // the empty default adds no frd part.
        string mStr = "UPDATE_HURDLES&id=" + m_MonsterId;
        Debug.LogError("funStr:::  " + mStr);
        if (friendList != string.Empty)
        {
            mStr = mStr + "&frd=" + friendList;
        } 
        mStr = m_NetMgr.F_SendGameRequest(mStr);
        Debug.Log("闯关战斗返回消息为：" + mStr);
        // The reply is parsed by the fighting data store, not in this class.
        m_DBMgr.m_FightingDB.RecvNet_ForResultInfo(mStr);
    }

    //------------------------------------------
    /// <summary>
    /// 发送信息刷新当前关卡
    /// </summary>
    public void F_RefreshScence(int scenceId)
    {
        // The reply is only logged; this call changes no local cooldown.
        string mStr =  m_NetMgr.F_SendGameRequest("RESET_BIGHURDLES&id=" + scenceId);
        Recv_RefreshScence(mStr);
    }

    //------------------------------------------
    /// <summary>
    /// 接受刷新当前场景收到的信息
    /// </summary>
    /// <param name="xml"></param>
    private void Recv_RefreshScence(string xml)
    {
        Debug.Log("收到刷新场景消息" + xml);
    }

    //----------------------------------------
    #endregion
    //---------------------------------------
    #region 成员方法

    /// <summary>
    /// 获取指定场景的冷却时间
    /// </summary>
    /// <returns></returns>
    public int F_GetScenceCoolTime(int ScenceId)
    {
        //返回id针对的是服务器上的Order
        if (m_ScenceCoolDown.ContainsKey(ScenceId))
        {
            return m_ScenceCoolDown[ScenceId];
        }
        else
        {
            // Returned for any order not in m_ScenceCoolDown, which includes every order before
            // the first BIGHURDLES_LIST reply has been parsed.
            return -1;
        }
    }

    //---------------------
    //重置场景冷却时间
    public void F_ReSetF_GetScenceCoolTime(int ScenceId)
    { 
    }


    // ------------------------------------
    /// <summary>
    /// 获取小场景的出兵方式
    /// </summary>
    /// <returns></returns>
    public int F_GetPointWaveInfoByIndex(int index)
    {
        // Passes the current scene and point to the config store, so the result depends on
        // F_GetPointStyle having set both.
        return m_DBMgr.m_ConfigDB.m_ClearanceConfig.F_GetPointInfoByIndex(m_ScenceId, m_ScencePoint, index);
    }

    //----------------------------------------
    /// <summary>
    /// 获取当前场景的小关卡的个数
    /// </summary>
    /// <returns></returns>
    public int F_GetScencePointNum()
    {
        return m_DBMgr.m_ConfigDB.m_ClearanceConfig.F_GetPointNum(m_ScenceId);
    }

    //----------------------------------------
    /// <summary>
    /// 获取当前小场景出兵次数
    /// </summary>
    /// <returns></returns>
    public int F_GetScencePointMonsterNum()
    {
        return m_DBMgr.m_ConfigDB.m_ClearanceConfig.F_GetPointMonsterNum(m_ScenceId, m_ScencePoint);
    }

    //------------------------------------------
    /// <summary>
    /// 获取当前场景的背景资源名
    /// </summary>
    /// <returns></returns>
    public string F_GetPointImgName()
    {
        ClearanceConfigDB.CheckScence tScenceBaseNode = m_DBMgr.m_ConfigDB.m_ClearanceConfig.F_GetScenceById(m_ScenceId);
        // A null result, meaning the config has no scene with m_ScenceId, gives string.Empty; this
        // happens for example while the id is still the default 0 and no scene has that id.
        if (tScenceBaseNode != null)
        {
            return tScenceBaseNode.back;
        }
        else
        {
            return string.Empty;
        }
    }

    //-------------------------------------------------------
    /// <summary>
    /// 获取指定小序号的生命值
    /// </summary>
    /// <param name="PointId"></param>
    /// <returns></returns>
    public int F_GetPointLastLife(int PointId)
    {
        if (m_PointCoolDown.ContainsKey(PointId))
        {
            // An unknown point gives 0 life, the same result as a point whose stored life is 0.
            return m_PointCoolDown[PointId].Life;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 获取指定小序号的冷却的时间
    /// </summary>
    /// <param name="PointId"></param>
    public int F_GetPointCoolTime(int PointId)
    {
        if (m_PointCoolDown.ContainsKey(PointId))
        {
            return m_PointCoolDown[PointId].CoolDownTime;
        }
        else
        {
            // A missing id returns 0, as the other lookups do, but here a warning is also logged.
            Debug.LogWarning("没有查到指定序号的冷却时间信息，id为：" + PointId);
            return 0;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// 判断是否有战前的对话（是否触发对话的 boss）
    /// </summary>
    /// <param name="PointId"></param>
    /// <returns></returns>
    public bool F_GetPointIsTalk(int PointId)
    {
        if (m_PointCoolDown.ContainsKey(PointId))
        {
            // Only the value 1 counts as true; any other stored value, and any unknown point,
            // gives false.
            return (m_PointCoolDown[PointId].IsTalk == 1);
        }
        else
        {
            return false;
        }
    }

    //--------------------------------------------------------
    #endregion
}
