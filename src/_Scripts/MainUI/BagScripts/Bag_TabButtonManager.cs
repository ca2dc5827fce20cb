/*
 * Drives the paged bag list. A tab click or the more button requests one page of that type plus a
 * check for the following page, and cells are built only after both replies arrive. The callbacks
 * only set flags; Update then builds or re-sorts cells from BagDB's data array. Switching tabs
 * clears stored data and cells and restarts at page 1, while repeating the same tab appends the
 * next page.
 */
using UnityEngine;

/// <summary>
/// 背包页签管理（武将卡、武器、防具、坐骑、宝物、物品），强化和转生的列表也用这里的类型
/// </summary>
public class Bag_TabButtonManager : MonoBehaviour {
	public enum TabButtonType {
		None = 0,																		//没有类型（强化、转生还未选卡）
		/// <summary>
		/// Null is an alias that shares the value 0 with None.
		/// </summary>
		Null = None,
		Card = 1,																		//武将卡（数值即请求的type）
		Weapon = 2,																		//武器
		Armor = 3,																		//防具
		Mounts = 4,																		//坐骑
		Treatrue = 5,																	//宝物
		Item = 6,																		//物品
		PowerUpCard = 7,																//强化主卡（减6为请求的type）
		PowerUpWeapon = 8,
		PowerUpArmor = 9,
		PowerUpMounts = 10,
		PowerUpTreatrue = 11,
		PowerUpMaterialCard = 12,														//强化素材（减11为请求的type）
		PowerUpMaterialWeapon = 13,
		PowerUpMaterialArmor = 14,
		PowerUpMaterialMounts = 15,
		PowerUpMaterialTreatrue = 16,
		ReBirthCard = 17,																//转生主卡
		ReBirthMaterial = 18,															//转生素材
	}

	public Bag_CreateCellManager n_CreateCellManager;									//背包cell创建
	public UISlicedSprite[] n_TabSpriteArr;												//页签图片：武将卡，武器，防具，坐骑，宝物，物品
	private static readonly string[] n_TabSpriteNameArr = {"Tujian_XT_02_shen2jiang4", "Tujian_XT_02_wuqi", "Tujian_XT_02_fangju", "Tujian_XT_02_zuoqi", "Tujian_XT_02_fabao", "Tujian_XT_02_daoju"};

	private DBManager n_DBManager;														//数据管理
	private TabButtonType n_LastTabButtonType = TabButtonType.None;						//当前页签
	private int n_DataIndex = 0;														//当前请求的页数
	private string n_PostValueStar = "1,2,3,4,5";										//星级
	private string n_PostValueOrder = "2";												//排序
	private string n_PostValueType = "1";												//类型
	private string n_PostValueField = "1";												//排序字段
	private CustomDelegate.AppDelegate n_DataAppDelegate;								//列表数据回调
	private CustomDelegate.AppDelegate n_CheckAppDelegate;								//下一页检测回调
	private bool n_GetDataStatus = false;												//列表数据返回
	private bool n_GetCheckStatus = false;												//下一页检测返回
	private bool n_SortStatus = false;													//本次请求是排序
	private bool n_CreateCellStatus = false;											//可以创建cell

	/// <summary>
	/// Looks up the DB manager, cell manager and callbacks on first use, so any public entry point
	/// works without earlier setup.
	/// </summary>
	void F_InitScript() {
		if(n_DBManager == null) {
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		if(n_CreateCellManager == null) {
			n_CreateCellManager = GetComponent<Bag_CreateCellManager>();
		}
		if(n_DataAppDelegate == null) {
			n_DataAppDelegate = new CustomDelegate.AppDelegate(F_GetDataFinish);
			n_CheckAppDelegate = new CustomDelegate.AppDelegate(F_GetCheckDataFinish);
		}
	}

	/// <summary>
	/// 设置请求参数（星级，排序，类型，排序字段，页数）
	/// </summary>
	public void F_SetPostValue(string nStar = "1,2,3,4,5", string nOrder = "2", string nType = "1", string nField = "1", string nIndex = "1") {
		n_PostValueStar = nStar;
		n_PostValueOrder = nOrder;
		n_PostValueType = nType;
		n_PostValueField = nField;
		// This stores the page before the requested one because F_ButtonFunction increments before
		// sending, e.g. nIndex "1" gives 0. int.Parse throws on a non-numeric string.
		n_DataIndex = int.Parse(nIndex) - 1;
	}

	string F_GetPostValue(int nIndex) {
		// Builds the query tail. For example, the defaults with page 3 give
		// "&star=1,2,3,4,5&order=2&type=1&field=1&index=3".
		return "&star=" + n_PostValueStar + "&order=" + n_PostValueOrder + "&type=" + n_PostValueType + "&field=" + n_PostValueField + "&index=" + nIndex;
	}

	/// <summary>
	/// 页签切换：换页签时清空列表从第一页开始，同一页签再请求下一页
	/// </summary>
	public void F_ButtonFunction(TabButtonType nButtonType) {
		F_InitScript();
		// A new tab resets to page 0 and clears stored data and cells. The same tab keeps the
		// count, so the increment below asks for the next page.
		if(n_LastTabButtonType != nButtonType) {
			n_DataIndex = 0;
			n_DBManager.m_BagDB.F_ClearDataArr();
			if(n_CreateCellManager != null) {
				n_CreateCellManager.F_ClearAllData();
			}
		}
		n_LastTabButtonType = nButtonType;
		// The enum's numeric value is sent as the request type.
		n_PostValueType = ((int)nButtonType).ToString();
		n_DataIndex++;
		F_ChangeTabSprite();
		F_SendRequest();
	}

	/// <summary>
	/// 更多按钮：请求当前页签的下一页
	/// </summary>
	public void F_MoreButtonFunction() {
		F_ButtonFunction(n_LastTabButtonType);
	}

	/// <summary>
	/// 排序：按排序条件重新请求当前页签的第一页
	/// </summary>
	public void F_SortFunction(string nStar, string nOrder, string nField) {
		F_InitScript();
		F_SetPostValue(nStar, nOrder, ((int)n_LastTabButtonType).ToString(), nField, "1");
		n_DBManager.m_BagDB.F_ClearDataArr();
		// Sorting asks for page 1 directly, without the increment in F_ButtonFunction. Cells are
		// re-sorted by F_SortCell rather than cleared here.
		n_DataIndex = 1;
		n_SortStatus = true;
		F_SendRequest();
	}

	public TabButtonType F_GetCurrentTabType() {
		return n_LastTabButtonType;
	}

	void F_SendRequest() {
		// Both flags are reset so cell building waits for this request's replies.
		n_GetDataStatus = false;
		n_GetCheckStatus = false;
		// Items are fetched without paging parameters, and the next-page check is marked done up
		// front, so one data reply is enough.
		if(n_LastTabButtonType == TabButtonType.Item) {									//物品只有一页
			n_GetCheckStatus = true;
			n_DBManager.m_BagDB.F_SendNetRequest(TabButtonType.Item, "", n_DataAppDelegate);
			return;
		}
		n_DBManager.m_BagDB.F_SendNetRequest(n_LastTabButtonType, F_GetPostValue(n_DataIndex), n_DataAppDelegate);
		// This asks whether page n+1 exists, e.g. after loading page 2 it checks page 3.
		n_DBManager.m_BagDB.F_SendCheckNetDataRequest(F_GetPostValue(n_DataIndex + 1), n_CheckAppDelegate);
	}

	void F_GetDataFinish() {
		n_GetDataStatus = true;
		// Cells become buildable only once both replies are in, whichever arrives second.
		n_CreateCellStatus = n_GetDataStatus && n_GetCheckStatus;
	}

	void F_GetCheckDataFinish() {
		n_GetCheckStatus = true;
		n_CreateCellStatus = n_GetDataStatus && n_GetCheckStatus;
	}

	void Update() {
		if(n_CreateCellStatus) {														//数据和下一页检测都返回后创建cell
			// The flag is cleared before building so each completed request builds only once.
			n_CreateCellStatus = false;
			if(n_SortStatus) {
				n_SortStatus = false;
				n_CreateCellManager.F_SortCell(n_LastTabButtonType, n_DBManager.m_BagDB.F_GetDataArr());
			}
			else {
				n_CreateCellManager.F_CreateCell(n_LastTabButtonType, n_DBManager.m_BagDB.F_GetDataArr());
			}
		}
	}

	/// <summary>
	/// 页签图片：选中的页签换成选中图片
	/// </summary>
	void F_ChangeTabSprite() {
		if(n_TabSpriteArr == null) {
			return;
		}
		for(int i = 0; i < n_TabSpriteArr.Length && i < n_TabSpriteNameArr.Length; i++) {
			if(n_TabSpriteArr[i] != null) {
				// Array index 0 maps to Card (1), so index i is selected when the tab value is
				// i+1. For example, Armor (3) selects index 2.
				bool tSelected = (int)n_LastTabButtonType == i + (int)TabButtonType.Card;
				// The selected sprite name adds "_2" for the first tab and "2" for the others.
				// Unselected tabs use the base name.
				n_TabSpriteArr[i].spriteName = n_TabSpriteNameArr[i] + (tSelected ? (i == 0 ? "_2" : "2") : "");
			}
		}
	}
}
