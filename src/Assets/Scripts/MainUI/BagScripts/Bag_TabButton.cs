/*
 * Forwards a click to the bag tab manager with this button's tab type.
 */
using UnityEngine;

public class Bag_TabButton : MonoBehaviour {
	public Bag_TabButtonManager n_Bag_TabButtonManager;										//背包页签管理对象
	public Bag_TabButtonManager.TabButtonType n_TabButtonType;								//页签类型（武将卡、武器、防具、坐骑、宝物、物品）

	void OnClick() {
		n_Bag_TabButtonManager.F_ButtonFunction(n_TabButtonType);
	}
}
