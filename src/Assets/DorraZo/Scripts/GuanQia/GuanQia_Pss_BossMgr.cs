/*
 * Runs the countdown before a boss can be fought and shows its progress as a filled bar. F_SetCD
 * starts it: the first call after enabling loads the countdown and total seconds from DBManager,
 * and later calls only restart the one-second timer. The timer handler just lowers n_CountDown and
 * raises IsSetPss. Update turns that flag into a fill amount, switches to the ready animation once
 * the ratio reaches zero, and stops the timer after the count drops below zero. FightingBoss_Btn
 * shows the remaining time as a tip while counting; otherwise it resets the view and reports a
 * kill for the current obstacle.
 */
using UnityEngine;
using System;
using System.Timers;

public class GuanQia_Pss_BossMgr : MonoBehaviour
{
    public UIFilledSprite Boss_Fg;

    public GameObject Background;

    public GameObject FilledSprite_Boss_Fg;
    public GameObject Sprite_Boss_Full_Font;

    public GameObject Sprite_Anim;
    public GameObject Sprite_Anim2;
    public GameObject AnimPlayTow;

    public GameObject n_TipsPrefab;

    /// <summary>
    /// Seconds left. The timer takes it down to -1 at most, and Update then pushes it to -2 so the
    /// stop runs once.
    /// </summary>
    private int             n_CountDown;
    private System.Timers.Timer Time_Control;

    /// <summary>
    /// Raised by the timer's Elapsed handler and consumed in Update, where the Unity objects are
    /// changed.
    /// </summary>
    private bool            IsSetPss = false;
    private int             m_countNum;

    private bool            Is_Click = false;
    private DBManager       script_DBManager;

    private float f_Pss = 1f;
    private bool isStart = false;
         
    void Start()
    {
        script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
    }

    void OnDisable()
    {
        isStart = false;
    }

    void Update()
    {
        // The tick that moves the count from 0 to -1 lands here; the extra decrement keeps this
        // branch from repeating.
        if (n_CountDown == -1)
        {
            n_CountDown--;
            Stop_CountDown();
        }

        if (IsSetPss)
        {
            IsSetPss = false;

            // Remaining share of the total: 300 of 600 seconds gives 0.5, so the bar fills to 0.5.
            // A zero m_countNum gives infinity or NaN, not an exception.
            float _pss = (float)n_CountDown / (float)m_countNum;

            F_SetPss(_pss);

            if (_pss <= 0.0f)
                SetPlayAnim(true);
        }

    }

    void OnDestroy()
    {
        Stop_CountDown();
    }

    private void Init()
    {
        if (null == Time_Control)
        {
            // Created once with a one-second interval. Elapsed is raised on a thread-pool thread,
            // so the handler only changes the counter and the flag.
            Time_Control = new System.Timers.Timer(1000);
            Time_Control.Elapsed += new ElapsedEventHandler(
                (object sender, ElapsedEventArgs e) =>
                {
                    if (n_CountDown >= 0)
                    {
                        n_CountDown--;
                        IsSetPss = true;
                    }
                }
                );
            Time_Control.AutoReset = true;
        }
        Time_Control.Enabled = true;

        SetPlayAnim(false);
    }

    /// <summary>
    /// true hides the background and bar, shows the full sprite and starts both loop animations;
    /// false reverses the visibility. Is_Click keeps the state for FightingBoss_Btn.
    /// </summary>
    private void SetPlayAnim(bool IsSwitch)
    {
        Is_Click = IsSwitch;

        Background.SetActiveRecursively(!IsSwitch);
        FilledSprite_Boss_Fg.SetActiveRecursively(!IsSwitch);
        Sprite_Boss_Full_Font.SetActiveRecursively(IsSwitch);

        Sprite_Anim.GetComponent<UISprite>().enabled = IsSwitch;
        Sprite_Anim2.GetComponent<UISprite>().enabled = IsSwitch;

        if (IsSwitch)
        {
            //播放 
            this.gameObject.GetComponent<GuqnQia_AnimMgr>().F_Play_LoopTrue();
            AnimPlayTow.GetComponent<GuqnQia_AnimMgr>().F_Play_LoopTrue();
        }
    }

    private void Stop_CountDown()
    {
        if (null != Time_Control)
            Time_Control.Stop();
    }

    private void FightingBoss_Btn()
    {

        // While seconds remain, only a tip with the hh:mm:ss time is shown and nothing is sent.
        if (0 < n_CountDown)
        {
            string _tipsInfo = UseTimeChangeToStr_ByUseTimeSecond(n_CountDown);


            InitTipsManager _script_InitTipsManager = GameObject.Find("EventManager").GetComponent<InitTipsManager>();
            _script_InitTipsManager.F_InitTipsPanel();

            _script_InitTipsManager.F_InitTips(n_TipsPrefab, "挑战Boss倒计时: " + _tipsInfo, -70, false, null);

            return;
        }

        if (Is_Click)
        {
            Debug.Log("__________FightingBoss_Btn");
            SetPlayAnim(false);
            isStart = false;
        }

        // Reports one kill for the current obstacle id; without a DBManager nothing is sent.
        if (script_DBManager)
            script_DBManager.m_StoryObstacleDB.UpdateKillMonstToServer(
                script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId(), 1, null);
        else
            return;
    }

    public void F_SetPss(float _Pss)
    {
        // The input is the remaining share, so the bar shows elapsed time: 1 gives an empty bar
        // and 0 a full one.
        f_Pss = 1f - _Pss;

        Boss_Fg.fillAmount = f_Pss;

    }

    public void F_SetCD()
    {
        // Already started: the current count is kept, redrawn next frame, and the timer is
        // re-enabled.
        if (isStart)
        {
            IsSetPss = true;

            Init();
        }
        else
        {
            isStart = true;

            DaoGuanXT_DB.DaoGuan_CD _cd = script_DBManager.m_DaoGuanXT_DB.F_getDaoGuan_CD();
            n_CountDown = _cd.BossCD;
            m_countNum = _cd.BossTime;
            F_SetPss(1f);

            Init();
        }

    }

    #region 実習

    /// <summary>
    /// Builds hh:mm:ss by putting a zero before any part below ten, so 3725 gives 01:02:05. Only
    /// the hours component is used and whole days are dropped, so 90000 gives 01:00:00. Zero or
    /// negative input gives 00:00:00.
    /// </summary>
    private string UseTimeChangeToStr_ByUseTimeSecond(int nSecond)
    {
        string _UseTimeRemainingStr = string.Empty;

        if (nSecond > 0)
        {
            System.TimeSpan m_UseTimeRemaining = new TimeSpan(0, 0, 0, nSecond, 0);
            string str_hours = string.Empty;
            string str_minute = string.Empty;
            string str_second = string.Empty;
            if (m_UseTimeRemaining.Hours <= 9)
            {
                str_hours = "0";
            }
            if (m_UseTimeRemaining.Minutes <= 9)
            {
                str_minute = "0";
            }
            if (m_UseTimeRemaining.Seconds <= 9)
            {
                str_second = "0";
            }
            _UseTimeRemainingStr = string.Format(str_hours + "{0}:" + str_minute + "{1}:" + str_second + "{2}",
                m_UseTimeRemaining.Hours, m_UseTimeRemaining.Minutes, m_UseTimeRemaining.Seconds);
        }
        else
        {
            _UseTimeRemainingStr = "00:00:00";
        }
        return _UseTimeRemainingStr;
    }

    #endregion
}
