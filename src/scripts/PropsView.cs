/*
 * Shows a scrolling list of owned cards, equipment, treasures or props in one tab at a time, and
 * fills a picker list when the screen is used to choose a main card or materials. initView reads
 * the view mode from PlayerPrefs, hides and moves buttons, then fakes the first tab click. Each
 * tab click clears the panel and rebuilds the list from DBManager queries, a page at a time. A
 * "more" row grows the page limits and appends the next page; search results swap in a stored SQL
 * fragment. Props changes arrive through the event handler only while the props tab is open.
 */
using System.Collections;
using UnityEngine;

public class PropsView : EventHandler
{
	/// <summary>
	/// Tab buttons, one per EM_TabSel value; initView hides or moves some of them per view mode,
	/// and the sprite swaps below only touch the ones still active.
	/// </summary>
	public GameObject Tab_Btn_SJ;
	public GameObject Tab_Btn_WQ;
	public GameObject Tab_Btn_FJ;
	public GameObject Tab_Btn_ZQ;
	public GameObject Tab_Btn_BW;
	public GameObject Tab_Btn_DJ;

	/// <summary>
	/// Scroll panel that owns every generated row; all its children are destroyed on each rebuild.
	/// </summary>
	public GameObject ListPanel;
	public GameObject Btn_paiXu; // 排序button
	public GameObject Btn_selOk; // 选择button
	public GameObject Btn_selCancel; // 选择button
	public GameObject Lab_RongLiang; // 物品容量
	public GameObject Lab_RLStr; // 物品容量
	public GameObject Pre_GengDuoItem; // 更多按钮预设
	public GameObject Pre_MutilUseItem; // 多选按钮预设
	public GameObject Pre_QiangHuaItem; // 强化按钮预设
	public GameObject Pre_UseCardItem; // 使用按钮预设
	public GameObject Pre_WuPinItem; // 物品按钮预设
	public GameObject Pre_NoneItem;
	public UnderBarNew UnderBar;
	
	/// <summary>
	/// Page sizes: the Temp counters start at these values and grow by them on each "more" click,
	/// so with 10 the limits go 10, 20, 30.
	/// </summary>
	int m_ListCardMaxCount = 10; // 初始化排列的卡牌数
	int m_TempMaxCardCount = 10; // 临时的卡牌最大数
	int m_ListItemMaxCount = 10; // 初始化排列的武器、物品、坐骑、法宝等数
	int m_TempMaxItemCount = 10; // 临时的武器、物品、坐骑、法宝等最大数
	/// <summary>
	/// Row spacing and top offsets: card row n sits at y = 238 - n*154 (n=2 gives -70), prop row n
	/// at y = 230 - n*170.
	/// </summary>
	private int m_ListItemH = 154; // 物品列表元素排列高度
	private int m_ListPropH = 170; // 道具列表元素排列高度
	private int m_ListPanelH = 238; // 物品列表排列面板高度
	private int m_ListPropPanelH = 230; // 道具列表排列面板高度

	// Tab btn 类型
	private enum EM_TabSel
	{
		/// <summary>
		/// Values start at 10, so the field's default 0 matches no tab; the first tab click
		/// therefore always clears the search flag.
		/// </summary>
		ShenJiang = 10,
		WuQi,
		FangJu,
		ZuoQi,
		BaoWu,
		DaoJu,
	}
	private EM_TabSel m_selTabBtnId; // tab按钮选择
	/// <summary>
	/// Rows added so far; also the index of the next row, used for its name "CardItem"+n and its y
	/// position, and the index the next page starts fetching from.
	/// </summary>
	private int m_ListItemNum = 0; // 物品排列数
	private EM_SHOWINFO m_viewType; // 界面显示类型（已拥有的卡牌 或 选择的卡牌）
	private DBManager m_DBManager; // 数据管理类
	private AlertMgr m_EventManager; // 提示框控制通用类

	/// <summary>
	/// Set only by CallBack_Seach; kept while the same tab is clicked again, cleared when a
	/// different tab is clicked.
	/// </summary>
	private bool m_isSeach = false;// 是否是搜索的标志
	private string m_seachSql; // 搜索的sql语句
	/// <summary>
	/// Style handed to the empty-list row; the list builders set it per query case before calling
	/// AddNoneBtnInPanel.
	/// </summary>
	private NoneItemBtn.EM_NoneItemStyle m_seachStyle;

	/// <summary>
	/// Filled only by AddSelMainCardItemInPanel and emptied by F_SelectCardInitData.
	/// </summary>
	private ArrayList n_ItemArray = null;
	/// <summary>
	/// Created once in F_MultipleSelCardInitData and reused for later requests.
	/// </summary>
	private CustomDelegate.AppDelegate n_AppDelegate = null;
	/// <summary>
	/// Raised by the bag request callback and consumed once by Update.
	/// </summary>
	private bool Is_app = false;
	
	void Start ()
	{
		// F_SelectCardInitData may already have looked up the DBManager before Start runs, so the
		// lookup only happens when the field is still null.
		if (m_DBManager == null)
		{
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();	
		}
		m_EventManager = GameObject.FindGameObjectWithTag ("EventManager").GetComponent<AlertMgr> (); // 消息提示管理者

		// Capacity label text comes from DBManager's string lookup by id.
		Lab_RongLiang.GetComponent<UILabel>().text = m_DBManager.F_GetStrById(504);
		if (null == n_ItemArray)
		{
			n_ItemArray = new ArrayList();
		}
		// Runs last so both managers and the row array exist before the first list is built.
		initView();
	}

	// 初始化卡牌列表
	void OnTabBtnClick_SJ()
	{
		// Re-clicking the same tab keeps an active search; CallBack_Seach depends on this to
		// rebuild the current tab with its filter.
		if (m_selTabBtnId != EM_TabSel.ShenJiang)
		{
			m_isSeach = false;
		}
		// Clearing resets the row counter and page limits, so the list always rebuilds from index
		// 0.
		CleanCardItemInPanel();
		Tab_Btn_selected_effect(false);
		m_selTabBtnId = EM_TabSel.ShenJiang;
		m_TempMaxItemCount = m_ListItemMaxCount;
		m_TempMaxCardCount = m_ListCardMaxCount;
		Tab_Btn_selected_effect(true);
		AddHumCardInList();
		// Hides the sort button only for props and unregisters the PropsChange event for every
		// non-props tab.
		isShowPropsList(false);
	}
	void OnTabBtnClick_WQ()
	{
		if (m_selTabBtnId != EM_TabSel.WuQi)
		{
			m_isSeach = false;
		}
		CleanCardItemInPanel();
		Tab_Btn_selected_effect(false);
		m_selTabBtnId = EM_TabSel.WuQi;
		m_TempMaxItemCount = m_ListItemMaxCount;
		m_TempMaxCardCount = m_ListCardMaxCount;
		Tab_Btn_selected_effect(true);
		AddEquCardInList();
		isShowPropsList(false);
	}
	void OnTabBtnClick_FJ()
	{
		if (m_selTabBtnId != EM_TabSel.FangJu)
		{
			m_isSeach = false;
		}
		CleanCardItemInPanel();
		Tab_Btn_selected_effect(false);
		m_selTabBtnId = EM_TabSel.FangJu;
		m_TempMaxItemCount = m_ListItemMaxCount;
		m_TempMaxCardCount = m_ListCardMaxCount;
		Tab_Btn_selected_effect(true);
		AddEquCardInList();
		isShowPropsList(false);
	}
	void OnTabBtnClick_ZQ()
	{
		if (m_selTabBtnId != EM_TabSel.ZuoQi)
		{
			m_isSeach = false;
		}
		CleanCardItemInPanel();
		Tab_Btn_selected_effect(false);
		m_selTabBtnId = EM_TabSel.ZuoQi;
		m_TempMaxItemCount = m_ListItemMaxCount;
		m_TempMaxCardCount = m_ListCardMaxCount;
		Tab_Btn_selected_effect(true);
		AddEquCardInList();
		isShowPropsList(false);
	}
	void OnTabBtnClick_BW()
	{
		if (m_selTabBtnId != EM_TabSel.BaoWu)
		{
			m_isSeach = false;
		}
		CleanCardItemInPanel();
		Tab_Btn_selected_effect(false);
		m_selTabBtnId = EM_TabSel.BaoWu;
		m_TempMaxItemCount = m_ListItemMaxCount;
		m_TempMaxCardCount = m_ListCardMaxCount;
		Tab_Btn_selected_effect(true);
		AddEquCardInList();
		isShowPropsList(false);
	}

	void OnTabBtnClick_DJ()
	{
		if (m_selTabBtnId != EM_TabSel.DaoJu)
		{
			m_isSeach = false;
		}
		CleanCardItemInPanel();
		Tab_Btn_selected_effect(false);
		m_selTabBtnId = EM_TabSel.DaoJu;
		m_TempMaxItemCount = m_ListItemMaxCount;
		m_TempMaxCardCount = m_ListCardMaxCount;
		Tab_Btn_selected_effect(true);
		// Only tab that lists props and registers for PropsChange, so HandleEventMsg rebuilds this
		// list while it stays open.
		AddPropsItemInList();
		isShowPropsList(true);
	}

	// 添加武将卡牌列表
	private void AddHumCardInList()
	{
		// 战斗界面添加武将卡牌
		if (GameObject.FindGameObjectWithTag("DataManager") == null) 
		{
			// long.Parse throws FormatException on a non-numeric stored string; the "-1" default
			// is used when the key is missing.
			long CardID = long.Parse(PlayerPrefs.GetString("UseCardId", "-1"));
			int num = 0;
			
			// The view mode and the isQiangHua flag (default 1) pick one of four queries; the same
			// choice is repeated inside the loop so the count and the per-index fetch come from
			// the same query.
			if (m_viewType == EM_SHOWINFO.selMainCard && PlayerPrefs.GetInt("isQiangHua", 1) == 0) // 转生用的卡牌
			{
				
				if (m_isSeach)
				{
					num = m_DBManager.m_CardDB.F_GetLvMaxGreatThanStartCardNum(3, m_seachSql);
				}
				else 
				{
					num = m_DBManager.m_CardDB.F_GetLvMaxGreatThanStartCardNum(3, "");
				}
				m_seachStyle = NoneItemBtn.EM_NoneItemStyle.SJ_NoneZS;

			} 
			else if (m_viewType == EM_SHOWINFO.selUseCard_hum && PlayerPrefs.GetInt("isQiangHua", 1) == 0) // 转生素材卡牌
			{
				if (m_isSeach)
				{
					num = m_DBManager.m_CardDB.F_GetSameHumCardNumForZS(CardID, m_seachSql);
				}
				else
				{
					// Without a search, materials are counted only when a main card id is stored
					// and the next rebirth level (ReLifeTime + 1) needs more than zero cards;
					// otherwise num stays 0 and the empty row is shown.
					long _CardId = long.Parse(PlayerPrefs.GetString("UseCardId", "-1"));
					if (_CardId != -1)
					{
						CardDB.HasHumanCard _mainCard = m_DBManager.m_CardDB.F_GetHumCardById(_CardId);
						int need = m_DBManager.m_ConfigDB.m_ReLifeConfig.F_GetStartZSNeedCard(
							_mainCard.baseInfo.start, _mainCard.ReLifeTime + 1);
						if (need > 0)
						{
							num = m_DBManager.m_CardDB.F_GetSameHumCardNumForZS(CardID, "");
						} else {
							num = 0;
							Debug.Log("转生不能用卡牌");
						}
					}
				}
				m_seachStyle = NoneItemBtn.EM_NoneItemStyle.SJ_NoneZSXianJi;
				
			} 
			else if (m_viewType == EM_SHOWINFO.selUseCard_hum && PlayerPrefs.GetInt("isQiangHua", 1) == 1) // 强化材料
			{
				if (m_isSeach)
				{
					num = m_DBManager.m_CardDB.F_GetCanUseCardNumForQH(CardID, m_seachSql);
				}
				else 
				{
					num = m_DBManager.m_CardDB.F_GetCanUseCardNumForQH(CardID, "");
				}
				m_seachStyle = NoneItemBtn.EM_NoneItemStyle.SJ_NoneXianJi;
			} 
			else 
			{
				// This last case leaves m_seachStyle unchanged, so an empty result shows whichever
				// style was set last.
				if (m_isSeach)
				{
					num = m_DBManager.m_CardDB.F_GetHumCardNum(m_seachSql);
				}
				else 
				{
					num = m_DBManager.m_CardDB.F_GetHumCardNum("");
				}
			}
			
			// Dragging is enabled only for four or more results, counted in total rather than on
			// the current page.
			checkCanDragPanel(num);

			if (num <= 0)
			{
				AddNoneBtnInPanel();
			}
			else
			{
				// Fetches one page: starting at the rows already added and stopping at the page
				// limit or the result count. With num=23 and page 10, the first call adds 0–9, the
				// next 10–19 and the third stops at i=23.
				for (int i=m_ListItemNum; i<m_TempMaxCardCount; i++)
				{
					if (i<num)
					{
						CardDB.HasHumanCard _data;
						if (m_viewType == EM_SHOWINFO.selMainCard && PlayerPrefs.GetInt("isQiangHua", 1) == 0) // 转生用的卡牌
						{
							if (m_isSeach)
							{
								_data = (CardDB.HasHumanCard)m_DBManager.m_CardDB.F_GetLvMaxStartHumCardByIndex(i, 3, m_seachSql);
							}
							else 
							{
								_data = (CardDB.HasHumanCard)m_DBManager.m_CardDB.F_GetLvMaxStartHumCardByIndex(i, 3, "");
							}
						} 
						else if (m_viewType == EM_SHOWINFO.selUseCard_hum && PlayerPrefs.GetInt("isQiangHua", 1) == 0) // 转生素材卡牌
						{
							if (m_isSeach)
							{
								_data = (CardDB.HasHumanCard)m_DBManager.m_CardDB.F_GetSameHumCardForZS(i, CardID, m_seachSql);
							}
							else 
							{
								_data = (CardDB.HasHumanCard)m_DBManager.m_CardDB.F_GetSameHumCardForZS(i, CardID, "");
							}
						} 
						else if (m_viewType == EM_SHOWINFO.selUseCard_hum && PlayerPrefs.GetInt("isQiangHua", 1) == 1) // 强化材料
						{
							if (m_isSeach)
							{
								_data = (CardDB.HasHumanCard)m_DBManager.m_CardDB.F_GetCanUseHumCardForQH(i, CardID, m_seachSql);
							}
							else 
							{
								_data = (CardDB.HasHumanCard)m_DBManager.m_CardDB.F_GetCanUseHumCardForQH(i, CardID, "");
							}
						} 
						else 
						{
							if (m_isSeach)
							{
								_data = (CardDB.HasHumanCard)m_DBManager.m_CardDB.F_GetHumCardByIndex(i, m_seachSql);
							}
							else 
							{
								_data = (CardDB.HasHumanCard)m_DBManager.m_CardDB.F_GetHumCardByIndex(i, "");
							}
						}
						
						if (_data != null)
						{
							// listInfo adds no row, so m_ListItemNum does not advance for it.
							switch (m_viewType)
							{
							case EM_SHOWINFO.hasInfo:
								AddCardItemInPanel(_data.id, _data.CardName, _data.baseInfo.start, _data.level, _data.baseInfo.pic);
								break;
								
							case EM_SHOWINFO.listInfo:
								break;
								
							case EM_SHOWINFO.selMainCard:
								AddSelMainCardItemInPanel(_data.id, _data.CardName, _data.baseInfo.start, _data.level, _data.baseInfo.pic);
								break;
								
							case EM_SHOWINFO.selUseCard_hum:
								AddSelMutilCardItemInPanel(_data.id, _data.CardName, _data.baseInfo.start, _data.level, _data.baseInfo.pic);
								break;
							}
						}	
					}
					else
					{
						break;
					}
				}


				// The "more" row appears only while rows added are fewer than the result count; at
				// 23 of 23 it is not added.
				if (m_ListItemNum < num)
				{
					AddMoreBtnInPanel();
				}
			}
		}
		else
		{
			FirstPowerUpFightUIManager fight = GameObject.FindGameObjectWithTag("DataManager").GetComponent<FirstPowerUpFightUIManager>();
			if (fight == null)
			{
				// This branch parses the stored id as int, not long, and leaves the drag state as
				// it was.
				int CardID = int.Parse(PlayerPrefs.GetString("UseCardId", "-1"));
				int num = 0;
				
				if (m_viewType == EM_SHOWINFO.selMainCard && PlayerPrefs.GetInt("isQiangHua", 1) == 0) // 转生用的卡牌
				{
					
					if (m_isSeach)
					{
						num = m_DBManager.m_CardDB.F_GetLvMaxGreatThanStartCardNum(3, m_seachSql);
					}
					else 
					{
						num = m_DBManager.m_CardDB.F_GetLvMaxGreatThanStartCardNum(3, "");
					}
					m_seachStyle = NoneItemBtn.EM_NoneItemStyle.SJ_NoneZS;
					
				} 
				else if (m_viewType == EM_SHOWINFO.selUseCard_hum && PlayerPrefs.GetInt("isQiangHua", 1) == 0) // 转生素材卡牌
				{
					if (m_isSeach)
					{
						num = m_DBManager.m_CardDB.F_GetSameHumCardNumForZS(CardID, m_seachSql);
					}
					else
					{
						num = m_DBManager.m_CardDB.F_GetSameHumCardNumForZS(CardID, "");
					}
					m_seachStyle = NoneItemBtn.EM_NoneItemStyle.SJ_NoneZSXianJi;
					
				} 
				else if (m_viewType == EM_SHOWINFO.selUseCard_hum && PlayerPrefs.GetInt("isQiangHua", 1) == 1) // 强化材料
				{
					if (m_isSeach)
					{
						num = m_DBManager.m_CardDB.F_GetCanUseCardNumForQH(CardID, m_seachSql);
					}
					else 
					{
						num = m_DBManager.m_CardDB.F_GetCanUseCardNumForQH(CardID, "");
					}
					m_seachStyle = NoneItemBtn.EM_NoneItemStyle.SJ_NoneXianJi;
				} 
				else 
				{
					if (m_isSeach)
					{
						num = m_DBManager.m_CardDB.F_GetHumCardNum(m_seachSql);
					}
					else 
					{
						num = m_DBManager.m_CardDB.F_GetHumCardNum("");
					}
				}
				
				if (num <= 0)
				{
					AddNoneBtnInPanel();
				}
				else
				{
					for (int i=m_ListItemNum; i<m_TempMaxCardCount; i++)
					{
						if (i<num)
						{
							CardDB.HasHumanCard _data;
							if (m_viewType == EM_SHOWINFO.selMainCard && PlayerPrefs.GetInt("isQiangHua", 1) == 0) // 转生用的卡牌
							{
								if (m_isSeach)
								{
									_data = (CardDB.HasHumanCard)m_DBManager.m_CardDB.F_GetLvMaxStartHumCardByIndex(i, 3, m_seachSql);
								}
								else 
								{
									_data = (CardDB.HasHumanCard)m_DBManager.m_CardDB.F_GetLvMaxStartHumCardByIndex(i, 3, "");
								}
							} 
							else if (m_viewType == EM_SHOWINFO.selUseCard_hum && PlayerPrefs.GetInt("isQiangHua", 1) == 0) // 转生素材卡牌
							{
								if (m_isSeach)
								{
									_data = (CardDB.HasHumanCard)m_DBManager.m_CardDB.F_GetSameHumCardForZS(i, CardID, m_seachSql);
								}
								else 
								{
									_data = (CardDB.HasHumanCard)m_DBManager.m_CardDB.F_GetSameHumCardForZS(i, CardID, "");
								}
							} 
							else if (m_viewType == EM_SHOWINFO.selUseCard_hum && PlayerPrefs.GetInt("isQiangHua", 1) == 1) // 强化材料
							{
								if (m_isSeach)
								{
									_data = (CardDB.HasHumanCard)m_DBManager.m_CardDB.F_GetCanUseHumCardForQH(i, CardID, m_seachSql);
								}
								else 
								{
									_data = (CardDB.HasHumanCard)m_DBManager.m_CardDB.F_GetCanUseHumCardForQH(i, CardID, "");
								}
							} 
							else 
							{
								if (m_isSeach)
								{
									_data = (CardDB.HasHumanCard)m_DBManager.m_CardDB.F_GetHumCardByIndex(i, m_seachSql);
								}
								else 
								{
									_data = (CardDB.HasHumanCard)m_DBManager.m_CardDB.F_GetHumCardByIndex(i, "");
								}
							}
							
							if (_data != null)
							{
								switch (m_viewType)
								{
								case EM_SHOWINFO.hasInfo:
									AddCardItemInPanel(_data.id, _data.CardName, _data.baseInfo.start, _data.level, _data.baseInfo.pic);
									break;
									
								case EM_SHOWINFO.listInfo:
									break;
									
								case EM_SHOWINFO.selMainCard:
									AddSelMainCardItemInPanel(_data.id, _data.CardName, _data.baseInfo.start, _data.level, _data.baseInfo.pic);
									break;
									
								case EM_SHOWINFO.selUseCard_hum:
									AddSelMutilCardItemInPanel(_data.id, _data.CardName, _data.baseInfo.start, _data.level, _data.baseInfo.pic);
									break;
								}
							}
						}
						else
						{
							break;
						}
					}
					
					
					if (m_ListItemNum < num)
					{
						AddMoreBtnInPanel();
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds one page of weapon, armour, mount or treasure cards for the current tab, in the same
	/// paged way as the general cards.
	/// </summary>
	private void AddEquCardInList()
	{
		long CardID = long.Parse(PlayerPrefs.GetString("UseCardId", "-1"));
		int num = 0;

		// 武器、防具、坐骑、宝物界面添加卡牌
		EM_ZBStyle emStyle = EM_ZBStyle.WuQi;
		// Maps the tab to the equipment style; BaoWu maps to FaBao, and any other tab keeps the
		// WuQi default.
		switch (m_selTabBtnId)
		{
			case EM_TabSel.WuQi:
				emStyle = EM_ZBStyle.WuQi;
				break;
			case EM_TabSel.FangJu:
				emStyle = EM_ZBStyle.FangJu;
				break;
			case EM_TabSel.ZuoQi:
				emStyle = EM_ZBStyle.ZuoQi;
				break;
			case EM_TabSel.BaoWu:
				emStyle = EM_ZBStyle.FaBao;
				break;
		}
		
		// Both upgrade picker modes use the same material query and differ only in view mode;
		// every other mode lists all owned items of the style.
		if (m_viewType == EM_SHOWINFO.selUseCard_equ && PlayerPrefs.GetInt("isQiangHua", 1) == 1) // 强化装备界面
		{	
				if (m_isSeach)
				{
					num = m_DBManager.m_CardDB.F_GetCanUseEquCardNumForQH(CardID, emStyle, m_seachSql);
				}
				else 
				{	
					num = m_DBManager.m_CardDB.F_GetCanUseEquCardNumForQH(CardID, emStyle, "");
				}
		} 
		else if (m_viewType == EM_SHOWINFO.selUseCard_faBao && PlayerPrefs.GetInt("isQiangHua", 1) == 1) // 强化法宝界面
		{	
			if (m_isSeach)
			{
				num = m_DBManager.m_CardDB.F_GetCanUseEquCardNumForQH(CardID, emStyle, m_seachSql);
			}
			else 
			{	
				num = m_DBManager.m_CardDB.F_GetCanUseEquCardNumForQH(CardID, emStyle, "");
			}
		} 
		else 
		{
			if (m_isSeach)
			{
				num = m_DBManager.m_CardDB.F_GetEquCardNum(emStyle, m_seachSql);
			}
			else 
			{	
				num = m_DBManager.m_CardDB.F_GetEquCardNum(emStyle, "");
			}
		}

		checkCanDragPanel(num);

		if (num <= 0)
		{
			m_seachStyle = NoneItemBtn.EM_NoneItemStyle.EQU;
			AddNoneBtnInPanel();
		}
		else
		{
			// No break here: once i reaches num the remaining iterations just skip, with the same
			// result as the card loop.
			for (int i=m_ListItemNum; i<m_TempMaxItemCount; i++)
			{
				if (i<num)
				{
					CardDB.HasEquCard _data;
					// Must match the counting choice above, or the indices would point into a
					// different result set.
					if ((m_viewType == EM_SHOWINFO.selUseCard_equ || m_viewType == EM_SHOWINFO.selUseCard_faBao) && PlayerPrefs.GetInt("isQiangHua", 1) == 1) // 强化装备或法宝界面
					{
						if (m_isSeach)
						{
							_data = (CardDB.HasEquCard)m_DBManager.m_CardDB.F_GetCanUseEquCardForQH(i, CardID, emStyle, m_seachSql);
						}
						else 
						{
							_data = (CardDB.HasEquCard)m_DBManager.m_CardDB.F_GetCanUseEquCardForQH(i, CardID, emStyle, "");
						}
					} 
					else 
					{
						if (m_isSeach)
						{
							_data = (CardDB.HasEquCard)m_DBManager.m_CardDB.F_GetEquCardByIndex(i, emStyle, m_seachSql);
						}
						else 
						{	
							_data = (CardDB.HasEquCard)m_DBManager.m_CardDB.F_GetEquCardByIndex(i, emStyle, "");
						}
					}
					
					if (_data != null)
					{
						switch (m_viewType)
						{
						case EM_SHOWINFO.hasInfo:
							AddCardItemInPanel(_data.id, _data.CardName, _data.baseInfo.start, _data.level, _data.baseInfo.pic);
							break;
							
						case EM_SHOWINFO.listInfo:
							break;
							
						case EM_SHOWINFO.selMainCard:
							AddSelMainCardItemInPanel(_data.id, _data.CardName, _data.baseInfo.start, _data.level, _data.baseInfo.pic);
							break;
							
						// Both picker modes add multi-select rows.
						case EM_SHOWINFO.selUseCard_equ:
							AddSelMutilCardItemInPanel(_data.id, _data.CardName, _data.baseInfo.start, _data.level, _data.baseInfo.pic);
							break;
							
						case EM_SHOWINFO.selUseCard_faBao:
							AddSelMutilCardItemInPanel(_data.id, _data.CardName, _data.baseInfo.start, _data.level, _data.baseInfo.pic);
							break;
						}
					}
				}
			}

			
			if (m_ListItemNum < num)
			{
				AddMoreBtnInPanel();
			}
		}
	}

	/// <summary>
	/// Lists every owned prop type at once, starting at index 0; the page counters are not used,
	/// and no "more" row is added.
	/// </summary>
	private void AddPropsItemInList()
	{
		// Count of owned prop types, which is also the upper bound for the index lookup.
		int num = m_DBManager.m_PropsDB.F_GetAllHasPropsType();

		checkCanDragPanel(num);

		if (num <= 0)
		{
			m_seachStyle = NoneItemBtn.EM_NoneItemStyle.Props;
			AddNoneBtnInPanel();
		}
		else
		{
			for (int i=0; i<num; i++)
			{
				PropsDB.hasProps _data = m_DBManager.m_PropsDB.F_GetPropInfoByIndex(i);
				if (_data != null)
				{
					// 添加列表
					AddPropsItemInPanel(_data.id, _data.name, _data.num, _data.desc, _data.propBase.pic);
				}
			}
		}
	}

	// 清空卡牌列表
	private void CleanCardItemInPanel()
	{
		// Resets the paging state before destroying rows, so any builder called next starts a
		// fresh first page.
		m_ListItemNum = 0;
		m_TempMaxItemCount = m_ListItemMaxCount;
		m_TempMaxCardCount = m_ListCardMaxCount;
		// Unity returns the panel's own Transform first, which is why the loop starts at 1 and the
		// panel itself survives.
		Transform[] _trans = ListPanel.GetComponentsInChildren<Transform>();

		for (int i=1; i<_trans.Length; i++)
		{
			// Destroy takes effect at the end of the frame, so the old rows still exist while new
			// ones are created in the same call.
			Destroy (_trans[i].gameObject);
		}
		// Scrolls back to the top so a new list is not shown at the previous offset.
		ListPanel.GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 0;
	}
	
	// 添加获取更多按钮
	public void AddMoreBtnInPanel()
	{
		// The name "MoreItemBtn" is what OnMoreBtnClick looks up to remove this row.
		GameObject cardItem = (GameObject)Instantiate(Pre_GengDuoItem);
		cardItem.name = "MoreItemBtn";
		cardItem.transform.parent = ListPanel.transform;  
		// Placed below the last row: with 10 rows, y = 238 - (10*154 - 30) = -1272.
		cardItem.transform.localPosition = new Vector3(0, m_ListPanelH - (m_ListItemNum * m_ListItemH - 30),0);
		cardItem.transform.localScale = new Vector3(1,1,1);
		// Routes the button's click message to this object, where OnMoreBtnClick handles it.
		cardItem.GetComponent<UIButtonMessage>().target = this.gameObject;
	}

	private void AddNoneBtnInPanel()
	{
		GameObject cardItem = (GameObject)Instantiate(Pre_NoneItem);
		cardItem.name = "NoneItemBtn";
		cardItem.transform.parent = ListPanel.transform;  
		// Sits at the panel origin, since it is the only row when the list is empty.
		cardItem.transform.localPosition = new Vector3(0, 0);
		cardItem.transform.localScale = new Vector3(1,1,1);

		NoneItemBtn _NoneItemBtn = cardItem.GetComponent<NoneItemBtn>();
		// Style set by the list builder decides what the empty row shows.
		_NoneItemBtn.F_SetNoneInfo(m_seachStyle);
	}

	private void OnMoreBtnClick ()
	{
		// Removes the old "more" row; the builder adds a new one at the new bottom if rows remain.
		Transform moreBtn = ListPanel.transform.Find("MoreItemBtn");
		if (moreBtn != null)
		{
			Destroy(moreBtn.gameObject);
		}
		// Both limits grow by one page; the builder then starts at m_ListItemNum, so only the next
		// page is fetched and appended.
		m_TempMaxItemCount += m_ListItemMaxCount;
		m_TempMaxCardCount += m_ListCardMaxCount;
		// Any tab other than ShenJiang and DaoJu is an equipment tab, so default goes to the
		// equipment builder.
		switch (m_selTabBtnId)
		{
		case EM_TabSel.ShenJiang:
			AddHumCardInList();
			break;
			
		case EM_TabSel.DaoJu:
			AddPropsItemInList();
			break;
			
		default:
			AddEquCardInList();
			break;
		}
	}

	// 添加选择卡牌列表选项——主卡
	private void AddSelMainCardItemInPanel(long CardId, string CardName, int CardStart, int CardLv, string CardHeadPicPath)
	{
		GameObject cardItem = (GameObject)Instantiate(Pre_UseCardItem);
		// The name comes from the current row counter; F_SelectCardInitData finds rows again by
		// this name.
		cardItem.name = "CardItem" + m_ListItemNum;
		cardItem.transform.parent = ListPanel.transform;  
		cardItem.transform.localPosition = new Vector3(0, m_ListPanelH - m_ListItemNum * m_ListItemH);
		cardItem.transform.localScale = new Vector3(1,1,1);

		ListUseCardMgr _infoMgr = cardItem.GetComponent<ListUseCardMgr>();
		_infoMgr.F_SetItemInfo(CardName, CardStart, CardLv, CardHeadPicPath, CardId);

		GameObject _head = _infoMgr.img_head;
		// The head icon is set from the picture path through the AtlasManager on the DBManager
		// object.
		m_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(_head, CardHeadPicPath, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite);
		
		// Counter advances after positioning, so the next row lands 154 units lower.
		m_ListItemNum++;
		// Only main-card rows are tracked in n_ItemArray.
		n_ItemArray.Add(cardItem);
	}

	// 添加选择卡牌列表选项——强化素材
	private void AddSelMutilCardItemInPanel(long CardId, string CardName, int CardStart, int CardLv, string CardHeadPicPath)
	{
		// Multi-select row used for upgrade and rebirth material picking.
		GameObject cardItem = (GameObject)Instantiate(Pre_MutilUseItem);
		cardItem.name = "CardItem" + m_ListItemNum;
		cardItem.transform.parent = ListPanel.transform;  
		cardItem.transform.localPosition = new Vector3(0, m_ListPanelH - m_ListItemNum * m_ListItemH);
		cardItem.transform.localScale = new Vector3(1,1,1);

		ListMultiItemMgr _infoMgr = cardItem.GetComponent<ListMultiItemMgr>();
		_infoMgr.F_SetItemInfo(CardName, CardStart, CardLv, CardHeadPicPath, CardId);

		GameObject _head = _infoMgr.img_head;
		m_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(_head, CardHeadPicPath, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite);
		
		m_ListItemNum++;
	}

	// 添加查看卡牌列表选项
	private void AddCardItemInPanel(long CardId, string CardName, int CardStart, int CardLv, string CardHeadPicPath)
	{
		// Plain row used in the owned-items view.
		GameObject cardItem = (GameObject)Instantiate(Pre_QiangHuaItem);
		cardItem.name = "CardItem" + m_ListItemNum;
		cardItem.transform.parent = ListPanel.transform;  
		cardItem.transform.localPosition = new Vector3(0, m_ListPanelH - m_ListItemNum * m_ListItemH);
		cardItem.transform.localScale = new Vector3(1,1,1);

		ListItemMgr _infoMgr = cardItem.GetComponent<ListItemMgr>();
		_infoMgr.F_SetItemInfo(CardName, CardStart, CardLv, CardHeadPicPath, CardId);
		
		GameObject _head = _infoMgr.img_head;
		m_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(_head, CardHeadPicPath, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite);

		m_ListItemNum++;
	}

	// 添加道具卡牌列表选项
	private void AddPropsItemInPanel(long propsId, string PropsName, int PropsNum,string propsDesc ,string PropsPic)
	{		
		GameObject propsItem = (GameObject)Instantiate(Pre_WuPinItem);
		propsItem.name = "PropsItem" + m_ListItemNum;
		propsItem.transform.parent = ListPanel.transform;  
		// Props use their own spacing and offset: row 1 sits at y = 60.
		propsItem.transform.localPosition = new Vector3(0, m_ListPropPanelH - m_ListItemNum * m_ListPropH);
		propsItem.transform.localScale = new Vector3(1,1,1);
		
		ListPropsMgr _infoMgr = propsItem.GetComponent<ListPropsMgr>();
		_infoMgr.F_SetPropsInfo( PropsName, propsDesc,PropsNum, PropsPic, propsId);
		
		GameObject _head = _infoMgr.img_head;
		m_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(_head, PropsPic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite);
		
		m_ListItemNum++;
	}

	// 按钮的停留、选中状态
	private void Tab_Btn_selected_effect(bool scale = false)
	{
		// Each call resets every active tab to its normal sprite, then highlights the one matching
		// m_selTabBtnId.
		restTabBtn();
		switch (m_selTabBtnId)
		{
		case EM_TabSel.ShenJiang:
			// Tabs hidden by initView are skipped and keep whatever sprite they had.
			if (Tab_Btn_SJ.active)
				Tab_Btn_SJ.GetComponentInChildren<UISlicedSprite>().spriteName = "Tujian_XT_02_shen2jiang4_2";

			break;
			
		case EM_TabSel.WuQi:
			if (Tab_Btn_WQ.active)
				Tab_Btn_WQ.GetComponentInChildren<UISlicedSprite>().spriteName = "Tujian_XT_02_wuqi2";
			
			break;
			
		case EM_TabSel.FangJu:
			if (Tab_Btn_FJ.active)
				Tab_Btn_FJ.GetComponentInChildren<UISlicedSprite>().spriteName = "Tujian_XT_02_fangju2";
			
			break;
			
		case EM_TabSel.ZuoQi:
			if (Tab_Btn_ZQ.active)
				Tab_Btn_ZQ.GetComponentInChildren<UISlicedSprite>().spriteName = "Tujian_XT_02_zuoqi2";
			
			break;
			
		case EM_TabSel.BaoWu:
			if (Tab_Btn_BW.active)
				Tab_Btn_BW.GetComponentInChildren<UISlicedSprite>().spriteName = "Tujian_XT_02_fabao2";
			
			break;
			
		case EM_TabSel.DaoJu:
			if (Tab_Btn_DJ.active)
				Tab_Btn_DJ.GetComponentInChildren<UISlicedSprite>().spriteName = "Tujian_XT_02_daoju2";
			
			break;
		}
	}

	/// <summary>
	/// Sets each active tab's normal sprite; inactive tabs are left untouched.
	/// </summary>
	private void restTabBtn()
	{
		if (Tab_Btn_SJ.active)
			Tab_Btn_SJ.GetComponentInChildren<UISlicedSprite>().spriteName = "Tujian_XT_02_shen2jiang4";

		if (Tab_Btn_WQ.active)
			Tab_Btn_WQ.GetComponentInChildren<UISlicedSprite>().spriteName = "Tujian_XT_02_wuqi";

		if (Tab_Btn_FJ.active)
			Tab_Btn_FJ.GetComponentInChildren<UISlicedSprite>().spriteName = "Tujian_XT_02_fangju";

		if (Tab_Btn_ZQ.active)
			Tab_Btn_ZQ.GetComponentInChildren<UISlicedSprite>().spriteName = "Tujian_XT_02_zuoqi";

		if (Tab_Btn_BW.active)
			Tab_Btn_BW.GetComponentInChildren<UISlicedSprite>().spriteName = "Tujian_XT_02_fabao";

		if (Tab_Btn_DJ.active)
			Tab_Btn_DJ.GetComponentInChildren<UISlicedSprite>().spriteName = "Tujian_XT_02_daoju";
	}

	private void isShowPropsList(bool isProps)
	{
		// Sort button shown for every tab except props.
		Btn_paiXu.SetActiveRecursively(!isProps);
		// Panel position and clip area are reset on each tab change, whatever the tab.
		ListPanel.transform.localPosition = new Vector3(0,-54,0);
		ListPanel.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 642, 627);
		// The event is registered only while props are shown, so props updates do not rebuild the
		// card or equipment lists.
		if (isProps)
		{
			RegisterEventHandle(EM_GAMEEVENT.PropsChange);
		}
		else
		{
			UnregisterNetEvent(EM_GAMEEVENT.PropsChange);
		}
	}

	public void initView()
	{
		// PlayerPrefs.GetInt returns 0 when the key is missing.
		m_viewType = (EM_SHOWINFO)PlayerPrefs.GetInt("ShowInfoStyle") ;
		
		// Any stored mode other than zero switches the under bar to the QiangHua layout, when one
		// is assigned.
		if (m_viewType != 0 && UnderBar != null) 
		{
			UnderBar.m_UnderBarUIType = EM_UnderBarUI.QiangHua;
		}
		
		// Each mode hides the capacity labels and the tabs it does not use, moves the confirm or
		// cancel button and the sort button into the top row, then fakes the first tab click to
		// build the list.
		switch (m_viewType)
		{
		case EM_SHOWINFO.hasInfo: // 显示背包
			Lab_RongLiang.SetActiveRecursively(true);
			Lab_RLStr.SetActiveRecursively(true);
			Btn_paiXu.SetActiveRecursively(true);
			OnTabBtnClick_SJ();
			break;
		case EM_SHOWINFO.selMainCard: // 转生（进化）主卡
			Lab_RongLiang.SetActiveRecursively(false);
			Lab_RLStr.SetActiveRecursively(false);
			// Rebirth main-card picking shows only the card tab; otherwise only props are hidden.
			if (PlayerPrefs.GetInt("isQiangHua", 1) == 0)
			{
				Tab_Btn_WQ.SetActiveRecursively(false);
				Tab_Btn_FJ.SetActiveRecursively(false);
				Tab_Btn_ZQ.SetActiveRecursively(false);
				Tab_Btn_BW.SetActiveRecursively(false);
				Tab_Btn_DJ.SetActiveRecursively(false);
			} 
			else 
			{
				Tab_Btn_DJ.SetActiveRecursively(false);
			}
			Btn_selCancel.SetActiveRecursively(true);
			Btn_selCancel.transform.localPosition = new Vector3(227, 287, -1);
			Btn_paiXu.transform.localPosition = new Vector3(-217, 287, -1);
			OnTabBtnClick_SJ();
			break;
		case EM_SHOWINFO.selUseCard_equ: // 使用武器、防具、坐骑
			Lab_RongLiang.SetActiveRecursively(false);
			Lab_RLStr.SetActiveRecursively(false);
			Tab_Btn_SJ.SetActiveRecursively(false);
			// With the card tab hidden, the three equipment tabs are moved to the left to close
			// the gap.
			Tab_Btn_WQ.transform.localPosition = new Vector3(-283, 374, 0);
			Tab_Btn_FJ.transform.localPosition = new Vector3(-126, 374, 0);
			Tab_Btn_ZQ.transform.localPosition = new Vector3(30, 374, 0);
			Tab_Btn_BW.SetActiveRecursively(false);
			Tab_Btn_DJ.SetActiveRecursively(false);
			Btn_selOk.SetActiveRecursively(true);
			Btn_selOk.transform.localPosition = new Vector3(227, 287, -1);
			Btn_paiXu.transform.localPosition = new Vector3(-217, 287, -1);
			OnTabBtnClick_WQ();
			break;
		case EM_SHOWINFO.selUseCard_hum: // 使用武将（进化、强化）
			Lab_RongLiang.SetActiveRecursively(false);
			Lab_RLStr.SetActiveRecursively(false);
			Tab_Btn_WQ.SetActiveRecursively(false);
			Tab_Btn_FJ.SetActiveRecursively(false);
			Tab_Btn_ZQ.SetActiveRecursively(false);
			Tab_Btn_BW.SetActiveRecursively(false);
			Tab_Btn_DJ.SetActiveRecursively(false);
			Btn_selOk.SetActiveRecursively(true);
			Btn_selOk.transform.localPosition = new Vector3(227, 287, -1);
			Btn_paiXu.transform.localPosition = new Vector3(-217, 287, -1);
			OnTabBtnClick_SJ();
			break;
		case EM_SHOWINFO.selUseCard_faBao: // 使用法宝
			Lab_RongLiang.SetActiveRecursively(false);
			Lab_RLStr.SetActiveRecursively(false);
			Tab_Btn_SJ.SetActiveRecursively(false);
			Tab_Btn_WQ.SetActiveRecursively(false);
			Tab_Btn_FJ.SetActiveRecursively(false);
			Tab_Btn_ZQ.SetActiveRecursively(false);
			Tab_Btn_BW.transform.localPosition = new Vector3(-283, 374, 0);
			Tab_Btn_DJ.SetActiveRecursively(false);
			Btn_selOk.SetActiveRecursively(true);
			Btn_selOk.transform.localPosition = new Vector3(227, 287, -1);
			Btn_paiXu.transform.localPosition = new Vector3(-217, 287, -1);
			OnTabBtnClick_BW();
			break;
		}
	}

	// 点击搜索按钮后显示搜索界面
	private void OnSeachBtnClick()
	{
		// Maps the current tab to the selection type sent to the search dialog; a props tab keeps
		// the human default.
		AlertSelectItem.EM_SelectType eType = AlertSelectItem.EM_SelectType.human;
		switch (m_selTabBtnId)
		{
		case EM_TabSel.ShenJiang:
			eType = AlertSelectItem.EM_SelectType.human;
			break;
		case EM_TabSel.WuQi:
			eType = AlertSelectItem.EM_SelectType.atkEqu;
			break;
		case EM_TabSel.FangJu:
			eType = AlertSelectItem.EM_SelectType.defEqu;
			break;
		case EM_TabSel.ZuoQi:
			eType = AlertSelectItem.EM_SelectType.zuoQi;
			break;
		case EM_TabSel.BaoWu:
			eType = AlertSelectItem.EM_SelectType.faBao;
			break;
		}
		string tempStr = ((int)eType).ToString();
		// The callback is given as a method name string, so it must stay in step with
		// CallBack_Seach below.
		m_EventManager.F_ShowAlert(AlertMgr.EM_AlertStyle.selectOrder, tempStr, this.gameObject, "CallBack_Seach");
	}

	// 确认搜索结果后的回调
	void CallBack_Seach()
	{
		// Only a return value of 0 applies the search; any other value leaves the list as it is.
		if ((int)m_EventManager.F_getLastAlertRetVal() == 0)
		{
			m_isSeach = true;
			m_seachSql = m_EventManager.F_getLastAlertRetString();
			// Re-clicking the current tab keeps the new flag and rebuilds with the filter; DaoJu
			// has no case here, so with props selected only the flag and string change.
			switch (m_selTabBtnId)
			{
			case EM_TabSel.ShenJiang:
				OnTabBtnClick_SJ();
				break;
			case EM_TabSel.WuQi:
				OnTabBtnClick_WQ();
				break;
			case EM_TabSel.FangJu:
				OnTabBtnClick_FJ();
				break;
			case EM_TabSel.ZuoQi:
				OnTabBtnClick_ZQ();
				break;
			case EM_TabSel.BaoWu:
				OnTabBtnClick_BW();
				break;
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the props list on any event delivered, without checking the id; only PropsChange is
	/// registered, and only while the props tab is open.
	/// </summary>
	public override void HandleEventMsg (EM_GAMEEVENT EventId, System.Object Parameter1, System.Object Parameter2)
	{
		CleanCardItemInPanel();
		AddPropsItemInList();
	}

	// 转送武将或者进化卡牌界面初始化卡牌
	public void F_SelectCardInitData ()
	{
		// Can run before Start, so the DBManager is looked up here too.
		if (m_DBManager == null)
		{
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();	
		}

		GeneralConfigDB _testDB = m_DBManager.m_ConfigDB.m_GeneralConfig;

		// Clears the tracked rows before adding new ones, so the array only holds this call's
		// rows.
		if (null == n_ItemArray)
		{
			n_ItemArray = new ArrayList();
			
		}
		else 
		{
			n_ItemArray.Clear();
		}
		
		// Shows at most the first five cards in the bag data.
		for (int i = 0; i<5; i++)
		{
			if (m_DBManager.m_BagDB.F_GetDataArr().Count > i)
			{
				CardDB.HasHumanCard mainCard = (CardDB.HasHumanCard)m_DBManager.m_BagDB.F_GetDataArr()[i];
				
				GeneralConfigDB.generalBase itemInfo = _testDB.F_GetCardInfoById(mainCard.baseInfo.id);
				
				// Row is built from config data with level 1, then overwritten below with the
				// owned card's name, star, level and id.
				AddSelMainCardItemInPanel(itemInfo.id, 
				                          m_DBManager.F_GetStrById(itemInfo.id),
				                          itemInfo.start, 1,  itemInfo.pic);
				
				string _name = m_DBManager.F_GetStrById(mainCard.baseInfo.id);
				string _headPicPath = m_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(mainCard.baseInfo.id).pic;
				// Lookup by name relies on m_ListItemNum being 0 before the loop, so row i is
				// named "CardItem"+i; GameObject.Find searches the whole scene, not just the
				// panel.
				ListUseCardMgr item = GameObject.Find("CardItem"+i).GetComponent<ListUseCardMgr>();
				item.F_SetItemInfo(_name, mainCard.baseInfo.start, mainCard.level, _headPicPath, mainCard.id);
			}
		}
	}

	// 初始化强化卡牌界面数据
	public void F_MultipleSelCardInitData ()
	{
		// The delegate is created once and reused for later requests.
		if (n_AppDelegate == null)
		{
			n_AppDelegate = new CustomDelegate.AppDelegate(setIs_App);
		}
		// Reads the formation entry with key 1; the Dictionary indexer throws KeyNotFoundException
		// if it is missing.
		FormationNetDataType.FormationCardData _mainCard = m_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[1];

		// Clears old bag data so the list built in Update holds only this response.
		m_DBManager.m_BagDB.F_ClearDataArr();

		//In order to judge rarity and price nuance, this query needs to be rank all.e.g: &star=1,2,3,4,5&order=1&type=1&field=1&index=1&mainCard=0
		m_DBManager.m_BagDB.F_SendNetRequest (Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard, "&star=1,2,3,4,5&order=1&type=1&field=1&index=1&mainCard=" + _mainCard.n_CardGID, n_AppDelegate);
	}
	
	/// <summary>
	/// The request callback only raises a flag; the list is built in Update when the flag is seen.
	/// </summary>
	private void setIs_App()
	{
		Is_app = true;
	}
	
	private void Update()
	{
		if (Is_app)
		{
			// Cleared before building so each response builds the list once.
			Is_app = false;
			// Found by name in the scene; the list manager is re-initialised before icons are
			// created from the bag data.
			PUR_ListPanel_CreateListCellManager _pur = GameObject.Find("ListViewPanel").GetComponent<PUR_ListPanel_CreateListCellManager>();
			_pur.F_InitScript();
			_pur.F_CreateIcon(Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard, m_DBManager.m_BagDB.F_GetDataArr());

		}
	}

	private void checkCanDragPanel(int ItemNum)
	{
		// With fewer than four items dragging is off: 3 gives disabled, 4 gives enabled.
		if (ItemNum < 4)
		{
			ListPanel.GetComponent<UIDraggablePanel>().enabled = false;
		}
		else 
		{
			ListPanel.GetComponent<UIDraggablePanel>().enabled = true;
		}
	}
}
