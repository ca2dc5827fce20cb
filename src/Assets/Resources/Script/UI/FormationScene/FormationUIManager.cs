/*
 * Switches the formation screen between its main view and the card list view. It also shows or
 * hides a separate detail view, fed with card and item data stored beforehand through
 * F_SetDetailUIData.
 */
using UnityEngine;

/// <summary>
/// 阵容界面管理：主界面、列表界面、详细界面
/// </summary>
public class FormationUIManager : MonoBehaviour 
{
	public enum SceneType
	{
		SceneTypeFormation,		//阵容主界面
		SceneTypeList,			//更换用的列表界面
	}
	
	public GameObject n_MainUI;
	public GameObject n_ListUI;
	public GameObject n_DetailUI;
	
	private string n_DetailCardData = string.Empty;		//详细界面的卡牌数据
	private string n_DetailItemData = string.Empty;		//详细界面的装备数据
	
	/// <summary>
	/// 切换主界面和列表界面
	/// </summary>
	public void F_ChangeUI(SceneType nSceneType)
	{
		// Exactly one of the two views stays active for either enum value.
		n_MainUI.SetActiveRecursively(nSceneType == SceneType.SceneTypeFormation);
		n_ListUI.SetActiveRecursively(nSceneType == SceneType.SceneTypeList);
	}
	
	/// <summary>
	/// 底栏再次打开阵容时（只打开了面板本身）显示阵容主界面
	/// </summary>
	void ResetPanel()
	{
		F_ChangeUI(SceneType.SceneTypeFormation);
	}
	
	/// <summary>
	/// 记下详细界面的数据（卡牌数据，装备数据），关闭时传空
	/// </summary>
	public void F_SetDetailUIData(string nCardData, string nItemData)
	{
		n_DetailCardData = nCardData;
		n_DetailItemData = nItemData;
	}
	
	/// <summary>
	/// 显示或隐藏详细界面，显示时把记下的数据交给它
	/// </summary>
	public void F_SetSowDetailUIStatus(bool nStatus)
	{
		if(n_DetailUI == null)
		{
			return;
		}
		// The detail view is activated before the lookup below because GetComponentInChildren
		// skips inactive objects by default.
		n_DetailUI.SetActiveRecursively(nStatus);
		
		FormationDetailUIManager tDetailUIManager = n_DetailUI.GetComponentInChildren<FormationDetailUIManager>();
		// Nothing is passed when hiding or when no card data is stored. Otherwise the card and
		// item data are joined with a comma into one string for F_InitPanel.
		if(nStatus && tDetailUIManager != null && n_DetailCardData != string.Empty)
		{
			tDetailUIManager.F_InitPanel(n_DetailCardData + "," + n_DetailItemData);
		}
	}
}
