using UnityEngine;

/// <summary>
/// Passes calls through to the finger, tips box, tips cover and text managers, and toggles the tips
/// panel and background panel. Callers drive each step of the guide through these calls.
/// </summary>
public class FirstChallengeLevelGuide_MainUIManager : MonoBehaviour {
    public BeginnerGuide_FingerAniamtionManager n_FingerAnimationManager;    // 指示箭头动画
    public BeginnerGuide_TipsBoxAnimationManager n_TipsBoxAnimationManager;  // 提示对话框动画
    public BeginnerGuide_TipsCoverManager n_TipsCoverManager;    // 提示空白动画
    public BeginnerGuide_TipsManager n_TipsManager;   // 提示管理
    public BeginnerGuide_TipsManager2 n_TipsManager2;  // 提示管理
    public GameObject n_BGPanelManager;

    public void F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation nAnimation)
    {
        n_FingerAnimationManager.F_FingerAniamtion(nAnimation);
    }

    public void F_SetTipsBoxAnimation(BeginnerGuide_TipsBoxAnimationManager.TipsBoxAnimation nAnimation)
    {
        n_TipsBoxAnimationManager.F_TipsBoxAniamtion(nAnimation);
    }

    public void F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation nAnimation)
    {
        n_TipsCoverManager.F_TipsCoverAniamtion(nAnimation);
    }

    /// <summary>
    /// The text change goes to n_TipsManager2, not n_TipsManager.
    /// </summary>
    public void F_SetTipsText(int nTextID)
    {
        n_TipsManager2.F_ChangeText(nTextID);
    }

    /// <summary>
    /// Only the finger and cover animations are reset; the tips box animation is left as it is.
    /// </summary>
    public void F_ResetAniamtoin()
    {
        n_FingerAnimationManager.F_FingerAniamtion(BeginnerGuide_FingerAniamtionManager.FingerAnimation.AnimationNull);
        n_TipsCoverManager.F_TipsCoverAniamtion(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimationNull);
    }

    /// <summary> 是否显示文字面板 </summary>
    public void F_ShowTips(bool nbeShow = true)
    {
        // Activates or deactivates the whole object holding n_TipsManager2, children included.
        n_TipsManager2.gameObject.SetActiveRecursively(nbeShow);
    }

    /// <summary> 显示背景面板 </summary>
    public void F_ShowBGPanel(bool nbeShow = true)
    {
        n_BGPanelManager.SetActiveRecursively(nbeShow);
    }

    /// <summary>
    /// Makes the text panel visible before setting the text, so the message is not left on a hidden
    /// panel.
    /// </summary>
    public void F_ErrorTips()
    {
        F_ShowTips();
        F_SetTipsText(415);
    }
}
