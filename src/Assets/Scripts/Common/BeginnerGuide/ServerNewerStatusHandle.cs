/*
 * Fetches the beginner-guide step stored on the server, maps it onto the PlayerPrefs guide flags
 * and can report a new step back. Both response callbacks only store data and raise
 * IsGetServerNewerStatusDelegate; Update picks that flag up on a later frame, rewrites the flags,
 * calls CheckStatus and marks the status as received. The result property is shared state, holding
 * either the step read from the server or the step just sent.
 */
using UnityEngine;
using System.Xml;

public class ServerNewerStatusHandle:MonoBehaviour {
	
	protected NetManager		m_NetMgr;
	
	#region 获取服务器保存的新手状态结果
	private CustomDelegate.ReqAsyncDelegate n_GetServerNewerStatusCallFun;
	private bool IsGetServerNewerStatusDelegate=false;
	
	#endregion
	
	#region 设置服务器保存的新手状态结果
	private CustomDelegate.ReqAsyncDelegate n_SetServerNewerStatusCallFun;
	private bool IsSetServerNewerStatusDelegate=false;
	#endregion

	/// <summary>
	/// Replaced by the scene component in Awake; getInstance returns whichever instance was
	/// assigned last.
	/// </summary>
	private static ServerNewerStatusHandle handle = new ServerNewerStatusHandle();

	public static ServerNewerStatusHandle getInstance(){
		return handle;
	}

	private void Awake(){
		handle = this;
		// -1 matches none of the mapped steps, so a reply without a step leaves the PlayerPrefs
		// flags untouched.
		result = "-1";
	}

	void OnEnable()
	{
		if(m_NetMgr==null){
			m_NetMgr=GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
		}

		//开始请求之前把状态z设置为false
		BeginnerGuideMain.getInstance ().IsGetServerNewerStatus = false;

		// Waits 0.05 seconds before hiding the first guide prefab and its FingerPanel sibling.
		DelayDo.Do(0.05f,HideFirstIItem,true);
	}
	
	void HideFirstIItem()
	{
		Transform firstHand = null;

		if (BeginnerGuideMain.getInstance().guidePerfabs[0]) {
			
			firstHand = BeginnerGuideMain.getInstance().guidePerfabs[0].transform.parent.FindChild("FingerPanel");
		}
		
		if (BeginnerGuideMain.getInstance().guidePerfabs[0]) {
			
			BeginnerGuideMain.getInstance().guidePerfabs[0].SetActive(false);
		}
		
		if (firstHand) {
			
			firstHand.gameObject.SetActive(false);
		}		
	}

	void Start()
	{
		result = "-1";

		SendRequestForNewer();
	}
	
	void SendRequestForNewer()
	{
		if(n_GetServerNewerStatusCallFun==null){
			n_GetServerNewerStatusCallFun=new CustomDelegate.ReqAsyncDelegate(F_GetServerNewerStatus);
		}
		
		
		
		IsGetServerNewerStatusDelegate=false;
		
		GetNewerStatusForServer(n_GetServerNewerStatusCallFun);
	}

	/// <summary>
	/// 外部方法，在服务器上记录新手的状态
	/// </summary>
	public void F_SendRequestForNewerStorage(int step = 5)
	{
		SendRequestForNewerStorage (step);
	}

	void SendRequestForNewerStorage(int step = 5)
	{
		if(n_SetServerNewerStatusCallFun==null){
			n_SetServerNewerStatusCallFun=new CustomDelegate.ReqAsyncDelegate(F_SetServerNewerStatus);
		}
		
		IsSetServerNewerStatusDelegate=false;
		
		SetNewerStatusForServer(n_SetServerNewerStatusCallFun, step);
	}

	public string result { get; set; }

	void F_GetServerNewerStatus(string XML,CustomDelegate.AppDelegate nAppDelegate=null)
	{
		Debug.LogWarning ("GET NEWER STATUS=" + XML);
		
		XmlDocument xDoc = new XmlDocument();
		
		xDoc.LoadXml (XML);
		
		// Only the first Data/Step node's value attribute is used; with no node or an empty value,
		// result keeps its earlier value but the flag is still raised.
		XmlNodeList NodeList = xDoc.SelectNodes ("Data/Step");

		if (NodeList.Count > 0) {
			Debug.LogWarning ("LanguageNodeList[0].Value=" + NodeList[0].Attributes["value"].Value);
		}
		
		IsGetServerNewerStatusDelegate=true;
		
		if(NodeList.Count>0)
		{
			if (!string.IsNullOrEmpty(NodeList[0].Attributes["value"].Value)) {

				Debug.LogWarning("NodeList.Count = " + NodeList.Count);

				result = NodeList[0].Attributes["value"].Value;
			}
		}
	}

	void Update()
	{
		if (IsGetServerNewerStatusDelegate) {

			Debug.LogWarning("Get Server Data="+IsGetServerNewerStatusDelegate);	

			// Clearing the flag first makes each response apply once. Steps 0 to 2 map to newer 1
			// to 3; steps 3 and 4 both map to newer 4, with 3 also seeding strengthen and 4
			// dropping bossalert; step 5 sets newer 0 with strengthen 0 and bossalert 1.
			IsGetServerNewerStatusDelegate = false;

			Debug.LogWarning("result = " + result);

			//当获取到服务器的新手状态后开始设置客户端引导
			if(result == "0")
			{
				PlayerPrefs.SetInt ("newer", 1);
			}else if(result == "1")
			{
				PlayerPrefs.SetInt ("newer", 2);
			}else if(result == "2")
			{
				PlayerPrefs.SetInt ("newer", 3);
			}else if(result == "3")
			{
				PlayerPrefs.SetInt ("newer", 4);
				if(!PlayerPrefs.HasKey("strengthen"))
				{
					PlayerPrefs.SetInt("strengthen", 1);		
				}
			}else if(result == "4")
			{
				PlayerPrefs.SetInt ("newer", 4);

				if(PlayerPrefs.HasKey("bossalert"))
				{
					PlayerPrefs.DeleteKey("bossalert");
				}
			}else if(result == "5")
			{
				if(PlayerPrefs.HasKey("strengthen"))
				{
					PlayerPrefs.SetInt("strengthen",0);
				}else
				{
					PlayerPrefs.SetInt("strengthen", 0);		
				}
				
				if(!PlayerPrefs.HasKey("bossalert"))
				{
					PlayerPrefs.SetInt("bossalert",1);
				}
				PlayerPrefs.SetInt ("newer", 0);

			}

			// CheckStatus runs even when result matched no step, for example the initial -1.
			BeginnerGuideMain.getInstance ().CheckStatus ();	

			//走完判断之后设置为true
			BeginnerGuideMain.getInstance ().IsGetServerNewerStatus = true;
		}
	}

	void F_SetServerNewerStatus(string XML,CustomDelegate.AppDelegate nAppDelegate=null)
	{
		Debug.LogWarning("返回新手设置的结果"+XML);

		// Raising the read flag makes Update re-apply the mapping for the step just sent.
		IsGetServerNewerStatusDelegate=true;

		// result here is the step stored by SetNewerStatusForServer, so with the default step 5
		// int.Parse gives 5 and isBeginner is cleared.
		if (int.Parse (result) >= 4) {

			BeginnerGuideMain.getInstance().isBeginner=false;
		}
	}

	public void GetNewerStatusForServer(CustomDelegate.ReqAsyncDelegate nDelegate)
	{
		m_NetMgr.F_SendGameRequestAsync ("GET_GAME_GUIDE_STEP", nDelegate, null, false, 0, true);
	}
	
	public void SetNewerStatusForServer(CustomDelegate.ReqAsyncDelegate nDelegate, int step = 5)
	{
		// Stored before the request goes out so the set callback and Update see the sent step.
		result = step.ToString ();
		
		m_NetMgr.F_SendGameRequestAsync ("RECORD_GAME_GUIDE_STEP&step=" + step, nDelegate, null, false, 0, true);
	}
}
