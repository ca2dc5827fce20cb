/*
 * Forwards a click to PUR_Manager with this button's tab type; n_Manager must be assigned.
 */
using UnityEngine;

public class PUR_MainPanel_TabButton : MonoBehaviour
{
	public PUR_Manager n_Manager;
	public PUR_MainPanel_TabButtonManager.ButtonType n_ButtonType = PUR_MainPanel_TabButtonManager.ButtonType.Null;	//强化、转生页签
	void OnClick()
	{
		n_Manager.F_TabButtonFunction(n_ButtonType);
	}
}
