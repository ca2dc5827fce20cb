/*
 * Fills a card detail popup from one comma-separated string. The string supplies stats to the info
 * panel, the description and skill to the detail panel, and up to four equipment icons. Closing
 * reports Cancel to the AlertMgr found on the "EventManager" object. F_InitPanel must run first,
 * since it fetches both managers.
 */
using UnityEngine;

public class DetailUIManager : MonoBehaviour {
	
	public CardDetail_InfoPanelManager n_InfoPanelManager;					// 卡片信息
	public CardDetail_MonsterDetailPanelManager n_MonsterDetailPanelManager;	// 卡片描述与技能
	public UIFilledSprite[] n_ItemSpriteArr;								// 装备：武器、防具、坐骑、宝物
	
	private DBManager n_DBManager;
	
	private AlertMgr n_AlertManager = null;
	
	public void F_InitPanel(string Value){
		// 卡牌ID,卡牌GID,最小攻击,最大攻击,最小防御,最大防御,阵位,等级,经验,进化技能,武器ID,防具ID,坐骑ID,宝物ID（无装备时后四项为空）
		string[] n_Tmp = Value.Split(',');
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		
		// Passes the card ID, attack range from fields 2-3, defence range from fields 4-5, level
		// (7) and experience (8); fields 1 and 9 go to the skill panel.
		n_InfoPanelManager.F_CardDetailInfo(n_Tmp[0], n_Tmp[2] + "-" + n_Tmp[3], n_Tmp[4] + "-" + n_Tmp[5], n_Tmp[7], n_Tmp[8]);
		n_MonsterDetailPanelManager.F_SetCardDetailID(n_Tmp[0], n_Tmp[9], n_Tmp[1]);
		
		AtlasManager n_AtlasManager = n_DBManager.GetComponent<AtlasManager>();
		for(int i = 0; i < n_ItemSpriteArr.Length; i++){
			int n_ItemID = 0;
			// Slot i reads field 10+i, so the weapon is field 10 and the treasure field 13. A
			// missing, empty, non-numeric or non-positive field hides that slot.
			if(10 + i < n_Tmp.Length && int.TryParse(n_Tmp[10 + i], out n_ItemID) && n_ItemID > 0){
				n_ItemSpriteArr[i].enabled = true;
				n_AtlasManager.F_ChangeCardAtlas(n_ItemSpriteArr[i].gameObject, n_AtlasManager.GetPicPathByCardId(n_ItemID),
					AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
			}else{
				n_ItemSpriteArr[i].enabled = false;	// 该位置没有装备
			}
		}
	}
	
	public void F_CloseButton(){
		n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel, string.Empty);
	}
}
