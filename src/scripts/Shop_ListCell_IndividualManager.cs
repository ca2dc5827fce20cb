/*
 * Fills a personal-item shop cell from its shop data. Whether the item is owned is decided by
 * looking up its name ID, as a string, in ShopDB's individual data dictionary. Owned items pass
 * their use status to the image manager and get the Use button, no price and a factor of 1. Other
 * items pass the price type, status and discount to the image manager and get the buy button and
 * the price.
 */
using UnityEngine;

public class Shop_ListCell_IndividualManager : MonoBehaviour {
public Shop_ListCell_LuckyPoke_ImageManager n_ImageManager;
public Shop_ListCell_LuckyPoke_LableManager n_LableManager;
public Shop_ListCell_IndividualButtonManager n_ButtonManager;

public void F_InitItem(ShopConfigDB.ShopData n_ShopData)
{
	DBManager n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
	n_ImageManager.F_InitCustonImage(n_ShopData.m_ShopIndiviImageName);
	// The button manager needs this data before any click, because its buy and use paths both read
	// it.
	n_ButtonManager.F_SetButtonType(n_ShopData);
	
	if (n_DBManager.m_ShopDB.F_GetIndiviDualData().ContainsKey(n_ShopData.m_ShopItemNameID.ToString()) == true)
	{
		ShopDB.IndiviData n_IndiviData = n_DBManager.m_ShopDB.F_GetIndiviDualData()[n_ShopData.m_ShopItemNameID.ToString()];
		n_ImageManager.F_InitItem(n_IndiviData.n_UseStatus);
		n_ButtonManager.F_SetButtonStatus(Shop_ListCell_IndividualButtonManager.ButtonType.UseButton);
		n_LableManager.F_IniteLable(n_DBManager.F_GetStrById(n_ShopData.m_ShopItemNameID), n_DBManager.F_GetStrById(n_ShopData.m_ShopItemDescriptionID), string.Empty, n_ShopData.m_ShopItemStatus,1);
	}
	else
	{
		n_ImageManager.F_InitIcon(n_ShopData.m_PriceType);
		n_ImageManager.F_InitSign(n_ShopData.m_ShopItemStatus,n_ShopData.m_ShopItemOff);
		n_ButtonManager.F_SetButtonStatus(Shop_ListCell_IndividualButtonManager.ButtonType.IndiviButton);
		n_LableManager.F_IniteLable(n_DBManager.F_GetStrById(n_ShopData.m_ShopItemNameID), n_DBManager.F_GetStrById(n_ShopData.m_ShopItemDescriptionID), n_ShopData.m_ShopItemPrice.ToString(), n_ShopData.m_ShopItemStatus, n_ShopData.m_ShopItemOff);
	
	}
}
}
