/*
 * Forwards a click to the special panel manager's list-UI handler with this button's configured
 * type.
 */
using UnityEngine;
public class ZZ_Help_BGPanel_Button : MonoBehaviour {
	//特殊面板管理脚本
	public ZZ_Help_SpecialPanelManager n_SpecialPanelManager;

	public ZZ_Help_SpecialPanelManager.ZZ_Help_ListUIPanelButtonType n_Type;

	void OnClick () {	
		n_SpecialPanelManager.F_ListUISystemButtonFunction(n_Type);
	}
}
