/*
 * Central controller for the card power-up and rebirth panel. It forwards button events to its
 * sub-managers and switches between the main panel and the card list through PUR_PanelManager. The
 * last tab type stored by the main-card info manager decides whether list and reset calls use the
 * power-up or the rebirth settings. OnEnable raises a BagDB checkbox flag, and Update consumes it
 * to reset the power checkbox. OnDisable clears the pending data of both modes.
 */
using UnityEngine;

public class PUR_Manager : MonoBehaviour
{
	public PUR_MainPanel_TabButtonManager n_PUR_MainPanel_TabButtonManager;
	public PUR_MainPanel_ButtonManager n_PUR_MainPanel_ButtonManager;
	public PUR_MainPanel_SelMainCardInfoManager n_PUR_MainPanel_SelMainCardInfoManager;
	public PUR_MainPanel_SelMaterialCardInfoManager n_PUR_MainPanel_SelMaterialCardInfoManager;
	public PUR_MainPanel_PowerUpCardManager n_PUR_MainPanel_PowerUpCardManager;
	public PUR_MainPanel_ReBirthCardManager n_PUR_MainPanel_ReBirthCardManager;
	public PUR_ListPanel_CreateListCellManager n_PUR_ListPanel_CreateListCellManager;
	public PUR_ListPanel_TopBarUIButtonManager n_PUR_ListPanel_TopBarUIButtonManager;
	public PUR_ListPanel_SortButtonManager n_PUR_ListPanel_SortButtonManager;
	public GameObject[] m_ResetObj;
	public UILabel n_MatericaLable;
	public PUR_ListPanel_TopBarUIManager n_PURListPanelTopBarUIManager;
	public UICheckbox n_PowerCheckBox;

	private DBManager n_DBManager;

	public void F_TabButtonFunction (PUR_MainPanel_TabButtonManager.ButtonType nButtonType)
	{
		n_PUR_MainPanel_TabButtonManager.F_ButtonFunction(nButtonType);
	}

	public void F_ButtonFunction(PUR_MainPanel_ButtonManager.ButtonType nButtonType)
	{
		n_PUR_MainPanel_ButtonManager.F_ButtonFunction(nButtonType);
	}

	/// <summary>
	/// The power-up type must be set before F_PowerUpFunction runs, so the two calls keep this
	/// order.
	/// </summary>
	public void F_PowerUpButton()
	{
		n_PUR_MainPanel_PowerUpCardManager.F_SetPowerUpType();
		n_PUR_MainPanel_PowerUpCardManager.F_PowerUpFunction();
	}

	/// <summary>
	/// Each clear method follows the same steps. It clears the mode's manager data, re-initializes
	/// both selection-info scripts, then fills them again for the last chosen tab, so the main
	/// panel redraws in the same mode.
	/// </summary>
	public void F_ClearAllPowerUpData()
	{
		n_PUR_MainPanel_PowerUpCardManager.F_ClearAllPowerUpData();
		n_PUR_MainPanel_SelMainCardInfoManager.F_InitScript();
		n_PUR_MainPanel_SelMaterialCardInfoManager.F_InitScript();
		
		n_PUR_MainPanel_SelMainCardInfoManager.F_SetMainCardInfo(n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType());
		n_PUR_MainPanel_SelMaterialCardInfoManager.F_SetMaterialCardInfo(n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType());
	}

	/// <summary>
	/// Same as F_ClearAllPowerUpData, except that it runs the manager's finish-time clear instead
	/// of the full clear.
	/// </summary>
	public void F_ClearPowerUpFinishData()
	{
		n_PUR_MainPanel_PowerUpCardManager.F_ClearPowerUpFinishData();
		n_PUR_MainPanel_SelMainCardInfoManager.F_InitScript();
		n_PUR_MainPanel_SelMaterialCardInfoManager.F_InitScript();
		
		n_PUR_MainPanel_SelMainCardInfoManager.F_SetMainCardInfo(n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType());
		n_PUR_MainPanel_SelMaterialCardInfoManager.F_SetMaterialCardInfo(n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType());
	}

	public void F_RebirthButton()
	{
		n_PUR_MainPanel_ReBirthCardManager.F_RebirthButtonFunction();
	}

	public void F_ClearAllRebirthData()
	{
		n_PUR_MainPanel_ReBirthCardManager.F_ClearAllRebirthData();
		n_PUR_MainPanel_SelMainCardInfoManager.F_InitScript();
		n_PUR_MainPanel_SelMaterialCardInfoManager.F_InitScript();

		n_PUR_MainPanel_SelMainCardInfoManager.F_SetMainCardInfo(n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType());
		n_PUR_MainPanel_SelMaterialCardInfoManager.F_SetMaterialCardInfo(n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType());
	}

	public void F_ClearRebirthFinishData()
	{
		n_PUR_MainPanel_ReBirthCardManager.F_ClearRebirthFinishData();
		n_PUR_MainPanel_SelMainCardInfoManager.F_InitScript();
		n_PUR_MainPanel_SelMaterialCardInfoManager.F_InitScript();
		
		n_PUR_MainPanel_SelMainCardInfoManager.F_SetMainCardInfo(n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType());
		n_PUR_MainPanel_SelMaterialCardInfoManager.F_SetMaterialCardInfo(n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType());
	}

	private void ResetPanel()
	{
		// Activates the whole panel first, then turns off each object in m_ResetObj, so those
		// objects end up hidden even if their parent was inactive. UpdateCard then selects the
		// power-up tab.
		gameObject.SetActiveRecursively(true);
		
		foreach(GameObject g in m_ResetObj)
		{
			g.SetActiveRecursively(false);
		}
		
		UpdateCard();
	}

	public void F_CreateListCell(Bag_TabButtonManager.TabButtonType nButtonType = Bag_TabButtonManager.TabButtonType.PowerUpCard)
	{
		GetComponent<PUR_PanelManager>().F_SetPanelStatus(PUR_PanelManager.ShowPanelType.ListPanel);

		n_PUR_ListPanel_TopBarUIButtonManager.F_SetTopBarButtonShowStatus();

		// Resets the list position to the start and clears old cells before the new request, so
		// results from the other mode do not mix in.
		n_PUR_ListPanel_CreateListCellManager.F_SetDataIndex(0);

		n_PUR_ListPanel_CreateListCellManager.F_ClearAllData();
		n_PUR_ListPanel_CreateListCellManager.F_InitScript();

		// The last main tab chooses the request. Power-up uses its post values and the power-up
		// card tab. Every other type, rebirth included, uses the rebirth post values and the
		// rebirth card tab.
		if(n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType() == PUR_MainPanel_TabButtonManager.ButtonType.PowerUp)
		{
			n_PUR_ListPanel_CreateListCellManager.F_SetPostValue("1,2,3,4,5", "2", "1", "1", "1");
			n_PUR_ListPanel_CreateListCellManager.F_ButtonFunction(Bag_TabButtonManager.TabButtonType.PowerUpCard);
		}
		else
		{
			n_PUR_ListPanel_CreateListCellManager.F_SetRebirthPostValue("3,4,5", "2", "1", "1", "1");
			n_PUR_ListPanel_CreateListCellManager.F_ButtonFunction(Bag_TabButtonManager.TabButtonType.ReBirthCard);
		}
	}

	public void F_CreateMaterialListCell()
	{
		GetComponent<PUR_PanelManager>().F_SetPanelStatus(PUR_PanelManager.ShowPanelType.ListPanel);

		n_PUR_ListPanel_TopBarUIButtonManager.F_SetTopBarButtonShowStatus();

		n_PUR_ListPanel_CreateListCellManager.F_SetDataIndex(0);

		n_PUR_ListPanel_CreateListCellManager.F_ClearAllData();
		n_PUR_ListPanel_CreateListCellManager.F_InitScript();

		// In power-up mode both groups of tabs set the same material post values. A tab status
		// outside these cases sets no post values, but the material list is still requested.
		if(n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType() == PUR_MainPanel_TabButtonManager.ButtonType.PowerUp)
		{
			switch(n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus())
			{
			case Bag_TabButtonManager.TabButtonType.PowerUpCard:
			case Bag_TabButtonManager.TabButtonType.PowerUpWeapon:
			case Bag_TabButtonManager.TabButtonType.PowerUpArmor:
			case Bag_TabButtonManager.TabButtonType.PowerUpMounts:
			case Bag_TabButtonManager.TabButtonType.PowerUpTreatrue:
				n_PUR_ListPanel_CreateListCellManager.F_SetMaterialPostValue("1,2,3,4,5", "1", "1", "1", "1", "1");
				break;
			case Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard:
			case Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon:
			case Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor:
			case Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts:
			case Bag_TabButtonManager.TabButtonType.PowerUpMaterialTreatrue:
				n_PUR_ListPanel_CreateListCellManager.F_SetMaterialPostValue("1,2,3,4,5", "1", "1", "1", "1", "1");
				break;
			}
			
			n_PUR_ListPanel_CreateListCellManager.F_ButtonFunction(n_PUR_ListPanel_CreateListCellManager.F_GetMaterialType());
		}
		else
		{
			// In rebirth mode both cases request the rebirth material list, each with its own post
			// values. Any other tab status makes no request.
			switch(n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus())
			{
			case Bag_TabButtonManager.TabButtonType.ReBirthCard:
				n_PUR_ListPanel_CreateListCellManager.F_SetRebirthPostValue("3,4,5", "2", "1", "1", "1");
				n_PUR_ListPanel_CreateListCellManager.F_ButtonFunction(Bag_TabButtonManager.TabButtonType.ReBirthMaterial);
				break;
			case Bag_TabButtonManager.TabButtonType.ReBirthMaterial:
				n_PUR_ListPanel_CreateListCellManager.F_SetRebirthMaterialPostValue("3,4,5", "1", "1", "1", "1", "1");
				n_PUR_ListPanel_CreateListCellManager.F_ButtonFunction(Bag_TabButtonManager.TabButtonType.ReBirthMaterial);
				break;
			}
		}
	}

	public void F_SelCardFunction(PUR_MainPanel_TabButtonManager.ButtonType nButtonType = PUR_MainPanel_TabButtonManager.ButtonType.None)
	{
		GetComponent<PUR_PanelManager>().F_SetPanelStatus(PUR_PanelManager.ShowPanelType.MainPanel);

		n_PUR_MainPanel_SelMainCardInfoManager.F_InitScript();
		n_PUR_MainPanel_SelMaterialCardInfoManager.F_InitScript();

		// None means the last chosen tab is reused. This lets callers return to the main panel
		// without knowing the mode.
		if(nButtonType != PUR_MainPanel_TabButtonManager.ButtonType.None)
		{
			n_PUR_MainPanel_SelMainCardInfoManager.F_SetMainCardInfo(nButtonType);
			n_PUR_MainPanel_SelMaterialCardInfoManager.F_SetMaterialCardInfo(nButtonType);
		}
		else
		{
			n_PUR_MainPanel_SelMainCardInfoManager.F_SetMainCardInfo(n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType());
			n_PUR_MainPanel_SelMaterialCardInfoManager.F_SetMaterialCardInfo(n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType());
		}
	}

	public void F_ListPanel_TabButton(Bag_TabButtonManager.TabButtonType nButtonType)
	{
		// Reloads only when the tab actually changes and is not None, so clicking the current tab
		// again does nothing. The post values are reset to the power-up set before each reload.
		if(n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus() != nButtonType && nButtonType != Bag_TabButtonManager.TabButtonType.None)
		{
			n_PUR_ListPanel_CreateListCellManager.F_SetPostValue("1,2,3,4,5", "2", "1", "1", "1");

			n_PUR_ListPanel_CreateListCellManager.F_SetDataIndex(0);
			n_PUR_ListPanel_CreateListCellManager.F_InitScript();
			n_PUR_ListPanel_CreateListCellManager.F_ButtonFunction(nButtonType);
		}
	}

	public void F_ListPanel_SetTabButtonStatus(PUR_ListPanel_TopBarUIButtonManager.ButtonType nButtonType)
	{
		n_PUR_ListPanel_TopBarUIButtonManager.F_SetTopBarButtonStatus(nButtonType);
	}

	public void F_MoreButton()
	{
		// The more and select-all buttons are cleared before more cells load, so the select-all
		// state does not carry over to the new cells.
		n_PUR_ListPanel_CreateListCellManager.F_InitScript();
		n_PUR_ListPanel_CreateListCellManager.F_ClearMoreButton();
		n_PUR_ListPanel_CreateListCellManager.F_ClearAllSelectButton();
		n_PUR_ListPanel_CreateListCellManager.F_MoreButtonFunction();
	}

	public void F_AllSelectButton()
	{
		n_PUR_ListPanel_CreateListCellManager.F_InitScript();
		n_PUR_ListPanel_CreateListCellManager.F_AllSelectButtonFunction();
	}

	public void F_UpdateSelCardLable()
	{
		// Counts the material cards selected in BagDB against a cap of 50; twelve selected shows
		// "12/50".
		n_MatericaLable.text = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_BagDB.F_GetPowerMaterialCardGIDDic().Count + "/50";
	}

	public void F_SetMatericaLableShowStatus(bool nStatus = true)
	{
	}

	public void F_ListPanel_SortButton()
	{
		n_PUR_ListPanel_SortButtonManager.F_SortButtonFunction();
	}

	void UpdateCard()
	{
		F_SelCardFunction(PUR_MainPanel_TabButtonManager.ButtonType.PowerUp);
		F_TabButtonFunction(PUR_MainPanel_TabButtonManager.ButtonType.PowerUp);
	}

	void Update ()
	{
		// OnEnable sets this flag, so the first Update after the panel is enabled resets the power
		// checkbox once and then clears the flag.
		if (n_DBManager.m_BagDB.F_GetCheckBoxStatus()) 
		{
			n_DBManager.m_BagDB.F_SetCheckBoxStatus (false);
			n_PowerCheckBox.F_ResetStatus(true);
		}
	}

	void OnEnable()
	{
		// Resolved here rather than in Start because OnEnable runs before Update, which reads
		// n_DBManager every frame.
		if(n_DBManager == null)
		{
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}

		n_DBManager.m_BagDB.F_SetCheckBoxStatus(true);
	}

	void OnDisable()
	{
		// Both modes are cleared so the panel opens clean the next time it is enabled.
		F_ClearAllPowerUpData();
		F_ClearAllRebirthData();
	}
}
