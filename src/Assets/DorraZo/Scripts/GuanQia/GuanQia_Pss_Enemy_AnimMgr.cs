/*
 * Rolls a scroll panel by moving _TopJuanZhou and the ShouYeList clip region together. A fast
 * timer counts UseTime down from 400 and sums a per-tick offset. Update applies that offset on the
 * main thread, sets both to fixed end positions once time runs out, and flips m_EM_JuanZhouType.
 * While the panel is in OpenType and idle, a one-second timer counts nCloseList_CD down from 10
 * and rolls the panel back at zero; a finger drag does so sooner. The button handlers act only
 * when the panel is open and idle.
 */
using UnityEngine;
using System.Timers;

public class GuanQia_Pss_Enemy_AnimMgr : MonoBehaviour
{
    public enum EM_JuanZhouType
    { 
        OpenType,
        CloseType
    };
    public EM_JuanZhouType m_EM_JuanZhouType = EM_JuanZhouType.CloseType ;

    /// <summary>
    /// Roll length in the same units as f_Time_DicRun; with a step of 1 the roll takes 400 ticks.
    /// </summary>
    private float UseTime_Constant = 400.0f;
    /// <summary>
    /// Serves both as the timer interval in milliseconds and as the amount taken off UseTime per
    /// tick.
    /// </summary>
    private float f_Time_DicRun = 1.0f;
    private float UseTime = 0.0f;

    public UILabel[] BasicFont;
    public UISprite[] BssicSpr;
    public UILabel Title_Font;
    public UILabel Name_Font;
    public UIFilledSprite RatingsFG;
    public UILabel Schedule_Font;
    public GameObject[] Item_Pic;
    public UILabel Gold_Label;
    public UILabel Exp_Label;

    /// <summary>
    /// Seconds the panel stays in OpenType before rolling back by itself; -1 marks that this roll
    /// has already been started.
    /// </summary>
    private int nCloseList_CD = 10;
    public GameObject _TopJuanZhou;
    public UIPanel ShouYeList;

    private float MoveDic = -553.0f;
    private bool IsOpen;
    public bool IsAnimRuning = false;

    //控制器
    private DBManager script_DBManager;
    private StoryObstacleConfigDB m_StoryObstacleConfigDB = null;
    private AtlasManager script_AtlasManager;
    private AlertMgr script_AlertMgr;

    private Timer m_TimeController = null;
    private Timer m_TimeController_CloseList = null;
    private int m_TimeCount = 0;

    /// <summary>
    /// Offset summed by the timer since the last frame. Update applies it and resets it to zero, so
    /// ticks that fire between frames still move the panel.
    /// </summary>
    private float MoveDic_tmp = 0.0f;
    private bool IsMoveObj = false;

    //道具Id
    private int Item01_Id = 0;
    private int Item02_Id = 0;

    void Start()
    {
        Init();
        InitAnim();
        InitTimer();
    }

    void Update()
    {
        // Set to -1 first so the roll starts once; the one-second timer only counts while the
        // value is above zero.
        if (0 == nCloseList_CD)
        {
            nCloseList_CD = -1;

            PlayAnim();
        }

        if (IsMoveObj)
        {
            IsMoveObj = false;
            if (m_EM_JuanZhouType == EM_JuanZhouType.CloseType)
            {
                // Adds the negative step to lower the scroll and the clip centre by the same
                // amount, keeping them aligned.
                _TopJuanZhou.transform.localPosition = new Vector3(_TopJuanZhou.transform.localPosition.x,
                    _TopJuanZhou.transform.localPosition.y + MoveDic_tmp,
                    _TopJuanZhou.transform.localPosition.z);

                ShouYeList.clipRange = new Vector4(ShouYeList.clipRange.x, ShouYeList.clipRange.y + MoveDic_tmp, ShouYeList.clipRange.z, ShouYeList.clipRange.w);



                // At the end the positions are set to fixed values instead of relying on the
                // summed steps. The state becomes OpenType and the auto-close countdown restarts.
                if (UseTime <= 0.0f)
                {
                    m_EM_JuanZhouType = EM_JuanZhouType.OpenType;

                    m_TimeController_CloseList.Enabled = true;

                    nCloseList_CD = 10;

                    _TopJuanZhou.transform.localPosition = new Vector3(_TopJuanZhou.transform.localPosition.x, 0, _TopJuanZhou.transform.localPosition.z);

                    ShouYeList.clipRange = new Vector4(ShouYeList.clipRange.x, 89, ShouYeList.clipRange.z, ShouYeList.clipRange.w);
                }
            }
            else if (m_EM_JuanZhouType == EM_JuanZhouType.OpenType)
            {
                _TopJuanZhou.transform.localPosition = new Vector3(_TopJuanZhou.transform.localPosition.x,
                    _TopJuanZhou.transform.localPosition.y - MoveDic_tmp,
                    _TopJuanZhou.transform.localPosition.z);

                ShouYeList.clipRange = new Vector4(ShouYeList.clipRange.x, ShouYeList.clipRange.y - MoveDic_tmp, ShouYeList.clipRange.z, ShouYeList.clipRange.w);

                if (UseTime <= 0.0f)
                {
                    m_EM_JuanZhouType = EM_JuanZhouType.CloseType;

                    // Back in CloseType, the content is shown again and the scroll sprite is
                    // hidden.
                    for (int x = 0; x < BasicFont.Length; x++)
                        BasicFont[x].enabled = true;

                    for (int x = 0; x < BssicSpr.Length; x++)
                        BssicSpr[x].enabled = true;

                    _TopJuanZhou.GetComponent<UISprite>().enabled = false;

                    _TopJuanZhou.transform.localPosition = new Vector3(_TopJuanZhou.transform.localPosition.x, 554.3f, _TopJuanZhou.transform.localPosition.z);

                    ShouYeList.clipRange = new Vector4(ShouYeList.clipRange.x, 642, ShouYeList.clipRange.z, ShouYeList.clipRange.w);
                }
            }

            MoveDic_tmp = 0.0f;
        }
    }

    void OnDestroy()
    {
        if (null != m_TimeController)
            m_TimeController.Enabled = false;

        if (null != m_TimeController_CloseList)
            m_TimeController_CloseList.Enabled = false;
    }

    void OnEnable()
    {
        // Subscribed only while enabled, so a disabled object does not react to drags.
        FingerGestures.OnFingerDragBegin += HandleFingerGesturesOnFingerDragBegin;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerDragBegin -= HandleFingerGesturesOnFingerDragBegin;
    }

    private void HandleFingerGesturesOnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
    {
        // A drag while open and idle starts the roll back early.
        if (m_EM_JuanZhouType == EM_JuanZhouType.OpenType)
        {
            if (!IsAnimRuning)
                PlayAnim();
        }
    }

    private void Init()
    {
        script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();

        m_StoryObstacleConfigDB = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB;

        Title_Font.text = m_StoryObstacleConfigDB.GetCurrBigObstacleInfo().m_TabTitle;
        Name_Font.text = m_StoryObstacleConfigDB.GetCurrBigObstacleInfo().m_name;
  
        if (null == m_StoryObstacleConfigDB)
            return;
    }

    private void InitAnim()
    {
        //计数赋值
        UseTime = UseTime_Constant;

        //计算移动距离
        if (0f < UseTime && 0f < f_Time_DicRun)
        {
            // For example, -553 / (400 / 1) = -1.3825 local units per tick.
            MoveDic = MoveDic / (UseTime / f_Time_DicRun);
        }
        else
        {

        }
    }

    private void InitTimer()
    {
        if (null == m_TimeController)
            m_TimeController = new System.Timers.Timer(f_Time_DicRun);
        // Runs on a thread-pool thread, so it only updates counters and flags. It disables its own
        // timer once UseTime reaches zero.
        m_TimeController.Elapsed += new ElapsedEventHandler(
            (object sender, ElapsedEventArgs e) =>
            {
                IsMoveObj = true;
                UseTime -= f_Time_DicRun;
                MoveDic_tmp += MoveDic;
                if (0.0f >= UseTime)
                {
                    F_TimeController_Enable(false);
                    IsAnimRuning = false;
                }
            }
        );
        m_TimeController.AutoReset = true;


        // Lowers nCloseList_CD once a second, but only while in OpenType and not animating.
        if (null == m_TimeController_CloseList)
            m_TimeController_CloseList = new System.Timers.Timer(1000);
        m_TimeController_CloseList.Elapsed += new ElapsedEventHandler(
            (object sender, ElapsedEventArgs e) =>
            {
                if (m_EM_JuanZhouType == EM_JuanZhouType.OpenType)
                {
                    if (!IsAnimRuning)
                    {
                        if (nCloseList_CD > 0)
                        {
                            nCloseList_CD -=1;
                        }
                    }
                }
            }
        );
        m_TimeController_CloseList.AutoReset = true;

    }

    private void ClickButton()
    {
        // Re-reads the title and name labels on each click.
        Init();

        if (IsAnimRuning == true)
        {
            return;
        }

        if (m_EM_JuanZhouType == EM_JuanZhouType.OpenType)
        {
            Button_Start();
        }

        // Hides the content and shows the scroll sprite before the roll starts.
        for (int x = 0; x < BasicFont.Length; x++)
            BasicFont[x].enabled = false;

        for (int x = 0; x < BssicSpr.Length; x++)
            BssicSpr[x].enabled = false;

        _TopJuanZhou.GetComponent<UISprite>().enabled = true;
        PlayAnim();
    }

    #region Button事件

    private void Button_Start()
    {
        // Like the other button handlers, this acts only when the panel is in OpenType and idle.
        if (IsAnimRuning || EM_JuanZhouType.CloseType == m_EM_JuanZhouType)
            return;
        

        PlayAnim();
    }

    /// <summary>
    /// Restarts the roll at full length; the current m_EM_JuanZhouType decides its direction.
    /// </summary>
    private void PlayAnim()
    {
        UseTime = UseTime_Constant;
        m_TimeController.Enabled = true;
        IsAnimRuning = true;
    }

    private void Button_Choice()
    {
        if (IsAnimRuning || EM_JuanZhouType.CloseType == m_EM_JuanZhouType)
            return;

        ControlManager _ControlScipt = GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>();
        _ControlScipt.mGshowBtn_type = UnderBarNew_BtnMgr.showBtn_type.ShouYe;
        GameObject.FindGameObjectWithTag("GuanQiaCEO").GetComponent<GuanQiaCEOMgr>().F_ChangeLayer(
            GuanQiaCEOMgr.GuanQiaCEOMgr_Type.GuanQiaChoice, false);
    }


    private void Button_Left_Pic()
    {
        if (IsAnimRuning || EM_JuanZhouType.CloseType == m_EM_JuanZhouType)
            return;

        // Ids above 80000 open no detail alert; otherwise the alert parameter is "id,1".
        if (Item01_Id > 80000)
            return;

        string _strPar = Item01_Id + "," + 1;

        script_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.DetailDesc, _strPar, null, string.Empty);
    }
    private void Button_Right_Pic()
    {
        if (IsAnimRuning || EM_JuanZhouType.CloseType == m_EM_JuanZhouType)
            return;

        if (Item02_Id > 80000)
            return;

        string _strPar = Item02_Id + "," + 1;

        script_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.DetailDesc, _strPar, null, string.Empty);
    }

    #endregion

    #region F - Fun
    /// <summary>
    /// Tries the general, weapon, props and shatter configs in that order and returns the first
    /// match's picture name. It returns "JS_0020.png" when none of them claims the id.
    /// </summary>
    private string GetPicPathByCardId(int nCardId)
    {
        string _PicName = "JS_0020.png";

        if (script_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nCardId))
        {
            _PicName = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(nCardId))
        {
            _PicName = script_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(nCardId))
        {
            _PicName = script_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(nCardId))
        {
            _PicName = script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(nCardId).strPicName;
        }

        return _PicName;
    }
    #endregion

    #region Public-Fun

    /// <summary>
    /// The movement timer's own handler also calls this to stop the roll once UseTime runs out.
    /// </summary>
    public void F_TimeController_Enable(bool IsPlay)
    {
        m_TimeController.Enabled = IsPlay;


    }
    #endregion
}
