/*
 * On click, passes the inspector-set n_Step to FirstSkillManager.F_SetGameGuideStep.
 */
using UnityEngine;

public class FirstSkillButton : BeginnerGuideDataType {
	public FirstSkillManager n_FirstSkillManager;
	public BeginnerGuideDataType.BeginnerGuideStep n_Step;

	void OnClick() {
		n_FirstSkillManager.F_SetGameGuideStep(n_Step);
	}
}
