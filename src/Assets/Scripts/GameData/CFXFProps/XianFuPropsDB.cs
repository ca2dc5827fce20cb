/*
 * Sends energy (mp), physical (hp) and silver-tree gold requests to the game server, applies the
 * values it returns, and rolls the random prop and box drops. Each public SendNet_ method builds a
 * query string and hands it to m_NetMgr.F_SendGameRequestAsync with a private _Delegate callback,
 * which passes the reply XML to a RecvNet_ parser. The parsers write the server's mp, hp or gold
 * into m_DBMgr.m_PlayerDB, raise PlayerInfoChange and store the server's Count in RemainingNumber.
 * RemainingNumber then gates F_DropPropsType, whose last pick is kept in m_Em_showFont for
 * F_Get_Em_showFont.
 */
using System.Text;
using System;
using UnityEngine;
using System.Xml;
using System.Security.Cryptography;

public class XianFuPropsDB :DataBase {

    public int view_stepValue_Mp;
    public int view_stepValue_Hp;
    //是否掉落道具概率
    private int DropPropsProbability=25;
    //是否掉落宝箱概率
    private int DropBoxProbability  = 10;
    //剩余数量，用于防刷
    private int RemainingNumber;

    //掉落显示文字
    private itemShowFontPre.Em_showFont m_Em_showFont;

    /// <summary>
    /// Gold amount of the latest SendNet_GETSILVER_TREE call, kept so the asynchronous reply
    /// handler can report the same amount; a second call made before the first reply arrives
    /// overwrites it.
    /// </summary>
    private int m_nAddGold;


    public XianFuPropsDB() { 
        
    }

    protected override void CheckAllDataReal()
    {
      
    }

    public override void F_GetGameDataFromServer()
    {
       
    }

    public override void F_InitData()
    {
 		
    }

    public override void F_ReSetData()
    {
      
    }
    #region 增加mp道具
    /// <summary>
    /// 增加mp道具
    /// </summary>
    public void SendNet_ADD_ENGERGY(int n_type)
    {
        // n_type goes into the query as number; the reply arrives later through
        // SendNet_ADD_ENGERGY_Delegate, so nothing here changes player state.
        CustomDelegate.ReqAsyncDelegate action = new CustomDelegate.ReqAsyncDelegate(SendNet_ADD_ENGERGY_Delegate);
        m_NetMgr.F_SendGameRequestAsync("ADD_ENGERGY&number=" + n_type.ToString(), action, null);
    }
    private void SendNet_ADD_ENGERGY_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Both mp requests share this parser, and the optional nAppDelegate runs only after the
        // player's mp has been updated.
        RecvNet_ABOUT_ENGERGY(xml);
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }
    #endregion

    #region 删除mp道具
    /// <summary>
    /// 删除mp道具
    /// </summary>
    public void SendNet_MINUS_ENGERGY()
    {
        CustomDelegate.ReqAsyncDelegate action = new CustomDelegate.ReqAsyncDelegate(SendNet_MINUS_ENGERGY_Delegate);
        m_NetMgr.F_SendGameRequestAsync("MINUS_ENGERGY" , action, null);
    }
    private void SendNet_MINUS_ENGERGY_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        RecvNet_ABOUT_ENGERGY(xml);

        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }
    #endregion

    
    //网络接收获取能量或体力包后返回的结果
    private void RecvNet_ABOUT_ENGERGY(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList errorList = doc.SelectNodes("Data/Result");

        if (errorList.Count > 0)
        {
            int temp = 0;
            // When several Result nodes arrive, each overwrites temp and RemainingNumber, so the
            // last node wins; a missing mp or Count attribute makes the indexer return null and
            // .Value throw.
            foreach (XmlNode node in errorList)
            {
                //服务器对mp加成
                temp = int.Parse(node.Attributes["mp"].Value);
                RemainingNumber = int.Parse(node.Attributes["Count"].Value);
            }
            // With no Result node this block is skipped and nothing changes; otherwise temp is
            // written as the new mp value, not added, so the server's figure replaces the local
            // one.
            m_DBMgr.m_PlayerDB.F_setPlayerMp(temp);
            m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange);
        }
    }

    #region 增加hp道具
    /// <summary>
    /// 增加hp道具
    /// </summary>
    public void SendNet_ADD_PHYSICAL(int n_type)
    {
        CustomDelegate.ReqAsyncDelegate action = new CustomDelegate.ReqAsyncDelegate(SendNet_ADD_PHYSICAL_Delegate);
        m_NetMgr.F_SendGameRequestAsync("ADD_PHYSICAL&number="+n_type.ToString(), action, null);
    }
    private void SendNet_ADD_PHYSICAL_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        RecvNet_ABOUT_PHYSICAL(xml);
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }
    #endregion

    #region  减少体力hp
    /// <summary>
    /// 减少体力hp
    /// </summary>
    public void SendNet_MINUS_PHYSICAL()
    {
        CustomDelegate.ReqAsyncDelegate action = new CustomDelegate.ReqAsyncDelegate(SendNet_MINUS_PHYSICAL_Delegate);
        m_NetMgr.F_SendGameRequestAsync("MINUS_PHYSICAL", action, null);
    }
    private void SendNet_MINUS_PHYSICAL_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        RecvNet_ABOUT_PHYSICAL(xml);

        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }
    #endregion

    //网络接收获取体力包后返回的结果
    private void RecvNet_ABOUT_PHYSICAL(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList errorList = doc.SelectNodes("Data/Result");

        if (errorList.Count > 0)
        {
            int temp = 0;
            foreach (XmlNode node in errorList)
            {
                temp = int.Parse(node.Attributes["hp"].Value);
                RemainingNumber = int.Parse(node.Attributes["Count"].Value);
            }
            m_DBMgr.m_PlayerDB.F_setPlayerHp(temp);
            m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange);
        }
    }

    #region  GETSILVER_TREE  获取银子树金币
    public void SendNet_GETSILVER_TREE(int nAddGold)
    {
        m_nAddGold = nAddGold;
        CustomDelegate.ReqAsyncDelegate action = new CustomDelegate.ReqAsyncDelegate(SendNet_MINUS_GETSILVER_TREE_Delegate);
        m_NetMgr.F_SendGameRequestAsync("GETSILVER_TREE&gold=" + m_nAddGold, action, null);
    }
    private void SendNet_MINUS_GETSILVER_TREE_Delegate(string xml, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        RecvNet_GETSILVER_TREE(xml);

        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    //网络接收获取银子树后返回的结果
    private void RecvNet_GETSILVER_TREE(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList errorList = doc.SelectNodes("Data/Result");

        if (errorList.Count > 0)
        {
            int temp = 0;
            foreach (XmlNode node in errorList)
            {
                // Unlike the mp and hp parsers, gold is set and both events fire inside the loop,
                // so each Result node triggers its own update; IsAdd_GoldNum_ByGoldTree carries
                // the amount sent with the request, not the gold attribute.
                temp = int.Parse(node.Attributes["gold"].Value);
                RemainingNumber = int.Parse(node.Attributes["Count"].Value);

                m_DBMgr.m_PlayerDB.F_setPlayerGold(temp);

                Debug.LogError("________________m_nAddGold::::::   "+m_nAddGold);
                m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.IsAdd_GoldNum_ByGoldTree, m_nAddGold);
                m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange);
            }
        }
    }
    #endregion

    /// <summary>
    /// 是否掉落道具通过剩余次数
    /// </summary>
    /// <returns></returns>
    public bool F_IsDropPropsByRemainingNumber()
    {
        // Count from the last server reply, or from F_Set_RemainingNumber, must be above zero for
        // any prop to drop; zero or a negative value blocks drops.
        if (RemainingNumber > 0)
        {
            return true;
        }

        return false;
        
    }

    public void F_Set_RemainingNumber(int nRemainNum)
    {
        RemainingNumber = nRemainNum;
    }

    /// <summary>
    /// 是否掉落宝箱
    /// </summary>
    /// <returns></returns>
    public bool F_IsDropBox()
    {
        // Boss mode never drops a box, whatever the roll.
        if (m_DBMgr.m_XianFuDB.F_getIsBossMode())
            return false;

        System.Random ro = new System.Random(Chaos_GetRandomSeed());
        // Next(0, 100) yields 0..99 and the test is <=, so with DropBoxProbability 10 the values 0
        // through 10 pass: 11 of 100 outcomes.
        int iii = ro.Next(0, 100);

        if (iii <= DropBoxProbability)
        {
            return true;
        }

        return false;
    }

    #region 加密随机数种子
    /// <summary>
   /// 加密随机数种子(定义一个函数用于产生种子) 
   /// </summary>
   /// <returns></returns>
    private static int Chaos_GetRandomSeed()
    {
        // Four bytes from the cryptographic generator become the Int32 seed for each new
        // System.Random; the seed may be negative, which the Random(int) constructor accepts.
        byte[] bytes = new byte[4];

        RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
        rng.GetBytes(bytes);
        return BitConverter.ToInt32(bytes, 0);
    }
    #endregion



    /// <summary>
    /// 随机掉落道具类型
    /// </summary>
    /// <returns></returns>
    public itemShowFontPre.Em_showFont F_DropPropsType()
    {
        // When drops are blocked, m_Em_showFont is also reset to none, so F_Get_Em_showFont
        // reports none afterwards.
        if (!m_DBMgr.m_XianFuPropsDB.F_IsDropPropsByRemainingNumber())
        {
            m_Em_showFont = itemShowFontPre.Em_showFont.none;
            return m_Em_showFont;
        }

        System.Random ro = new System.Random(Chaos_GetRandomSeed());
        // First roll, 0..999: only values up to DropPropsProbability (25) continue, 26 of 1000. A
        // miss returns none without touching m_Em_showFont, so F_Get_Em_showFont still reports the
        // previous pick.
        int iii = ro.Next(0, 1000);

        //掉落概率
        if (iii > DropPropsProbability)
        {
            return itemShowFontPre.Em_showFont.none;
        }

        //具体掉落哪个 
        ro = new System.Random(Chaos_GetRandomSeed());
        // Second roll, 0..99, picks by descending thresholds: 82-99 addMp100Percent (18), 72-81
        // addMp50Percent (10), 62-71 MinusMp10Percent (10), 44-61 addHp100Percent (18), 35-43
        // addHp50Percent (9), 25-34 MinusOneHp (10), 10-24 GoldTree (15), 0-9 none (10). For
        // example, 40 fails every test down to >= 35 and gives addHp50Percent.
        iii = ro.Next(0, 100);
        //因为神曲子弹没有特效所以不掉落   甘露子弹没有啥用也取消掉落概率

        if (iii >= 82)
        {
            m_Em_showFont = itemShowFontPre.Em_showFont.addMp100Percent;
        }
        else if (iii >= 72)
        {
            m_Em_showFont = itemShowFontPre.Em_showFont.addMp50Percent;
        }
        else if (iii >= 62)
        {
            m_Em_showFont = itemShowFontPre.Em_showFont.MinusMp10Percent;
        }
        else if (iii >= 44)
        {
            m_Em_showFont = itemShowFontPre.Em_showFont.addHp100Percent;
        }
        else if (iii >= 35)
        {
            m_Em_showFont = itemShowFontPre.Em_showFont.addHp50Percent;
        }
        else if (iii >= 25)
        {
            m_Em_showFont = itemShowFontPre.Em_showFont.MinusOneHp;
        }
        else if (iii >= 10)
        {
            m_Em_showFont = itemShowFontPre.Em_showFont.GoldTree;
        }
        else
        {
            m_Em_showFont = itemShowFontPre.Em_showFont.none;
        }

        return m_Em_showFont;
    }

    /// <summary>
    /// 获取类型   因为隐藏宝箱关卡  如果随机到的是银子树增加现金   牵扯到上传关卡接口的问题   所以这里先预算下
    /// </summary>
    /// <returns></returns>
    public itemShowFontPre.Em_showFont F_Get_Em_showFont()
    {
        // Returns the type stored by the last F_DropPropsType call that reached the blocked check
        // or the type roll, so callers can read it again without rolling.
        return m_Em_showFont;
    }
}
