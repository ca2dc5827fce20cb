/*
 * Keeps the player's held items in memory, keyed by base item id, and keeps them in step with the
 * game server. F_GetGameDataFromServer asks for the held list, and recv_hasProps adds each
 * reported entry and then marks the data real; F_ReSetData empties it for a fresh load. Using an
 * item goes from F_UserProp through F_SendUsePropRequest to the server and back into
 * F_GetUsePropRequestData. That method works out how many were consumed from the remaining count
 * the server reports, and UseProps then updates the counts and player stats. Adding or consuming
 * items raises PropsChange, and every use reply also raises PlayerInfoChange and MianZhan_DuoBao.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class PropsDB : DataBase{

	/// <summary>
	/// Values are cast from a config type number: FaLi is 1 and the unmarked members count up from
	/// it, so QianKunDai is 7, while Bag and Cash are pinned at 8 and 12.
	/// </summary>
	public enum EM_PROPSTYPE
    {
        //道具类型
        FaLi = 1,       //法力
        TiLi,           //体力
        MianZhan,       //免战
        JinQian,        //金钱
        LaBa,           //大喇叭
        ZhuanSheng,     //转生
        QianKunDai,     //乾坤袋
		Bag  = 8,       //背包
		Cash = 12,		//现金
    }

    /// <summary>
    /// One held item: id and num come from the server, while propBase, name and desc are filled
    /// from config when the entry is first created and stay null if config has no such id.
    /// </summary>
    public class hasProps{
        public long id;
        public int num;
        public string name;
        public string desc;

        public PropsConfigDB.propsBase propBase;
    }

    /// <summary>
    /// Held items keyed by base item id; UseProps removes an entry whose count falls to exactly
    /// zero.
    /// </summary>
    private Dictionary<long, hasProps> m_PropsManage = new Dictionary<long, hasProps>();
	
	public PropsDB(){}//构造函数

    //用于使用背包道具的总数
    private int n_UseItemBagCount = 0;

    /// <summary>
    /// Callback for use replies, created by the first use request and reused by every later one.
    /// </summary>
    private CustomDelegate.ReqAsyncDelegate n_UsePropReqDelegate;

    /// <summary>
    /// Limit flag from the latest use reply that had prop nodes; it is reset to 1 before those
    /// nodes are read, and a reply without prop nodes leaves it unchanged.
    /// </summary>
    public int useLimit = 0;

    #region 接口API
    public override void F_InitData (){

    }

    public override void F_GetGameDataFromServer(){
        // The reply is handled by recv_hasProps.
        CustomDelegate.ReqAsyncDelegate del = new CustomDelegate.ReqAsyncDelegate(recv_hasProps);
        m_NetMgr.F_SendGameRequestAsync("HAS_PROPS_LIST",del);
    }

    public override void F_ReSetData(){
        // Marking the data not real and clearing the map lets a later server load start from an
        // empty set.
        V_IsRealData = false;
        m_PropsManage.Clear();
    }

    protected override void CheckAllDataReal(){
        V_IsRealData = true;
    }

    //请求已经拥有的道具列表回调
    private void recv_hasProps(string xml, CustomDelegate.AppDelegate m = null)
    {
        Debug.Log("收到道具消息：" + xml);
        XmlDocument xmlDoc = new XmlDocument();        
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xml);   

        // Each hasProp node must carry numeric baseProps and num attributes, or the parse throws.
        XmlNodeList hasPropItemeNodes = xmlDoc.SelectNodes("Data/hasProp");
        
        //add Item to Db
        if (hasPropItemeNodes.Count > 0)
        {
            int basePropsId = 0;
            int num = 0;
            
            foreach(XmlNode propItem in hasPropItemeNodes)
            {    
                basePropsId = int.Parse(propItem.Attributes["baseProps"].Value);
                num = int.Parse(propItem.Attributes["num"].Value);
                // Counts are added to any already held for that id rather than replacing them, and
                // each call raises its own PropsChange event.
                F_AddPropInPlayer(basePropsId, num);
            }  
        }

        // Data is marked real even when the list is empty.
        CheckAllDataReal();
    }

    //将baseProps道具添加到用户的道具列表中去
    public void F_AddPropInPlayer(int basePropsId, int num = 1)
    {
        if (m_PropsManage.ContainsKey(basePropsId))
        {
            // For an existing entry only the count changes; the config-derived fields are kept
            // from the first add.
            m_PropsManage[basePropsId].num += num;
        }
        else
        {
            hasProps temp = new hasProps();
            temp.id         = basePropsId;
            temp.num        = num;
            // Config is looked up once per new id; a null result leaves name and desc null.
            temp.propBase   = m_DBMgr.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(basePropsId);
            if(temp.propBase != null)
            {
                temp.name       = m_DBMgr.F_GetStrById(temp.propBase.nameId);
                temp.desc       = m_DBMgr.F_GetStrById(temp.propBase.desc);
            }
            
            m_PropsManage.Add(basePropsId, temp);
        }

        m_EventMgr.SendEvent(EM_GAMEEVENT.PropsChange);
    }

    //获取拥有的道具的个数
    public int F_GetHasPropsNum(int propId)
    {
        if (m_PropsManage.ContainsKey(propId))
        {
            return m_PropsManage[propId].num;
        }

        return 0;
    }

    //设置拥有的道具的个数
    public bool F_SetHasPropsNum(int propId,int Num)
    {
        Debug.LogError("propId_____:"+Num);
        // An id that is not held returns false and changes nothing; this setter raises no
        // PropsChange event.
        if (m_PropsManage.ContainsKey(propId))
        {
            m_PropsManage[propId].num = Num;
            return true;
        }

        return false;
    }

    //获取玩家拥有的道具种类数
    public int F_GetAllHasPropsType()
    {
        return m_PropsManage.Count;
    }

    //获取道具属性
    public hasProps F_GetPropInfoById(long baseId)
    {
        if (m_PropsManage.ContainsKey(baseId))
        {
            return m_PropsManage[baseId];
        }

        return null;
    }
    //通过拥有的道具列表序号去获取道具信息（序列从0开始）
    public hasProps F_GetPropInfoByIndex(int index)
    {
        // Walks the map in its enumeration order up to the index-th entry, so cost grows with the
        // index; an out-of-range index returns null.
        if (index >= 0 && index < m_PropsManage.Count)
        {
            int i = 0;
            foreach (KeyValuePair<long, hasProps> kvp in m_PropsManage)
            {
                if (i == index)
                {
                    return kvp.Value;
                }

                i++;
            }
        }

        return null;
    }

    //用于判断是否已经拥有某个道具
    public bool F_IdIsHasProp(long basePropsId)
    {
        if (m_PropsManage.ContainsKey(basePropsId))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
	//用于返回道具背包使用道具的总数
	public int F_GetUseItemBagCount()
	{
		return n_UseItemBagCount;
	}

    //道具使用接口
    //型参：道具的id、 叠加数量、 回调委托
    public bool F_UserProp(long basePropsId, int num = 1, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // The request is asynchronous, so this returns false at once; the result arrives through
        // F_GetUsePropRequestData and the optional callback.
        F_SendUsePropRequest(basePropsId, num, nAppDelegate);
        return false;
    }
    private bool recv_useProps(string xml)
    {
        bool a = false; bool b = false;
        XmlDocument xmlDoc = new XmlDocument();       
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xml);  
        
        XmlNodeList propsXml = xmlDoc.SelectNodes("Data/prop");

        if (propsXml.Count > 0)
        {
            int num = 0;
            int basePropsId = 0;
            
            foreach(XmlNode propItem in propsXml)
            {              	
                basePropsId = int.Parse(propItem.Attributes["cnumber"].Value);
                num         = int.Parse(propItem.Attributes["num"].Value);
                n_UseItemBagCount = int.Parse(propItem.Attributes["num"].Value);

                if (num != -1)
                {
                    hasProps temp = F_GetPropInfoById(basePropsId);
                UseProps(basePropsId, (EM_PROPSTYPE)temp.propBase.type, temp.propBase.val, temp.num - num);
            }            
        }
        }
        else
        {
            b= true;
        }
        
        propsXml    = xmlDoc.SelectNodes("Data/time");
        if (propsXml.Count > 0)
        {
            int leftTime = 0; 
            foreach(XmlNode item in propsXml)
            {              	
                leftTime    = int.Parse(item.Attributes["safe"].Value);
                //倒计时免战时间刷新
                m_DBMgr.m_PlayerDB.CD_countdownMgr.F_setMianZhangRTime(leftTime);
            }            
        }
        else
        {
            a= true;
        }
        
        if(a && b) Debug.Log("使用道具接口：当前收到空数据包，可能是没有道具或者网络有问题");

        return false;
    }

    //使用道具
    private void UseProps(int basePropsId, EM_PROPSTYPE propType, float addVal, int num)
    {
        // num is the amount consumed, not the amount left; at zero nothing else happens, not even
        // the PropsChange event.
        if (num == 0)
        {
            Debug.Log("use prop is zero");
            return;
        }
        else
        {
            // Example: holding 5 with the server reporting 3 left gives num 2, and the count drops
            // to 3.
            m_PropsManage[basePropsId].num -= num;
            if (m_PropsManage[basePropsId].num == 0)
            {
                m_PropsManage.Remove(basePropsId);
            }
        }

        
        // Bag has no case, so for it only the held count changes.
        switch(propType)
        {
            case EM_PROPSTYPE.FaLi:

                // val is a fraction of the maximum per item: val 0.1, num 2 and mpMax 500 give
                // 0.1*2*500 = 100 MP, and the int cast drops any fraction.
                int mpMax = m_DBMgr.m_PlayerDB.F_getPlayerMpMax();
                addVal *= num;
                addVal *= mpMax;

                m_DBMgr.m_PlayerDB.F_ChangePlayerMp((int)addVal);

            break;
            case EM_PROPSTYPE.TiLi:
                // The same scaling is applied against maximum HP.
                int hpMax = m_DBMgr.m_PlayerDB.F_getPlayerHpMax();

                addVal *= num;
                addVal *= hpMax;

                m_DBMgr.m_PlayerDB.F_ChangePlayerHp((int)addVal);

            break;
            // MianZhan, LaBa, ZhuanSheng and QianKunDai only change the held count here; the
            // MianZhan countdown is refreshed from the reply's time nodes instead.
            case EM_PROPSTYPE.MianZhan:

            break;
            // Gold adds val per item with no maximum scaling: val 100 and num 3 give 300.
            case EM_PROPSTYPE.JinQian:
                addVal *= num;

                m_DBMgr.m_PlayerDB.F_ChangePlayerGold((int)addVal);

            break;
            case EM_PROPSTYPE.LaBa:

            break;
            case EM_PROPSTYPE.ZhuanSheng:

            break;
            case EM_PROPSTYPE.QianKunDai:

            break;
			// Cash follows the same per-item rule as gold.
			case EM_PROPSTYPE.Cash:
				
				addVal *= num;
				
				m_DBMgr.m_PlayerDB.F_ChangePlayerCash((int)addVal);
				
				break;
        }

        m_EventMgr.SendEvent(EM_GAMEEVENT.PropsChange);
    }

    #endregion

    private void F_SendUsePropRequest(long basePropsId,int num = 1, CustomDelegate.AppDelegate nAppDelegate = null){

        // The delegate is built lazily once and shared by all use requests.
        if(n_UsePropReqDelegate == null){
            n_UsePropReqDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetUsePropRequestData);
        }

        // The callback is forwarded only when one is given, using the call form with or without
        // it.
        if(nAppDelegate == null){
            m_NetMgr.F_SendGameRequestAsync("USE_PROPS&cnumber=" + basePropsId + "&num=" + num, n_UsePropReqDelegate);
        }else{
            m_NetMgr.F_SendGameRequestAsync("USE_PROPS&cnumber=" + basePropsId + "&num=" + num, n_UsePropReqDelegate, nAppDelegate);
        }
    }

    private void F_GetUsePropRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null){
        bool allIsNull      = false;
        bool propIsNull     = false;
        XmlDocument xmlDoc = new XmlDocument();       
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(XML);  
        
        XmlNodeList propsXml = xmlDoc.SelectNodes("Data/prop");
        if (propsXml.Count > 0)
        {
            int num = 0;
            int basePropsId = 0;
            // A node whose limit is 1 ends the loop before that node's count or stats are applied,
            // and any later nodes are left unread.
            useLimit   = 1;
            foreach(XmlNode propItem in propsXml)
            {              	
                basePropsId = int.Parse(propItem.Attributes["cnumber"].Value);
                num         = int.Parse(propItem.Attributes["num"].Value);
                useLimit    = int.Parse(propItem.Attributes["limit"].Value);

                if (useLimit == 1)
                {
                    break;
                }
                // This ends up as the num of the last node processed, which is the remaining count
                // the server reports.
                n_UseItemBagCount = int.Parse(propItem.Attributes["num"].Value);

                // A node with num -1 is skipped; otherwise the held count minus the reported count
                // is what was consumed, and ids that are not held or have no config are passed
                // over.
                if (num != -1)
                {
                    hasProps temp = F_GetPropInfoById(basePropsId);
                    if (temp != null && temp.propBase != null)
                    UseProps(basePropsId, (EM_PROPSTYPE)temp.propBase.type, temp.propBase.val, temp.num - num);
                }            
            }
        }
        else
        {
            propIsNull = true;
        }
        
        propsXml    = xmlDoc.SelectNodes("Data/time");
        if (propsXml.Count > 0)
        {
            int leftTime = 0; 
            foreach(XmlNode item in propsXml)
            {              	
                // Each time node's safe value is passed on, in document order, to refresh the
                // MianZhan countdown.
                leftTime    = int.Parse(item.Attributes["safe"].Value);
                //倒计时免战时间刷新
                m_DBMgr.m_PlayerDB.CD_countdownMgr.F_setMianZhangRTime(leftTime);
            }            
        }
        else
        {
            allIsNull       = true;
        }
        
        if(allIsNull && propIsNull) Debug.Log("使用道具接口：当前收到空数据包，可能是没有道具或者网络有问题");

        // The callback and both notifications run after parsing whatever the reply held, including
        // when the limit ended the loop.
        if(nAppDelegate != null){
            nAppDelegate();
        }
        m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange);

        m_EventMgr.SendEvent(EM_GAMEEVENT.MianZhan_DuoBao);
    }
}
