/*
 * Fills an alert card panel with one card's picture, name, type sprite, attack range and defence
 * range, taking the card from the bag data and its static details from the general card config.
 * Find_DbB resolves the DBManager, AtlasManager and AlertMgr by tag; it runs in Start and again at
 * the top of F_Init, so F_Init also works if called before Start, and its null checks keep each
 * lookup to one.
 */
using UnityEngine;

public class TrueData_AlertUI_CardInfoPanel :MonoBehaviour {
	public GameObject Card_Img;
	public GameObject Label_Lv; 
	public GameObject Card_Name; 
	public GameObject Card_Type; 
	public GameObject Label_Atk; 
	public GameObject Label_Def; 
	public GameObject Lable_Skill_Description; 
	public GameObject[] Background_2; 

	private DBManager n_DBManager;
	private AtlasManager n_AtlasManager;
	private AlertMgr n_AlertMgr;

	void Start()
	{
		Find_DbB();
	}

	void Update()
	{
	}

	public void F_Init()
	{
		Find_DbB();
		// Only proceeds when at least two formation entries exist; otherwise it logs an error and
		// leaves the panel unchanged.
		if(n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count >= 2)
		{
			// Takes the entry at index 2 of the bag data array and casts it to a human card; the
			// same picture name later feeds both the large image and the background icon.
			CardDB.HasHumanCard n_HasHumanCard = (CardDB.HasHumanCard)n_DBManager.m_BagDB.F_GetDataArr()[2];
			string strPic = n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(n_HasHumanCard.baseInfo.id).pic;
			
			n_AtlasManager.F_ChangeCardAtlas(Card_Img , strPic , AtlasManager.ImageType.Background , AtlasManager.SpriteType.FilledSprite , false , false);
			int ID_CardName = n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(n_HasHumanCard.baseInfo.id).name;
			Card_Name.GetComponent<UILabel>().text = n_DBManager.F_GetStrById(ID_CardName) ;
			SetCard_Type(n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(n_HasHumanCard.baseInfo.id).type);
			// Shows each range as "min - max", e.g. 120 and 150 give "120 - 150".
			Label_Atk.GetComponent<UILabel>().text = n_HasHumanCard.end_minAtk.ToString() + " - " + n_HasHumanCard.end_maxAtk.ToString();
			Label_Def.GetComponent<UILabel>().text = n_HasHumanCard.end_minDef.ToString() + " - " + n_HasHumanCard.end_maxDef.ToString();
			n_AtlasManager.F_ChangeCardAtlas(Background_2[0] , strPic , AtlasManager.ImageType.Icon , AtlasManager.SpriteType.FilledSprite , false , false);
		}
		else
		{
			Debug.LogError("TrueData_AlertUI_CardInfoPanel_______F_Init____");
		}
	}

	private void Set_Skill_Description(long _BID)
	{
		CardDB.HasHumanCard n_HasHumanCard = n_DBManager.m_CardDB.F_GetCardDetailDataForID(_BID);
		string _Skill_Description = string.Empty;
		// Joins the non-empty names of the five skills and ReSkillName, putting a newline before
		// each one after the first slot; names "A", empty, "C" and the rest empty give A and C on
		// two lines.
		if(!n_HasHumanCard.skill1Name.Equals(string.Empty))
		{
			_Skill_Description += n_HasHumanCard.skill1Name;
		}
		if(!n_HasHumanCard.skill2Name.Equals(string.Empty))
		{
			_Skill_Description += "\n" + n_HasHumanCard.skill2Name;
		}
		if(!n_HasHumanCard.skill3Name.Equals(string.Empty))
		{
			_Skill_Description += "\n" + n_HasHumanCard.skill3Name;
		}
		if(!n_HasHumanCard.skill4Name.Equals(string.Empty))
		{
			_Skill_Description += "\n" + n_HasHumanCard.skill4Name;
		}
		if(!n_HasHumanCard.skill5Name.Equals(string.Empty))
		{
			_Skill_Description += "\n" + n_HasHumanCard.skill5Name;
		}
		if(!n_HasHumanCard.ReSkillName.Equals(string.Empty))
		{
			_Skill_Description += "\n" + n_HasHumanCard.ReSkillName;
		}
		Lable_Skill_Description.GetComponent<UILabel>().text = _Skill_Description;
	}

	private void SetCard_Type(int _Type)
	{
		string sPro = string.Empty;
		// Maps types 1 to 4 to one of four sprite names; any other value logs an error and still
		// assigns sPro, which is then left as string.Empty.
		switch (_Type)
		{
		case  1:
			sPro = "CardDetailBG_Pro_People";
			break;
		case  2:
			sPro = "CardDetailBG_Pro_God";
			break;
		case  3:
			sPro = "CardDetailBG_Pro_Ghost";
			break;	
		case  4:
			sPro = "CardDetailBG_Pro_Buddha";
			break;
		default:
			Debug.LogError("TrueData_AlertUI_CardInfoPanel____SetCard_Type");
			break;
		}
		Card_Type.GetComponent<UISprite>().spriteName = sPro;
	}



	void Find_DbB()
	{
		
		if(n_AtlasManager == null)
		{
			n_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
		}
		
		if(n_DBManager == null)
		{
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		
			if(n_AlertMgr == null)
		{
			n_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}
	}
}
