/*
 * Fills a card detail panel's name, short description and skill list from the shared DBManager.
 * The card ID and rebirth skill ID are stored first by F_SetCardDetailID and then read once in
 * Start, which fills all three labels. The skill list depends on the current formation: whether
 * this card is on it, the four items in its slot and the group IDs of every card on it. Each skill
 * name is shown plain if it is active and wrapped in a color tag if it is not.
 */
using UnityEngine;
using System.Collections;

public class CardDetail_DetailPanelManager : MonoBehaviour
{
	public UILabel n_CardNameLable;
	public UILabel n_SimpleDescriptionLable;
	public UILabel n_SkillDescriptionLable;
	
	private DBManager n_DBManager;
	/// <summary>
	/// Set only through F_SetCardDetailID. It stays null until then, and Start falls back to
	/// "60001".
	/// </summary>
	private string n_CardID;
	/// <summary>
	/// Rebirth skill ID kept as a string and parsed in F_SetSkillDescription. "-1" and "0" both
	/// mean no rebirth skill.
	/// </summary>
	private string n_RebirthSkillID;
	
	// Use this for initialization
	void Start ()
	{
		// The DBManager is looked up by tag. The Set methods below read it without a null check,
		// so they only work after this line runs.
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		// The labels are filled only here. F_SetCardDetailID must be called before Start to show a
		// chosen card, because calling it later stores the IDs but does not refresh the labels.
		F_SetCardName(n_CardID ?? "60001");
		F_SetSimpleDescription(n_CardID ?? "60001");
		F_SetSkillDescription(n_CardID ?? "60001", n_RebirthSkillID ?? "-1");
	}

	/// <summary>
	/// Only stores the IDs. Start reads them when it builds the labels.
	/// </summary>
	public void F_SetCardDetailID(	string nCardID = "60001",
									string nRebirthSkillID = "-1")
	{
		n_CardID = nCardID;
		n_RebirthSkillID = nRebirthSkillID;
	}
	
	private void F_SetCardName(string nCardID = "60001")
	{
		n_CardNameLable.text = n_DBManager.m_CardDB.F_GetCardDetailDataForID(long.Parse(nCardID)).CardName;
	}
	private void F_SetSimpleDescription(string nCardID = "60001")
	{
		// Runs the same lookup as the next line, to log the resolved description text.
		Debug.Log ("baseInfo.desc"+n_DBManager.F_GetStrById(n_DBManager.m_CardDB.F_GetCardDetailDataForID (long.Parse (nCardID)).baseInfo.desc));
		n_SimpleDescriptionLable.text = n_DBManager.F_GetStrById(n_DBManager.m_CardDB.F_GetCardDetailDataForID(long.Parse(nCardID)).baseInfo.desc);
	}
	private void F_SetSkillDescription(	string nCardID = "60001",
										string nRebirthSkillID = "-1")
	{
		// Builds the label text in several passes. It first flags the card as in use if it is on
		// the formation and records the rebirth skill on the card data. It then gathers the four
		// item IDs in the card's slot and the group IDs of the whole formation. Finally it tests
		// each skill against those lists.
		CardDB.HasHumanCard nInCardData = n_DBManager.m_CardDB.F_GetCardDetailDataForID(long.Parse(nCardID));
		// The formation dictionary is read as keyed 1..Count, hence i+1. The card is flagged in
		// use when a slot's n_CardGID parses to the same number as nCardID.
		for(int i=0; i<n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count; i++)
		{
			FormationNetDataType.FormationCardData nCardData = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[i+1];
			if(long.Parse(nCardData.n_CardGID) == long.Parse(nCardID))
			{
				nInCardData.isUse = true;
			}
		}
		string nSkillDescription = string.Empty;
		
		int nRebirthSkillNum = int.Parse(nRebirthSkillID);
		// A value other than -1 or 0 is looked up in the skill config. The skill and its resolved
		// name are then stored on the card data, which the ReSkillName check further down reads.
		if((nRebirthSkillNum!=(-1))&&(nRebirthSkillNum!=0))
		{
			SkillConfigDB.SkillData nRebirthSkill = n_DBManager.m_ConfigDB.m_skillConfig.F_GetSkillData(nRebirthSkillNum);
			nInCardData.ReincarSkill = nRebirthSkillNum;
			nInCardData.ReSkillName = n_DBManager.F_GetStrById(nRebirthSkill.m_strDescriptionID);
		}
		// Stays 0 when the card is not on the formation. Otherwise it is the 1-based slot of the
		// last match: with three cards and this card in slot 2, it becomes 2.
		int nCardIndex = 0;
		for(int i=0; i<n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count; i++)
		{
			FormationNetDataType.FormationCardData nCardData = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[i+1];
			if(long.Parse(nCardData.n_CardGID) == long.Parse(nCardID))
			{
				nCardIndex = i+1;
			}
		}
		ArrayList nItemIDList = new ArrayList();
		// The four slot item IDs are collected in a fixed order: weapon, wearing, mount, treasure.
		// A card with no item group in its slot gets four zeros, so the skill checks always see
		// four entries.
		if(n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().ContainsKey(nCardIndex))
		{
			FormationNetDataType.FormationItemGroupData nItemGroup = n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic()[nCardIndex];
			nItemIDList.Add(nItemGroup.n_WeaponData.n_ItemID);
			nItemIDList.Add(nItemGroup.n_WearingData.n_ItemID);
			nItemIDList.Add(nItemGroup.n_MountData.n_ItemID);
			nItemIDList.Add(nItemGroup.n_TreasureData.n_ItemID);
		}else{
			for(int i=0; i<4; i++)
			{
				nItemIDList.Add(0);
			}
		}

		// With an empty formation no skills are listed, and the label is cleared to an empty
		// string.
		if(n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count > 0)
		{
			ArrayList nGroupIDList = new ArrayList();
			for(int i=0; i<n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count; i++)
			{
				FormationNetDataType.FormationCardData nCardData = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[i+1];
				// Group IDs come from each slot's n_CardID, not its n_CardGID, and are gathered in
				// slot order.
				GeneralConfigDB.generalBase nRoundBaseInfo = n_DBManager.m_CardDB.F_GetCardDetailDataForID(long.Parse(nCardData.n_CardID)).baseInfo;
				nGroupIDList.Add(nRoundBaseInfo.groupId);
			}

			if(!nInCardData.skill1Name.Equals(string.Empty))//人类技能1
			{		
				// A skill counts as active if the item check or the team-group check passes. The
				// second check also receives the in-use flag set above.
				if((n_DBManager.m_ConfigDB.m_skillConfig.F_CheckItem(nInCardData.baseInfo.skill_1, nItemIDList)) ||
					(n_DBManager.m_ConfigDB.m_skillConfig.F_CheckDifferentCardTeam(nInCardData.baseInfo.skill_1, nGroupIDList,nInCardData.isUse)))
				{
					nSkillDescription += nInCardData.skill1Name;	//active
				}else{
					nSkillDescription += "[000000]"+nInCardData.skill1Name+"[-]";	//inactive
				}
			}
			// Skills after the first are prefixed with "\n". If skill 1 has no name, the text
			// starts with a line break.
			if(!nInCardData.skill2Name.Equals(string.Empty))//人类技能2
			{
				if((n_DBManager.m_ConfigDB.m_skillConfig.F_CheckItem(nInCardData.baseInfo.skill_2, nItemIDList)) ||
					(n_DBManager.m_ConfigDB.m_skillConfig.F_CheckDifferentCardTeam(nInCardData.baseInfo.skill_2, nGroupIDList,nInCardData.isUse)))
				{
					nSkillDescription += "\n"+nInCardData.skill2Name;	//active
				}else{
					nSkillDescription += "\n[000000]"+nInCardData.skill2Name+"[-]";	//inactive
				}
			}
			if(!nInCardData.skill3Name.Equals(string.Empty))//人类技能3
			{
				if((n_DBManager.m_ConfigDB.m_skillConfig.F_CheckItem(nInCardData.baseInfo.skill_3, nItemIDList)) ||
					(n_DBManager.m_ConfigDB.m_skillConfig.F_CheckDifferentCardTeam(nInCardData.baseInfo.skill_3, nGroupIDList,nInCardData.isUse)))
				{
					nSkillDescription += "\n"+nInCardData.skill3Name;	//active
				}else{
					nSkillDescription += "\n[000000]"+nInCardData.skill3Name+"[-]";	//inactive
				}
			}
			if(!nInCardData.skill4Name.Equals(string.Empty))//人类技能4
			{
				if((n_DBManager.m_ConfigDB.m_skillConfig.F_CheckItem(nInCardData.baseInfo.skill_4, nItemIDList)) ||
					(n_DBManager.m_ConfigDB.m_skillConfig.F_CheckDifferentCardTeam(nInCardData.baseInfo.skill_4, nGroupIDList,nInCardData.isUse)))
				{
					nSkillDescription += "\n"+nInCardData.skill4Name;	//active
				}else{
					nSkillDescription += "\n[000000]"+nInCardData.skill4Name+"[-]";	//inactive
				}
			}
			if(!nInCardData.skill5Name.Equals(string.Empty))//人类技能5
			{
				if((n_DBManager.m_ConfigDB.m_skillConfig.F_CheckItem(nInCardData.baseInfo.skill_5, nItemIDList)) ||
					(n_DBManager.m_ConfigDB.m_skillConfig.F_CheckDifferentCardTeam(nInCardData.baseInfo.skill_5, nGroupIDList,nInCardData.isUse)))
				{
					nSkillDescription += "\n"+nInCardData.skill5Name;	//active
				}else{
					nSkillDescription += "\n[000000]"+nInCardData.skill5Name+"[-]";	//inactive
				}
			}
			// The rebirth skill uses ReincarSkill for both checks. Its name is set above only when
			// a valid rebirth ID was given.
			if(!nInCardData.ReSkillName.Equals(string.Empty))
			{
				if((n_DBManager.m_ConfigDB.m_skillConfig.F_CheckItem(nInCardData.ReincarSkill, nItemIDList)) ||
					(n_DBManager.m_ConfigDB.m_skillConfig.F_CheckDifferentCardTeam(nInCardData.ReincarSkill, nGroupIDList,nInCardData.isUse)))
				{
					nSkillDescription += "\n"+nInCardData.ReSkillName;	//active
				}else{
					nSkillDescription += "\n[000000]"+nInCardData.ReSkillName+"[-]";	//inactive
				}
			}
		}
		n_SkillDescriptionLable.text = nSkillDescription;
	}
}
