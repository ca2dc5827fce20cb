/*
 * Drives the bottom navigation bar: each click handler picks a showBtn_type and either switches
 * panels in place through UpdateView when the XianFu_XT scene is loaded, or stores the type in
 * ControlManager.mGshowBtn_type and asks DBManager to load that scene, where Start shows it again
 * through UpdateViewEx. UpdateView shows the new panel at once, but leaves the old one in
 * mLastType; Update hides it two frames later. While a hide is pending, UpdateView,
 * Click_ZhengRong and Set_Lamp_FG refuse new requests. Network callbacks only set flags or store
 * values, and Update acts on them on a later frame: the finished-task badge, the free-buy badge
 * and timer, and the two-part formation load. Update also refreshes the unread-message badge every
 * frame.
 */
using System;
using System.Collections;
using UnityEngine;

public class UnderBar_ScrollMgr : MonoBehaviour
{
    /// <summary>
    /// Indexed by (int)showBtn_type for every type below TaskStats, so the array order must follow
    /// the enum; entry 1 is also the panel hidden before prefab panels are shown, and its parent is
    /// where those prefabs are attached.
    /// </summary>
    public UnityEngine.MonoBehaviour[] m_CommonPanel;

    public UnityEngine.GameObject ScrollItemMenu;

    private AtlasManager Script_AtlasManager;

    private DBManager script_DBManager;

    private ControlManager Script_ControlManager;

    private AlertMgr Script_AlertManager;

    private GuanQiaCEOMgr GuanQiaCEO;

    private DelegateMgr m_DelegateMgr;

    private FriendDB m_FriendDB;

    /// <summary>
    /// Kept as a string because it is copied straight into the message badge label. It is filled by
    /// F_SetScrollLayer and shown only when DelegateMgr reports zero messages.
    /// </summary>
    private string FriendMsgCount = "0";

    private CustomDelegate.AppDelegate n_GetFormationDataDelegate;

    private CustomDelegate.AppDelegate n_GetFormationItemDataDelegate;

    /// <summary>
    /// Resources paths for the types from TaskStats onward; a type k steps past TaskStats loads
    /// entry k, so TaskStats itself loads entry 0.
    /// </summary>
    private string[] m_PanelNameStr;

    /// <summary>
    /// Holds the one prefab panel instantiated by UpdateView or UpdateViewEx; HideCommonPanel
    /// destroys it and sets it back to null.
    /// </summary>
    public GameObject m_OtherPanel;

    public GameObject m_XianFuPanel;

    public GameObject ScrollLayer;

    public UISprite[] Lamp_FG;

    public GameObject Button_JianTou;

    public GameObject Layer_JianTou;

    public GameObject RenWu_Anim_Bg;

    public GameObject RenWu_Anim_XuanZhuang;

    public GameObject TaskBg;

    public UILabel TaskFont;

    public UILabel n_LableMessageTips;

    public UISprite n_LabelMessageBg;

    /// <summary>
    /// Last finished-task count read in FinishTaskCount_CallBack; it stays 0 until the first reply
    /// arrives.
    /// </summary>
    private int RenWu_Count;

    /// <summary>
    /// Set by FinishTaskCount_CallBack and cleared by Update, so the badge is redrawn once per
    /// reply.
    /// </summary>
    private bool IsSetTaskCount;

    /// <summary>
    /// The panel that is waiting to be hidden. MaxType means nothing is pending, and any smaller
    /// value also acts as the lock that blocks new view switches.
    /// </summary>
    private UnderBarNew_BtnMgr.showBtn_type mLastType;

    /// <summary>
    /// Blocks repeat calls of Button_Choice until UpdateView clears it.
    /// </summary>
    private bool IsShowGuanQiaChoice;

    /// <summary>
    /// Counts Update calls after a switch; the old panel is hidden when it passes 1, which is on
    /// the second Update.
    /// </summary>
    private int mFrameNum;

    /// <summary>
    /// Set by the free-buy reply callback; Update consumes it and calls UpdateFreeBuy.
    /// </summary>
    private bool n_FreeBuyStatsToServer;

    private CustomDelegate.AppDelegate n_FreeBuyAppDelegate;

    /// <summary>
    /// Minute of the day (hour*60+minute) at which free-buy data must be requested again; 0 means
    /// no refresh is scheduled.
    /// </summary>
    private long m_FreeBuyFinishTimers;

    public GameObject m_freeBuyNumObj01;

    public GameObject m_freeBuyNumObj01Bg;

    public GuanQia_ShouYe_Anim n_GuanQiaShouYeAnim;

    /// <summary>
    /// Set in OnEnable, so the most recently enabled instance is returned. Nothing here clears it
    /// again.
    /// </summary>
    private static UnderBar_ScrollMgr manager;

    private bool isDuoBaoInvoke;

    private bool isTaoFaInvoke;

    public GameObject n_SpecialPanel;

    private bool b_JianBian = true;

    private float f_JianBianV = 0.013f;

    private bool IsButton_Sprite = true;

    /// <summary>
    /// Becomes true only when the server answers the featureId=2 notify request; until then each
    /// Click_BeiBao sends that request again.
    /// </summary>
    private bool isBeiBaoConfirmed;

    private void Start()
    {
        // The references must be found first, because script_DBManager is used a few lines below
        // without a null check. If no DBManager-tagged object exists, FindDB leaves them all null.
        this.FindDB();
        this.m_PanelNameStr = new string[10];
        this.m_PanelNameStr[0] = "allPanel/TaskPanel";
        this.m_PanelNameStr[1] = "allPanel/ArenaPanel";
        this.m_PanelNameStr[2] = "allPanel/SettingPanel";
        this.m_PanelNameStr[3] = "allPanel/TujianPanel";
        this.m_PanelNameStr[4] = "allPanel/FriendPanel";
        this.m_PanelNameStr[5] = "allPanel/ChuanguanPanel";
        this.m_PanelNameStr[6] = "allPanel/BeibaoPanel";
        this.m_PanelNameStr[7] = "allPanel/DuobaoPanel";
        this.m_PanelNameStr[8] = "allPanel/ActivityCenterPanel";
        this.m_PanelNameStr[9] = "allPanel/MessagePanel";
        // Starts with no pending hide, so the first click is not blocked by the transition lock.
        this.mLastType = UnderBarNew_BtnMgr.showBtn_type.MaxType;
        // After a scene change, this restores the panel that a click handler stored in
        // mGshowBtn_type before calling F_ChangeScence.
        if (this.Script_ControlManager != null && Application.loadedLevelName == "XianFu_XT")
        {
            this.UpdateViewEx(this.Script_ControlManager.mGshowBtn_type);
        }
        // Removed again in OnDestroy, so DBManager does not keep calling a destroyed bar.
        DBManager.OnChangeGameStats += this.UpdateView;
        CustomDelegate.AppDelegate pAppDelegate = new CustomDelegate.AppDelegate(this.FinishTaskCount_CallBack);
        this.script_DBManager.m_XianFuDB.SendNet_FinishTaskCount(pAppDelegate);
        if (this.m_DelegateMgr != null)
        {
            this.m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange, null, null);
        }
        this.UpdateFreeBuyToServer();
    }

    private void Update()
    {
        // Deferred hide: UpdateView has shown the new panel and left the previous type in
        // mLastType. Hiding it only on the second Update gives the new panel a frame to come up
        // first.
        if (this.mLastType < UnderBarNew_BtnMgr.showBtn_type.MaxType)
        {
            this.mFrameNum++;
            if (this.mFrameNum > 1)
            {
                // The panel at entry 1 stays visible under the XianFu and ShouYe views and is
                // hidden under every other type.
                if (this.Script_ControlManager.mGshowBtn_type != UnderBarNew_BtnMgr.showBtn_type.XianFu && this.Script_ControlManager.mGshowBtn_type != UnderBarNew_BtnMgr.showBtn_type.ShouYe)
                {
                    this.m_CommonPanel[1].gameObject.SetActiveRecursively(false);
                }
                this.HideCommonPanel(this.mLastType);
                // Setting MaxType releases the lock that UpdateView, Click_ZhengRong and
                // Set_Lamp_FG check.
                this.mLastType = UnderBarNew_BtnMgr.showBtn_type.MaxType;
                this.mFrameNum = 0;
            }
        }
        if (this.IsSetTaskCount)
        {
            this.IsSetTaskCount = false;
            this.setTaskCount();
        }
        // No free-buy refresh while the shop is open; UpdateView likewise skips the request for
        // ShangCheng.
        if (this.Script_ControlManager.mGshowBtn_type != UnderBarNew_BtnMgr.showBtn_type.ShangCheng)
        {
            if (this.m_FreeBuyFinishTimers > 0L)
            {
                // Example: a finish time of 650 set at 10:30 triggers the request once the clock
                // reaches 10:50, since 10*60+50 = 650.
                if ((long)(DateTime.Now.Hour * 60 + DateTime.Now.Minute) >= this.m_FreeBuyFinishTimers)
                {
                    this.UpdateFreeBuyToServer();
                }
            }
        }
        if (this.n_FreeBuyStatsToServer)
        {
            this.n_FreeBuyStatsToServer = false;
            this.UpdateFreeBuy();
        }
        if (this.script_DBManager == null || this.script_DBManager.m_FormationDB == null)
        {
            return;
        }
        // Both replies started by Click_ZhengRong and OnClickZhengRong must have arrived. Clearing
        // both flags right away makes the switch to Zhengrong happen once per pair of replies.
        if (this.script_DBManager.m_FormationDB.F_GetFormationDataResult() && this.script_DBManager.m_FormationDB.F_GetFormationItemDataResult())
        {
            this.script_DBManager.m_FormationDB.F_SetFormationDataResult(false);
            this.script_DBManager.m_FormationDB.F_SetFormationItemDataResult(false);
            if (Application.loadedLevelName == "XianFu_XT")
            {
                this.UpdateView(UnderBarNew_BtnMgr.showBtn_type.Zhengrong);
            }
            else
            {
                this.Set_Lamp_FG(UnderBarNew_BtnMgr.showBtn_type.Zhengrong, false);
                this.Script_ControlManager.mGshowBtn_type = UnderBarNew_BtnMgr.showBtn_type.Zhengrong;
                this.script_DBManager.F_ChangeScence("XianFu_XT", UnderBarNew_BtnMgr.showBtn_type.Zhengrong);
            }
        }
        // Uses Unity's object-to-bool test, so the badge code is skipped when no label is assigned
        // or it has been destroyed.
        if (this.n_LableMessageTips)
        {
            if (this.m_DelegateMgr != null)
            {
                int num = this.m_DelegateMgr.F_Get_IsALL_MESSAGE_COUNT();
                // A nonzero total from DelegateMgr wins; otherwise the friend-message count cached
                // by F_SetScrollLayer is shown.
                if (num != 0)
                {
                    this.n_LableMessageTips.text = num.ToString();
                }
                else
                {
                    this.n_LableMessageTips.text = this.FriendMsgCount.ToString();
                }
            }
            // int.Parse throws unless the label text is an integer, so the label must start with
            // numeric text whenever m_DelegateMgr is null. A zero hides both the number and its
            // background.
            if (int.Parse(this.n_LableMessageTips.text) == 0)
            {
                this.n_LableMessageTips.enabled = false;
                this.n_LabelMessageBg.enabled = false;
            }
            else
            {
                this.n_LableMessageTips.enabled = true;
                this.n_LabelMessageBg.enabled = true;
            }
        }
    }

    private void OnDestroy()
    {
        DBManager.OnChangeGameStats -= this.UpdateView;
    }

    /// <summary>
    /// Returns null until some instance has run OnEnable.
    /// </summary>
    public static UnderBar_ScrollMgr getInstance()
    {
        return UnderBar_ScrollMgr.manager;
    }

    private void OnEnable()
    {
        UnderBar_ScrollMgr.manager = this;
    }

    public void UpdateFreeBuyToServer()
    {
        // Clearing the finish time stops Update from sending the request again every frame until
        // the reply sets a new time.
        this.m_FreeBuyFinishTimers = 0L;
        // The delegate is created once and reused for every request.
        if (this.n_FreeBuyAppDelegate == null)
        {
            this.n_FreeBuyAppDelegate = new CustomDelegate.AppDelegate(this.F_FreeBuyStatusFunction);
        }
        this.script_DBManager.m_BagDB.F_SendGetFreeBuyDataRequest(this.n_FreeBuyAppDelegate);
    }

    /// <summary>
    /// Only sets a flag; the badge and timer are updated in the next Update.
    /// </summary>
    private void F_FreeBuyStatusFunction()
    {
        this.n_FreeBuyStatsToServer = true;
    }

    private void UpdateFreeBuy()
    {
        // When both timers are positive, the smaller one is used. Example: at 10:30 with 3-star 20
        // and 4-star 45, the finish time is 630+20 = 650. The timer values are added to minutes of
        // the day.
        if (this.script_DBManager.m_BagDB.n_TimerData4Star > 0 && this.script_DBManager.m_BagDB.n_TimerData3Star > 0)
        {
            if (this.script_DBManager.m_BagDB.n_TimerData4Star > this.script_DBManager.m_BagDB.n_TimerData3Star)
            {
                this.m_FreeBuyFinishTimers = (long)(DateTime.Now.Hour * 60 + DateTime.Now.Minute + this.script_DBManager.m_BagDB.n_TimerData3Star);
            }
            else
            {
                this.m_FreeBuyFinishTimers = (long)(DateTime.Now.Hour * 60 + DateTime.Now.Minute + this.script_DBManager.m_BagDB.n_TimerData4Star);
            }
        }
        else if (this.script_DBManager.m_BagDB.n_TimerData4Star > 0)
        {
            this.m_FreeBuyFinishTimers = (long)(DateTime.Now.Hour * 60 + DateTime.Now.Minute + this.script_DBManager.m_BagDB.n_TimerData4Star);
        }
        else if (this.script_DBManager.m_BagDB.n_TimerData3Star > 0)
        {
            this.m_FreeBuyFinishTimers = (long)(DateTime.Now.Hour * 60 + DateTime.Now.Minute + this.script_DBManager.m_BagDB.n_TimerData3Star);
        }
        else
        {
            // No pending timer leaves the finish time at 0, which turns off the check in Update.
            this.m_FreeBuyFinishTimers = 0L;
        }
        int num = 0;
        if (this.script_DBManager.m_BagDB.n_TimerData3Star == 0)
        {
            num++;
        }
        if (this.script_DBManager.m_BagDB.n_TimerData4Star == 0)
        {
            num++;
        }
        // The badge shows 1 when n_TimerDataAllStar is zero or negative and is hidden otherwise.
        num = ((this.script_DBManager.m_BagDB.n_TimerDataAllStar <= 0) ? 1 : 0);
        this.m_freeBuyNumObj01.GetComponent<UILabel>().text = num.ToString();
        if (num > 0)
        {
            this.m_freeBuyNumObj01Bg.SetActive(true);
            this.m_freeBuyNumObj01.SetActive(true);
        }
        else
        {
            this.m_freeBuyNumObj01Bg.SetActive(false);
            this.m_freeBuyNumObj01.SetActive(false);
        }
    }

    public void Click_ShouYe()
    {
        Debug.Log("Click_ShouYe");
        // The special panel and its intro animation are reset only when the special panel is
        // assigned; n_GuanQiaShouYeAnim is then expected to be assigned too. Most other click
        // handlers use the same guard.
        if (this.n_SpecialPanel != null)
        {
            this.n_SpecialPanel.SetActive(false);
            this.n_GuanQiaShouYeAnim.Init();
            this.n_GuanQiaShouYeAnim.Reset();
        }
        this.UpdateView(UnderBarNew_BtnMgr.showBtn_type.ShouYe);
    }

    public void Click_MaoXIan()
    {
        // Clicking the current XianFu view only closes any alert and does not switch views.
        if (this.Script_ControlManager.mGshowBtn_type == UnderBarNew_BtnMgr.showBtn_type.XianFu)
        {
            this.Script_AlertManager.HideAlertWindow();
            return;
        }
        this.F_SetScrollLayer(false);
        if (this.n_SpecialPanel != null)
        {
            this.n_SpecialPanel.SetActive(false);
            this.n_GuanQiaShouYeAnim.Init();
        }
        this.UpdateView(UnderBarNew_BtnMgr.showBtn_type.XianFu);
    }

    /// <summary>
    /// Same guard and cleanup as Click_MaoXIan, but this handler does not call UpdateView, so the
    /// current view type stays the same.
    /// </summary>
    private void Click_NewMaoXian()
    {
        if (this.Script_ControlManager.mGshowBtn_type == UnderBarNew_BtnMgr.showBtn_type.XianFu)
        {
            return;
        }
        this.F_SetScrollLayer(false);
        if (this.n_SpecialPanel != null)
        {
            this.n_SpecialPanel.SetActive(false);
            this.n_GuanQiaShouYeAnim.Init();
        }
    }

    public void Click_QIangHua()
    {
        if (this.n_SpecialPanel != null)
        {
            this.n_SpecialPanel.SetActive(false);
            this.n_GuanQiaShouYeAnim.Init();
        }
        // In the XianFu_XT scene it loads card and bag-item data and stores the PlayerPrefs flags
        // before UpdateView shows the Qianghuan panel.
        if (Application.loadedLevelName == "XianFu_XT")
        {
            this.script_DBManager.m_CardDB.F_GetGameDataFromServer();
            this.script_DBManager.m_BagDB.F_SendNetRequest(Bag_TabButtonManager.TabButtonType.Item, string.Empty, null);
            PlayerPrefs.SetInt("isQiangHua", 1);
            PlayerPrefs.SetString("UseCardId", "-1");
            PlayerPrefs.SetString("UseMutliCardId", "-1");
            this.UpdateView(UnderBarNew_BtnMgr.showBtn_type.Qianghuan);
        }
        else
        {
            this.Script_ControlManager.mGshowBtn_type = UnderBarNew_BtnMgr.showBtn_type.Qianghuan;
            this.script_DBManager.F_ChangeScence("XianFu_XT", UnderBarNew_BtnMgr.showBtn_type.Qianghuan);
        }
        // This check runs after either branch, so the power-up guide is marked finished and its
        // prefab is placed under the guide panel even when a scene load has just been requested.
        if (this.script_DBManager.m_LoginDB.F_GetGotoBeginnerGuideResult(LoginDB.GameGuideType.PowerUpFight))
        {
            this.script_DBManager.m_LoginDB.F_SaveBeginnerGuideFinishStatus(LoginDB.GameGuideType.PowerUpFight);
            InstantiateTool.InstantiateByPrefab(BeginnerGuideMain.getInstance().guidePerfabs[5], BeginnerGuideMain.getInstance().panels[3].transform, Vector3.one, BeginnerGuideMain.getInstance().guidePerfabs[5].transform.localPosition, false);
        }
    }

    /// <summary>
    /// Passes the tag carried by the DelayAction to TaoFaPanelManager as the panel to enter.
    /// </summary>
    private void SwitchPanel(DelayAction d)
    {
        TaoFaPanelManager.getInstance().OnEnter(d.getTag());
    }

    public bool IsDuoBaoInvoke
    {
        get
        {
            return this.isDuoBaoInvoke;
        }
        set
        {
            this.isDuoBaoInvoke = value;
        }
    }

    public bool IsTaoFaInvoke
    {
        get
        {
            return this.isTaoFaInvoke;
        }
        set
        {
            this.isTaoFaInvoke = value;
        }
    }

    public void Click_DuoBao()
    {
        Debug.Log("Click_DuoBao");
        if (this.n_SpecialPanel != null)
        {
            this.n_SpecialPanel.SetActive(false);
            this.n_GuanQiaShouYeAnim.Init();
        }
        // The argument 0 is passed before the switch, as Click_ZhengRong and Button_Choice also
        // do.
        this.script_DBManager.OnLevelWasLoaded(0);
        if (Application.loadedLevelName == "XianFu_XT")
        {
            this.UpdateView(UnderBarNew_BtnMgr.showBtn_type.Duobao);
        }
        else
        {
            this.Script_ControlManager.mGshowBtn_type = UnderBarNew_BtnMgr.showBtn_type.Duobao;
            this.script_DBManager.F_ChangeScence("XianFu_XT", UnderBarNew_BtnMgr.showBtn_type.Duobao);
        }
        // The key only needs to exist; its value is never read here.
        if (PlayerPrefs.HasKey("TreasureGuide"))
        {
            BeginnerGuideMain.getInstance().OnTreasureGuide(base.gameObject);
            CommonTool.SendNotifyRequest("CONFIRM_UNLOCK", "&featureId=7", null);
        }
    }

    public void Click_TaoFa()
    {
        Debug.Log("Click_TaoFa");
        if (this.n_SpecialPanel != null)
        {
            this.n_SpecialPanel.SetActive(false);
            this.n_GuanQiaShouYeAnim.Init();
        }
        // While the crusade guide is pending, the click runs the guide steps and records it as
        // finished instead of opening Taofa; the next click opens the panel.
        if (this.script_DBManager.m_LoginDB.F_GetGotoBeginnerGuideResult(LoginDB.GameGuideType.Cursade))
        {
            this.script_DBManager.m_LoginDB.F_GotoBeginnerGuide(LoginDB.GameGuideType.Cursade);
            this.script_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.Cursade, -1);
            CommonTool.SendLogRequest(105);
            CommonTool.SendNotifyRequest("CONFIRM_UNLOCK", "&featureId=5", null);
            this.script_DBManager.m_LoginDB.F_SaveBeginnerGuideFinishStatus(LoginDB.GameGuideType.Cursade);
        }
        else if (Application.loadedLevelName == "XianFu_XT")
        {
            this.UpdateView(UnderBarNew_BtnMgr.showBtn_type.Taofa);
        }
        else
        {
            this.Script_ControlManager.mGshowBtn_type = UnderBarNew_BtnMgr.showBtn_type.Taofa;
            this.script_DBManager.F_ChangeScence("XianFu_XT", UnderBarNew_BtnMgr.showBtn_type.Taofa);
        }
    }

    public void Click_ZhengRong()
    {
        // Ignored while a previous panel is waiting to be hidden, because the formation replies
        // would otherwise start a switch during the transition.
        if (this.mLastType < UnderBarNew_BtnMgr.showBtn_type.MaxType)
        {
            return;
        }
        if (this.n_SpecialPanel != null)
        {
            this.n_SpecialPanel.SetActive(false);
            this.n_GuanQiaShouYeAnim.Init();
        }
        if (this.n_GetFormationDataDelegate == null)
        {
            this.n_GetFormationDataDelegate = new CustomDelegate.AppDelegate(this.F_GetFormationDataNetDataFinish);
        }
        this.script_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.Formation, this.n_GetFormationDataDelegate);
        // The Formation request is sent right away; the Item request follows 0.1 s later in
        // OnClickZhengRong. Update switches views only after both callbacks have set their flags.
        base.Invoke("OnClickZhengRong", 0.1f);
    }

    private void OnClickZhengRong()
    {
        if (this.Script_ControlManager.mGshowBtn_type != UnderBarNew_BtnMgr.showBtn_type.Zhengrong)
        {
            this.script_DBManager.OnLevelWasLoaded(0);
        }
        // On the guide path no Item request is sent from here, so the Zhengrong switch in Update
        // does not follow from this click.
        if (this.script_DBManager.m_LoginDB.F_GetGotoBeginnerGuideResult(LoginDB.GameGuideType.Formation))
        {
            this.script_DBManager.m_LoginDB.F_GotoBeginnerGuide(LoginDB.GameGuideType.Formation);
            CommonTool.SendLogRequest(109);
            CommonTool.SendNotifyRequest("CONFIRM_UNLOCK", "&featureId=4", null);
            this.script_DBManager.m_LoginDB.F_SaveBeginnerGuideFinishStatus(LoginDB.GameGuideType.Formation);
        }
        else
        {
            if (this.n_GetFormationItemDataDelegate == null)
            {
                this.n_GetFormationItemDataDelegate = new CustomDelegate.AppDelegate(this.F_GetFormationItemDataNetDataFinish);
            }
            this.script_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.Item, this.n_GetFormationItemDataDelegate);
            this.script_DBManager.m_CardDB.F_GetGameDataFromServer();
        }
    }

    public void Click_ShangChen()
    {
        if (this.n_SpecialPanel != null)
        {
            this.n_SpecialPanel.SetActive(false);
            this.n_GuanQiaShouYeAnim.Init();
        }
        Debug.LogError("______::::   " + this.script_DBManager.m_LoginDB.F_GetGotoBeginnerGuideResult(LoginDB.GameGuideType.ShopQKD));
        // The guide request and unlock notice are sent, but unlike Click_TaoFa the shop is still
        // opened below.
        if (this.script_DBManager.m_LoginDB.F_GetGotoBeginnerGuideResult(LoginDB.GameGuideType.ShopQKD))
        {
            this.script_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.ShopQKD, -1);
            CommonTool.SendNotifyRequest("CONFIRM_UNLOCK", "&featureId=3", null);
        }
        if (Application.loadedLevelName == "XianFu_XT")
        {
            this.UpdateView(UnderBarNew_BtnMgr.showBtn_type.ShangCheng);
        }
        else
        {
            this.Script_ControlManager.mGshowBtn_type = UnderBarNew_BtnMgr.showBtn_type.ShangCheng;
            this.script_DBManager.F_ChangeScence("XianFu_XT", UnderBarNew_BtnMgr.showBtn_type.ShangCheng);
        }
    }

    /// <summary>
    /// Called when the Formation request completes; Update polls this flag together with the item
    /// flag.
    /// </summary>
    private void F_GetFormationDataNetDataFinish()
    {
        this.script_DBManager.m_FormationDB.F_SetFormationDataResult(true);
    }

    private void F_GetFormationItemDataNetDataFinish()
    {
        this.script_DBManager.m_FormationDB.F_SetFormationItemDataResult(true);
    }

    /// <summary>
    /// Central switch. It refuses to run while a hide is pending, except for Duobao. Reselecting
    /// the current type returns early unless it is Taofa, Duobao or ShouYe, which are reset
    /// instead.
    /// </summary>
    private void UpdateView(UnderBarNew_BtnMgr.showBtn_type _type)
    {
        if (this.mLastType < UnderBarNew_BtnMgr.showBtn_type.MaxType && _type != UnderBarNew_BtnMgr.showBtn_type.Duobao)
        {
            return;
        }
        // Cleared here so that Button_Choice can run again after any other switch.
        this.IsShowGuanQiaChoice = false;
        if (_type == UnderBarNew_BtnMgr.showBtn_type.ShouYe)
        {
            this.F_SetScrollLayer(true);
        }
        else
        {
            this.F_SetScrollLayer(false);
        }
        if (_type != UnderBarNew_BtnMgr.showBtn_type.ShangCheng)
        {
            this.UpdateFreeBuyToServer();
        }
        this.Script_AlertManager.HideAlertWindow();
        if (this.Script_ControlManager.mGshowBtn_type == _type)
        {
            if (_type != UnderBarNew_BtnMgr.showBtn_type.Taofa && _type != UnderBarNew_BtnMgr.showBtn_type.Duobao && _type != UnderBarNew_BtnMgr.showBtn_type.ShouYe)
            {
                return;
            }
        }
        this.Set_Lamp_FG(_type, false);
        // The old type is kept for the deferred hide in Update; mFrameNum restarts the two-frame
        // count.
        this.mLastType = this.Script_ControlManager.mGshowBtn_type;
        this.mFrameNum = 0;
        this.Script_ControlManager.mGshowBtn_type = _type;
        // Reselecting Taofa, Duobao or ShouYe only re-activates and resets the same panel.
        // mLastType is cleared so Update does not hide the panel that was just shown.
        if (this.mLastType == _type && (_type == UnderBarNew_BtnMgr.showBtn_type.Taofa || _type == UnderBarNew_BtnMgr.showBtn_type.Duobao || _type == UnderBarNew_BtnMgr.showBtn_type.ShouYe) && _type < UnderBarNew_BtnMgr.showBtn_type.TaskStats)
        {
            this.m_CommonPanel[(int)_type].gameObject.SetActive(true);
            this.m_CommonPanel[(int)_type].SendMessage("ResetPanel");
            this.mLastType = UnderBarNew_BtnMgr.showBtn_type.MaxType;
            return;
        }
        // Leaving the Tujian view calls OnLevelWasLoaded with 1, unlike the 0 used by the click
        // handlers.
        if (this.mLastType == UnderBarNew_BtnMgr.showBtn_type.Tujian)
        {
            this.script_DBManager.OnLevelWasLoaded(1);
        }
        if (_type < UnderBarNew_BtnMgr.showBtn_type.TaskStats)
        {
            // GameObject.active affects only this object, so every ancestor is switched on too;
            // otherwise the panel would stay hidden under an inactive parent.
            this.m_CommonPanel[(int)_type].gameObject.active = true;
            Transform transform = this.m_CommonPanel[(int)_type].gameObject.transform.parent;
            while (transform != null)
            {
                transform.gameObject.active = true;
                transform = transform.parent;
            }
            // SendMessage without options logs an error if no component on the panel has
            // ResetPanel.
            this.m_CommonPanel[(int)_type].SendMessage("ResetPanel");
        }
        else
        {
            // Prefab panels skip the deferred hide: entry 1 and the previous panel are hidden
            // right away, and the lock is released at once.
            this.m_CommonPanel[1].gameObject.SetActiveRecursively(false);
            this.HideCommonPanel(this.mLastType);
            this.mLastType = UnderBarNew_BtnMgr.showBtn_type.MaxType;
            this.m_OtherPanel = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(this.m_PanelNameStr[(int)(_type - UnderBarNew_BtnMgr.showBtn_type.TaskStats)]));
            // The new prefab is attached beside entry 1 under the same parent, with unit scale and
            // placed at the world origin.
            this.m_OtherPanel.transform.parent = this.m_CommonPanel[1].transform.parent;
            this.m_OtherPanel.transform.localScale = new Vector3(1f, 1f, 1f);
            this.m_OtherPanel.transform.position = new Vector3(0f, 0f, 0f);
            this.m_OtherPanel.SendMessage("ResetPanel", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// XianFu has its own panel object instead of its m_CommonPanel entry. Types from TaskStats on
    /// are shown as instantiated prefabs, so hiding one destroys m_OtherPanel.
    /// </summary>
    private void HideCommonPanel(UnderBarNew_BtnMgr.showBtn_type _type)
    {
        if (_type < UnderBarNew_BtnMgr.showBtn_type.TaskStats)
        {
            if (_type == UnderBarNew_BtnMgr.showBtn_type.XianFu)
            {
                this.m_XianFuPanel.SetActive(false);
            }
            else
            {
                this.m_CommonPanel[(int)_type].gameObject.SetActiveRecursively(false);
            }
        }
        else if (this.m_OtherPanel != null)
        {
            UnityEngine.Object.Destroy(this.m_OtherPanel);
            this.m_OtherPanel = null;
        }
    }

    /// <summary>
    /// Restore path used by Start: no transition lock and no deferred hide. The panel of the stored
    /// type is hidden first and then shown again. Any type other than Chuanguan is used directly as
    /// an m_CommonPanel index, so it must be below TaskStats.
    /// </summary>
    private void UpdateViewEx(UnderBarNew_BtnMgr.showBtn_type _type)
    {
        if (_type == UnderBarNew_BtnMgr.showBtn_type.ShouYe)
        {
            this.F_SetScrollLayer(true);
        }
        else
        {
            this.F_SetScrollLayer(false);
        }
        this.HideCommonPanel(this.Script_ControlManager.mGshowBtn_type);
        if (_type == UnderBarNew_BtnMgr.showBtn_type.Chuanguan)
        {
            this.m_CommonPanel[1].gameObject.SetActiveRecursively(false);
            // Entry 5 is the Chuanguan prefab path; it is attached the same way UpdateView
            // attaches prefab panels.
            this.m_OtherPanel = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(this.m_PanelNameStr[5]));
            this.m_OtherPanel.transform.parent = this.m_CommonPanel[1].transform.parent;
            this.m_OtherPanel.transform.localScale = new Vector3(1f, 1f, 1f);
            this.m_OtherPanel.transform.position = new Vector3(0f, 0f, 0f);
            this.m_OtherPanel.SendMessage("ResetPanel");
        }
        else
        {
            this.m_CommonPanel[(int)_type].gameObject.active = true;
            Transform transform = this.m_CommonPanel[(int)_type].gameObject.transform.parent;
            while (transform != null)
            {
                transform.gameObject.active = true;
                transform = transform.parent;
            }
            this.m_CommonPanel[(int)_type].SendMessage("ResetPanel");
        }
        this.Set_Lamp_FG(_type, false);
    }

    /// <summary>
    /// Sends the commit only while XianFu_XT is the loaded scene.
    /// </summary>
    private void commiteData()
    {
        if (Application.loadedLevelName == "XianFu_XT")
        {
            this.script_DBManager.m_PlayerDB.SendNet_CommitData();
        }
    }

    private void FindDB()
    {
        // Without a DBManager-tagged object every reference stays as it was, possibly null.
        if (!GameObject.FindGameObjectWithTag("DBManager"))
        {
            return;
        }
        // Each reference is looked up only while it is still null, so repeated calls from
        // F_SetScrollLayer keep the first match. The ControlManager, EventManager and NetManager
        // tags must exist, because their lookups are not null-checked.
        if (this.Script_AtlasManager == null)
        {
            this.Script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        }
        if (this.script_DBManager == null)
        {
            this.script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (this.Script_ControlManager == null)
        {
            this.Script_ControlManager = GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>();
        }
        if (this.Script_AlertManager == null)
        {
            this.Script_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }
        // GuanQiaCEO is optional and, unlike the others, is looked up again on every call.
        if (GameObject.FindGameObjectWithTag("GuanQiaCEO") != null)
        {
            this.GuanQiaCEO = GameObject.FindGameObjectWithTag("GuanQiaCEO").GetComponent<GuanQiaCEOMgr>();
        }
        if (this.m_DelegateMgr == null)
        {
            this.m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
        }
        if (this.m_FriendDB == null)
        {
            this.m_FriendDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FriendDB;
        }
    }

    /// <summary>
    /// These handlers pass the type to DBManager.F_ChangeStats instead of calling UpdateView
    /// directly.
    /// </summary>
    private void Click_RenWu()
    {
        this.Set_Lamp_FG(UnderBarNew_BtnMgr.showBtn_type.TaskStats, false);
        this.script_DBManager.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.TaskStats, false);
    }

    private void Click_Activity()
    {
        this.script_DBManager.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Activity, false);
    }

    private void Click_ChuanGuan()
    {
        if (this.n_SpecialPanel != null)
        {
            this.n_SpecialPanel.SetActive(false);
            this.n_GuanQiaShouYeAnim.Init();
        }
        this.Set_Lamp_FG(UnderBarNew_BtnMgr.showBtn_type.TaskStats, false);
        // While the pass-level guide is pending, the click runs the guide and marks it finished
        // instead of opening Chuanguan.
        if (this.script_DBManager.m_LoginDB.F_GetGotoBeginnerGuideResult(LoginDB.GameGuideType.PassLevel))
        {
            this.script_DBManager.m_LoginDB.F_GotoBeginnerGuide(LoginDB.GameGuideType.PassLevel);
            this.script_DBManager.m_LoginDB.F_SaveBeginnerGuideFinishStatus(LoginDB.GameGuideType.PassLevel);
        }
        else
        {
            this.script_DBManager.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Chuanguan, false);
        }
    }

    private void Click_Message()
    {
        Debug.Log("Click_Message");
        this.Set_Lamp_FG(UnderBarNew_BtnMgr.showBtn_type.TaskStats, false);
        this.script_DBManager.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Message, false);
    }

    public void Click_PaiHangBang()
    {
        this.Set_Lamp_FG(UnderBarNew_BtnMgr.showBtn_type.TaskStats, false);
        // The same PassLevel guide is checked here, but the ranking view opens whether or not the
        // guide ran.
        if (this.script_DBManager.m_LoginDB.F_GetGotoBeginnerGuideResult(LoginDB.GameGuideType.PassLevel))
        {
            this.script_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.PassLevel, -1);
            this.script_DBManager.m_LoginDB.F_SaveBeginnerGuideFinishStatus(LoginDB.GameGuideType.PassLevel);
            CommonTool.SendNotifyRequest("CONFIRM_UNLOCK", "&featureId=6", null);
        }
        this.UpdateView(UnderBarNew_BtnMgr.showBtn_type.Paihanbang);
    }

    public void Click_BeiBao()
    {
        this.Set_Lamp_FG(UnderBarNew_BtnMgr.showBtn_type.TaskStats, false);
        // Resets the stored display style to 0 before the bag opens.
        PlayerPrefs.SetInt("ShowInfoStyle", 0);
        this.script_DBManager.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Beibao, false);
        if (!this.isBeiBaoConfirmed)
        {
            CommonTool.SendNotifyRequest("CONFIRM_UNLOCK", "&featureId=2", new CustomDelegate.AppDelegate(this.OnBeiBaoFeatureConfirm));
        }
    }

    private void OnBeiBaoFeatureConfirm()
    {
        this.isBeiBaoConfirmed = true;
    }

    private void Click_XiaoXi()
    {
        this.Set_Lamp_FG(UnderBarNew_BtnMgr.showBtn_type.TaskStats, false);
    }

    private void Click_HaoYou()
    {
        this.Set_Lamp_FG(UnderBarNew_BtnMgr.showBtn_type.TaskStats, false);
        this.script_DBManager.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Friend, false);
    }

    private void Click_TuJian()
    {
        this.Set_Lamp_FG(UnderBarNew_BtnMgr.showBtn_type.TaskStats, false);
        this.script_DBManager.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Tujian, false);
    }

    private void Click_SheZhi()
    {
        this.Set_Lamp_FG(UnderBarNew_BtnMgr.showBtn_type.TaskStats, false);
        this.script_DBManager.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Setting, false);
    }

    /// <summary>
    /// Shows or hides the scroll layer. When showing, it first refreshes the references, asks for
    /// the finished-task count and requests the friend-message amount. The count is read right
    /// after that request, from whatever FriendDB holds at that moment.
    /// </summary>
    public void F_SetScrollLayer(bool IsShow)
    {
        if (IsShow)
        {
            this.FindDB();
            if (this.script_DBManager != null)
            {
                CustomDelegate.AppDelegate pAppDelegate = new CustomDelegate.AppDelegate(this.FinishTaskCount_CallBack);
                this.script_DBManager.m_XianFuDB.SendNet_FinishTaskCount(pAppDelegate);
            }
            if (this.m_FriendDB != null)
            {
                this.m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendMessageAmount, null);
                if (this.m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendMessageAmountType) != null)
                {
                    int count = this.m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendMessageAmountType).Count;
                    Debug.Log("Msg Data Count = " + count);
                    // Only the first entry of the parsed list is kept as the count; an empty list
                    // leaves the previous value.
                    if (count > 0)
                    {
                        this.FriendMsgCount = this.m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendMessageAmountType)[0].ToString();
                        Debug.LogWarning("Friend Msg Count = " + this.FriendMsgCount);
                    }
                }
            }
        }
        // The PlayerInfoChange event is raised after every call, whether the layer is shown or
        // hidden.
        this.ScrollLayer.SetActiveRecursively(IsShow);
        if (this.m_DelegateMgr != null)
        {
            this.m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.PlayerInfoChange, null, null);
        }
    }

    /// <summary>
    /// Called from Update after a task-count reply. A count of 0 or less hides both the badge and
    /// its number.
    /// </summary>
    private void setTaskCount()
    {
        if (this.RenWu_Count > 0)
        {
            this.TaskBg.GetComponent<UISprite>().enabled = true;
            this.TaskFont.GetComponent<UILabel>().enabled = true;
            this.TaskFont.GetComponent<UILabel>().text = this.RenWu_Count.ToString();
        }
        else
        {
            this.TaskBg.GetComponent<UISprite>().enabled = false;
            this.TaskFont.GetComponent<UILabel>().enabled = false;
        }
    }

    public void Set_Lamp_FG(UnderBarNew_BtnMgr.showBtn_type _Type = UnderBarNew_BtnMgr.showBtn_type.TaskStats, bool force = false)
    {
        // Matches the transition lock in UpdateView: unless force is set, calls made while a
        // previous panel is still waiting to be hidden return at once.
        if (this.mLastType < UnderBarNew_BtnMgr.showBtn_type.MaxType && !force)
        {
            return;
        }
    }

    private void L_Sprite()
    {
        Debug.LogError("___________L_Sprite");
    }

    private void R_Sprite()
    {
        Debug.LogError("___________R_Sprite");
    }

    /// <summary>
    /// Rotates RenWu_Anim_XuanZhuang about z with iTween, using the looping arguments built here.
    /// </summary>
    private void Play_RenWu_Anim()
    {
        Hashtable args = new Hashtable
        {
            {
                "z",
                -360
            },
            {
                "time",
                1500
            },
            {
                "LoopType",
                "loop"
            }
        };
        iTween.RotateBy(this.RenWu_Anim_XuanZhuang, args);
    }

    /// <summary>
    /// Stores the count from XianFuDB and defers the badge update to Update through IsSetTaskCount.
    /// </summary>
    private void FinishTaskCount_CallBack()
    {
        this.RenWu_Count = this.script_DBManager.m_XianFuDB.F_GetFinishTaskCount();
        this.IsSetTaskCount = true;
    }

    public int GetTaskFinishedCount()
    {
        return this.RenWu_Count;
    }

    public void F_Set_IsButton_Sprite(bool _IsSwitch)
    {
        this.IsButton_Sprite = _IsSwitch;
    }

    /// <summary>
    /// Opens stage selection from the home view. UpdateView runs first because it clears
    /// IsShowGuanQiaChoice; setting the flag after it keeps repeated clicks out until another
    /// switch happens.
    /// </summary>
    private void Button_Choice()
    {
        if (this.IsShowGuanQiaChoice)
        {
            return;
        }
        this.UpdateView(UnderBarNew_BtnMgr.showBtn_type.ShouYe);
        this.IsShowGuanQiaChoice = true;
        // Both managers are looked up again here without null checks, so their tagged objects must
        // exist.
        this.script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        this.script_DBManager.OnLevelWasLoaded(0);
        // Hides the scroll layer that UpdateView just showed for ShouYe, so the stage-choice layer
        // is not covered.
        this.F_SetScrollLayer(false);
        this.GuanQiaCEO = GameObject.FindGameObjectWithTag("GuanQiaCEO").GetComponent<GuanQiaCEOMgr>();
        this.GuanQiaCEO.F_ChangeLayer(GuanQiaCEOMgr.GuanQiaCEOMgr_Type.GuanQiaChoice, false);
        // force bypasses the transition lock that UpdateView has just set.
        this.Set_Lamp_FG(UnderBarNew_BtnMgr.showBtn_type.XianFu, true);
    }
}
