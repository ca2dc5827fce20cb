/*
 * Controls a help card panel that switches between a detail view and a list view. F_InitData
 * initialises both views and hides them. F_SetDetailUIData feeds the comma-separated detail string
 * to the detail view, and fields 10 to 13 to the equipment buttons. The list and detail button
 * handlers switch views, sort, power up or close. Closing hides both views, deactivates this
 * object, and turns the first-page card's animation back on. n_DetailUIIndex and n_CardObj are
 * stored here for callers to set and read.
 */
using UnityEngine;
using System.Collections;

public class ZZ_Help_SpecialPanelManager : MonoBehaviour {
	//列表界面背景上的按钮类型
	public enum ZZ_Help_ListUIPanelButtonType {
		SortButton,		//排序
		BackButton,		//返回详细界面
	}

	//列表界面
	public ZZ_Help_ListUIPanelManager n_ListUIPanelManager;
	//详细界面
	public ZZ_Help_DetailUIManager n_DetailUIManager;
	//强化脚本
	public ZZ_Help_DetailUI_PowerUpManager n_PowerUpManager;
	//详细界面的装备按钮
	public ZZ_Help_DetailUI_ButtonBGChangeManager n_ButtonBGChangeManager;

	//阵位（从1开始）
	private int n_DetailUIIndex = 1;
	//打开面板的首页卡牌
	private GameObject n_CardObj;

	//打开面板时初始化
	public void F_InitData () {
		n_DetailUIManager.F_InitScript();
		n_DetailUIManager.F_SetDetailUIShowStatus(false);
		n_ListUIPanelManager.F_InitScript();
		n_ListUIPanelManager.F_SetListUIShowStatus(false);
		if (n_PowerUpManager != null){
			n_PowerUpManager.F_InitScript();
		}
	}

	//详细界面数据：卡牌ID,GID,最小攻击,最大攻击,最小防御,最大防御,阵位,等级,经验,转生技,武器,防具,坐骑,宝物
	public void F_SetDetailUIData (string nDataText = "") {
		n_DetailUIManager.F_InitData(nDataText);
		string [] SplitDataArr = nDataText.Split(',');
		// The equipment buttons are set only when the string has at least 14 fields, passing
		// fields 10 to 13 in order.
		if (n_ButtonBGChangeManager != null && SplitDataArr.Length >= 14){
			ArrayList ImageData = new ArrayList();
			for (int i = 10; i < 14; i++){
				ImageData.Add(SplitDataArr[i]);
			}
			n_ButtonBGChangeManager.F_InitButton(ImageData);
		}
	}

	//显示详细界面
	public void F_ShowDetailUI () {
		n_ListUIPanelManager.F_SetListUIShowStatus(false);
		n_DetailUIManager.F_SetDetailUIShowStatus(true);
		n_DetailUIManager.F_ReflashAllData();
	}

	/// <summary>
	/// Positions start from 1, which is also the default.
	/// </summary>
	public void F_SetDetailUIIndex (int nIndex = 1) {
		n_DetailUIIndex = nIndex;
	}

	public int F_GetDetailUIIndex () {
		return n_DetailUIIndex;
	}

	public void SetCardObj (GameObject nCardObj) {
		n_CardObj = nCardObj;
	}

	//显示背包列表（更换武将或装备）
	public void F_ShowBagListCell (CreateListCellManager.CreateListType nType) {
		n_DetailUIManager.F_SetDetailUIShowStatus(false);
		n_ListUIPanelManager.F_SetListUIShowStatus(true);
		// Existing cells are cleared before the list of the new type is created.
		n_ListUIPanelManager.F_ClearAllListCellFuntion();
		n_ListUIPanelManager.F_CreateListCellWithType(nType);
	}

	//列表界面的按钮
	public void F_ListUISystemButtonFunction (ZZ_Help_ListUIPanelButtonType nType) {
		switch (nType) {
			case ZZ_Help_ListUIPanelButtonType.SortButton:
				n_ListUIPanelManager.F_SortListCellFunction();
				break;
			case ZZ_Help_ListUIPanelButtonType.BackButton:
				n_ListUIPanelManager.F_ClearAllListCellFuntion();
				// Back clears the list and then shows the detail view with all its data refreshed.
				F_ShowDetailUI();
				break;
		}
	}

	//详细界面的按钮：更换、强化、关闭
	public void F_DetailUI_SystemButtonFunction (DetailSystemButtonManager.DetailSystemButtonType nType) {
		switch (nType) {
			case DetailSystemButtonManager.DetailSystemButtonType.ChangeButton:
				F_ShowBagListCell(CreateListCellManager.CreateListType.MonsterListType);
				break;
			case DetailSystemButtonManager.DetailSystemButtonType.PowerUpButton:
				// Powering up also closes the panel straight afterwards.
				n_PowerUpManager.F_PowerUpFunction();
				F_ClosePanel();
				break;
			case DetailSystemButtonManager.DetailSystemButtonType.CloseButton:
				F_ClosePanel();
				break;
		}
	}

	//关闭面板，首页卡牌动画重新显示（刷新更换后的卡牌）
	private void F_ClosePanel () {
		n_ListUIPanelManager.F_ClearAllListCellFuntion();
		n_ListUIPanelManager.F_SetListUIShowStatus(false);
		n_DetailUIManager.F_SetDetailUIShowStatus(false);
		// This object is deactivated before the card's first-page animation is switched back on.
		gameObject.SetActive(false);
		if (n_CardObj != null && n_CardObj.GetComponent<ZZ_Help_IconButton>() != null){
			n_CardObj.GetComponent<ZZ_Help_IconButton>().n_GuanQia_ShouYe_Anim.gameObject.SetActive(true);
		}
	}
}
