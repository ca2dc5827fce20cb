/*
 * Forwards a click to the special panel manager so it shows bag list cells of the configured type.
 */
using UnityEngine;

public class ZZ_Help_DetailUI_Button : MonoBehaviour {
	//特殊面板管理脚本
	public ZZ_Help_SpecialPanelManager n_SpecialPanelManager;

	public CreateListCellManager.CreateListType n_Type;

	void OnClick () {
		n_SpecialPanelManager.F_ShowBagListCell(n_Type);
	}
}
