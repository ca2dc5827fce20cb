/*
 * Fills a stage-rating panel from local config data and asks the server for the stage's rating.
 * Init writes the stage name, the chapter description and two reward numbers into labels, then
 * sends a rating request with Rating_FinshSer as its callback. That callback maps the returned
 * letter to a sprite and sets m_isRating_FinshSer. GuanBi reads that flag: until it is set,
 * closing sends the request again and shows a wait tip; once set, it destroys the panel and
 * requests the stage reward, handing over the delegate stored by SetCallFun. Init runs from Start
 * after the component lookups, and from OnEnable only once script_DBManager has been found.
 */
using UnityEngine;
using System.Timers;
using Mono.Data.Sqlite;

/// <summary>
///  关卡评价
/// </summary>
public class GuanQia_RW_NormalMgr : IAlertBase
{
    //表
    public UILabel TitleFont;
    public UILabel Content;
    //计时对象
    public GameObject UseTime;
    public UILabel UseTime_;
    public UILabel UseTime_2;
    //Boss残血
    public GameObject BossHurt;
    public UILabel BossHurt_;
    //Boss未受到伤害
    public GameObject BossFailure;
    public UILabel BossFailure_;
    public UISprite Rating_Pic;
    //BOSS面板 与 Enemy面板
    public GameObject BossFontLayer;
    public GameObject EnemyFontLayer;
    //类别对象
    public GameObject Sprite_qisnbi;
    public UILabel Gold_Font;
    public GameObject Sprite_yuanbao;
    public UILabel Cash_Font;
    //奖励物品
    public GameObject[] RewardItem;
    public GameObject[] Icon_One_0;
    public GameObject[] Icon_Two_1, Icon_Two_2;
    public GameObject[] Icon_Three_0, Icon_Three_1, Icon_Three_2;
    //数据库
    AtlasManager script_AtlasManager;
    DBManager script_DBManager;
    GuanQiaCEOMgr GuanQiaCEO;
    /// <summary>
    /// Chapter and stage ids read in Init; the stage id is reused by every later server request,
    /// including the one in GuanBi.
    /// </summary>
    int nCurrentChapter, nCurrentObstacleId;
    //返回值
    CustomDelegate.AppDelegate m_AppDelegate;
    ///通关用时
    int nPass_GuanQia_UseTime;
    //时间控制
    CustomDelegate.AppDelegate Rating_AppDelegate;
    /// <summary>
    /// Set only by Rating_FinshSer; GuanBi will not close the panel while it is false.
    /// </summary>
    bool m_isRating_FinshSer = false;

    void Start()
    {
        // Both managers are components on the same object tagged DBManager.
        script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        GuanQiaCEO = GameObject.FindGameObjectWithTag("GuanQiaCEO").GetComponent<GuanQiaCEOMgr>();
        // Built once here so the same delegate is passed to every rating request, both from Init
        // and from GuanBi.
        Rating_AppDelegate = new CustomDelegate.AppDelegate(Rating_FinshSer);
        Init();
    }

    void Init()
    {
        //取得当前的智闯大关 及 小关索引
        nCurrentChapter = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentChapter();
        nCurrentObstacleId = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId();
        Debug.Log("nCurrentChapter----:" + nCurrentChapter + " nCurrentObstacleId-----:" + nCurrentObstacleId);
        //大关信息,小关信息
        StoryObstacleConfigDB.storyObstacleConfigBasic _District = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetStoryObstacleInfo(nCurrentChapter);
        StoryObstacleConfigDB.ChildObstacleConfigBasic _Obstacle = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfId(nCurrentObstacleId);
        SetTitleFont(_Obstacle.m_name);
        SetContent(_District.m_storyDesc);
        // The second value shown is the stage's experience reward, written into the Cash_Font
        // label.
        SetReward_GoldAndCash(_Obstacle.m_rewardSliver, _Obstacle.m_rewardExperience); SetEvaluate(_Obstacle);
        //评价
        GuanQia_PingJia m_PingJia = new GuanQia_PingJia();
        if (Rating_AppDelegate == null) { Rating_AppDelegate = new CustomDelegate.AppDelegate(Rating_FinshSer); }
        // The result arrives later through Rating_FinshSer, not as a return value.
        script_DBManager.m_DaoGuanXT_DB.GetMsgFormServer_DaoGuan_PingJia(nCurrentObstacleId, Rating_AppDelegate);
    }

    void OnEnable()
    {
        // Unity runs OnEnable before Start on first activation, so script_DBManager is still null
        // then and Start does the first Init; later re-enables refresh the panel here.
        if (script_DBManager != null) { Init(); }
    }

    void SetTitleFont(string str)
    {
        this.TitleFont.text = str;
    }
    void SetContent(string str)
    {
        this.Content.text = str;
    }
    void SetEvaluate(StoryObstacleConfigDB.ChildObstacleConfigBasic _Obstacle)
    {

    }
    void SetReward_GoldAndCash(int nGold, int nCash)
    {
        // Both icons are switched on every time, so a zero reward still shows with the text "0".
        this.Sprite_qisnbi.SetActiveRecursively(true);
        this.Gold_Font.text = nGold.ToString();
        this.Sprite_yuanbao.SetActiveRecursively(true);
        this.Cash_Font.text = nCash.ToString();
    }
    ///设置 奖励物品 par:图片名字,lbl_par 数量
    void SetReward_Item(string par, string LbL_par)
    {
        Debug.Log("par:::    " + par);
        foreach (GameObject item in RewardItem)
        { item.SetActiveRecursively(false); }
        // Every reward group has already been hidden, so empty input leaves none visible.
        if (par == string.Empty || LbL_par == string.Empty) { return; }
        string[] LblNum = LbL_par.Split(new char[] { ',' });
        string[] PicName = par.Split(new char[] { ',' });
        // The number of comma-separated picture ids picks the layout group. For par "101,205" and
        // counts "1,3", n is 2: RewardItem[1] is shown, Icon_Two_1 gets the icon for id 101 with
        // "* 1" and Icon_Two_2 gets id 205 with "* 3". With four or more ids no case matches and
        // nothing is shown. LbL_par needs at least as many entries as par, and each id must parse
        // as an integer.
        int n = PicName.Length;
        switch (n)
        {
            case 1: RewardItem[0].SetActiveRecursively(true);
                string tmpCheckCardIdBy_1 = CheckCardIdBy(int.Parse(PicName[0]));
                ChangeCardAtlasBy_Ob_PicName(Icon_One_0[0], tmpCheckCardIdBy_1);
                Icon_One_0[1].GetComponent<UILabel>().text = "* " + LblNum[0].ToString();
                break; ;
            case 2: RewardItem[1].SetActiveRecursively(true);
                string tmpCheckCardIdBy_2 = CheckCardIdBy(int.Parse(PicName[0]));
                ChangeCardAtlasBy_Ob_PicName(Icon_Two_1[0], tmpCheckCardIdBy_2);
                Icon_Two_1[1].GetComponent<UILabel>().text = "* " + LblNum[0].ToString();
                tmpCheckCardIdBy_2 = CheckCardIdBy(int.Parse(PicName[1]));
                ChangeCardAtlasBy_Ob_PicName(Icon_Two_2[0], tmpCheckCardIdBy_2);
                Icon_Two_2[1].GetComponent<UILabel>().text = "* " + LblNum[1].ToString(); break;
            case 3: RewardItem[2].SetActiveRecursively(true);
                string tmpCheckCardIdBy_3 = CheckCardIdBy(int.Parse(PicName[0]));
                ChangeCardAtlasBy_Ob_PicName(Icon_Three_0[0], tmpCheckCardIdBy_3);
                Icon_Three_0[1].GetComponent<UILabel>().text = "* " + LblNum[0].ToString();
                tmpCheckCardIdBy_3 = CheckCardIdBy(int.Parse(PicName[1]));
                ChangeCardAtlasBy_Ob_PicName(Icon_Three_1[0], tmpCheckCardIdBy_3);
                Icon_Three_1[1].GetComponent<UILabel>().text = "* " + LblNum[1].ToString();
                tmpCheckCardIdBy_3 = CheckCardIdBy(int.Parse(PicName[2]));
                ChangeCardAtlasBy_Ob_PicName(Icon_Three_2[0], tmpCheckCardIdBy_3);
                Icon_Three_2[1].GetComponent<UILabel>().text = "* " + LblNum[2].ToString(); break;
        }
    }
    //切换
    void ChangeCardAtlasBy_Ob_PicName(GameObject Obj, string PicName)
    {
        // Element [0] of each icon array holds the picture; element [1] holds the count label.
        script_AtlasManager.F_ChangeCardAtlas(Obj, PicName, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
    }

    void SetRatings(EM_GuanQiaRatings n_Type)
    {
        switch (n_Type)
        {
            // Only none and the default case change enabled; the letter cases only set the sprite
            // name.
            case EM_GuanQiaRatings.none: Rating_Pic.enabled = false; break;
            case EM_GuanQiaRatings.S: Rating_Pic.spriteName = "S"; break;
            case EM_GuanQiaRatings.A: Rating_Pic.spriteName = "A"; break;
            case EM_GuanQiaRatings.B: Rating_Pic.spriteName = "B"; break;
            case EM_GuanQiaRatings.C: Rating_Pic.spriteName = "C"; break;
            default: Rating_Pic.enabled = false; Debug.LogError("_____SetRatings"); break;
        }
    }

    //关闭

    void GuanBi()
    {
        Debug.Log("___________GuanBi______");
        // The request is sent again on each close attempt while no rating has arrived.
        if (!m_isRating_FinshSer) { script_DBManager.m_DaoGuanXT_DB.GetMsgFormServer_DaoGuan_PingJia(nCurrentObstacleId, Rating_AppDelegate); GuanQiaCEO.F_ShowTip("过关评价等待中，请稍后"); return; }
        Rating_AppDelegate = null;
        // Unity destroys the object at the end of the frame, so the reward request on the next
        // line still runs.
        Destroy(gameObject);
        script_DBManager.m_StoryObstacleDB.GetObstacleReward(nCurrentObstacleId, 1, m_AppDelegate);
    }

    ///检查卡片索引
    string CheckCardIdBy(int nCardId)
    {
        string _CardIcon = null;
        // The id is tested as a general card, then equipment, then prop, then shatter; the first
        // table that claims it supplies the picture name.
        if (script_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nCardId)) { _CardIcon = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId).pic; }
        else if (script_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(nCardId)) { _CardIcon = script_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nCardId).pic; }
        else if (script_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(nCardId)) { _CardIcon = script_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(nCardId).pic; }
        else if (script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(nCardId)) { _CardIcon = script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(nCardId).strPicName; }
        // Any id no table claims gets this fixed picture name, and an error is logged.
        if (_CardIcon == null) { Debug.LogError("______CheckCardIdBy______"); return "JS_0007.png"; }
        return _CardIcon;
    }
    ///用时转换为 由秒转换为: 00:00:00
    private string UseTimeChangeToStr_ByUseTimeSecond(int nSecond)
    {
        string tmpStr = string.Empty;
        if (nSecond < 0) { tmpStr = "00:00:00"; }
        else
        {
            // Only the Hours, Minutes and Seconds parts are printed, so whole days are dropped.
            // 3725 gives 1h 2m 5s, shown as "01:02:05"; 90000 (one day and one hour) gives
            // "01:00:00".
            System.TimeSpan tmpTimeSpan = new System.TimeSpan(0, 0, 0, nSecond, 0);
            string Format_H = string.Empty, Format_M = string.Empty, Format_S = string.Empty;
            // Each part of 9 or less gets a leading zero so that every field is two digits wide.
            if (tmpTimeSpan.Hours <= 9) { Format_H = "0"; }
            if (tmpTimeSpan.Minutes <= 9) { Format_M = "0"; }
            if (tmpTimeSpan.Seconds <= 9) { Format_S = "0"; }
            tmpStr = string.Format(Format_H + "{0}:" + Format_M + "{1}:" + Format_S + "{2}"
                , tmpTimeSpan.Hours, tmpTimeSpan.Minutes, tmpTimeSpan.Seconds);
        }

        return tmpStr;
    }

    #region 重写基类 显示功能
    ///显示提示
    public override bool F_ShowAlert(string par)
    {
        // Takes no action with par and always reports success.
        return true;
    }
    //返回值;
    public void SetCallFun(CustomDelegate.AppDelegate _nAppDelegate = null)
    {
        // Called with no argument, this clears the delegate, and GuanBi then passes null to the
        // reward request.
        m_AppDelegate = _nAppDelegate;
    }
    #endregion
    //服务器返回后
    private void Rating_FinshSer()
    {
        string _nGuanQiaPingJi = script_DBManager.m_DaoGuanXT_DB.F_GetDaoGuan_PingJia();
        EM_GuanQiaRatings _nEMGuanQiaRatings = EM_GuanQiaRatings.none;
        // Any string other than S, A, B or C stays none, which hides the rating sprite.
        if (_nGuanQiaPingJi == "S") { _nEMGuanQiaRatings = EM_GuanQiaRatings.S; }
        else if (_nGuanQiaPingJi == "A") { _nEMGuanQiaRatings = EM_GuanQiaRatings.A; }
        else if (_nGuanQiaPingJi == "B") { _nEMGuanQiaRatings = EM_GuanQiaRatings.B; }
        else if (_nGuanQiaPingJi == "C") { _nEMGuanQiaRatings = EM_GuanQiaRatings.C; }
        SetRatings(_nEMGuanQiaRatings);
        // The flag is set after the sprite is updated, so the panel can close once the rating is
        // shown.
        m_isRating_FinshSer = true;
    }

}
