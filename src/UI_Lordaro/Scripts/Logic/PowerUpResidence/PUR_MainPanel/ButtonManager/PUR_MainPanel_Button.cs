/*
 * A click forwards this component's n_ButtonType, NULL by default, to
 * PUR_Manager.F_ButtonFunction.
 */
using UnityEngine;

public class PUR_MainPanel_Button : MonoBehaviour
{
	public PUR_Manager n_Manager;
	public PUR_MainPanel_ButtonManager.ButtonType n_ButtonType = PUR_MainPanel_ButtonManager.ButtonType.NULL;
	void OnClick()
	{
		n_Manager.F_ButtonFunction(n_ButtonType);
	}
}
