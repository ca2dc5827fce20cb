/*
 * Holds the cooldowns and prices for the DaoGuan and DaZhao actions, a rating string for a small
 * stage, and the result of paying for an action. Each request is sent through m_NetMgr
 * asynchronously, and a matching Resolve method parses the XML reply into the shared m_DaoGuan_CD,
 * m_DaoGuan_Price or rating fields, then runs the caller's delegate. F_InitData must run first,
 * because both objects start null and the resolvers and decrement methods write into them. The pay
 * reply also pushes new cash and MP into the player data and raises PlayerInfoChange.
 */
using UnityEngine;
using System.Xml;

public class DaoGuanXT_DB : DataBase
{
    #region

    /// <summary>
    /// DaZhao and DaoGuan are lowered locally by the two decrement methods; BossCD and the Time
    /// fields change only when a CountDown reply is parsed.
    /// </summary>
    public class DaoGuan_CD
    {
        public int DaZhao;
        public int DaoGuan;
        public int BossCD;
        public int DaZhaoTime;
        public int DaoGuanTime;
        public int BossTime;
    }

    public DaoGuan_CD m_DaoGuan_CD = null;

    #endregion
    

    #region

    public class DaoGuan_Price
    {
        public int DaZhao;
        public int DaoGuan;
        public int DaHuiFuYao;
    }

    public DaoGuan_Price m_DaoGuan_Price = null;
    #endregion

    /// <summary>
    /// Creates each object only if it is absent, so a repeated call keeps the existing values.
    /// </summary>
    public override void F_InitData()
    {
        if (m_DaoGuan_CD == null)
        {
            m_DaoGuan_CD = new DaoGuan_CD();
        }
        if (m_DaoGuan_Price == null)
        {
            m_DaoGuan_Price = new DaoGuan_Price();
        }
    }

    public override void F_GetGameDataFromServer()
    {
        // Only prices are requested here; cooldowns need a separate call to
        // GetMsgFormServer_GetDaZhaoAndDaoGuan_CD.
        GetMsgFormServer_DaoGuan_Price();
    }

    public override void F_ReSetData()
    {

    }

    //---------------------------------

    protected override void CheckAllDataReal()
    {

    }

    //---------------------------------
    #region 冷却相关

    public void GetMsgFormServer_GetDaZhaoAndDaoGuan_CD( CustomDelegate.AppDelegate nAppDelegate = null)
    {
        
        // These two fields hold 36000 until the reply overwrites them, while BossCD and the Time
        // fields keep whatever they held before.
        m_DaoGuan_CD.DaZhao = 36000;
        m_DaoGuan_CD.DaoGuan = 36000;
        CustomDelegate.ReqAsyncDelegate tmpReq = new CustomDelegate.ReqAsyncDelegate(this.Resolve_GetDaZhaoAndDaoGuan_CD);
        m_NetMgr.F_SendGameRequestAsync("GETEFFECTANDSKILL_CD", tmpReq, nAppDelegate, false, 0, true);
    }

    private void Resolve_GetDaZhaoAndDaoGuan_CD(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        XmlDocument tDataXml = new XmlDocument();
        tDataXml.LoadXml(xml);
        XmlNodeList tXmlNodeList = tDataXml.SelectNodes("Data/CountDown");
        if (tXmlNodeList.Count > 0)
        {
            foreach (XmlNode tNode in tXmlNodeList)
            {
                // If the reply has several CountDown nodes, the values of the last one remain.
                m_DaoGuan_CD.DaZhao = int.Parse(tNode.Attributes["DazhaoCD"].Value);
                m_DaoGuan_CD.DaoGuan = int.Parse(tNode.Attributes["DaoGuangCD"].Value);

                m_DaoGuan_CD.BossCD = int.Parse(tNode.Attributes["BossCD"].Value);

                m_DaoGuan_CD.DaZhaoTime = int.Parse(tNode.Attributes["DaZhaoTime"].Value);
                m_DaoGuan_CD.DaoGuanTime = int.Parse(tNode.Attributes["DaoGuangTime"].Value);
                m_DaoGuan_CD.BossTime = int.Parse(tNode.Attributes["BossTime"].Value);
            }
            // The delegate runs only when the reply had a CountDown node, so an empty reply gives
            // the caller no callback.
            if (nAppDelegate != null)
            {
                nAppDelegate();
            }
        }

       
       
    }




    public DaoGuan_CD F_getDaoGuan_CD()
    {
        if (m_DaoGuan_CD != null)
        {
            return m_DaoGuan_CD;
        }
        return null;
    }


    public void F_MinusDaoGuan_CD()
    {
        // Lowers the shared value by one per call; nothing here stops it at zero.
        m_DaoGuan_CD.DaoGuan--;
    }

    public void F_MinusDaZhao_CD()
    {
        m_DaoGuan_CD.DaZhao--;
    }
    #endregion



    #region 评价相关


    public void GetMsgFormServer_DaoGuan_PingJia(int _SmallId, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        CustomDelegate.ReqAsyncDelegate tmpReq = new CustomDelegate.ReqAsyncDelegate(this.Resolve_DaoGuan_PingJia);
        // For example, _SmallId 7 sends XFSMALLHURDLES_EVALUATE&smallId=7, and the value of the
        // last PingJia node in the reply becomes the stored rating.
        m_NetMgr.F_SendGameRequestAsync("XFSMALLHURDLES_EVALUATE&smallId=" + _SmallId, tmpReq, nAppDelegate, false, 0, true);
    }

    private void Resolve_DaoGuan_PingJia(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        XmlDocument tDataXml = new XmlDocument();
        tDataXml.LoadXml(xml);
        XmlNodeList tXmlNodeList = tDataXml.SelectNodes("Data/PingJia");
        if (tXmlNodeList.Count > 0)
        {
            foreach (XmlNode tNode in tXmlNodeList)
            {
                DaoGuan_PingJia = tNode.Attributes["value"].Value;
            }
            if ( nAppDelegate != null )
            {
                nAppDelegate();
            }
        }
    }

    /// <summary>
    /// Starts empty and keeps the last parsed rating until the next reply arrives.
    /// </summary>
    private string DaoGuan_PingJia = string.Empty;

    public string F_GetDaoGuan_PingJia()
    {
        // A null rating is replaced with "A" and logged; an empty string is returned unchanged.
        if (DaoGuan_PingJia == null)
        {
            DaoGuan_PingJia = "A";
            Debug.LogError("F_GetDaoGuan_PingJia_________");
        }
        return DaoGuan_PingJia;
    }

    #endregion


    #region 价格
    public void GetMsgFormServer_DaoGuan_Price()
    {
        CustomDelegate.ReqAsyncDelegate tmpReq = new CustomDelegate.ReqAsyncDelegate(this.Resolve_DaoGuan_Price);
        m_NetMgr.F_SendGameRequestAsync("GETEFFECTANDSKILL_PRICE", tmpReq, null, false, 0, true);
    }

    private void Resolve_DaoGuan_Price(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        XmlDocument tDataXml = new XmlDocument();
        tDataXml.LoadXml(xml);
        XmlNodeList tXmlNodeList = tDataXml.SelectNodes("Data/Price");
        if (tXmlNodeList.Count > 0)
        {
            foreach (XmlNode tNode in tXmlNodeList)
            {
                m_DaoGuan_Price.DaZhao = int.Parse(tNode.Attributes["Dazhao"].Value);
                m_DaoGuan_Price.DaoGuan = int.Parse(tNode.Attributes["DaoGuang"].Value);


                // Each Price node also copies the shop price of base ID 80001 into DaHuiFuYao, so
                // the shop config must already hold that item.
                ShopConfigDB.ShopData tDaHuiFuYao_Data = m_DBMgr.m_ConfigDB.m_ShopConfig.F_GetShopItemDataForBaseID(80001);       
                m_DaoGuan_Price.DaHuiFuYao = tDaHuiFuYao_Data.m_ShopItemPrice;        
                
            }
        }
    }




    /// <summary>
    /// Returns the shared instance, so callers see later updates from replies; it is null only
    /// before F_InitData.
    /// </summary>
    public DaoGuan_Price F_GetDaoGuan_Price()
    {
        if (m_DaoGuan_Price != null)
        {
            return m_DaoGuan_Price;
        }

        Debug.LogError("m_DaoGuan_Price_____________" );


        return null;
    }
    #endregion


    #region 刀光 大招

    public enum EM_UseDaoGuan
    {
        DaoGuang = 1,
        DaZhao = 2,
        HuiFuYao = 3,
    }

    //刀光 大招 回血药水
    public void GetMsgFormServer_DaoGuan_Use(EM_UseDaoGuan n_EM_UseDaoGuan, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // The enum value becomes the request type; for example, DaZhao sends EFFECT_PAY&type=2.
        int n_type = (int)n_EM_UseDaoGuan;
        CustomDelegate.ReqAsyncDelegate tmpReq = new CustomDelegate.ReqAsyncDelegate(this.Resolve_DaoGuan_Use);
        m_NetMgr.F_SendGameRequestAsync("EFFECT_PAY&type=" + n_type, tmpReq, nAppDelegate, false, 0, true);
    }

    /// <summary>
    /// The Result of the last Row in the latest pay reply, or -1 until a reply arrives.
    /// </summary>
    private int UseProRes = -1;

    private void Resolve_DaoGuan_Use(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        Debug.LogError("XXX:::______   " + xml); 
        XmlDocument tDataXml = new XmlDocument();
        tDataXml.LoadXml(xml);
        XmlNodeList tXmlNodeList = tDataXml.SelectNodes("Data/Row");
        if (tXmlNodeList.Count > 0)
        {
            foreach (XmlNode tNode in tXmlNodeList)
            {
                UseProRes = int.Parse(tNode.Attributes["Result"].Value);
                m_DBMgr.m_PlayerDB.F_setPlayerCash(int.Parse(tNode.Attributes["Cash"].Value));
                m_DBMgr.m_PlayerDB.F_setPlayerMp(int.Parse(tNode.Attributes["NowMp"].Value));
            }
        }

        // Unlike the other resolvers, this one runs the delegate and raises PlayerInfoChange even
        // when the reply has no Row node.
        if (nAppDelegate != null)
        {
            Debug.LogError("nAppDelegate__________00" );
            nAppDelegate();
        }
        m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange);      
    }

    #endregion
















}
