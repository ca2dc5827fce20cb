/*
 * Builds the activity center's scrolling content. Type 2 replaces the task rows with a single
 * activation-code panel. Any other type requests task status from the server, and once the
 * callback raises a flag, Update rebuilds one row per task whose status is 1, 2 or 3. Activation
 * codes arrive by message from the panel and are sent to the server. The XML reply fills reward
 * fields and a message string, which Update shows either as text on the panel or as a reward
 * dialog. Network callbacks set flags and data, and Update turns them into scene changes on a
 * later frame.
 */
using System;
using UnityEngine;
using System.Collections; 
using System.Collections.Generic; 
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;

public class ActivityCenter_MainMgr : MonoBehaviour {
	public GameObject TaskItemPanel;
	public GameObject prefab_TaskItem;
	public GameObject prefab_ActivityNumPanel;
    public GameObject Prefab_ExchangeAwardDialog;
	private GameObject m_ActivityNumPanel;
    private DBManager script_DBManager;
    /// <summary>
    /// Task status by task id, reread from the task DB on every rebuild; each key must also exist
    /// in Dic_TaskConfigDB, or the indexer throws KeyNotFoundException in task_Dic.
    /// </summary>
    private Dictionary<int, TaskDB.TaskStatus> Dic_TaskDB;
	private Dictionary<int , TaskConfigDB.TaskConfigBasic> Dic_TaskConfigDB;
	private CustomDelegate.AppDelegate n_AppDelegate;
	private CustomDelegate.ReqAsyncDelegate n_ActivationAsyncDelegate;
	/// <summary>
	/// Raised by F_NetFinish when the task-status request completes; Update clears it and rebuilds
	/// the rows.
	/// </summary>
	private bool b_NetFinish = false;
	
	private int Type = 2;
    /// <summary>
    /// Task rows in creation order, so a row's index here equals the position number given to it by
    /// F_setTaskPosNum.
    /// </summary>
    private ArrayList Arr_taskItem = new ArrayList();
	
	public GameObject nNotTaskTipObj;
    /// <summary>
    /// A non-empty value is an error text for the activation panel; an empty value when
    /// n_ExchangeSuccess is raised means a reward dialog is shown instead.
    /// </summary>
    private string n_ReturnMsgStr = string.Empty;
    private string nStrReturn = string.Empty;
    /// <summary>
    /// Up to three reward goods from the last activation reply; slots left at count 0 are skipped
    /// when the dialog is filled.
    /// </summary>
    private int[] nAwardConfigId = new int[3];
    private int[] nAwardCount = new int[3];
    /// <summary>
    /// Raised for every activation outcome, success or error; Update tells them apart by whether
    /// n_ReturnMsgStr is empty.
    /// </summary>
    private bool n_ExchangeSuccess = false;
    void Start () 
	{
        for (int i = 0; i < 3; i++)
        {
            nAwardConfigId[i] = 0;
            nAwardCount[i] = 0;
        }
        // The view opens on the task list, which also runs FindDB before any other method needs
        // script_DBManager.
        F_RefreshView(1);
	}

    ////////公共方法
    #region
	
	void Update ()
	{
        if (b_NetFinish)
        {
            // Cleared before rebuilding so one callback produces exactly one rebuild.
            b_NetFinish = false;
            task_Dic();
        }

        if(n_ExchangeSuccess)
        {
            if (n_ReturnMsgStr.Length > 0)
            {
                if (m_ActivityNumPanel != null)
                {
                    // Only the activation panel carries Activation_Btn; if the panel no longer
                    // exists, the message is dropped but still cleared.
                    m_ActivityNumPanel.GetComponent<Activation_Btn>().SetMessageReturn(n_ReturnMsgStr);
                }
                n_ReturnMsgStr = string.Empty;
            }
            else
            {
                // Success path: a new dialog is parented here at local z -670 with unit scale and
                // given the gain summary from nStrReturn.
                GameObject obj = Instantiate(Prefab_ExchangeAwardDialog) as GameObject;
                obj.transform.parent = this.transform;
                obj.transform.localScale = new Vector3(1f, 1f, 1f);
                obj.transform.localPosition = new Vector3(0f, 0f, -670f);
                obj.GetComponent<ExchangeAwardDialogSp>().SetReturnStr(nStrReturn);
                for(int i=0; i<3; i++)
                {
                    // Only slots with a positive count are passed, so a reply without goods yields
                    // a dialog showing just the summary text.
                    if (nAwardCount[i] > 0)
                    {
                        obj.GetComponent<ExchangeAwardDialogSp>().SetGoodsValue(i, nAwardConfigId[i], nAwardCount[i]);
                    }
                }
            }
            n_ExchangeSuccess = false;

        }
    }
	
	private void FindDB()
	{
        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
	}

	/// <summary>
	///  当调用TagPanel 的时候 方便修改一下ClipRange
	/// </summary>
	public void F_resetGameObjClipRange ()
	{
		//只有处于默认位置的时候
		if(base.GetComponent<UIPanel>().clipRange.y == -30.3f)
		{
			base.GetComponent<UIPanel>().clipRange = new Vector4(0,-30.3f,605,614.9f);
		}
	}

    /// <summary>
    /// cur 下面排列的所有TaskItem 都进行Open或者Close 操作时 对每个Item设置相应参数
    /// </summary>
    /// <param name="nCurTaskPosNum"></param>
    /// <param name="IsOpen"></param>
    public void F_setOtherTaskItemByOpenOrClose(int nCurTaskPosNum, bool IsOpen)
    {
        float yOffset = 0;
        // nCurTaskPosNum is the toggled row's index in Arr_taskItem; a value outside the list
        // throws.
        GameObject merdoc = (GameObject)Arr_taskItem[nCurTaskPosNum];
        // The row's background type decides how far it grows or shrinks when opened or closed.
        switch (merdoc.GetComponent<TaskItem>().F_GetM_EM_UIContainBg())
        {
            case TaskItem.EM_UIContainBg.RwFont:
                yOffset = 42f;
                break;
            case TaskItem.EM_UIContainBg.RwFontAndRwPic:
                yOffset = 79f;
                break;
            case TaskItem.EM_UIContainBg.RwPic:
                yOffset = 73f;
                break;
            case TaskItem.EM_UIContainBg.tagPicAndRwFont:
                yOffset = 72f;
                break;
            case TaskItem.EM_UIContainBg.tagPicAndRwFontAndRwPic:
                yOffset = 107f;
                break;
            case TaskItem.EM_UIContainBg.tagPicAndRwPic:
                yOffset = 100f;
                break;
            default:
                // An unknown background type leaves yOffset at 0, so no row moves.
                Debug.LogError(0);
                break;
        }
        //如果打开则减一下 反之
        if (IsOpen)
        {
            // Example: opening a RwPic row gives -73, so every later row moves down 73 units;
            // closing the same row moves them back up 73.
            yOffset = Mathf.Abs(yOffset) * -1;
        }
        else
        {
            yOffset = Mathf.Abs(yOffset);
        }

        // Only rows after the toggled one move; rows above keep their positions.
        for (int i = nCurTaskPosNum + 1; i < Arr_taskItem.Count; i++)
        {
            GameObject obj = Arr_taskItem[i] as GameObject;
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y + yOffset,
                           obj.transform.localPosition.z);
            F_resetGameObjClipRange();
        }

    }

    public void F_RefreshView(int nType)
	{
        // Looks up script_DBManager on first use; both branches below and later callbacks depend
        // on it.
        FindDB();
		Type = nType;
		if (Type == 2) 
		{
			nNotTaskTipObj.SetActive(false);
			// An existing panel is left as is, so repeated clicks on the activation tab do not
			// recreate it.
			if (m_ActivityNumPanel!=null) 
			{
				return;
			}
			// Task rows are destroyed and the list cleared, so F_getItemCount returns 0 while the
			// panel is shown.
			for (int i=0; i<Arr_taskItem.Count; i++) 
			{
				DestroyObject((GameObject)Arr_taskItem[i]);
			}
			Arr_taskItem.Clear();
			
			m_ActivityNumPanel = Instantiate(prefab_ActivityNumPanel) as GameObject;
			m_ActivityNumPanel.transform.parent = TaskItemPanel.transform;
			m_ActivityNumPanel.transform.localScale = new Vector3(1,1,1);		
		    m_ActivityNumPanel.transform.localPosition = new Vector3(0,0,0);
			
			// Returns the draggable panel to its start so the new content is not left scrolled
			// away.
			GetComponent<UIDraggablePanel>().ResetPosition();
			return;
		}
		
		// The no-task tip stays visible until task_Dic creates at least one row.
		nNotTaskTipObj.SetActive(true);
		
        // Built once and reused for every task-status request.
        if (n_AppDelegate==null)
        {
            n_AppDelegate = new CustomDelegate.AppDelegate(F_NetFinish);
        }

        // The reply is not read here; task_Dic reads m_Dic_Task after F_NetFinish raises the flag.
        script_DBManager.m_TaskDB.F_SendMsg_ForGetTaskStatus(nType, n_AppDelegate);
	}
	
	////按任务ID给任务添加
    private void task_Dic()
    {

        // Old rows are destroyed before new ones are built, so switching tabs does not stack rows.
        for (int i=0; i<Arr_taskItem.Count; i++) {
            DestroyObject((GameObject)Arr_taskItem[i]);
        }

		if (m_ActivityNumPanel!=null) 
		{
			// Destroying at once makes m_ActivityNumPanel compare equal to null right away, so a
			// later switch to type 2 creates a new panel.
			DestroyImmediate(m_ActivityNumPanel);
		}
		
        Arr_taskItem.Clear();
        int n = 0;
        string str_Title = string.Empty;
        string str_Tag = string.Empty;
        string str_Nrmsg = string.Empty;
        string str = string.Empty;
		Dic_TaskDB = script_DBManager.m_TaskDB.m_Dic_Task;
		Dic_TaskConfigDB = script_DBManager.m_ConfigDB.m_TaskConfigDB.F_getDic_TaskConfigBasic();
		
		Dictionary<int, TaskDB.TaskStatus>.Enumerator dic = Dic_TaskDB.GetEnumerator();
		
		while (dic.MoveNext()) 
		{
			KeyValuePair<int, TaskDB.TaskStatus> i = dic.Current;
			// Only tasks with status 1, 2 or 3 get a row; other statuses are skipped.
			if (i.Value.Status == 3 || i.Value.Status == 1 || i.Value.Status == 2) 
			{
				///TaskItem实物化
		        GameObject obj = Instantiate(prefab_TaskItem) as GameObject;
				str_Title = script_DBManager.F_GetStrById(Dic_TaskConfigDB[i.Key].titleStrId);
		        str_Tag = script_DBManager.F_GetStrById(Dic_TaskConfigDB[i.Key].tagStrId);
		        str_Nrmsg = script_DBManager.F_GetStrById(Dic_TaskConfigDB[i.Key].contentStrId);
				
				
				///组建一句话
				str = str_Title + "@" + str_Tag + "@" + str_Nrmsg + "@" + Dic_TaskConfigDB[i.Key].m_ComTask_Id[1] + "@" +
				0 + "@" + Dic_TaskConfigDB[i.Key].m_ComTask_Count[1] + "@" + 
				Dic_TaskConfigDB[i.Key].m_ComTask_Id[2] + "@" + 
				0 + "@" + // 任务现值
				Dic_TaskConfigDB[i.Key].m_ComTask_Count[2] + "@" + 
				Dic_TaskConfigDB[i.Key].m_ComTask_Id[3] + "@" + 
				0 + "@" + // 任务现值
				Dic_TaskConfigDB[i.Key].m_ComTask_Count[3] + "@" + 
		        Dic_TaskConfigDB[i.Key].rwExp + "@" + Dic_TaskConfigDB[i.Key].rwGold + "@" + Dic_TaskConfigDB[i.Key].rwCash + "@" +
				Dic_TaskConfigDB[i.Key].m_RwTask_Id[1] + "@" + Dic_TaskConfigDB[i.Key].m_RwTask_Count[1] + "@" +
				Dic_TaskConfigDB[i.Key].m_RwTask_Id[2] + "@" + Dic_TaskConfigDB[i.Key].m_RwTask_Count[2] + "@" +
				Dic_TaskConfigDB[i.Key].m_RwTask_Id[3] + "@" + Dic_TaskConfigDB[i.Key].m_RwTask_Count[3] + "@" +
				i.Key;
				
				
				obj.GetComponent<TaskItem>().F_initTaskItem(str);
				// The raw status number is cast to EM_TaskDB_Status to choose the row's right-hand
				// button.
				obj.GetComponent<TaskItem>().F_SetButtonRight((EM_TaskDB_Status)Dic_TaskDB[i.Key].Status);
				// Rows are stacked 110 units apart from y = -30: the third shown row (n = 2) sits
				// at -30 - 220 = -250.
				obj.transform.parent = TaskItemPanel.transform;
				///设置起始参考点
				obj.transform.localPosition = new Vector3(0,-30-110*n,0);
				///创建时候给 每个Item 一个数字
				obj.GetComponent<TaskItem>().F_setTaskPosNum(n);
				obj.transform.localScale = new Vector3(1,1,1);
                // This background type is what F_setOtherTaskItemByOpenOrClose maps to an
                // open/close height.
                obj.GetComponent<TaskItem>().F_SetM_EM_UIContainBg((TaskItem.EM_UIContainBg)Dic_TaskConfigDB[i.Key].UIBgType);
				Arr_taskItem.Add(obj);
				// n counts only created rows, so skipped tasks leave no gaps in positions or
				// indices.
				n++;
			}
			// The tip is hidden as soon as one row exists.
			if (Arr_taskItem.Count>0) {
				nNotTaskTipObj.SetActive(false);
			}
		
		}
		
		GetComponent<UIDraggablePanel>().ResetPosition();
    }

	public int F_getItemCount()
	{
		return Arr_taskItem.Count;
	}

    /// <summary>
    /// Returns the type last passed to F_RefreshView.
    /// </summary>
    public int F_getnType()
    {
        return Type;
    }

	private void F_NetFinish()
	{
		// Only raises the flag; the rebuild waits for the next Update.
		b_NetFinish = true;
	}
	
	
	/// <summary>
	/// Reached by SendMessage from Activation_Btn with the input text. Empty input is answered
	/// locally with a prompt and no request; any other text is sent to the server as typed.
	/// </summary>
	private void Click_Activation_Btn(string _ActiveNumber)
	{
		if(_ActiveNumber.Length == 0)
		{
			n_ReturnMsgStr = "请输入15位激活码!";
            n_ExchangeSuccess = true;
			return;
		}
		
		if(n_ActivationAsyncDelegate == null)
		{
			n_ActivationAsyncDelegate = new CustomDelegate.ReqAsyncDelegate(F_GetActivtionFinish);
		}
		
		// script_DBManager is set by F_RefreshView, which Start calls, so this relies on Start
		// having run.
		script_DBManager.m_TaskDB.F_SendActivation_ForServer(_ActiveNumber,n_ActivationAsyncDelegate);
		
	}
	
	/// <summary>
	/// Parses the activation reply. A Data/Result value of 0 means success, 1 means the code does
	/// not exist, 2 means this gift type was already claimed, and any other value means the code
	/// has expired.
	/// </summary>
	private void F_GetActivtionFinish(string xml,CustomDelegate.AppDelegate nAppDelegate = null)
	{
		XmlDocument xmlDoc = new XmlDocument()  ; 
		// With no resolver, external DTDs and entities in the reply are not fetched.
		xmlDoc.XmlResolver = null;
		
        xmlDoc.LoadXml(xml);
		
		XmlNodeList ResultNodeLst = xmlDoc.SelectNodes("Data/Result");
		
		if(ResultNodeLst.Count > 0)
		{
			
			foreach(XmlNode node in ResultNodeLst)
			{
				// A missing or non-numeric value attribute throws here, and the callback ends
				// without raising n_ExchangeSuccess.
				if(int.Parse(node.Attributes["value"].Value)==0)
				{
					
					XmlNodeList PlayerInfoLst = xmlDoc.SelectNodes("Data/PlayerInfo");
					
					if(PlayerInfoLst.Count > 0)
					{
						foreach(XmlNode nodeInfo in PlayerInfoLst)
						{
							
							int _playerExp = int.Parse(nodeInfo.Attributes["exp"].Value);
							int _playerGold = int.Parse(nodeInfo.Attributes["gold"].Value);
							int _playerCash = int.Parse(nodeInfo.Attributes["money"].Value);
							
							int _playerAddExp = int.Parse(nodeInfo.Attributes["addexp"].Value);
							int _playerAddGold = int.Parse(nodeInfo.Attributes["addgold"].Value);
							int _playerAddCash = int.Parse(nodeInfo.Attributes["addmoney"].Value);

                            nStrReturn = "经验： " + _playerAddExp + "   金钱： " + _playerAddGold + "    元宝：" + _playerAddCash; 

							// Absolute totals from the reply are stored first, then the gained
							// amounts go through the F_Change* methods; nStrReturn above holds the
							// gains for the reward dialog.
							script_DBManager.m_PlayerDB.F_setPlayerGold(_playerGold);
							script_DBManager.m_PlayerDB.F_setPlayerCash(_playerCash);
							script_DBManager.m_PlayerDB.F_setPlayerExp(_playerExp);
							
							script_DBManager.m_PlayerDB.F_ChangePlayerGold(_playerAddGold);
							script_DBManager.m_PlayerDB.F_ChangePlayerCash(_playerAddCash);
							script_DBManager.m_PlayerDB.F_ChangePlayerExp(_playerAddExp);
						}
					}
					
					// Slots are cleared so rewards from an earlier exchange do not carry over into
					// this one.
					for (int j = 0; j < 3; j++)
					{
						nAwardConfigId[j] = 0;
						nAwardCount[j] = 0;
					}
					
					PlayerInfoLst = xmlDoc.SelectNodes("Data/Goods");
					if(PlayerInfoLst.Count > 0)
					{
                        // Goods fill slots in document order; a fourth Goods node would index past
                        // the three-slot arrays and throw.
                        int k = 0;
						foreach(XmlNode nodeInfo in PlayerInfoLst)
						{
							nAwardConfigId[k] = int.Parse(nodeInfo.Attributes["configId"].Value);
                            nAwardCount[k] = int.Parse(nodeInfo.Attributes["count"].Value);
                            k++;
						}
					}
				}
				else if(int.Parse(node.Attributes["value"].Value)==1)
				{
					n_ReturnMsgStr = "激活码不存在，请重新输入!";
				}
                else if (int.Parse(node.Attributes["value"].Value) == 2)
                {
                    n_ReturnMsgStr = "您已领取过该类型礼包，请重新输入!";
                }
				else
				{
					n_ReturnMsgStr = "激活码已过期，请重新输入!";
				}
                // Raised once per Result node, after any outcome, so Update shows either the
                // message or the dialog.
                n_ExchangeSuccess = true;

            }
		}
		
	}
	
	#endregion
}
