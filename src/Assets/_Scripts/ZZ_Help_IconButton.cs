/*
 * Opens the detail UI for the formation card at this icon's index. On click, if the stage
 * animation allows clicks, it activates and initializes the special panel. It then packs the card
 * and item data into one comma-separated string, passes it along with the slot key, and hides the
 * animation object. Update separately watches the icon's world x and triggers the under bar's home
 * click when x drops below -3.
 */
using UnityEngine;
public class ZZ_Help_IconButton : MonoBehaviour {
	//关卡选择界面动画脚本
	public GuanQia_ShouYe_Anim n_GuanQia_ShouYe_Anim;
	//特殊面板管理脚本
	public ZZ_Help_SpecialPanelManager n_SpecialPanelManager;
	//数据索引
	private int n_Index;
	public Vector3 myPosition;
	
	private bool isSwitch;
	
	/// <summary>
	/// n_Index is 0-based, while the formation dictionaries are keyed from 1, so index 0 reads key
	/// 1.
	/// </summary>
	public void F_SetDataIndex(int nIndex = 0){
		n_Index = nIndex;
	}
	
	public int F_GetDataIndex(){
		return n_Index;
	}
	
	void OnClick () {
		if (!n_GuanQia_ShouYe_Anim.F_GetIsClick()){
			return;
		}
		// The panel is activated and initialized before the slot check, so an empty slot still
		// leaves it active with no detail shown.
		n_SpecialPanelManager.gameObject.SetActive(true);
		n_SpecialPanelManager.F_InitData();
		
		string NormalData = string.Empty;
		string ItemData = string.Empty;
		DBManager nDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		
		if (nDB.m_FormationDB.F_GetOnFormationCardDataDic().ContainsKey(n_Index + 1)){
			
			FormationNetDataType.FormationCardData ClickCardData = nDB.m_FormationDB.F_GetOnFormationCardDataDic()[n_Index + 1];
			// Ten fields in fixed order: ID, GID, ATK min, ATK max, DEF min, DEF max, the 0-based
			// index, level, exp and rebirth skill ID.
			NormalData = ClickCardData.n_CardID + "," +
					ClickCardData.n_CardGID + "," +
					ClickCardData.n_CardATKMin + "," +
					ClickCardData.n_CardATKMax + "," +
					ClickCardData.n_CardDEFMin + "," +
					ClickCardData.n_CardDEFMax + "," +
					n_Index + "," +
					ClickCardData.n_CardLevel + "," +
					ClickCardData.n_CardExp + "," +
					ClickCardData.n_CardRebirthSkillID;
			if (nDB.m_FormationDB.F_GetOnFormationItemDataDic().ContainsKey(n_Index + 1)){
				FormationNetDataType.FormationItemGroupData ClickItemData = nDB.m_FormationDB.F_GetOnFormationItemDataDic()[n_Index + 1];
				ItemData = ClickItemData.n_WeaponData.n_ItemID  + "," +
						ClickItemData.n_WearingData.n_ItemID  + "," +
						ClickItemData.n_MountData.n_ItemID  + "," +
						ClickItemData.n_TreasureData.n_ItemID;
			}

			// Item IDs follow as weapon, wearing, mount, treasure. With no item data ItemData is
			// empty, so the string ends with a comma.
			n_SpecialPanelManager.F_SetDetailUIData(NormalData + "," + ItemData);
		
			//显示详细面板界面。
			n_SpecialPanelManager.F_ShowDetailUI();
			
			n_SpecialPanelManager.F_SetDetailUIIndex(n_Index + 1);
			n_SpecialPanelManager.SetCardObj(gameObject);
			n_GuanQia_ShouYe_Anim.gameObject.SetActive(false);
		}
			
	}

	void Update(){
		myPosition = transform.position;
		// isSwitch blocks repeats until Switch runs one second later, so the home click fires at
		// most once per second while x stays below -3.
		if(myPosition.x < -3 && UnderBar_ScrollMgr.getInstance() != null && !isSwitch){
			isSwitch = true;
			UnderBar_ScrollMgr.getInstance().Click_ShouYe();
			Invoke("Switch",1.0f);
		}
	}
	
	void Switch(){
		isSwitch = false;
	}
	
}
