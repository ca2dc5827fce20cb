/*
 * Shows one item row and, on click, asks PropsDB to use one of that item. The finish callback only
 * sets a flag, and the next Update refreshes the shown count from PropsDB.
 */
using UnityEngine;

/// <summary>
/// 道具列表单元：显示道具，点击使用一个
/// </summary>
public class ListPropsMgr : MonoBehaviour
{
	public GameObject img_head; // 头像
	public UILabel Lab_name; // 名字
	public UILabel Lab_desc; // 描述
	public UILabel Lab_num; // 数量

	private long m_id; // 道具id
	private bool m_isUseFinish = false; // 使用道具返回
	private CustomDelegate.AppDelegate m_UseDelegate;

	// 设置单元信息：名字、描述、数量、图片名、道具id
	public void F_SetPropsInfo(string name, string desc, int num, string pic, long id)
	{
		m_id = id;
		Lab_name.text = name;
		Lab_desc.text = desc;
		Lab_num.text = num.ToString();
	}

	void OnClick()
	{
		if (m_UseDelegate == null)
		{
			// The delegate is created once and reused for every click.
			m_UseDelegate = new CustomDelegate.AppDelegate(F_UseFinish);
		}
		GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_PropsDB.F_UserProp(m_id, 1, m_UseDelegate);
	}

	private void F_UseFinish()
	{
		m_isUseFinish = true;
	}

	void Update()
	{
		if (m_isUseFinish) // 使用后显示剩下的数量
		{
			m_isUseFinish = false;
			// The id is narrowed to int for the count lookup.
			Lab_num.text = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_PropsDB.F_GetHasPropsNum((int)m_id).ToString();
		}
	}
}
