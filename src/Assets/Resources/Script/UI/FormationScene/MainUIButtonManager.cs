/*
 * Runs the formation screen's main actions for the last pressed slot: opening the monster list,
 * showing a member's detail, and requesting a new card. MainUIButton stores the slot with
 * F_SetOnPressButtonIndex before calling F_ButtonFunction. The new-card request completes through
 * a callback that only raises a flag. Update then consumes the flag and chains alerts whose
 * handlers end by rebuilding the icons through CreateIconManager.
 */
using UnityEngine;

public class MainUIButtonManager : MonoBehaviour 
{
	
	private FormationUIManager n_FormationManager;
	private DBManager n_DBManager;
	private AlertMgr n_AlertManager;
	private CustomDelegate.AppDelegate n_AppDelegate;
	/// <summary>
	/// Raised by the new-card callback and cleared by Update, so each completed request is handled
	/// once.
	/// </summary>
	private bool n_CanChangeScene = false;
	
	/// <summary>
	/// Zero-based index of the last pressed slot, -1 until a button sets it; the formation
	/// dictionaries are keyed one higher.
	/// </summary>
	private int n_OnPressButtonIndex = -1;
	
	private InitTipsManager n_InitTipsManager;
	public GameObject n_TipsPrefab;
	
	public enum MainUIButtonType
	{
		ChangeButton,
		IconButton,
		NewButton,
	}

	// Use this for initialization
	void Start () 
	{
		n_FormationManager = GameObject.FindGameObjectWithTag("FormationManager").GetComponent<FormationUIManager>();
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		n_InitTipsManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>();
		n_CanChangeScene = false;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(n_CanChangeScene)
		{
			n_CanChangeScene = false;
			n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
			
			if(n_DBManager.m_FormationDB.F_GetbeNewCardResult())
			{
				// Reads the entry whose key equals the count, which is the last card when keys run
				// from 1 to Count; with 5 cards it reads key 5.
				FormationNetDataType.FormationCardData lastCard = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count];
				FormationNetDataType.FormationDataCount countData = n_DBManager.m_FormationDB.F_GetOnFormationDataCount();
				string content = "80030," + lastCard.n_CardID + "," + lastCard.n_CardGID;
				// Names F_NewButtonFunction_LuckyPoke on this object as the handler for the
				// alert's result.
				n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.Anim_UseBagSucess, content, gameObject, "F_NewButtonFunction_LuckyPoke");
				GetComponentInChildren<MainUI_BGPanelManager>().F_UpdateTopBarMessage(countData.n_FormationATKCount,countData.n_FormationDEFCount,countData.n_FormationOnCount,countData.n_FormationCount);
			}
			else
			{
				// Without a new card, a tip built from DBManager text entry 236 is shown instead.
				n_InitTipsManager.F_InitTipsPanel();
				n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(236), -70, false, null);
			}
			
		}
	}
	
	/// <summary>
	/// Dispatches on the button type; the slot must already have been stored through
	/// F_SetOnPressButtonIndex.
	/// </summary>
	public void F_ButtonFunction ( MainUIButtonType n_MainUIButtonType)
	{
		switch(n_MainUIButtonType)
		{
		case MainUIButtonType.ChangeButton:
			F_ChangeButton();
			break;
		case MainUIButtonType.IconButton:
			F_IconButton();
			break;
		case MainUIButtonType.NewButton:
			F_NewButton();
			break;
		}
	}
	
	private void F_ChangeButton()
	{
		
		// The list opens only when card data is ready; otherwise nothing changes on screen, but
		// the guide step below still advances.
		if(n_DBManager.m_CardDB.F_GetCardDataStatus())
		{
			n_FormationManager.F_ChangeUI(FormationUIManager.SceneType.SceneTypeList);
			n_DBManager.m_BagDB.F_ClearDataArr();
            n_FormationManager.n_ListUI.GetComponent<CreateListCellManager>().F_SetDataIndex(0);
            n_FormationManager.n_ListUI.GetComponent<CreateListCellManager>().F_ClearAllCell();
            n_FormationManager.n_ListUI.GetComponent<ListUIManager>().F_ShowListCellMessage();
			n_FormationManager.F_SetSowDetailUIStatus(false);
		}
		
		// teach game guide -> terminate
		if(GameObject.FindGameObjectWithTag("DataManager") != null)     //Debug purposes
		{
			BeginnerGuide_UIManager beginGuide = GameObject.FindGameObjectWithTag("DataManager").GetComponent<BeginnerGuide_UIManager>();
			if(beginGuide != null)
			{
				beginGuide.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Nine);
			}
		}
		
	}
	private void F_IconButton()
	{
		string FormationDetailData = string.Empty;
		string FormationDetailItem = string.Empty;
		// The slot index is zero-based while the keys are one-based, so pressing slot 0 reads key
		// 1. An empty slot shows nothing.
		if(n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().ContainsKey(n_OnPressButtonIndex+1))
		{
			FormationNetDataType.FormationCardData fDetailData = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[n_OnPressButtonIndex+1];
			// Ten comma-separated fields; the seventh is the slot index itself, not a card
			// property.
			FormationDetailData = fDetailData.n_CardID + "," + fDetailData.n_CardGID + "," + fDetailData.n_CardATKMin 
								+ "," + fDetailData.n_CardATKMax + "," + fDetailData.n_CardDEFMin + "," + fDetailData.n_CardDEFMax 
								+ "," + n_OnPressButtonIndex + "," + fDetailData.n_CardLevel + "," + fDetailData.n_CardExp+ "," + fDetailData.n_CardRebirthSkillID;
			if(n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().ContainsKey(n_OnPressButtonIndex+1))
			{
				FormationNetDataType.FormationItemGroupData fDetailItem = n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic()[n_OnPressButtonIndex+1];
				FormationDetailItem = fDetailItem.n_WeaponData.n_ItemID + "," + fDetailItem.n_WearingData.n_ItemID + "," + fDetailItem.n_MountData.n_ItemID + "," + fDetailItem.n_TreasureData.n_ItemID;
			}
			
			// If the slot has no item group, FormationDetailItem stays empty and the alert string
			// ends with a bare comma.
			n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.FormationDetail, FormationDetailData + "," + FormationDetailItem, null, null);
			n_FormationManager.F_SetDetailUIData(FormationDetailData, FormationDetailItem);
			n_FormationManager.F_SetSowDetailUIStatus(true);
		}
	}
	private void F_NewButton()
	{
		// The delegate is created once and reused for every later request.
		if(n_AppDelegate==null)
		{
			n_AppDelegate = new CustomDelegate.AppDelegate(F_GetNewCardData);
		}
				
		n_DBManager.m_FormationDB.F_SetPostValue("&type="+n_OnPressButtonIndex);
		n_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.NewCard, n_AppDelegate);
		
		// teach game guide -> terminate
		if(GameObject.FindGameObjectWithTag("DataManager") != null)     //Debug purposes
		{
			BeginnerGuide_UIManager beginGuide = GameObject.FindGameObjectWithTag("DataManager").GetComponent<BeginnerGuide_UIManager>();
			if(beginGuide != null)
			{
				beginGuide.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Six);
			}
		}
	}
	
	public void F_SetOnPressButtonIndex(int Index)
	{
		n_OnPressButtonIndex = Index;
	}
	
	public int F_GetOnPressButtonIndex()
	{
		return n_OnPressButtonIndex;
	}
	
	private void F_GetNewCardData()
	{
		// Only sets the flag; Update processes the result on a later frame.
		n_CanChangeScene = true;
	}
	
	//新建按钮成功回调
	private void F_NewButtonFunction_LuckyPoke(AlertMgr.EM_AlertRetVal n_ClickButtonType)
	{
		// Any result other than Confirm skips the detail alert and rebuilds the icons at once.
		if(n_ClickButtonType == AlertMgr.EM_AlertRetVal.Confirm)
		{
			// The first two fields of the last alert result are the card ID and GID; the copy with
			// ",0" appended goes to the detail alert.
			string lastRetTmp = n_AlertManager.F_getLastAlertRetString() + ",0";
			string[] lastRetArr = n_AlertManager.F_getLastAlertRetString().Split(new char[]{','});
			string getCardID = lastRetArr[0];
			string getCardGID = lastRetArr[1];
			// long.Parse throws if the ID field is not numeric. Human card IDs are also registered
			// as the bag's power-up card.
			if(n_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(long.Parse(getCardID)))
			{
				CardDB.HasHumanCard hasCard = n_DBManager.m_CardDB.F_GetCardDetailDataForID(long.Parse(getCardID));
				n_DBManager.m_BagDB.F_SetPowerUpCardData(hasCard.baseInfo.id.ToString(), getCardGID, hasCard.lv_maxAtk.ToString(),
					hasCard.lv_minAtk.ToString(), hasCard.lv_maxDef.ToString(), hasCard.lv_minDef.ToString(), "1", "0", hasCard, null, 
					Bag_TabButtonManager.TabButtonType.PowerUpCard);
			}
			n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.DetailDesc, lastRetTmp, gameObject, "F_NewButtonFunction_LuckyPoke_Finish");
		}
		else
		{
			GetComponent<CreateIconManager>().F_NewIconButton();
		}
		
	}

	private void F_NewButtonFunction_LuckyPoke_Finish(AlertMgr.EM_AlertRetVal n_ClickButtonType)
	{
		// Rebuilds the icons whatever button closed the detail alert.
		GetComponent<CreateIconManager>().F_NewIconButton();
	}
}
