/*
 * Forwards calls from the guide's power-up panel to the finger, tip-box, cover and tips3 managers
 * and to the main UI panel. F_InitScript must run first, because F_SetTipsText(int) reads text
 * through the DBManager it caches. F_SetSceneStatus switches the main panel, clears animations and
 * initialises card data when showing. F_SetPowerUpCardInfo fills the description through
 * PowerUpPanelInitDataManager on the same object. F_ChangeUI moves the FirstPowerUpFightUIManager
 * guide to step Ten.
 */
using UnityEngine;

public class PowerUpPanelManager : MonoBehaviour {
    public BeginnerGuide_FingerAniamtionManager n_FingerAnimationManager;
    public BeginnerGuide_TipsBoxAnimationManager n_TipsBoxAnimationManager;
    public BeginnerGuide_TipsCoverManager n_TipsCoverManager;
    public BeginnerGuideTips3Manager n_Tips3Manager;
    public PowerUpPanel_MainUIPanel n_MainUIPanelManager;
    public FirstPowerUpFightUIManager n_FirstPowerUpFightUIManager;

    public GameObject n_Lable1;
    public GameObject n_Lable2;

    private DBManager n_DBManager;

    public void F_InitScript() {
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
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

    public void F_SetPowerUpFightUIPanelStatus(bool nStatus = false) {
        n_MainUIPanelManager.gameObject.SetActiveRecursively(nStatus);
    }

    //设置Box的PositionY
    public void F_SetTipsPositionY(int nPositionY) {
        // Only Y changes; X and Z keep their current local values, so the box moves vertically.
        n_Tips3Manager.transform.localPosition = new Vector3(n_Tips3Manager.transform.localPosition.x, nPositionY, n_Tips3Manager.transform.localPosition.z);
    }

    /// <summary>
    /// Clears the finger animation and the tip cover; the tips box itself is left as it is.
    /// </summary>
    public void F_ResetAniamtoin(bool nbeShow=true) {
        this.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.AnimationNull);
        this.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimationNull);
    }

    public void F_ShowTips(bool nbeShow) {
    }

    public void F_SetSceneStatus(bool nbeShow) {
        n_MainUIPanelManager.F_SetPanelStatus(nbeShow);
        // The reset runs after the panel toggle in both directions, so animations from an earlier
        // step don't stay over a hidden or re-shown panel.
        this.F_ResetAniamtoin();
        this.F_ShowTips(nbeShow);
        if (nbeShow) {
            //数据初始化
            this.GetComponent<PowerUpPanelInitDataManager>().F_InitCardData();
        }
    }

    public void F_SetPowerUpCardInfo()
    {
        this.GetComponent<PowerUpPanelInitDataManager>().F_InitCardDescription();
    }

    //界面变换
    public void F_ChangeUI(BeginnerGuide_ButtonType.ButtonType nUIType) {
        // Every button type leads to step Ten; the argument does not choose the step.
        n_FirstPowerUpFightUIManager.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Ten);
    }

    public void F_SetLablePanelShowStatus(bool nStatus) {
        n_Lable1.SetActiveRecursively(nStatus);
    }

    public void F_SetLablePanel2ShowStatus(bool nStatus) {
        n_Lable2.SetActiveRecursively(nStatus);
    }

    public void F_ResetPowerUpPanel() {
        // Hides the second label, then restores the select button and background while hiding the
        // card info.
        this.F_SetLablePanel2ShowStatus(false);
        n_MainUIPanelManager.F_ResetPowerUpUIPanel();
    }
    

    public void F_SetTips3ShowStatus(bool nStatus = true) {
        n_Tips3Manager.gameObject.SetActiveRecursively(nStatus);
    }
    public void F_SetTipsText(string nText = "") {
        n_Tips3Manager.F_SetLableTextData(nText);
    }
    //设置文字
    public void F_SetTipsText(int nTextID = 10) {
        // Turns a string id into text through DBManager; the string overload above shows its text
        // as given.
        n_Tips3Manager.F_SetLableTextData(n_DBManager.F_GetStrById(nTextID));
    }

    public void F_ErrorTips() {
    }

    public void F_SetTipsCoverPanelStatus(bool nStatus = true) {
        n_Tips3Manager.F_SetCoverPanelStatus(nStatus);
    }
    public void F_SetTipsCoverPanelData(CustomDelegate.BeginnerGuideStepDelegate nDelegate = null, BeginnerGuideDataType.BeginnerGuideStep nStep = BeginnerGuideDataType.BeginnerGuideStep.Null) {
        // With the defaults, the cover panel gets a null delegate and step Null.
        n_Tips3Manager.F_SetCoverPanelData(nDelegate, nStep);
    }

    //设置图标位置
    public void F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus nStatus = BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left) {
        n_Tips3Manager.F_SetIconShowStatus(nStatus);
    }
}
