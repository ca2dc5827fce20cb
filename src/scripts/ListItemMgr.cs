/*
 * Sets up one card row from a name, star count and level, or from hero or equipment card data. It
 * also builds the parameter string for the detail dialog. Clicking the row opens AlertMgr's
 * DetailDesc alert with that string.
 */
using UnityEngine;

/// <summary>
/// 卡牌列表单元（背包、查看卡牌）：点击弹出卡牌详细，可从详细去强化
/// </summary>
public class ListItemMgr : MonoBehaviour
{
	public GameObject img_head; // 头像
	public UILabel Lab_name; // 名字
	public UILabel Lab_lv; // 等级
	public GameObject start; // 星星的父对象，子对象为星星
	public GameObject img_isUse; // 已上阵、已装备标志

	private long m_id; // 卡牌的存储id
	private string m_detail; // 详细面板参数：卡牌ID,存储id,0(可强化),最大攻击,最小攻击,最大防御,最小防御,等级,经验,转生技能

	// 设置单元信息：名字、星级、等级、头像图片名、存储id
	public void F_SetItemInfo(string name, int startNum, int lv, string pic, long id)
	{
		m_id = id;
		Lab_name.text = name;
		// Level is shown against a cap of ten per star, e.g. level 12 with 3 stars reads "12/30".
		Lab_lv.text = lv + "/" + (startNum * 10);
		Transform[] _stars = start.GetComponentsInChildren<Transform>();
		// GetComponentsInChildren includes the parent at index 0, so keeping indices 1 to startNum
		// leaves startNum stars. For example, 5 stars with a star count of 3 destroys the last
		// two.
		for (int i = startNum + 1; i < _stars.Length; i++)
		{
			Destroy(_stars[i].gameObject); // 去掉多余的星星
		}
	}

	// 背包用：由卡牌数据设置单元
	public void F_SetDataInfo(CardDB.HasHumanCard nCardData, CardDB.HasEquCard nEquData, Bag_TabButtonManager.TabButtonType nDataType)
	{
		bool _isUse = false;
		if (nCardData != null)
		{
			F_SetItemInfo(nCardData.CardName, nCardData.baseInfo.start, nCardData.level, nCardData.baseInfo.pic, nCardData.id);
			// Hero cards fill every field, including the rebirth skill. The third field is always
			// 0.
			m_detail = nCardData.baseInfo.id + "," + nCardData.id + ",0," + nCardData.end_maxAtk + "," + nCardData.end_minAtk + "," + nCardData.end_maxDef + "," + nCardData.end_minDef + "," + nCardData.level + "," + nCardData.Exp + "," + nCardData.ReincarSkill;
			_isUse = nCardData.isUse;
		}
		else if (nEquData != null)
		{
			F_SetItemInfo(nEquData.CardName, nEquData.baseInfo.start, nEquData.level, nEquData.baseInfo.pic, nEquData.id);
			// Equipment has no rebirth skill, so -1 fills that field.
			m_detail = nEquData.baseInfo.id + "," + nEquData.id + ",0," + nEquData.end_maxAtk + "," + nEquData.end_minAtk + "," + nEquData.end_maxDef + "," + nEquData.end_minDef + "," + nEquData.level + "," + nEquData.Exp + ",-1";
			_isUse = nEquData.isUse;
		}
		if (img_isUse != null)
		{
			img_isUse.SetActiveRecursively(_isUse);
		}
	}

	void OnClick()
	{
		AlertMgr _alertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		// Without card data, the dialog gets the storage id plus the card-info display mode
		// instead.
		_alertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.DetailDesc, m_detail != null ? m_detail : m_id + "," + (int)EM_SHOWINFO.cardInfo);
	}
}
