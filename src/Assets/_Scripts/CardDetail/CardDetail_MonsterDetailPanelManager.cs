/*
 * Fills a monster card's detail panel from config and formation data. F_SetCardDetailID finds the
 * DBManager by tag, then writes the name, short description, skill list and battle-skill text into
 * four labels. The skill list depends on the current formation: whether this card instance is on
 * it, the four items in its slot, and the group IDs of all formation cards. These feed the
 * per-skill checks that decide between plain and black-tinted text. The panel object is hidden
 * whenever this component is enabled and is shown only through F_SetDetailShowStatus.
 */
using UnityEngine;
using System.Collections;
public class CardDetail_MonsterDetailPanelManager : MonoBehaviour {
	
	public GameObject n_MonsterDetailPanel;
	
	public UILabel n_CardNameLable;
	public UILabel n_SimpleDescriptionLable;
	public UILabel n_SkillDescriptionLable;
	public UILabel n_BattleSkillDescriptionLable;
	
	/// <summary>
	/// Resolved in F_SetCardDetailID before any private setter runs, since each of them reads
	/// through it.
	/// </summary>
	private DBManager n_DBManager;
	private string n_CardID;
	private string n_RebirthSkillID;
	/// <summary>
	/// Hides the panel each time the component is enabled, so it stays hidden until a caller passes
	/// true to F_SetDetailShowStatus.
	/// </summary>
	void OnEnable(){
		F_SetDetailShowStatus(false);
	}
	/// <summary>
	/// nCardID is parsed as a long and nRebirthSkillID as an int, so both must be numeric strings.
	/// nCardGID is compared against formation card GIDs, so the default -1 matches a slot only if
	/// one carries that GID.
	/// </summary>
	public void F_SetCardDetailID(string nCardID = "60001" ,string nRebirthSkillID = "-1",string nCardGID = "-1"){
		n_CardID = nCardID;
		n_RebirthSkillID = nRebirthSkillID;
		// The lookup must come before the setters because they all read n_DBManager.
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		F_SetCardName(nCardID);
		F_SetSimpleDescription(nCardID);
		F_SetSkillDescription(nCardID,nRebirthSkillID,nCardGID);
		F_SetBattleSkillDescription(nCardID);
	}
	
	/// <summary>
	/// Looks up the card's general config and turns its skill_6, skill_7 and Battle_Skill entries
	/// into descriptions, each prefixed with a heading in NGUI color tags. A skill that is not
	/// found leaves its part empty.
	/// </summary>
	private void F_SetBattleSkillDescription(string nCardID){
		
		GeneralConfigDB.generalBase info = n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(long.Parse(nCardID));
		SkillConfigDB.SkillData nPassiveSkill = n_DBManager.m_ConfigDB.m_skillConfig.F_GetSkillData(info.skill_6);
		string strPassiveSkill = string.Empty;
		if(nPassiveSkill != null)
			strPassiveSkill  = "[ff0000]被动技能[ffffff]" + n_DBManager.F_GetStrById(nPassiveSkill.m_strDescriptionID);
		
		nPassiveSkill = n_DBManager.m_ConfigDB.m_skillConfig.F_GetSkillData(info.skill_7);
		string strLeaderSkill = string.Empty;
		if(nPassiveSkill != null)
			strLeaderSkill  = "[ff0000]队长技能[ffffff]" + n_DBManager.F_GetStrById(nPassiveSkill.m_strDescriptionID);

		string strBattleSkill = string.Empty;
		nPassiveSkill = n_DBManager.m_ConfigDB.m_skillConfig.F_GetSkillData(info.Battle_Skill);			
		if(nPassiveSkill != null) 		
			strBattleSkill = "[ff0000]怒气技能[ffffff]" + n_DBManager.F_GetStrById(nPassiveSkill.m_strDescriptionID);
		// Parts are joined as skill_6 text, then Battle_Skill text, then skill_7 text, not in
		// lookup order. Empty parts still keep their newline, so a card with only a battle skill
		// shows an empty first line.
		n_BattleSkillDescriptionLable.text = strPassiveSkill + "\n" + strBattleSkill + "\n" +strLeaderSkill;
	}
	
	private void F_SetCardName(string nCardID = "60001"){
		n_CardNameLable.text = n_DBManager.m_CardDB.F_GetCardDetailDataForID(long.Parse(nCardID)).CardName;
	}
	
	private void F_SetSimpleDescription(string nCardID = "60001"){
			n_SimpleDescriptionLable.text  = n_DBManager.F_GetStrById(n_DBManager.m_CardDB.F_GetCardDetailDataForID(long.Parse(nCardID)).baseInfo.desc);
	}
	
	/// <summary>
	/// Builds the skill list from card skills 1 to 5 plus an optional rebirth skill, one per line.
	/// A skill is plain when its item check or card-team check passes, and wrapped in black color
	/// tags otherwise.
	/// </summary>
	private void F_SetSkillDescription(string nCardID = "60001",string nRebirthSkillID = "-1",string nCardGID = "-1"){
			CardDB.HasHumanCard DescriptionData = n_DBManager.m_CardDB.F_GetCardDetailDataForID(long.Parse(nCardID));
			// The formation dictionary is read with keys 1 through Count, so it must hold exactly
			// those keys. Any slot whose GID equals nCardGID marks the card data as in use, and
			// that flag is passed to the team checks.
			for (int i = 0; i < n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count;i++){
				FormationNetDataType.FormationCardData CardData = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[i + 1];
				if (long.Parse(CardData.n_CardGID) == long.Parse(nCardGID)){
					DescriptionData.isUse = true;
				}
			}
			
			string DescriptionStr = string.Empty;
			
			// -1 and 0 both mean no rebirth skill. Any other ID is stored on the card data
			// together with its description text, which later becomes the last line.
			int rebirthSkillId = int.Parse(nRebirthSkillID);
			if(rebirthSkillId != -1 && rebirthSkillId != 0){
				SkillConfigDB.SkillData tempSkill = n_DBManager.m_ConfigDB.m_skillConfig.F_GetSkillData(rebirthSkillId);
				DescriptionData.ReincarSkill = rebirthSkillId;
				DescriptionData.ReSkillName = n_DBManager.F_GetStrById(tempSkill.m_strDescriptionID);
			}		
			// GIDCount becomes the 1-based slot of the last formation card whose GID matches, or
			// stays 0 when none does. For example, a match at loop index 2 gives key 3.
			int GIDCount = 0;
			for (int i = 0; i < n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count;i++){
				FormationNetDataType.FormationCardData CardData = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[i + 1];
				if (long.Parse(CardData.n_CardGID) == long.Parse(nCardGID)){
					GIDCount = i + 1;				
				}
			}
			
			// itemList holds four item IDs in weapon, wearing, mount, treasure order. A key
			// missing from the item dictionary, including GIDCount 0 when absent, gives four
			// zeros.
			ArrayList itemList = new ArrayList();
			if (n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().ContainsKey(GIDCount)){
				FormationNetDataType.FormationItemGroupData CardItemData = n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic()[GIDCount];
				itemList.Add(CardItemData.n_WeaponData.n_ItemID);
				itemList.Add(CardItemData.n_WearingData.n_ItemID);
				itemList.Add(CardItemData.n_MountData.n_ItemID);
				itemList.Add(CardItemData.n_TreasureData.n_ItemID);
			}else{
				for (int i = 0;i < 4;i++){
					itemList.Add(0);
				}
			}
			// With an empty formation nothing below runs, and the label is set to an empty string.
			if (n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count > 0){
				// Holds the group IDs of every formation card in slot order, for
				// F_CheckDifferentCardTeam.
				ArrayList CardTeamList = new ArrayList();
				for (int i = 0; i < n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count;i++) {
					FormationNetDataType.FormationCardData CardData = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[i + 1];
					GeneralConfigDB.generalBase DescriptionData1 = n_DBManager.m_CardDB.F_GetCardDetailDataForID(long.Parse(CardData.n_CardID)).baseInfo;
					CardTeamList.Add(DescriptionData1.groupId);
				}
				
				
				// Skills with an empty name are skipped. Only skill 1 is added without a leading
				// newline, so a card lacking skill 1 starts with a blank line.
				if (!DescriptionData.skill1Name.Equals(string.Empty)){
					if (n_DBManager.m_ConfigDB.m_skillConfig.F_CheckItem(DescriptionData.baseInfo.skill_1,itemList) || n_DBManager.m_ConfigDB.m_skillConfig.F_CheckDifferentCardTeam(DescriptionData.baseInfo.skill_1,CardTeamList,DescriptionData.isUse)){
						DescriptionStr += DescriptionData.skill1Name;
					}else{
						DescriptionStr = DescriptionStr + "[000000]" + DescriptionData.skill1Name + "[-]";
					}
				}
				if (!DescriptionData.skill2Name.Equals(string.Empty)){
					Debug.LogWarning("F_CheckItem[2]=" + n_DBManager.m_ConfigDB.m_skillConfig.F_CheckItem(DescriptionData.baseInfo.skill_2,itemList));
					if (n_DBManager.m_ConfigDB.m_skillConfig.F_CheckItem(DescriptionData.baseInfo.skill_2,itemList) || n_DBManager.m_ConfigDB.m_skillConfig.F_CheckDifferentCardTeam(DescriptionData.baseInfo.skill_2,CardTeamList,DescriptionData.isUse)){
						DescriptionStr = DescriptionStr + "\n" + DescriptionData.skill2Name;
					}else{
						DescriptionStr = DescriptionStr + "\n[000000]" + DescriptionData.skill2Name + "[-]";
					}
				}
				if (!DescriptionData.skill3Name.Equals(string.Empty)){
					if (n_DBManager.m_ConfigDB.m_skillConfig.F_CheckItem(DescriptionData.baseInfo.skill_3,itemList) || n_DBManager.m_ConfigDB.m_skillConfig.F_CheckDifferentCardTeam(DescriptionData.baseInfo.skill_3,CardTeamList,DescriptionData.isUse)){
						DescriptionStr = DescriptionStr + "\n" + DescriptionData.skill3Name;
					}else{
						DescriptionStr = DescriptionStr + "\n[000000]" + DescriptionData.skill3Name + "[-]";
					}
				}
				if (!DescriptionData.skill4Name.Equals(string.Empty)){
					if (n_DBManager.m_ConfigDB.m_skillConfig.F_CheckItem(DescriptionData.baseInfo.skill_4,itemList) || n_DBManager.m_ConfigDB.m_skillConfig.F_CheckDifferentCardTeam(DescriptionData.baseInfo.skill_4,CardTeamList,DescriptionData.isUse)){
						DescriptionStr = DescriptionStr + "\n" + DescriptionData.skill4Name;
					}else{
						DescriptionStr = DescriptionStr + "\n[000000]" + DescriptionData.skill4Name + "[-]";
					}
				}
				if (!DescriptionData.skill5Name.Equals(string.Empty)){
					if (n_DBManager.m_ConfigDB.m_skillConfig.F_CheckItem(DescriptionData.baseInfo.skill_5,itemList) || n_DBManager.m_ConfigDB.m_skillConfig.F_CheckDifferentCardTeam(DescriptionData.baseInfo.skill_5,CardTeamList,DescriptionData.isUse)){
						DescriptionStr = DescriptionStr + "\n" + DescriptionData.skill5Name;
					}else{
						DescriptionStr = DescriptionStr + "\n[000000]" + DescriptionData.skill5Name + "[-]";
					}
				}
				
				// When no rebirth ID is passed, ReSkillName is not assigned in this method, so
				// whether this line appears depends on the value already on the card data.
				if (!DescriptionData.ReSkillName.Equals(string.Empty)){
					
					if (n_DBManager.m_ConfigDB.m_skillConfig.F_CheckItem(DescriptionData.ReincarSkill,itemList) || n_DBManager.m_ConfigDB.m_skillConfig.F_CheckDifferentCardTeam(DescriptionData.ReincarSkill,CardTeamList,DescriptionData.isUse)){
						DescriptionStr = DescriptionStr + "\n" + DescriptionData.ReSkillName;
					}else{
						DescriptionStr = DescriptionStr + "\n[000000]" + DescriptionData.ReSkillName + "[-]";
					}
				}
				
			}
			n_SkillDescriptionLable.text = DescriptionStr;
	}
	
	/// <summary>
	/// Shows or hides the panel object. It is called with false on enable.
	/// </summary>
	public void F_SetDetailShowStatus(bool nStatus = false){
		n_MonsterDetailPanel.SetActive(nStatus);
	}
}
