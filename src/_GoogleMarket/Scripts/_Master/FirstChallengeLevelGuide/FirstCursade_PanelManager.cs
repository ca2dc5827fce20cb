/*
 * Groups the crusade guide's on-screen helpers behind one component: a finger animation manager, a
 * tip cover manager, two tips managers, the crusade animation manager and the crusade detail UI.
 * Callers switch guide visuals through these thin wrappers, which forward to the matching manager
 * or toggle its GameObject. Tip text goes through n_TipsManager2, and F_ShowTips toggles that same
 * object.
 */
using UnityEngine;

public class FirstCursade_PanelManager : MonoBehaviour {

    // 各提醒玩家的Animation管理器
    public BeginnerGuide_FingerAniamtionManager n_FingerAnimationManager;   // 头手指头动画管理器 
    public BeginnerGuide_TipsCoverManager n_TipsCoverManager;               // Tip提示动画管理器
    public BeginnerGuide_TipsManager n_TipsManager;                         // Tip面板显示管理器
    public BeginnerGuide_TipsManager2 n_TipsManager2;                       // Tip面板文字动画管理器 

    public CrusadeAnimManager n_CrusadeAnimManager;                         // 讨伐动画管理器
    public FirstCursade_DetailUIManager n_FirstCursade_DetailUIManager;     // 讨伐界面管理器

	
    /// <summary>
    /// Toggles both the object tree and the component itself, so passing false also stops the
    /// component's Update calls.
    /// </summary>
    public void F_SetCrusadeAnim(bool nStatus = true)
    {
        n_CrusadeAnimManager.gameObject.SetActiveRecursively(nStatus);
        n_CrusadeAnimManager.enabled = nStatus;
    }

    public void F_SetCrusadeDetailUIStatus(bool nStatus = true)
    {
        n_FirstCursade_DetailUIManager.gameObject.SetActiveRecursively(nStatus);
        n_FirstCursade_DetailUIManager.enabled = nStatus;
    }

    public void F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation nAnimation)
    {
        n_FingerAnimationManager.F_FingerAniamtion(nAnimation);
    }
    public void F_SetTipsBoxAnimation(BeginnerGuide_TipsBoxAnimationManager.TipsBoxAnimation nAnimation)
    {
    }

    public void F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation nAnimation)
    {
        n_TipsCoverManager.F_TipsCoverAniamtion(nAnimation);
        
    }
    
    public void F_SetTipsText(int nTextID)
    {
        n_TipsManager2.F_ChangeText(nTextID);
    }

    /// <summary>
    /// Called without arguments it passes an empty string; the int overload above passes a text ID
    /// instead.
    /// </summary>
    public void F_SetTipsText(string nText = "")
    {
        n_TipsManager2.F_ChangeText(nText);
    }
    /// <summary>
    /// Sets both the finger and the cover to their Null animations; guide steps call this before
    /// choosing new ones.
    /// </summary>
    public void F_ResetAniamtoin()
    {
        n_FingerAnimationManager.F_FingerAniamtion(BeginnerGuide_FingerAniamtionManager.FingerAnimation.AnimationNull);
        n_TipsCoverManager.F_TipsCoverAniamtion(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimationNull);
    }   

    public void F_ShowTips(bool nStatus = true)
    {
        n_TipsManager2.gameObject.SetActiveRecursively(nStatus);
    }

    public void F_ErrorTips()
    {
    }
    /// <summary>
    /// Unlike F_SetCrusadeDetailUIStatus, this only toggles the object and leaves the component's
    /// enabled flag as it is.
    /// </summary>
    public void F_ShowCrusadePanel(bool nStatus)
    {
        n_FirstCursade_DetailUIManager.gameObject.SetActiveRecursively(nStatus);
    }
}
