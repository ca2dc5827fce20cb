/*
 * Builds the list of reward cards for the ranking board currently selected in TopDB. OnEnable
 * compares TopDB's type with the type the cards were last built for. Only on a change does it
 * destroy the old cards and ask TopDB to fetch reward data. The fetch callback only raises a flag;
 * Update then builds one TopRewardCard per reward row on the next frame. Closing just deactivates
 * the object, so reopening it for the same type keeps the existing cards.
 */
using System.Collections.Generic;
using UnityEngine;

public class TopRewardCardCreater : MonoBehaviour
{

	public GameObject myPanel;
	public GameObject myRewardCard;
	private DBManager m_DBMgr;
	private TopDB.TopReward topRewardData;
	private List<TopRewardCard> rewardCardList = new List<TopRewardCard>();

	/// <summary>
	/// Starts as none, so the first OnEnable triggers a fetch unless TopDB also reports none.
	/// </summary>
	private TopDB.EM_TopType my_EM_TopType = TopDB.EM_TopType.none;

	private bool isCreateRewardCards;

	public float space;

	void OnEnable()
	{
		FindDB();

		if (m_DBMgr.m_TopDB.F_get_m_EM_TopType() == this.my_EM_TopType)
		{
			return;
		}
		else
		{
			this.my_EM_TopType = m_DBMgr.m_TopDB.F_get_m_EM_TopType();
			TrashcanRewardCards();
			CustomDelegate.AppDelegate topRewardDelegate = new CustomDelegate.AppDelegate(SetTopRewardTrue);
			m_DBMgr.m_TopDB.GetTopRewardDataFromServer((int)my_EM_TopType, topRewardDelegate);
		}
	}

	private void TrashcanRewardCards()
	{
		for (int i = 0; i < rewardCardList.Count; i++)
		{
			GameObject.Destroy(rewardCardList[i].gameObject);
		}
		rewardCardList.Clear();
		Trashcan.trash();
	}

	private void CreateTopRewardCards()
	{
		topRewardData = m_DBMgr.m_TopDB.GetTopRewardData();

		for (int i = 0; i < topRewardData.m_RewardDataList.Count; i++)
		{
			GameObject newCardObj = InstantiateTool.InstantiateByPrefab(myRewardCard, myPanel.transform,
																		 Vector3.one,
																		 new Vector3(0, space * i, -10), false);
			TopRewardCard newCardScript = newCardObj.GetComponent<TopRewardCard>();

			
			string[] rewardAtom = topRewardData.m_RewardDataList[i].m_goodsStr.Split(',');
			if (rewardAtom == null || rewardAtom.Length <= 0)
			{
				rewardAtom = new string[] { string.Empty };
			}

            string top;
            // m_TopIndex must contain a '-'; an equal range such as "5-5" is shown as "5", while
            // "4-10" is shown whole.
            string[] tops = topRewardData.m_RewardDataList[i].m_TopIndex.Split('-');
            if(int.Parse(tops[0]) == int.Parse(tops[1]))
            {
                top = tops[0];
            }else
            {
                top = topRewardData.m_RewardDataList[i].m_TopIndex;
            }

            newCardScript.Create(topRewardData.m_RewardDataList[i].m_money,
									topRewardData.m_RewardDataList[i].m_gold,
									topRewardData.m_RewardDataList[i].m_exp,
                                    top,
									rewardAtom.Length, rewardAtom);

			rewardCardList.Add(newCardScript);
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (isCreateRewardCards)
		{
			isCreateRewardCards = false;
			CreateTopRewardCards();
		}
	}

	void SetTopRewardTrue()
	{
		isCreateRewardCards = true;
	}

	public void ClickCloseBtn()
	{
		gameObject.SetActive(false);
	}

	private void FindDB()
	{
		// 获取数据库的引用
		if (m_DBMgr == null)
		{
			m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
	}

}
