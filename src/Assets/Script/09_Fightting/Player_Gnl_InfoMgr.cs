/*
 * Shows one player formation slot in the fight view: icon, name, attack or defence value and the
 * two restraint labels. Start caches DBManager and AtlasManager from the object tagged DBManager
 * and then runs Init once. FormationNum, set from the inspector, is both the key into the
 * on-formation card dictionary and, minus one, the slot index passed to FightingDB.
 */
using UnityEngine;
using System.Collections.Generic;
public class Player_Gnl_InfoMgr : MonoBehaviour {

	public int FormationNum = 0;
	
	//被克制
	public GameObject lab_be_kezhi;
	//克制
	public GameObject lab_kezhi;
	
	
	public UILabel lab_Name;
	public UISprite FilledSprite_Icon;
	public UILabel lab_Atk_Num;
	DBManager script_DBManager;
	AtlasManager script_AtlasManager;
	void Start () {
		script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
		
		Init();
	}
	
	
	void Init()
	{
		Dictionary<int, FormationNetDataType.FormationCardData> UserOnFormationCardDataDic = new Dictionary<int, FormationNetDataType.FormationCardData>();
		UserOnFormationCardDataDic = script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic();
		// When FormationNum is larger than the number of cards on the formation, the slot has
		// nothing to show and its object is destroyed; with 2 cards on the formation, slot 3 is
		// destroyed.
		if(FormationNum <= UserOnFormationCardDataDic.Count)
		{
			int nCardId =  int.Parse( UserOnFormationCardDataDic[FormationNum].n_CardID );
			string CardPic = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId).pic;
			
			
			script_AtlasManager.F_ChangeCardAtlas(FilledSprite_Icon.gameObject,
				CardPic,
				AtlasManager.ImageType.Icon,
				AtlasManager.SpriteType.FilledSprite,
				false,
				false);
			lab_Atk_Num.text = UserOnFormationCardDataDic[FormationNum].n_CardATKMin;
			lab_Name.text = script_DBManager.F_GetStrById(nCardId);
		
			Debug.LogError("____________!!!!!!____1::   "+FormationNum);
			// This overwrites the text just set from n_CardATKMin, so the label ends up showing
			// the FightingDB value for slot FormationNum-1.
			lab_Atk_Num.text = script_DBManager.m_FightingDB.F_getShangZhenGnl_AttOrDef(FightingDB.OppType.Player, FormationNum-1).ToString();

			// Each label is shown only for a count above zero; zero or a negative value hides it.
			if(script_DBManager.m_FightingDB.F_getShangZhenGnl_BeRestraint(FightingDB.OppType.Player, FormationNum-1) > 0)
			{
				lab_be_kezhi.SetActiveRecursively(true);
			}
			else
			{
				lab_be_kezhi.SetActiveRecursively(false);
			}

			if(script_DBManager.m_FightingDB.F_getShangZhenGnl_Restraint(FightingDB.OppType.Player, FormationNum-1) > 0)
			{
				lab_kezhi.SetActiveRecursively(true);
			}
			else
			{
				lab_kezhi.SetActiveRecursively(false);
			}
		



			Debug.LogError("____________!!!!!!____2");
		}
		else
		{
			Destroy(gameObject);
		}

	}
}
