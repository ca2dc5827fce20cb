/*
 * Fills a detail panel for non-monster cards. F_SetCardDetailID finds the DBManager by tag, then
 * sets the name and description labels from whichever config recognizes the ID. Each setter tests
 * equipment, props, shatter and then TuJian skill IDs in that order and uses the first match. The
 * panel is hidden on enable and shown only through F_SetDetailShowStatus.
 */
using UnityEngine;
public class CardDetail_NormalDetailPanelManager : MonoBehaviour {
	
	public GameObject n_CardDetailNormalDetail;

	public UILabel n_CardNameLable;

	public UILabel n_SimpleDescriptionLable;

	private DBManager n_DBManager;
	
	private string n_CardID;
	
	void OnEnable(){
		F_SetDetailShowStatus(false);
	}
	
	public void F_SetCardDetailID(string nCardID = "80001"){
		n_CardID = nCardID;
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		F_SetCardName(nCardID);
		F_SetSimpleDescription(nCardID);
	}
	
	/// <summary>
	/// An ID that matches no category leaves both labels unchanged. The TuJian branch also fills
	/// the description, because F_SetSimpleDescription has no TuJian case and, running second,
	/// leaves that text alone. A null skill info leaves both labels as they were.
	/// </summary>
	private void F_SetCardName(string nCardID = "80001"){
		long _CardID = long.Parse(nCardID);
		if(n_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(_CardID)){
			n_CardNameLable.text = n_DBManager.m_CardDB.F_GetEquDetailDataForID(_CardID).CardName;
		}		
		else if(n_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(_CardID)){
			n_CardNameLable.text = n_DBManager.F_GetStrById(n_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(_CardID).nameId);
		}
		else if(n_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(_CardID))
		{
				n_CardNameLable.text = n_DBManager.F_GetStrById(n_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(_CardID).nShatterNameId);
		}else if(n_DBManager.m_ConfigDB.m_TuJianConfig.F_isTuJianSkill(_CardID)){
			 
			TuJianConfigDB.TuJianSkillBase infoBase = n_DBManager.m_ConfigDB.m_TuJianConfig.F_GetSkillInfo(_CardID);
			if(infoBase != null){
				n_CardNameLable.text = n_DBManager.F_GetStrById(infoBase.name);
				n_SimpleDescriptionLable.text = n_DBManager.F_GetStrById(infoBase.desc);
			}
		
		}

	}
	
	/// <summary>
	/// Must run after F_SetCardName so TuJian IDs keep their description. Equipment descriptions
	/// come from the card DB's equipment entry and the others from their configs, all turned into
	/// text through F_GetStrById.
	/// </summary>
	private void F_SetSimpleDescription(string nCardID = "80001"){
			long _CardID = long.Parse(nCardID);
			print("F_Invoke<SetSimpleDescription>(CardID) = " + _CardID);
			if(n_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(_CardID)){
					print("F_Invoke<SetSimpleDescription>(desc) = " + n_DBManager.m_CardDB.F_GetEquDetailDataForID(_CardID).baseInfo.desc);
					n_SimpleDescriptionLable.text = n_DBManager.F_GetStrById(n_DBManager.m_CardDB.F_GetEquDetailDataForID(_CardID).baseInfo.desc);
			}
			else if(n_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(_CardID)){
					n_SimpleDescriptionLable.text = n_DBManager.F_GetStrById(n_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(_CardID).desc);
			}
			else if(n_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(_CardID))
			{
					n_SimpleDescriptionLable.text = n_DBManager.F_GetStrById(n_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(_CardID).nShatterDicId);
			}
		
	}
	
	public void F_SetDetailShowStatus(bool nStatus = false){
		n_CardDetailNormalDetail.SetActive(nStatus);
	}
}
