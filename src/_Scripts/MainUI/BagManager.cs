/*
 * Opens the bag panel on the card tab and requests the bag card count. When the reply arrives, its
 * callback only raises a flag, which Update consumes on the next frame to show the count against a
 * fixed cap of 1000.
 */
using UnityEngine;

/// <summary>
/// 背包管理
/// </summary>
public class BagManager : MonoBehaviour {
	public UILabel n_LableText;																//武将卡上限
	private CustomDelegate.AppDelegate n_AppDelegate;										//武将卡上线数回调
	private bool n_GetBagCardCountStatus = false;											//武将卡上限信息回调状态	
	private DBManager n_DBManager;															//数据管理
	public GameObject[] m_CloseObj;															//清理不需要的对象

	void Start () {
		GetComponent<Bag_TabButtonManager>().F_SetPostValue("1,2,3,4,5", "2", "1", "1", "1");	//设置初始化切换的显示的类型
		GetComponent<Bag_TabButtonManager>().F_ButtonFunction(Bag_TabButtonManager.TabButtonType.Card);	//刚开始打开背包界面切换到武将卡界面
		
		if(n_AppDelegate == null) {
			n_AppDelegate = new CustomDelegate.AppDelegate(F_GetBagCardCountFinish);		//背包卡片上线回调
		}
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();	//获取数据管理对象 
		n_DBManager.m_BagDB.F_SendItemCountRequest(n_AppDelegate);							//发送获取武将上限接口
	}

	/// <summary>
	/// 更多按钮调用
	/// </summary>
	public void F_MoreButton() {
		GetComponent<Bag_TabButtonManager>().F_MoreButtonFunction();
	}

	void Update () {
		// Clearing the flag first means the label is written once per reply; for example, a count
		// of 35 shows as "35/ 1000".
		if(n_GetBagCardCountStatus) {														//武将上线回调状态设置及切换修改界面显示
			n_GetBagCardCountStatus = false;
			n_LableText.text = n_DBManager.m_BagDB.F_GetBagCardCount() + "/ 1000";
		}
	}

	/// <summary>
	/// 武将卡上限回调
	/// </summary>
	public void F_GetBagCardCountFinish() {
		n_GetBagCardCountStatus = true;
	}
	
	private void ResetPanel(){
		// Deactivates each listed object together with its children.
		foreach (GameObject go in m_CloseObj){
			go.SetActiveRecursively(false);
		}
	}
}
