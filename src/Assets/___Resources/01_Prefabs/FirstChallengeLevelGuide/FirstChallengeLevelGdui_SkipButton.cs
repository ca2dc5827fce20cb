/*
 * Skips the guide by jumping the panel manager straight to step Twelve.
 */
using UnityEngine;

public class FirstChallengeLevelGdui_SkipButton : MonoBehaviour {
    public FirstChallengeLevelGuide_UIPanelManager n_FirstChallengeLevelGuideUIPanelManager;

    void OnClick()
    {
        n_FirstChallengeLevelGuideUIPanelManager.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Twelve);
    }
}
