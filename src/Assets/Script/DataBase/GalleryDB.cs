/*
 * Keeps the client's record of which hero cards, equipment and skills the player has collected for
 * the gallery, along with the collected and total count for each category. F_GetHasInfo asks the
 * server for the counts. Recv_HasInfo compares the reply with the cached counts, marks each
 * category that changed, raises TuJianChange and calls GetListInfo. GetListInfo requests ID lists
 * for only the marked categories, and Recv_ListInfo merges the replies into the lists. The
 * F_Is*Haved lookups read those lists, and F_ReSetData empties them but leaves the counts and
 * flags as they are.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
/// <summary>
/// 图鉴系统API接口
/// </summary>
public class GalleryDB : DataBase
{
    /// <summary>
    /// Set by Recv_HasInfo when a category's counts differ from the cached ones; GetListInfo reads
    /// these three flags to decide which categories go into the list request.
    /// </summary>
    private bool m_isNeedHuman = false; //是否需要请求武将图鉴列表，因为武将长地比较快，进入图鉴的时候先请求1次，后面获得新武将了之后再请求，可以补齐信息
    private bool m_isNeedEqu=false;     //是否需要请求武器图鉴列表，修改原因如上【为了减少在线-因为图鉴的算法所以决定增加接口，这样子图鉴的接口就会增加该接口】
    private bool m_isNeedSkill = false;//是否需要请求技能列表

    //目前已拥有的武将ID列表
    private List<int> m_HasHumId=new List<int>();
    //目前已拥有的武器ID列表
    private List<int> m_HasEquId = new List<int>();
    //目前已拥有的技能ID列表
    private Dictionary<int, skillInfo> m_HasSkillId = new Dictionary<int, skillInfo>();
    //当前已拥有的武将数量
    public int m_allHuman = 0;
    /// <summary>
    /// Together with m_allHuman, this holds the last counts the server reported; both start at 0,
    /// so the first nonzero reply counts as a change.
    /// </summary>
    public int m_hasHuman = 0;
    //当前已拥有的武器数量
    public int m_allEqu = 0;
    public int m_hasEqu = 0;

    //当前已开的技能数量
    public int m_allSkill = 0;
    public int m_hasSkill = 0;

    public GalleryDB() { }

    public override void F_InitData()
    {
        
    }

    public override void F_GetGameDataFromServer()
    {
        
    }

    public override void F_ReSetData()
    {
        // Marks the data as no longer current; the counts and need flags are not touched here.
        V_IsRealData = false;
        m_HasHumId.Clear();
        m_HasEquId.Clear();
        m_HasSkillId.Clear();
    }

    protected override void CheckAllDataReal()
    {
        
    }

    /// <summary>
    /// 是否已拥有
    /// </summary>
    /// <param name="cardId"></param>
    /// <returns></returns>
    public bool F_IsCardHaved(int cardId)
    {
        // Linear search of the list; Recv_ListInfo also uses this to skip IDs that are already
        // present.
        return m_HasHumId.Contains(cardId);
    }

    /// <summary>
    /// 是否已拥有
    /// </summary>
    /// <param name="equId"></param>
    /// <returns></returns>
    public bool F_IsEquHaved(int equId)
    {
        return m_HasEquId.Contains(equId);
    }

    /// <summary>
    /// 是否已拥有
    /// </summary>
    /// <param name="skillId"></param>
    /// <returns></returns>
    public bool F_IsSkillHaved(int skillId)
    {
        // Keyed lookup; a skill is only "had" once Recv_ListInfo has stored its full skillInfo.
        return m_HasSkillId.ContainsKey(skillId);
    }

    /// <summary>
    /// 图鉴收集统计接口
    /// 刚进入图鉴界面就先请求一次数量（请求漏掉的部分），然后进入了队伍阵型界面（收集了新情报）后再重新请求收集信息
    /// </summary>
    public void F_GetHasInfo()
    {
        // The reply is handled later in Recv_HasInfo, which may in turn start the list request.
        CustomDelegate.ReqAsyncDelegate func = new CustomDelegate.ReqAsyncDelegate(Recv_HasInfo);
        m_NetMgr.F_SendGameRequestAsync("HAS_CARD_COUNT", func, null, false, 0, true);
    }
    /// <summary>
    /// 图鉴收集统计接口
    /// 解析函数
    /// </summary>
    /// <param name="xml"></param>
    /// <param name="m"></param>
    private void Recv_HasInfo(string xml, CustomDelegate.AppDelegate m = null)
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver, external resources referenced by the reply are not fetched while it
        // loads.
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        XmlNodeList nodeList = doc.SelectNodes("Data/has");
        int hasNum = 0, allNum = 0;
        if (nodeList.Count > 0)
        {
            // Each has node overwrites the cached values, so if the reply holds several, the last
            // one wins. A missing attribute makes .Value throw, and a non-numeric value makes
            // int.Parse throw.
            foreach (XmlNode node in nodeList)
            {
                hasNum = int.Parse(node.Attributes["CardHas"].Value);
                allNum = int.Parse(node.Attributes["CardAll"].Value);
                // Example: the cache holds 5 of 80 heroes and the reply says CardHas=6,
                // CardAll=80. The counts differ, so the hero flag is set and the cache becomes 6
                // and 80.
                if (hasNum != m_hasHuman || allNum != m_allHuman)
                {
                    m_isNeedHuman=true;
                    m_hasHuman=hasNum;
                    m_allHuman=allNum;
                }
                hasNum = int.Parse(node.Attributes["EquHas"].Value);
                allNum = int.Parse(node.Attributes["EquAll"].Value);
                if (hasNum != m_hasEqu || allNum != m_allEqu)
                {
                    m_isNeedEqu=true;
                    m_hasEqu=hasNum;
                    m_allEqu=allNum;
                }
                hasNum = int.Parse(node.Attributes["SkillHas"].Value);
                allNum = int.Parse(node.Attributes["SkillAll"].Value);
                if (hasNum != m_hasSkill || allNum != m_allSkill)
                {
                    m_isNeedSkill=true;
                    m_hasSkill = hasNum;
                    m_allSkill = allNum;
                }
            }
            // The event and the list request happen only when at least one category changed;
            // unchanged counts produce no traffic.
            if (m_isNeedEqu || m_isNeedHuman || m_isNeedSkill)
            {
                //统计数量有更新，图鉴需要刷新
                //我是设计成每个类别分开显示的，武将，武器，技能，成就，果实 这样子就不用关注到底是哪种情况下触发的事件
                m_EventMgr.SendEvent(EM_GAMEEVENT.TuJianChange, null, null);
                GetListInfo();
            }
        }
        else
        {
            // An empty reply changes no counts or flags and raises no event.
            Debug.Log("图鉴收集接口：当前收到空数据包，可能是没有收集过卡牌或者网络有问题");
            return;
        }
    }
    /// <summary>
    /// 图鉴收集统计详细接口
    /// 获取统计数据
    /// </summary>
    private void GetListInfo()
    {
        Debug.Log("m_isNeedEqu = " + m_isNeedEqu + " m_isNeedHuman = " + m_isNeedHuman+" m_isNeedSkill = "+m_isNeedSkill);
        CustomDelegate.ReqAsyncDelegate func = new CustomDelegate.ReqAsyncDelegate(Recv_ListInfo);
        string infoType = string.Empty;
        // When all three categories are flagged, infoType stays empty and the request is sent with
        // an empty type.
        if (m_isNeedEqu && m_isNeedHuman && m_isNeedSkill)
        {
        }
        else
        {
            // isNoFirst inserts a comma before every name after the first. Example: heroes and
            // skills flagged gives "god,skill".
            bool isNoFirst=false;
            //只需请求部分卡牌数据
            if (m_isNeedHuman)
            {
                infoType = "god";
                isNoFirst = true;
            }
            if (m_isNeedEqu)
            {
                if (isNoFirst)
                {
                    infoType += ",";
                }
                infoType += "equ";
                isNoFirst = true;
            }
            if (m_isNeedSkill)
            {
                if (isNoFirst)
                {
                    infoType+=",";
                }
                infoType += "skill";
            }
        }
        m_NetMgr.F_SendGameRequestAsync("HAS_CARD_LIST&type=" + infoType, func, null, false, 0, true);
    }
    /// <summary>
    /// 图鉴收集统计接口
    /// 解析函数
    /// </summary>
    /// <param name="xml"></param>
    /// <param name="m"></param>
    private void Recv_ListInfo(string xml, CustomDelegate.AppDelegate m = null)
    {
        bool isNoGod=false;
        bool isNoSkill=false;
        bool isNoEqu=false;
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        // Card, equ and skill nodes are read from the same reply in three passes; a category
        // absent from the reply leaves its list unchanged.
        XmlNodeList nodeList = doc.SelectNodes("Data/card");
        if (nodeList.Count > 0)
        {
            // Only the hero list is cleared before refilling, so it is rebuilt from the reply.
            // Equipment and skills are only appended to.
            m_HasHumId.Clear();
            int id = 0;
            foreach (XmlNode node in nodeList)
            {
                id = int.Parse(node.Attributes["id"].Value);
                // After the clear, this check only drops IDs that repeat within the same reply.
                if (!F_IsCardHaved(id))
                {
                    m_HasHumId.Add(id);
                }
            }
        }
        else
        {
            isNoGod=true;
        }
        //=====  分割线  ======
        nodeList = doc.SelectNodes("Data/equ");
        if (nodeList.Count > 0)
        {
            int id = 0;
            foreach (XmlNode node in nodeList)
            {
                id = int.Parse(node.Attributes["id"].Value);
                // Equipment already in the list is skipped, so IDs are never duplicated, but IDs
                // missing from the reply are never removed.
                if (!F_IsEquHaved(id))
                {
                    m_HasEquId.Add(id);
                }
            }
        }
        else
        {
            isNoEqu=true;
        }
        //=====  分割线  ======
        nodeList = doc.SelectNodes("Data/skill");
        if (nodeList.Count > 0)
        {
            //id:序号   name：名字   desc:描述    type:类别
            skillInfo m_skillInfo;
            foreach (XmlNode node in nodeList)
            {
                m_skillInfo=new skillInfo();
                m_skillInfo.id = int.Parse(node.Attributes["id"].Value);
                Debug.Log("图鉴技能[" + m_skillInfo.id+"].Exsit");
                // A skill already stored keeps its first name, desc, pic and type; later replies
                // do not update it.
                if (!F_IsSkillHaved(m_skillInfo.id))
                {
                    Debug.Log("图鉴技能[" + m_skillInfo.id + "].Add = true");
                    // name and desc arrive as integers, not text.
                    m_skillInfo.name = int.Parse(node.Attributes["name"].Value);
                    Debug.Log("图鉴技能[" + m_skillInfo.id + "].name = "+m_skillInfo.name);
                    m_skillInfo.desc = int.Parse(node.Attributes["desc"].Value);
                    m_skillInfo.pic = node.Attributes["pic"].Value;
                    m_skillInfo.type = (EM_JNStyle)int.Parse(node.Attributes["type"].Value);
                    m_HasSkillId.Add(m_skillInfo.id, m_skillInfo);
                }
            }
        }
        else
        {
            isNoSkill=true;
        }
        // Only when all three sections are empty is this logged; the return does nothing further,
        // since the method ends here.
        if (isNoGod && isNoEqu && isNoSkill)
        {
            Debug.Log("图鉴收集详细信息接口：当前收到部分数据为空，可能是没有收集过卡牌技能或者网络有问题");
            return;
        }
    }

    /// <summary>
    /// One skill entry from the list reply, keyed by id in m_HasSkillId. The type is cast from an
    /// integer without a range check.
    /// </summary>
    public class skillInfo
    {
        public int id;
        public int name;
        public int desc;
        public EM_JNStyle type;
        public string pic;
    }
}
