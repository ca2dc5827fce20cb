/*
 * Starts a purchase when this product button is clicked, choosing the path from DBManager's game
 * version type. For apple or testLocal, it sends an App Store buy request for the stored product
 * id, and on Android with a known pay type it also calls AndroidApi.pay. For Wan37, it sends an
 * async ReCharge91 request through ShopDB, and the callback only raises a flag. The next Update
 * then calls F_Wan37InAppPurchase with ShopDB's order id. Product id, price and cash must be set
 * through the two setters before a click.
 */
using System.Xml.Serialization;
using UnityEngine;

public class CashBuyUI_BuyButton : MonoBehaviour {
    private CustomDelegate.AppDelegate n_AppDelegate;
    private bool n_beNetFinish = false;
    
    private Shop_NetManager n_ShopNetManager;
    
    private DBManager n_DBManager;
    
    private int CashValue;
    
    private string n_ProductID;
    
    private string n_ProductRMB;
    
    private string n_ProductCash;
    
    private bool n_beClickRefrainResult = true;
    
    private CustomDelegate.AppDelegate n_Wan37AppDelegate;
    
    /// <summary>
    /// 单击事件
    /// </summary>
    private void OnClick() {
        // DBManager is looked up by tag on every click, and Update also reads it. If no object has
        // the DBManager tag, this throws before any request is sent.
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		if (n_DBManager.V_GameType == EM_GameVerType.apple || n_DBManager.V_GameType == EM_GameVerType.testLocal) 
		{
            Debug.LogError("Click one's ProductID------:" + n_ProductID);
            
			n_DBManager.m_DeviceFun.F_SendAppStoreBuyCashRequest(n_ProductID);

            Debug.LogWarning("Current pay type------" + n_DBManager.V_payType);

            // This runs after the App Store request rather than instead of it, and is skipped
            // while the pay type is still unknown.
            if (Application.platform == RuntimePlatform.Android && n_DBManager.V_payType != pay_type.unknown) {
                // The description is the cash string with 个元宝 appended, so cash "60" gives
                // "60个元宝".
                AndroidApi.pay (n_DBManager.V_payType, n_ProductID, n_ProductRMB, n_ProductCash + "个元宝", n_ProductCash);
			}
  
		} else 	if (n_DBManager.V_GameType == EM_GameVerType.Wan37)
        {
            
            // The delegate is created once and reused on later clicks.
            if (n_Wan37AppDelegate==null)
            {
                n_Wan37AppDelegate = new CustomDelegate.AppDelegate(F_beNetFinish);
            }

            n_DBManager.m_ShopDB.F_SendRequestAsync(ShopDB.RequestType.ReCharge91,n_Wan37AppDelegate,string.Empty);
        }
    }

    private void Update()
    {
        if (n_beNetFinish)
        {
            // The flag is cleared before the call, so each callback leads to exactly one purchase
            // call.
            n_beNetFinish = false;
            n_DBManager.m_DeviceFun.F_Wan37InAppPurchase(n_ProductRMB, n_ProductID, n_ProductCash, n_DBManager.m_ShopDB.F_Get91OrderID());
        }
    }

    private void F_beNetFinish()
    {
        n_beNetFinish = true;
    }

    /// <summary>
    /// 设置ProductID
    /// </summary>
    /// <param name="nProductID">Product ID</param>
    public void F_SetProductID(string nProductID = "")
    {
        n_ProductID = nProductID;
    }

    /// <summary>
    /// 设置ProductRMB
    /// </summary>
    /// <param name="nProductRMB"></param>
    /// <param name="nProductCash"></param>
    public void F_SetProductRMBAndProductCash(string nProductRMB = "",string nProductCash = "")
    {
        n_ProductRMB = nProductRMB;
        n_ProductCash = nProductCash;
    }
}
