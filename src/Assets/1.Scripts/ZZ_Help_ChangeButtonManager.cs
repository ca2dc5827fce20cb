/*
 * Handles the change button of a formation detail panel. A click on a bag list cell posts the slot
 * and the chosen card or item id to the formation database and sends an update request. When that
 * request answers, local formation data is patched, then formation card and item data are fetched
 * again, and once both arrive the detail UI is refreshed. Control passes between these steps
 * through boolean flags that Update polls, so the refresh lands a frame or more after the answers
 * arrive. F_InitData must run first, because the click delegate and n_DBManager stay null until
 * then.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZZ_Help_ChangeButtonManager : MonoBehaviour
{
	/// <summary>
	/// Delegate given to list cells through F_GetChangeButtonDelegate; it is null until F_InitData
	/// runs.
	/// </summary>
	private CustomDelegate.ReturnCellIndex n_Delegate;
	private DBManager n_DBManager;
	public ZZ_Help_SpecialPanelManager n_SpecialPanelManager;
	public ZZ_Help_CreateListCellManager n_CreateListCellManager;

	/// <summary>
	/// Callbacks for the formation and item fetches; they are created on the first fetch and reused
	/// afterwards.
	/// </summary>
	private CustomDelegate.AppDelegate n_CardDelegate;
	private CustomDelegate.AppDelegate n_ItemDelegate;

	/// <summary>
	/// n_CardStatus and n_ItemStatus record which of the two fetches has finished; n_AllDataStatus
	/// turns true only when both have, and Update clears all three.
	/// </summary>
	private bool n_CardStatus = false;
	private bool n_ItemStatus = false;
	private bool n_AllDataStatus = false;

	/// <summary>
	/// Callback for the CardUpdate and ItemUpdate requests, bound to F_GetChangeCardData.
	/// </summary>
	private CustomDelegate.AppDelegate n_ChangeFunctionDelegate;

	/// <summary>
	/// Bag index of the last clicked cell, read again in F_GetChangeCardData once the update
	/// request answers.
	/// </summary>
	private int n_BagListCellIndex = 0;

	/// <summary>
	/// Set at the end of F_GetChangeCardData whatever the update result was; Update consumes it to
	/// start the refetch.
	/// </summary>
	private bool n_ChangeCardDataFinishStatus = false;

	//初始化
	public void F_InitData()
	{
		// The script lookup comes first because every later step goes through n_DBManager.
		F_InitScript();
		F_InitDelegate();
	}
	//初始化脚本数据
	void F_InitScript()
	{
		// Needs a GameObject tagged "DBManager" in the scene; without one FindGameObjectWithTag
		// returns null and GetComponent throws.
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
	}
	//初始化委托事件
	void F_InitDelegate()
	{
		// The null checks keep the same delegate instances when F_InitData is called more than
		// once.
		if(n_Delegate == null)
		{
			n_Delegate = new CustomDelegate.ReturnCellIndex(F_ClickChangeButtonFunction);
		}
		if(n_ChangeFunctionDelegate == null)
		{
			n_ChangeFunctionDelegate = new CustomDelegate.AppDelegate(F_GetChangeCardData);
		}
	}
	//获取格式化所有数据
	void F_GetFormaitonAllData()
	{
		if(n_CardDelegate == null)
		{
			n_CardDelegate = new CustomDelegate.AppDelegate(F_FormationDataGetFinish);
		}
		if(n_ItemDelegate == null)
		{
			n_ItemDelegate = new CustomDelegate.AppDelegate(F_FormationItemDataGetFinish);
		}

		// Both requests go out together, and neither callback assumes it finishes last, so each
		// one checks both flags.
		n_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.Formation,n_CardDelegate);
		n_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.Item,n_ItemDelegate);
	}
	//格式化卡牌数据获取完整
	void F_FormationDataGetFinish()
	{
		// Whichever of the two callbacks runs second is the one that sets n_AllDataStatus.
		n_CardStatus = true;
		if(n_CardStatus == true && n_ItemStatus == true)
		{
			n_AllDataStatus = true;
		}
	}
	//格式化物品数据获取完成
	void F_FormationItemDataGetFinish()
	{
		n_ItemStatus = true;
		if(n_CardStatus == true && n_ItemStatus == true)
		{
			n_AllDataStatus = true;
		}
	}
	//获取更换按钮委托
	public CustomDelegate.ReturnCellIndex F_GetChangeButtonDelegate()
	{
		return n_Delegate;
	}
	//点击更换按钮事件
	public void F_ClickChangeButtonFunction(int nIndex = 0)
	{
		// Kept so F_GetChangeCardData can read the same bag entry after the request returns.
		n_BagListCellIndex = nIndex;

		// These stay "0" until a case fills them from the bag entry; only the monster branch below
		// parses them.
		string CardID3 = "0";
		string id3 = "0";

		// Each case casts the bag entry at nIndex to the card type of the open list and builds the
		// post value from the detail slot and the entry's instance id; equipment lists add type 1
		// to 4. For example, slot 2 with weapon instance 5001 gives "&slot=2&id=5001&type=1". The
		// cast throws if the entry's type doesn't match the list.
		switch(n_CreateListCellManager.F_GetCreateListType())
		{
		case CreateListCellManager.CreateListType.MonsterListType:
			{
				CardDB cardDB = n_DBManager.m_CardDB;
				CardDB.HasHumanCard temp = (CardDB.HasHumanCard)n_DBManager.m_BagDB.F_GetDataArr()[nIndex];
				CardID3 = temp.baseInfo.id.ToString();
				id3 = temp.id.ToString();
				n_DBManager.m_FormationDB.F_SetPostValue("&slot=" + n_SpecialPanelManager.F_GetDetailUIIndex() + "&id=" + id3);
			}
			break;
		case CreateListCellManager.CreateListType.WeaponListType:
			{
				CardDB cardDB = n_DBManager.GetComponent<DBManager>().m_CardDB;
				CardDB.HasEquCard temp = (CardDB.HasEquCard)n_DBManager.m_BagDB.F_GetDataArr()[nIndex];
				CardID3 = temp.baseInfo.id.ToString();
				id3 = temp.id.ToString();
				n_DBManager.m_FormationDB.F_SetPostValue("&slot=" + n_SpecialPanelManager.F_GetDetailUIIndex() + "&id=" + id3 + "&type=1");
			}
			break;
		case CreateListCellManager.CreateListType.ArmorListType:
			{
				CardDB cardDB = n_DBManager.GetComponent<DBManager>().m_CardDB;
				CardDB.HasEquCard temp = (CardDB.HasEquCard)n_DBManager.m_BagDB.F_GetDataArr()[nIndex];
				CardID3 = temp.baseInfo.id.ToString();
				id3 = temp.id.ToString();
				n_DBManager.m_FormationDB.F_SetPostValue("&slot=" + n_SpecialPanelManager.F_GetDetailUIIndex() + "&id=" + id3 + "&type=2");
			}
			break;
		case CreateListCellManager.CreateListType.MountsListType:
			{
				CardDB cardDB = n_DBManager.GetComponent<DBManager>().m_CardDB;
				CardDB.HasEquCard temp = (CardDB.HasEquCard)n_DBManager.m_BagDB.F_GetDataArr()[nIndex];
				CardID3 = temp.baseInfo.id.ToString();
				id3 = temp.id.ToString();
				n_DBManager.m_FormationDB.F_SetPostValue("&slot=" + n_SpecialPanelManager.F_GetDetailUIIndex() + "&id=" + id3+ "&type=3");
			}
			break;
		case CreateListCellManager.CreateListType.TreatureListType:
			{
				CardDB cardDB = n_DBManager.GetComponent<DBManager>().m_CardDB;
				CardDB.HasEquCard temp = (CardDB.HasEquCard)n_DBManager.m_BagDB.F_GetDataArr()[nIndex];
				CardID3 = temp.baseInfo.id.ToString();
				id3 = temp.id.ToString();
				n_DBManager.m_FormationDB.F_SetPostValue("&slot=" + n_SpecialPanelManager.F_GetDetailUIIndex() + "&id=" + id3+ "&type=4");
			}
			break;
		}

		// A card swap is sent only if F_CheckCardLimit passes for the base id, the cards now in
		// formation and the instance id; if it fails, no request goes out, so neither the callback
		// nor the refresh runs. Equipment swaps are sent without a check.
		if(n_CreateListCellManager.F_GetCreateListType() == CreateListCellManager.CreateListType.MonsterListType)
		{
			if(n_DBManager.m_ConfigDB.m_skillConfig.F_CheckCardLimit(int.Parse(CardID3),n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic(),long.Parse(id3)))
			{
				n_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.CardUpdate,n_ChangeFunctionDelegate);
			}
		}
		else
		{
			n_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.ItemUpdate,n_ChangeFunctionDelegate);
		}
	}

	void Update()
	{
		// The first flag starts the refetch; the UI refresh waits for a later frame, once both
		// fetches have set their flags.
		if(n_ChangeCardDataFinishStatus == true)
		{
			n_ChangeCardDataFinishStatus = false;
			F_GetFormaitonAllData();
		}

		if(n_AllDataStatus == true)
		{
			// The flags are reset here so the next change waits for both fetches again.
			n_AllDataStatus = false;
			
			n_CardStatus = false;
			n_ItemStatus = false;


			string temp = string.Empty;
			string temp2 = string.Empty;
			// The card dictionary is indexed directly and throws if the detail slot has no card;
			// the item dictionary is checked with ContainsKey first.
			FormationNetDataType.FormationCardData tempCardData = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[n_SpecialPanelManager.F_GetDetailUIIndex()];
			// Ten comma-separated fields: card id, GID, attack min and max, defense min and max,
			// slot index, level, exp and rebirth skill id. temp2 then adds the weapon, wearing,
			// mount and treasure item ids. If the slot has no item entry, temp2 stays empty and
			// the string ends in a trailing comma.
			temp = tempCardData.n_CardID + "," + tempCardData.n_CardGID + "," + tempCardData.n_CardATKMin + "," + tempCardData.n_CardATKMax + "," + tempCardData.n_CardDEFMin + "," + tempCardData.n_CardDEFMax + "," + n_SpecialPanelManager.F_GetDetailUIIndex() + "," + tempCardData.n_CardLevel + "," + tempCardData.n_CardExp+ "," + tempCardData.n_CardRebirthSkillID;
			
			if(n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().ContainsKey(n_SpecialPanelManager.F_GetDetailUIIndex()) == true)
			{
				FormationNetDataType.FormationItemGroupData tempItemData = n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic()[n_SpecialPanelManager.F_GetDetailUIIndex()];
				temp2 = tempItemData.n_WeaponData.n_ItemID + "," + tempItemData.n_WearingData.n_ItemID+ "," + tempItemData.n_MountData.n_ItemID+ "," + tempItemData.n_TreasureData.n_ItemID;
			}
			
			n_SpecialPanelManager.F_SetDetailUIData(temp+","+temp2);
			n_SpecialPanelManager.F_ShowDetailUI();
			n_SpecialPanelManager.F_SetDetailUIIndex(n_SpecialPanelManager.F_GetDetailUIIndex());
		}
	}

	void F_GetChangeCardData()
	{
		// Local data is patched only when the update result is "1"; otherwise nothing changes
		// here, but the flag at the end still triggers a refetch.
		if(n_DBManager.m_FormationDB.F_GetOnFormationUpdateResult().Equals("1"))
		{
			if(n_CreateListCellManager.F_GetCreateListType() == CreateListCellManager.CreateListType.MonsterListType)
			{
				CardDB.HasHumanCard tempHasHumanCardData = (CardDB.HasHumanCard)n_DBManager.m_BagDB.F_GetDataArr()[n_BagListCellIndex];
				// For a card swap, the only local change kept is marking the bag card as in use;
				// the refetch that follows brings the formation data itself.
				if(tempHasHumanCardData.isUse == false)
				{
					FormationNetDataType.FormationCardData tempCardData = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[n_SpecialPanelManager.F_GetDetailUIIndex()];

					int tempCardID = int.Parse(tempCardData.n_CardID);
					long tempGID = long.Parse(tempCardData.n_CardGID);
					CardDB.HasHumanCard tempCardDBData = n_DBManager.m_CardDB.F_GetCardDetailDataForID(tempCardID);
					int nCardLevelData = tempCardDBData.level;
					int nCardExp = tempCardDBData.Exp;
					tempHasHumanCardData.isUse = true;
				}
			}
			else
			{
				if(n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().ContainsKey(n_SpecialPanelManager.F_GetDetailUIIndex()) == true)
				{
					FormationNetDataType.FormationItemGroupData tempItemData = n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic()[n_SpecialPanelManager.F_GetDetailUIIndex()];
					int temp5 = 0;
					long temp6 = 0;
					int temp7 = 0;
					int temp8 = 0;

					CardDB.HasEquCard temp = (CardDB.HasEquCard)n_DBManager.m_BagDB.F_GetDataArr()[n_BagListCellIndex];
					// An item already in use is equipped in some other slot, so F_ChangeItemData
					// swaps it between that slot and the current one. Otherwise the current slot's
					// entry for this item type takes the new item's base id and instance id, and
					// the bag entry is marked in use.
					if(temp.isUse == true)
					{
						F_ChangeItemData(temp.id,n_SpecialPanelManager.F_GetDetailUIIndex(),n_CreateListCellManager.F_GetCreateListType());
					}
					else
					{
						switch(n_CreateListCellManager.F_GetCreateListType())
						{
						case CreateListCellManager.CreateListType.WeaponListType:
							temp5 = int.Parse(tempItemData.n_WeaponData.n_ItemID);
							temp6 = long.Parse(tempItemData.n_WeaponData.n_ItemGID);
							temp.isUse = true;
							tempItemData.n_WeaponData.n_ItemID = temp.baseInfo.id.ToString();
							tempItemData.n_WeaponData.n_ItemGID = temp.id.ToString();
							
							break;
						case CreateListCellManager.CreateListType.ArmorListType:
							temp5 = int.Parse(tempItemData.n_WearingData.n_ItemID);
							temp6 = long.Parse(tempItemData.n_WearingData.n_ItemGID);
							temp.isUse = true;
							tempItemData.n_WearingData.n_ItemID =temp.baseInfo.id.ToString();
							tempItemData.n_WearingData.n_ItemGID =temp.id.ToString();
							break;
						case CreateListCellManager.CreateListType.MountsListType:
							temp5 = int.Parse(tempItemData.n_MountData.n_ItemID);
							temp6 = long.Parse(tempItemData.n_MountData.n_ItemGID);
							
							temp.isUse = true;
							tempItemData.n_MountData.n_ItemID = temp.baseInfo.id.ToString();
							tempItemData.n_MountData.n_ItemGID = temp.id.ToString();
							break;
						case CreateListCellManager.CreateListType.TreatureListType:
							temp5 = int.Parse(tempItemData.n_TreasureData.n_ItemID);
							temp6 = long.Parse(tempItemData.n_TreasureData.n_ItemGID);
							temp.isUse = true;
							tempItemData.n_TreasureData.n_ItemID = temp.baseInfo.id.ToString();
							tempItemData.n_TreasureData.n_ItemGID = temp.id.ToString();
							break;
						}
						// The edited group is removed and added again under the same slot key.
						n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Remove(n_SpecialPanelManager.F_GetDetailUIIndex());
						n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Add(n_SpecialPanelManager.F_GetDetailUIIndex(),tempItemData);

					}
				}
			}
		}
		n_ChangeCardDataFinishStatus = true;
	}

	/// <summary>
	/// Finds the slot whose equipment of type nType has instance id nGID, then swaps that equipment
	/// with slot nIndex. Slot keys are scanned from 1 up to the largest key, skipping gaps.
	/// Example: keys {1,2,3}, weapon GID 77 in slot 3, nIndex 1: the scan checks 1 and 2 and stops
	/// with temp1 = 3, so slot 1 gets slot 3's weapon and slot 3 gets slot 1's. With no match,
	/// temp1 ends at the largest key + 1, which isn't a key, so nothing is swapped.
	/// </summary>
	void F_ChangeItemData(long nGID,int nIndex,CreateListCellManager.CreateListType nType)
	{
		bool temp = true;
		int temp1 = 1;
		int tempMaxSlot = 0;
		foreach(int tempSlot in n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Keys)
		{
			// Only the largest key bounds the scan; since the scan starts at 1, a slot 0 or a
			// negative key is never searched.
			if(tempSlot > tempMaxSlot) tempMaxSlot = tempSlot;
		}
		while(temp == true && temp1 <= tempMaxSlot)
		{
			if(n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().ContainsKey(temp1) == false)
			{
				temp1++;
				continue;
			}
			FormationNetDataType.FormationItemGroupData temp2 = n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic()[temp1];
			
			switch(nType)
			{
			case CreateListCellManager.CreateListType.WeaponListType:
				if(temp2.n_WeaponData.n_ItemGID.Equals(nGID.ToString()) == true)
				{
					temp = false;
				}
				else
				{
					temp1++;
				}
				break;
			case CreateListCellManager.CreateListType.ArmorListType:
				if(temp2.n_WearingData.n_ItemGID.Equals(nGID.ToString()) == true)
				{
					temp = false;
				}
				else
				{
					temp1++;
				}
				break;
			case CreateListCellManager.CreateListType.MountsListType:
				if(temp2.n_MountData.n_ItemGID.Equals(nGID.ToString()) == true)
				{
					temp = false;
				}
				else
				{
					temp1++;
				}
				break;
			case CreateListCellManager.CreateListType.TreatureListType:
				if(temp2.n_TreasureData.n_ItemGID.Equals(nGID.ToString()) == true)
				{
					temp = false;
				}
				else
				{
					temp1++;
				}
				break;
			}
		}
		
		// temp1 equal to nIndex means the item already sits in the target slot, so nothing is
		// swapped.
		if(temp1 != nIndex)
		{
			if(n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().ContainsKey(temp1) == true)
			{
				FormationNetDataType.FormationItemGroupData temp2 =  n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic()[temp1]; 
				// Indexing nIndex throws if the target slot has no item entry.
				FormationNetDataType.FormationItemGroupData temp3 =  n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic()[nIndex];
				// Both entries are removed before the swap and added back afterwards under their
				// own keys, with only the one item type exchanged.
				n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Remove(temp1);
				n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Remove(nIndex);
				switch(nType)
				{
				case CreateListCellManager.CreateListType.WeaponListType:
					string temp4 = temp2.n_WeaponData.n_ItemID;
					string temp5 = temp2.n_WeaponData.n_ItemGID;
					string temp6 = temp3.n_WeaponData.n_ItemID;
					string temp7 = temp3.n_WeaponData.n_ItemGID;
					
					temp2.n_WeaponData.n_ItemID = temp6;
					temp2.n_WeaponData.n_ItemGID = temp7;
					
					temp3.n_WeaponData.n_ItemID = temp4;
					temp3.n_WeaponData.n_ItemGID = temp5;
					break;
				case CreateListCellManager.CreateListType.ArmorListType:
					string temp8 = temp2.n_WearingData.n_ItemID;
					string temp9 = temp2.n_WearingData.n_ItemGID;
					string temp10 = temp3.n_WearingData.n_ItemID;
					string temp11 = temp3.n_WearingData.n_ItemGID;
					
					temp2.n_WearingData.n_ItemID = temp10;
					temp2.n_WearingData.n_ItemGID = temp11;
					
					temp3.n_WearingData.n_ItemID = temp8;
					temp3.n_WearingData.n_ItemGID = temp9;
					break;
				case CreateListCellManager.CreateListType.MountsListType:
					string temp12 = temp2.n_MountData.n_ItemID;
					string temp13 = temp2.n_MountData.n_ItemGID;
					string temp14 = temp3.n_MountData.n_ItemID;
					string temp15 = temp3.n_MountData.n_ItemGID;
					
					temp2.n_MountData.n_ItemID = temp14;
					temp2.n_MountData.n_ItemGID = temp15;
					
					temp3.n_MountData.n_ItemID = temp12;
					temp3.n_MountData.n_ItemGID = temp13;
					break;
				case CreateListCellManager.CreateListType.TreatureListType:
					string temp16 = temp2.n_TreasureData.n_ItemID;
					string temp17 = temp2.n_TreasureData.n_ItemGID;
					string temp18 = temp3.n_TreasureData.n_ItemID;
					string temp19 = temp3.n_TreasureData.n_ItemGID;
					
					temp2.n_TreasureData.n_ItemID = temp18;
					temp2.n_TreasureData.n_ItemGID = temp19;
					
					temp3.n_TreasureData.n_ItemID = temp16;
					temp3.n_TreasureData.n_ItemGID = temp17;
					break;
				}            
				
				n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Add(temp1,temp2);
				n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Add(nIndex,temp3);
			}
		}
	}
}
