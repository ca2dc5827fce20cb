/*
 * Keeps a list of selected card IDs with no duplicates, loaded on Awake from the comma-separated
 * PlayerPrefs key "UseMutliCardId", where "-1" means nothing was saved. Callers can add, remove,
 * count or test IDs, and export them joined by commas in the same form the loader reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelMutilCard : MonoBehaviour {

	private List<long>	m_selectCardList = new List<long>();

	// Use this for initialization
	void Awake () {
		string str = PlayerPrefs.GetString ("UseMutliCardId", "-1");

		if (str != "-1") {
			string[] strNum = str.Split (',');

			for(int i = 0; i < strNum.Length; i++)
			{
				m_selectCardList.Add(long.Parse(strNum[i]));
			}
		} else {

		}
	}

	public bool F_AddSelCardId(long cardId)
	{
		// Refuses an ID already in the list and returns false, so callers can tell whether the
		// card was newly selected.
		if (!m_selectCardList.Contains (cardId)) {
			m_selectCardList.Add (cardId);

			return true;
		} else {
			return false;
		}
	}

	public int F_GetSelCardNum()
	{
		return m_selectCardList.Count;
	}

	public void F_DelSelCardId(long cardId)
	{
		m_selectCardList.Remove (cardId);
	}

	//选择的多个材料的ID取回
	public string F_GetAllSelId()
	{
		string allId = string.Empty;
		int i = 0;
		int count = m_selectCardList.Count;

		for (i = 0; i < count; i++) {
			allId += m_selectCardList[i].ToString();
			// Adds a comma only between IDs, so IDs 3 and 7 give "3,7" with no trailing comma.
			if(i != count - 1)
			{
				allId += ",";
			}
		}

		return allId;
	}

	public bool F_IsCardSelect(long cardId)
	{
		foreach (long id in m_selectCardList) {
			if(id == cardId)
			{
				return true;
			}
		}

		return false;
	}

}
