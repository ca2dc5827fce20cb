/*
 * Passes a click on a shop item cell to the list panel's Shop_ListCell_ItemButtonManager, along
 * with its button type, index and shop data. F_SetButtonIndex and F_SetShopData must run first, or
 * index 0 and null data are sent.
 */
using UnityEngine;

public class Shop_ListCell_ItemButton : MonoBehaviour {

public Shop_ListCell_ItemButtonManager.ItemButtonType n_ItemButtonType;
private int n_Index;
private ShopConfigDB.ShopData n_ShopData;

void OnClick () {
	GameObject DataManager = GameObject.FindGameObjectWithTag("DataManager");
	
	DataManager.GetComponent<ShopManager>().n_MainUIPanel.GetComponent<MainUIPanelManager>().n_ListScrollPanel.GetComponent<Shop_ListCell_ItemButtonManager>().F_ButtonFunction(n_ItemButtonType, n_Index, n_ShopData);
}

public void F_SetButtonIndex(int Index)
{
	n_Index = Index;
}

public void F_SetShopData(ShopConfigDB.ShopData ShopData)
{
	n_ShopData = ShopData;
}
}
