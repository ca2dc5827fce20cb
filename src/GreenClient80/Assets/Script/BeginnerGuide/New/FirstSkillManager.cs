/*
 * Drives the skill guide through steps One to Five. Start caches DBManager, initialises the
 * background panel, wraps F_SetGameGuideStep in a delegate and shows text 470 with the icon on the
 * left. The delegate is handed to the panel together with a target step, Three for skill use and
 * Four for clearing monsters. Step Four shows the result tips, and Five sends the
 * SkillFinishStatus guide request, then changes scene. Outside callers start the sequence through
 * F_SetGameGuideStep_New00.
 */
using UnityEngine;

public class FirstSkillManager : BeginnerGuideDataType{
    public FirstSkill_BGPanelManager n_FirstSkillBGPanelManager;
    private CustomDelegate.BeginnerGuideStepDelegate n_BeginnerGuideStepDelegate;

    private DBManager n_DBManager;

    private int n_DestroyMonsterCount;

    void Start() {
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();

        n_FirstSkillBGPanelManager.F_InitScript();
        // One delegate instance is reused for every hand-off, so each callback re-enters this
        // method.
        n_BeginnerGuideStepDelegate = new CustomDelegate.BeginnerGuideStepDelegate(F_SetGameGuideStep);

        n_FirstSkillBGPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Left);
        n_FirstSkillBGPanelManager.F_SetTipsText(470);
    }

	public void F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep nStep){

        // Sent before the switch, so the request goes out before the Five case changes scene.
        if (nStep == BeginnerGuideStep.Five)
        {
            n_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.SkillFinishStatus, -1);
        }


        Debug.Log("xxx = " + nStep);

        switch(nStep){
            case BeginnerGuideStep.One:
                n_FirstSkillBGPanelManager.F_SetTipsCoverPanelStatus(false);
                n_FirstSkillBGPanelManager.F_ResetAniamtoin();
                n_FirstSkillBGPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation1);
                n_FirstSkillBGPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation1);
                break;
            case BeginnerGuideStep.Two:
                n_FirstSkillBGPanelManager.F_ResetAniamtoin();
                n_FirstSkillBGPanelManager.F_SetTips3ShowStatus(false);
                // Hands the delegate and step Three to the panel, which is how the guide reaches
                // Three from here.
                n_FirstSkillBGPanelManager.F_UseSkill(n_BeginnerGuideStepDelegate, BeginnerGuideStep.Three);
                break;
            case BeginnerGuideStep.Three:

                // Same pattern as Two, with Four as the target step.
                n_FirstSkillBGPanelManager.F_DestroyAllMonster(n_BeginnerGuideStepDelegate, BeginnerGuideStep.Four);
                
                break;
            case BeginnerGuideStep.Four:
                n_FirstSkillBGPanelManager.F_UpdateKillMonsterData();
                n_FirstSkillBGPanelManager.F_SetSkillShowStatus(false);

                n_FirstSkillBGPanelManager.F_SetTips3ShowStatus(true);
                n_FirstSkillBGPanelManager.F_SetTipsIconShowStatus(BeginnerGuideTips3_IconPanelManager.IconShowStatus.Right);
                n_FirstSkillBGPanelManager.F_SetTipsCoverPanelStatus(false);

                n_FirstSkillBGPanelManager.F_SetTipsText(471);

                n_FirstSkillBGPanelManager.F_ResetAniamtoin();
                n_FirstSkillBGPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation2);
                break;
            //结束
            case BeginnerGuideStep.Five:
                // Sets the boss-guide flag on the story DB before leaving the scene.
                n_DBManager.m_StoryObstacleDB.IsBossGuide = true;
                n_DBManager.F_ChangeScence("XianFu_XT", UnderBarNew_BtnMgr.showBtn_type.XianFu);
                break;
        }
	}

    //对外的接口
    public void F_SetGameGuideStep_New00() {
        // Hides the tips box, then enters step One, which also hides the tip cover and restarts
        // the finger and cover animations.
        n_FirstSkillBGPanelManager.F_SetTips3ShowStatus(false);
        this.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.One);
    }

    public void F_SetKillMonsterCount() {
        // Starts at 0 and is only ever incremented; nothing here resets it.
        n_DestroyMonsterCount++;
    }

    public int F_GetKillMonsterCount() {
        return n_DestroyMonsterCount;
    }
}
