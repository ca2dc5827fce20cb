/*
 * Facade that the opening guide uses to drive the tips panel, the cover animations and the finger
 * animation; each method forwards to one of the three inspector-assigned managers. F_InitScript
 * must run before F_SetTipsText(int) or F_ErrorTips, which read text through n_DBManager.
 */
using UnityEngine;

public class BeginnerGuide_OpeningUIPanelManager : MonoBehaviour
{
    public BeginnerGuideTips3Manager n_Tips3Manager;
    public BeginnerGuide_TipsCoverManager n_TipsCoverManager;
    public BeginnerGuide_FingerAniamtionManager n_FingerAnimationManager;
    private DBManager n_DBManager = null;

    public void F_InitScript()
    {
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
    }

    public void F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation nAnimation)
    {
        this.n_FingerAnimationManager.F_FingerAniamtion(nAnimation);
    }

    public void F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation nAnimation)
    {
        this.n_TipsCoverManager.F_TipsCoverAniamtion(nAnimation);
    }

    public void F_ResetAniamtoin()
    {
        // Passing the Null values clears the animations. For the cover, Null is index 10, so every
        // object stays hidden when the cover array has ten or fewer entries.
        this.n_TipsCoverManager.F_TipsCoverAniamtion(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimationNull);
        this.n_FingerAnimationManager.F_FingerAniamtion(BeginnerGuide_FingerAniamtionManager.FingerAnimation.AnimationNull);
    }

    public void F_SetTips3ShowStatus(bool nStatus = true)
    {
        // SetActiveRecursively toggles the whole tips panel hierarchy, children included.
        this.n_Tips3Manager.gameObject.SetActiveRecursively(nStatus);
    }

    public void F_SetTipsText(string nText = "")
    {
        this.n_Tips3Manager.F_SetLableTextData(nText);
    }

    /// <summary>
    /// Looks the text up by id through DBManager.
    /// </summary>
    public void F_SetTipsText(int nTextID = 10)
    {
        this.n_Tips3Manager.F_SetLableTextData(this.n_DBManager.F_GetStrById(nTextID));
    }

    /// <summary>
    /// Shows the tips panel, then fills it with string-table entry 415.
    /// </summary>
    public void F_ErrorTips()
    {
        this.F_SetTips3ShowStatus(true);
        this.n_Tips3Manager.F_SetLableTextData(this.n_DBManager.F_GetStrById(415));
    }

    public void F_SetTipsCoverPanelStatus(bool nStatus = true)
    {
        this.n_Tips3Manager.F_SetCoverPanelStatus(nStatus);
    }

    public void F_SetTipsCoverPanelData(CustomDelegate.BeginnerGuideStepDelegate nDelegate = null, BeginnerGuideDataType.BeginnerGuideStep nStep = BeginnerGuideDataType.BeginnerGuideStep.Null)
    {
        this.n_Tips3Manager.F_SetCoverPanelData(nDelegate, nStep);
    }

    public void F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus nStatus = BeginnerGuideTips3_IconPanelManager.IconShowStatus.OffTheIconOfCoin)
    {
        this.n_Tips3Manager.F_SetIconShowStatus(nStatus);
    }
}
