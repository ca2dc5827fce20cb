/*
 * Handles a shop list cell's buy and use buttons: F_ButtonFunction stores the item's data and
 * routes to a buy path or a use path. Buying first checks the discounted price against the
 * player's cash or gold and shows either a confirm alert or a not-enough alert; a confirmed
 * purchase sends a network request. Network callbacks only raise flags, and Update polls those
 * flags to apply results by adding props, deducting currency, refreshing the list cell and showing
 * tips. The n_beSendRequest flag blocks any further buy request until the pending result has been
 * handled in Update.
 */
using UnityEngine;

public class Shop_ListCell_ItemButtonManager : MonoBehaviour {

    /// <summary>
    /// Overwritten by every F_ButtonFunction call, so Update applies buy and use results to
    /// whichever item was pressed last.
    /// </summary>
    private ShopConfigDB.ShopData n_ShopData;
    private CustomDelegate.AppDelegate n_BuyItemDelegate;
    private CustomDelegate.AppDelegate n_UseItemDelegate;
    private DBManager n_DBManager;
    private AlertMgr n_AlertManager;
    private ShopManager n_ShopManager;
    private Shop_NetManager n_Shop_NetManager;

    private int n_BuyItemDataIndex = 0;
    private bool n_beBuyItemNetFinish = false;
    private int n_UseItemDataIndex = 0;
    private bool n_beUseItemNetFinish = false;
    /// <summary>
    /// Cleared when a buy request is sent and set again when Update handles its result, so confirm
    /// clicks made in between send nothing.
    /// </summary>
    private bool n_beSendRequest = true;
    private Shop_BuyResultTipsManager n_ShopBuyResultTipsManager;
    public GameObject n_ShopBuyTipsPrefab;
    public GameObject n_ShopNotEnoughTipsPrefab;
    public string limitText;
// Use this for initialization
void Start () {
// The managers are looked up by tag once, so objects tagged this way must already exist when Start
// runs.
n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
n_ShopManager = GameObject.FindGameObjectWithTag("DataManager").GetComponent<ShopManager>();
n_Shop_NetManager = GameObject.FindGameObjectWithTag("DataManager").GetComponent<Shop_NetManager>();
n_ShopBuyResultTipsManager = GetComponent<Shop_BuyResultTipsManager>();
}

// Update is called once per frame
void Update () {
	
	if (n_beBuyItemNetFinish == true)
	{
		n_beBuyItemNetFinish = false;
		n_beSendRequest = true;
		
		bool t_Bought = false;
        for (int i = 0; i < n_Shop_NetManager.F_GetBuyItemData().Count; i++)
        {
            // A result of 1 counts as a successful purchase; the player then gains m_ShopItemCount
            // of the item and the cell is redrawn.
            if (((Shop_NetManager.BuyItemReturnDataType)n_Shop_NetManager.F_GetBuyItemData()[0]).n_Result == 1)
            {
                t_Bought = true;
                n_DBManager.m_PropsDB.F_AddPropInPlayer(n_ShopData.m_ShopItemBaseID, n_ShopData.m_ShopItemCount);
                n_ShopManager.n_MainUIPanel.GetComponent<MainUIPanelManager>().n_ListScrollPanel.GetComponent<Shop_CreateListCellManager>().F_ReflashCell(n_BuyItemDataIndex);
                n_ShopBuyResultTipsManager.F_ShowBuyResult();
                
            }
            else
            {
                Debug.Log("BuyItemFail");
            }
        }
        
		
		// Currency is deducted only after a success, and only once no matter how many entries were
		// returned.
		if (t_Bought && n_ShopData.m_PriceType == ShopConfigDB.PriceType.Cash)
		{
			if (n_ShopData.m_ShopItemStatus == ShopConfigDB.ShopItemStatus.Off)
			{
                // The discount multiplies the price and the cast truncates toward zero, e.g. price
                // 99 with m_ShopItemOff 0.85 gives -84.15, so 84 cash is taken.
                float _cash = n_ShopData.m_ShopItemPrice * n_ShopData.m_ShopItemOff * -1;
				n_DBManager.m_PlayerDB.F_ChangePlayerCash((int)_cash);
			}
			else
			{
				n_DBManager.m_PlayerDB.F_ChangePlayerCash(-n_ShopData.m_ShopItemPrice);
			}
		}
		else if (t_Bought)
		{
			if (n_ShopData.m_ShopItemStatus == ShopConfigDB.ShopItemStatus.Off)
			{
                float _cash=n_ShopData.m_ShopItemPrice * n_ShopData.m_ShopItemOff*-1;
				n_DBManager.m_PlayerDB.F_ChangePlayerGold((int)_cash);
			}
			else
			{
				n_DBManager.m_PlayerDB.F_ChangePlayerGold(-n_ShopData.m_ShopItemPrice);
			}			
		}
		
	}
	
	if (n_beUseItemNetFinish == true)
	{
		n_beUseItemNetFinish = false;
        // When the props DB reports useLimit as 1, the flag is reset, a tip built from limitText
        // is shown, and the cell is not refreshed.
        if (DBManager.getInstance().m_PropsDB.useLimit == 1)
        {
            DBManager.getInstance().m_PropsDB.useLimit = 0;
            DBManager.getInstance().n_InitTipsManager.F_InitTipsPanel();
            DBManager.getInstance().n_InitTipsManager.F_InitTips(DBManager.getInstance().n_TipsPrefab, limitText, -70);
            return;
        }
		n_ShopManager.n_MainUIPanel.GetComponent<MainUIPanelManager>().n_ListScrollPanel.GetComponent<Shop_CreateListCellManager>().F_ReflashCell(n_UseItemDataIndex);
	}	
	
}

private void SetShopData(ShopConfigDB.ShopData ShopData)
{
	n_ShopData = ShopData;
}

/// <summary>
/// An ItemButtonType outside the switch only stores the shop data and does nothing else.
/// </summary>
public void F_ButtonFunction(Shop_ListCell_ItemButtonManager.ItemButtonType n_ItemButtonType, int Index, ShopConfigDB.ShopData ShopData)
{
	SetShopData(ShopData);
	
	switch (n_ItemButtonType)
	{
		case Shop_ListCell_ItemButtonManager.ItemButtonType.BuyButton:
			F_BuyButton(Index);
			break;
		case Shop_ListCell_ItemButtonManager.ItemButtonType.UseButton:
			F_UseButton(Index);
			break;
	}
}

private void F_BuyButton(int Index)
{
	if (n_ShopData.m_PriceType == ShopConfigDB.PriceType.Cash)
	{
        // The confirm alert names F_BuyItemFunction as its callback and carries Index as a string,
        // which that method reads back through F_getLastAlertRetString.
        if (n_ShopData.m_ShopItemPrice * n_ShopData.m_ShopItemOff <= n_DBManager.m_PlayerDB.F_getPlayerCash())
		{
            n_AlertManager.F_ShowAlert(n_ShopBuyTipsPrefab, Index.ToString(), gameObject, "F_BuyItemFunction", string.Empty);
		}
		else
		{
            n_AlertManager.F_ShowAlert(n_ShopNotEnoughTipsPrefab, string.Empty, gameObject, "F_ShowBuyCashUIFunction_Item", string.Empty);
		}
	}
	else if (n_ShopData.m_PriceType == ShopConfigDB.PriceType.Gold)
	{
		// Price types other than Cash and Gold show no alert at all.
		if (n_ShopData.m_ShopItemPrice * n_ShopData.m_ShopItemOff <= n_DBManager.m_PlayerDB.F_getPlayerGold())
		{
            n_AlertManager.F_ShowAlert(n_ShopBuyTipsPrefab, Index.ToString(), gameObject, "F_BuyItemFunction", string.Empty);
		}
		else
		{
            n_AlertManager.F_ShowAlert(n_ShopNotEnoughTipsPrefab, string.Empty, gameObject, "F_ShowBuyCashUIFunction_Item", string.Empty);
		}
	}
}

private void F_UseButton(int Index)
{
	n_UseItemDataIndex = Index;
	// The delegate is created on first use and reused for later requests.
	if (n_UseItemDelegate == null)
	{
		n_UseItemDelegate = new CustomDelegate.AppDelegate(F_UseButtonNetFinish);
	}
	
    // Requests use of a single unit of the item; F_UseButtonNetFinish only sets a flag for Update
    // to act on.
    n_DBManager.m_PropsDB.F_UserProp(n_ShopData.m_ShopItemBaseID, 1, n_UseItemDelegate);
	
}

private void F_UseButtonNetFinish()
{
	n_beUseItemNetFinish = true;
}

private void F_BuyItemFunction(AlertMgr.EM_AlertRetVal n_ClickButtonType)
{

		if (n_ClickButtonType == AlertMgr.EM_AlertRetVal.Confirm && n_beSendRequest == true)
		{
        n_beSendRequest = false;
			// The item is fetched again from the config by the parsed index, and its name ID
			// becomes the request's post value.
			n_BuyItemDataIndex = int.Parse(n_AlertManager.F_getLastAlertRetString());
			ShopConfigDB.ShopData n_ShopData = n_DBManager.m_ConfigDB.m_ShopConfig.F_GetDatabyIndex(n_BuyItemDataIndex, ShopConfigDB.SaleType.Item);
			string n_Str = "&ShopItemNameID=" + n_ShopData.m_ShopItemNameID;

			if (n_BuyItemDelegate == null)
			{
				n_BuyItemDelegate = new CustomDelegate.AppDelegate(F_BuyItemNetFinish);
			}
            n_Shop_NetManager.F_SetPostValue(n_Str);
            n_Shop_NetManager.F_SendRequest(Shop_NetManager.RequestType.BuyItem, n_BuyItemDelegate);
        }
}

private void F_BuyItemNetFinish()
{
	n_beBuyItemNetFinish = true;
}

/// <summary>
/// Confirming the not-enough alert opens the cash purchase UI.
/// </summary>
private void F_ShowBuyCashUIFunction_Item(AlertMgr.EM_AlertRetVal n_ClickButtonType)
{
	if (n_ClickButtonType == AlertMgr.EM_AlertRetVal.Confirm)
	{
		n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Shop_BuyCashUI, null, null, null);
	}
}

    public enum ItemButtonType
	{
		BuyButton,
		UseButton
	}
}
