/*
 * Shows a single reward card after clearing the arena rows, and destroys it when the arena list is
 * rebuilt; only the latest instance is tracked.
 */
using UnityEngine;

public class ArenaRewardCreater : MonoBehaviour {

	public Transform rewardCardParent;
	public Transform seasonRewardParent;
	public GameObject rewardCardPrefab;
	private GameObject rewardCardInstance;

	public void Create()
	{
		ArenaViewHandle.getInstance().creater.CleanItemList();
		rewardCardInstance = InstantiateTool.InstantiateByPrefab(rewardCardPrefab, rewardCardParent, Vector3.one, Vector3.zero, false);
	}

	public void DestroyRewardCard()
	{
		if (rewardCardInstance != null)
		{
			Destroy(rewardCardInstance);
		}
	}

}
