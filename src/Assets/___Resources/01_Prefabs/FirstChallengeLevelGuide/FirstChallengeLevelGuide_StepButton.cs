/*
 * Sends its step to both the UI panel manager and the data guide manager, then removes its
 * collider.
 */
using UnityEngine;

public class FirstChallengeLevelGuide_StepButton : MonoBehaviour {

    public FirstChallengeLevelGuide_UIPanelManager n_FirstChallengeLevelGuide_UIPanelManager;
    public BeginnerGuideDataType.BeginnerGuideStep n_Step = BeginnerGuideDataType.BeginnerGuideStep.Null;

    public TrueData_FirstChallengeLevelGuideMgr n_TrueData_FirstChallengeLevelGuideMgr;

    void OnClick()
    {
        // Neither reference is checked; if one is unassigned, the call throws before the collider
        // is destroyed.
        n_FirstChallengeLevelGuide_UIPanelManager.F_SetGameGuideStep(n_Step);
        n_TrueData_FirstChallengeLevelGuideMgr.F_SetGameGuideStep(n_Step);
        Destroy(gameObject.GetComponent<BoxCollider>());
    }
}
