/*
 * Fills the material side of the power-up and rebirth tabs. F_SetMaterialCardInfo sets the info
 * label, the icon background sprite and the bottom button label, in that order. For power-up, the
 * label is a multi-line summary built from string-table formats: material count, exp still needed,
 * exp range the materials give, and gold cost; the gold cost is also stored in the bag database.
 * For rebirth, the label lists the next form's name, the rebirth count and the prop and card
 * requirements, and sets the bag's can-rebirth flag. It also sends an item-bag request; that
 * callback only sets a flag, and Update then rebuilds the label with the refreshed item counts.
 * F_InitScript must run before any of this.
 */
using UnityEngine;

public class PUR_MainPanel_SelMaterialCardInfoManager : MonoBehaviour
{
    public UILabel n_SelMaterialCardInfoLable;
    public UIFilledSprite n_SelMaterialIconBGSpriteStatus;

    private DBManager n_DBManager;

    /// <summary>
    /// Created once and reused for every item-bag request.
    /// </summary>
    private CustomDelegate.AppDelegate n_ItemDataCheckAppDelegate;

    /// <summary>
    /// Set by the network callback and consumed by Update on a later frame.
    /// </summary>
    private bool n_GetDataStatus = false;

    public UISprite n_LBButton;
    public UILabel n_ButtonLablePowerUp;
    public UILabel n_ButtonLableRebirth;

    public void F_InitScript()
    {
        if (n_DBManager == null && GameObject.FindGameObjectWithTag("DBManager") != null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
    }

    /// <summary>
    /// The label step stores the gold cost in the bag database before the button step queries its
    /// gold status.
    /// </summary>
    public void F_SetMaterialCardInfo(PUR_MainPanel_TabButtonManager.ButtonType nButtonType)
    {
        F_SetMaterialCardInfoLable(nButtonType);
        F_SetMaterialIconBGSpriteStatus(nButtonType);
        F_SetLBButtonStatus(nButtonType);
    }

    private void F_SetMaterialCardInfoLable(PUR_MainPanel_TabButtonManager.ButtonType nButtonType)
    {
        switch (nButtonType)
        {
            case PUR_MainPanel_TabButtonManager.ButtonType.PowerUp:
                if (n_DBManager.m_BagDB.F_GetPowerUpCardData().n_DataType == Bag_TabButtonManager.TabButtonType.None)
                {
                    n_SelMaterialCardInfoLable.text = n_DBManager.F_GetStrById(29);
                }
                else
                {
                    n_SelMaterialCardInfoLable.text = n_DBManager.F_GetStrById(30);
                }
                // The detailed summary is built only when a main card is chosen and at least one
                // material is selected; otherwise the label keeps the string id 29 or 30 text.
                if (n_DBManager.m_BagDB.F_GetPowerUpCardData().n_DataType != Bag_TabButtonManager.TabButtonType.None &&
                    n_DBManager.m_BagDB.F_CheckPowerUpMaterialCardCount() > 0)
                {
                    // These -1 defaults remain if the main card ID is neither a human card nor an
                    // equipment card. The check below then gives -10 <= -1 and takes the early
                    // return.
                    int RebirthDataStart = -1;
                    int NeedExp = -1;
                    int PowerUpCardExp = -1;
                    int PowerUpCardLevel = -1;
                    if (n_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(long.Parse(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardID)))
                    {
                        CardDB.HasHumanCard MainCard = n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardData;
                        Debug.LogWarning("groupid = " + n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardData.baseInfo.groupId);
                        RebirthDataStart = MainCard.baseInfo.start;
                        NeedExp = MainCard.NeedExp;
                        PowerUpCardExp = MainCard.Exp;
                        PowerUpCardLevel = MainCard.level;
                        Debug.LogWarning("start = " + RebirthDataStart);
                    }
                    else if (n_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(long.Parse(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardID)))
                    {
                        CardDB.HasEquCard MainCard = n_DBManager.m_BagDB.F_GetPowerUpCardData().n_EquData;
                        RebirthDataStart = MainCard.baseInfo.start;
                        NeedExp = MainCard.NeedExp;
                        PowerUpCardExp = MainCard.Exp;
                        PowerUpCardLevel = MainCard.level;
                    }
                    // Example: star 3 at level 30 gives 30 <= 30, so string id 35 is shown and the
                    // method returns before the gold cost is stored. At level 29 the summary is
                    // built.
                    if (RebirthDataStart * 10 <= PowerUpCardLevel)
                    {
                        n_SelMaterialCardInfoLable.text = n_DBManager.F_GetStrById(35);
                        return;
                    }
                    string n_TempString = n_DBManager.F_GetStrById(31);

                    // Each line is a string-table format filled with one argument and separated by
                    // newlines.
                    string n_CardStateFormatString = string.Format(n_TempString, n_DBManager.m_BagDB.F_CheckPowerUpMaterialCardCount());
                    n_CardStateFormatString += "\n";
                    n_TempString = n_DBManager.F_GetStrById(32);
                    // Exp still needed for the next level. Example: NeedExp 500 and Exp 320 give
                    // 180.
                    n_CardStateFormatString += string.Format(n_TempString, (NeedExp - PowerUpCardExp));
                    n_CardStateFormatString += "\n";
                    n_TempString = n_DBManager.F_GetStrById(33);

                    // Inserts a "min-max" exp range string.
                    n_CardStateFormatString += string.Format(n_TempString, CostCardAddExp());
                    n_CardStateFormatString += "\n";
                    n_TempString = n_DBManager.F_GetStrById(34);

                    n_CardStateFormatString += string.Format(n_TempString, CostCardNeedGold(RebirthDataStart));


                    // CostCardNeedGold returns a digit string, which is parsed back to store the
                    // gold the power-up needs.
                    n_DBManager.m_BagDB.F_SetPowerUpCardNeedGold(int.Parse(CostCardNeedGold(RebirthDataStart)));
                    
                    n_SelMaterialCardInfoLable.text = n_CardStateFormatString;
                }
                break;
            case PUR_MainPanel_TabButtonManager.ButtonType.ReBirth:
                if (n_DBManager.m_BagDB.F_GetRebirthCardData().n_DataType == Bag_TabButtonManager.TabButtonType.None)
                {
                    n_SelMaterialCardInfoLable.text = n_DBManager.F_GetStrById(36);
                }
                else
                {
                    // The label is built at once with the current item counts, and the request
                    // below refreshes it when the bag data returns.
                    n_SelMaterialCardInfoLable.text = F_ShowZSLabInfo();
                    F_ItemButtonFunction();
                }
                break;
        }
    }
    /// <summary>
    /// Requests the Item tab of the bag with an empty extra argument. Completion only reaches
    /// F_beItemDataNetFinish.
    /// </summary>
    void F_ItemButtonFunction()
    {
        if (n_ItemDataCheckAppDelegate == null)
        {
            n_ItemDataCheckAppDelegate = new CustomDelegate.AppDelegate(F_beItemDataNetFinish);
        }
        n_DBManager.m_BagDB.F_SendNetRequest(Bag_TabButtonManager.TabButtonType.Item, string.Empty, n_ItemDataCheckAppDelegate);
    }
    void F_beItemDataNetFinish()
    {
        n_GetDataStatus = true;
    }

    void Update()
    {
        if (n_GetDataStatus)
        {
            n_GetDataStatus = false;
            // Rebuilds only while a rebirth card is still set, because F_ShowZSLabInfo
            // dereferences that card data.
            if (n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardData != null)
            {
                n_SelMaterialCardInfoLable.text = F_ShowZSLabInfo();
            }
        }
    }

    /// <summary>
    /// Builds the rebirth text and, as a side effect, sets the bag's can-rebirth flag. Requirement
    /// lookups use the base star (star minus rebirths) and the next rebirth number. Example: star 5
    /// with 1 rebirth queries the config with 4 and 2.
    /// </summary>
    string F_ShowZSLabInfo()
    {
        CardDB.HasHumanCard MainCard = n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardData;
        int name = n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetZSNextName(MainCard.baseInfo.groupId, MainCard.baseInfo.start);
        string n_RebirthName = n_DBManager.F_GetStrById(name);
        string n_CardStateFormatString = n_DBManager.F_GetStrById(37);
        n_CardStateFormatString = string.Format(n_CardStateFormatString, MainCard.CardName, n_RebirthName);
        n_CardStateFormatString += "\n";
        n_RebirthName = n_DBManager.F_GetStrById(38);
        n_CardStateFormatString += string.Format(n_RebirthName, MainCard.ReLifeTime + 1);
        n_CardStateFormatString += "\n";
        n_RebirthName = n_DBManager.F_GetStrById(39);

        int n_RequestCount = n_DBManager.m_ConfigDB.m_ReLifeConfig.F_GetStartZSNeedProp(MainCard.baseInfo.start - MainCard.ReLifeTime, MainCard.ReLifeTime + 1);
		// Prefers the count held in the bag and falls back to the props database when the bag
		// returns -1. The string and numeric IDs name the same item and must stay in step.
		int n_PropCount = n_DBManager.m_BagDB.F_GetItemNumber("80011");
		if(n_PropCount==-1)	
		{
			n_PropCount = n_DBManager.m_PropsDB.F_GetHasPropsNum(80011);//转生道具
		}
		Debug.Log("HasPropsNum = " + n_PropCount);
        // A -1 from the config means no prop requirement, and that line is left out.
        if (n_RequestCount != -1)
        {
            n_CardStateFormatString += string.Format(n_RebirthName, n_RequestCount, n_PropCount);
            n_CardStateFormatString += "\n";
        }
        n_RebirthName = n_DBManager.F_GetStrById(40);
        int n_CardCount = n_DBManager.m_ConfigDB.m_ReLifeConfig.F_GetStartZSNeedCard(MainCard.baseInfo.start - MainCard.ReLifeTime, MainCard.ReLifeTime + 1);
        int n_CardStar = 0;
        Debug.LogWarning("start = " + MainCard.baseInfo.start);
        int groupId = MainCard.baseInfo.groupId;
        // The group card's star, not the main card's, decides whether a card requirement applies.
        CardDB.HasHumanCard groupCard = n_DBManager.m_CardDB.F_GetCardDetailDataForID(long.Parse(groupId.ToString()));
        Debug.LogWarning("groupCard.start = " + groupCard.baseInfo.start);
        Debug.LogWarning("groupCard.name = " + groupCard.baseInfo.name);
        if (groupCard.baseInfo.start < 4)
        {
            n_CardCount = -1;//4星以上的武将才有材料要求 
        }
        n_CardStar = n_DBManager.m_BagDB.F_GetRebirthMaterialCardCount();
        // Can-rebirth becomes true only when a card requirement exists. The level check below can
        // still turn it off.
        if (n_CardCount != -1)
        {
            n_CardStateFormatString += string.Format(n_RebirthName, n_CardCount, n_CardStar);
            n_DBManager.m_BagDB.F_SetCanRebirthStatus(true);
        }
        else
        {
            n_DBManager.m_BagDB.F_SetCanRebirthStatus(false);
        }
        // Example: star 5 needs level 50, so level 49 (50 > 49) clears the flag while level 50
        // keeps it.
        if (n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardData.baseInfo.start * 10 > n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardData.level)
        {
            n_DBManager.m_BagDB.F_SetCanRebirthStatus(false);
        }
        Debug.Log("RebirthCount = " + MainCard.ReLifeTime + "Level = " + MainCard.level + " NeedPropsCount = " + n_RequestCount + " NeedCardCount = " + n_CardCount);
        Debug.Log("XXX = " + n_PropCount);
        return n_CardStateFormatString;
    }
	//计算升级武将获得的总经验值，耗费的物品
	string CostCardAddExp(){
		int TotalMinExp = 0;
		int TotalMaxExp = 0;
		float TotalSpecialExp = 0f;
		string TotalExp = string.Empty;
		int start = 0;
		int level = 0;
		int CurrentExp = 0;
		float SpecialSkill = -1f;
		// Each key is looked up in the bag's index dictionary; each value is a card ID parsed as a
		// long to decide between human and equipment.
		foreach(string CardIdx in  n_DBManager.m_BagDB.F_GetPowerMaterialCardGIDDic().Keys){
			SpecialSkill = -1f;
			string CardId = n_DBManager.m_BagDB.F_GetPowerMaterialCardGIDDic()[CardIdx];
			if(n_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(long.Parse(CardId))){
				// Uses the bag's own entry when the key is indexed there, and otherwise the detail
				// data from the card database by ID.
				if(n_DBManager.m_BagDB.F_GetCardDataIndexDic().ContainsKey(CardIdx)){
					int index = n_DBManager.m_BagDB.F_GetCardDataIndexDic()[CardIdx];
					CardDB.HasHumanCard CumCard = (CardDB.HasHumanCard)n_DBManager.m_BagDB.F_GetDataArr()[index];
					start = CumCard.baseInfo.start;
					level = CumCard.level;
					CurrentExp = CumCard.Exp;
					SpecialSkill = IsSpecialSkill(CumCard);
				}else{   
					CardDB.HasHumanCard CumCard = n_DBManager.m_CardDB.F_GetCardDetailDataForID(long.Parse(CardId));
					start = CumCard.baseInfo.start;
					level = CumCard.level;
					CurrentExp = CumCard.Exp;
					SpecialSkill = IsSpecialSkill(CumCard);
				}
			}else if(n_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(long.Parse(CardId))){
				if(n_DBManager.m_BagDB.F_GetCardDataIndexDic().ContainsKey(CardIdx)){
					int index = n_DBManager.m_BagDB.F_GetCardDataIndexDic()[CardIdx];
					CardDB.HasEquCard CumCard = (CardDB.HasEquCard)n_DBManager.m_BagDB.F_GetDataArr()[index];
					start = CumCard.baseInfo.start;
					level = CumCard.level;
					CurrentExp = CumCard.Exp;
				}else{
					CardDB.HasEquCard CumCard = n_DBManager.m_CardDB.F_GetEquDetailDataForID(long.Parse(CardId));
					start = CumCard.baseInfo.start;
					level = CumCard.level;
					CurrentExp = CumCard.Exp;
				}
			}
			TotalMinExp += n_DBManager.m_ConfigDB.m_GameConfig.F_GetStartGiveMinExp(start);
			TotalMaxExp += n_DBManager.m_ConfigDB.m_GameConfig.F_GetStartGiveMaxExp(start);
			// Assigned, not accumulated, so it holds only the current card's share before being
			// added to both totals.
			TotalSpecialExp = (float)((n_DBManager.m_ConfigDB.m_GameConfig.F_GetAllCardLvExp(level) + CurrentExp) * 0.6);
			if(SpecialSkill > 0 ){
				TotalSpecialExp *= SpecialSkill;
			}
			// The cast truncates, so fractional exp from the factor is dropped.
			TotalMinExp += (int)TotalSpecialExp;
			TotalMaxExp += (int)TotalSpecialExp;
		}
		TotalExp = TotalMinExp.ToString() + "-" + TotalMaxExp.ToString();
		return TotalExp;
	}

	//计算主卡需要消耗的铜钱数量
	string CostCardNeedGold(int mainCardStart){
		if(n_DBManager.m_BagDB.F_CheckPowerUpMaterialCardCount() > 0){
			int CostGold = n_DBManager.m_ConfigDB.m_GameConfig.F_GetStartQHCost(mainCardStart);
			CostGold *= n_DBManager.m_BagDB.F_CheckPowerUpMaterialCardCount();
			return CostGold.ToString();
		}
		return "0";
	}

	/// <summary>
	/// Checks skill slots 1 to 5 in order, skipping -1 (empty). It returns the value of the first
	/// skill with the power-up material effect type, or -1 when there is none, so the caller
	/// applies no factor.
	/// </summary>
	float IsSpecialSkill(CardDB.HasHumanCard HumCard){
		SkillConfigDB.SkillData temp = null;
		if(HumCard.baseInfo.skill_1 != -1){
			temp = n_DBManager.m_ConfigDB.m_skillConfig.F_GetSkillData(HumCard.baseInfo.skill_1);
			if(temp != null && temp.m_SkillEffectType == SkillConfigDB.SkillEffectType.PowerUpMaterialEffectType){
				return temp.m_strValue;
			}
		}

		if(HumCard.baseInfo.skill_2 != -1){
			temp = n_DBManager.m_ConfigDB.m_skillConfig.F_GetSkillData(HumCard.baseInfo.skill_2);
			if(temp != null && temp.m_SkillEffectType == SkillConfigDB.SkillEffectType.PowerUpMaterialEffectType){
				return temp.m_strValue;
			}
		}

		if(HumCard.baseInfo.skill_3 != -1){
			temp = n_DBManager.m_ConfigDB.m_skillConfig.F_GetSkillData(HumCard.baseInfo.skill_3);
			if(temp != null && temp.m_SkillEffectType == SkillConfigDB.SkillEffectType.PowerUpMaterialEffectType){
				return temp.m_strValue;
			}
		}
		if(HumCard.baseInfo.skill_4 != -1){
			temp = n_DBManager.m_ConfigDB.m_skillConfig.F_GetSkillData(HumCard.baseInfo.skill_4);
			if(temp != null && temp.m_SkillEffectType == SkillConfigDB.SkillEffectType.PowerUpMaterialEffectType){
				return temp.m_strValue;
			}
		}

		if(HumCard.baseInfo.skill_5 != -1){
			temp = n_DBManager.m_ConfigDB.m_skillConfig.F_GetSkillData(HumCard.baseInfo.skill_5);
			if(temp != null && temp.m_SkillEffectType == SkillConfigDB.SkillEffectType.PowerUpMaterialEffectType){
				return temp.m_strValue;
			}
		}
		return -1f;
	}

    /// <summary>
    /// Uses the _03 background when the tab's materials are ready (power-up: a main card and at
    /// least one material; rebirth: status 0), and _02 otherwise.
    /// </summary>
    private void F_SetMaterialIconBGSpriteStatus(PUR_MainPanel_TabButtonManager.ButtonType nButtonType)
    {
        switch (nButtonType)
        {
            case PUR_MainPanel_TabButtonManager.ButtonType.PowerUp:
                if (n_DBManager.m_BagDB.F_GetPowerUpCardData().n_DataType != Bag_TabButtonManager.TabButtonType.None
                    && n_DBManager.m_BagDB.F_CheckPowerUpMaterialCardCount() > 0)
                {
                    n_SelMaterialIconBGSpriteStatus.spriteName = "QiangHua_XT_04_03";
                }
                else
                {
                    n_SelMaterialIconBGSpriteStatus.spriteName = "QiangHua_XT_04_02";
                }
                break;
            case PUR_MainPanel_TabButtonManager.ButtonType.ReBirth:
                if (n_DBManager.m_BagDB.F_CheckRebirthMaterialStatus() == 0)
                {
                    n_SelMaterialIconBGSpriteStatus.spriteName = "QiangHua_XT_04_03";
                }
                else
                {
                    n_SelMaterialIconBGSpriteStatus.spriteName = "QiangHua_XT_04_02";
                }
                break;
        }
    }
    /// <summary>
    /// Both labels are hidden first and only the current tab's label is re-enabled; an unhandled
    /// type leaves both hidden. The colour is RGB 184, 93, 0 scaled to 0-1.
    /// </summary>
    private void F_SetLBButtonStatus(PUR_MainPanel_TabButtonManager.ButtonType nButtonType)
    {
        n_ButtonLablePowerUp.enabled = false;
        n_ButtonLableRebirth.enabled = false;
        switch (nButtonType)
        {
            case PUR_MainPanel_TabButtonManager.ButtonType.PowerUp:
                n_ButtonLablePowerUp.enabled = true;
                if (n_DBManager.m_BagDB.F_CheckPowerUpCardNeedGoldStatus() == 0)
                {
                    n_LBButton.spriteName = "P_OrangeBtnBG";
                    n_ButtonLablePowerUp.color = new  Color(184 / 255.0f, 93 / 255.0f, 0 / 255.0f, 1);
                }
                else
                {
                    n_LBButton.spriteName = "P_OrangeBtnBG";
                    n_ButtonLablePowerUp.color = new Color(184 / 255.0f, 93 / 255.0f, 0 / 255.0f, 1);
                }
                break;
            case PUR_MainPanel_TabButtonManager.ButtonType.ReBirth:
                n_ButtonLableRebirth.enabled = true;
                if (n_DBManager.m_BagDB.F_CheckRebirthMaterialStatus() == 0)
                {
                    n_LBButton.spriteName = "P_OrangeBtnBG";
                    n_ButtonLableRebirth.color =new Color(184 / 255.0f, 93 / 255.0f, 0 / 255.0f, 1);
                }
                else
                {
                    n_LBButton.spriteName = "P_OrangeBtnBG";
                    n_ButtonLableRebirth.color = new Color(184 / 255.0f, 93 / 255.0f, 0 / 255.0f, 1);
                }
                break;
        }
    }
}
