/*
 * Handles a click on a shop cell's buy button, which leads to one of three outcomes: a full-bag
 * tip, a free draw or a normal purchase. The cell's index, shop data, sale type and bag capacity
 * must be set first through the setters. Each setter also forwards its value to the same component
 * on m_FreeBuyBtnObj, so the free-buy button carries the same data. The tip and database managers
 * are looked up by tag on the first click and then cached.
 */
using UnityEngine;

public class Shop_ListCell_LuckyPokeButton : MonoBehaviour
{
	
	// delegate local data
	private int n_Index;
	private ShopConfigDB.ShopData n_ShopData;
	private ShopConfigDB.SaleType n_ListType;
	private int n_BagCapacity;
	
	public GameObject n_TipsPrefab;
	private InitTipsManager n_InitTipsManager;
	private DBManager n_DBManager;
	
	public bool isFreeBuy = false;
	public GameObject m_FreeBuyBtnObj;
	
	void OnClick()
	{
		if(n_InitTipsManager == null)
		{
			n_InitTipsManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>();
		}
		if(n_DBManager == null)
		{
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		// Refuses the purchase when capacity is at least 1000 and the item is not a prop, or when
		// capacity is at least 1000 and it is a LuckyPoke sale. For example, capacity 1000 with a
		// prop that is not a LuckyPoke sale falls through to the buy branches. The refusal shows
		// string id 239 as a tip.
		if((n_BagCapacity>=1000
			&& !n_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(n_ShopData.m_ShopItemBaseID))
		  || (n_BagCapacity>=1000 && n_ShopData.m_ShopItemSaleType==ShopConfigDB.SaleType.LuckyPoke))
		{
			n_InitTipsManager.F_InitTipsPanel();
			n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(239), -70, false, null);
		}
		else if(isFreeBuy == true)
		{
			// For a free draw, the free-buy handler runs first and UpdateFreeBuyToServer runs
			// after it, both on the list scroll panel's components.
			GameObject n_DataManager = GameObject.FindGameObjectWithTag("DataManager");
			n_DataManager.GetComponent<ShopManager>().n_MainUIPanel.GetComponent<MainUIPanelManager>().n_ListScrollPanel.
						  GetComponent<Shop_ListCell_LuckyPokeButtonManager>().F_FreeBuyButtonFunction(n_Index, n_ShopData, n_ListType);
			n_DataManager.GetComponent<ShopManager>().n_MainUIPanel.GetComponent<MainUIPanelManager>().n_ListScrollPanel.
						  GetComponent<Shop_CreateListCellManager>().UpdateFreeBuyToServer();
			// Only in the FirstShop scene, this also calls Update_Step on the object named
			// 00True_FirstShop.
			if(Application.loadedLevelName == "FirstShop")
			{
				GameObject.Find("00True_FirstShop").GetComponent<TrueData_FirstShopMgr>().Update_Step();
			}
		}
		else
		{
			GameObject n_DataManager = GameObject.FindGameObjectWithTag("DataManager");
			n_DataManager.GetComponent<ShopManager>().n_MainUIPanel.GetComponent<MainUIPanelManager>().n_ListScrollPanel.
						  GetComponent<Shop_ListCell_LuckyPokeButtonManager>().F_ButtonFunction(n_Index, n_ShopData, n_ListType);
		}
    }
	
	public void F_SetButtonIndex(int Index)
	{
		n_Index = Index;
		// Forwarding calls the same setter on the other object, so that object's own
		// m_FreeBuyBtnObj must not lead back here, or the calls would never end.
		if(m_FreeBuyBtnObj != null)
		{
			m_FreeBuyBtnObj.GetComponent<Shop_ListCell_LuckyPokeButton>().F_SetButtonIndex(Index);
		}
	}
	
	public void F_SetShopData(ShopConfigDB.ShopData ShopData)
	{
		n_ShopData = ShopData;
		if(m_FreeBuyBtnObj != null)
		{
			m_FreeBuyBtnObj.GetComponent<Shop_ListCell_LuckyPokeButton>().F_SetShopData(ShopData);
		}
	}
	public ShopConfigDB.ShopData F_GetShopData()
	{
		return n_ShopData;
	}
	
	public void F_SetShopListType(ShopConfigDB.SaleType ListType)
	{
		n_ListType = ListType;
		if(m_FreeBuyBtnObj != null)
		{
			m_FreeBuyBtnObj.GetComponent<Shop_ListCell_LuckyPokeButton>().F_SetShopListType(ListType);
		}
	}
	public void F_SetBagCapacity(int nBagCapacity = 0)
	{
		n_BagCapacity = nBagCapacity;
		if(m_FreeBuyBtnObj != null)
		{
			m_FreeBuyBtnObj.GetComponent<Shop_ListCell_LuckyPokeButton>().F_SetBagCapacity(nBagCapacity);
		}
	}
}
