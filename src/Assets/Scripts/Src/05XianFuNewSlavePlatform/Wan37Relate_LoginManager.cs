/*
 * Handles a login from the 37wan platform. F_LoginSuccessFunction sends the device token to the
 * server. F_GetServerDataForRequest parses the XML reply into a seven-field account record and a
 * server list, then calls the app delegate, which only raises n_GetLoginDataNetStatus. On the next
 * Update that sees the flag, the record is written into LoginDB, the server list is handed to
 * GameDataManager and the service button action runs. The flag is the only handoff between the
 * response handler and Update, and the two ArrayLists are shared state between them.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class Wan37Relate_LoginManager : MonoBehaviour {
	public GameDataManager 				n_GameDataManager;
	public LoginUIButtonFunctionManager	n_LoginUIButtonFunctionManager;
	
	private DBManager					n_DBManager;
	private NetManager					n_NetManager;
	private CustomDelegate.ReqAsyncDelegate		n_GetServerDataDelegate;
    private CustomDelegate.AppDelegate			n_GetServerDataAppDelegate;
	private ArrayList					n_LoginDataArr;
	private ArrayList					n_ServiceDataArr;
	/// <summary>
	/// Raised by F_GetServerDataNetStatus and cleared by Update, so each reply is processed at most
	/// once.
	/// </summary>
	private bool						n_GetLoginDataNetStatus;
	
	void Start()
	{
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_NetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
	}
	
	void Update()
	{
		if(n_GetLoginDataNetStatus == true)
		{
			n_GetLoginDataNetStatus = false;
			// Needs at least one parsed Row; extra rows append further groups of seven, and only
			// the first group is read.
			if(n_LoginDataArr == null || n_LoginDataArr.Count < 7)
			{
				return;
			}
			// Indices follow the append order in F_ParserXML: 0 nickname, 1 account, 2 password, 5
			// sessionId, 6 isUpdatedPassword.
			n_DBManager.m_LoginDB.F_SetLastGamePlayerAccount(n_LoginDataArr[1].ToString());
			if(n_DBManager.m_LoginDB.F_CheckDataStatus("LoginDB", n_LoginDataArr[1].ToString()) == true)
            {
				n_DBManager.m_LoginDB.F_Get91LoginInfoForAccount(n_LoginDataArr[1].ToString());
				Debug.Log("1");
			}else{
				n_DBManager.m_LoginDB.GetLoginInfoInSQL();
				// A 14-field login record is built; only nickname, account, password and sessionId
				// come from the reply, and the rest are fixed strings.
				string[] p_TempArr = { n_LoginDataArr[0].ToString(), n_LoginDataArr[1].ToString(), n_LoginDataArr[2].ToString(), "0", 
										"0", "0", n_LoginDataArr[5].ToString(), "1", "1",
										"0", "0", "0", "0", "0"};
				n_DBManager.m_LoginDB.F_SetLoginValue(p_TempArr);
				n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.UpdatePassWord,
				                                            F_GetNetData(n_LoginDataArr[6].ToString()));
				Debug.Log("2");
			}
			n_DBManager.m_LoginDB.F_SetLoginUIN(n_DBManager.m_DeviceFun.getPlayerID().ToString());
			n_DBManager.m_LoginDB.F_SetSessionID(n_DBManager.m_DeviceFun.getGameSessionID());

			Debug.Log("3");
			
			// This runs after the device session ID is set, so the stored session ID ends up being
			// the one from the XML.
			n_DBManager.m_LoginDB.F_SetSessionID(n_LoginDataArr[5].ToString());
			n_GameDataManager.F_SetServerDataArr(n_ServiceDataArr);
			//封停登入交由登入系统处理
			n_LoginUIButtonFunctionManager.F_ButtonFunction(LoginUIButtonFunctionManager.ButtonID.ServiceButton, 0);
            Debug.Log("Go Game");

		}
	}
	
	private void F_LoginSuccessFunction()
	{
		if (n_GetServerDataDelegate == null)
        {
            n_GetServerDataDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetServerDataForRequest);
        }
		
		if (n_GetServerDataAppDelegate == null)
        {
            n_GetServerDataAppDelegate = new CustomDelegate.AppDelegate(F_GetServerDataNetStatus);
        }
		string PA = "&token="+ n_DBManager.m_DeviceFun.F_Get37WanToken();
		// Both delegates are created once and reused; the first handles the XML and the second
		// sets the Update flag.
		n_NetManager.F_SendLoginRequestAsync("CHECK_37WAN_LOGIN"+PA, n_GetServerDataDelegate, n_GetServerDataAppDelegate, false);
        Debug.Log("Login Success");
	}
	
	private void F_GetServerDataForRequest(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
	{
		Debug.Log("XML received");
		// Both arrays are cleared before parsing, so data from an earlier reply never mixes with
		// the new one.
		if(n_LoginDataArr == null)
		{
			n_LoginDataArr = new ArrayList();
		}else{
			n_LoginDataArr.Clear();
		}
		
		if(n_ServiceDataArr == null)
		{
			n_ServiceDataArr = new ArrayList();
		}else{
			n_ServiceDataArr.Clear();
		}
		
        XmlDocument xmlDocument = new XmlDocument();
        // Setting XmlResolver to null stops the parser from fetching external resources referenced
        // in the XML.
        xmlDocument.XmlResolver = null;
        xmlDocument.LoadXml(XML);
		XmlNodeList resultData = xmlDocument.SelectNodes("/Data/result");
		
        // When a result node is present, no Row or Server is parsed, so Update finds too few
        // fields and returns early.
        if (resultData != null && resultData.Count > 0)
		{
			F_ParserXML(XML, "/Data/result", 2);

        }
        else
        {
			F_ParserXML(XML, "/Data/Row");
			F_ParserXML(XML, "Data/Server", 1);
		}
		
		if(nAppDelegate != null)
		{
			nAppDelegate();
		}
	}
	
	private void F_ParserXML(string XML, string TagPath, int nParserType = 0)
	{
		XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.XmlResolver = null;
        xmlDocument.LoadXml(XML);
        XmlNodeList xmlNodeList = xmlDocument.SelectNodes(TagPath);
		if(xmlNodeList != null)
        {
            if (xmlNodeList.Count > 0)
            {
				switch(nParserType)
				{
					case 0:
			        	
	                	foreach (XmlNode item in xmlNodeList)
	                	{
	                		// The order of these Adds sets the indices Update reads.
	                		n_LoginDataArr.Add(F_GetNetData(item, "nickname"));
							n_LoginDataArr.Add(F_GetNetData(item, "account"));
							n_LoginDataArr.Add(F_GetNetData(item, "password"));
							n_LoginDataArr.Add(F_GetNetData(item, "email"));
							n_LoginDataArr.Add(F_GetNetData(item, "microBlog"));
							n_LoginDataArr.Add(F_GetNetData(item, "sessionId"));
							n_LoginDataArr.Add(F_GetNetData(item, "isUpdatedPassword"));
							
	                	}
						break;
					case 1:
	
						foreach (XmlNode item in xmlNodeList)
						{
							GameDataManager.ServerData p_tempServerData = new GameDataManager.ServerData();
							p_tempServerData.n_ServerIP = F_GetNetData(item, "ip");
							p_tempServerData.n_ServerName = F_GetNetData(item, "name");
							p_tempServerData.n_ServerPort = F_GetNetData(item, "port");
							// A missing status attribute gives an empty string, which int.Parse
							// rejects with an exception; the number indexes
							// GameDataManager.ServerStatus.
							int p_ServerStatusIndex = int.Parse(F_GetNetData(item, "status"));
							p_tempServerData.n_ServerStatus = GameObject.FindGameObjectWithTag("LoginPanelManager").GetComponent<GameDataManager>().ServerStatus[p_ServerStatusIndex];
							n_ServiceDataArr.Add(p_tempServerData);

						}
						break;
					case 2:
						foreach (XmlNode item in xmlNodeList)
						{
						}
						break;
				}
            }
        }
        else
        {
            Debug.Log("当前收到空数据包，Login91_LoginUI_Manager或者网络有问题");
        }
	}
	
	private void F_GetServerDataNetStatus()
	{
		n_GetLoginDataNetStatus = true;
	}
	
	//返回bool值
	private bool F_GetNetData(string nKey)
	{
		bool p_tempBool = false;
		// Only the exact lowercase "true" yields true; "True" or "1" yield false.
		if(nKey == "true")
		{
			p_tempBool = true;
		}
		return p_tempBool;
	}
	//返回string值
	private string F_GetNetData(XmlNode nXmlNode, string nKey)
	{
		// Returns an empty string when the attribute is absent.
		string p_tempData = string.Empty;
		if(nXmlNode.Attributes[nKey] != null && nXmlNode.Attributes[nKey].Value != null)
		{
			p_tempData = nXmlNode.Attributes[nKey].Value;
		}
		return p_tempData;
	}
}
