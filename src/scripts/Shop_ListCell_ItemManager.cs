/*
 * Fills a regular shop item cell: picture, currency icon, badge, labels and the use button state.
 */
using UnityEngine;

public class Shop_ListCell_ItemManager : MonoBehaviour {
public Shop_ListCell_ImageManager n_ImageManager;
public Shop_ListCell_LableManager n_LableManager;
public Shop_ListCell_ButtonManager n_ButtonManager;

public void F_InitItem(ShopConfigDB.ShopData n_ShopData)
{
	DBManager n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
	
	string ImageUrl = null;
	// The image comes from the first config that claims the base ID, checked in the order weapon,
	// general card, props. If none does, null is passed, and the "WQ_0022.png" default of
	// F_InitImage does not apply, because a default only fills an omitted argument.
	if (n_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(n_ShopData.m_ShopItemBaseID))
	{
		ImageUrl = n_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(n_ShopData.m_ShopItemBaseID).pic;
	}
	else if (n_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(n_ShopData.m_ShopItemBaseID))
	{
		ImageUrl = n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(n_ShopData.m_ShopItemBaseID).pic;
	}
	else if(n_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(n_ShopData.m_ShopItemBaseID))
	{
		ImageUrl = n_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(n_ShopData.m_ShopItemBaseID).pic;
	}
	n_ImageManager.F_InitImage(ImageUrl);
	n_ImageManager.F_InitIcon(n_ShopData.m_PriceType);
	n_ImageManager.F_InitSign(n_ShopData.m_ShopItemStatus, n_ShopData.m_ShopItemOff);
	// The count label joins the text for string ID 503 with the number of this item the player
	// owns.
	string n_CountText = n_DBManager.F_GetStrById(503) + n_DBManager.m_PropsDB.F_GetHasPropsNum(n_ShopData.m_ShopItemBaseID);
	n_LableManager.F_IniteLable(n_DBManager.F_GetStrById(n_ShopData.m_ShopItemNameID), n_DBManager.F_GetStrById(n_ShopData.m_ShopItemDescriptionID), n_CountText, n_ShopData.m_ShopItemPrice.ToString(), n_ShopData.m_ShopItemStatus, n_ShopData.m_ShopItemOff);
	// With none owned, the use button is greyed and its collider is disabled.
	if (n_DBManager.m_PropsDB.F_GetHasPropsNum(n_ShopData.m_ShopItemBaseID) == 0)
	{
		n_ButtonManager.F_SetUseButtonStatus(Shop_ListCell_ButtonManager.UseButtonStatus.CantUse);
	}
	else
	{
		n_ButtonManager.F_SetUseButtonStatus(Shop_ListCell_ButtonManager.UseButtonStatus.CanUse);
	}
}
}
