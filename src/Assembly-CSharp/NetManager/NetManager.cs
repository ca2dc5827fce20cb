/*
 * Sends HTTP POST requests through Unity's WWW to three endpoints: a login base and a resource
 * base taken from an environment variable, and a game server whose address and session fields are
 * set by earlier calls. Blocking calls spin until the WWW finishes. Async calls run as coroutines
 * that pass the response text and the follow-up callback to a parser delegate, or raise a TryAgain
 * event on error. Coroutines requested from other threads are queued and started in Update on the
 * main thread. Downloads write the bytes to disk, unzip archives, and report through events and
 * callbacks.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

/// <summary>
/// 网络管理: 向登录服务器, 游戏服务器, 资源服务器发送请求 (HTTP POST "method=命令&参数"),
/// 异步请求的返回在主线程交给 ReqAsyncDelegate(xml, AppDelegate), 由解析函数决定何时调用 AppDelegate.
/// 登录服务器的地址由环境变量 GAME_SERVER_URL 设定; 游戏服务器的 IP 和端口由服务器列表设定.
/// 计时器线程发出的请求排队, 在主线程的下一帧开始.
/// </summary>
public class NetManager : MonoBehaviour
{
	public enum NetLoadingAnimationType
	{
		Loading,
		UnLoading,
	}

	public static bool isRelogin = false;

	private string n_GameServerIP = string.Empty;
	private string n_GameServerPort = string.Empty;
	private int n_ServerId = 0;
	private string n_GameAccount = string.Empty;
	private string n_GameSessionID = string.Empty;
	private bool n_IsLogining = false;
	private NetLoadingAnimationType n_LoadingAnimation = NetLoadingAnimationType.UnLoading;
	private float n_DownLoadProgress = 0;
	/// <summary>
	/// Set in Awake, and F_StartRequest compares against it to choose between starting the
	/// coroutine at once and queuing it. Before Awake it is -1, which matches no thread, so any
	/// request made then is queued.
	/// </summary>
	private int n_MainThreadId = -1;
	/// <summary>
	/// Shared by caller threads and Update, and every access locks on the queue itself.
	/// </summary>
	private readonly Queue<IEnumerator> n_ThreadRequests = new Queue<IEnumerator>();

	void Awake() { n_MainThreadId = Thread.CurrentThread.ManagedThreadId; }

	void Update()
	{
		// Holds the lock while draining the whole queue each frame, so requests queued from
		// another thread start on the next frame in the order they arrived.
		lock (n_ThreadRequests) while (n_ThreadRequests.Count > 0) StartCoroutine(n_ThreadRequests.Dequeue());
	}

	private void F_StartRequest(IEnumerator nRequest)
	{
		if (Thread.CurrentThread.ManagedThreadId == n_MainThreadId) { StartCoroutine(nRequest); return; }
		lock (n_ThreadRequests) n_ThreadRequests.Enqueue(nRequest);
	}

	//-------------------------------------------------------------------
	/// 登录服务器地址 (设定项, 不写死)
	public static string F_GetBaseURL()
	{
		string tUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		return string.IsNullOrEmpty(tUrl) ? string.Empty : tUrl.TrimEnd('/');
	}

	public string F_GetVerURL() { return F_GetBaseURL() + "/ver"; }
	public string V_VerUrl { get { return F_GetVerURL(); } }
	public string F_GetBroadCastURL() { return F_GetBaseURL() + "/broadcast"; }
	public string V_FtpName { get { return F_GetFTPUserName(); } }
	public string V_FtpPassWord { get { return F_GetFTPPassWord(); } }
	/// <summary>
	/// Falls back to the user "anonymous" and an empty password when these variables are absent.
	/// </summary>
	public string F_GetFTPUserName() { return Environment.GetEnvironmentVariable("GAME_FTP_USER") ?? "anonymous"; }
	public string F_GetFTPPassWord() { return Environment.GetEnvironmentVariable("GAME_FTP_PASSWORD") ?? string.Empty; }

	public void F_SetGameServerIP(string nIP) { n_GameServerIP = nIP; }
	public void F_SetGameServerPort(string nPort) { n_GameServerPort = nPort; }
	public void F_SetServerId(int nServerId) { n_ServerId = nServerId; }
	public void F_SetGameAccount(string nAccount) { n_GameAccount = nAccount; }
	public void F_SetGameSessionID(string nSessionID) { n_GameSessionID = nSessionID; }
	public bool IsLogining { get { return n_IsLogining; } set { n_IsLogining = value; } }
	public float F_GetDLProgress() { return n_DownLoadProgress; }

	public void F_SetLoadingAnimation(NetLoadingAnimationType nType)
	{
		n_LoadingAnimation = nType;
	}

	/// 换场景前: 关掉等待动画
	public void Reset()
	{
		n_LoadingAnimation = NetLoadingAnimationType.UnLoading;
		// Also clears the login flag that IsLogining exposes.
		n_IsLogining = false;
	}

	//-------------------------------------------------------------------
	private string F_GetLoginURL() { return F_GetBaseURL() + "/login"; }
	private string F_GetResourcesURL() { return F_GetBaseURL() + "/res"; }
	private string F_GetGameURL() { return "http://" + n_GameServerIP + ":" + n_GameServerPort + "/game"; }

	/// <summary>
	/// Login and resource requests send only the command, with no account or session fields.
	/// </summary>
	private byte[] F_LoginPost(string nPostValue) { return Encoding.UTF8.GetBytes("method=" + nPostValue); }

	private byte[] F_GamePost(string nPostValue)
	{
		// Every game request adds account, session and server ID after the command. For example,
		// command getBag with account a, session s and server 3 posts
		// "method=getBag&account=a&sessionId=s&serverId=3".
		return Encoding.UTF8.GetBytes("method=" + nPostValue + "&account=" + n_GameAccount
			+ "&sessionId=" + n_GameSessionID + "&serverId=" + n_ServerId);
	}

	//------------------------------------------------------------------- 同步请求
	private string F_SendWait(string nUrl, byte[] nPost)
	{
		WWW tWWW = new WWW(nUrl, nPost);
		while (!tWWW.isDone) Thread.Sleep(1);
		if (tWWW.error != null) Debug.LogError("NetManager: " + nUrl + " " + tWWW.error);
		return tWWW.text;
	}

	public string F_SendLoginRequest(string nPostValue) { return F_SendWait(F_GetLoginURL(), F_LoginPost(nPostValue)); }
	public string F_SendGameRequest(string nPostValue) { return F_SendWait(F_GetGameURL(), F_GamePost(nPostValue)); }
	public string F_SendResourcesRequest(string nPostValue) { return F_SendWait(F_GetResourcesURL(), F_LoginPost(nPostValue)); }
	public string F_SendHttpRequest(string nUrl, bool nShowLoading) { return F_SendWait(nUrl, null); }

	//------------------------------------------------------------------- 异步请求
	public void F_SendLoginRequestAsync(string nPostValue, CustomDelegate.ReqAsyncDelegate nReqDelegate, CustomDelegate.AppDelegate nAppDelegate = null, bool nShowLoading = true)
	{
		F_StartRequest(F_SendAsync(F_GetLoginURL(), F_LoginPost(nPostValue), nReqDelegate, nAppDelegate));
	}

	public void F_SendGameRequestAsync(string nPostValue, CustomDelegate.ReqAsyncDelegate nReqDelegate = null, CustomDelegate.AppDelegate nAppDelegate = null, bool nBackground = false, int nRetry = 0, bool isShowTxt = false)
	{
		F_StartRequest(F_SendAsync(F_GetGameURL(), F_GamePost(nPostValue), nReqDelegate, nAppDelegate));
	}

	public void F_SendBaseRequestAsync(string nUrl, CustomDelegate.ReqAsyncDelegate nReqDelegate, CustomDelegate.AppDelegate nAppDelegate = null, bool nShowLoading = false)
	{
		F_StartRequest(F_SendAsync(nUrl, null, nReqDelegate, nAppDelegate));
	}

	public void F_SendHttpRequestAsync2(string nUrl, CustomDelegate.ReqAsyncDelegate nReqDelegate, CustomDelegate.AppDelegate nAppDelegate, bool nShowLoading)
	{
		F_StartRequest(F_SendAsync(nUrl, null, nReqDelegate, nAppDelegate));
	}

	/// 统计日志, 不需要返回
	public void F_SendRequestAsyncToLog(string nPathAndQuery, bool nShowLoading = false)
	{
		// No parser is passed, so the response is discarded. A failure still logs and raises
		// TryAgain.
		F_StartRequest(F_SendAsync(F_GetBaseURL() + "/log/" + nPathAndQuery, null, null, null));
	}

	private IEnumerator F_SendAsync(string nUrl, byte[] nPost, CustomDelegate.ReqAsyncDelegate nReqDelegate, CustomDelegate.AppDelegate nAppDelegate)
	{
		WWW tWWW = new WWW(nUrl, nPost);
		// Suspends until the WWW completes, and the coroutine then resumes on the main thread.
		yield return tWWW;
		if (tWWW.error != null)
		{
			Debug.LogError("NetManager: " + nUrl + " " + tWWW.error);
			// On error neither delegate runs, and recovery is left to whatever listens for
			// TryAgain.
			GameObject.FindGameObjectWithTag("EventManager").GetComponent<EventManager>().SendEvent(EM_GAMEEVENT.TryAgain);
			yield break;
		}
		if (nReqDelegate != null)
		{
			// The parser receives the follow-up callback and decides when or whether to call it.
			// F_SendAsync never calls nAppDelegate itself.
			nReqDelegate(tWWW.text, nAppDelegate);
		}
	}

	//------------------------------------------------------------------- 下载
	/// 下载文件到资源目录 (广告到广告目录), zip 解压后删除
	public void F_HttpDownLoad2(string nUrl, string nFileName, CustomDelegate.AppDelegate nAppDelegate, CustomDelegate.ProgressDelegate nProgressDelegate, bool nIsAD, float nFileSize)
	{
		DBManager tDBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		// Ad files go to the ad resource folder, and everything else goes to the resource path.
		StartCoroutine(F_DownLoad(nUrl, nIsAD ? tDBMgr.F_GetADResPath() : tDBMgr.V_ResPath, nFileName, nAppDelegate, nProgressDelegate, nFileSize));
	}

	public void F_ADFtpADDownLoad(string nUrl, string nFileName, CustomDelegate.AppDelegate nAppDelegate)
	{
		DBManager tDBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		StartCoroutine(F_DownLoad(nUrl, tDBMgr.F_GetADResPath(), nFileName, nAppDelegate, null, 0));
	}

	/// 下载资源包, 进度由 DownLoading 事件, 完成由 DownLoadFinsh 事件通知
	public void F_StartDownLoadFile(string nUrl, string nSaveName)
	{
		DBManager tDBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		StartCoroutine(F_DownLoad(nUrl, tDBMgr.V_ResPath, nSaveName, null, null, 0));
	}

	private IEnumerator F_DownLoad(string nUrl, string nPath, string nFileName, CustomDelegate.AppDelegate nAppDelegate, CustomDelegate.ProgressDelegate nProgressDelegate, float nFileSize)
	{
		EventManager tEventMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<EventManager>();
		// One progress value is shared by all downloads. It jumps from 0 to 1 once the whole file
		// has arrived, with no values in between.
		n_DownLoadProgress = 0;
		WWW tWWW = new WWW(nUrl);
		yield return tWWW;
		if (tWWW.error != null)
		{
			Debug.LogError("NetManager: " + nUrl + " " + tWWW.error);
			tEventMgr.SendEvent(EM_GAMEEVENT.TryAgain);
			yield break;
		}
		// Leading slashes are trimmed because Path.Combine returns a rooted second argument on its
		// own, which would drop nPath.
		string tFile = Path.Combine(nPath, nFileName.TrimStart('/'));
		// Creates any subfolders named inside the file name that do not exist yet.
		Directory.CreateDirectory(Path.GetDirectoryName(tFile));
		File.WriteAllBytes(tFile, tWWW.bytes);
		n_DownLoadProgress = 1;
		// When no size is given (0), the received byte count is passed as both arguments, so the
		// callback sees the download as complete.
		if (nProgressDelegate != null) nProgressDelegate(tWWW.bytes.Length, nFileSize > 0 ? nFileSize : tWWW.bytes.Length);
		tEventMgr.SendEvent(EM_GAMEEVENT.DownLoading, n_DownLoadProgress);
		if (tFile.EndsWith(".zip"))
		{
			// Extracts into the folder holding the zip, and is called before DownLoadFinsh is
			// sent.
			new Decompression().F_Decompress(tFile, Path.GetDirectoryName(tFile) + "/", true);
		}
		tEventMgr.SendEvent(EM_GAMEEVENT.DownLoadFinsh, nFileName);
		// The caller's callback runs last, after the finish event.
		if (nAppDelegate != null) nAppDelegate();
	}

	//------------------------------------------------------------------- 提示
	/// 给玩家显示一条信息
	public void OutStr(string nStr)
	{
		Debug.Log("OutStr: " + nStr);
		InitTipsManager tTips = InitTipsManager.getInstance();
		// With no tips manager instance, the message only reaches the log.
		if (tTips == null) return;
		tTips.F_InitTipsPanel();
		tTips.F_InitTips(null, nStr);
	}

	public void F_ShowOtherResult(string nStr)
	{
		OutStr(nStr);
	}

	public void F_ShowAddFriendTip()
	{
		OutStr("好友邀请已发送");
	}

	public void F_ShowSendFriendMsg(bool nSent)
	{
		OutStr(nSent ? "消息已发送" : "请输入消息内容");
	}
}
