/*
 * Runs sorting for the current list. It opens a select-order alert for the list's kind; when the
 * user confirms, it rebuilds the list query from the alert's result, clears BagDB's data and sends
 * a first-page request plus a check request for page 2. Each response is passed on to
 * ZZ_Help_CreateListCellManager, which rebuilds every cell once both have arrived. F_InitScript
 * must run first to find the DBManager and AlertMgr.
 */
using UnityEngine;

public class ZZ_Help_SortButtonManager : MonoBehaviour {

	public ZZ_Help_CreateListCellManager n_CreateListCellManager = null;

	private DBManager n_DBManager = null;

	private AlertMgr n_AlertManager = null;

	private CustomDelegate.AppDelegate n_AppDelegate = null;
	private CustomDelegate.AppDelegate n_CheckMoreDataAppDelegate = null;

	public void F_InitScript () {
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
	}
	
	public void F_SortButtonFunction () {

		CreateListCellManager.CreateListType nCreateListType = n_CreateListCellManager.F_GetCreateListType();

		AlertSelectItem.EM_SelectType n_SelectType = AlertSelectItem.EM_SelectType.human;

		switch (nCreateListType) {
			case CreateListCellManager.CreateListType.MonsterListType:
				n_SelectType = AlertSelectItem.EM_SelectType.human;
			break;
				
			case CreateListCellManager.CreateListType.WeaponListType:
				n_SelectType = AlertSelectItem.EM_SelectType.atkEqu;;
			break;
				
			case CreateListCellManager.CreateListType.ArmorListType:
				n_SelectType = AlertSelectItem.EM_SelectType.defEqu;
			break;
				
			case CreateListCellManager.CreateListType.MountsListType:
				n_SelectType = AlertSelectItem.EM_SelectType.zuoQi;
			break;
				
			case CreateListCellManager.CreateListType.TreatureListType:
				n_SelectType = AlertSelectItem.EM_SelectType.faBao;
			break;
		}

		string str = ( (int)n_SelectType ).ToString();
		// The alert is given this GameObject together with the name of CallBack_SeachXX below, so
		// the string must be changed if that method is renamed.
		n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.selectOrder, str, this.gameObject, "CallBack_SeachXX");

	}

	private void CallBack_SeachXX( AlertMgr.EM_AlertRetVal n_ButtonType )
	{
		if( AlertMgr.EM_AlertRetVal.OK == n_ButtonType )
		{

			// Type id from 1 to 5 for each list kind. It is used as the query's type field and is
			// also cast to TabButtonType to choose the kind of request.
			string nSortId = "1";

			switch (n_CreateListCellManager.F_GetCreateListType()) {
				case CreateListCellManager.CreateListType.MonsterListType:
					nSortId = "1";
					break;
					
				case CreateListCellManager.CreateListType.WeaponListType:
					nSortId = "2";
					break;
					
				case CreateListCellManager.CreateListType.ArmorListType:
					nSortId = "3";
					break;
					
				case CreateListCellManager.CreateListType.MountsListType:
					nSortId = "4";
					break;
					
				case CreateListCellManager.CreateListType.TreatureListType:
					nSortId = "5";
					break;
			}

			string str = n_AlertManager.F_getLastAlertRetString();

			// The alert result is split on '&' and must have at least three parts, used as star,
			// order and field. Fewer parts throw IndexOutOfRangeException.
			string[] SortOrder = str.Split( new char[]{'&'} );

			// The choices are stored in the list builder so that later More pages keep this sort.
			// Setting the page to 1 means the first More click increments it to 2.
			n_CreateListCellManager.F_SetPostValue(SortOrder[0],SortOrder[1],nSortId,SortOrder[2]);
			n_CreateListCellManager.F_SetDataIndex(1);

			n_DBManager.m_BagDB.F_ClearDataArr();

			// Matches the n_PostValue that F_SetPostValue just built, with index 1.
			string postValue = "&star=" + SortOrder[0] + "&order=" + SortOrder[1] + "&type=" + nSortId + "&field=" + SortOrder[2] + "&index=" + 1;

			if (n_AppDelegate == null) {
				n_AppDelegate = new CustomDelegate.AppDelegate(F_GetSortNetDataFinish);
			}

			int nSortIdInt = int.Parse(nSortId);

			n_DBManager.m_BagDB.F_SendNetRequest((Bag_TabButtonManager.TabButtonType)nSortIdInt,postValue,n_AppDelegate);


			// Same query with index 2; its response decides whether the rebuilt list gets a More
			// button.
			string postValueCheck = "&star=" + SortOrder[0] + "&order=" + SortOrder[1] + "&type=" + nSortId + "&field=" + SortOrder[2] + "&index=" + 2;

			if (n_CheckMoreDataAppDelegate == null) {
				n_CheckMoreDataAppDelegate = new CustomDelegate.AppDelegate(F_GetCheckSortNetDataFinish);
			}

			n_DBManager.m_BagDB.F_SendCheckNetDataRequest(postValueCheck,n_CheckMoreDataAppDelegate);
		}
	}
	
	/// <summary>
	/// Each callback reports to the list builder, which waits for both before rebuilding.
	/// </summary>
	private void F_GetSortNetDataFinish () {
		n_CreateListCellManager.F_SetSortNetDataStatus();
	}

	private void F_GetCheckSortNetDataFinish () {
		n_CreateListCellManager.F_SetCheckSortNetDataStatus();
	}

}
