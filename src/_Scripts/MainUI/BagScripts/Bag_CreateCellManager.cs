/*
 * Builds and maintains the bag screen's scrolling list, with one instantiated cell per data entry
 * under a parent panel, plus an optional "more" button and an empty-list tips button. Callers pass
 * the whole data list each time, and F_CreateCell builds cells only for entries past the count
 * handled by the previous call, so loading more keeps the existing cells. F_SortCell and
 * F_ClearAllData destroy everything and reset that count to zero, so the next build starts from
 * the first entry. F_ReFlashCell updates one item cell in place by mapping its data index to its
 * position in the stored cell list. Cell creation relies on the DBManager reference that Start
 * looks up.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 背包cell创建
/// </summary>
public class Bag_CreateCellManager : MonoBehaviour {
	public GameObject n_CellPraentPanel;												//预设创建对象的父级容器
	public GameObject n_PowerUpCellPrefab;												//武将卡，装备，宝物预设
	public GameObject n_ItemUseCellPrefab;												//物品使用按钮
	public GameObject n_MoveButtonCellPrefab;											//更多按钮预设
	public GameObject n_TipsButtonCellPrefab;											//无数据提示按钮预设
	public UIScrollBar n_ScrollerBar;													//滚动条
	private int n_CurrentCellIndex = 0;													//当前创建的celli下标
	/// <summary>
	/// Holds the data-list count from the last build, not the number of cells, because hidden items
	/// create no cell.
	/// </summary>
	private int n_LastCellIndex = 0;													//上次创建的celli下标
	/// <summary>
	/// Holds only data cells, in creation order; the more button and the tips button are tracked
	/// separately and never stored here.
	/// </summary>
	private ArrayList n_CellArr = new ArrayList();										//存储cell的数组
	private Bag_TabButtonManager.TabButtonType n_LastButtonType = Bag_TabButtonManager.TabButtonType.Card;	//上次创建cell类型
	private GameObject n_MoreButtonCell;												//更多按钮对象
	private GameObject n_TipsButtonCell;												//无数据提示按钮对象
	
	/// <summary>
	/// Cell y position is the panel offset minus index times row height: a card at index 2 sits at
	/// 238 - 2*154 = -70, and an item at index 2 sits at 230 - 2*170 = -110.
	/// </summary>
	private int m_ListItemH = 154; 														//被卡，装备
	private int m_ListPanelH = 238;														//被卡，装备
	private int m_ListPropH = 170;														//物品
	private int m_ListPropPanelH = 230;													//物品

	private DBManager n_DBManager;														//数据管理对象

	/// <summary>
	/// Must run before any build or refresh, since those dereference n_DBManager without checking
	/// it.
	/// </summary>
	void Start () {
		F_InitScript();

		if(n_CellArr == null) {															//创建对象存储数据
			n_CellArr = new ArrayList();
		}
	}
	
	/// <summary>
	/// 初始化数据
	/// </summary>
	void F_InitScript() {
		if(n_DBManager == null) {
			// The lookup runs once; later calls keep the cached component.
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
	}

	/// <summary>
	/// 创建cell对象
	/// </summary>
	/// <param name='nDataType'>
	/// 创建对象的类型
	/// </param>
	/// <param name='nDataArr'>
	/// 数据
	/// </param>
	public void F_CreateCell(Bag_TabButtonManager.TabButtonType nDataType, ArrayList nDataArr = null) {
		// Starting at the previous count means a list that grows from 10 to 20 entries only builds
		// indices 10 to 19. When switching to a different list, call F_ClearAllData first, or the
		// old count is used as the starting index.
		n_CurrentCellIndex = n_LastCellIndex;										 	//保存当前创建的cell下标
		
		// The tips button from a previous tab is removed only when the tab type changes; on the
		// same tab, the null check at build time stops a second one from being added.
		if(n_LastButtonType != nDataType) {												//补充按钮的状态显示
			F_ClearTipsButton();
		}
		n_LastButtonType = nDataType;													//保存当前按钮状态

		if(nDataArr != null) {
			n_LastCellIndex = nDataArr.Count;											//保存最后创建的cell数据
			// The more button is destroyed so that the next build can place a new one below the
			// new last row.
			F_ClearMoreButton();														//创建之间清除更多按钮
			F_CreateIcon(nDataType, nDataArr);											//创建游戏对象
		}
	}

	/// <summary>
	/// 创建图标列表(游戏对象的Prefab只能通过实例化创建，特事情况是null，故直接添加对象到父级对象下创建)
	/// </summary>
	/// <param name='nDataType'>
	/// 创建对象的类型
	/// </param>
	/// <param name='nDataArr'>
	/// 数据
	/// </param>
	void F_CreateIcon(Bag_TabButtonManager.TabButtonType nDataType, ArrayList nDataArr = null) {
		if(nDataArr != null) {															//数据不为空
			// Each entry is cast to the record type matching the tab, so a list whose contents
			// don't match nDataType throws an invalid cast here.
			for(int i = n_CurrentCellIndex; i < nDataArr.Count; i++) {					//创建新的几个对象，保留之前的对象
				GameObject tCellObject = null;
				switch(nDataType) {
				case Bag_TabButtonManager.TabButtonType.Card:							//武将卡
					CardDB.HasHumanCard tHasHumanCardInfo = (CardDB.HasHumanCard)nDataArr[i];
					tCellObject = Instantiate(n_PowerUpCellPrefab, Vector3.zero, Quaternion.identity) as GameObject; //实例化对象
					tCellObject.transform.parent = n_CellPraentPanel.transform;			//设置对象父级
					tCellObject.transform.localPosition = new Vector3(0, m_ListPanelH - i * m_ListItemH, 0); //控制显示位置
					tCellObject.transform.localScale = new Vector3(1, 1, 1);			//设置大小默认为1
					tCellObject.GetComponent<ListItemMgr>().F_SetDataInfo(tHasHumanCardInfo, null, nDataType);	//设置游戏对象的数据
					n_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(tCellObject.GetComponent<ListItemMgr>().img_head, tHasHumanCardInfo.baseInfo.pic, AtlasManager.ImageType.Icon); //设置icon显示类型
					break;
				case Bag_TabButtonManager.TabButtonType.Weapon:							//武器
				case Bag_TabButtonManager.TabButtonType.Armor:							//防具
				case Bag_TabButtonManager.TabButtonType.Mounts:							//坐骑
				case Bag_TabButtonManager.TabButtonType.Treatrue:						//宝物
					CardDB.HasEquCard tHasEquCardInfo = (CardDB.HasEquCard)nDataArr[i];
					tCellObject = Instantiate(n_PowerUpCellPrefab, Vector3.zero, Quaternion.identity) as GameObject; //实例化对象
					tCellObject.transform.parent = n_CellPraentPanel.transform;			//设置对象父级
					tCellObject.transform.localPosition = new Vector3(0, m_ListPanelH - i * m_ListItemH, 0); //控制显示位置
					tCellObject.transform.localScale = new Vector3(1, 1, 1);			//设置大小默认为1
					tCellObject.GetComponent<ListItemMgr>().F_SetDataInfo(null, tHasEquCardInfo, nDataType);	//设置游戏对象的数据
					n_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(tCellObject.GetComponent<ListItemMgr>().img_head, tHasEquCardInfo.baseInfo.pic, AtlasManager.ImageType.Icon); //设置icon显示类型
					break;
				case Bag_TabButtonManager.TabButtonType.Item:							//物品
					PropsDB.hasProps tPropInfo = (PropsDB.hasProps)nDataArr[i];
					// Items with ids in the inclusive range 89024 to 89031 get no cell. Because
					// the position still uses i, later cells keep their row positions as if every
					// entry had a cell.
					if(tPropInfo.id < 89024 || tPropInfo.id > 89031) {					//该范围内的物品不显示
						tCellObject = Instantiate(n_ItemUseCellPrefab, Vector3.zero, Quaternion.identity) as GameObject; //实例化对象
						tCellObject.transform.parent = n_CellPraentPanel.transform;			//设置对象父级
						tCellObject.transform.localPosition = new Vector3(0, m_ListPropPanelH - i * m_ListPropH, 0); //控制显示位置
						tCellObject.transform.localScale = new Vector3(1, 1, 1);			//设置大小默认为1
						tCellObject.GetComponent<ListPropsMgr>().F_SetPropsInfo(tPropInfo.name, tPropInfo.desc, tPropInfo.num, tPropInfo.propBase.pic, tPropInfo.id);	//设置对象数据
						n_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(tCellObject.GetComponent<ListPropsMgr>().img_head, tPropInfo.propBase.pic, AtlasManager.ImageType.Icon); //
					}
					break;
				}
				
				// Only Item entries can leave tCellObject null, which keeps n_CellArr shorter than
				// the data list by the number of hidden items.
				if(tCellObject != null) {												//存储创建的对象
					n_CellArr.Add(tCellObject);
				}
			}

			// A more button is added only when the bag data reports more to load. Its y is 114
			// above the last row: with 5 non-item entries it is -(5-1)*154 + 114 = -502.
			if(n_DBManager.m_BagDB.F_GetCheckListDataStatus() && n_MoreButtonCell == null) { //根据当前列表的状态读取列表数据，当列表还有数据时，添加更多按钮
				n_MoreButtonCell = Instantiate(n_MoveButtonCellPrefab, Vector3.zero, Quaternion.identity) as GameObject; //实例化对象
				n_MoreButtonCell.transform.parent = n_CellPraentPanel.transform;		//设置对象父级
				n_MoreButtonCell.transform.localPosition = new Vector3(0, -(nDataArr.Count - 1) * (nDataType == Bag_TabButtonManager.TabButtonType.Item ? m_ListPropH : m_ListItemH) + 114, 0); //控制显示位置
				n_MoreButtonCell.transform.localScale = new Vector3(1, 1, 1);			//设置大小默认为1
			}
			
			// An empty Card tab gets no tips button; the other tabs get one with a type chosen by
			// the switch below.
			if(nDataArr.Count == 0 && nDataType != Bag_TabButtonManager.TabButtonType.Card && n_TipsButtonCell == null) { //无列表数据时添加提示按钮
				n_TipsButtonCell = Instantiate(n_TipsButtonCellPrefab, Vector3.zero, Quaternion.identity) as GameObject; //实例化对象
				n_TipsButtonCell.transform.parent = n_CellPraentPanel.transform;		//设置对象父级
				n_TipsButtonCell.transform.localScale = Vector3.one;					//设置大小默认为1
				n_TipsButtonCell.transform.localPosition = new Vector3(0, 20, -62);		//控制显示位置
				n_TipsButtonCell.GetComponent<NoItemTipsButtonManager>().F_SetSupportButtonFunctionStatus(true); //设置提示按钮的显示及交互事件为武将
				switch(nDataType) {														//设置提示对象的类型
				case Bag_TabButtonManager.TabButtonType.Weapon:
				case Bag_TabButtonManager.TabButtonType.Armor:
				case Bag_TabButtonManager.TabButtonType.Mounts:
					n_TipsButtonCell.GetComponent<NoItemTipsButtonManager>().F_SetButtonType(NoItemTipsButtonManager.ButtonType.EquButton); //设置按钮类型
					break;
				case Bag_TabButtonManager.TabButtonType.Treatrue:
					n_TipsButtonCell.GetComponent<NoItemTipsButtonManager>().F_SetButtonType(NoItemTipsButtonManager.ButtonType.Treatrue); //设置按钮类型
					break;
				case Bag_TabButtonManager.TabButtonType.Item:
					n_TipsButtonCell.GetComponent<NoItemTipsButtonManager>().F_SetButtonType(NoItemTipsButtonManager.ButtonType.ItemButton); //设置按钮类型
					break;
				}
			}
		}
	}

	/// <summary>
	/// 清除更多按钮
	/// </summary>
	void F_ClearMoreButton() {
		if(n_MoreButtonCell != null) {
			Destroy(n_MoreButtonCell);
			n_MoreButtonCell = null;
		}
	}

	/// <summary>
	/// 清除所有cell
	/// </summary>
	void F_ClearAllCell() {
		if(n_CellArr != null) {															//销毁所有游戏创建的对象
			// The stored objects are destroyed while the list is walked, and only afterwards is
			// the list cleared, so indexing stays valid during the loop.
			for(int i = 0; i < n_CellArr.Count; i++) {
				GameObject tCellObject = (GameObject)n_CellArr[i];
				Destroy(tCellObject);
			}
			n_CellArr.Clear();
		}
	}

	/// <summary>
	/// 清楚无货品提示按钮
	/// </summary>
	public void F_ClearTipsButton() {
		if(n_TipsButtonCell != null) {													//清楚无数据提示按钮
			Destroy(n_TipsButtonCell);
			n_TipsButtonCell = null;
		}
	}

	/// <summary>
	/// 清除所有对象
	/// </summary>
	public void F_ClearAllData() {
		F_ClearAllCell();																//清楚所有cell
		F_ClearMoreButton();															//清除更多按钮
		F_ClearTipsButton();															//清除无数据提示按钮
		// Zeroing both indices makes the next F_CreateCell or F_SortCell build from the first
		// entry.
		n_CurrentCellIndex = 0;															//重设当前cell下标
		n_LastCellIndex = 0;															//重设上次cell下标
	}

	/// <summary>
	/// 排序cell
	/// </summary>
	/// <param name='nDataType'>
	/// 创建类型
	/// </param>
	/// <param name='nDataArr'>
	/// 传入已经排好的数据
	/// </param>
	public void F_SortCell(Bag_TabButtonManager.TabButtonType nDataType, ArrayList nDataArr = null) {
		// F_ClearAllData zeroes both indices right after this, so the rebuild always starts from
		// entry 0 of the sorted list.
		n_CurrentCellIndex = n_LastCellIndex;											//保存当前创建的cell下标
		// The scroll bar goes back to the top before the cells are replaced, so the rebuilt list
		// is shown from its first row.
		n_ScrollerBar.scrollValue = 0;													//设置滚动条到顶部
		F_ClearAllData();																//清除所有创建的数据
		
		n_LastButtonType = nDataType;													//保存按钮当前的类型

		if(nDataArr != null) {
			n_LastCellIndex = nDataArr.Count;											//保存最后创建的cell数据
			F_CreateIcon(nDataType, nDataArr);											//重新创建游戏对象
		}
	}
	
	/// <summary>
	/// 刷新单独的cell
	/// </summary>
	/// <param name='ID'>
	/// 物品ID
	/// </param>
	public void F_ReFlashCell(long ID) {
		int tIndex = -1;
		// The item index dictionary is keyed by the ID as a string; an unknown ID leaves tIndex at
		// -1 and nothing is refreshed.
		if( n_DBManager.m_BagDB.F_GetItemDataIndexDic().ContainsKey(ID.ToString())   ){
			tIndex =  n_DBManager.m_BagDB.F_GetItemDataIndexDic()[ID.ToString()];
		}
		
		// Every entry is cast to an item record below, so this refresh assumes the bag data
		// currently holds the Item list.
		var tDataArr = n_DBManager.m_BagDB.F_GetDataArr();
		if(tIndex != -1 && tIndex < tDataArr.Count){
			PropsDB.hasProps tPropInfo = (PropsDB.hasProps)tDataArr[tIndex]; //获取改变对象的数据
			int tCellIndex = tIndex;
			// Each hidden item before the target shifts its cell back by one: data index 5 with
			// two hidden ids among indices 0 to 4 maps to n_CellArr[3].
			for(int i = 0; i < tIndex; i++) {											//跳过不显示的物品
				PropsDB.hasProps tSkipInfo = (PropsDB.hasProps)tDataArr[i];
				if(tSkipInfo.id >= 89024 && tSkipInfo.id <= 89031) {
					tCellIndex--;
				}
			}
			// A hidden target has no cell, and the bound check skips indices that the stored cells
			// don't reach.
			if((tPropInfo.id < 89024 || tPropInfo.id > 89031) && tCellIndex < n_CellArr.Count) {
				GameObject tGameObject = n_CellArr[tCellIndex] as GameObject; 			//获取改变的对象
				// Only the cell's text and count data are reset; its position and its icon atlas
				// are left as they were.
				tGameObject.GetComponent<ListPropsMgr>().F_SetPropsInfo(tPropInfo.name, tPropInfo.desc, tPropInfo.num, tPropInfo.propBase.pic, tPropInfo.id); //设置对象数据
			}
		}
	}
}
