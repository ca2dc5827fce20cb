/*
 * Shows at most one of two list panels, chosen by ListUIType. Null, or any value without a case,
 * leaves both hidden.
 */
using UnityEngine;

public class FirstFormation_ListUIManager : MonoBehaviour {
	public enum ListUIType{
		Null,
		CardList,//牌库列表
		WeaponList,//装备列表
	}
	
	public GameObject n_ListUI_Card;
	public GameObject n_ListUI_Weapon;
	
	/// <summary>
	/// 改变UI图标状态
	/// </summary>
	/// <param name="nType"></param>
	public void F_ChangeListUIIconStatus( ListUIType nType ){
		// Both lists are hidden first so that switching types never leaves the previous list
		// visible.
		n_ListUI_Card.SetActiveRecursively(false);
		n_ListUI_Weapon.SetActiveRecursively(false);
		
		switch(nType){
			case ListUIType.CardList:{
				n_ListUI_Card.SetActiveRecursively(true); break;
			}
			case ListUIType.WeaponList:{
				n_ListUI_Weapon.SetActiveRecursively(true); break;
			}
		}
	}
}
