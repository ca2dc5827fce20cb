/*
 * Drives the server-item button on the 91 server-selection screen. OnClick looks up this item's
 * ServerData by the index Login91_CreateServiceItemManager assigned. It points NetManager at that
 * server's IP and port, sets the account and session from LoginDB, and sends FIRST_LOGIN_CHECK.
 * The reply callback parses the first-login fields into an array and sets a flag. Update then
 * saves the nickname and chooses the next screen from the guide and nickname flags. Every switch
 * leaves Login91SelectServerUI.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

/// <summary>
/// windows登录界面的“LoginServerItem_“预制体Button按钮脚本，作用是根据所选服务器的IP、Port，Account获得游戏基础数据
/// </summary>
public class Login91_SelectServerItemButton : MonoBehaviour
{
    private CustomDelegate.ReqAsyncDelegate n_SelectServiceFunctionReqDelegate;    //获取基本游戏数据网络连接实例化
    /// <summary>
    /// Five strings per /Data/Row: isUpdateNickname, isGetFirstCard, GameGuideSecenID,
    /// GameGuideStep, nickname.
    /// </summary>
    private ArrayList n_SelectServiceButtonDataArr;     //获取基本游戏数据Arr
    /// <summary>
    /// Set to true by the reply callback after parsing. Update consumes it.
    /// </summary>
    private bool n_SelectServiceButtonFunctionNetStatus;    //获取基本游戏数据网络运行状态

    private DBManager n_DBManager;          //数据库
    private NetManager n_NetManager;        //管理网络通信管理器
    private LoginUIButtonManager n_LoginUIButtonManager;        //UI切换管理器
    private GameDataManager n_GameDataManager;  // 游戏数据管理器

    #region  系统函数

    void Start()
    {
        // All references are looked up unconditionally through tags, so each tagged object must
        // exist when the item starts.
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_NetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
        n_LoginUIButtonManager = GameObject.FindGameObjectWithTag("LoginPanelManager").GetComponent<LoginUIButtonManager>();
        n_GameDataManager = GameObject.FindGameObjectWithTag("LoginPanelManager").GetComponent<GameDataManager>();
    }

    void Update()
    {
        if (n_SelectServiceButtonFunctionNetStatus)
        {
            // Cleared first so that one reply is handled once.
            n_SelectServiceButtonFunctionNetStatus = false;

            // Index 4 is the nickname. A reply without a Row leaves the list empty, and this read
            // throws ArgumentOutOfRangeException.
            n_DBManager.m_LoginDB.F_SetLoginValue(LoginDB.LoginDataType.Name, n_SelectServiceButtonDataArr[4].ToString());
            
            //是否已修改昵称
            bool t_serviceTag = F_GetNetData(n_SelectServiceButtonDataArr[0].ToString());
            //是否已获得第一张卡牌
            bool t_finisedGuide = F_GetNetData(n_SelectServiceButtonDataArr[1].ToString());

            // isGetFirstCard decides first and isUpdateNickname second. Example: "true" and
            // "false" go to SelectCharaterUI whatever the nickname flag is. "true" and "true" go
            // to GameUI, and "false" and "true" go to Login91ModifyNameUI.
            if (t_finisedGuide)
            {
                if (t_serviceTag)    //已修改昵称，跳转到进入界面
                {
                    n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.GameUI,
                        GamePanelManager.LoginUIType.Login91SelectServerUI);
                }
                else    //未修改昵称，跳转至修改昵称界面
                {
                    n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.Login91ModifyNameUI,
                    GamePanelManager.LoginUIType.Login91SelectServerUI);
                }
            }
            else    //跳转至第一抽卡界面
            {
                n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.SelectCharaterUI,
                 GamePanelManager.LoginUIType.Login91SelectServerUI);
            }
        }
    }
    #endregion

    #region  系统自定义函数
    /// <summary>
    /// 按钮响应时，LoginServerItem_"*" 预制体包含的UI跳转功能函数
    /// </summary>
    void OnClick()
    {
        ArrayList n_KeyArr = n_GameDataManager.F_GetServerDataArr();
        // n_ItemID indexes the same array that was used when the items were built. The element
        // must be a ServerData, or the cast throws.
        GameDataManager.ServerData _tmpData = (GameDataManager.ServerData)n_KeyArr[GetComponent<ServiceItemManager>().n_ItemID];

        // IP and port are set before the request is sent.
        n_NetManager.F_SetGameServerIP(_tmpData.n_ServerIP);
        n_NetManager.F_SetGameServerPort(_tmpData.n_ServerPort);
        //再次设置账号和session
        n_NetManager.F_SetGameAccount(n_DBManager.m_LoginDB.F_GetLoginValue().m_strAccount);
        n_NetManager.F_SetGameSessionID(n_DBManager.m_LoginDB.F_GetLoginValue().m_strSessionID);
        //发送网络请求
        if (n_SelectServiceFunctionReqDelegate == null)
        {
            n_SelectServiceFunctionReqDelegate = F_GetSelectServiceButtonFunctionRequestData;
        }
        // No app delegate is passed, so the callback sets the Update flag itself.
        n_NetManager.F_SendGameRequestAsync("FIRST_LOGIN_CHECK",
            n_SelectServiceFunctionReqDelegate, null, false);
    }

    /// <summary>
    /// 相当于Post请求
    /// </summary>
    ///	输入参数：XML ：需要解析的XML，TagPath:需要解析的Tag路径
    ///	返回参数：void 
    void F_GetSelectServiceButtonFunctionRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (n_SelectServiceButtonDataArr == null)
        {
            n_SelectServiceButtonDataArr = new ArrayList();
        }
        else
        {
            n_SelectServiceButtonDataArr.Clear();
        }

        // Row is parsed first, so its five fields occupy indices 0–4, the positions Update reads.
        F_ParserXML(XML, "/Data/Row", 0);
        F_ParserXML(XML, "/Data/GuideStatus", 1);

        //设置网络通信状态
        n_SelectServiceButtonFunctionNetStatus = true;
    }

    void F_ParserXML(string XML, string TagPath, int nTag = 0)
    {
        //创建文档对象
        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.XmlResolver = null;
        //加载XML文档
        XmlDoc.LoadXml(XML);
        //获得指定路径下的节点

        XmlNodeList tmpNodeList = XmlDoc.SelectNodes(TagPath);

        // Every matching node is visited, so a second Row would append five more entries after
        // indices 0–4.
        if (tmpNodeList != null)
        {
            foreach (XmlNode tmpNode in tmpNodeList)
            {
                if (nTag == 0)
                {
                    n_SelectServiceButtonDataArr.Add(F_GetNetData(tmpNode, "isUpdateNickname"));
                    n_SelectServiceButtonDataArr.Add(F_GetNetData(tmpNode, "isGetFirstCard"));
                    n_SelectServiceButtonDataArr.Add(F_GetNetData(tmpNode, "GameGuideSecenID"));
                    n_SelectServiceButtonDataArr.Add(F_GetNetData(tmpNode, "GameGuideStep"));
                    n_SelectServiceButtonDataArr.Add(F_GetNetData(tmpNode, "nickname"));
                }
                else if (nTag == 1)
                {

                }
            }
        }
        else
        {
            Debug.Log("当前收到空数据包，Login91_SelectServerItemButton或者网络有问题。");
        }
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
        // Returns an empty string for a missing attribute, which the bool overload then turns into
        // false.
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

        // Only the exact, case-sensitive "true" counts. "True", "1" and an empty string all give
        // false.
        if (nKey == "true")
        {
            nRetValue = true;
        }

        return nRetValue;
    }




    #endregion
}
