/*
 * Switches the main formation UI among three prebuilt GameObjects, one for each non-Null
 * ChangeMainUIIconStatusType, so that at most one of them is active at a time. Passing Null hides
 * all three.
 */
using UnityEngine;

public class FirstFormation_MainUIManager : MonoBehaviour {
	public enum ChangeMainUIIconStatusType{
		Null,
		Old,//旧状态
		OpenNewSlotAfter,//提示您开启新位置PanelManager
		ChangeSlotAfter,//点击开启下个位置的按钮确认门
	}
	
	public GameObject n_MainUI_Old;//旧状态
	public GameObject n_MainUI_OpenNewSlotAfter;//提示您开启新位置PanelManager
	public GameObject n_MainUI_OpenChangeSlotAfter;//点击开启下个位置的按钮确认门
	
	/// <summary>
	/// 改变UI图标状态
	/// </summary>
	/// <param name="nType"></param>
	public void F_ChangeMainUIIconStatus( ChangeMainUIIconStatusType nType ){
		// All three are deactivated before the switch, so only the selected one ends up active;
		// ChangeSlotAfter maps to n_MainUI_OpenChangeSlotAfter.
		n_MainUI_Old.SetActiveRecursively(false);
		n_MainUI_OpenNewSlotAfter.SetActiveRecursively(false);
		n_MainUI_OpenChangeSlotAfter.SetActiveRecursively(false);
		
		switch(nType){
			case ChangeMainUIIconStatusType.Old:{
				n_MainUI_Old.SetActiveRecursively(true); break;
			}
			case ChangeMainUIIconStatusType.OpenNewSlotAfter:{
				n_MainUI_OpenNewSlotAfter.SetActiveRecursively(true); break;
			}
			case ChangeMainUIIconStatusType.ChangeSlotAfter:{
				n_MainUI_OpenChangeSlotAfter.SetActiveRecursively(true); break;
			}
		}
	}
}
