/*
 * Drives a boss box button. On press, a Free box is requested from the server, or in the
 * FirstPowerUpFight scene shown directly. A Gold box is refused when the bag is full, sent to
 * recharge when cash is short, and otherwise requested. The request carries n_AppDelegate, whose
 * callback only raises n_beNetFinish; Update picks that flag up, shows a tip when the opened card
 * is a human or equipment card, and opens the Boss confirm alert.
 */
using UnityEngine;
using System;
using CustomDelegate;

public class Btn_xx : MonoBehaviour
{
    public enum EM_ProType
    {
        NotEnoughtMp,
        store,
        BoxGife,
        BossBoxGife,
        XX
    }
    public enum EM_ChoiceBoxType 
    {
    	none,
    	Gold,
    	Free,
    }

    public EM_ProType m_proType;
    public EM_ChoiceBoxType m_choiceBoxType;

    public GameObject obj_Father;
    public GameObject obj_DataGameObject;
    public GameObject Pro_ComfirmBox;
    public GameObject Pro_ChongZhi;
    public UISprite n_BuyButtonSprite;
    
    private GameObject m_DBManager;
    private GameObject m_eventManager;
    private GameObject Root;
    private GameObject m_ChongZhi;
    private AppDelegate n_AppDelegate;
    /// <summary>
    /// Set by the network callback and consumed in Update, so the alert work happens in a frame
    /// update rather than inside the callback.
    /// </summary>
    private Boolean n_beNetFinish = false;
    /// <summary>
    /// Decided once in Start by F_UpdateButtonImage; later changes to the bag don't update it.
    /// </summary>
    private bool n_CheckBagCardCapacityStatus = false;
    public GameObject n_TipsPrefab;
    private InitTipsManager n_InitTipsManager;
    // Use this for initialization
    void Start()
    {
        m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
        if (n_AppDelegate == null)
        {
            n_AppDelegate = new AppDelegate(F_beNetFinish);
        }
        n_InitTipsManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>();
        F_UpdateButtonImage();
    }

    // Update is called once per frame
    void Update()
    {
        if (n_beNetFinish)
        {
            n_beNetFinish = false;
            int humancardid = m_DBManager.GetComponent<DBManager>().m_XianFuDB.F_getOpenBossBox_CardId();
            if (m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(humancardid))
            {
                n_InitTipsManager.F_InitTipsPanel();
                n_InitTipsManager.F_InitTips(n_TipsPrefab, m_DBManager.GetComponent<DBManager>().F_GetStrById(238), -70, false, null);
            }
            else if (m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_WeaponConfig.F_IsEquCardId(humancardid))
            {
                n_InitTipsManager.F_InitTipsPanel();
                n_InitTipsManager.F_InitTips(n_TipsPrefab, m_DBManager.GetComponent<DBManager>().F_GetStrById(238), -70, false, null);
            }

            // m_eventManager is filled by OnPress, which sent the request that led here, so it is
            // set by the time this runs.
            m_eventManager.GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
            m_eventManager.GetComponent<AlertMgr>().F_ShowAlert(AlertMgr.EM_AlertStyle.Home_Pro_ComfirmBox, "Boss", null, string.Empty);
        }
    }

    void F_beNetFinish()
    {
        n_beNetFinish = true;
    }

    void OnPress(bool b_Switch)
    {
        // Only the press-down call (true) acts; the release call is ignored.
        if (b_Switch)
        {
            Find_DBManager();
            this.Root = GameObject.FindGameObjectWithTag("Root");
            if (m_choiceBoxType == EM_ChoiceBoxType.Free)
            {
                // In this scene no request is sent: the confirm alert opens at once and the guide
                // moves to step Fifteen, then to Sixteen further down in the same press.
                if (Application.loadedLevelName == "FirstPowerUpFight")
                {
                    m_eventManager.GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
                    m_eventManager.GetComponent<AlertMgr>().F_ShowAlert(AlertMgr.EM_AlertStyle.Home_Pro_ComfirmBox, "Boss", null, string.Empty);
                    FirstPowerUpFightUIManager manager = GameObject.FindGameObjectWithTag("DataManager").GetComponent<FirstPowerUpFightUIManager>();
                    manager.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Fifteen);
                }
                else
                {
                    // Free boxes pass 2 to the request and Gold boxes pass 1; completion comes
                    // back through n_AppDelegate.
                    m_DBManager.GetComponent<DBManager>().m_XianFuDB.SendNet_ForGetBossBox(2, n_AppDelegate);
                }
            }
            else if (m_choiceBoxType == EM_ChoiceBoxType.Gold)
            {
				// A full bag takes precedence: the tip is shown and neither the cash check nor the
				// request runs.
				if(n_CheckBagCardCapacityStatus)
				{
					n_InitTipsManager.F_InitTipsPanel();
           		 	n_InitTipsManager.F_InitTips(n_TipsPrefab, m_DBManager.GetComponent<DBManager>().F_GetStrById(239), -70, false, null);
				}else if (m_DBManager.GetComponent<DBManager>().m_PlayerDB.F_getPlayerCash() < m_DBManager.GetComponent<DBManager>().m_XianFuDB.F_GetKillBossRealCash())//检查元宝够么
	            {
	                // Cash below the boss price leads to recharge, and equal cash counts as
	                // enough; the recharge path depends on the game version, and versions other
	                // than Web91 and testLocal do nothing here.
	                if (m_DBManager.GetComponent<DBManager>().V_GameType == EM_GameVerType.Web91)//充值
	                {
						   m_DBManager.GetComponent<DBManager>().m_ShopDB.F_SendBuyCash91Request(null);
	                }
	                else if (m_DBManager.GetComponent<DBManager>().V_GameType == EM_GameVerType.testLocal)
	                {
	                    CreatChongZhi();
	                }
	            }
	            else
	            {
					m_DBManager.GetComponent<DBManager>().m_XianFuDB.SendNet_ForGetBossBox(1, n_AppDelegate);
	            }
            }
            else {
                // With no box type chosen, the press only resets the alert result to OK.
                m_eventManager.GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
            }
            // Runs for every box type whenever the DataManager object carries a
            // BeginnerGuide_UIManager.
            if (GameObject.FindGameObjectWithTag("DataManager") != null && GameObject.FindGameObjectWithTag("DataManager").GetComponent<BeginnerGuide_UIManager>() != null)
            {
                BeginnerGuide_UIManager manager = GameObject.FindGameObjectWithTag("DataManager").GetComponent<BeginnerGuide_UIManager>();
                manager.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Four);
            }
            if (Application.loadedLevelName == "FirstPowerUpFight")
            {
                FirstPowerUpFightUIManager manager = GameObject.FindGameObjectWithTag("DataManager").GetComponent<FirstPowerUpFightUIManager>();
                manager.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Sixteen);
            }
        }
    }
    private void Find_DBManager()
    {
        if (m_DBManager == null)
        {
            m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
        }
        if (m_eventManager == null)
        {
            m_eventManager = GameObject.FindGameObjectWithTag("EventManager");
        }
    }

    /// <summary>
    /// Creates the recharge panel only while none exists, so repeated presses don't stack copies.
    /// </summary>
    private void CreatChongZhi()
    {
        if (m_ChongZhi == null)
        {
            m_ChongZhi = (GameObject)Instantiate(Pro_ChongZhi);
            m_ChongZhi.name = "ChongZhi";
            // Parenting keeps the world transform, so the local position and scale are set
            // afterwards; XianFu_XT uses its own offset.
            m_ChongZhi.transform.parent = this.transform;
			if(Application.loadedLevelName=="XianFu_XT")
			{
				m_ChongZhi.transform.localPosition = new Vector3(-127, 89, -30);
			}
			else
			{
				m_ChongZhi.transform.localPosition = new Vector3(0, 0, -30);
			}
            
            m_ChongZhi.transform.localScale = new Vector3(1, 1, 1);
        }
    }
    void F_UpdateButtonImage()
    {
    	// The && keeps non-Gold buttons from reading the bag. The count arrives as a string and is
    	// parsed, so 1000 or more cards, e.g. "1000", greys the button and sets the full-bag flag.
    	if(m_choiceBoxType == EM_ChoiceBoxType.Gold&& int.Parse(m_DBManager.GetComponent<DBManager>().m_BagDB.F_GetBagCardCount()) >=1000)
		{
			n_CheckBagCardCapacityStatus = true;
			n_BuyButtonSprite.spriteName = "P_GrayBtnBG";
		}	
    }
}
