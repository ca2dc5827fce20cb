/*
 * Controls one level entry in the chapter list. It shows a child level's name, number, energy
 * cost, stars, progress marker, challenge count and two drop icons, and it starts that level when
 * clicked. GuanQiaChoiceMgr calls F_init right after instantiating the entry. Its Update later
 * calls SetLbl_PointsFinished, SetAndGetSprite_Stars and F_SetChallengeCount. Because F_init runs
 * before Start, SetLbl_PointsName calls Find itself to fill the database references that the other
 * methods use.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuanQiaChoiceSonMgr : MonoBehaviour
{
    public UILabel Lbl_PointsNum;

    public UILabel Lbl_PointsName;

    public UISprite ProgessFinished;
    public GameObject ProgessNewOp;

    public UILabel LbI_Energy;

    public UILabel challengeLabel;

    public UISprite[] Stars;
    public GameObject[] RwThing;

    private int starNum = 1;
    public UISprite background;
    public string[] bgNames;

    /// <summary>
    /// 挑战次数
    /// </summary>
    private int challengeCount = 10;

    private int bigPoints;

    private int smallPoints;

    private AtlasManager script_AtlasManager;

    private AlertMgr script_AlertMgr;

    private DBManager script_DBManager;

    private StoryObstacleConfigDB m_StoryObstacleConfigDB;

    private GuanQiaCEOMgr GuanQiaCEO;

    private int Item01_Id;
    private int Item02_Id;

    private void Start()
    {
        Find();
    }

    /// <summary>
    /// bgType selects the background sprite from bgNames. SetLbl_PointsNum also uses it to choose
    /// the offset applied to the chapter number.
    /// </summary>
    public void F_init(int nBigPoints, int nSmallPoints, int bgType)
    {
        bigPoints = nBigPoints;

        smallPoints = nSmallPoints;

        background.spriteName = bgNames[bgType];

        SetLbl_PointsName();

        SetLbl_PointsNum(bgType);

        SetRwThing(m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfId(nSmallPoints).m_BossDropList);
    }

    public void F_SetChallengeCount()
    {
        print("id = " + smallPoints + "-------- -------- -------- -------- -------- ");
        print("challengeCount = " + m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfId(smallPoints).m_challengeCount);
        int _maxCount = m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfId(smallPoints).m_maxChallengeCount;
        print("maxCount = " + _maxCount);
        // A maximum of 999999 is shown as the label "无限" ("unlimited") instead of a count, and the
        // stored count is set to that same value.
        if (_maxCount == 999999)
        {
            challengeCount = 999999;
            challengeLabel.text = "无限";
            return;
        }
        // Remaining = maximum minus used, clamped at 0. For example, a maximum of 5 with 7 used
        // shows "0/5".
        challengeCount = _maxCount - m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfId(smallPoints).m_challengeCount;
        if (challengeCount < 0)
        {
            challengeCount = 0;
        }
            challengeLabel.text = challengeCount + "/" + m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfId(smallPoints).m_maxChallengeCount;
    }

    /// <summary>
    /// 按钮单击
    /// </summary>
    public void F_OnClick()
    {
        Debug.Log("  F_OnClick________    ");

        // Checks energy first, then remaining challenges. Only when both pass is the level stored
        // as the current obstacle and the FriendHelpPanel prefab loaded from Resources shown.
        int _needMP = m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfId(smallPoints).m_NeedMP;

        int _haveMP = script_DBManager.m_PlayerDB.F_getPlayerMp();
        if (_haveMP < _needMP)
        {
            script_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.Homg_Pro_NotEnoughtPower);
            return;
        }
        if (challengeCount <= 0)
        {
            script_DBManager.n_InitTipsManager.F_InitTipsPanel();
            script_DBManager.n_InitTipsManager.F_InitTips(script_DBManager.n_TipsPrefab, "大仙，本关卡挑战次数不足，请明天再来吧！", -70);
            return;
        }

        m_StoryObstacleConfigDB.F_SetCurrentObstacleId(smallPoints);
        script_AlertMgr.F_ShowAlert(Resources.Load("Guanqia/FriendHelpPanel") as GameObject);
    }

    public UISprite Yun;

    public void F_SetYunEnable(bool IsShow)
    {
        Yun.enabled = IsShow;
    }

    #region Private Function

    /// <summary>
    /// 寻找相应单例
    /// </summary>
    private void Find()
    {
        // Each reference is looked up only while it is still null, so repeated calls from Start
        // and SetLbl_PointsName keep the first values.
        if (script_AtlasManager == null)
        {
            script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        }

        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }

        if (m_StoryObstacleConfigDB == null)
        {
            m_StoryObstacleConfigDB = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB;
        }

        if (script_AlertMgr == null)
        {
            script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }

        // Looked up again on every call, unlike the references above.
        GuanQiaCEO = GameObject.FindGameObjectWithTag("GuanQiaCEO").GetComponent<GuanQiaCEOMgr>();
    }

    /// <summary>
    /// 设置进度为通关
    /// </summary>
    public void SetLbl_PointsFinished()
    {
        StoryObstacleConfigDB.ChildObstacleConfigBasic _child = m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfId(smallPoints);
        print("SetLbl_Points_isStart=" + _child.m_isStart);
        // An entry that has not started shows the finished marker. A started one hides the marker
        // and all stars, and shows the new-level marker.
        if (!_child.m_isStart)
        {
            ProgessFinished.enabled = true;
            isStart = false;
        }
        else
        {
            ProgessFinished.enabled = false;
            ProgessNewOp.SetActive(true);
            isStart = true;
            for (int i = 0; i < Stars.Length; i++)
            {
                Stars[i].enabled = false;
            }
        }

        // SetProgessStatus sets ProgessNewOp's state from isStart again after 0.1 seconds.
        Invoke("SetProgessStatus", 0.1f);
    }

    bool isStart = false;

    private void SetProgessStatus()
    {
        ProgessNewOp.SetActive(isStart);
    }
    /// <summary>
    /// 获取评分星数
    /// </summary>
    /// <returns></returns>
    public int SetAndGetSprite_Stars()
    {
        if (Stars == null || Stars.Length == 0)
        {
            Debug.LogWarning("LevTabMgr.say:some publie parm is null!");
        }
        

        StoryObstacleConfigDB.ChildObstacleConfigBasic _child = m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfId(smallPoints);
        // The configured star score is both shown and returned, so GuanQiaChoiceMgr can add it to
        // the chapter total.
        starNum = _child.m_playerStarScore;
        Debug.LogWarning("starNum[" + smallPoints + "] = " + starNum);
        SetStarNum(starNum);
        return starNum;
    }

    private void SetStarNum(int _num)
    {
        // Enables the first _num stars and disables the rest. For example, 2 with three stars
        // shows stars 0 and 1.
        for (int i = 0; i < _num; i++)
        {
            Stars[i].enabled = true;
        }
        for (int i = _num; i < Stars.Length; i++)
        {
            Stars[i].enabled = false;
        }
    }

    /// <summary>
    /// 设置关卡的排名名称
    /// </summary>
    private void SetLbl_PointsNum(int type)
    {
        // The label is the chapter id less an offset chosen by view type, followed by the child's
        // index. Type 1 subtracts 50 and type 2 subtracts 100, so chapter 53 in type 1 with index
        // 4 reads "3-4".
        int temp = bigPoints;
        switch (type)
        {
            case 1:
                temp -= 50;
                break;
            case 2:
                temp -= 100;
                break;
        }
        string _str = temp.ToString() + "-" + m_StoryObstacleConfigDB.GetIdToIndex(smallPoints);
        Lbl_PointsNum.text = _str;
    }

    /// <summary>
    /// 设置关卡的排名名称
    /// </summary>
    private void SetLbl_PointsName()
    {
        Find();

        Dictionary<int, StoryObstacleConfigDB.ChildObstacleConfigBasic> _dict = m_StoryObstacleConfigDB.GetAllChildObstacle(bigPoints);
        string _str = _dict[smallPoints].m_name;
        if (LbI_Energy != null)
        {
            LbI_Energy.text = _dict[smallPoints].m_NeedMP.ToString();
        }
        Lbl_PointsName.text = _str;
    }

    private void SetRwThing(string _Str)
    {
        // The drop list must split into exactly four parts, otherwise the icons stay unchanged.
        // Elements 0 and 2 are parsed as ids for the two icons, and int.Parse throws if they are
        // not numeric.
        string[] _tempStr = _Str.Split(',');
        if (_tempStr.Length == 4)
        {
            string _newPath = GetPicPathByCardId(int.Parse(_tempStr[0]));
            Item01_Id = int.Parse(_tempStr[0]);
            script_AtlasManager.F_ChangeCardAtlas(RwThing[0], _newPath, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
            _newPath = GetPicPathByCardId(int.Parse(_tempStr[2]));
            Item02_Id = int.Parse(_tempStr[2]);
            script_AtlasManager.F_ChangeCardAtlas(RwThing[1], _newPath, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
        }
    }

    /// <summary>
    /// 通过ID查找对应图片路径
    /// </summary>
    /// <param name="nCardId"></param>
    /// <returns></returns>
    private string GetPicPathByCardId(int nCardId)
    {
        // This fallback picture is kept when the id matches none of the configs. The checks run in
        // the order general, weapon, props, shatter, and the first match wins.
        string _newPath = "JS_0020.png";

        if (script_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nCardId))
        {
            _newPath = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(nCardId))
        {
            _newPath = script_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(nCardId))
        {
            _newPath = script_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(nCardId))
        {
            _newPath = script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(nCardId).strPicName;
        }

        return _newPath;
    }

    private void ClickLeft()
    {
        Debug.Log("ClickLeft_______");
        // Ids above 80000 open no detail alert. Other ids open it with the string "id,1".
        if (Item01_Id > 80000)
        {
            return;
        }
        string _initStr = Item01_Id + "," + 1;
        script_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.DetailDesc, _initStr);
    }

    private void ClickRight()
    {
        Debug.Log("ClickRight_______");
        // Uses the same rule as ClickLeft, applied to the second drop icon's id.
        if (Item02_Id > 80000)
        {
            return;
        }
        string _initStr = Item02_Id + "," + 1;
        script_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.DetailDesc, _initStr);
    }
    #endregion
}
