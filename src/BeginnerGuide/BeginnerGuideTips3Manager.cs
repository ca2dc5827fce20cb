/*
 * Front for the third tips panel, passing calls to its cover, icon, label and alpha sub-managers,
 * which must be assigned in the inspector.
 */
using UnityEngine;

public class BeginnerGuideTips3Manager : MonoBehaviour
{
    public BeginnerGuideTips3_CoverPanelManager n_CoverPanelManager;
    public BeginnerGuideTips3_IconPanelManager n_IconPanelManager;
    public BeginnerGuideTips3_LablePanelManager n_LabelPanelManager;
    public BeginnerGuideTips3_AlphaManager n_AlphaManager = null;

    public void F_SetCoverPanelData(CustomDelegate.BeginnerGuideStepDelegate nDelegate = null, BeginnerGuideDataType.BeginnerGuideStep nStep = BeginnerGuideDataType.BeginnerGuideStep.Null)
    {
        this.n_CoverPanelManager.F_SetAppStepDelegate(nDelegate, nStep);
    }

    public void F_SetCoverPanelStatus(bool nStatus = true)
    {
        this.n_CoverPanelManager.F_SetCoverStatus(nStatus);
    }

    public void F_SetIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus nStatus = BeginnerGuideTips3_IconPanelManager.IconShowStatus.OffTheIconOfCoin)
    {
        this.n_IconPanelManager.F_SetIconShowStatus(nStatus);
    }

    /// <summary>
    /// Resets the alpha effect before setting the text, so each new text starts its fade again.
    /// </summary>
    public void F_SetLableTextData(string nText = "")
    {
        this.F_ResetAlphaEffectFunction();
        this.n_LabelPanelManager.F_SetLableText(nText);
    }

    public void F_SetAlphaFunctionStatus(bool nStatus = true)
    {
        this.n_AlphaManager.F_SetTimerStartStatus(nStatus);
    }

    public void F_ResetAlphaEffectFunction()
    {
        this.n_AlphaManager.F_ResetData();
    }
}
