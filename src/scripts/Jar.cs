/*
 * Bridges static C# calls to named methods on the Android activity. setJavaObject must run on
 * Android before the wrappers can reach Java. Most wrappers do nothing off Android or while the
 * activity is unset, and isNetworkAvailable returns true off Android. act and notifyResult share a
 * single callback slot, and toAndroidVector3 moves screen touch points to a centre-origin system.
 */
using UnityEngine;

public class AndroidApi {

	/// <summary>
	/// Set only on Android, by setJavaObject, from UnityPlayer.currentActivity; every Java call
	/// goes through it.
	/// </summary>
	private static AndroidJavaObject jo;
	public delegate void WorkDone(string data);
	private static WorkDone wd;
	
	private static AndroidJavaClass jc = null;
	/// <summary>
	/// Fetches the activity once; later calls, or any call off Android, leave jo as it is.
	/// </summary>
	public static void setJavaObject()
	{
		if((null == jo) && (Application.platform == RuntimePlatform.Android))
		{
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}

    ////返回网络状态
    public static bool isNetworkAvailable()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Not null-checked, so on Android setJavaObject must have run first.
            bool rs = jo.Call<bool>("isNetworkAvailable");
            return rs;
        }
        else
        {
            return true;
        }
    }
	
	public static void playStoryVideo()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			jo.Call("playStoryVideo");
		}
	}
	
	/// <summary>
	/// On 720x1280, a touch at (100,200) becomes (-260,-560). Otherwise each offset from the centre
	/// is cut by its fifth divided by 2.5, which is the same as multiplying it by 0.6: on
	/// 1080x1920, (100,200) becomes (-264,-456).
	/// </summary>
	public static Vector3 toAndroidVector3(float fingerX, float fingerY, float fingerZ)
	{
		//坐标转换为安卓坐标、其中坐标的原点改为屏幕中心
		float xScreenCenter = Screen.width/2f;
		float androidX      = fingerX - xScreenCenter;
		float yScreenCenter = Screen.height/2f;
		float androidY      = fingerY - yScreenCenter;
		
	  	//非720*1280分辨率时调整坐标
          if(Screen.width != 720 && Screen.height != 1280)
		{
			float adjustValue = (float) 2.5;
			float v = (xScreenCenter - fingerX)/adjustValue;
			androidX += v;
			float v1 = (yScreenCenter - fingerY)/adjustValue;
			androidY += v1;
		}
				
		return new Vector3(androidX, androidY, fingerZ);
	}
	
		
	 /// <summary>
	 /// Only stores callBack, replacing any pending one, and returns true.
	 /// </summary>
	 public static bool act(int act, string param, WorkDone callBack)
     {
		wd = callBack;
		return true;
     }
	
	/// <summary>
	/// Fires the stored handler at most once. Because the slot is cleared after the call, a handler
	/// registered by act from inside the callback is dropped.
	/// </summary>
	public static void notifyResult(string data)
	{
		if(wd != null)
		{
			wd(data);
			wd = null;
		}
	}
		
	#region 接入360SDK调用方法
	//设置服务器信息
	public static void setServer(string ip, string port, string serverName, string id)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			Debug.Log("AndroidApi.setServer(), ip:" + ip + ", port:" + port);
			if(null != jo)
			{
				jo.Call("setServer", ip, port, serverName, id);
			}
		}
	}
	
	//设置用户信息(设置完账号信息后才能调用360SDK界面)
	public static void setPlayerData(string account, string sessionId, string userName)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			Debug.Log("AndroidApi.setPlayerData(), account:" + account);
			if(null != jo)
			{
				jo.Call("setPlayerData", account, sessionId, userName);
			}
		}
	}
	
	//开放平台sdk
	//设置用户信息(设置完账号信息后才能调用360SDK界面)
	public static void setUCPlayerData(string uid, string accountId, string nickName)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			Debug.Log("AndroidApi.setUCPlayerData(), uid:" + uid + ", accountId:" + accountId + ",nickName:" + nickName);
			if(null != jo)
			{
				jo.Call("setUCPlayerData", uid, accountId, nickName);
			}
		}
	}
	
	//充值
	public static void pay(pay_type payType, string payCode, string price, string productName, string productDescription = null)
	{
        // No platform check here; off Android jo stays null, so nothing is called.
        // productDescription is passed as is, even when null.
        int _payType = (int)payType;
        Debug.Log("pay(), pt:" + _payType + ", payCode:" + payCode + ", productName:" + productName + ", productDescription:" + productDescription);
        if (null != jo)
		{
			jo.Call("pay", _payType, payCode, price, productName, productDescription);
		}
	}
	
	//获取内存信息
	public static void getAvailMemory()
	{
		if(Application.platform == RuntimePlatform.Android && null != jo)
		{
			jo.Call("getAvailMemory");
		}
	}
	//设置玩家信息
	public static void setUser(string nickName, int lev)
	{
		if(Application.platform == RuntimePlatform.Android && null != jo)
		{
			// The level is passed to Java as a string.
			jo.Call("setUser", nickName, lev + "");
		}
	}
	//调用360SDK登录界面
	public static void onQihooLogin()
	{
		if(Application.platform == RuntimePlatform.Android && null != jo)
		{
			jo.Call("onQihooLogin");
		}
	}
	//调用360SDK切换账号界面
	public static void onQihooSwitchAccount()
	{
		if(Application.platform == RuntimePlatform.Android && null != jo)
		{
			jo.Call("onQihooSwitchAccount");
		}
	}
	//360SDK退出
	public static void onQihooQuit()
	{
		if(Application.platform == RuntimePlatform.Android && null != jo)
		{
			jo.Call("onQihooQuit");
		}
	}
	#endregion
	
	#region 接入Android_NearMe
	//调用NearMeSDK登录界面
	public static void onNearmeLogin()
	{
		if(Application.platform == RuntimePlatform.Android && null != jo)
		{
			jo.Call("callNearmeSDKLogin");
		}
	}
	//上传玩家信息
	public static void onNearmePlayerInfo()
	{
		if(Application.platform == RuntimePlatform.Android && null != jo)
		{
			jo.Call("callNearmeSDKSubmitPlayerInfo");
		}
	}
	
	#endregion
	
	#region 接入wdj_sdk

	public static void onWdjLogin ()
	{
		if (Application.platform == RuntimePlatform.Android && null != jo)
		{
			jo.Call("notifyWdjSDKLogin");
		}
	}
	
	public static void onWdjQuit ()
	{
		if (Application.platform == RuntimePlatform.Android && null != jo)
		{
			jo.Call("notifyWdjSDKLogout");
		}
	}
	
	#endregion
	
	#region 接入UC_SDK
	public static void onUCLogin ()
	{
		if (Application.platform == RuntimePlatform.Android && null != jo)
		{
			jo.Call("login_UCSdk");
		}
	}
	
	public static void onUCQuit ()
	{
		if (Application.platform == RuntimePlatform.Android && null != jo)
		{
			jo.Call("exit_UCSdk");
		}
	}
	#endregion
}
