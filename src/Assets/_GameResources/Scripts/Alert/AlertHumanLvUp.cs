/*
 * Shows a card's level, attack and defence before and after strengthening. The old values come
 * straight from the parameter string. The new values come from the first source that fits: an
 * owned general card, then an owned equipment card, then the bag's power-up card record if its ID
 * text matches the parameter. Otherwise the level comes from CardDB's power-up result and attack
 * and defence repeat the old values. The resolved base ID then selects the name and head icon.
 * Both click handlers report to AlertMgr with an empty result string.
 */
using UnityEngine;
/// <summary>
/// 写名：Alert-人物升级
/// 功能：强化后卡牌升级，显示升级前后的等级、攻击、防御
/// </summary>
public class AlertHumanLvUp : MonoBehaviour {

	public UIFilledSprite img_head;		//头像

	public UILabel Lab_name;			//卡牌名称

	public UILabel Lab_oldLv;			//原等级
	public UILabel Lab_newLv;			//新等级

	public UILabel Lab_oldAtk;			//原攻击
	public UILabel Lab_newAtk;			//新攻击

	public UILabel Lab_oldDef;			//原防御
	public UILabel Lab_newDef;			//新防御

	DBManager m_dbMgr;					// 数据库管理器
	AlertMgr m_alertMgr;				// 弹出框管理器

	long m_baseId;						//本体ID

	/// <summary>
	/// 显示信息
	/// </summary>
	public void F_SetShowInfo(string Parameter) {
		//卡牌ID,原等级,原最小攻击,原最大攻击,原最小防御,原最大防御
		string[] paras = Parameter.Split(',');
		// Field 0 is the card ID; fields 1 to 5 are the old level, old min and max attack, and old
		// min and max defence.
		long cardId = long.Parse(paras[0]);

		m_dbMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		m_alertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();

		Lab_oldLv.text = paras[1];
		// Ranges are shown as "min-max", so fields "120" and "150" give "120-150".
		Lab_oldAtk.text = paras[2] + "-" + paras[3];
		Lab_oldDef.text = paras[4] + "-" + paras[5];

		CardDB cardDB = m_dbMgr.m_CardDB;
		if (cardDB.F_IdIsHumCard(cardId)) {
			//已拥有的武将卡：强化结果已写入卡牌
			CardDB.HasHumanCard human = cardDB.F_GetHumCardById(cardId);
			m_baseId = human.baseInfo.id;
			showNewInfo(human.level.ToString(), human.lv_minAtk + "-" + human.lv_maxAtk, human.lv_minDef + "-" + human.lv_maxDef);
		} else if (cardDB.F_IdIsEquCard(cardId)) {
			//已拥有的装备卡
			CardDB.HasEquCard equ = cardDB.F_GetEquCardById(cardId);
			m_baseId = equ.baseInfo.id;
			showNewInfo(equ.level.ToString(), equ.lv_minAtk + "-" + equ.lv_maxAtk, equ.lv_minDef + "-" + equ.lv_maxDef);
		} else {
			//卡牌本体ID：强化结果已写入背包的强化卡数据
			m_baseId = cardId;
			BagDB.PRCardData powerUpCard = m_dbMgr.m_BagDB.F_GetPowerUpCardData();
			// This compares against the raw parameter text, not the parsed number.
			if (powerUpCard.n_CardID == paras[0]) {
				showNewInfo(powerUpCard.n_CardLevel, powerUpCard.n_CardATKMin + "-" + powerUpCard.n_CardATKMax, powerUpCard.n_CardDEFMin + "-" + powerUpCard.n_CardDEFMax);
			} else {
				// Attack and defence reuse the old labels here, so only the level differs between
				// the two columns.
				showNewInfo(cardDB.F_GetPowerUpFinishLevel().ToString(), Lab_oldAtk.text, Lab_oldDef.text);	//新手引导的强化：等级取CardDB的强化结果
			}
		}

		ShowNameAndHead();
	}

	/// <summary>
	/// 显示升级后的等级、攻击、防御
	/// </summary>
	void showNewInfo(string newLv, string newAtk, string newDef) {
		Lab_newLv.text = newLv;
		Lab_newAtk.text = newAtk;
		Lab_newDef.text = newDef;
	}

	/// <summary>
	/// 显示名称与头像
	/// </summary>
	private void ShowNameAndHead() {
		// If the base ID is neither a general nor an equipment card, Lab_name keeps whatever text
		// it had.
		if (m_dbMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(m_baseId)) {
			Lab_name.text = m_dbMgr.F_GetStrById(m_dbMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(m_baseId).name);
		} else if (m_dbMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(m_baseId)) {
			Lab_name.text = m_dbMgr.F_GetStrById(m_dbMgr.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(m_baseId).name);
		}
		AtlasManager atlasMgr = m_dbMgr.GetComponent<AtlasManager>();
		// GetPicPathByCardId takes an int, so the long base ID is narrowed by the cast.
		atlasMgr.F_ChangeCardAtlas(img_head.gameObject,
			atlasMgr.GetPicPathByCardId((int)m_baseId),
			AtlasManager.ImageType.Icon,
			AtlasManager.SpriteType.FilledSprite,
			false,false);
	}

	/// <summary>
	/// 关闭
	/// </summary>
	void OnClick_close(){
		m_alertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel, string.Empty);
	}
	/// <summary>
	/// 确定
	/// </summary>
	void OnClick_ok(){
		m_alertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
	}
}
