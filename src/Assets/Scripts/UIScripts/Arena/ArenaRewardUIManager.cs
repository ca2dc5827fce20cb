/*
 * Fills the season and daily reward panels on Start from the player's current ranking. For each
 * panel it resolves a reward group id and asks the arena config whether the rank falls in that
 * group. If it does, it writes the coin, cash and item slots of the matching reward row; if not,
 * it swaps in the alternate panel. The two card methods follow the same steps and differ only in
 * which labels and item groups they write.
 */
using UnityEngine;

public class ArenaRewardUIManager : MonoBehaviour {

	public UILabel seasonCoins, seasonCash, seasonDesp;
	public GameObject[] seasonItemGroups;
    public string[] weekStrings;
	
	public UILabel dallyCoins, dallyCash, dallyDesp;
	public GameObject[] dallyItemGroups;
	
	public GameObject[] rewardPanels;
	public GameObject allSeasonRewardsPrefab;
	
	/// <summary>
	/// Fallback group ids, used when m_ArenaDB holds no positive group. ArenaViewHandle.OnDestroy
	/// sets rewardGroup to -1, so the next open falls back to 1001.
	/// </summary>
	private int groupid = 1001;
	private int dallyid = 2001;

	// Use this for initialization
	void Start () {
		
		// 获取玩家当前的排名
		int rank = ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.playerBattler.ranking;

		// 如果玩家能够获得奖励，则显示纪念卡
		if (IsRankingAffect(rank, GetGroupID()))
		{
            OnSeasonCardInfo(rank, GetGroupID());
		}
		else
		{
            // rewardPanels is indexed by position: 0 and 1 are the season and daily cards, and 2
            // and 3 replace them when the rank earns nothing.
            rewardPanels[0].SetActive(false);
            rewardPanels[2].SetActive(true);
        }

        // 如果玩家能够获得奖励，则显示纪念卡
        if (IsRankingAffect(rank, GetDallyID()))
        {
            OnDallyCardInfo(rank, GetDallyID());
        }
        else
        {
            rewardPanels[1].SetActive(false);
            rewardPanels[3].SetActive(true);
        }
	}

    private bool IsRankingAffect(int rank, int id)
    {
        // A rank of 0 counts as unranked and earns nothing, without consulting the config.
        if (rank == 0 || !ArenaViewHandle.getInstance().script_DBManager.m_ConfigDB.m_ArenaConfigDB.IsRankingAffect(id, rank))
        {
            return false;
		}
		return true;
	}

    private int GetGroupID()
    {
        return ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.rewardGroup > 0 ? ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.rewardGroup : groupid;
	}

	private int GetDallyID()
	{
        return ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.dallyGroup > 0 ? ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.dallyGroup : dallyid;
	}

	private void OnSeasonCardInfo(int rank, int groupid)
	{
		ArenaConfigDB.ArenaRewardData data = ArenaViewHandle.getInstance().script_DBManager.m_ConfigDB.m_ArenaConfigDB.GetArenaRewardDataByGroupIdAndRank(groupid, rank);
        // rewardDate is one-based, so a value of 1 selects weekStrings[0].
        int daynum = ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.rewardDate - 1;
        seasonDesp.text = weekStrings[daynum] + ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.rewardTime;;
		// Negative amounts are displayed as 0.
		seasonCoins.text = data.Money >= 0 ? data.Money.ToString() : "0";
		seasonCash.text = data.Ingot >= 0 ? data.Ingot.ToString() : "0";

		int count = 0;

		int p1Count = data.Prop_ID1 > 0 ? 1 : 0;
		int p2Count = data.Prop_ID2 > 0 ? 1 : 0;
		int p3Count = data.Prop_ID3 > 0 ? 1 : 0;

		// The number of positive prop ids picks the layout: two props activate
		// seasonItemGroups[1], whose BtnHitItem children are filled in order starting from
		// Prop_ID1.
		count = p1Count + p2Count + p3Count;
		
		UnityEngine.Debug.Log("RewardItem Count = " + count); 

		if (count > 0)
		{
			seasonItemGroups[count - 1].SetActive(true);
			BtnHitItem[] items = seasonItemGroups[count - 1].transform.GetComponentsInChildren<BtnHitItem>();
			
			for (int i=0; i<items.Length; i++)
			{
				switch(i)
				{
				case 0:
					items[i].F_InitItem(data.Prop_ID1, data.Number1);
					break;
				case 1:
					items[i].F_InitItem(data.Prop_ID2, data.Number2);
					break;
				case 2:
					items[i].F_InitItem(data.Prop_ID3, data.Number3);
					break;
				default:
					break;
								
				}
			}
		}
		
	}

	private void OnDallyCardInfo(int rank, int dallyid)
	{
		
		ArenaConfigDB.ArenaRewardData data = ArenaViewHandle.getInstance().script_DBManager.m_ConfigDB.m_ArenaConfigDB.GetArenaRewardDataByGroupIdAndRank(dallyid, rank);
        // The daily card shows dallyTime as is, without the weekday prefix that the season card
        // uses.
        dallyDesp.text = ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.dallyTime;
		dallyCoins.text = data.Money >= 0 ? data.Money.ToString() : "0";
		dallyCash.text = data.Ingot >= 0 ? data.Ingot.ToString() : "0";
		
		int count = 0;
		
		int p1Count = data.Prop_ID1 > 0 ? 1 : 0;
		int p2Count = data.Prop_ID2 > 0 ? 1 : 0;
		int p3Count = data.Prop_ID3 > 0 ? 1 : 0;
		
		count = p1Count + p2Count + p3Count;
		
		if (count > 0)
		{
			dallyItemGroups[count - 1].SetActive(true);
			BtnHitItem[] items = dallyItemGroups[count - 1].transform.GetComponentsInChildren<BtnHitItem>();
			
			for (int i=0; i<items.Length; i++)
			{
				switch(i)
				{
				case 0:
					items[i].F_InitItem(data.Prop_ID1, data.Number1);
					break;
				case 1:
					items[i].F_InitItem(data.Prop_ID2, data.Number2);
					break;
				case 2:
					items[i].F_InitItem(data.Prop_ID3, data.Number3);
					break;
				default:
					break;
					
				}
			}
		}
		
	}
	
	public void OnClickShowAllSeasonRewards()
	{
		// Spawns a new full season reward list under the reward creator's seasonRewardParent on
		// every click.
		InstantiateTool.InstantiateByPrefab(allSeasonRewardsPrefab, ArenaViewHandle.getInstance().rewardCreater.seasonRewardParent, Vector3.one, Vector3.zero, false);
	}

}
