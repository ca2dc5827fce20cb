/*
 * Switches the stage area between three panels: the home panel, the level-choice panel and
 * XianFuPanel. F_ChangeLayer records which panel was active, activates the requested one, toggles
 * the shared bars, and names the other two for hiding. Update hides those two a few frames later.
 * On first init it looks up managers by tag, shows the home panel, and may show a login reward or
 * ad alert. StartObstacle picks the current level and chapter from the DB, then opens XianFuPanel
 * or the choice panel through OpenObstacle.
 */
using UnityEngine;
using CustomDelegate;

public class GuanQiaCEOMgr : MonoBehaviour
{
    public GameObject UIShouYe;
    public GameObject GuanQiaChoice;
    public GameObject BtnAdderMgr;
    public GameObject XianFuPanel;
    public GameObject DaoGuan_TX;
    public GameObject[] AlertObj;
    public GameObject[] CloseObj;
    public GameObject n_LoginRewardPrefab;
    public GuanQia_TipMgr Script_GuanQia_Tip;

    public GameObject mCommonUIObj;

    public GameObject ScrollLayer;

    public UnderBar_ScrollMgr Script_UnderBar_ScrollMgr;

    private AppDelegate GetServerInfo_AppDelegate;

    /// <summary>
    /// Set by GetServerInfoFinishFun; Update consumes it once and calls OpenObstacle.
    /// </summary>
    private bool isGetServerObstacleInfo = false;

    /// <summary>
    /// Level id held between SetTepChildId and SwitchCurrChildId, which writes it to the config DB
    /// as the current level.
    /// </summary>
    private int m_TepChildId = 0;

    public enum Alert_Typt
    {
        Pro_GuanQia_PlayAgain,
        Pro_GuanQia_PlayPayCash,
        Pro_GuanQia_PlayPayCash_NotEoughtCash,
        GuanQia_RW_Normal,
        GuanQia_RW_Choice,
    };

    public GameObject[] m_OtherObj;

    GameObject m_otherHideObj1;

    GameObject m_otherHideObj2;

    /// <summary>
    /// Deferred-hide counter: 0 means nothing is pending. F_ChangeLayer sets it to 1, and
    /// successive Updates raise it to 2 and then 3. The Update that finds 3 hides both stored
    /// objects and resets the counter to 0.
    /// </summary>
    int m_startHideNum = 0;

    AlertMgr script_AlertMgr = null;
    DBManager script_DBManager = null;
    void Start()
    {   
        nLastPanelType = GuanQiaCEOMgr_Type.none;
        init();
    }

    private void init()
    {
        // OnEnable and Start both call init; the call that sets script_DBManager does the work,
        // and later calls return here.
        if (script_DBManager != null)
        {
            return;
        }

        script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		n_LoginADDB = GameObject.FindGameObjectWithTag ("NetManager").GetComponent<LoginADDB> ();
		n_ControlManager = GameObject.FindGameObjectWithTag ("ControlManager").GetComponent<ControlManager> ();
        NetManager.isRelogin = false;
        
        // The first init always lands on the home panel.
        F_ChangeLayer(GuanQiaCEOMgr_Type.UIShouYe);

        // An alert appears only when the underbar is on the home tab and the login DB's show-AD
        // flag is set; the flag is cleared first, so the alert shows once.
        if (n_ControlManager.mGshowBtn_type == UnderBarNew_BtnMgr.showBtn_type.ShouYe)
        {
			if(script_DBManager.m_LoginDB.F_GetShowADStatus ())
			{
				script_DBManager.m_LoginDB.F_SetShowADStatsu(false);
				// A positive reward count shows the reward alert and, if ShouYeRightList exists,
				// enables its timer; otherwise the ad alert is shown.
				if (script_DBManager.m_LoginDB.F_GetRewardTimes() > 0)
				{
					script_AlertMgr.F_ShowAlert(n_LoginRewardPrefab, string.Empty, null, string.Empty, string.Empty);
					if (GameObject.Find("ShouYeRightList") != null)
					{
						GameObject Obj_ShouYeRightList = GameObject.Find("ShouYeRightList");
						Obj_ShouYeRightList.GetComponent<ShouYeRightList_AnimMgr>().F_TimeController_Enable(true);
					}
				}
				else
				{
					script_AlertMgr.F_ShowAlert (n_LoginADPrefab, string.Empty, null, string.Empty, string.Empty);	
				}
			}
        }
    }

    void Update()
    {
        if (isGetServerObstacleInfo)
        {
            isGetServerObstacleInfo = false;
            OpenObstacle();  
        }

        if (m_startHideNum > 0)
        {
            // The early return holds off the hide until the counter has passed 2.
            if (m_startHideNum <= 2)
            {
                m_startHideNum++;
                return;
            }

            m_otherHideObj1.SetActiveRecursively(false);
            m_otherHideObj2.SetActiveRecursively(false);

            m_otherHideObj1 = null;
            m_otherHideObj2 = null;

            m_startHideNum = 0;
        }
    }

    private LoginADDB n_LoginADDB;

	public GameObject n_LoginADPrefab;

	private ControlManager n_ControlManager;

    void OnEnable()
    {
		// Pending hides are dropped here because the panels are reset directly below.
		foreach(GameObject Obj in m_OtherObj)
			Obj.SetActiveRecursively(true);

		m_otherHideObj1 = null;
		m_otherHideObj2 = null;
		m_startHideNum = 0;

		GuanQiaChoice.SetActiveRecursively(false);
		XianFuPanel.SetActiveRecursively(false);
        // The XianFuPanel's parent is kept active while the panel itself starts hidden.
        XianFuPanel.transform.parent.gameObject.active = true;

        init();
    }

	void OnDisable()
	{
		foreach(GameObject Obj in m_OtherObj)
			if(Obj != null)
				Obj.SetActiveRecursively(false);
	}

    public void F_ShowTip(string str_Font)
    {
        Script_GuanQia_Tip.F_SetFont_Tip(str_Font);
    }

    public void F_RefreshUI_GuanQiaChoiceMgr(int _vaule)
    {

    }

    GuanQiaCEOMgr_Type nLastPanelType;

    public enum GuanQiaCEOMgr_Type
    {
        none,
        UIShouYe,
        GuanQiaChoice,
        XianFuPanel,
    };

    public void OnBackLastPanel()
    {
        F_ChangeLayer(GuanQiaCEOMgr_Type.GuanQiaChoice);
    }

    public void F_ChangeLayer(GuanQiaCEOMgr_Type n_GuanQiaCEOMgr_Type, bool isTip = false)
    {
        // nLastPanelType reflects the state before the switch, with the home panel checked first.
        if (UIShouYe.activeSelf)
        {
            nLastPanelType = GuanQiaCEOMgr_Type.UIShouYe;
        }
        else if(GuanQiaChoice.activeSelf)
        {
            nLastPanelType = GuanQiaCEOMgr_Type.GuanQiaChoice;
        }
        else
        {
            nLastPanelType = GuanQiaCEOMgr_Type.none;
        }

        switch (n_GuanQiaCEOMgr_Type)
        {
            // Home: shows home, the underbar and the scroll layer, queues the choice panel and
            // XianFuPanel for hiding, clears XianFuPanel's monsters, and locks UI input for the
            // view switch.
            case GuanQiaCEOMgr_Type.UIShouYe:
                Script_UnderBar_ScrollMgr.Set_Lamp_FG(UnderBarNew_BtnMgr.showBtn_type.ShouYe, false);
                UIShouYe.SetActiveRecursively(true);

                m_otherHideObj1 = GuanQiaChoice;
                m_otherHideObj2 = XianFuPanel;
                
                if (XianFuPanel.GetComponent<XianFuPanelManager_ByGuanQia>() != null)
                {
                    XianFuPanel.GetComponent<XianFuPanelManager_ByGuanQia>().m_RefreshEnemy.RemoveAllMonster();
                }

                m_startHideNum = 1;

				this.Script_UnderBar_ScrollMgr.gameObject.SetActive(true);
                mCommonUIObj.SetActive(true);
                ScrollLayer.SetActiveRecursively(true);

               n_ControlManager.mGshowBtn_type = UnderBarNew_BtnMgr.showBtn_type.ShouYe;
				ScreenLocker.getInstance().LockUIScreenWhenViewSwitch(this.UIShouYe);
                break;

            // Choice: activates the panel's parent as well, queues home and XianFuPanel for
            // hiding, and locks UI input.
            case GuanQiaCEOMgr_Type.GuanQiaChoice:
                Script_UnderBar_ScrollMgr.Set_Lamp_FG(UnderBarNew_BtnMgr.showBtn_type.XianFu, false);
                GuanQiaChoice.transform.parent.gameObject.SetActive(true);
                GuanQiaChoice.SetActiveRecursively(true);

                m_otherHideObj1 = UIShouYe;
                m_otherHideObj2 = XianFuPanel;

                m_startHideNum = 1;


				this.Script_UnderBar_ScrollMgr.gameObject.SetActive(true);
                mCommonUIObj.SetActive(true);
				ScreenLocker.getInstance().LockUIScreenWhenViewSwitch(this.GuanQiaChoice);
                break;

            // XianFuPanel: resets the panel and hides the underbar and common UI; unlike the other
            // cases it takes no screen lock.
            case GuanQiaCEOMgr_Type.XianFuPanel:
                Script_UnderBar_ScrollMgr.Set_Lamp_FG(UnderBarNew_BtnMgr.showBtn_type.XianFu, false);
                
                if (XianFuPanel != null)
                {
                    XianFuPanel.SetActiveRecursively(true);
                } 

                if (XianFuPanel.GetComponent<XianFuPanelManager_ByGuanQia>() != null)
                {
    						XianFuPanel.GetComponent<XianFuPanelManager_ByGuanQia>().ResetPanel();
                } 
                
                m_otherHideObj1 = UIShouYe;
                m_otherHideObj2 = GuanQiaChoice;

                m_startHideNum = 1;

				this.Script_UnderBar_ScrollMgr.gameObject.SetActive(false);
                mCommonUIObj.SetActive(false);
                break;
        }
    }

    public void F_ShowAlertByCEO(Alert_Typt n_Alert_Typt)
    {
        // The enum value indexes AlertObj, so AlertObj must be ordered like Alert_Typt. For
        // example, GuanQia_RW_Normal is 3 and shows AlertObj[3].
        int Type = (int)n_Alert_Typt;
        script_AlertMgr.F_ShowAlert(AlertObj[Type], string.Empty, this.gameObject, null, string.Empty);
    }


    public int GetTepChildId()
    {
        return m_TepChildId;
    }

    public void SetTepChildId(int _id)
    {
        m_TepChildId = _id;
    }

    public void SwitchCurrChildId()
    {
        script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_SetCurrentObstacleId(m_TepChildId);
    }

    public void StartObstacle()
    {
        Debug.Log("Invoke Method<StartObstacle>");

        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }

        // Level fallback: the last played id, else the player's current position id, else 1, so
        // nChildId ends at 1 or above.
        int nChildId = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetLastObstacleId();
        Debug.Log("F_GetLastObstacleId********************" + nChildId);
        if (nChildId <= 0)
        {
            nChildId = script_DBManager.m_PlayerDB.F_getCurrObstaclePosId();
        }

        Debug.Log("F_getCurrObstaclePosId********************" + nChildId);
        if (nChildId <= 0)
        {
            nChildId = 1;
        }


        script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_SetCurrentObstacleId(nChildId);
        Debug.Log("F_SetCurrentObstacleId********************" + nChildId);
        // The level's chapter id is capped at the number of story chapters. Example: chapter 9
        // with 7 chapters becomes 7.
        int nBigId = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfIdSql(nChildId).m_bigID;

        Debug.Log("F_GetBigID********************" + nBigId);
        if (nBigId > script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetStoryObstacleCount())
        {
            nBigId = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetStoryObstacleCount();
        }

        script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_SetCurrentChapter(nBigId);
        script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetAllChildObstacle(nBigId);


        script_DBManager.m_StoryObstacleDB.GetStoryObstacleInfoForServer(nBigId, null);

        // Both branches end in OpenObstacle; the first also reloads the chapter's levels when the
        // stored chapter differs from nBigId.
        if (script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentChapter() != nBigId)
        {
            script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetAllChildObstacle(nBigId);
            OpenObstacle();
        }
        else
        {
            OpenObstacle();
        }
    }


    private void GetServerInfoFinishFun()
    {
        isGetServerObstacleInfo = true;
    }

    private void OpenObstacle()
    {
        // An id below 1 means no level is selected, so the choice panel opens; otherwise
        // XianFuPanel opens.
        if (script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId() < 1)
        {
            F_ChangeLayer(GuanQiaCEOMgr_Type.GuanQiaChoice);
        }
        else
        {
            F_ChangeLayer(GuanQiaCEOMgr_Type.XianFuPanel);
        }
    }

    public void Select_LevelChoice()
    {
        // Calls the DB manager's OnLevelWasLoaded directly with 0 and turns off the underbar
        // scroll layer before showing the choice panel.
        script_DBManager.OnLevelWasLoaded(0);
        Script_UnderBar_ScrollMgr.F_SetScrollLayer(false);
        F_ChangeLayer(GuanQiaCEOMgr_Type.GuanQiaChoice);
    }
}
