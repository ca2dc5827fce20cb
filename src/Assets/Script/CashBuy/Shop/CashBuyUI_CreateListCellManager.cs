/*
 * Builds and refreshes the cash shop list inside an alert panel. Start fetches DBManager, sets the
 * title and requests AppStoreShopList asynchronously. The callback only sets a flag, so Update
 * does the work: it instantiates one cell per product, passes each cell its price, cash, id and
 * first-buy state, and keeps the cells in n_CellArr. F_SendAppStoreRequest sends AppStoreBuyCash
 * the same way. When its flag comes up, result "0" shows tip string 21, while result "1" refreshes
 * DBManager, destroys every cell and requests the list again. The first-buy prompt is hidden once
 * ShopDB clears m_isFirstBuy.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using UnityEngine;

public class CashBuyUI_CreateListCellManager : IAlertBase {
	/// <summary>
	/// 生成列表cashbuy项
	/// </summary>
	public GameObject n_ListCell_CashBuyPrefab;

    /// <summary>
    /// 列表cell父节点
    /// </summary>
    public GameObject ListCellParent;

    //首冲提示
    public GameObject m_FirstPromptObj;

    private DBManager n_DBManager;

	private CustomDelegate.AppDelegate n_GetAppStoreShopListDelegate;

	private bool n_GetAppStoreShopListStatus = false;

    public UILabel n_LableTitle;

    private ArrayList n_CellArr = new ArrayList();

	private bool n_isFirstBuy = false;

	/// <summary>
	/// 列表cell间距
	/// </summary>
	private float ListCellDisHeight = 145f;

    private CustomDelegate.AppDelegate n_GetPlayerInfoDelegate;

    //提示管理
    public InitTipsManager n_InitTipsManager;

    //提示预设
    public GameObject n_TipsPrefab;

    private bool n_GetPlayerInfoStatus = false;

    /// <summary>
    /// Always returns true, and par is ignored.
    /// </summary>
    public override bool F_ShowAlert(string par)
    {
        return true;
    }

    void OnEnable()
    {
        // The prompt stays hidden on every enable until CreateListCell decides from ShopDB's
        // first-buy flag.
        m_FirstPromptObj.SetActive(false);
    }

	void Start () 
	{
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_LableTitle.text = n_DBManager.F_GetStrById(80);

        F_InitCell();
	}
	
	private void F_InitCell()
	{
        // The delegate is created once, so each refresh reuses the same callback.
        if (n_GetAppStoreShopListDelegate==null)
        {
            n_GetAppStoreShopListDelegate = new CustomDelegate.AppDelegate(F_GetAppStoreShopListStatus);
        }

        n_DBManager.m_ShopDB.F_SendRequestAsync(ShopDB.RequestType.AppStoreShopList, n_GetAppStoreShopListDelegate,string.Empty);
	}

    private void CreateListCell()
    {
        if (n_DBManager.m_ShopDB.m_isFirstBuy)
        {
            m_FirstPromptObj.SetActive(true);
            n_isFirstBuy = true;
        }
        else
        {
            m_FirstPromptObj.SetActive(false);
            n_isFirstBuy = false;
        }
        // The list count is read from ShopDB on every iteration, and an empty list creates no
        // cells.
        for (int i = 0; i < n_DBManager.m_ShopDB.F_GetAppStoreShopListArr().Count; i++)
        {
             GameObject nChild_CashBuy = Instantiate(n_ListCell_CashBuyPrefab, Vector3.zero, Quaternion.identity) as GameObject;
             // Setting parent keeps the world transform, so scale and local position are set
             // afterwards to place the cell inside ListCellParent.
             nChild_CashBuy.transform.parent = ListCellParent.transform;
             nChild_CashBuy.transform.localScale = Vector3.one;
             // Cells stack downwards from the parent origin; for example, index 2 is placed at y =
             // -(2 × 145) = -290.
             nChild_CashBuy.transform.localPosition = new Vector3(0,-(i * ListCellDisHeight),0);
             ShopDB.AppStoreProduct nAppStoreProduct = (ShopDB.AppStoreProduct)n_DBManager.m_ShopDB.F_GetAppStoreShopListArr()[i];
				
			nChild_CashBuy.GetComponent<ListCell_CashBuyManager>().F_SetIsFirstBuyCash(n_DBManager.m_ShopDB.m_isFirstBuy);
		
			nChild_CashBuy.GetComponent<ListCell_CashBuyManager>().F_SetLableText(nAppStoreProduct.n_ProductLocalPrice,nAppStoreProduct.n_ProductCash);
			nChild_CashBuy.GetComponent<ListCell_CashBuyManager>().F_SetBuyButtonProductID(nAppStoreProduct.n_ProductID,nAppStoreProduct.n_ProductLocalPrice,nAppStoreProduct.n_ProductCash);

            // Cells are kept here so a refresh can destroy them before rebuilding.
            n_CellArr.Add(nChild_CashBuy);
        }
    }

	private void F_GetAppStoreShopListStatus()
	{
		n_GetAppStoreShopListStatus = true;
	}

    private void Update()
    {
        if (n_GetAppStoreShopListStatus)
        {
            n_GetAppStoreShopListStatus = false;
            CreateListCell();
        }

		// n_isFirstBuy is only true if CreateListCell saw first-buy. Once ShopDB drops that state,
		// the prompt is hidden a single time.
		if (n_isFirstBuy && !n_DBManager.m_ShopDB.m_isFirstBuy) 
		{
			n_isFirstBuy = false;
			m_FirstPromptObj.SetActive(false);
		}
        
        if (n_GetPlayerInfoStatus)
        {
            n_GetPlayerInfoStatus = false;

            // Any result other than "0" or "1" leaves the list and tips unchanged.
            if (n_DBManager.m_ShopDB.F_GetAppStoreBuyCashResult().Equals("0"))
            {
                n_InitTipsManager.F_InitTipsPanel();
                n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(21),-70,false,null);
            }
            else if (n_DBManager.m_ShopDB.F_GetAppStoreBuyCashResult().Equals("1"))
            {
				//重新刷新
				n_DBManager.OnApplicationBecomeActive();
				
                // The old cells must go before F_InitCell rebuilds, or the new cells would be
                // placed over them at the same positions.
                for (int i = 0; i < n_CellArr.Count; i++)
                {
                    GameObject nObj = (GameObject)n_CellArr[i];
                    Destroy(nObj);
                }

                n_CellArr.Clear();
                F_InitCell();
                Debug.Log("Reflash");
            }
        }
    }
	/// <summary>
	/// 执行苹果应用内支付后的服务器更新玩家账户内容
	/// </summary>
    public void F_SendAppStoreRequest()
    {
        // The buy result is handled in Update through n_GetPlayerInfoStatus rather than inside the
        // callback.
        if (n_GetPlayerInfoDelegate==null)
        {
            n_GetPlayerInfoDelegate = new CustomDelegate.AppDelegate(F_GetPlayerInfoDelegate);
        }

        n_DBManager.m_ShopDB.F_SendRequestAsync(ShopDB.RequestType.AppStoreBuyCash, n_GetPlayerInfoDelegate,string.Empty);
    }

    private void F_GetPlayerInfoDelegate()
    {
        n_GetPlayerInfoStatus = true;
    }

    private void Close()
    {
        // Reports forgo with an empty string to the AlertMgr on the object tagged EventManager.
        GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
    }
}
