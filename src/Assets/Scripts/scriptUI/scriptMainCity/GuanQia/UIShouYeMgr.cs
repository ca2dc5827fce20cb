using System.Collections.Generic;
using UnityEngine;

public class UIShouYeMgr : MonoBehaviour
{
    private int CruGuanQia = 1;
    public UILabel ChapterNum;
    public UILabel ChapterName;
    public GameObject[] Item01;
    public GameObject[] Item02;

    public UILabel RW_Cash;
    public UILabel RW_Gold;
    public UILabel RW_Exp;
    public UILabel m_LevelIndexLabel;

    public UnderBar_ScrollMgr script_UnderBar_ScrollMgr;
    public GuqnQia_AnimMgr script_GuqnQia_AnimMgr;

    private DBManager script_DBManager;
    private AtlasManager script_AtlasManager;
    private AlertMgr script_AlertMgr;

    private StoryObstacleConfigDB m_StoryObstacleConfigDB;

    private int CruChapter = 0;

    private StoryObstacleConfigDB.storyObstacleConfigBasic Obj_story;

    private Dictionary<int, StoryObstacleConfigDB.ChildObstacleConfigBasic> Obj_Child = null;

    private GuanQiaCEOMgr GuanQiaCEO;

    public GameObject m_GuanQiaCEO;

    #region 如果按下刷新

    private bool isGetServerObstacleInfo = false;
    CustomDelegate.AppDelegate GetServerInfo_AppDelegate = null;
    #endregion


    int Item01_Id = 0;
    int Item02_Id = 0;

    public static UIShouYeMgr mgr;
    #region 初始化部分

    private void ResetPanel()
    {
        m_GuanQiaCEO.SetActiveRecursively(true);
        this.gameObject.SetActiveRecursively(true);

        m_GuanQiaCEO.GetComponent<GuanQiaCEOMgr>().F_ChangeLayer(GuanQiaCEOMgr.GuanQiaCEOMgr_Type.UIShouYe);
        if (script_DBManager == null)
        {
            Init();
        }
    }
    #endregion

    void Update()
    {
        if (isGetServerObstacleInfo)//如果从服务器刷新信息后调用
        {
            isGetServerObstacleInfo = false;
            SetChapterBasicInf();
        }
    }

    void Init()
    {
        GuanQiaCEO = GameObject.FindGameObjectWithTag("GuanQiaCEO").GetComponent<GuanQiaCEOMgr>(); ;
        script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();

#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidApi.setUser(script_DBManager.m_LoginDB.F_GetLoginValue().m_strName, script_DBManager.m_PlayerDB.F_getPlayerLv());
        }
#endif

        m_StoryObstacleConfigDB = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB;

        int lastBtnId = m_StoryObstacleConfigDB.F_GetLastObstacleId();
        if (lastBtnId < 1)
        {
            lastBtnId = script_DBManager.m_PlayerDB.F_getCurrObstaclePosId();
            if (lastBtnId < 1)
            {
                lastBtnId = 1;
            }
        }
        Debug.Log("--------------------_samllId----------------" + lastBtnId);
        CruChapter = m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfIdSql(lastBtnId).m_bigID;
        if (CruChapter > 1)
        {
            if (PlayerPrefs.HasKey("hideActivity"))
            {
                PlayerPrefs.DeleteKey("hideActivity");
            }
        }
        else
        {
            if (!PlayerPrefs.HasKey("hideActivity"))
            {
                PlayerPrefs.SetInt("hideActivity", 1);
                PlayerPrefs.DeleteKey("hideActivity");
            }
        }
        if (PlayerPrefs.HasKey("ResetData"))//如果本地key存有ResetData
        {
            Debug.LogWarning("HasKey:::::   ResetData");
            if (PlayerPrefs.GetInt("ResetData") == 0)//如果本地数据需要重置
            {
                CruChapter = m_StoryObstacleConfigDB.F_GetCurrentChapter();
                if (CruChapter == 0)
                {
                    CruChapter = 1;
                }
                Obj_story = m_StoryObstacleConfigDB.GetStoryObstacleInfo(CruChapter);

                PlayerPrefs.DeleteKey("ResetData");
            }
        }

        Debug.LogWarning("CruChapter:::::   " + CruChapter);
        m_StoryObstacleConfigDB.GetAllChildObstacle(CruChapter);
        m_StoryObstacleConfigDB.F_SetLastObstacleId(lastBtnId);

        CruGuanQia = m_StoryObstacleConfigDB.F_GetLastObstacleId();

        SetRewardItem();
        SetRewardBasicThing();

        if (GetServerInfo_AppDelegate == null)
        {
            GetServerInfo_AppDelegate = new CustomDelegate.AppDelegate(GetServerInfoFinishFun);
        }
        script_DBManager.m_StoryObstacleDB.GetStoryObstacleInfoForServer(CruChapter, GetServerInfo_AppDelegate);
    }

    public int GetCruChapter()
    {
        if (CruChapter < 1)
        {
            CruChapter = 1;
        }
        if (CruChapter > m_StoryObstacleConfigDB.GetStoryObstacleCount())//修改bug
        {
            CruChapter = m_StoryObstacleConfigDB.GetStoryObstacleCount();
        }
        return CruChapter;
    }

    /// <summary>
    /// 从服务器刷新信息后调用的函数
    /// </summary>
    void GetServerInfoFinishFun()
    {
        isGetServerObstacleInfo = true;
    }

    void SetChapterBasicInf()
    {
        #region

        if (m_StoryObstacleConfigDB == null)
        {
            return;
        }
        Debug.LogWarning("到达的最后小关卡ID = " + m_StoryObstacleConfigDB.F_GetLastObstacleId());
        Debug.LogWarning("第" + m_StoryObstacleConfigDB.GetIdToIndex(m_StoryObstacleConfigDB.F_GetLastObstacleId()) + "关");
        int ChapterNums = 1;
        //如果大关卡没结束，那么他是获取最后一个大关卡
        if (m_StoryObstacleConfigDB.GetIdToIndex(m_StoryObstacleConfigDB.F_GetLastObstacleId()) == -1)
        {
            Debug.Log("到达的最后大关卡=" + m_StoryObstacleConfigDB.GetLastBigObstacleInfo().m_bigID);
            Debug.Log("当前大关卡数=" + m_StoryObstacleConfigDB.GetStoryObstacleCount());

            ChapterNums = m_StoryObstacleConfigDB.GetIdToIndex(m_StoryObstacleConfigDB.F_GetLastObstacleId(), m_StoryObstacleConfigDB.GetLastBigObstacleInfo().m_bigID);

            if (ChapterNums == -1)
            {
                int NextBtnId = m_StoryObstacleConfigDB.F_GetLastObstacleId();
                m_StoryObstacleConfigDB.F_SetLastObstacleId(NextBtnId);
                ChapterNums = m_StoryObstacleConfigDB.GetIdToIndex(m_StoryObstacleConfigDB.F_GetLastObstacleId(), m_StoryObstacleConfigDB.GetLastBigObstacleInfo().m_bigID);
            }
        }
        else
        {
            ChapterNums = m_StoryObstacleConfigDB.GetIdToIndex(m_StoryObstacleConfigDB.F_GetLastObstacleId());
        }

        Debug.Log("第 " + ChapterNums + " 关");
        m_LevelIndexLabel.text = "第 " + ChapterNums + " 关";

        Debug.Log("到达的最后第一个大关卡=第 " + m_StoryObstacleConfigDB.GetLastBigObstacleInfo().m_TabTitle + " 关");
        ChapterNum.text = m_StoryObstacleConfigDB.GetLastBigObstacleInfo().m_TabTitle;
        ChapterName.text = m_StoryObstacleConfigDB.GetLastBigObstacleInfo().m_name;
        #endregion
    }

    public static UIShouYeMgr getInstance()
    {
        return mgr;
    }

    void OnEnable()
    {
        SetChapterBasicInf();
        SetRewardItem();
        SetRewardBasicThing();

        script_UnderBar_ScrollMgr.F_SetScrollLayer(true);
        mgr = this;
    }

    void SetRewardItem()
    {
        if (m_StoryObstacleConfigDB == null)
        {
            return;
        }
        Debug.LogWarning("LastObstacleId = " + m_StoryObstacleConfigDB.F_GetLastObstacleId());
        string szBossDropList = m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfIdSql(m_StoryObstacleConfigDB.F_GetLastObstacleId()).m_BossDropList;
        if (string.IsNullOrEmpty(szBossDropList))
        {
            szBossDropList = m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfIdSql(m_StoryObstacleConfigDB.F_GetCurrentObstacleId()).m_BossDropList;
        }
        if (string.IsNullOrEmpty(szBossDropList))
        {
            return;
        }
        string[] szC = szBossDropList.Split(',');
        string szName = GetPicPathByCardId(int.Parse(szC[0]));
        Item01_Id = int.Parse(szC[0]);
        script_AtlasManager.F_ChangeCardAtlas(Item01[0], szName, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false);
        szName = GetPicPathByCardId(int.Parse(szC[2]));
        Item02_Id = int.Parse(szC[2]);
        script_AtlasManager.F_ChangeCardAtlas(Item02[0], szName, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false);
    }

    string GetPicPathByCardId(int nCardId)
    {
        string szName = "JS_0020.png";
        if (script_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nCardId))
        {
            szName = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(nCardId))
        {
            szName = script_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(nCardId))
        {
            szName = script_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(nCardId))
        {
            szName = script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(nCardId).strPicName;
        }
        return szName;
    }

    void SetRewardBasicThing()
    {
        if (m_StoryObstacleConfigDB == null)
        {
            return;
        }
        RW_Gold.text = m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfIdSql(m_StoryObstacleConfigDB.F_GetLastObstacleId()).m_rewardSliver.ToString();

        RW_Exp.text = m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfIdSql(m_StoryObstacleConfigDB.F_GetLastObstacleId()).m_rewardExperience.ToString();
    }

    public void F_Test()
    {
        script_DBManager.F_ChangeScence("FirstPowerUpFight", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
    }

    void Button_Start()
    {
        int missionMP = m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfIdSql(m_StoryObstacleConfigDB.F_GetLastObstacleId()).m_NeedMP;
        if (script_DBManager.m_PlayerDB.F_getPlayerMp() < missionMP)
        {
            script_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.Homg_Pro_NotEnoughtPower);
            return;
        }

        script_UnderBar_ScrollMgr.F_SetScrollLayer(false);
        m_StoryObstacleConfigDB.F_SetCurrentObstacleId(m_StoryObstacleConfigDB.F_GetLastObstacleId());
        script_AlertMgr.F_ShowAlert(Resources.Load("Guanqia/FriendHelpPanel") as GameObject);
    }

    void Button_Choice()
    {
        Debug.Log("_________Button_Choice");
        script_DBManager.OnLevelWasLoaded(0);
        script_UnderBar_ScrollMgr.F_SetScrollLayer(false);
        GuanQiaCEO.F_ChangeLayer(GuanQiaCEOMgr.GuanQiaCEOMgr_Type.GuanQiaChoice);
    }

    void Button_Left_Pic()
    {
        Debug.Log("Button_Left_Pic________");
        if (Item01_Id > 80000)
        {
            return;
        }
        string szStr = Item01_Id + "," + 1;
        gameObject.SetActive(false);
        script_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.DetailDesc, szStr, gameObject);
    }

    void Button_Right_Pic()
    {
        Debug.Log("Button_Right_Pic________");
        if (Item02_Id > 80000)
        {
            return;
        }
        string szStr = Item02_Id + "," + 1;
        gameObject.SetActive(false);
        script_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.DetailDesc, szStr, gameObject);
    }
}
