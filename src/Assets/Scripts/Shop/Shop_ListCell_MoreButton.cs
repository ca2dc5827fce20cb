/*
 * Forwards a click to F_MoreButton on the list panel's Shop_CreateListCellManager, found through
 * the ShopManager on the object tagged "DataManager".
 */
using UnityEngine;

public class Shop_ListCell_MoreButton : MonoBehaviour {

	void OnClick () {

		GameObject _DataManager = GameObject.FindGameObjectWithTag("DataManager");
        _DataManager.GetComponent<ShopManager>().n_MainUIPanel.GetComponent<MainUIPanelManager>().n_ListScrollPanel.GetComponent<Shop_CreateListCellManager>().F_MoreButton();
	}
	
}
