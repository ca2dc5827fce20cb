/*
 * Builds the arena list rows for the battler and rank views from m_ArenaDB.battlerRank, one
 * ArenaItem per battler, each placed unitVect apart under itemParent. Create first destroys the
 * previous rows and the reward card, then restores the clip panel's position and clip range, which
 * were captured shortly after Start. It then positions itemParent so the player's row is in view
 * and fills the status board. Rows are tracked in battlerItemList so that CleanItemList can
 * destroy them on the next Create or when the reward card is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ArenaItemCreater : MonoBehaviour {

	public Transform itemParent;
	public GameObject ArenaBattlerPrefab;
	/// <summary>
	/// Base local position of itemParent; any scroll offset for the player's row is applied
	/// relative to it.
	/// </summary>
	public Vector3 itemParentVect;

    DBManager scriptDBManager { get; set; }
    
	private List<ArenaDB.ArenaBattler> battlerList;
	/// <summary>
	/// Step between rows: row i sits at i * unitVect, so by default rows run 200 units apart
	/// downward.
	/// </summary>
	public Vector3 unitVect = new Vector3(0, -200, 0);

	private List<ArenaItem> battlerItemList = new List<ArenaItem>();
	
	private Vector3 clippingLocation;
	private Vector4 clippingArea;

	// Use this for initialization
	void Start () {
		// The clip panel's position and range are captured 0.2 seconds after Start; until then
		// clippingLocation stays zero.
		Invoke("InitClippingAnchor", 0.2f);
	}

	private void InitClippingAnchor()
	{
		clippingLocation = itemParent.parent.localPosition;
		clippingArea = itemParent.parent.GetComponent<UIPanel>().clipRange;
	}

	private void RestClipingAnchor()
	{
        // Zero means InitClippingAnchor has not run yet, so there is nothing captured to restore.
        if (clippingLocation == Vector3.zero)
        {
            return;
        }
        itemParent.parent.localPosition = clippingLocation;
        itemParent.parent.GetComponent<UIPanel>().clipRange = clippingArea;
	}

	public void Create(ArenaViewHandle.ViewType type, DBManager scriptDBManager)
	{
		
		CleanItemList ();
		ArenaViewHandle.getInstance().rewardCreater.DestroyRewardCard();
		RestClipingAnchor();

        this.scriptDBManager = scriptDBManager;

		battlerList = scriptDBManager.m_ArenaDB.battlerRank;
		if (battlerList == null || battlerList.Count == 0) return;

		if (type == ArenaViewHandle.ViewType.ArenaBattler)
		{
			// With consecutive indices, the player in list slot i has index ref_index + 1 + i, so
			// the shift below is i - 2 rows. Example: first index 5 and player index 8 give
			// ref_index 4 and a shift of 8 - 4 - 3 = 1 row, which moves itemParent up 200.
			int ref_index = battlerList[0].index - 1;
			
			bool hasPlayer = false;
			for (int i=0; i<battlerList.Count; i++)
			{
				ArenaDB.ArenaBattler battlerData = battlerList[i];
				if (battlerData.isPlayer)
				{
					hasPlayer = true;
					UnityEngine.Debug.Log("player.nickName is [" + battlerData.nickName + "]");
					UnityEngine.Debug.Log("Get the player's battler group, their place is [" + battlerData.index + "]");

					if (battlerData.index > 3)
					{
						itemParent.localPosition = Vector3.zero + itemParentVect - unitVect * (battlerData.index - ref_index - 3);
					}
					else
					{
						itemParent.localPosition = Vector3.zero + itemParentVect;
					}
					
					ArenaViewHandle.getInstance().statusBoard.Show(battlerData.ranking, battlerData.score, battlerData.challengeCount, battlerData.regainTime);
				}
				CreateItem(i * unitVect, battlerData, ArenaBattlerPrefab, battlerData.isPlayer, "OnClickChallenge");
			}
			
			// With no player in the list, the status board is shown without any player figures.
			if (!hasPlayer)
			{
				ArenaViewHandle.getInstance().statusBoard.Show();
			}
		}
		else if (type == ArenaViewHandle.ViewType.ArenaRank)
		{
			for (int i=0; i<battlerList.Count; i++)
			{
				ArenaDB.ArenaBattler battlerData = battlerList[i];
				if (battlerData.isPlayer)
				{
					UnityEngine.Debug.Log("player.nickName is [" + battlerData.nickName + "]");
					UnityEngine.Debug.Log("Get the player's battler group, their place is [" + battlerData.ranking + "]");
					
					// The rank view always resets to the top instead of scrolling to the player's
					// row.
					itemParent.localPosition = Vector3.zero + itemParentVect;
					ArenaViewHandle.getInstance().statusBoard.Show(battlerData.ranking, battlerData.score, battlerData.challengeCount, battlerData.regainTime);
				}

				CreateItem(i * unitVect, battlerData, ArenaBattlerPrefab, battlerData.isPlayer, "OnClickFormation");
			}
		}
	}

	private void CreateItem(Vector3 position, ArenaDB.ArenaBattler battlerData, GameObject prefab, bool isPlayer, string func)
	{
		GameObject item = InstantiateTool.InstantiateByPrefab(prefab, itemParent, Vector3.one, position, false);
		ArenaItem script_ArenaItem = item.GetComponent<ArenaItem>();
		script_ArenaItem.Show(battlerData, isPlayer, func);
		battlerItemList.Add(script_ArenaItem);
	}

	public void CleanItemList()
	{
		UnityEngine.Debug.Log("ArenaItemCreater.Say:battlerItemList.Count=" + battlerItemList.Count);
		if (battlerItemList != null && battlerItemList.Count > 0)
		{
			for (int i=0; i<battlerItemList.Count; i++)
			{
				Destroy(battlerItemList[i].gameObject);
			}
			battlerItemList.Clear();
			Trashcan.trash();
		}
	}

}
