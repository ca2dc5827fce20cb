/*
 * Lets the bag re-sort its current tab: F_SortButtonFunction maps the tab to a sort dialog type
 * and opens the selectOrder alert with CallBack_Sort as its callback, which splits the returned
 * string on '&' and passes the first three fields to the tab manager.
 */
using UnityEngine;

/// <summary>
/// 背包排序按钮管理：弹出排序选择框，确定后按条件重新请求当前页签
/// </summary>
public class Bag_SortButtonManager : MonoBehaviour {
	public Bag_TabButtonManager n_Bag_TabButtonManager;									//背包页签管理对象
	private AlertMgr n_AlertManager;													//弹出框管理

	/// <summary>
	/// 排序按钮调用
	/// </summary>
	public void F_SortButtonFunction() {
		if(n_AlertManager == null) {
			n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}
		if(n_Bag_TabButtonManager == null) {
			n_Bag_TabButtonManager = GetComponent<Bag_TabButtonManager>();
		}

		AlertSelectItem.EM_SelectType tSelectType = AlertSelectItem.EM_SelectType.human;	//排序框显示的类型
		switch(n_Bag_TabButtonManager.F_GetCurrentTabType()) {
		case Bag_TabButtonManager.TabButtonType.Card:
			tSelectType = AlertSelectItem.EM_SelectType.human;
			break;
		case Bag_TabButtonManager.TabButtonType.Weapon:
			tSelectType = AlertSelectItem.EM_SelectType.atkEqu;
			break;
		case Bag_TabButtonManager.TabButtonType.Armor:
			tSelectType = AlertSelectItem.EM_SelectType.defEqu;
			break;
		case Bag_TabButtonManager.TabButtonType.Mounts:
			tSelectType = AlertSelectItem.EM_SelectType.zuoQi;
			break;
		case Bag_TabButtonManager.TabButtonType.Treatrue:
			tSelectType = AlertSelectItem.EM_SelectType.faBao;
			break;
		default:																		//物品不排序
			return;
		}

		// The dialog type is sent as its integer value in text form.
		n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.selectOrder, ((int)tSelectType).ToString(), gameObject, "CallBack_Sort");
	}

	/// <summary>
	/// 排序框回调，返回值格式：星级&排序&排序字段
	/// </summary>
	void CallBack_Sort(AlertMgr.EM_AlertRetVal nButtonType) {
		// Any result other than OK leaves the order unchanged.
		if(nButtonType != AlertMgr.EM_AlertRetVal.OK) {
			return;
		}
		string[] tSortOrder = n_AlertManager.F_getLastAlertRetString().Split('&');
		// Fewer than three fields are ignored, and fields beyond the third are dropped.
		if(tSortOrder.Length >= 3) {
			n_Bag_TabButtonManager.F_SortFunction(tSortOrder[0], tSortOrder[1], tSortOrder[2]);
		}
	}
}
