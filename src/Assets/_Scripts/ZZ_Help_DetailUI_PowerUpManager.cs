/*
 * Sends the formation card shown in the detail UI to the power-up screen. It reads the card at the
 * panel's stored index, writes PlayerPrefs flags, and hands the card's stats to the bag DB as
 * power-up data. It then hides itself and updates the under bar state. F_InitScript must run
 * first, since it sets the DBManager reference.
 */
using UnityEngine;
public class ZZ_Help_DetailUI_PowerUpManager : MonoBehaviour {
	//特殊面板管理脚本
	public ZZ_Help_SpecialPanelManager n_SpecialPanelManager;

	private DBManager n_DBManager;

	public void F_InitScript(){
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
	}
	
	public void F_PowerUpFunction(){
		// The stored index is already a formation dictionary key, set 1-based by the icon button,
		// so it is used without adjustment.
		int nIndex = n_SpecialPanelManager.F_GetDetailUIIndex();
		
		FormationNetDataType.FormationCardData ClickCardData = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[nIndex];
		
		PlayerPrefs.SetInt("isQiangHua",1);
		PlayerPrefs.SetString("UseCardId",ClickCardData.n_CardGID);
		PlayerPrefs.SetString("UseMutliCardId","-1");
		
		CardDB.HasHumanCard CardData = n_DBManager.m_CardDB.F_GetCardDetailDataForID(long.Parse(ClickCardData.n_CardID));		
		// The stats are passed with the ATK maximum before the minimum, and the same order for
		// DEF.
		n_DBManager.m_BagDB.F_SetPowerUpCardData(
			ClickCardData.n_CardID,
			ClickCardData.n_CardGID,
			ClickCardData.n_CardATKMax,
			ClickCardData.n_CardATKMin,
			ClickCardData.n_CardDEFMax,
			ClickCardData.n_CardDEFMin,
			ClickCardData.n_CardLevel,
			ClickCardData.n_CardExp,
			CardData,null,
			Bag_TabButtonManager.TabButtonType.PowerUpCard);
		
		gameObject.SetActive(false);
		n_DBManager.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Qianghuan, false);
	}
}
