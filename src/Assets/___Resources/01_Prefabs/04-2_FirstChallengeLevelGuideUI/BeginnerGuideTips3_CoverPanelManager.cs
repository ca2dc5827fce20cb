/*
 * Holds an optional step callback and a step value, and fires the callback with that step when the
 * cover is clicked. F_SetAppStepDelegate stores the pair, F_ButtonFunction replays it, and
 * F_SetCoverStatus adds or removes the BoxCollider that lets the cover object catch clicks.
 */
using UnityEngine;

public class BeginnerGuideTips3_CoverPanelManager : MonoBehaviour {

    private CustomDelegate.BeginnerGuideStepDelegate n_BeginnerGuideStepDelegate;

    private BeginnerGuideDataType.BeginnerGuideStep n_Step;

    public GameObject n_CoverObject;

    /// <summary> 按钮功能 </summary>
    public void F_ButtonFunction()
    {
        // Both must be set; a step of Null suppresses the call even when a delegate is present.
        if (n_BeginnerGuideStepDelegate != null && n_Step != BeginnerGuideDataType.BeginnerGuideStep.Null)
        {
            n_BeginnerGuideStepDelegate(n_Step);
        }
    }

    /// <summary> Delegate 主要步骤 </summary>
    public void F_SetAppStepDelegate(CustomDelegate.BeginnerGuideStepDelegate nBeginnerGuideStepDelegate = null, BeginnerGuideDataType.BeginnerGuideStep nStep = BeginnerGuideDataType.BeginnerGuideStep.Null)
    {
        // Calling with no arguments clears both, which disables the button.
        n_BeginnerGuideStepDelegate = nBeginnerGuideStepDelegate;
        n_Step = nStep;
    }

    /// <summary> 设置覆盖页面状态 true=开启 </summary>
    public void F_SetCoverStatus(bool nStatus = true)
    {
        if (nStatus)
        {
            // Checking first keeps a second collider from being added on repeated calls.
            if (n_CoverObject.GetComponent<BoxCollider>() == null)
            {
                n_CoverObject.AddComponent("BoxCollider");
            }
        }
        else
        {
            if (n_CoverObject.GetComponent<BoxCollider>() != null)
            {
                Destroy(n_CoverObject.GetComponent<BoxCollider>());
            }
        }
    }
}
