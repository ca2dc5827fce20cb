/*
 * Fills the nickname input of the modify-name window with a random name from the server, then
 * checks that name with the server. A click sends GET_NICKNAME, and its callback parses the Name
 * attributes into a list and raises a flag. On a later frame Update writes the first name into the
 * input and checks its characters; if they pass, it sends CHECK_NICKNAME. That reply is parsed the
 * same way, and Update either sets the Name input status or shows a tip. Start must run before
 * OnClick, because it looks up the managers by tag.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System.Xml;
using System;

public class Login91_ModifyNickNameUI_RandomNameButton : MonoBehaviour
{   
    private CustomDelegate.ReqAsyncDelegate n_RandomNameFunctionReqDelegate;  //随机取名网络连接实例化
    private bool n_RandomNameButtonFunctionNetStatus;   //获取该函数的网络运行状态
    private ArrayList n_RandomNameButtonDataArr;        //获取随机名字Arr

    private CustomDelegate.ReqAsyncDelegate n_CheckNameFunctionReqDelegate;  //检查姓名是否重名网络连接实例化
    private bool n_CheckNameFunctionNetStatus;         //获取该函数的网络运行状态
    private ArrayList n_CheckNameDataArr;               //获取检查姓名是否重名Arr

    private LoginUIButtonManager n_LoginUIButtonManager;        //  LoginUIButton管理器
    private GamePanelManager n_GamePanelManamager;              //  游戏面板管理器
    private DBManager n_DBManager;                              //  数据库管理器
    private NetManager n_NetManager;                            //网络管理器

    public GameObject n_TipsPrefab;
    private InitTipsManager n_InitTipsManager;

    #region  系统函数
    void Start()
    {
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
        if (n_NetManager == null)
        {
            n_NetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
        }
        if (n_InitTipsManager == null)
        {
            n_InitTipsManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>();
        }
    }

    void Update()
    {
        // Each flag is cleared before its data is used, so each reply is handled once.
        if (n_RandomNameButtonFunctionNetStatus)
        {
            n_RandomNameButtonFunctionNetStatus = false;

            GameObject tmpModifyNickNameUI = n_GamePanelManamager.Login91ModifyNameUI;       //修改昵称界面
           
            // Only the first name in the reply is used. An empty reply changes nothing and sends
            // no check.
            if (n_RandomNameButtonDataArr != null && n_RandomNameButtonDataArr.Count > 0)
            {               
                tmpModifyNickNameUI.GetComponentInChildren<CMMsgBoxPanelManager> ().
                    n_InputName.GetComponent<UIInput>().text = n_RandomNameButtonDataArr[0].ToString();

                // A name with other characters, such as a space or punctuation, is not sent to the
                // server; tip string 15 is shown instead.
                if (F_CheckUserNameString(n_RandomNameButtonDataArr[0].ToString()))
                {
                    if (n_CheckNameFunctionReqDelegate == null)
                    {
                        // Created once and reused for every check.
                        n_CheckNameFunctionReqDelegate = F_GetCheckNameButtonFunctionRequestData;
                    }
                    n_NetManager.F_SendGameRequestAsync("CHECK_NICKNAME&nickname=" +
                            n_RandomNameButtonDataArr[0].ToString(), n_CheckNameFunctionReqDelegate, null, false);
                }
                else
                {
                    n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(15), -130, false, null);
                }
            }
        }
        if (n_CheckNameFunctionNetStatus)
        {
            n_CheckNameFunctionNetStatus = false;

            // Only the first Result value counts. "1" sets the Name input status to true; any
            // other value shows tip string 16.
            string tttString = n_CheckNameDataArr[0].ToString();

            if (tttString.Equals("1"))
            {
                GameObject tmpModifyNickNameUI = n_GamePanelManamager.Login91ModifyNameUI;       //修改昵称界面
                tmpModifyNickNameUI.GetComponent<CMMsgUIManager>().F_SetInputStatus(InputStatusManager.InputStatusType.Name, true);
                
            }
            else
            {
                n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(16), -130, false, null);
            }
        }
    }
    #endregion

    #region  系统自定义函数

    /// <summary>
    /// 随机取名按钮功能函数
    /// </summary>
    void OnClick()
    {
        //发送网络请求
        if (n_RandomNameFunctionReqDelegate == null)
        {
            n_RandomNameFunctionReqDelegate = F_GetRandomNameButtonFunctionRequestData;
        }
        n_NetManager.F_SendGameRequestAsync("GET_NICKNAME", n_RandomNameFunctionReqDelegate, null, false);
    }
    /// <summary>
    /// 相当于Post请求
    /// </summary>
    ///	输入参数：XML ：需要解析的XML，TagPath:需要解析的Tag路径
    ///	返回参数：void 
    void F_GetRandomNameButtonFunctionRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Cleared on every reply, so the list holds only the latest names.
        if (n_RandomNameButtonDataArr == null)
        {
            n_RandomNameButtonDataArr = new ArrayList();
        }
        else
        {
            n_RandomNameButtonDataArr.Clear();
        }

        //创建文档对象
        XmlDocument XmlDoc = new XmlDocument();
        // With a null resolver, the parser does not fetch external resources such as a DTD.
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
                    // A Text node without a Name attribute adds an empty string.
                    n_RandomNameButtonDataArr.Add(F_GetNetData(tmpNode, "Name"));                   
                }
            }
        }
        else
        {
            Debug.Log("当前收到空数据包，可能是没有卡牌或者网络有问题。");
        }

        //设置网络通信状态
        n_RandomNameButtonFunctionNetStatus = true;
    }



    /// <summary>
    ///  相当于Post请求
    /// </summary>
    /// <param name="XML"></param>
    ///	输入参数：XML ：需要解析的XML，TagPath:需要解析的Tag路径
    ///	返回参数：void 
    void F_GetCheckNameButtonFunctionRequestData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (n_CheckNameDataArr == null)
        {
            n_CheckNameDataArr = new ArrayList();
        }
        else
        {
            n_CheckNameDataArr.Clear();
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
            foreach (XmlNode tmpNode in tmpNodeList)
            {
                n_CheckNameDataArr.Add(F_GetNetData(tmpNode, "Result"));
            }
        }
        else
        {
            Debug.Log("当前收到空数据包，Login91_ModifyNickNameUI_RandomNameButton或者网络有问题。");
        }
        //设置网络通信状态
        n_CheckNameFunctionNetStatus = true;
    }

    /// <summary>
    /// 用正则表达式检查名字
    /// </summary>
    /// <param name="UserName"></param>
    /// <returns></returns>
    protected bool F_CheckUserNameString(string UserName)
    {
        bool nReturnValue = false;      //默认为false

        // Accepts one or more ASCII letters, digits, underscores or characters from U+4E00 to
        // U+9FA5. The + makes an empty string fail.
        string nMyStr = @"^[a-zA-Z0-9_\u4e00-\u9fa5]+$";

        Regex tmpRegexStr = new Regex(nMyStr);
        if (tmpRegexStr.IsMatch(UserName))
        {
            nReturnValue = true;
        }

        return nReturnValue;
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
        // Returns the attribute's value, or an empty string when the node lacks that attribute.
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
        // Only the exact lowercase "true" gives true; "True", "1" and null all give false.
        bool nRetValue = false;

        if (nKey == "true")
        {
            nRetValue = true;
        }

        return nRetValue;
    }
    #endregion

}
