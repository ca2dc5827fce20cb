/*
 * Forwards a click to the assigned sort button manager's sort function.
 */
using UnityEngine;

public class Bag_SortButton : MonoBehaviour {
	public Bag_SortButtonManager n_Bag_SortButtonManager;										//排序按钮管理对象

	void OnClick() {
		n_Bag_SortButtonManager.F_SortButtonFunction();
	}
}
