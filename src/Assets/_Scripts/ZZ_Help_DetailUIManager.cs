/*
 * Holds one card's detail data, parsed from a comma-separated record, and passes it to three panel
 * managers: card info, equipment and monster detail. F_InitData only stores the fields, so
 * F_ReflashAllData must run after it for the panels to show them. The F_Set methods skip the
 * stored fields and send their arguments straight to one panel. F_InitScript looks up the
 * DBManager by tag only once.
 */
using UnityEngine;
using System.Collections;

public class ZZ_Help_DetailUIManager : MonoBehaviour {

	private DBManager n_DBManager;
	//代表详细面板的Index值
	private int n_DetailIndex;

	public CardDetail_InfoPanelManager n_CardDetailInfoPanelManager;
	
	public CardDetail_EquPanelManager n_CardDetailEquPanelManager;
	
	public CardDetail_MonsterDetailPanelManager n_CardDetailMonsterDetailPanelManager;
	
	//四个装备的ID
	private string n_WeaponID;
	private string n_ArmorID;
	private string n_MountsID;
	private string n_TreasureID;
	
	private ArrayList n_ButtonIDArr = new ArrayList();
	//武将和技能的数据CardID
	private string n_CardID = "60001";
	//武将的GID
	private string n_CardGID = "0";
	//武将的转生技
	private string n_RebirthSkillID = "0";
	//武将的基础
	private string n_CardATKMax  = "0";
	private string n_CardATKMin  = "0";
	private string n_CardDEFMax  = "0";
	private string n_CardDEFMin  = "0";
	//武将的等级
	private string n_CardLevel = 	"0";
	//武将的经验
	private string n_CardExp = "0";
	
	public void F_InitScript(){
		if (n_DBManager == null){
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
	}
	public int GetCardID()
	{
		// Parses n_CardID, which stays "60001" until F_InitData reads a record of 14 or more
		// fields.
		return int.Parse (n_CardID); 
	}
	public void F_SetDetailUIShowStatus(bool nStatus = false){
		gameObject.SetActive(nStatus);
	}
	
	public void F_InitData(string nDataText = ""){
		string [] SplitDataArr = nDataText.Split(',');
		//第6个参数是传递界面的Index参数位置
		n_DetailIndex = int.Parse(SplitDataArr[6]);
		// The weapon needs only 11 fields, so with 11 to 13 fields the weapon ID changes but the
		// other fields keep their earlier values.
		if (SplitDataArr.Length > 10){
			n_WeaponID = SplitDataArr[10];
		}
		// Records shorter than 14 fields return here, leaving the card and other equipment fields
		// from the previous call or their defaults.
		if (SplitDataArr.Length < 14){
			return;
		}
		n_ArmorID = SplitDataArr[11];
		n_MountsID = SplitDataArr[12];
		n_TreasureID = SplitDataArr[13];
		
		n_CardID = SplitDataArr[0];
		n_CardGID = SplitDataArr[1];
		n_RebirthSkillID = SplitDataArr[9];
		n_CardATKMax = SplitDataArr[3];
		n_CardATKMin = SplitDataArr[2];
		n_CardDEFMax = SplitDataArr[5];
		n_CardDEFMin = SplitDataArr[4];
		n_CardLevel = SplitDataArr[7];
		n_CardExp = SplitDataArr[8];
	}
	
	public void F_ReflashAllData(){
		//根据各个面板Init时候获取的数据来重新设置和显示面板的各个数据。
		n_CardDetailInfoPanelManager.F_CardDetailInfo(n_CardID,n_CardATKMin + "-" + n_CardATKMax,n_CardDEFMin + "-" + n_CardDEFMax,n_CardLevel,n_CardExp);
		n_CardDetailEquPanelManager.F_SetEquImageData(n_WeaponID,n_ArmorID,n_MountsID,n_TreasureID);
		n_CardDetailMonsterDetailPanelManager.F_SetCardDetailID(n_CardID,n_RebirthSkillID,n_CardGID);
	}
	
	//单独设定数据。
	public void F_SetCardInfoData(long nCardID = 60001,int nCardATKMax = 0,int nCardATKMin = 0,int nCardDEFMax = 0,int nCardDEFMin = 0,int nCardLevel = 0,int nCardExp = 0){
		n_CardDetailInfoPanelManager.F_CardDetailInfo(nCardID.ToString(),nCardATKMin + "-" + nCardATKMax,nCardDEFMin + "-" + nCardDEFMax,nCardLevel.ToString(),nCardExp.ToString());
	}
	
	
	public void F_SetButtonImageData(ArrayList nDataArr = null){
		// nDataArr needs at least four items, in weapon, armor, mounts, treasure order; the null
		// default fails here.
		n_CardDetailEquPanelManager.F_SetEquImageData(nDataArr[0].ToString(),nDataArr[1].ToString(),nDataArr[2].ToString(),nDataArr[3].ToString());
	}
	
	public void F_SetDescriptionData(string nCardID = "60001",string nCardGID = "0",string nRebirthSkillID = "0"){
		// The GID sent to the panel is the fixed value "-1".
		n_CardDetailMonsterDetailPanelManager.F_SetCardDetailID(nCardID,nRebirthSkillID,"-1");
	}
	
	public int F_GetDetailIndex(){
		return n_DetailIndex;
	}
}
