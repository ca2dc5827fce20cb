/*
 * On click, sends its configured step to both the formation UI and its data manager, then destroys
 * its own BoxCollider.
 */
using UnityEngine;

public class FirstFormation_StepButton : MonoBehaviour
{
	public FirstFormationUIManager n_FirstFormationUIManager;
	public BeginnerGuideDataType.BeginnerGuideStep n_Step;
	public TrueData_FirstFormation_Mgr n_TrueData_FirstFormation_Mgr;
	void OnClick()
	{
		n_FirstFormationUIManager.F_SetGameGuideStep(n_Step);
		n_TrueData_FirstFormation_Mgr.F_SetGameGuideStep(n_Step);
		Destroy(gameObject.GetComponent<BoxCollider>());
	}
}
