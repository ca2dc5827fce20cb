/*
 * Backs a settings screen: it sends password-change and suggestion-feedback requests through the
 * scene's NetManager and keeps the parsed replies for later reads. The request body is set first
 * with F_SetPostValue and then F_SendAsyncReqest sends it. When the reply arrives, the stored
 * handler parses its XML into a list and then calls the caller's callback, so the getters hold
 * fresh data only once that callback runs. Separately, Update polls the player database each frame
 * to show a masked phone number or the bind-phone button.
 */
using UnityEngine;
using System.Xml;
using System.Collections;

public class SettingNetManager : MonoBehaviour {
    public enum SettingNetReqType {
        ModifyPassWord = 0,
        SuggestionFeedback = 1,
    }
    private NetManager n_NetManager;
    /// <summary>
    /// Appended as-is to the command prefix in F_SendAsyncReqest; if it was never set, the null
    /// concatenates as an empty string and only the prefix is sent.
    /// </summary>
    private string n_PostValue;
    //委托
    private CustomDelegate.ReqAsyncDelegate n_ModifyPassWordDelegate;
    private CustomDelegate.ReqAsyncDelegate n_SuggestionFeedbackDelegate;

    //存储返回数据
    private ArrayList n_ModifyPassWordDataArr;
    private ArrayList n_SuggestFeedbackDataArr;

    //绑定电话按钮
    public GameObject nBindPhoneNum_Btn;
    //显示电话名
    public UILabel n_PhoneNum_Label;
    //Alert
    private AlertMgr n_AlertManager;
    public GameObject n_Box_BindPhoneNumberDlg_Prefab;

    //DataBaseManager
    private DBManager n_DBManager;

    /// <summary>
    /// Stays empty until a phone number is found; once it holds the masked text, Update stops
    /// changing the button and label.
    /// </summary>
    private string nPhoneNum = string.Empty;

	void Start ()
    {
        //找NetManager组件
        if (n_NetManager == null)
        {
            // Start finds both managers by tag, so objects tagged NetManager and DBManager must
            // exist when this component starts.
            n_NetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
        }

        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }

        //现在只有绑定电话一个按钮，但是电话已经绑定则关闭
        nBindPhoneNum_Btn.SetActive(false);
    }

    private void BindPhoneNum_btn()
    {
        if (n_AlertManager == null)
        {
            // The alert manager is looked up lazily, on the first click, from the object tagged
            // EventManager.
            n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }
        n_AlertManager.F_ShowAlert(n_Box_BindPhoneNumberDlg_Prefab, string.Empty, null, null,string.Empty);
    }
	//（整个界面统一处理）
	public void F_SendAsyncReqest(SettingNetManager.SettingNetReqType ReqType, CustomDelegate.AppDelegate nAppDelegate = null)
	{
		switch(ReqType)
		{
		case SettingNetReqType.ModifyPassWord:
			if(n_ModifyPassWordDelegate == null)
			{
				n_ModifyPassWordDelegate = F_GetRequest_ModifyPassWordData;
			}
            if (nAppDelegate != null)
            {
                n_NetManager.F_SendGameRequestAsync("MODIFY_PASSWORD" + n_PostValue, n_ModifyPassWordDelegate, nAppDelegate);
            }
            else
            {
                n_NetManager.F_SendGameRequestAsync("MODIFY_PASSWORD" + n_PostValue, n_ModifyPassWordDelegate, null);
            }
			break;
		case SettingNetReqType.SuggestionFeedback:
            if (n_SuggestionFeedbackDelegate == null)
			{
                n_SuggestionFeedbackDelegate = F_GetRequest_SuggestionFeedbackData;
			}
            if (nAppDelegate != null)
            {
                n_NetManager.F_SendGameRequestAsync("SEND_SUGGESTION" + n_PostValue, n_SuggestionFeedbackDelegate, nAppDelegate);
            }
            else
            {
                n_NetManager.F_SendGameRequestAsync("SEND_SUGGESTION" + n_PostValue, n_SuggestionFeedbackDelegate, null);
            }
			break;
		default:
			break;
		}
	}

    /// <summary>
    /// Replaces the stored list with the parsed Result values, then runs the caller's callback so
    /// that F_GetModifyPassWordData returns the new data.
    /// </summary>
    private void F_GetRequest_ModifyPassWordData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (n_ModifyPassWordDataArr == null)
        {
            n_ModifyPassWordDataArr = new ArrayList();
        }
        else
        {
            n_ModifyPassWordDataArr.Clear();
        }
        n_ModifyPassWordDataArr = F_ParserXML(XML,"/Data/Text",SettingNetReqType.ModifyPassWord);
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    /// <summary>
    /// Like the password handler, this rebuilds its list from the reply and then fires the
    /// callback.
    /// </summary>
    private void F_GetRequest_SuggestionFeedbackData(string XML, CustomDelegate.AppDelegate nAppDelegate = null)
    {
        if (n_SuggestFeedbackDataArr == null)
        {
            n_SuggestFeedbackDataArr = new ArrayList();
        }
        else
        {
            n_SuggestFeedbackDataArr.Clear();
        }
        n_SuggestFeedbackDataArr = F_ParserXML(XML, "/Data/Row", SettingNetReqType.ModifyPassWord);
        if (nAppDelegate != null)
        {
            nAppDelegate();
        }
    }

    public void F_SetPostValue(string PostValue)
    {
        n_PostValue = PostValue;
    }

    public ArrayList F_GetModifyPassWordData()
    {
        return n_ModifyPassWordDataArr;
    }

    public ArrayList F_GetSuggestFeedbackData()
    {
        return n_SuggestFeedbackDataArr;
    }

    /// <summary>
    /// LoadXml throws on malformed XML. Only the ModifyPassWord parse type adds items, reading each
    /// matched node's Result attribute, so any other type returns an empty list. A matched node
    /// without that attribute throws.
    /// </summary>
    private ArrayList F_ParserXML(string XML, string TagPath ,SettingNetReqType n_ParserXMLType)
    {
        ArrayList tmpNameArr = new ArrayList();
        XmlDocument nXMLDoc=new XmlDocument();
        nXMLDoc.LoadXml(XML);
        XmlNodeList node = nXMLDoc.SelectNodes(TagPath);
        if (node != null)
        {
            if (node.Count > 0)
            {
                foreach (XmlNode child in node)
                {
                    switch (n_ParserXMLType)
                    {
                        case SettingNetReqType.ModifyPassWord:
                            {
                                tmpNameArr.Add(child.Attributes["Result"].Value);
                                break;
                            }
                    }
                    
                }
            }
        }
        else
        {
            Debug.Log("当前收到空数据包，SettingNetManager或者网络有问题！");
        }
        return tmpNameArr;
    }

    private void Update()
    {
        // The phone number is masked by keeping characters 0-2 and 8-10, so it needs at least 11
        // characters; for example, 12345678901 is shown as 123*****901.
        if (n_DBManager.m_PlayerDB.F_getUserPhoneNum() != string.Empty && nPhoneNum == string.Empty)
        {
            nBindPhoneNum_Btn.SetActive(false);
            nPhoneNum = n_DBManager.m_PlayerDB.F_getUserPhoneNum();
            char[] array = nPhoneNum.ToCharArray();
            nPhoneNum = "" + array[0];
            nPhoneNum += array[1];
            nPhoneNum += array[2];
            nPhoneNum += "*****";
            nPhoneNum += array[8];
            nPhoneNum += array[9];
            nPhoneNum += array[10];
            n_PhoneNum_Label.text = nPhoneNum;
        }
        else if(nPhoneNum == string.Empty)
        {
            nBindPhoneNum_Btn.SetActive(true);
        }
    }
}
