/*
 * Switches the login scene between its panels and starts entry into the game. F_SelectUI hides
 * every panel and then shows the one asked for. GameUI instead leaves the panels as they are and
 * preloads game data, raises the stored login count and requests ad data. The request carries a
 * delegate that only sets a flag; Update sees the flag on a later frame, clears it and calls
 * F_GotoGame, which picks the first scene from the player's beginner-guide step. A last-UI value
 * can be stored and read back by other scripts, but F_SelectUI never sets it.
 */
using UnityEngine;
using CustomDelegate;

/// <summary>
/// 登陆界面的UI管理类
/// </summary>

public class GamePanelManager : MonoBehaviour {
    /// <summary>
    /// Every value except GameUI has a matching panel field below; GameUI has no panel and starts
    /// game entry instead.
    /// </summary>
    public enum LoginUIType
    {
        UpdateUI,
        FirstGameUI,
        NormalGameUI,
        SelectServiceUI,
        LoginUI,
        CMMsgUI,
        CMEmailUI,
        GameUI,
        SelectCharaterUI,
        RegisterUI,
        ForgetPassWordUI1,
        ForgetPassWordUI2,
        ClauseUI,
        Login91UI,
        Login91SelectServerUI,
        Login91ModifyNameUI,
        Login37wanUI,
    }

    public GameObject UpdateUI;
    public GameObject FirstGameUI;
    public GameObject NormalGameUI;
    public GameObject SelectServiceUI;
    public GameObject LoginUI;
    public GameObject CMMsgUI;
    public GameObject CMEmailUI;
    public GameObject SelectCharaterUI;
    public GameObject RegisterUI;
    public GameObject ForgetPassWordUI1;
    public GameObject ForgetPassWordUI2;
    public GameObject ClauseUI;

    //91部分
    public GameObject Login91UI;
    public GameObject Login91SelectServerUI;
    public GameObject Login91ModifyNameUI;
    public GameObject Login37wanUI;

    /// <summary>
    /// Holds UpdateUI, the enum's first value, until F_SetLastUIType is called.
    /// </summary>
    LoginUIType n_LastLoginUIType;

    private DBManager n_DBManager;

    private LoginADDB n_LoginADDB;

    private AppDelegate n_AppDelegate;

    /// <summary>
    /// Set by the ad-data callback and cleared in Update, so each callback leads to one F_GotoGame.
    /// </summary>
    private bool n_GetADDataFinishStatus;


    // Use this for initialization
    void Start()
    {
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();

        n_LoginADDB = GameObject.FindGameObjectWithTag("NetManager").GetComponent<LoginADDB>();

        // Kept in a field so the same delegate instance is passed on every GameUI request.
        n_AppDelegate = F_GetADDataFinishFunction;
    }

    // Update is called once per frame
    void Update()
    {
        // The scene change is moved out of the callback into Update. Clearing the flag first stops
        // a repeat call on the next frame.
        if (n_GetADDataFinishStatus)
        {
            n_GetADDataFinishStatus = false;
            F_GotoGame();
        }
    }

    private void F_GetADDataFinishFunction()
    {
        n_GetADDataFinishStatus = true;
    }

    public void F_SelectUI(LoginUIType UIType) {

        Debug.LogWarning("UIType = " + UIType);
        // GameUI keeps the current panels visible while the ad request is pending. Every other
        // type first hides all 16 panels, so only the chosen one is left showing. Each panel field
        // must be assigned, or this throws.
        if (UIType != LoginUIType.GameUI)
        {
            UpdateUI.SetActiveRecursively(false);
            FirstGameUI.SetActiveRecursively(false);
            NormalGameUI.SetActiveRecursively(false);
            SelectServiceUI.SetActiveRecursively(false);
            LoginUI.SetActiveRecursively(false);
            CMMsgUI.SetActiveRecursively(false);
            CMEmailUI.SetActiveRecursively(false);
            SelectCharaterUI.SetActive(false);
            RegisterUI.SetActiveRecursively(false);
            ForgetPassWordUI1.SetActiveRecursively(false);
            ForgetPassWordUI2.SetActiveRecursively(false);
            ClauseUI.SetActiveRecursively(false);
            Login91UI.SetActiveRecursively(false);
            Login91SelectServerUI.SetActiveRecursively(false);
            Login91ModifyNameUI.SetActiveRecursively(false);
            Login37wanUI.SetActiveRecursively(false);
        }
        
        switch (UIType)
        {
            case LoginUIType.UpdateUI:
                UpdateUI.SetActiveRecursively(true);
                break;
            case LoginUIType.FirstGameUI:
                FirstGameUI.SetActiveRecursively(true);
                break;
            case LoginUIType.NormalGameUI:
                NormalGameUI.SetActiveRecursively(true);
                break;
            case LoginUIType.SelectServiceUI:
                SelectServiceUI.SetActive(true);
                break;
            case LoginUIType.LoginUI:
                LoginUI.SetActiveRecursively(true);
                break;
            case LoginUIType.GameUI:
                Debug.LogWarning("UIType2 = " + UIType);
                n_DBManager.F_GetGameNeedInfo();//开始预加载资源
                // The login count is kept as a string: "3" is parsed, increased and stored back as
                // "4". A non-numeric value makes int.Parse throw before the ad request is sent.
                n_DBManager.m_LoginDB.F_SetLoginValue(LoginDB.LoginDataType.LoginCount, (int.Parse(n_DBManager.m_LoginDB.F_GetLoginValue().m_strLoginCount) + 1).ToString());

                n_DBManager.F_SetGlobalVal(EM_GlobalKey.ChuangGuanFriend, string.Empty);

                //取流浪仙子数据。
                n_LoginADDB.F_SendLoginADRequest(n_AppDelegate);
                break;
            case LoginUIType.CMMsgUI:
                CMMsgUI.SetActiveRecursively(true);
                break;
            case LoginUIType.CMEmailUI:
                CMEmailUI.SetActiveRecursively(true);
                break;
            case LoginUIType.SelectCharaterUI:
                SelectCharaterUI.SetActiveRecursively(true);
                break;
            case LoginUIType.RegisterUI:
                RegisterUI.SetActiveRecursively(true);
                break;
            case LoginUIType.ForgetPassWordUI1:
                ForgetPassWordUI1.SetActiveRecursively(true);
                break;
            case LoginUIType.ForgetPassWordUI2:
                ForgetPassWordUI2.SetActiveRecursively(true);
                break;
            case LoginUIType.ClauseUI:
                ClauseUI.SetActiveRecursively(true);
                break;
            //91部分
            case LoginUIType.Login91UI:
                Login91UI.SetActiveRecursively(true);
                break;
            case LoginUIType.Login91SelectServerUI:
                Login91SelectServerUI.SetActiveRecursively(true);
                break;
            case LoginUIType.Login91ModifyNameUI:
                Login91ModifyNameUI.SetActiveRecursively(true);
                break;
            case LoginUIType.Login37wanUI:
                Login37wanUI.SetActiveRecursively(true);
                break;
        }
    }

    public void F_SetLastUIType(LoginUIType UIType)
    {
        n_LastLoginUIType = UIType;
    }

    public LoginUIType F_GetLastUIType()
    {
        return n_LastLoginUIType;
    }

    /// <summary>
    /// Sets the ad-display flag and then picks a scene from m_BeginnerGuideSceneID. Each listed
    /// guide step maps to its own first-time scene, while 0 and any unlisted value both go to
    /// XianFu_XT. Every branch uses the ShouYe bottom-bar button.
    /// </summary>
    public void F_GotoGame()
    {
        n_DBManager.m_LoginDB.F_SetShowADStatsu(true);

        //无新手
        if (n_DBManager.m_LoginDB.F_GetLoginValue().m_BeginnerGuideSceneID == 0)
        {
            n_DBManager.F_ChangeScence("XianFu_XT", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
        }
        //第一战
        else if (n_DBManager.m_LoginDB.F_GetLoginValue().m_BeginnerGuideSceneID == LoginDB.GameGuideType.PowerUpFight)
        {
            n_DBManager.F_ChangeScence("FirstPowerUpFight", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
        }
        //讨伐
        else if (n_DBManager.m_LoginDB.F_GetLoginValue().m_BeginnerGuideSceneID == LoginDB.GameGuideType.Cursade)
        {
            n_DBManager.F_ChangeScence("FirstCrusade", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
        }
        //通关
        else if (n_DBManager.m_LoginDB.F_GetLoginValue().m_BeginnerGuideSceneID == LoginDB.GameGuideType.PassLevel)
        {
            n_DBManager.F_ChangeScence("FirstChallengeLevelGuide", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
        }
        //整容
        else if (n_DBManager.m_LoginDB.F_GetLoginValue().m_BeginnerGuideSceneID == LoginDB.GameGuideType.Formation)
        {
            n_DBManager.F_ChangeScence("FirstFormation", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
        }
        //商店群奇岛
        else if (n_DBManager.m_LoginDB.F_GetLoginValue().m_BeginnerGuideSceneID == LoginDB.GameGuideType.ShopQKD)
        {
            n_DBManager.F_ChangeScence("FirstShop", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
        }
        else
        {
            n_DBManager.F_ChangeScence("XianFu_XT", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
        }
    }
}
