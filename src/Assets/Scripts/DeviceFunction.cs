/*
 * Gathers device and platform entry points in one class; most forward to PlatformSDK, either to
 * Login or Pay with a channel name or to NotAvailable with a label, while the query methods return
 * fixed empty, zero or false values. Only the URL and reachability calls go to Unity directly.
 */
using UnityEngine;

/// <summary>
/// 设备相关功能 (渠道登录, 支付, 推送, 网络动画 ...), 转到各平台的 SDK
/// </summary>
public class DeviceFunction
{
	private bool n_beShowWaitNetAnim = false;

	//----------------------------------------------------------- 设备
	public void Dev_ConstrolWaitNetAnim(bool nShow)
	{
		n_beShowWaitNetAnim = nShow;
	}

	public void Dev_ConstrolOpenUrl(string nUrl)
	{
		Application.OpenURL(nUrl);
	}

	public bool Dev_IsCanConInternal(bool nShowTips)
	{
		// True for both carrier data and local-area reachability; nShowTips does not affect the
		// result.
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public string F_CheckAppVersion()
	{
		return PlatformSDK.AppVersion;
	}

	public void F_ActiveNotification()
	{
		PlatformSDK.NotAvailable("ActiveNotification");
	}

	public void F_PlayStoryVideo()
	{
		PlatformSDK.NotAvailable("PlayStoryVideo");
	}

	public void F_Set91iPhone5ToolBar()
	{
		PlatformSDK.NotAvailable("91 ToolBar");
	}

	public void F_SendDomobRequest(string nAccount, string nSessionID)
	{
		PlatformSDK.NotAvailable("Domob " + nAccount);
	}

	public void UserFeedback()
	{
		PlatformSDK.NotAvailable("UserFeedback");
	}

	//----------------------------------------------------------- App Store
	public string F_GetTransactionID()
	{
		// Transaction queries return empty strings rather than null.
		return string.Empty;
	}

	public string F_GetTransactionReceipt()
	{
		return string.Empty;
	}

	public void F_SendAppStoreBuyCashRequest(string nProductID)
	{
		PlatformSDK.Pay("AppStore", nProductID);
	}

	//----------------------------------------------------------- 37wan
	public void F_Login37wan()
	{
		PlatformSDK.Login("37wan");
	}

	public void F_LoginChangeAccount()
	{
		PlatformSDK.Login("37wan");
	}

	public string F_Get37WanToken()
	{
		return string.Empty;
	}

	public void F_Wan37ShowUpdateUI()
	{
		PlatformSDK.NotAvailable("37wan update");
	}

	public void F_Wan37InAppPurchase(string nRMB, string nProductID, string nCash, string nOrderID)
	{
		// Only the order ID reaches Pay; the price, product and cash arguments are not passed on.
		PlatformSDK.Pay("37wan", nOrderID);
	}

	//----------------------------------------------------------- 91
	public void enter91()
	{
		PlatformSDK.NotAvailable("91 center");
	}

	public void enter18183()
	{
		PlatformSDK.NotAvailable("18183 center");
	}

	/// <summary>
	/// Fast login, account switching and guest registration below all request the same channel
	/// login.
	/// </summary>
	public void FastLogin()
	{
		PlatformSDK.Login("91");
	}

	public void SwitchAccount()
	{
		PlatformSDK.Login("91");
	}

	public void GuestRegist()
	{
		PlatformSDK.Login("91");
	}

	/// <summary>
	/// Login state and player ID are fixed here: false and 0.
	/// </summary>
	public bool isLogined()
	{
		return false;
	}

	public void loginOut(int nParam = 0)
	{
		PlatformSDK.NotAvailable("91 logout");
	}

	public long getPlayerID()
	{
		return 0;
	}

	public string getGameSessionID()
	{
		return string.Empty;
	}

	public void payForCoin(string nOrderID, int nCount, string nDesc)
	{
		// Only the order ID goes to Pay; the count and description are not forwarded.
		PlatformSDK.Pay("91", nOrderID);
	}
}
