/*
 * Handles the four main-panel buttons of a screen that has a power-up mode and a rebirth mode. The
 * mode comes from PUR_MainPanel_SelMainCardInfoManager on the same GameObject. Selection state is
 * read from the bag data of a DBManager found by tag in Start, so Start must run before any button
 * is handled. Each handler either changes the list panel through PUR_Manager, by clearing the list
 * data, setting the top-bar button and building list cells, or shows a tip through
 * InitTipsManager.
 */
using UnityEngine;

public class PUR_MainPanel_ButtonManager : MonoBehaviour
{
	public enum ButtonType{NULL = 0,SelMainCardButton = 1,MaterialButton = 2,MakeSureButton = 3,ResetButton = 4}
	public PUR_Manager n_PURManager;
	
	private DBManager n_DBManager;
	private InitTipsManager n_InitTipsManager;
	
	public  GameObject n_SelLimitCheckTipsPrefab;
	void Start()
	{
		// Both managers are looked up by scene tag; a missing tag or component makes the later
		// calls fail.
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		if(n_InitTipsManager == null) 
		{
			n_InitTipsManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>();	
		}
	}
	
	public void F_ButtonFunction(ButtonType nButtonType)
	{
		// NULL and any unlisted value do nothing.
		switch(nButtonType)
		{
		case ButtonType.SelMainCardButton:
			F_SelMainCardButtonFunction();
			break;
		case ButtonType.MaterialButton:
			F_MaterialButtonFunction();
			break;
		case ButtonType.MakeSureButton:
			F_MakeSureButton();
			break;
		case ButtonType.ResetButton:
			F_ResetButton();
			break;
		}
	}
	private void F_SelMainCardButtonFunction()
	{
		// The bag's list data and the rebirth material data are cleared before the card list is
		// rebuilt, so nothing stays selected from an earlier list.
		n_DBManager.m_BagDB.F_ClearDataArr();
		n_DBManager.m_BagDB.F_ClearRebirthMaterialCardData();
		n_PURManager.F_ListPanel_SetTabButtonStatus(PUR_ListPanel_TopBarUIButtonManager.ButtonType.CanelButton);
		n_PURManager.F_CreateListCell(Bag_TabButtonManager.TabButtonType.PowerUpCard);
	}
	private void F_MaterialButtonFunction()
	{
		// isSkip decides whether the material list opens at the end; every branch that does not
		// set it leaves the screen unchanged.
		bool isSkip = false;
		//---------------------------------------
		if(GetComponent<PUR_MainPanel_SelMainCardInfoManager>().F_GetLastButtonType() == PUR_MainPanel_TabButtonManager.ButtonType.PowerUp)
		{
			// A data type of 0 means no main card is chosen, and the material button then does
			// nothing.
			if(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_DataType == 0)
			{
			}
			else//有卡片选择
			{
				if(n_DBManager.m_BagDB != null)
				{
					// int.Parse throws on a level that is not a number. The level cap is ten times
					// the star value of the card data or, failing that, the equipment data, and is
					// 30 when neither exists. Example: star 4 gives a cap of 40, so level 35 opens
					// the material list, while level 40 shows the max-level text and opens
					// nothing.
					int lev = int.Parse(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardLevel);
					int maxLev = 3;
					if(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardData != null)
					{
					  maxLev = n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardData.baseInfo.start;
					}
					else if(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_EquData != null)
					{
					   maxLev = n_DBManager.m_BagDB.F_GetPowerUpCardData().n_EquData.baseInfo.start;
					}
					
					maxLev *= 10;
					print("PowerUpCard info ---> level = " + lev +  " | maxLev = " + maxLev);
					if(lev < maxLev)
					{
						isSkip = true;
						// The material list tab is taken from the main card's own data type.
						n_PURManager.n_PUR_ListPanel_CreateListCellManager.F_SetCurrentTabStatus(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_DataType);
					}
					else
					{
						PUR_MainPanel_SelMaterialCardInfoManager n_SelMaterialCardInfoManager = GetComponent<PUR_MainPanel_SelMaterialCardInfoManager>();
						if(n_SelMaterialCardInfoManager != null)
						{
							n_SelMaterialCardInfoManager.n_SelMaterialCardInfoLable.text = "等级已达最大，强化无任何效果！";
						}
					}
				}
				else
				{
					isSkip = true;
					n_PURManager.n_PUR_ListPanel_CreateListCellManager.F_SetCurrentTabStatus(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_DataType);
				}
				
			}
		}
		else //转生
		{
			// Rebirth mode needs both a chosen rebirth card and the bag's can-rebirth flag before
			// the rebirth material tab opens.
			if(n_DBManager.m_BagDB.F_GetRebirthCardData().n_DataType != 0 && n_DBManager.m_BagDB.F_GetCanRebirthStatus())
			{//1:  选择转生祭品
				isSkip = true;
				n_PURManager.n_PUR_ListPanel_CreateListCellManager.F_SetCurrentTabStatus(Bag_TabButtonManager.TabButtonType.ReBirthMaterial);
			}
		}
		//---------------------------------------
		
		if(isSkip)
		{
			// The tab status is set in the branches above before the material cells are created
			// here, so the list is built for that tab.
			n_DBManager.m_BagDB.F_ClearDataArr();
			n_PURManager.F_ListPanel_SetTabButtonStatus(PUR_ListPanel_TopBarUIButtonManager.ButtonType.MakeSureButton);
			n_PURManager.F_CreateMaterialListCell();
		}
	}
	private void F_MakeSureButton()
	{
		if(GetComponent<PUR_MainPanel_SelMainCardInfoManager>().F_GetLastButtonType() == PUR_MainPanel_TabButtonManager.ButtonType.PowerUp)
		{
			// The bag returns a status code. 0 starts the power-up; 1 to 3 each show a tip in
			// place of it; any other code does nothing. Each tip first prepares the tips panel,
			// then shows its text with the given prefab and offset -70.
			int m_isLimit = n_DBManager.m_BagDB.F_CheckPowerUpCardNeedGoldStatus();
			
			if(m_isLimit == 0)
			{
				n_PURManager.F_PowerUpButton();
			}
			else if(m_isLimit == 1)
			{
				n_InitTipsManager.F_InitTipsPanel();
				n_InitTipsManager.F_InitTips(n_SelLimitCheckTipsPrefab,"请放入需要强化卡片。",-70);
				
			}
			else if(m_isLimit == 2)
			{
				n_InitTipsManager.F_InitTipsPanel();
				n_InitTipsManager.F_InitTips(n_SelLimitCheckTipsPrefab,"请放入祭品卡片。",-70);
			}
			else if(m_isLimit == 3)
			{
				n_InitTipsManager.F_InitTipsPanel();
				n_InitTipsManager.F_InitTips(n_SelLimitCheckTipsPrefab,"银两不足，您可通过[ff0000]冒险[ffffff]或[ff0000]商城[ffffff]获得更多银两。",-70);
			}
		}
		else
		{
			// Rebirth has its own codes: 0 starts rebirth, 1 to 4 show tips, and any other code
			// does nothing.
			int m_isLimit = n_DBManager.m_BagDB.F_CheckRebirthMaterialStatus();
			if(m_isLimit == 0)
			{
				n_PURManager.F_RebirthButton();
			}
			else if(m_isLimit == 1)
			{
				n_InitTipsManager.F_InitTipsPanel();
				n_InitTipsManager.F_InitTips(n_SelLimitCheckTipsPrefab,"请放入需要转生的卡片。",-70);
			}
			else if(m_isLimit == 2)
			{
				n_InitTipsManager.F_InitTipsPanel();
				n_InitTipsManager.F_InitTips(n_SelLimitCheckTipsPrefab,"转生丹不足，您可以通过[ff0000]冒险[ffffff]获得更多转生丹。",-70);
			}
			else if(m_isLimit == 3)
			{
				n_InitTipsManager.F_InitTipsPanel();
				n_InitTipsManager.F_InitTips(n_SelLimitCheckTipsPrefab,"请放入祭品卡片。",-70);
			}
			else if(m_isLimit == 4)
			{
				n_InitTipsManager.F_InitTipsPanel();
				n_InitTipsManager.F_InitTips(n_SelLimitCheckTipsPrefab,"转生需求卡片不足，您可以通过[ff0000]冒险[ffffff]或[ff0000]商城[ffffff]获得神将卡片。",-70);
			}
		}
	}
	private void F_ResetButton()
	{
		// Reset clears only the data of the current mode.
		if(GetComponent<PUR_MainPanel_SelMainCardInfoManager>().F_GetLastButtonType() == PUR_MainPanel_TabButtonManager.ButtonType.PowerUp)
		{
		     n_PURManager.F_ClearAllPowerUpData();
	    }
		else
		{
			 n_PURManager.F_ClearAllRebirthData();
		}
	}
}
