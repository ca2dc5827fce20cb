using UnityEngine;

/// <summary>
/// 安卓设备相关功能 (渠道登录, 游戏音乐, 可用内存), 转到安卓渠道 SDK。
/// 挂在常驻对象上, 由 getInstance() 取得 (没有时自动创建)。
/// </summary>
public class DeviceAndroidMonoFunction : MonoBehaviour
{
	private static DeviceAndroidMonoFunction instance = null;

	/// <summary>360 渠道的登录方式: 登录 或 切换账号 (账号管理里切换账号时设置)</summary>
	public qihoo_login_type qihooLoginType = qihoo_login_type.login;

	public static DeviceAndroidMonoFunction getInstance()
	{
		if (instance == null)
		{
			GameObject tObj = new GameObject("DeviceAndroidMonoFunction");
			DontDestroyOnLoad(tObj);
			instance = tObj.AddComponent<DeviceAndroidMonoFunction>();
		}
		return instance;
	}

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>通知安卓端游戏音乐开始 (渠道 SDK 据此处理自己的音效)</summary>
	public void OnMusicStart()
	{
		PlatformSDK.NotAvailable("android music start");
	}

	/// <summary>按当前渠道调出渠道 SDK 的登录; 本地渠道用游戏自己的账号登录, 不需要 SDK</summary>
	public void OnChannelLogin()
	{
		android_channel tChannel = android_channel.local;
		GameObject tDBManager = GameObject.FindGameObjectWithTag("DBManager");
		if (tDBManager != null && tDBManager.GetComponent<DBManager>() != null)
		{
			tChannel = tDBManager.GetComponent<DBManager>().m_channel;
		}

		switch (tChannel)
		{
			case android_channel.local:
			case android_channel.other:
				break;
			case android_channel.qihoo360:
				//切换账号只用一次, 之后回到普通登录
				PlatformSDK.Login(qihooLoginType == qihoo_login_type.switching ? "360 switch account" : "360");
				qihooLoginType = qihoo_login_type.login;
				break;
			default:
				PlatformSDK.Login(tChannel.ToString());
				break;
		}
	}

	/// <summary>设置接收安卓端可用内存的方法; 可用内存由安卓端查询后回调</summary>
	public void SetAvailMemoryNotifyMethord(CustomDelegate.AppArgDelegate nNotifyMethord)
	{
		//设备不能报告可用内存: 不回调, 调用方不清理
		PlatformSDK.NotAvailable("android avail memory");
	}
}
