/*
 * Front for the guide's main fight panel; each setter forwards to one referenced manager.
 * F_SetTipsShowStatus and F_SetMainUIBGPanelStatus switch whole objects on or off.
 * F_ResetAniamtoin clears the background effect, the finger animation and the tip cover together.
 */
using UnityEngine;

public class FirstPowerUpFight_MainUIPanel_UIManager : MonoBehaviour {

    public FirstPowerUpFight_MainUIPanel_BGManager n_BGManager;
    public BeginnerGuide_FingerAniamtionManager n_FingerAnimationManager;
    public BeginnerGuide_TipsBoxAnimationManager n_TipsBoxAnimationManager;
    public BeginnerGuide_TipsCoverManager n_TipsCoverManager;
    public BeginnerGuide_TipsManager n_TipsManager;
    public FirstPowerUpFight_MainUIPanel_BossInfo n_FirstPowerUpFight_MainUIPanel_BossInfo;
	
 


    public void F_SetBGEffect(bool nValid) {
        n_BGManager.F_SetScriptController(nValid);
    }

    public void F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation nAnimation) {
        n_FingerAnimationManager.F_FingerAniamtion(nAnimation);
    }

    public void F_SetTipsBoxAnimation(BeginnerGuide_TipsBoxAnimationManager.TipsBoxAnimation nAnimation) {
        n_TipsBoxAnimationManager.F_TipsBoxAniamtion(nAnimation);
    }

    public void F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation nAnimation) {
        n_TipsCoverManager.F_TipsCoverAniamtion(nAnimation);
    }

    public void F_SetTipsText(int nTextID) {
        n_TipsManager.F_ChangeText(nTextID);
    }
   
    public void F_SetTipsShowStatus(bool nStatus = false) {
        // SetActiveRecursively switches the tips object and all its children; the default false
        // hides them, as BossInfo does after the boss falls.
        n_TipsManager.gameObject.SetActiveRecursively(nStatus);
    }
   
    public void F_SetMainUIBGPanelStatus(bool nStatus = false) {
        n_BGManager.gameObject.SetActiveRecursively(nStatus);
    }

    public void F_SetBloodStatus() {
        // Empties the boss bar, so the next completed drag pass in HitBoss shows the fight
        // animation instead of reducing blood.
        n_FirstPowerUpFight_MainUIPanel_BossInfo.F_ClearBloodValue();
    }

    public void F_ResetAniamtoin() {
        this.F_SetBGEffect(false);
        this.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.AnimationNull);
        this.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimationNull);
    }

    public void F_ErrorTips() {
        // Shows the text with id 415 through the tips manager.
        n_TipsManager.F_ChangeText(415);
    }
}
