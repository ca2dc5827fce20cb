/*
 * Shows one reward item slot. F_InitFrameItem activates the slot, stores the id, loads the icon
 * through AtlasManager, enables the icon and frame, hides the count, and sets the name by testing
 * the id against the general, equipment, props and shatter configs in that order. F_InitItem adds
 * the count label on top, and F_HideItem clears the id so that clicks are ignored.
 */
using UnityEngine;

/// <summary>
/// 奖励（或阵容）物品按钮：显示卡牌、装备、道具、碎片的图标、名字和数量，点击弹出详细
/// </summary>
public class BtnHitItem : MonoBehaviour {

	public GameObject Icon;							//图标
	public GameObject Bg;							//底框（UISprite）
	public GameObject FontCoutain;					//数量（UILabel）
	public UILabel mNameLabel;						//名字

	private int m_ItemId = 0;

	/// <summary>
	/// 显示物品和数量
	/// </summary>
	public void F_InitItem(int nItemId, int nCount) {
		F_InitFrameItem(nItemId);
		FontCoutain.GetComponent<UILabel>().enabled = true;
		FontCoutain.GetComponent<UILabel>().text = "x" + nCount;
	}

	/// <summary>
	/// 只显示物品框（图标、名字），不显示数量
	/// </summary>
	public void F_InitFrameItem(int nItemId) {
		gameObject.SetActive(true);
		m_ItemId = nItemId;

		DBManager tDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		AtlasManager tAtlas = tDB.GetComponent<AtlasManager>();
		tAtlas.F_ChangeCardAtlas(Icon, tAtlas.GetPicPathByCardId(nItemId), AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
		Icon.GetComponent<UISprite>().enabled = true;
		Bg.GetComponent<UISprite>().enabled = true;
		FontCoutain.GetComponent<UILabel>().enabled = false;
		mNameLabel.text = F_GetItemName(tDB, nItemId);
	}

	/// <summary>
	/// 隐藏（没有物品）
	/// </summary>
	public void F_HideItem() {
		m_ItemId = 0;
		gameObject.SetActive(false);
	}

	private string F_GetItemName(DBManager nDB, int nItemId) {
		ConfigDB tConfig = nDB.m_ConfigDB;
		if (tConfig.m_GeneralConfig.F_IsHumanCardId(nItemId)) {
			return nDB.F_GetStrById(tConfig.m_GeneralConfig.F_GetCardInfoById(nItemId).name);
		}
		if (tConfig.m_WeaponConfig.F_IsEquCardId(nItemId)) {
			return nDB.F_GetStrById(tConfig.m_WeaponConfig.F_GetEquInfoById(nItemId).name);
		}
		if (tConfig.m_PropsConfig.F_IsPropsId(nItemId)) {
			return nDB.F_GetStrById(tConfig.m_PropsConfig.F_GetPropsInfoById(nItemId).nameId);
		}
		if (tConfig.m_ShatterConfigDB.F_IsShatterId(nItemId)) {
			return nDB.F_GetStrById(tConfig.m_ShatterConfigDB.F_getShatterById(nItemId).nShatterNameId);
		}
		// An id matching none of the configs gets an empty name.
		return string.Empty;
	}

	void OnClick() {
		// The id is zero after F_HideItem or before any init, so a hidden slot does nothing on
		// click.
		if (m_ItemId <= 0) {
			return;
		}
		//卡牌ID,等级,经验,调用场景
		string tPar = m_ItemId + ",1,0," + (int)EM_SHOWINFO.listInfo;
		GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(AlertMgr.EM_AlertStyle.DetailDesc, tPar);
	}
}
