/*
 * Handles the confirm button of the 91 nickname screen. OnClick checks the first input status of
 * the dialog, then either sends UPDATE_NICKNAME with the typed text or shows tip string 70. The
 * reply callback collects the Result attribute of each /Data/Text node and sets a flag. Update
 * polls that flag. On "1" it stores the name in LoginDB and switches from CMMsgUI to GameUI. On
 * "0" it shows tip string 69. Start resolves the managers through scene tags, so those tagged
 * objects must exist before a click.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System;

public class Login91_ModifyNickNameUI_Button : MonoBehaviour {
    private LoginUIButtonManager n_LoginUIButtonManager;        //  LoginUIButton管理器
    private GamePanelManager n_GamePanelManamager;              //  游戏面板管理器
    private DBManager n_DBManager;                              //  数据库管理器
    private NetManager n_NetManager;                            //网络管理器

    /// <summary>
    /// Created on the first accepted click and reused after that.
    /// </summary>
    private CustomDelegate.ReqAsyncDelegate n_ModifyNamePassWordButtonFunctionReqDelegate;  //网络连接实例化
    /// <summary>
    /// One Result string per /Data/Text node. Update only reads entry 0.
    /// </summary>
    private ArrayList n_ModifyNamePassWordButtonDataArr;    //获取其它类（UI文件，或者其它类）Arr
    /// <summary>
    /// Set to true by the reply callback once parsing is done. Update clears it.
    /// </summary>
    private bool n_ModifyNamePassWordButtonFunctionNetStatus;   //获取该函数的网络运行状态

    /// <summary>
    /// Template passed to InitTipsManager.F_InitTips for both error tips.
    /// </summary>
    public GameObject n_TipsPrefab;
    private InitTipsManager n_InitTipsManager;

    #region  系统函数

    void Start()
    {
        // Each reference is looked up only if it was not already assigned. A missing tagged object
        // makes GetComponent throw NullReferenceException.
        if (n_GamePanelManamager == null)
        {
            n_GamePanelManamager = GameObject.FindGameObjectWithTag("LoginPanelManager").GetComponent<GamePanelManager>();
        }
        if (n_LoginUIButtonManager == null)
        {
            n_LoginUIButtonManager = GameObject.FindGameObjectWithTag("LoginPanelManager").GetComponent<LoginUIButtonManager>();
        }
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (n_InitTipsManager == null)
        {
            n_InitTipsManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>();
        }
        if (n_NetManager == null)
        {
            n_NetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
        }

    }

    void Update()
    {
        if (n_ModifyNamePassWordButtonFunctionNetStatus)
        {
            // Cleared first so that each reply is handled once.
            n_ModifyNamePassWordButtonFunctionNetStatus = false;

            GameObject tmpModifyNickNameUI = n_GamePanelManamager.Login91ModifyNameUI;       //修改昵称界面
            // A reply with no /Data/Text node leaves the list empty, and reading index 0 then
            // throws ArgumentOutOfRangeException.
            string tttString = n_ModifyNamePassWordButtonDataArr[0].ToString();

            if (tttString.Equals("1"))
            {
                GameObject x_InputName = tmpModifyNickNameUI.GetComponent<CMMsgUIManager>().
                    GetComponentInChildren<CMMsgBoxPanelManager>().n_InputName;

                // The stored name is read from the input field when the reply is handled, not
                // taken from the text that was sent.
                n_DBManager.m_LoginDB.F_SetLoginValue(LoginDB.LoginDataType.Name, x_InputName.GetComponent<UIInput>().text);
                n_LoginUIButtonManager.F_SelectChangeUI(GamePanelManager.LoginUIType.GameUI,
                     GamePanelManager.LoginUIType.CMMsgUI);
            }
            else if (tttString.Equals("0"))
            {
                // Values other than "1" and "0" show nothing.
                n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(69), -130, false, null);
            }
        }
    }
    #endregion

    #region  系统自定义函数

    /// <summary>
    /// 按钮响应时，游戏界面UI的跳转功能函数
    /// </summary>
    void OnClick()
    {        
        GameObject tmpModifyNickNameUI = n_GamePanelManamager.Login91ModifyNameUI;       //修改昵称界面
        bool[] tmpB = tmpModifyNickNameUI.GetComponent<CMMsgUIManager>().F_GetInputStatus();

        GameObject x_InputName = tmpModifyNickNameUI.GetComponent<CMMsgUIManager>().
        GetComponentInChildren<CMMsgBoxPanelManager>().n_InputName;

        // Entry 0 of F_GetInputStatus is the name-field check. Any further content checks are left
        // to the server.
        if (tmpB[0] )       //名字不为空，客户端不进行检查，服务器端才进行检查
        {
            if (n_ModifyNamePassWordButtonFunctionReqDelegate == null)
            {
                n_ModifyNamePassWordButtonFunctionReqDelegate = F_GetModifyNameButtonFunctionRequestData;
            }

            // No app delegate is passed, so the reply callback raises the Update flag itself.
            n_NetManager.F_SendGameRequestAsync("UPDATE_NICKNAME&nickname=" + x_InputName.GetComponent<UIInput>().text,
                n_ModifyNamePassWordButtonFunctionReqDelegate, null, false);
        }
        else
        {
            n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(70), -130, false, null);
        }
    }

    /// <summary>
    /// 相当于Post请求
    /// </summary>
    ///	输入参数：XML ：需要解析的XML，TagPath:需要解析的Tag路径
    ///	返回参数：void 
    void F_GetModifyNameButtonFunctionRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Reused between replies and emptied so that the previous Result is never read again.
        if (n_ModifyNamePassWordButtonDataArr == null)
        {
            n_ModifyNamePassWordButtonDataArr = new ArrayList();
        }
        else
        {
            n_ModifyNamePassWordButtonDataArr.Clear();
        }

        //创建文档对象
        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.XmlResolver = null;
        //加载XML文档
        XmlDoc.LoadXml(XML);
        //获得指定路径下的节点            
        XmlNodeList tmpNodeList = XmlDoc.SelectNodes("/Data/Text");
        if (tmpNodeList != null)
        {
            if (tmpNodeList.Count > 0)
            {
                foreach (XmlNode tmpNode in tmpNodeList)
                {
                    n_ModifyNamePassWordButtonDataArr.Add(F_GetNetData(tmpNode, "Result"));                   
                }
            }
        }
        else
        {
            Debug.Log("当前收到空数据包，Login91_ModifyNickNameUI_Button或者网络有问题。");
        }
        //设置网络通信状态
        n_ModifyNamePassWordButtonFunctionNetStatus = true;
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
        string nRetString = string.Empty;
        // Gives an empty string when the attribute is absent.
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

        // Only the exact, case-sensitive "true" gives true.
        if (nKey == "true")
        {
            nRetValue = true;
        }

        return nRetValue;
    }

    #endregion
}
