/*
 * Routes a detail-button type to its handler after clearing the list's current selection. All four
 * handlers switch the formation screen to the list scene and then show the list cells, so the type
 * only changes which private method runs. The formation manager is cached in Start, so
 * F_ButtonFunction must not be called before Start has run.
 */
using UnityEngine;

public class DetailButtonManager : MonoBehaviour {
	public enum  DetailButtonType : int 
	{
		WeaponButton 	= 0,
		ArmorButton		= 1,
		MountsButton	= 2,
		TreasureButton	= 3,
	};
	
	private FormationUIManager n_FormationManager;
	
	void Start() {
		n_FormationManager = GameObject.FindGameObjectWithTag("FormationManager").GetComponent<FormationUIManager>();
	}
	
	/// <summary>
	/// An enum value outside the four cases skips the switch but still clears the selection.
	/// </summary>
	public void F_ButtonFunction(DetailButtonType n_DetailButtonType)
	{
		//清除选中信息
		n_FormationManager.n_ListUI.GetComponent<ListUIManager>().F_SetIndex();


		switch (n_DetailButtonType)
		{
			case DetailButtonType.WeaponButton :
				F_WeaponButton();
				break;
			case DetailButtonType.ArmorButton :
				F_ArmorButton();
				break;
			case DetailButtonType.MountsButton :
				F_MountsButton();
				break;
			case DetailButtonType.TreasureButton :
				F_TreasureButton();
				break;
		}
	}
	
	private void F_WeaponButton()
	{
		n_FormationManager.F_ChangeUI(FormationUIManager.SceneType.SceneTypeList);
		n_FormationManager.n_ListUI.GetComponent<ListUIManager>().F_ShowListCellMessage();
	}
	
	private void F_ArmorButton()
	{
		n_FormationManager.F_ChangeUI(FormationUIManager.SceneType.SceneTypeList);
		n_FormationManager.n_ListUI.GetComponent<ListUIManager>().F_ShowListCellMessage();
	}
	
	private void F_MountsButton()
	{
		n_FormationManager.F_ChangeUI(FormationUIManager.SceneType.SceneTypeList);
		n_FormationManager.n_ListUI.GetComponent<ListUIManager>().F_ShowListCellMessage();
	}
	
	private void F_TreasureButton()
	{
		n_FormationManager.F_ChangeUI(FormationUIManager.SceneType.SceneTypeList);
		n_FormationManager.n_ListUI.GetComponent<ListUIManager>().F_ShowListCellMessage();
	}
}
