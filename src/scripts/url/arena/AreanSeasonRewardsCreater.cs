/*
 * Builds the arena season reward list when the panel starts. It reads the reward group id from the
 * arena data, looks up that group's config and spawns one reward row per entry. Closing the panel
 * destroys it.
 */
using UnityEngine;


public class AreanSeasonRewardsCreater : MonoBehaviour 
{
	//-----------------------------------------------
	public GameObject rewardItemPrefab;
	public Transform rewardItemParent;
	public Vector3 unitVect = new Vector3(0,-250,0);
	
	
	//-----------------------------------------------
	void Start()
	{
		int groupId = ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.rewardGroup;
		
		// A group id of zero or less, such as the -1 that ArenaItem sets after a battle, falls
		// back to group 1001.
		groupId = (groupId > 0) ? groupId : 1001; 
		
		ArenaConfigDB.ArenaConfigBasic dataGroup = ArenaViewHandle.getInstance().script_DBManager.m_ConfigDB.m_ArenaConfigDB.GetArenaConfigBasicByGroupId(groupId);
		
		OnCreateItem(dataGroup);
	}
	
	//-----------------------------------------------
	void OnCreateItem(ArenaConfigDB.ArenaConfigBasic dataGroup)
	{
		int index = 0;
		foreach (System.Collections.Generic.KeyValuePair<int,ArenaConfigDB.ArenaRewardData> rewardData in dataGroup.ArenaReward_Dic)
		{
			// Each row is placed index times unitVect from the parent, so with the default
			// (0,-250,0) the third row sits at y = -500.
			GameObject item = InstantiateTool.InstantiateByPrefab(rewardItemPrefab,rewardItemParent,Vector3.one,index*unitVect,false);
			index++;
			
			item.GetComponent<ArenaSeasonRewardsItem>().Show(rewardData.Value);
		}
	}
	
	//-----------------------------------------------
	public void OnClickClose()
	{
		UnityEngine.GameObject.Destroy(this.gameObject);
	}
}
