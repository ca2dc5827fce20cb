/*
 * Sets up one card row for picking the main card. Clicking stores its storage id in PlayerPrefs,
 * resets the stored material selection and switches to the power-up screen.
 */
using UnityEngine;

/// <summary>
/// 选主卡列表单元：点击把这张卡作为强化（转生）的主卡，回到强化界面
/// </summary>
public class ListUseCardMgr : MonoBehaviour
{
	public GameObject img_head; // 头像
	public UILabel Lab_name; // 名字
	public UILabel Lab_lv; // 等级
	public GameObject start; // 星星的父对象，子对象为星星

	private long m_id; // 卡牌的存储id

	// 设置单元信息：名字、星级、等级、头像图片名、存储id
	public void F_SetItemInfo(string name, int startNum, int lv, string pic, long id)
	{
		m_id = id;
		Lab_name.text = name;
		// Level is shown against ten per star, e.g. level 8 with 2 stars reads "8/20".
		Lab_lv.text = lv + "/" + (startNum * 10);
		Transform[] _stars = start.GetComponentsInChildren<Transform>();
		for (int i = startNum + 1; i < _stars.Length; i++)
		{
			Destroy(_stars[i].gameObject); // 去掉多余的星星
		}
	}

	void OnClick()
	{
		PlayerPrefs.SetString("UseCardId", m_id.ToString());
		// The value "-1" makes the power-up screen start with no materials for the new main card.
		PlayerPrefs.SetString("UseMutliCardId", "-1"); // 换了主卡，素材重选
		GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Qianghuan, false);
	}
}
