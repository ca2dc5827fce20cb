/*
 * A click calls the manager's card-select function with the Null main tab type.
 */
using UnityEngine;

public class PUR_ListPanel_TopBarUI_CancelButton : MonoBehaviour {

	public PUR_Manager n_PUR_Manager;
	void OnClick()	
	{
		n_PUR_Manager.F_SelCardFunction(PUR_MainPanel_TabButtonManager.ButtonType.Null);
	}
}
