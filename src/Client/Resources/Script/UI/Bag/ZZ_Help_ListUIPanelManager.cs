/*
 * Entry point for the bag list panel. F_InitScript sets up the list builder, the change-button
 * manager and the sort-button manager and clears any old cells, so it must run before the other
 * calls. F_CreateListCellWithType maps each list type to the bag tab of the same kind and passes
 * it to F_ButtonFunction, so choosing the same type again loads the next page instead of starting
 * over. Sorting is handed to the sort button manager.
 */
using UnityEngine;

public class ZZ_Help_ListUIPanelManager : MonoBehaviour {

	public ZZ_Help_CreateListCellManager n_CreateListCellManager = null;

	public ZZ_Help_ChangeButtonManager n_ChangeButtonManager = null;

	public ZZ_Help_SortButtonManager n_SortButtonManager = null;

	private DBManager n_DBManager = null;
	
	public void F_InitScript () {

		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		n_CreateListCellManager.F_InitScript();
		n_CreateListCellManager.F_ClearAllCell();
		n_ChangeButtonManager.F_InitData();
		n_SortButtonManager.F_InitScript();
	}

	public void F_SetListUIShowStatus (bool nStatus = false) {
		gameObject.SetActive(nStatus);
	}

	/// <summary>
	/// The list type is set before the request so that the cells built when it completes use the
	/// matching data class.
	/// </summary>
	public void F_CreateListCellWithType (CreateListCellManager.CreateListType nType = CreateListCellManager.CreateListType.MonsterListType) {
		n_CreateListCellManager.F_SetCreateListType(nType);

		switch (nType) {
			case CreateListCellManager.CreateListType.MonsterListType:
				n_CreateListCellManager.F_ButtonFunction(Bag_TabButtonManager.TabButtonType.Card);
			break;
			
			case CreateListCellManager.CreateListType.WeaponListType:
				n_CreateListCellManager.F_ButtonFunction(Bag_TabButtonManager.TabButtonType.Weapon);
			break;
			
			case CreateListCellManager.CreateListType.ArmorListType:
				n_CreateListCellManager.F_ButtonFunction(Bag_TabButtonManager.TabButtonType.Armor);
			break;
			
			case CreateListCellManager.CreateListType.MountsListType:
				n_CreateListCellManager.F_ButtonFunction(Bag_TabButtonManager.TabButtonType.Mounts);
			break;
			
			case CreateListCellManager.CreateListType.TreatureListType:
				n_CreateListCellManager.F_ButtonFunction(Bag_TabButtonManager.TabButtonType.Treatrue);
			break;
		}
	}

	public void F_SortListCellFunction () {
		n_SortButtonManager.F_SortButtonFunction();
	}

	/// <summary>
	/// The data and page counter are cleared before the cells, so the next F_ButtonFunction call
	/// with the same tab starts again from page 1.
	/// </summary>
	public void F_ClearAllListCellFuntion () {
		n_CreateListCellManager.F_ClearDataIndex();
		n_CreateListCellManager.F_ClearAllCell();
	}
}
