/*
 * Drives the first challenge-level beginner guide as a twelve-step sequence over two panels, a
 * main menu panel and a challenge-level panel, each reached through its own guide manager
 * component. Start wires up those managers and the scene-wide managers found by tag, then opens
 * the challenge-level panel on its step-Three layout with the first cover shown. Each later step
 * arrives through F_SetGameGuideStep. That method sends a game-guide request for the step, then
 * resets and reconfigures the finger animation, tip cover and tip text of the panel in use. The
 * last step sends -1 and changes to another scene.
 */
using UnityEngine;

public class FirstChallengeLevelGuide_UIPanelManager : BeginnerGuideDataType {

    // 面板Prefab 
    public GameObject n_MainUIPanel;                                                        // 主菜单面板
    public GameObject n_ChallengeLevelUIPanel;                                              // 挑战关卡面板
    /// <summary>
    /// Passed as the first argument to the alert shown at step Ten.
    /// </summary>
    public GameObject n_FightAnimation;
    public UnderBarNew_BtnAdderMgr n_BtnAdderManager;

    /// <summary>
    /// Start activates element 0, so the array needs at least one entry.
    /// </summary>
    public GameObject[] m_Cover; // 将所有提示的覆盖物装入 

    // Manager 
    private AlertMgr n_AlertManager;
    private DBManager n_DBManager;
    private EventManager n_EventManager;
    private BeginnerGuide_Manager n_BeginnerGuide_Manager;
    private DelegateMgr n_DelegateMgr;

    // 每个主面板的Manager
    private FirstChallengeLevelGuide_MainUIManager n_MainUIManager;
    private FirstChallengeLevelGuide_ChallengeLevelUIPanelManager n_ChallengeLevelUIPanelManager;
    // Step
    private BeginnerGuideStep n_GuideStep = BeginnerGuideStep.One;


    // Use this for initialization
    void Start () {
        // Both panel objects must carry their guide manager components, or these fields stay null
        // and the calls below throw.
        n_MainUIManager = n_MainUIPanel.GetComponent<FirstChallengeLevelGuide_MainUIManager>();
        n_ChallengeLevelUIPanelManager = n_ChallengeLevelUIPanel.GetComponent<FirstChallengeLevelGuide_ChallengeLevelUIPanelManager>();
        
        // AlertMgr and EventManager are looked up on the same EventManager-tagged object, and
        // BeginnerGuide_Manager and DelegateMgr on the NetManager-tagged one. If a tag has no
        // object, FindGameObjectWithTag returns null and the GetComponent call throws.
        n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_EventManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<EventManager>();
        n_BeginnerGuide_Manager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<BeginnerGuide_Manager>();
        n_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
        

        // Same hide-main, show-challenge layout as step Three, but with text 474 instead of 475
        // and no finger or cover animation. n_GuideStep still holds One afterwards.
        n_MainUIManager.F_ShowTips(false);
        n_MainUIManager.F_ShowBGPanel(false);
        n_MainUIManager.F_ResetAniamtoin();

        n_ChallengeLevelUIPanelManager.F_ShowTips(true);
        n_ChallengeLevelUIPanelManager.F_ShowBGPanel(BeginnerGuideStep.Three);
        n_ChallengeLevelUIPanelManager.F_ShowBGPanel(true);
        n_ChallengeLevelUIPanelManager.F_ResetAniamtoin();

        // 开启Tip提示1 - 选择关卡已被选中的关卡
        m_Cover[0].SetActiveRecursively(true);

        n_ChallengeLevelUIPanelManager.F_SetTipsText(474);

    }
	
	
    /// <summary>
    /// Records nStep and sends it as a PassLevel game-guide request, then lays out the panels for
    /// that step. Each case resets the animations of the panel it touches before starting new ones,
    /// so the previous step's finger and cover do not stay on screen.
    /// </summary>
    public void F_SetGameGuideStep(BeginnerGuideStep nStep)
    {
        n_GuideStep = nStep;
        Debug.Log("Step = " + nStep);

        // set
        if(nStep != BeginnerGuideStep.Twelve)
            n_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.PassLevel , (int)nStep);
        else
            n_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.PassLevel , -1); //最后一步

        switch (nStep)
        {     
            // set animation
            case BeginnerGuideStep.One:
                // Steps One and Two stay on the main panel and differ only in finger and cover
                // animation (1 or 2) and text (460 or 461).
                n_MainUIManager.F_ResetAniamtoin();
                n_MainUIManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation1);
                n_MainUIManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation1);
                n_MainUIManager.F_SetTipsText(460);
                break;

            case BeginnerGuideStep.Two:
                n_MainUIManager.F_ResetAniamtoin();
                n_MainUIManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation2);
                n_MainUIManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation2);
                n_MainUIManager.F_SetTipsText(461);
                break;

            // 切换场景
            case BeginnerGuideStep.Three:
                // Hands the guide from the main panel to the challenge-level panel. The main
                // panel's tips and background are hidden before the challenge panel's background
                // is set for this step and shown.
                n_MainUIManager.F_ShowTips(false);
                n_MainUIManager.F_ShowBGPanel(false);
                n_MainUIManager.F_ResetAniamtoin();


                n_ChallengeLevelUIPanelManager.F_ShowTips(true);
                n_ChallengeLevelUIPanelManager.F_ShowBGPanel(nStep);
                n_ChallengeLevelUIPanelManager.F_ShowBGPanel(true);
                n_ChallengeLevelUIPanelManager.F_ResetAniamtoin();
                n_ChallengeLevelUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation1);
                n_ChallengeLevelUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation1);
                n_ChallengeLevelUIPanelManager.F_SetTipsText(475);
                break;

            case BeginnerGuideStep.Four:
                n_ChallengeLevelUIPanelManager.F_ShowTips(true);
                n_ChallengeLevelUIPanelManager.F_ShowBGPanel(nStep);

                n_ChallengeLevelUIPanelManager.F_ResetAniamtoin();
                n_ChallengeLevelUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation2);
                n_ChallengeLevelUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation2);
                n_ChallengeLevelUIPanelManager.F_SetTipsText(477);
                break;


            case BeginnerGuideStep.Five:
                // Tips are turned on here and off again below, so after step Five only finger and
                // cover animation 3 are visible and no text is set.
                n_ChallengeLevelUIPanelManager.F_ShowTips(true);

                n_ChallengeLevelUIPanelManager.F_ShowBGPanel(nStep);

                n_ChallengeLevelUIPanelManager.F_ShowTips(false);
                n_ChallengeLevelUIPanelManager.F_ResetAniamtoin();
                n_ChallengeLevelUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation3);
                n_ChallengeLevelUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation3);
                break;

            // 因为NGUI Wrap Conent需要Update一下 所以多加一步
            case BeginnerGuideStep.Six:
                // Only clears the animations and updates the background for Six; the next finger
                // and cover appear in step Seven.
                n_ChallengeLevelUIPanelManager.F_ResetAniamtoin();
                n_ChallengeLevelUIPanelManager.F_ShowBGPanel(nStep);
                break;

            case BeginnerGuideStep.Seven:
                n_ChallengeLevelUIPanelManager.F_ResetAniamtoin();
                n_ChallengeLevelUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation4);
                n_ChallengeLevelUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation4);

                // 取得战斗奖励经验和金币
                GameObject.Find("Pro_CG_UnhavePic(Clone)").GetComponent<Pro_CG_UnhavePic>().F_SetExpAndGold(15 , 35);
                // Runs after the reward of 15 exp and 35 gold is set on the object that
                // GameObject.Find locates by its exact clone name; if no object has that name, the
                // previous line throws.
                n_DBManager.m_PlayerDB.F_SendPlayerInfoRequest();
                break;

            // 战斗
            case BeginnerGuideStep.Eight:
                // Sets the alert's return value to OK with an empty string before the fight layout
                // is shown.
                n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK , string.Empty);

                n_MainUIManager.F_ShowTips(false);
                n_MainUIManager.F_ShowBGPanel(false);
                n_MainUIManager.F_ResetAniamtoin();

                // This step shows only a tip cover (animation 5) and text 478, with no finger
                // animation.
                n_ChallengeLevelUIPanelManager.F_ShowBGPanel(nStep);
                n_ChallengeLevelUIPanelManager.F_ShowBGPanel(true);
                n_ChallengeLevelUIPanelManager.F_ShowTips(true);
                n_ChallengeLevelUIPanelManager.F_SetTipsText(478);

                n_ChallengeLevelUIPanelManager.F_ResetAniamtoin();
                n_ChallengeLevelUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation5 );
                break;


            // 战斗完后的提示
            case BeginnerGuideStep.Nine:
                n_ChallengeLevelUIPanelManager.F_ShowTips(true);
                n_ChallengeLevelUIPanelManager.F_SetTipsText(466);
                // The post-fight text 466 is repositioned with 330 before the background changes
                // for this step.
                n_ChallengeLevelUIPanelManager.F_SetTipsPosition(330);
                n_ChallengeLevelUIPanelManager.F_ShowBGPanel(nStep);

                n_ChallengeLevelUIPanelManager.F_ResetAniamtoin();
                n_ChallengeLevelUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation6);
                n_ChallengeLevelUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation6 );
                break;

            // 进入下个场景
            case BeginnerGuideStep.Ten:
                n_ChallengeLevelUIPanelManager.F_ShowTips(false);
                n_ChallengeLevelUIPanelManager.F_ResetAniamtoin();
                n_ChallengeLevelUIPanelManager.F_ShowBGPanel(nStep);
                // Tips are hidden, and an alert is shown with n_FightAnimation, this fixed
                // comma-separated message, a null third argument and two empty strings.
                string nMessage = "0, 1, 100, 1, 1, 60137";
                n_AlertManager.F_ShowAlert(n_FightAnimation , nMessage , null , string.Empty ,string.Empty);
                break;

            case BeginnerGuideStep.Eleven:
                n_ChallengeLevelUIPanelManager.F_ResetAniamtoin();
                n_ChallengeLevelUIPanelManager.F_SetFingerAnimation(BeginnerGuide_FingerAniamtionManager.FingerAnimation.Animation7);
                n_ChallengeLevelUIPanelManager.F_SetTipsCover(BeginnerGuide_TipsCoverManager.TipsCoverAnimation.TipsCoverAnimation7);
                break;
            case BeginnerGuideStep.Twelve:
                // Fires Task_Action with 5 through DelegateMgr before changing to the XianFu_XT
                // scene with the Chuanguan bottom button type.
                n_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.Task_Action , 5 , null);
                n_DBManager.F_ChangeScence("XianFu_XT", UnderBarNew_BtnMgr.showBtn_type.Chuanguan);
                break;
		}
	}


    /// <summary>
    /// Both private helpers jump straight to step Three; this one first writes a separator line at
    /// error log level.
    /// </summary>
    private void F_SetGameGuideStep_New07()
    {
        Debug.LogError("__________");
        F_SetGameGuideStep(BeginnerGuideStep.Three);
    }

    private void F_SetGameGuideStep_New08()
    {
        F_SetGameGuideStep(BeginnerGuideStep.Three);
    }
    

    
    /// <summary>
    /// Returns the step last passed to F_SetGameGuideStep, or One if it has not been called, since
    /// Start does not change it.
    /// </summary>
    public BeginnerGuideStep F_GetGameGuideStep()
    {
        return n_GuideStep;
    }
}
