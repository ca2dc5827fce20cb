/*
 * Fills one lucky-draw shop cell from its ShopData and shows the free-draw countdown. F_InitItem
 * picks an image path and passes the price type, sale sign and text to the image and label
 * sub-managers. It greys the button when the bag is full. F_SetFreeData shows or hides the
 * free-draw area and tells the button sub-manager whether the free or the paid button is visible.
 */
using UnityEngine;

public class Shop_ListCell_LuckyPokeManager : MonoBehaviour {
	
	// Manager Of Item Details
	public Shop_ListCell_LuckyPoke_ImageManager n_ImageManager;
	public Shop_ListCell_LuckyPoke_LableManager n_LableManager;
	public Shop_ListCell_LuckyPoke_ButtonManager n_ButtonManager;
	
	public GameObject m_FreeBuyObj;
	public GameObject m_Time_label;
	
	public void F_SetFreeData(int _timeData)
	{
		// A negative value hides the free area. Zero means a free draw is available now. A
		// positive value is minutes left.
		if(_timeData < 0)
		{
			m_FreeBuyObj.SetActive(false);
		}
		else if(_timeData == 0)
		{
			m_FreeBuyObj.SetActive(true);
			m_Time_label.GetComponent<UILabel>().color = new Color(0, 1, 0.1f);
			m_Time_label.GetComponent<UILabel>().text = "免费抽取一次";
			n_ButtonManager.F_SetFreeBuy(true);
		}
		else
		{
			m_FreeBuyObj.SetActive(true);
			m_Time_label.GetComponent<UILabel>().color = new Color(1, 1, 0);
			// The largest whole unit is chosen by integer division. 1440 or more shows days (3000
			// gives 2), 60 to 1439 shows hours (150 gives 2), and anything lower shows minutes.
			if(_timeData > 24 * 60 - 1)
			{
				_timeData /= (24 * 60);
				m_Time_label.GetComponent<UILabel>().text = "免费时间：" + _timeData.ToString() + "天后";
			}
			else if(_timeData > 59)
			{
				_timeData /= 60;
				m_Time_label.GetComponent<UILabel>().text = "免费时间：" + _timeData.ToString() + "小时后";
			}
			else
			{
				m_Time_label.GetComponent<UILabel>().text = "免费时间：" + _timeData.ToString() + "分后";
			}
			n_ButtonManager.F_SetFreeBuy(false);
		}
	}
	
	public void F_InitItem(ShopConfigDB.ShopData n_ShopData, int nBagCapacity = 0)
	{
		DBManager n_ManagerDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();

		Debug.LogWarning("F_Invoke<F_InitItem>(" + n_ShopData.m_ShopItemBaseID + ")");
		// This fallback image stays when the id matches no config. The configs are checked in
		// order (equipment, character card, props) and the first match wins.
		string tempURL = "DJ_0003.png";
		if(n_ManagerDB.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(n_ShopData.m_ShopItemBaseID))
		{
			tempURL = n_ManagerDB.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(n_ShopData.m_ShopItemBaseID).pic;
		}
		else if(n_ManagerDB.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(n_ShopData.m_ShopItemBaseID))
		{
			tempURL = n_ManagerDB.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(n_ShopData.m_ShopItemBaseID).pic;
		}
		else if(n_ManagerDB.m_ConfigDB.m_PropsConfig.F_IsPropsId(n_ShopData.m_ShopItemBaseID))
		{
			tempURL = n_ManagerDB.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(n_ShopData.m_ShopItemBaseID).pic;
		}
		n_ImageManager.F_InitImage(tempURL);

		n_ImageManager.F_InitIcon(n_ShopData.m_PriceType);
		n_ImageManager.F_InitSign(n_ShopData.m_ShopItemStatus, n_ShopData.m_ShopItemOff);
		Debug.LogWarning("F_Invoke<F_InitItem>(" + n_ShopData.m_ShopItemPrice + ")");
		n_LableManager.F_IniteLable(n_ManagerDB.F_GetStrById(n_ShopData.m_ShopItemNameID), n_ManagerDB.F_GetStrById(n_ShopData.m_ShopItemDescriptionID), n_ShopData.m_ShopItemPrice.ToString(),
		                            n_ShopData.m_ShopItemStatus, n_ShopData.m_ShopItemOff);
		
		// Uses the same full-bag test as the click handler, so a greyed button matches a refused
		// click. The default capacity of 0 never greys the button.
		if((nBagCapacity >= 1000
			&& !n_ManagerDB.m_ConfigDB.m_PropsConfig.F_IsPropsId(n_ShopData.m_ShopItemBaseID))
		  || (n_ShopData.m_ShopItemSaleType == ShopConfigDB.SaleType.LuckyPoke && nBagCapacity >= 1000))
		{
			n_ButtonManager.F_SetButtonImage();
		}
    }
}
