/*
 * Runs the 91 login flow. HandleEventMsg receives the login_91 result dictionary and decides
 * between F_LoginGame, which sends CHECK_91_LOGIN with the stored UIN and session ID, and
 * F_GuestRegister. The reply goes to F_GetServerDataForRequest. It parses either an errorCode or
 * the account row plus server list into shared fields, then calls F_GetServerDataNetStatus to
 * raise a flag. Update polls that flag. It stores the account in LoginDB, hands the server list to
 * GameDataManager and fires the ServiceButton action, or registers a guest when errorCode is "11".
 * n_beLoginStatus, set by HandleEventMsg, gates the storing step in Update.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml;
using UnityEngine;
///
///   账号登录91管理
///	  警告：整个游戏的登录入游戏功能的管理器。
/// 
public class Login91_LoginUI_Manager : EventHandler
{
    public LoginUIButtonManager n_LoginUIButtonManager;     //  LoginUIButton管理器
    public GameDataManager n_GameDataManager;               //  游戏数据管理器
    /// <summary>
    /// Called from Update with ButtonID.ServiceButton once the login reply has been applied.
    /// </summary>
    public LoginUIButtonFunctionManager n_LoginUIButtonFunctionManager;     //按钮功能函数

    /// <summary>
    /// Set to true by F_GetServerDataNetStatus after a reply has been fully parsed. Update consumes
    /// it and clears it.
    /// </summary>
    private bool n_GetLoginDataNetStatus;   //  获取登录界面的数据网络状态
    /// <summary>
    /// Created on the first F_LoginGame call and reused on later requests.
    /// </summary>
    private CustomDelegate.ReqAsyncDelegate n_GetServerDataDelegate;        //  网络连接实例化请求消息
    private CustomDelegate.AppDelegate n_GetServerDataAppDelegate;  //  网络连接实例化回调中传的参数
    /// <summary>
    /// Flat list. Each /Data/Row appends seven strings in this order: nickname, account, password,
    /// email, microBlog, sessionId, isUpdatedPassword. Update reads indices 0, 1, 2, 5 and 6 of the
    /// first row. A missing attribute is stored as an empty string.
    /// </summary>
    private ArrayList n_LoginDataArr;  //  获取其它类，类的数据Arr
    /// <summary>
    /// One GameDataManager.ServerData per /Data/Server node, in document order.
    /// </summary>
    private ArrayList n_ServiceDataArr;  //  获取服务器的数据Arr
    /// <summary>
    /// The errorCode from a /Data/result reply. It is reset to empty before each parse, so empty
    /// means a normal account reply.
    /// </summary>
    private string n_GuessLoginResult;  // 用来判断去注册新账号

    /// <summary>
    /// True after a "1" result in HandleEventMsg and false after any other result. Update stores
    /// the account data only while it is true, then clears it, so one successful event feeds at
    /// most one stored reply.
    /// </summary>
    private bool n_beLoginStatus;   //用来判断登陆是否被拒绝

    #region  系统函数
	///<summary>
	///  Raises the start event.
	///</summary>
    void Start()
    {
        // Subscribes to login_91 so that HandleEventMsg receives it. OnDestroy removes the
        // subscription.
        F_RegisterForEvent();
    }

	///<summary>
	///  Raises the update event.
	///</summary>
    void Update()
    {
        if (n_GetLoginDataNetStatus)
        {
            // Cleared before handling, so each parsed reply is processed in only one frame.
            n_GetLoginDataNetStatus = false;

            // Empty when the reply had no /Data/result node, or when that node's errorCode was
            // missing or empty.
            if (n_GuessLoginResult.Equals(string.Empty))
            {
                if(n_beLoginStatus)
                {
                    n_beLoginStatus = false;

                    // Index 1 is the account attribute of the first Row.
                    m_DBMgr.m_LoginDB.F_SetLastGamePlayerAccount(n_LoginDataArr[1].ToString());
                    
                    
                    // An account already in the local LoginDB loads its saved record. Otherwise a
                    // new record is built from the reply.
                    if(m_DBMgr.m_LoginDB.F_CheckDataStatus("LoginDB", n_LoginDataArr[1].ToString()))  //如果账号存在
                    {
                        m_DBMgr.m_LoginDB.F_Get91LoginInfoForAccount(n_LoginDataArr[1].ToString());
                    }
                    else
                    {
                        m_DBMgr.m_LoginDB.GetLoginInfoInSQL();    //  获取登陆的数据库相关的数据
                        
                        // Positional 14-value record. Slots 0–2 are nickname, account and password
                        // from the reply, slot 6 is the reply's sessionId (index 5), and the
                        // remaining slots are fixed defaults. Moving a value shifts the field it
                        // lands in.
                        string[] tmpArr = { n_LoginDataArr[0].ToString(), n_LoginDataArr[1].ToString(), n_LoginDataArr[2].ToString(),
                     "0", "0", "0", n_LoginDataArr[5].ToString(), "1" ,"1", "0", "0", "0", "0", "0" };

                        m_DBMgr.m_LoginDB.F_SetLoginValue(tmpArr);
                        
                        // Index 6 is isUpdatedPassword. Only the exact string "true" becomes true.
                        m_DBMgr.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.UpdatePassWord, F_GetNetData(n_LoginDataArr[6].ToString()));
                    }
                    m_DBMgr.m_LoginDB.F_SetLoginUIN(m_DBMgr.m_DeviceFun.getPlayerID().ToString());//这两句应付单机网游
                    m_DBMgr.m_LoginDB.F_SetSessionID(m_DBMgr.m_DeviceFun.getGameSessionID());//这两句应付单机网游

                    // Runs after the device session ID set on the line above, so the sessionId
                    // from the reply (index 5) is applied last.
                    m_DBMgr.m_LoginDB.F_SetSessionID(n_LoginDataArr[5].ToString());

                    // Login91_CreateServiceItemManager builds its item list from this array in its
                    // Start.
                    n_GameDataManager.F_SetServerDataArr(n_ServiceDataArr);

                    n_LoginUIButtonFunctionManager.F_ButtonFunction(LoginUIButtonFunctionManager.ButtonID.ServiceButton, 0);
                }
            }
            else if(n_GuessLoginResult.Equals("11"))//登陆条件判断为错误登陆账号，去注册为新账号
            {
                // Other non-empty error codes fall through and nothing happens.
                F_GuestRegister();
            }
        }
    }

    ///	 相当于消息中心，所有外部的消息都由此发出。
	///<summary>
	///  Networks the callback.
	///</summary>
	///<param name="EventId">
	///  Event identifier.
	///</param>
	///<param name="Parameter1">
	///  Parameter1.
	///</param>
	///<param name="Parameter2">
	///  Parameter2.
	///</param>
	public override void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (EventId == EM_GAMEEVENT.login_91)
        {            
            // Parameter1 must be a Dictionary<string, string>, or the cast throws
            // InvalidCastException.
            Dictionary<string, string> tmpDataDic = (Dictionary<string, string>)Parameter1;
            if (tmpDataDic.ContainsKey("result"))
            {
                // Only the string "1" counts as success. A missing "result" key does nothing at
                // all.
                if (tmpDataDic["result"].Equals("1"))    //用户登录成功
                {
                    n_beLoginStatus = true;
                    
                    // m_strLoginCount must parse as an integer, or int.Parse throws
                    // FormatException. A negative count skips every status check and goes to
                    // F_LoginGame at the else branch. With a count of 0 or more,
                    // AccountLoginStatus "1" logs in, and "0" falls through to GuestLoginStatus. A
                    // missing key or any other value does nothing, even though n_beLoginStatus is
                    // already true.
                    if (int.Parse(m_DBMgr.m_LoginDB.F_GetLoginValue().m_strLoginCount)>= 0)  //判断是否为游客登陆
                    {
                        if (tmpDataDic.ContainsKey("AccountLoginStatus"))   //用户登陆成功，是否绑定账号登陆
                        {
                            if (tmpDataDic["AccountLoginStatus"].Equals("1"))  //账号登陆正确
                            {
                                F_LoginGame();
                            }
                            else if (tmpDataDic["AccountLoginStatus"].Equals("0"))   //账号登陆错误，是否绑定机器游客
                            {
                                if (tmpDataDic.ContainsKey("GuestLoginStatus"))
                                {
                                    if (tmpDataDic["GuestLoginStatus"].Equals("1"))  //机器游客登陆正确
                                    {
                                        F_LoginGame();
                                    }
                                    else if (tmpDataDic["GuestLoginStatus"].Equals("0")) //机器游客登陆错误，注册机器游客
                                    {
                                        // Example: AccountLoginStatus "0" and GuestLoginStatus "0"
                                        // with a count of 0 lead to F_LoginGame, while the same
                                        // statuses with a count of 2 open guest registration.
                                        if (int.Parse(m_DBMgr.m_LoginDB.F_GetLoginValue().m_strLoginCount) >= 1)
                                        {   //打开机器游客注册页面
                                            F_GuestRegister();
                                        }
                                        else
                                        {
                                            F_LoginGame();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        F_LoginGame();
                    }
                }
                else  //用户登录失败
                {
                    n_beLoginStatus = false;
                    Debug.Log("Error");
                }
            }
        }
    }

    void OnDestroy()
    {
        // Matches the registration made in Start.
        UnregisterNetEvent(EM_GAMEEVENT.login_91);
    }
    #endregion

    #region  系统自定义函数
    void F_RegisterForEvent()
    {
        RegisterEventHandle(EM_GAMEEVENT.login_91);
    }

    /// <summary>
    /// 相当于Post请求
    /// </summary>
    ///	输入参数：XML ：需要解析的XML，TagPath:需要解析的Tag路径
    ///	返回参数：void  
    void F_GetServerDataForRequest(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Both arrays are reused across replies and emptied first, so earlier rows cannot shift
        // the indices Update reads.
        if (n_LoginDataArr == null)
        {
            n_LoginDataArr = new ArrayList();
        }
        else
        {
            n_LoginDataArr.Clear();
        }
        if (n_ServiceDataArr == null)
        {
            n_ServiceDataArr = new ArrayList();
        }
        else
        {
            n_ServiceDataArr.Clear();
        }

        //放在注册回调之前
        n_GuessLoginResult = string.Empty;

        XmlDocument XmlDoc = new XmlDocument();
        // A null resolver keeps LoadXml from fetching external DTDs or entities.
        XmlDoc.XmlResolver = null;
        XmlDoc.LoadXml(XML);        
        // A reply that contains /Data/result is treated as an error reply. Only errorCode is read,
        // and both arrays stay empty.
        XmlNodeList tmpNodeList = XmlDoc.SelectNodes("/Data/result");  //判断该节点是否存在，为了请求游客账号创建
        if (tmpNodeList != null && tmpNodeList.Count > 0)
        {
            F_ParserXML(XML, "/Data/result", 2);
        }
        else
        {
            F_ParserXML(XML, "/Data/Row"); //标准的XPath路径:比如 ："/Data/Row"
            // Relative to the document node, "Data/Server" selects the same nodes as
            // "/Data/Server".
            F_ParserXML(XML, "Data/Server", 1); //另一个Tag
        }        

        //放在最后一句，让外部触发消息，把游客账号创建。
        if (nAppDelegate != null)
        {
            // Runs only after parsing is done, so the flag that F_GetServerDataNetStatus raises
            // never comes before the data is filled in.
            nAppDelegate();
        }
    }

    ///	输入参数：XML ：需要解析的XML，TagPath:需要解析的Tag路径
    ///	返回参数：void 
    void F_ParserXML(string XML, string TagPath, int nParserType = 0)
    {
        //创建文档对象
        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.XmlResolver = null;
        //加载XML文档
        XmlDoc.LoadXml(XML);
        //获得指定路径下的节点            
        XmlNodeList tmpNodeList = XmlDoc.SelectNodes(TagPath);

        if (tmpNodeList != null)
        {
            if (tmpNodeList.Count > 0)
            {
                switch (nParserType)
                {
                    case 0:
                        // Two Row nodes would give 14 entries. Update only uses the first seven.
                        foreach (XmlNode tmpNode in tmpNodeList)
                        {
                            n_LoginDataArr.Add(F_GetNetData(tmpNode, "nickname"));
                            n_LoginDataArr.Add(F_GetNetData(tmpNode, "account"));
                            n_LoginDataArr.Add(F_GetNetData(tmpNode, "password"));
                            n_LoginDataArr.Add(F_GetNetData(tmpNode, "email"));
                            n_LoginDataArr.Add(F_GetNetData(tmpNode, "microBlog"));
                            n_LoginDataArr.Add(F_GetNetData(tmpNode, "sessionId"));
                            n_LoginDataArr.Add(F_GetNetData(tmpNode, "isUpdatedPassword"));
                        }
                        break;
                    case 1:
                        foreach (XmlNode tmpNode in tmpNodeList)
                        {
                            GameDataManager.ServerData tmpServerData = new GameDataManager.ServerData();

                            tmpServerData.n_ServerIP = F_GetNetData(tmpNode, "ip");
                            tmpServerData.n_ServerName = F_GetNetData(tmpNode, "name");
                            tmpServerData.n_ServerPort = F_GetNetData(tmpNode, "port");

                            // The status attribute is an index into GameDataManager.ServerStatus,
                            // found through the LoginPanelManager tag. A missing status gives an
                            // empty string, and int.Parse throws on it. An index beyond the array
                            // throws as well.
                            int ttStatus = int.Parse(F_GetNetData(tmpNode, "status"));

                            tmpServerData.n_ServerStatus = GameObject.FindGameObjectWithTag("LoginPanelManager").
                                GetComponent<GameDataManager>().ServerStatus[ttStatus];

                            n_ServiceDataArr.Add(tmpServerData);
                        }
                        break;
                    case 2:
                        foreach (XmlNode tmpNode in tmpNodeList)
                        {
                            // If there are several result nodes, the last one's errorCode wins.
                            n_GuessLoginResult = F_GetNetData(tmpNode, "errorCode");
                        }
                        break;
                }                
            }
        }
        else    //解析节点出错
        {
            Debug.Log("当前收到空数据包，Login91_LoginUI_Manager或者网络有问题。");
        }
    }

    /// <summary>
    /// 网络线程获得数据的状态
    /// </summary>
    void F_GetServerDataNetStatus()
    {
        n_GetLoginDataNetStatus = true;
    }

	///<summary>
	///  Gets the net data.
	///</summary>
	///<returns>
	///  The net data.
	///</returns>
	///<param name='nXmlNode'>
	///  If set to <c>true</c> n xml node.
	///</param>
	///<param name='nKey'>
	///  If set to <c>true</c> n key.
	///</param>
	private string F_GetNetData(XmlNode nXmlNode, string nKey)
    {
        // Returns the attribute value, or an empty string when the attribute is absent, so a
        // missing field looks the same as an empty one.
        string nRetString = string.Empty;

        if (nXmlNode.Attributes[nKey] != null && nXmlNode.Attributes[nKey].Value != null)
        {
            nRetString = nXmlNode.Attributes[nKey].Value;
        }

        return nRetString;
    }

    /// <summary>
    /// 对服务器发来的数据string进行处理，变为bool类型
    /// </summary>
    /// <param name="nKey"></param>
    /// <returns></returns>
    private bool F_GetNetData(string nKey)
    {
        bool nRetValue = false;

        // Case-sensitive exact match, so "True" or "1" returns false.
        if (nKey == "true")
        {
            nRetValue = true;
        }

        return nRetValue;
    }


    void F_LoginGame()
    {
        // UIN and session ID are refreshed from the device before they are read back into the
        // query string below.
        m_DBMgr.m_LoginDB.F_SetLoginUIN(m_DBMgr.m_DeviceFun.getPlayerID().ToString());
        m_DBMgr.m_LoginDB.F_SetSessionID(m_DBMgr.m_DeviceFun.getGameSessionID());

        //发送登陆服务器请求
        if (n_GetServerDataDelegate == null)
        {
            n_GetServerDataDelegate = F_GetServerDataForRequest;
        }
        if (n_GetServerDataAppDelegate == null)
        {
            n_GetServerDataAppDelegate = F_GetServerDataNetStatus;
        }

        string MyParemeter = "&uin=" + m_DBMgr.m_LoginDB.F_GetLoginValue().m_strUIN +
            "&sessionId=" + m_DBMgr.m_LoginDB.F_GetLoginValue().m_strSessionID;

        // The reply goes to F_GetServerDataForRequest, which then calls F_GetServerDataNetStatus
        // to raise the Update flag.
        m_NetMgr.F_SendLoginRequestAsync("CHECK_91_LOGIN" + MyParemeter,
               n_GetServerDataDelegate, n_GetServerDataAppDelegate, false);      
    }

    //机器游客注册
    void F_GuestRegister()
    {
        m_DBMgr.m_DeviceFun.GuestRegist();         
    }

    #endregion
}
