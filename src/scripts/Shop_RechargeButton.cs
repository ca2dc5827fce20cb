/*
 * Handles the shop recharge button. In the Web91 game type, a click sends a ReCharge91 request.
 * Its callback raises a flag that Update handles by calling payForCoin with the order ID from
 * ShopDB. Other game types open the cash purchase alert.
 */
using UnityEngine;

public class Shop_RechargeButton : MonoBehaviour {
private DBManager n_DBManager;
private AlertMgr n_AlertManager;
private CustomDelegate.AppDelegate n_91ChargeDelegate;
private bool n_beBuy91CoinNetStatus = false;
/// <summary>
/// Blocks further clicks while a request is pending; it is cleared on click and set again once
/// Update handles the reply.
/// </summary>
private bool n_beClickRefrainResult = true;
// Use this for initialization
void Start () {
n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
}

// Update is called once per frame
void Update () {

if (n_beBuy91CoinNetStatus == true)
{
	n_beBuy91CoinNetStatus = false;
	n_beClickRefrainResult = true;
	n_DBManager.m_DeviceFun.payForCoin(n_DBManager.m_ShopDB.F_Get91OrderID(),0,string.Empty);
}

}

void OnClick()
{
	if (n_DBManager.V_GameType == EM_GameVerType.Web91)
	{	
		if (n_beClickRefrainResult == true)
		{
			n_beClickRefrainResult = false;
			
			if (n_91ChargeDelegate == null)
			{
				n_91ChargeDelegate = new CustomDelegate.AppDelegate(F_be91ChargeFinish);
			}
			n_DBManager.m_ShopDB.F_SendRequestAsync(ShopDB.RequestType.ReCharge91,n_91ChargeDelegate,string.Empty);
		}
	}
	else
	{
		n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Shop_BuyCashUI, string.Empty, null, string.Empty);
	}
}

void F_be91ChargeFinish()
{
	n_beBuy91CoinNetStatus = true;
}

}
