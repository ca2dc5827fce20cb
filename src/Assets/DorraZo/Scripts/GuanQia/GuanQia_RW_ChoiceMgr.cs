/*
 * Shows a panel for the current story obstacle: its name, the story description, two reward
 * amounts and a letter rating fetched from the server, plus buttons to claim the obstacle reward
 * for free or for cash. Start finds the managers by tag and then calls Init, which fills the
 * labels from config and requests the rating, with Rating_FinshSer as the callback. Both claim
 * buttons pass GetRWDelegate_CallBack to the reward request. That callback only raises a flag, and
 * Update then shows a success animation and destroys the panel.
 */
using UnityEngine;
using System;

public class GuanQia_RW_ChoiceMgr : IAlertBase
{
    public UILabel TitleFont;
    public UILabel Content;
    /// <summary>
    /// Object passed to the success alert together with the method name "StartNextObstacleFun"
    /// after a reward has been claimed.
    /// </summary>
    public GameObject m_RWDelegate_CallBackObj;
    public GameObject UseTime;
    public UILabel UseTime_;
    public UILabel UseTime_2;
    public GameObject BossHurt;
    public UILabel BossHurt_;
    public GameObject BossFailure;
    public UILabel BossFailure_;
    public UISprite Rating_Pic;
    public GameObject GuanQia_NotEnoughTips;

    public GameObject BossFontLayer;
    public GameObject EnemyFontLayer;

    public GameObject Sprite_qisnbi;
    public UILabel Gold_Font;
    public GameObject Sprite_yuanbao;
    public UILabel Cash_Font;

    public GameObject Sprite_Icon_Free;
    public GameObject Sprite_Icon_Buy;
    public UILabel Cash_Font_Buy;

    public UILabel Name_Free;
    public UILabel Name_Buy;

    private AtlasManager script_AtlasManager;
    private AlertMgr script_AlertManager;
    private DBManager script_DBManager;
    private GuanQiaCEOMgr script_GuanQiaCEOMgr;
    private AlertMgr script_AlertMgr;

    private int nCurrentChapter;
    private int nCurrentObstacleId;

    /// <summary>
    /// Cash amount that Button_Buy requires the player to hold before it sends a paid claim.
    /// </summary>
    private int npayItemPrice = 0;
    private CustomDelegate.AppDelegate m_AppDelegate;
    private CustomDelegate.AppDelegate Rating_AppDelegate;
    private CustomDelegate.AppDelegate m_GetRWDelegate;
    /// <summary>
    /// Raised by the reward callback and cleared in Update, so the alert and the panel's
    /// destruction happen in Update rather than inside the callback.
    /// </summary>
    private bool b_RWDelegate_CallBack = false;

    void Start()
    {
        // AtlasManager and DBManager both come from the object tagged "DBManager". Init must run
        // after these lookups because it reads script_DBManager.
        script_AtlasManager     = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        script_DBManager        = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        script_GuanQiaCEOMgr    = GameObject.FindGameObjectWithTag("GuanQiaCEO").GetComponent<GuanQiaCEOMgr>();
        script_AlertManager     = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        Rating_AppDelegate      = new CustomDelegate.AppDelegate(Rating_FinshSer);
        m_GetRWDelegate         = new CustomDelegate.AppDelegate(GetRWDelegate_CallBack);
        // script_AlertMgr resolves to the same AlertMgr component as script_AlertManager; the null
        // check skips the lookup if it already holds a value.
        if (null == script_AlertMgr)
            script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();

        Init();
    }
    void Update()
    {
        if (b_RWDelegate_CallBack)
        {
            // Clearing the flag first means each callback produces only one alert.
            b_RWDelegate_CallBack = false;

            // The parameter is "80029," followed by the reward card id twice; for card id 1203 it
            // becomes "80029,1203,1203".
            string _strPar = "80029," 
                + script_DBManager.m_StoryObstacleDB.GetObstacleReward_CardId + 
                "," + script_DBManager.m_StoryObstacleDB.GetObstacleReward_CardId;
            script_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Anim_UseBagSucess, _strPar, m_RWDelegate_CallBackObj, "StartNextObstacleFun");
            // Destroying the panel's GameObject right after queuing the alert ends this component,
            // so Update does not run again.
            GameObject.Destroy(this.gameObject);
        }
    }
    private void Init()
    {
        // The chapter selects the story-level entry, which supplies the description. The obstacle
        // id selects the child entry, which supplies the name and rewards, and it also keys the
        // rating request.
        nCurrentChapter = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentChapter();
        nCurrentObstacleId = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId();
        StoryObstacleConfigDB.storyObstacleConfigBasic _storyObstacleInfo = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetStoryObstacleInfo(nCurrentChapter);
        StoryObstacleConfigDB.ChildObstacleConfigBasic _childObstacleInfo = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfId(nCurrentObstacleId);

        SetTitleFont(_childObstacleInfo.m_name);
        SetContent(_storyObstacleInfo.m_storyDesc);
        SetReward_GoldAndCash(_childObstacleInfo.m_rewardSliver, _childObstacleInfo.m_rewardExperience);
        SetEvaluate(_childObstacleInfo);


        // Start normally creates this delegate before Init runs; the null check rebuilds it if
        // Init is reached without it.
        if (null == Rating_AppDelegate)
            Rating_AppDelegate = new CustomDelegate.AppDelegate(Rating_FinshSer);
        script_DBManager.m_DaoGuanXT_DB.GetMsgFormServer_DaoGuan_PingJia(nCurrentObstacleId, Rating_AppDelegate);
    }

    #region Set

    private void SetTitleFont(string str)
    {
        TitleFont.text = str;
    }
    private void SetContent(string str)
    {
        Content.text = str;
    }
    private void SetEvaluate(StoryObstacleConfigDB.ChildObstacleConfigBasic _Obstacle)
    {
    }

    private void SetReward_GoldAndCash(int nGold, int nCash)
    {
        // Activates each reward icon and its children before writing the amount text.
        Sprite_qisnbi.SetActiveRecursively(true);
        Gold_Font.text = nGold.ToString();
        Sprite_yuanbao.SetActiveRecursively(true);
        Cash_Font.text = nCash.ToString();
    }

    /// <summary>
    /// Expects at least two comma-separated integer ids, free item first and paid item second. With
    /// "1203,1305", 1203 fills Sprite_Icon_Free and Name_Free, and 1305 fills the Buy side.
    /// int.Parse throws on non-numeric text, and fewer than two parts throws an index error.
    /// </summary>
    private void SetReward_Item(string par)
    {
        string[] pars = par.Split(',');

        string _PicPath = CheckCardIdBy(int.Parse(pars[0]));
        script_AtlasManager.F_ChangeCardAtlas(Sprite_Icon_Free, _PicPath, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
        Name_Free.text = script_DBManager.F_GetStrById(int.Parse(pars[0]));

        _PicPath = CheckCardIdBy(int.Parse(pars[1]));
        script_AtlasManager.F_ChangeCardAtlas(Sprite_Icon_Buy, _PicPath, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
        Name_Buy.text = script_DBManager.F_GetStrById(int.Parse(pars[1]));
    }

    private void SetCash_Font_Buy(int _nCash)
    {
        Cash_Font_Buy.text = _nCash.ToString();
    }
    private void SetRatings(EM_GuanQiaRatings n_Type)
    {
        // none and any unexpected value hide the sprite. The S, A, B and C cases only change
        // spriteName and leave enabled as it is.
        switch (n_Type)
        {
            case EM_GuanQiaRatings.none:
                Rating_Pic.enabled = false;
                break;
            case EM_GuanQiaRatings.S:
                Rating_Pic.spriteName = "S";
                break;
            case EM_GuanQiaRatings.A:
                Rating_Pic.spriteName = "A";
                break;
            case EM_GuanQiaRatings.B:
                Rating_Pic.spriteName = "B";
                break;
            case EM_GuanQiaRatings.C:
                Rating_Pic.spriteName = "C";
                break;
            default:
                Rating_Pic.enabled = false;
                Debug.LogError("_____SetRatings");
                break;
        }
    }
    #endregion

   
    #region Get
    /// <summary>
    /// Tests the id against the general, weapon, props and shatter configs in that order, and the
    /// first category that matches supplies the picture name. If nothing matches, or the matched
    /// entry's picture is null, it logs an error and returns "JS_0007.png".
    /// </summary>
    private string CheckCardIdBy(int nCardId)
    {
        string _strPicPath = null;

        if (script_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nCardId))
        {
            _strPicPath = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(nCardId))
        {
            _strPicPath = script_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(nCardId))
        {
            _strPicPath = script_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(nCardId))
        {
            _strPicPath = script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(nCardId).strPicName;    
        }


        if (null == _strPicPath)
        {
            Debug.LogError("______CheckCardIdBy______");
            return "JS_0007.png";
        }
        else 
            return _strPicPath;
    }


    #endregion


    #region Button - Fun

    /*-----付费领取-----*/
    private void Button_Buy()
    {
        Debug.Log("___________Button_Buy______");
        // With enough cash it sends the claim with mode 3. Otherwise it only shows the not-enough
        // tips alert and sends no request.
        if (script_DBManager.m_PlayerDB.F_getPlayerCash() >= npayItemPrice)
        {
            script_DBManager.m_StoryObstacleDB.GetObstacleReward(nCurrentObstacleId, 3, m_GetRWDelegate);
        }
        else
        {
            script_AlertMgr.F_ShowAlert(GuanQia_NotEnoughTips, string.Empty, null, string.Empty, string.Empty);
        }
    }
    /*-----免费领取-----*/
    private void Button_Free()
    {
        Debug.Log("___________Button_Free______");
        // The free claim sends mode 2 and checks no balance.
        script_DBManager.m_StoryObstacleDB.GetObstacleReward(nCurrentObstacleId, 2, m_GetRWDelegate);
    }

    private void GetRWDelegate_CallBack()
    {
        b_RWDelegate_CallBack = true;
    }

    #endregion

    /// <summary>
    /// Formats a second count as hh:mm:ss and pads each field under 10 with a leading zero. For
    /// example, 3725 gives 1 h 2 m 5 s, formatted as "01:02:05". Zero or negative input returns
    /// "00:00:00". Only TimeSpan.Hours is used, so 90000 seconds (1 day 1 hour) gives "01:00:00".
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


    /// <summary>
    /// Ignores par and returns true; the panel's content comes from Init instead.
    /// </summary>
    public override bool F_ShowAlert(string par)
    {


        return true;
    }

    /// <summary>
    /// Stores the given delegate in m_AppDelegate; calling it with no argument stores null.
    /// </summary>
    public void SetCallFun(CustomDelegate.AppDelegate _nAppDelegate = null)
    { 
        m_AppDelegate = _nAppDelegate;
    }

    private void Rating_FinshSer()
    {
        // Reads the rating string that the DB layer holds once the server reply arrives. Only the
        // exact strings "S", "A", "B" and "C" map to a grade; anything else, null included, stays
        // none and hides the sprite.
        string _Pg = script_DBManager.m_DaoGuanXT_DB.F_GetDaoGuan_PingJia();

        EM_GuanQiaRatings _rating = EM_GuanQiaRatings.none;

        if ("S" == _Pg)
        {
            _rating = EM_GuanQiaRatings.S;
        }
        else if ("A" == _Pg)
        {
            _rating = EM_GuanQiaRatings.A;
        }
        else if ("B" == _Pg)
        {
            _rating = EM_GuanQiaRatings.B;
        }
        else if ("C" == _Pg)
        {
            _rating = EM_GuanQiaRatings.C;
        }
        

        SetRatings(_rating);
    }
}
