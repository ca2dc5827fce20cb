/*
 * Sets up one selectable card row. When clicked, it toggles the row's storage id in the
 * SelMutilCard on the parent object and shows the check mark to match the selection.
 */
using UnityEngine;

/// <summary>
/// 多选列表单元（强化、转生素材）：点击选中或取消，选中的id记在列表面板的SelMutilCard里
/// </summary>
public class ListMultiItemMgr : MonoBehaviour
{
	public GameObject img_head; // 头像
	public UILabel Lab_name; // 名字
	public UILabel Lab_lv; // 等级
	public GameObject start; // 星星的父对象，子对象为星星
	public GameObject img_Check; // 选中标志

	private long m_id; // 卡牌的存储id

	// 设置单元信息：名字、星级、等级、头像图片名、存储id
	public void F_SetItemInfo(string name, int startNum, int lv, string pic, long id)
	{
		m_id = id;
		Lab_name.text = name;
		Lab_lv.text = lv + "/" + (startNum * 10);
		Transform[] _stars = start.GetComponentsInChildren<Transform>();
		for (int i = startNum + 1; i < _stars.Length; i++)
		{
			Destroy(_stars[i].gameObject); // 去掉多余的星星
		}
		SelMutilCard _sel = F_GetSelPanel();
		// The check mark reflects any earlier selection, so rebuilt rows keep their state.
		img_Check.SetActiveRecursively(_sel != null && _sel.F_IsCardSelect(m_id));
	}

	private SelMutilCard F_GetSelPanel()
	{
		return transform.parent == null ? null : transform.parent.GetComponent<SelMutilCard>();
	}

	void OnClick()
	{
		SelMutilCard _sel = F_GetSelPanel();
		// Rows not parented under a SelMutilCard ignore clicks.
		if (_sel == null)
		{
			return;
		}
		if (_sel.F_IsCardSelect(m_id))
		{
			_sel.F_DelSelCardId(m_id);
		}
		else
		{
			_sel.F_AddSelCardId(m_id);
		}
		// The selection is read back after the change rather than flipped locally, so the mark
		// follows what SelMutilCard holds.
		img_Check.SetActiveRecursively(_sel.F_IsCardSelect(m_id));
	}
}
