/*
 * Drives the buy and use buttons of one personal-item shop cell. A click reaches F_ButtonFunction.
 * Buying first checks the player's balance and opens a confirm alert, whose reply method sends a
 * BuyIndivi request. Using sends a SetIndiviData request. Network callbacks only raise a flag, and
 * Update handles the result on a later frame by updating the player record and the cell.
 * F_SetButtonType and F_SetDataIndex must be called before any click, since every path reads the
 * stored item data and index.
 */
using UnityEngine;

public class Shop_ListCell_IndividualButtonManager : MonoBehaviour {
public Shop_ListCell_LuckyPoke_LableManager mShop_ListCell_LuckyPoke_LableManager;
public Shop_ListCell_LuckyPoke_ImageManager mShop_ListCell_LuckyPoke_ImageManager;
public enum ButtonType
{
	UseButton,
	IndiviButton
}

public GameObject n_ButtonBuy;
public GameObject n_ButtonUse;
/// <summary>
/// The item shown by this cell, set by F_SetButtonType and read by both request paths and by
/// Update.
/// </summary>
private ShopConfigDB.ShopData n_IndividualData;
private CustomDelegate.AppDelegate n_AppDelegate;
private CustomDelegate.AppDelegate n_BuyDelegate;
/// <summary>
/// Raised by the network callbacks and consumed once in Update, which clears the flag before acting
/// on it.
/// </summary>
private bool n_beNetFinish = false;
private bool n_beBuySuccess = false;
private int n_DataIndex;
private DBManager n_DBManager;
private AlertMgr n_AlertManager;
private Shop_CreateListCellManager n_CreateListCellManager;
// Use this for initialization
void Start () {
	
	if (n_DBManager == null)
	{
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
	}
	
	if (n_AlertManager == null)
	{
		n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
	}
	
	if (n_CreateListCellManager == null)
	{
		// Follows the shop manager's main panel to the scroll panel's cell creator, which redraws
		// a cell after a set request succeeds.
		n_CreateListCellManager = GameObject.FindGameObjectWithTag("DataManager").GetComponent<ShopManager>().n_MainUIPanel.GetComponent<MainUIPanelManager>().n_ListScrollPanel.GetComponent<Shop_CreateListCellManager>();
	}
	
}

// Update is called once per frame
void Update () {
	
	if(n_beNetFinish == true)
	{
		n_beNetFinish = false;
		
		if (n_DBManager.m_ShopDB.F_GetSetIndiviStatus() == true)
		{
			// BG items set the game background by base ID. Other items set the fight effect, whose
			// enum is zero-based, so base ID 3 becomes effect value 2.
			if(n_IndividualData.m_ShopItemSaleType == ShopConfigDB.SaleType.IndividualItem_BG)
			{
				n_DBManager.m_PlayerDB.F_setGameBgType(n_IndividualData.m_ShopItemBaseID);
				n_CreateListCellManager.F_ReflashIndiviBGorEffectCell(true,n_DataIndex,n_IndividualData.m_ShopItemNameID.ToString());
			}
			else
			{
				n_DBManager.m_PlayerDB.F_setEffectType((GameSoundManager.EM_FightEff)(n_IndividualData.m_ShopItemBaseID-1));
				n_CreateListCellManager.F_ReflashIndiviBGorEffectCell(false,n_DataIndex,n_IndividualData.m_ShopItemNameID.ToString());
			}
		}
		else
		{
			Debug.Log("Set Fail");
		}
	}
	
	if (n_beBuySuccess == true)
	{
		n_beBuySuccess = false;
		
		if (n_DBManager.m_ShopDB.F_GetBuyIndivi() == true)
		{
			// After a confirmed purchase the cell switches to the Use button, passes an empty
			// string to SetGold and calls F_SetEnable(false) on the image manager.
			F_SetButtonStatus(ButtonType.UseButton);
			mShop_ListCell_LuckyPoke_LableManager.SetGold(string.Empty);
			mShop_ListCell_LuckyPoke_ImageManager.F_SetEnable(false);
			// The balance is deducted locally, using the discounted price when the item is Off.
			// For example, price 100 with m_ShopItemOff 0.7 deducts (int)70 = 70; otherwise the
			// full price is deducted.
			if(n_IndividualData.m_PriceType == ShopConfigDB.PriceType.Cash)
			{
				if (n_IndividualData.m_ShopItemStatus == ShopConfigDB.ShopItemStatus.Off)
				{
					n_DBManager.m_PlayerDB.F_ChangePlayerCash(-(int)(n_IndividualData.m_ShopItemPrice * n_IndividualData.m_ShopItemOff));
				}
				else
				{
					n_DBManager.m_PlayerDB.F_ChangePlayerCash(-n_IndividualData.m_ShopItemPrice);
				}
			}
			else
			{
				if (n_IndividualData.m_ShopItemStatus == ShopConfigDB.ShopItemStatus.Off)
				{
					n_DBManager.m_PlayerDB.F_ChangePlayerGold(-(int)(n_IndividualData.m_ShopItemPrice * n_IndividualData.m_ShopItemOff));
				}
				else
				{
					n_DBManager.m_PlayerDB.F_ChangePlayerGold(-n_IndividualData.m_ShopItemPrice);
				}			
			}

		}
		else
		{
			Debug.Log("Buy Fail");
		}
	}
}

public void F_SetButtonStatus(ButtonType nButtonType)
{
	// Both buttons are hidden first, so exactly one of them is active afterwards.
	n_ButtonBuy.SetActiveRecursively(false);
	n_ButtonUse.SetActiveRecursively(false);
	if (nButtonType == ButtonType.IndiviButton)
	{
		n_ButtonBuy.SetActiveRecursively(true);
	}
	else
	{
		n_ButtonUse.SetActiveRecursively(true);
	}
}

public void F_ButtonFunction(ButtonType nButtonType)
{
	if (nButtonType == ButtonType.IndiviButton)
	{
        F_IndiviButton();
	}
	else
	{
        F_UseButton();
	}
}

private void F_IndiviButton()
{
	// The balance check compares the full m_ShopItemPrice. Price types other than Cash and Gold
	// open no alert.
	if (n_IndividualData.m_PriceType == ShopConfigDB.PriceType.Cash)
	{
		if (n_IndividualData.m_ShopItemPrice <= n_DBManager.m_PlayerDB.F_getPlayerCash())
		{
			// The alert gets this GameObject and the method name F_BuyIndividualItem for its
			// reply, with the data index passed as text.
			n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Shop_BuyTipsUI, n_DataIndex.ToString(), gameObject, "F_BuyIndividualItem");
		}
		else
		{
			n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Shop_BuyNotEnoughTipsUI, null, gameObject, "F_CancelIndividualItem");
		}
	}
	else if (n_IndividualData.m_PriceType == ShopConfigDB.PriceType.Gold)
	{
		if (n_IndividualData.m_ShopItemPrice <= n_DBManager.m_PlayerDB.F_getPlayerGold())
		{
			n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Shop_BuyTipsUI, n_DataIndex.ToString(), gameObject, "F_BuyIndividualItem");
		}
		else
		{
			n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Shop_BuyNotEnoughTipsUI, null, gameObject, "F_CancelIndividualItem");
		}
	}
}

private void F_UseButton()
{
    // The delegate is built once and reused for later requests.
    if (n_AppDelegate == null)
    {
        n_AppDelegate = new CustomDelegate.AppDelegate(F_NetbeFinish);
    }
    // Type 2 is sent for fight-effect items and type 1 for every other sale type.
    string n_Str = "&IndiviID=" + n_IndividualData.m_ShopItemNameID + "&IndiviType=1";
    if (n_IndividualData.m_ShopItemSaleType == ShopConfigDB.SaleType.IndividualItem_Fight)
    {
        n_Str = "&IndiviID=" + n_IndividualData.m_ShopItemNameID+"&IndiviType=2" ;
    }
    n_DBManager.m_ShopDB.F_SendRequestAsync(ShopDB.RequestType.SetIndiviData, n_AppDelegate, n_Str);
}

public void F_SetButtonType(ShopConfigDB.ShopData nIndividualData)
{
	n_IndividualData = nIndividualData;
}

public void F_NetbeFinish()
{
	n_beNetFinish = true;
}

public void F_BuySuccess()
{
	n_beBuySuccess = true;
}

public void F_SetDataIndex(int nIndex)
{
	n_DataIndex = nIndex;
}

private void F_BuyIndividualItem(AlertMgr.EM_AlertRetVal n_ClickButtonType)
{
	// Only a Confirm reply sends the request; any other reply does nothing.
	if (n_ClickButtonType == AlertMgr.EM_AlertRetVal.Confirm)
	{
        if (n_BuyDelegate == null)
        {
            n_BuyDelegate = new CustomDelegate.AppDelegate(F_BuySuccess);
        }
        string n_Str = "&ShopItemNameID=" + n_IndividualData.m_ShopItemNameID;
        n_DBManager.m_ShopDB.F_SendRequestAsync(ShopDB.RequestType.BuyIndivi, n_BuyDelegate, n_Str);
	}
}

private void F_CancelIndividualItem(AlertMgr.EM_AlertRetVal n_ClickButtonType)
{
	// Confirming the not-enough alert opens the cash purchase alert.
	if (n_ClickButtonType == AlertMgr.EM_AlertRetVal.Confirm)
	{
	
		n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Shop_BuyCashUI, null, null, null);
		
	}
}


}
