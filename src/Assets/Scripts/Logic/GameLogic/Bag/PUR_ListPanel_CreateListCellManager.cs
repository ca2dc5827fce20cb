/*
 * Builds and pages a vertical list of card and equipment cells for the power-up and rebirth
 * screens, and lets the player mark every shown material at once. A tab press or the more button
 * picks a request method by tab type; each writes query fields into n_PostValue and sends a data
 * request and a check request through the bag database. The callbacks only raise flags, and once
 * both of a pair are set the next Update hands the database's data array to F_CreateCell, which
 * appends rows from the last drawn index. Sorting uses the same two-flag pattern but clears and
 * rebuilds every row.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the prefabs assigned on the object, the list state shared by creating, paging and
/// clearing, and the query fields that every request builder rebuilds its string from. F_InitScript
/// must run before the other methods, since nearly all of them read n_DBManager.
/// </summary>
public class PUR_ListPanel_CreateListCellManager : MonoBehaviour {

	//===============================
	public GameObject n_CellPraentPanel = null;
	//Only use for powerUp
	public GameObject n_PowerUpCellCardPrefab = null;
	/// <summary>
	/// Row prefab for the material tabs and ReBirthMaterial; the card and equipment tabs,
	/// ReBirthCard included, use n_PowerUpCellCardPrefab above.
	/// </summary>
	public GameObject n_PowerUpCellMaterialPrefab = null;
	//Common cell
	public GameObject n_MoveButtonCellPrefab = null;
	/// <summary>
	/// Spawned only when a list other than PowerUpCard comes back empty.
	/// </summary>
	public GameObject n_TipsButtonCellPrefab = null;
	//Only use in PowerUp,for select all material
	public GameObject n_AllSelButtonCellPrefab = null;
	/// <summary>
	/// More button for the material tabs in place of n_MoveButtonCellPrefab; if it is left
	/// unassigned, F_CreateIcon returns before placing the material-tab buttons and the empty-list
	/// tips cell.
	/// </summary>
	public GameObject n_MoreButtonCellPrefab2 = null;
	//===============================

	//Arr
	//Save all Cell
	private ArrayList n_CellArr = new ArrayList();

	//Status
	private int n_CurrentCellIndex = 0;

	//===============================
	//Cell
	int m_ListItemH = 154;
	/// <summary>
	/// Local y of the first row; row i sits at 238 - i * 154, so row 0 is at 238, row 1 at 84 and
	/// row 2 at -70.
	/// </summary>
	int m_ListPanelH = 238;
	int m_ListPropH = 170;
	int m_ListPropPanelH = 230;

	/// <summary>
	/// A single instance, made at most once until F_ClearMoreButton or F_ClearAllData destroys it,
	/// so a later page leaves an existing button where it was first placed.
	/// </summary>
	private GameObject n_MoreButtonCell = null;

	/// <summary>
	/// Empty-list message cell; F_ClearTipsButton destroys it.
	/// </summary>
	private GameObject n_TipsButtonCell = null;

	/// <summary>
	/// Select-all button, created only on the material tabs, beside the more button.
	/// </summary>
	private GameObject n_AllSelButtonCell = null;
	//===============================

	//===============================
	//Data delegate
	//卡牌
	private CustomDelegate.AppDelegate n_CardAppDelegate = null;

	//装备
	private CustomDelegate.AppDelegate n_EquAppDelegate = null;

	//强化素材
	private CustomDelegate.AppDelegate n_PowerUpMaterialCardAppDelegate = null;

	//卡牌查询
	private CustomDelegate.AppDelegate n_CardDataCheckAppDelegate = null;

	//装备查询
	private CustomDelegate.AppDelegate n_EquDataCheckAppDelegate = null;

	//强化素材查询
	private CustomDelegate.AppDelegate n_PowerUpMaterialCardDataCheckAppDelegate = null;
	//===============================

	//Delegate controler
	//Item数据是否获取完成
	private bool n_GetDataStatus = false;

	//请求the card data from server
	private bool n_GetCardDataStatus = false;
	/// <summary>
	/// The card data request and its check request each set one of this pair;
	/// F_CheckCardDataNetFinish waits for both, in either order, then resets them and raises
	/// n_GetDataStatus.
	/// </summary>
	private bool n_GetCardDataCheckStatus = false;
	/// <summary>
	/// Same two-flag handshake for equipment, finished by F_CheckEquDataNetFinish.
	/// </summary>
	private bool n_GetEquDataStatus = false;
	private bool n_GetEquDataCheckStatus = false;

	//===============================
	//Data set

	//Current data arr index
	private int n_DataIndex = 0;



	//最后的Cell Index
	private int n_LastCellIndex = 0;

	//最后的Button Type
	private Bag_TabButtonManager.TabButtonType n_LastTabButtonType = Bag_TabButtonManager.TabButtonType.PowerUpCard;

	//排序的符合筛选条件的数据个数
	private bool n_GetSortDataStatus = false;

	//排序的所有数据源
	private bool n_GetSortNetDataStatus = false;

	//排序是否符合筛选条件
	private bool n_GetCheckSortNetDataStatus = false;



	//PostValue
	private string n_PostValue = null;

	//PostValue星级
	private string n_PostValueStar = null;

	//PostValue排序方式
	private string n_PostValueOrder = null;

	//PostValue类型
	private string n_PostValueType = null;

	//PostValue
	private string n_PostValueField = null;

	//PostValue
	private string n_PostValueIndex = null;

	//强化，升级素材卡牌GID
	public string n_PostValueSelCardGID = null;



	//当前显示的数据备份
	private ArrayList n_DataCopyArr = new ArrayList();

	//当前显示的数据类型备份
	private Bag_TabButtonManager.TabButtonType n_DataCopyType = Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard;

	//强化的素材数据类型备份
	private Bag_TabButtonManager.TabButtonType n_LastSelCardDataType = Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard;


	//===============================
	//Other
	//Manager
	private DBManager n_DBManager = null;

	/// <summary>
	/// Shows the star warning that select-all raises before adding high-star materials.
	/// </summary>
	private AlertMgr n_AlertManager = null;

	/// <summary>
	/// Shows the short tips used when select-all cannot add anything.
	/// </summary>
	private InitTipsManager n_InitTipsManager = null;

	/// <summary>
	/// Stays null if no object tagged QianhuaPanel exists when F_InitScript runs; F_ButtonFunction
	/// and both select-all paths dereference it.
	/// </summary>
	private PUR_Manager n_PUR_Manager = null;


	//Others prefab
	public GameObject n_StarCheckTipsPrefab = null;

	/// <summary>
	/// Tips prefab for the two select-all limit messages.
	/// </summary>
	public GameObject n_SelLimitCheckTipsPrefab = null;
	//===============================



	void Update () {
		// Request callbacks only raise flags, so rows are built from Update; each flag is cleared
		// before use, so one completed request pair builds once.
		if (n_GetDataStatus) {
			n_GetDataStatus = false;

			// The database's whole data array is passed; F_CreateCell skips the entries already
			// drawn.
			F_CreateCell(n_LastTabButtonType,n_DBManager.m_BagDB.F_GetDataArr());
		}

		// Raised once both sort callbacks arrive; F_SortCell then clears and redraws every row.
		if (n_GetSortDataStatus) {
			n_GetSortDataStatus = false;

			F_SortCell(n_LastTabButtonType,n_DBManager.m_BagDB.F_GetDataArr());
		}

	}

	/// <summary>
	/// Looks up each manager by tag only while its field is still null, so repeated calls do no new
	/// searches; objects tagged DBManager and EventManager must exist or GetComponent is called on
	/// null.
	/// </summary>
	public void F_InitScript () {
		if (n_DBManager == null) {
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}

		if (n_AlertManager == null) {
			n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}

		if (n_PUR_Manager == null) {
			if (GameObject.FindGameObjectWithTag("QianhuaPanel") != null) {
				n_PUR_Manager = GameObject.FindGameObjectWithTag("QianhuaPanel").GetComponent<PUR_Manager>();	
			}
		}

		if (n_InitTipsManager == null) {
			n_InitTipsManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>();
		}
	}



	//创建Item
	public void F_CreateCell (Bag_TabButtonManager.TabButtonType nDataType,ArrayList nDataArr = null) {
		// n_LastCellIndex holds how many entries were drawn last time; it becomes the start index
		// and then grows to the new count. Example: a first call with 10 entries draws 0 to 9, a
		// second call with 18 entries draws only 10 to 17. A null array leaves n_LastCellIndex as
		// it was and draws nothing.
		n_CurrentCellIndex = n_LastCellIndex;

		if (nDataArr != null) {
			n_LastCellIndex = nDataArr.Count;

			F_CreateIcon(nDataType,nDataArr);
		}
	}

	//排序刷新Cell
	public void F_SortCell (Bag_TabButtonManager.TabButtonType nDataType,ArrayList nDataArr = null) {
		// The start index copied here is reset to 0 by F_ClearAllData below, so a sort always
		// redraws from the first row.
		n_CurrentCellIndex = n_LastCellIndex;

		// The database array is checked and counted here, but the rows are drawn from nDataArr,
		// which Update takes from the same database array.
		if (n_DBManager.m_BagDB.F_GetDataArr() != null) {
			F_ClearAllData();

			n_LastCellIndex = n_DBManager.m_BagDB.F_GetDataArr().Count;

			F_CreateIcon(nDataType,nDataArr);
		}
	}

	public void F_MoreButtonFunction () {
		// Advances to the next page before the request methods read n_DataIndex into the query.
		n_DataIndex ++;



		// Dispatches like F_ButtonFunction, but keeps the current tab, so nothing is cleared and
		// the new page is appended below the existing rows.
		switch (F_GetCurrentTabStatus()) {
		//Common data
		case Bag_TabButtonManager.TabButtonType.PowerUpCard:
			F_CardButtonFunction();
			break;
		case Bag_TabButtonManager.TabButtonType.PowerUpWeapon:
		case Bag_TabButtonManager.TabButtonType.PowerUpArmor:
		case Bag_TabButtonManager.TabButtonType.PowerUpMounts:
		case Bag_TabButtonManager.TabButtonType.PowerUpTreatrue:
			F_EquButtonFunction(F_GetCurrentTabStatus());
			break;
		//PowerUp Material
		case Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard:
		case Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon:
		case Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor:
		case Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts:
		case Bag_TabButtonManager.TabButtonType.PowerUpMaterialTreatrue:
			F_PowerUpMaterial(F_GetCurrentTabStatus());
			break;
		//ReBirth
		//Main data
		case Bag_TabButtonManager.TabButtonType.ReBirthCard:
			F_ReBirthCardFunction();
			break;
		//Main Material
		case Bag_TabButtonManager.TabButtonType.ReBirthMaterial:
			F_ReBirthMaterialFunction();
			break;
		}
	}

	//填充Icon数据源
	public void F_CreateIcon (Bag_TabButtonManager.TabButtonType nDataType,ArrayList nDataArr = null) {

		//Create Cell
		if (nDataArr != null) {
			Debug.Log("Index = " + n_CurrentCellIndex + " Count =  " + nDataArr.Count + ", type = " + nDataType);

			//备份当前数据
			if (n_DataCopyArr.Count > 0 && n_DataCopyArr != null) {
				// The old backup is emptied and dropped before a fresh copy replaces it.
				n_DataCopyArr.Clear();
				n_DataCopyArr = null;
			}

			// ArrayList.Clone makes a shallow copy, so later changes to the database array's
			// length do not reach the backup; select-all pairs n_DataCopyArr[i] with n_CellArr[i],
			// which lines up while rows are drawn in order from index 0 onward.
			n_DataCopyArr = nDataArr.Clone() as ArrayList;
			n_DataCopyType = nDataType;

			// Starting at n_CurrentCellIndex means only entries past those already drawn get a
			// row, so each page appends below the earlier ones.
			for (int i = n_CurrentCellIndex;i < nDataArr.Count;i ++) {
				GameObject CellInstance = null;

				switch (nDataType) {
				case Bag_TabButtonManager.TabButtonType.PowerUpCard:
				case Bag_TabButtonManager.TabButtonType.ReBirthCard:
					CardDB.HasHumanCard tmpCardData = (CardDB.HasHumanCard)nDataArr[i];

					CellInstance = GameObject.Instantiate(n_PowerUpCellCardPrefab,Vector3.zero,Quaternion.identity) as GameObject;
					CellInstance.transform.parent = n_CellPraentPanel.transform;
					// Row y is 238 - i * 154; for i = 3 that is 238 - 462 = -224.
					CellInstance.transform.localPosition = new Vector3(0,m_ListPanelH - (i * m_ListItemH),0);
					CellInstance.transform.localScale = new Vector3(1,1,1);

					Debug.Log("Index = " + n_CurrentCellIndex + " tmpData.id =  " + tmpCardData.id);

					// Card rows put the card in the first data slot and leave the equipment slot
					// null.
					CellInstance.GetComponent<PUR_ListPanel_PowerUpCellManager>().F_SetDataInfo(tmpCardData,null,nDataType);
					n_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(CellInstance.GetComponent<PUR_ListPanel_PowerUpCellManager>().img_head,tmpCardData.baseInfo.pic,AtlasManager.ImageType.Icon);
					break;
				case Bag_TabButtonManager.TabButtonType.PowerUpWeapon:
				case Bag_TabButtonManager.TabButtonType.PowerUpArmor:
				case Bag_TabButtonManager.TabButtonType.PowerUpMounts:
				case Bag_TabButtonManager.TabButtonType.PowerUpTreatrue:
					CardDB.HasEquCard tmpEquCardData = (CardDB.HasEquCard)nDataArr[i];

					CellInstance = GameObject.Instantiate(n_PowerUpCellCardPrefab,Vector3.zero,Quaternion.identity) as GameObject;
					CellInstance.transform.parent = n_CellPraentPanel.transform;
					CellInstance.transform.localPosition = new Vector3(0,m_ListPanelH - (i * m_ListItemH),0);
					CellInstance.transform.localScale = new Vector3(1,1,1);

					// Equipment rows use the second data slot, with the card slot null.
					CellInstance.GetComponent<PUR_ListPanel_PowerUpCellManager>().F_SetDataInfo(null,tmpEquCardData,nDataType);
					n_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(CellInstance.GetComponent<PUR_ListPanel_PowerUpCellManager>().img_head,tmpEquCardData.baseInfo.pic,AtlasManager.ImageType.Icon);
					break;
				case Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard:
				case Bag_TabButtonManager.TabButtonType.ReBirthMaterial:
					CardDB.HasHumanCard tmpMaterialCardData = (CardDB.HasHumanCard)nDataArr[i];

					CellInstance = GameObject.Instantiate(n_PowerUpCellMaterialPrefab,Vector3.zero,Quaternion.identity) as GameObject;
					CellInstance.transform.parent = n_CellPraentPanel.transform;
					CellInstance.transform.localPosition = new Vector3(0,m_ListPanelH - (i * m_ListItemH),0);
					CellInstance.transform.localScale = new Vector3(1,1,1);

					// Card materials pass isUse as the sixth argument and false as the seventh.
					CellInstance.GetComponent<PUR_ListPanel_PowerUpMaterialCellManager>().F_SetItemInfo(
						tmpMaterialCardData.CardName,
						tmpMaterialCardData.baseInfo.start,
						tmpMaterialCardData.level,
						tmpMaterialCardData.baseInfo.pic,
						tmpMaterialCardData.id,
						tmpMaterialCardData.isUse,
						false,
						tmpMaterialCardData.baseInfo.id
					);

					// The icon is set from baseInfo.pic through the AtlasManager on the DBManager
					// object.
					n_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(CellInstance.GetComponent<PUR_ListPanel_PowerUpMaterialCellManager>().img_head,tmpMaterialCardData.baseInfo.pic,AtlasManager.ImageType.Icon);
					break;
				case Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon:
				case Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor:
				case Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts:
				case Bag_TabButtonManager.TabButtonType.PowerUpMaterialTreatrue:
					CardDB.HasEquCard tmpEquMaterialCardData = (CardDB.HasEquCard)nDataArr[i];

					
					CellInstance = GameObject.Instantiate(n_PowerUpCellMaterialPrefab,Vector3.zero,Quaternion.identity) as GameObject;
					CellInstance.transform.parent = n_CellPraentPanel.transform;
					CellInstance.transform.localPosition = new Vector3(0,m_ListPanelH - (i * m_ListItemH),0);
					CellInstance.transform.localScale = new Vector3(1,1,1);

					// Equipment materials swap those two flags: false as the sixth argument and
					// isUse as the seventh.
					CellInstance.GetComponent<PUR_ListPanel_PowerUpMaterialCellManager>().F_SetItemInfo(
						tmpEquMaterialCardData.CardName,
						tmpEquMaterialCardData.baseInfo.start,
						tmpEquMaterialCardData.level,
						tmpEquMaterialCardData.baseInfo.pic,
						tmpEquMaterialCardData.id,
						false,
						tmpEquMaterialCardData.isUse,
						tmpEquMaterialCardData.baseInfo.id
					);

					n_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(CellInstance.GetComponent<PUR_ListPanel_PowerUpMaterialCellManager>().img_head,tmpEquMaterialCardData.baseInfo.pic,AtlasManager.ImageType.Icon);
					break;
				}

				// A type with no case here, such as Null, leaves CellInstance null, so no row is
				// tracked for it.
				if (CellInstance != null) {
					n_CellArr.Add(CellInstance);
				}
			}

			// After the rows, the extra buttons go one step below the last row.
			switch (nDataType) {
            case Bag_TabButtonManager.TabButtonType.PowerUpCard:
            case Bag_TabButtonManager.TabButtonType.PowerUpWeapon:
            case Bag_TabButtonManager.TabButtonType.PowerUpArmor:
            case Bag_TabButtonManager.TabButtonType.PowerUpMounts:
            case Bag_TabButtonManager.TabButtonType.PowerUpTreatrue:
            case Bag_TabButtonManager.TabButtonType.ReBirthCard:
                // On the card, equipment and ReBirthCard tabs the more button appears only when
                // the bag database's F_GetCheckListDataStatus returns true.
                if (n_MoreButtonCell == null && n_DBManager.m_BagDB.F_GetCheckListDataStatus())
                {
                    n_MoreButtonCell = GameObject.Instantiate(n_MoveButtonCellPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    n_MoreButtonCell.transform.parent = n_CellPraentPanel.transform;
                    // Example with 3 entries: -(3 - 1) * 154 + 114 = -194, which is 124 below the
                    // last row at -70.
                    n_MoreButtonCell.transform.localPosition = new Vector3(0, - (nDataArr.Count - 1) * m_ListItemH + 114, 0);
                    n_MoreButtonCell.transform.localScale = new Vector3(1, 1, 1);
                }
                break;
            case Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard:
            case Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon:
            case Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor:
            case Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts:
            case Bag_TabButtonManager.TabButtonType.PowerUpMaterialTreatrue:
                // This return leaves F_CreateIcon, so the empty-list tips cell below is also
                // skipped.
                if (n_MoreButtonCellPrefab2 == null)
                {
                    return;
                }
                if (n_MoreButtonCell == null)
                {
                    n_MoreButtonCell = GameObject.Instantiate(n_MoreButtonCellPrefab2, Vector3.zero, Quaternion.identity) as GameObject;
                    n_MoreButtonCell.transform.parent = n_CellPraentPanel.transform;
                    // More and select-all share the same y and sit side by side at x = 160 and x =
                    // -160.
                    n_MoreButtonCell.transform.localPosition = new Vector3(160, - (nDataArr.Count - 1) * m_ListItemH + 114, 0);
                    n_MoreButtonCell.transform.localScale = new Vector3(1, 1, 1);
                }

                if (n_AllSelButtonCell == null)
                {
                    n_AllSelButtonCell = GameObject.Instantiate(n_AllSelButtonCellPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    n_AllSelButtonCell.transform.parent = n_CellPraentPanel.transform;
                    n_AllSelButtonCell.transform.localPosition = new Vector3(-160, - (nDataArr.Count - 1) * m_ListItemH + 114, 0);
                    n_AllSelButtonCell.transform.localScale = new Vector3(1, 1, 1);
                }
				break;
			}

			//如果没数据显示控制ItemCell显示
			if (nDataArr.Count == 0 && nDataType != Bag_TabButtonManager.TabButtonType.PowerUpCard) {

				// The empty list has no rows, so the tips cell goes to a fixed spot near the top
				// of the panel.
				n_TipsButtonCell = GameObject.Instantiate(n_TipsButtonCellPrefab,Vector3.zero,Quaternion.identity) as GameObject;
				n_TipsButtonCell.transform.parent = n_CellPraentPanel.transform;
				n_TipsButtonCell.transform.localScale = Vector3.one;
				n_TipsButtonCell.transform.localPosition = new Vector3(0,20,-12);
				// Switches on the tips button's support-button behaviour before its type is chosen
				// below.
				n_TipsButtonCell.GetComponent<NoItemTipsButtonManager>().F_SetSupportButtonFunctionStatus(true);


				// Treasure, the other equipment tabs, all equipment material tabs and
				// PowerUpMaterialCard get a button type; the two rebirth tabs only get a label
				// text id.
				switch (nDataType) {
				case Bag_TabButtonManager.TabButtonType.PowerUpTreatrue:
					n_TipsButtonCell.GetComponent<NoItemTipsButtonManager>().F_SetButtonType(NoItemTipsButtonManager.ButtonType.Treatrue);
					break;
				case Bag_TabButtonManager.TabButtonType.PowerUpWeapon:
				case Bag_TabButtonManager.TabButtonType.PowerUpArmor:
				case Bag_TabButtonManager.TabButtonType.PowerUpMounts:
				case Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon:
				case Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor:
				case Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts:
				case Bag_TabButtonManager.TabButtonType.PowerUpMaterialTreatrue:
					n_TipsButtonCell.GetComponent<NoItemTipsButtonManager>().F_SetButtonType(NoItemTipsButtonManager.ButtonType.EquButton);
					break;
				case Bag_TabButtonManager.TabButtonType.ReBirthCard:
					n_TipsButtonCell.GetComponent<NoItemTipsButtonManager>().F_SetLableText(526);
					break;
				case Bag_TabButtonManager.TabButtonType.ReBirthMaterial:
					n_TipsButtonCell.GetComponent<NoItemTipsButtonManager>().F_SetLableText(528);
					break;
				case Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard:
					n_TipsButtonCell.GetComponent<NoItemTipsButtonManager>().F_SetButtonType(NoItemTipsButtonManager.ButtonType.PowerUpCardButton);
					break;
				}


			}
        }
	}

	//清理MoreButton
	public void F_ClearMoreButton () {
		// Destroying and nulling the field lets the next F_CreateIcon create a new more button.
		if (n_MoreButtonCell != null) {
			Destroy(n_MoreButtonCell);
			n_MoreButtonCell = null;
		}
	}

	public void F_ClearAllSelectButton () {
		if (n_AllSelButtonCell != null) {
			Destroy(n_AllSelButtonCell);
			n_AllSelButtonCell = null;
		}
	}

	//清理AllCell
	private void F_ClearAllCell () {
		// Destroys every data row and empties the list, so indices in n_CellArr start again from
		// 0.
		if (n_CellArr != null) {
			for (int i = 0;i < n_CellArr.Count;i ++) {
				GameObject tmpCell = (GameObject)n_CellArr[i];
				Destroy(tmpCell);
			}

			n_CellArr.Clear();
		}
	}

	//清理TipsButtonCell
	private void F_ClearTipsButton () {
		if (n_TipsButtonCell != null) {
			Destroy(n_TipsButtonCell);
			n_TipsButtonCell = null;
		}
	}

	//清除全部数据
	public void F_ClearAllData () {
		// Removes rows and every extra button, then resets both indices so the next draw starts at
		// row 0.
		F_ClearAllCell();
		F_ClearMoreButton();
		F_ClearAllSelectButton();
		F_ClearTipsButton();

		n_CurrentCellIndex = 0;
		n_LastCellIndex = 0;

		// The parent panel must carry a UIDraggablePanel with a vertical scroll bar; its value is
		// set back to 0.
		n_CellPraentPanel.GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 0;
	}

	//获取数据
	public void F_ButtonFunction (Bag_TabButtonManager.TabButtonType nButtnType) {
		//Battle Index set
		if (n_LastTabButtonType != nButtnType) {
			// Changing tab drops the database's accumulated array and all rows and restarts
			// paging; after the increment below the first request uses index 1.
			n_DataIndex = 0;
			n_DBManager.m_BagDB.F_ClearDataArr();
			F_ClearAllData();
		}
		// Pressing the current tab again skips the reset, so it also moves on to the next page.
		n_DataIndex ++;

		//Note Tab last Type
		this.GetComponent<PUR_ListPanel_TabButtonManager>().F_ChangeButtonStatus(n_PUR_Manager.n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType(),nButtnType);

		//Note the status of label panel
		this.GetComponent<PUR_ListPanel_TopBarUIManager>().F_SetLabelPanelShowStatus(nButtnType);

		// Stored before dispatch, because Update, the more button and F_GetCurrentTabStatus all
		// read this type later.
		n_LastTabButtonType = nButtnType;

		switch (nButtnType) {
		//Common data
		case Bag_TabButtonManager.TabButtonType.PowerUpCard:
			F_CardButtonFunction();
			break;
		case Bag_TabButtonManager.TabButtonType.PowerUpWeapon:
		case Bag_TabButtonManager.TabButtonType.PowerUpArmor:
		case Bag_TabButtonManager.TabButtonType.PowerUpMounts:
		case Bag_TabButtonManager.TabButtonType.PowerUpTreatrue:
			F_EquButtonFunction(nButtnType);
			break;
			//PowerUp Material
		case Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard:
		case Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon:
		case Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor:
		case Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts:
		case Bag_TabButtonManager.TabButtonType.PowerUpMaterialTreatrue:
			F_PowerUpMaterial(nButtnType);
			break;
		//ReBirth
		//Main data
		case Bag_TabButtonManager.TabButtonType.ReBirthCard:
			F_ReBirthCardFunction();
			break;
		//Main Material
		case Bag_TabButtonManager.TabButtonType.ReBirthMaterial:
			F_ReBirthMaterialFunction();
			break;
		}
	}

	//常规请求卡牌数据
	//Reset data get function
	private void F_CardButtonFunction () {
		// Each delegate is made once and reused for every later request.
		if (n_CardAppDelegate == null) {
			n_CardAppDelegate = new CustomDelegate.AppDelegate(F_beCardDataNetFinish);
		}

		// This data request goes out with n_PostValue as the last setter call left it; only the
		// check request below gets index n_DataIndex + 1 and type 1.
		n_DBManager.m_BagDB.F_SendNetRequest(Bag_TabButtonManager.TabButtonType.PowerUpCard,n_PostValue ,n_CardAppDelegate);


		//Item数据校对
		//只返回Item数量 和 类型声望
		if (n_CardDataCheckAppDelegate == null) {
			n_CardDataCheckAppDelegate = new CustomDelegate.AppDelegate(F_beCardDataCheckNetFinish);
		}
		// Example: with n_DataIndex 1 the check request carries index=2 and type=1.
		F_SetPostValueForIndex((n_DataIndex + 1).ToString(),"1");

		n_DBManager.m_BagDB.F_SendCheckNetDataRequest(n_PostValue ,n_CardDataCheckAppDelegate);
	}

	//常规请求装备数据
	private void F_EquButtonFunction(Bag_TabButtonManager.TabButtonType nButton) {
		if (n_EquAppDelegate == null) {
			n_EquAppDelegate = new CustomDelegate.AppDelegate(F_beEquDataNetFinish);
		}
		// The type field is the tab's enum value minus 6; the data request asks for page
		// n_DataIndex and the check request for n_DataIndex + 1, so with n_DataIndex 2 they send
		// index=2 and index=3.
		F_SetPostValueForType(((int)nButton - 6).ToString(),n_DataIndex.ToString());
		n_DBManager.m_BagDB.F_SendNetRequest(nButton,n_PostValue,n_EquAppDelegate);


		if (n_EquDataCheckAppDelegate == null) {
			n_EquDataCheckAppDelegate = new CustomDelegate.AppDelegate(F_beEquDataCheckNetFinish);
		}

		F_SetPostValueForType(((int)nButton - 6).ToString(),(n_DataIndex + 1).ToString());
		n_DBManager.m_BagDB.F_SendCheckNetDataRequest(n_PostValue,n_EquDataCheckAppDelegate);
	}

	//强化素材数据
	//强化专用
	private void F_PowerUpMaterial (Bag_TabButtonManager.TabButtonType nButton) {
		// Every material request carries the GID of the card chosen for power-up as mainCard.
		F_SetMaterialPostValueForSelCardGID(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardGID);

		if (nButton == Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard) {
			if (n_CardAppDelegate == null) {
				n_CardAppDelegate = new CustomDelegate.AppDelegate(F_beCardDataNetFinish);
			}
			// Card materials keep the stored type field and only change the index.
			F_SetMaterialPostValueForIndex(n_DataIndex.ToString());

			n_DBManager.m_BagDB.F_SendNetRequest(nButton,n_PostValue,n_CardAppDelegate);

			//Item数据校对
			if (n_CardDataCheckAppDelegate == null) {
				n_CardDataCheckAppDelegate = new CustomDelegate.AppDelegate(F_beCardDataCheckNetFinish);
			}
			F_SetMaterialPostValueForIndex((n_DataIndex + 1).ToString());

			n_DBManager.m_BagDB.F_SendCheckNetDataRequest(n_PostValue,n_CardDataCheckAppDelegate);
		} else {
			if (n_EquAppDelegate == null) {
				n_EquAppDelegate = new CustomDelegate.AppDelegate(F_beEquDataNetFinish);
			}
			// Equipment materials send the tab's enum value minus 11 as the type.
			F_SetMaterialPostValueForType(((int)nButton - 11).ToString(),n_DataIndex.ToString());

			n_DBManager.m_BagDB.F_SendNetRequest(nButton,n_PostValue,n_EquAppDelegate);
		

			if (n_EquDataCheckAppDelegate == null) {
				n_EquDataCheckAppDelegate = new CustomDelegate.AppDelegate(F_beEquDataCheckNetFinish);
			}

			F_SetMaterialPostValueForType(((int)nButton - 11).ToString(),(n_DataIndex + 1).ToString());
			n_DBManager.m_BagDB.F_SendCheckNetDataRequest(n_PostValue,n_EquDataCheckAppDelegate);
		
		}
	}

	//轮回卡牌
	private void F_ReBirthCardFunction () {
		if (n_CardAppDelegate == null) {
			n_CardAppDelegate = new CustomDelegate.AppDelegate(F_beCardDataNetFinish);
		}

		// Rebirth cards always send type 1, with the data request on page n_DataIndex.
		F_SetPostValueForIndex(n_DataIndex.ToString(),"1");

		n_DBManager.m_BagDB.F_SendNetRequest(Bag_TabButtonManager.TabButtonType.ReBirthCard,n_PostValue ,n_CardAppDelegate);

		if (n_CardDataCheckAppDelegate == null) {
			n_CardDataCheckAppDelegate = new CustomDelegate.AppDelegate(F_beCardDataCheckNetFinish);
		}

		// The check request asks for the following page, n_DataIndex + 1.
		F_SetPostValueForIndex((n_DataIndex + 1).ToString(),"1");

		n_DBManager.m_BagDB.F_SendCheckNetDataRequest(n_PostValue ,n_CardDataCheckAppDelegate);

	}

	//轮回素材数据
	private void F_ReBirthMaterialFunction () {
		// Rebirth materials carry the GID of the card chosen for rebirth as mainCard.
		F_SetMaterialPostValueForSelCardGID(n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardGID);

		if (n_CardAppDelegate == null) {
			n_CardAppDelegate = new CustomDelegate.AppDelegate(F_beCardDataNetFinish);
		}

		// Data request uses page n_DataIndex; the check request below uses n_DataIndex + 1.
		F_SetMaterialPostValueForIndex(n_DataIndex.ToString());

		n_DBManager.m_BagDB.F_SendNetRequest(Bag_TabButtonManager.TabButtonType.ReBirthMaterial,n_PostValue ,n_CardAppDelegate);

		if (n_CardDataCheckAppDelegate == null) {
			n_CardDataCheckAppDelegate = new CustomDelegate.AppDelegate(F_beCardDataCheckNetFinish);
		}

		F_SetMaterialPostValueForIndex((n_DataIndex + 1).ToString());

		n_DBManager.m_BagDB.F_SendCheckNetDataRequest(n_PostValue ,n_CardDataCheckAppDelegate);
	}

	//重置数据请求完成 & 返回和请求数据相符
	private void F_beCardDataNetFinish () {
		// Card and rebirth data arrived; rows are built only when the check also has.
		n_GetCardDataStatus = true;
		F_CheckCardDataNetFinish();
	}

	//重置数据库校验请求完成
	private void F_beCardDataCheckNetFinish () {
		n_GetCardDataCheckStatus = true;
		F_CheckCardDataNetFinish();
	}

	//重置数据 & 返回和请求数据相符
	private void F_CheckCardDataNetFinish () {
		// Both flags must be true; resetting them first means the next page again needs both
		// callbacks before n_GetDataStatus is raised.
		if (n_GetCardDataStatus && n_GetCardDataCheckStatus) {
			n_GetCardDataStatus = false;
			n_GetCardDataCheckStatus = false;
			n_GetDataStatus = true;
		}
	}

	//重置装备数据请求
	private void F_beEquDataNetFinish () {
		n_GetEquDataStatus = true;
		F_CheckEquDataNetFinish();
	}

	//重置装备数据库校验请求完成
	private void F_beEquDataCheckNetFinish () {
		n_GetEquDataCheckStatus = true;
		F_CheckEquDataNetFinish();
	}

	//检查装备数据
	private void F_CheckEquDataNetFinish () {
		// Same rule for equipment: both callbacks, then reset, then hand off to Update.
		if (n_GetEquDataStatus && n_GetEquDataCheckStatus) {
			n_GetEquDataStatus = false;
			n_GetEquDataCheckStatus = false;

			n_GetDataStatus = true;
		}
	}


	//排序的符合筛选条件的数据个数
	public void F_SetSortNetDataStatus () {
		// Called from outside this class when sort data arrives; it pairs with
		// F_SetCheckSortNetDataStatus.
		n_GetSortNetDataStatus = true;

		F_CheckSortDataStatus();
	}

	//排序所有数据
	public void F_SetCheckSortNetDataStatus () {
		n_GetCheckSortNetDataStatus = true;

		F_CheckSortDataStatus();
	}
	
	//检查排序数据
	private void F_CheckSortDataStatus () {
		// Both sort results must arrive before Update redraws; the pair is reset so each sort
		// needs two fresh calls.
		if (n_GetSortNetDataStatus && n_GetCheckSortNetDataStatus) {
			n_GetSortNetDataStatus = false;
			n_GetCheckSortNetDataStatus = false;
			n_GetSortDataStatus = true;
		}
	}

	//PostValue
	public void F_SetPostValue (string nStar = "1,2,3,4,5",string nOrder = "2",string nType = "1",string nField = "1",string nIndex = "1") {
		// Stores every field, which later setters reuse. With all defaults the string is
		// "&star=1,2,3,4,5&order=2&type=1&field=1&index=1".
		n_PostValueStar = nStar;
		n_PostValueOrder = nOrder;
		n_PostValueType = nType;
		n_PostValueField = nField;
		n_PostValueIndex = nIndex;

		n_PostValue = "&star=" + n_PostValueStar
			+ "&order=" + n_PostValueOrder
				+ "&type=" + n_PostValueType
				+ "&field=" + n_PostValueField
				+ "&index=" + n_PostValueIndex;
	}

	//PostValue
	private void F_SetPostValueForIndex (string nIndex = "1", string nType = "1") {
		// Only index and type change; star, order and field keep their last stored values.
		n_PostValueIndex = nIndex;
		n_PostValueType = nType;

		n_PostValue = "&star=" + n_PostValueStar
			+ "&order=" + n_PostValueOrder
			+ "&type=" + n_PostValueType
			+ "&field=" + n_PostValueField
			+ "&index=" + n_PostValueIndex;
	}

	//PostValue
	private void F_SetPostValueForType (string nType = "1",string nIndex = "1") {
		// Same as F_SetPostValueForIndex, with the arguments in the other order.
		n_PostValueType = nType;
		n_PostValueIndex = nIndex;

		n_PostValue = "&star=" + n_PostValueStar
			+ "&order=" + n_PostValueOrder
				+ "&type=" + n_PostValueType
				+ "&field=" + n_PostValueField
				+ "&index=" + n_PostValueIndex;
	}

	/// <summary>
	/// Sets the page counter directly; request methods read it as is, while tab presses and the
	/// more button raise it first.
	/// </summary>
	public void F_SetDataIndex (int nIndex = 1) {
		n_DataIndex = nIndex;
	}

	//Material PostValue
	public void F_SetMaterialPostValue (string nStar = "1,2,3,4,5",string nOrder = "1",string nType = "1",string nField = "1",string nIndex = "1",string nSelCardGID = "1") {
		// Material queries also carry mainCard. With all defaults the string is
		// "&star=1,2,3,4,5&order=1&type=1&field=1&index=1&mainCard=1".
		n_PostValueStar = nStar;
		n_PostValueOrder = nOrder;
		n_PostValueType = nType;
		n_PostValueField = nField;
		n_PostValueIndex = nIndex;
		n_PostValueSelCardGID = nSelCardGID;

		n_PostValue = "&star=" + n_PostValueStar
			+ "&order=" + n_PostValueOrder
				+ "&type=" + n_PostValueType
				+ "&field=" + n_PostValueField
				+ "&index=" + n_PostValueIndex
				+ "&mainCard=" + n_PostValueSelCardGID;

		Debug.LogWarning(n_PostValue);
	}

	//Material PostValue for index
	private void F_SetMaterialPostValueForIndex (string nIndex = "1") {
		// Rebuilds with mainCard kept from the last material setter call.
		n_PostValueIndex = nIndex;

		n_PostValue = "&star=" + n_PostValueStar
			+ "&order=" + n_PostValueOrder
				+ "&type=" + n_PostValueType
				+ "&field=" + n_PostValueField
				+ "&index=" + n_PostValueIndex
				+ "&mainCard=" + n_PostValueSelCardGID;
	}

	//Material PostCard set
	private void F_SetMaterialPostValueForSelCardGID (string nSelCardGID = "1") {
		// Sets only the main card; the other fields stay as last stored.
		n_PostValueSelCardGID = nSelCardGID;

		n_PostValue = "&star=" + n_PostValueStar
			+ "&order=" + n_PostValueOrder
				+ "&type=" + n_PostValueType
				+ "&field=" + n_PostValueField
				+ "&index=" + n_PostValueIndex
				+ "&mainCard=" + n_PostValueSelCardGID;
	}

	//Material PostValue for type
	private void F_SetMaterialPostValueForType (string nType = "1",string nIndex = "1") {
		// Changes type and index, keeping star, order, field and mainCard.
		n_PostValueType = nType;
		n_PostValueIndex = nIndex;

		n_PostValue = "&star=" + n_PostValueStar
			+ "&order=" + n_PostValueOrder
				+ "&type=" + n_PostValueType
				+ "&field=" + n_PostValueField
				+ "&index=" + n_PostValueIndex
				+ "&mainCard=" + n_PostValueSelCardGID;
	}

	//轮回素材PostValue
	public void F_SetRebirthPostValue (string nStar = "3,4,5",string nOrder = "2",string nType = "1",string nField = "1",string nIndex = "1") {
		// Rebirth default stars are "3,4,5" and no mainCard is sent.
		n_PostValueStar = nStar;
		n_PostValueOrder = nOrder;
		n_PostValueType = nType;
		n_PostValueField = nField;
		n_PostValueIndex = nIndex;

		n_PostValue = "&star=" + n_PostValueStar
			+ "&order=" + n_PostValueOrder
				+ "&type=" + n_PostValueType
				+ "&field=" + n_PostValueField
				+ "&index=" + n_PostValueIndex;
	}

	//轮回素材
	public void F_SetRebirthMaterialPostValue (string nStar = "3,4,5",string nOrder = "1",string nType = "1",string nField = "1",string nIndex = "1",string nSelCardGID = "1") {
		// Rebirth material defaults: stars "3,4,5", order "1", and mainCard appended.
		n_PostValueStar = nStar;
		n_PostValueOrder = nOrder;
		n_PostValueType = nType;
		n_PostValueField = nField;
		n_PostValueIndex = nIndex;
		n_PostValueSelCardGID = nSelCardGID;
		
		n_PostValue = "&star=" + n_PostValueStar
			+ "&order=" + n_PostValueOrder
				+ "&type=" + n_PostValueType
				+ "&field=" + n_PostValueField
				+ "&index=" + n_PostValueIndex
				+ "&mainCard=" + n_PostValueSelCardGID;
	}

	//Current Tab status
	public Bag_TabButtonManager.TabButtonType F_GetCurrentTabStatus () {
		// Tab type last stored by F_ButtonFunction or F_SetCurrentTabStatus.
		return n_LastTabButtonType;
	}

	public void F_SetCurrentTabStatus (Bag_TabButtonManager.TabButtonType nButtonType = Bag_TabButtonManager.TabButtonType.ReBirthMaterial) {
		// Changes the tab type without clearing rows or requesting data.
		n_LastTabButtonType = nButtonType;
	}

	//Get Material Type
	public Bag_TabButtonManager.TabButtonType F_GetMaterialType () {
		// Weapon, armor and mounts all map to PowerUpMaterialWeapon; any other power-up card type
		// returns its own enum value plus 5 cast back to the enum.
		Bag_TabButtonManager.TabButtonType tmpType = Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon;

		if (n_DBManager.m_BagDB.F_GetPowerUpCardData().n_DataType != Bag_TabButtonManager.TabButtonType.PowerUpWeapon) {
			if (n_DBManager.m_BagDB.F_GetPowerUpCardData().n_DataType != Bag_TabButtonManager.TabButtonType.PowerUpArmor) {
				if (n_DBManager.m_BagDB.F_GetPowerUpCardData().n_DataType != Bag_TabButtonManager.TabButtonType.PowerUpMounts) {
					tmpType = (Bag_TabButtonManager.TabButtonType)((int)(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_DataType) + 5);
				}
			}
		}

		return tmpType;
	}


	//==========================================

	//清除全部选择列表数据
	private void F_ClearAllSelData () {
		// Empties the material selection dictionary held by the bag database.
		n_DBManager.m_BagDB.F_GetPowerMaterialCardGIDDic().Clear();
	}
	
	//全选按钮
	public void F_AllSelectButtonFunction () {
		// A different material type since the last select-all drops the earlier selection first.
		if (n_LastSelCardDataType != n_DataCopyType) {
			F_ClearAllSelData();
		}

		n_LastSelCardDataType = n_DataCopyType;

		// Adds only while the selection has fewer entries than the list and fewer than 50.
		// Example: 12 rows with 12 selected goes to the equal-count tip, and 50 selected goes to
		// the full-list tip.
		if (n_DBManager.m_BagDB.F_GetPowerMaterialCardGIDDic().Count < n_DataCopyArr.Count && n_DBManager.m_BagDB.F_GetPowerMaterialCardGIDDic().Count < 50) {
			//检测是否超过2星 超过2星做提示
			if (F_CheckStarStatus(0,n_DataCopyArr,n_DataCopyType)) {
				// When any shown entry has more than 2 stars nothing is added here; the alert is
				// given F_StarCheckTipsFunction's name as a string, so renaming that method breaks
				// the link.
				n_AlertManager.F_ShowAlert(n_StarCheckTipsPrefab,string.Empty,this.gameObject,"F_StarCheckTipsFunction",string.Empty);
			}
			else {
				for (int i = 0; i < n_DataCopyArr.Count; i ++) {
					switch (n_DataCopyType) {
					case Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard:
						// Each entry checks the database's max, so once it is reached the loop
						// keeps running but adds and marks nothing more.
						if (n_DBManager.m_BagDB.F_CheckPowerUpMaterialCardCount() < n_DBManager.m_BagDB.F_GetMaxPowerUpMaterialCardCount()) {
							CardDB.HasHumanCard tmpMaterialCardData = (CardDB.HasHumanCard)n_DataCopyArr[i];

							//Add Material list
							n_DBManager.m_BagDB.F_AddPowerUpMaterialCardGID(tmpMaterialCardData.id.ToString(),tmpMaterialCardData.baseInfo.id.ToString());

							//Mark cell
							GameObject tmpCell = (GameObject)n_CellArr[i];

							tmpCell.GetComponent<PUR_ListPanel_PowerUpMaterialCellManager>().F_SetMarkStatus();
						}
						break;
					case Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon:
					case Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor:
					case Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts:
					case Bag_TabButtonManager.TabButtonType.PowerUpMaterialTreatrue:
						// Equipment materials follow the same limit check, add and mark as cards.
						if (n_DBManager.m_BagDB.F_CheckPowerUpMaterialCardCount() < n_DBManager.m_BagDB.F_GetMaxPowerUpMaterialCardCount()) {
							CardDB.HasEquCard tmpEquMaterialCardData = (CardDB.HasEquCard)n_DataCopyArr[i];
							n_DBManager.m_BagDB.F_AddPowerUpMaterialCardGID(tmpEquMaterialCardData.id.ToString(),tmpEquMaterialCardData.baseInfo.id.ToString());
							
							GameObject tmpCell = (GameObject)n_CellArr[i];
							tmpCell.GetComponent<PUR_ListPanel_PowerUpMaterialCellManager>().F_SetMarkStatus();
						}
						break;
					}
				}
			}
		}
		
		//当前选择列表中个数和添加之前
		else if (n_DBManager.m_BagDB.F_GetPowerMaterialCardGIDDic().Count == n_DataCopyArr.Count && n_DBManager.m_BagDB.F_GetPowerMaterialCardGIDDic().Count < 50) {
			// Every shown entry is already selected, so only a tip is shown.
			n_InitTipsManager.F_InitTipsPanel();
			n_InitTipsManager.F_InitTips(n_SelLimitCheckTipsPrefab,n_DBManager.F_GetStrById(240),-70,false,null);
		}
		
		//卡片列表已经满了
		else if (n_DBManager.m_BagDB.F_GetPowerMaterialCardGIDDic().Count == 50) {
			// The selection holds 50 entries, so only a tip is shown.
			n_InitTipsManager.F_InitTipsPanel();
			n_InitTipsManager.F_InitTips(n_SelLimitCheckTipsPrefab,n_DBManager.F_GetStrById(241),-70,false,null);
		}


		// The selection label refreshes whichever branch ran.
		n_PUR_Manager.F_UpdateSelCardLable();
	}

	//===============
	//判断当前是否有2星以上卡牌
	private bool F_CheckStarStatus (int nStartIndex = 0,ArrayList nDataArr = null,Bag_TabButtonManager.TabButtonType nType = Bag_TabButtonManager.TabButtonType.Null) {
		bool tmpReturn = false;

		// Scans every entry from nStartIndex with no early exit, so the result is true when any
		// entry's star value is above 2; an empty list returns false.
		for (int i = nStartIndex; i < nDataArr.Count; i ++) {
			switch (nType) {
			case Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard:
			case Bag_TabButtonManager.TabButtonType.ReBirthMaterial:
				CardDB.HasHumanCard tmpMaterialCardData = (CardDB.HasHumanCard)nDataArr[i];

				if (tmpMaterialCardData.baseInfo.start > 2) {
					tmpReturn = true;
				}
				break;
			case Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon:
			case Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor:
			case Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts:
			case Bag_TabButtonManager.TabButtonType.PowerUpMaterialTreatrue:
				// For equipment the star is only tested while the selection is below the
				// database's max.
				if (n_DBManager.m_BagDB.F_CheckPowerUpMaterialCardCount() < n_DBManager.m_BagDB.F_GetMaxPowerUpMaterialCardCount()) {
					CardDB.HasEquCard tmpEquMaterialCardData = (CardDB.HasEquCard)n_DataCopyArr[i];
					if (tmpEquMaterialCardData.baseInfo.start > 2) {
						tmpReturn = true;
					}
				}
				break;
			}
		}

		return tmpReturn;
	}

	//判断当前是否有2星以上卡牌点击回调
	private void F_StarCheckTipsFunction (AlertMgr.EM_AlertRetVal n_ClickButtonType) {
		// Only the OK answer adds entries; the label refresh at the end runs for any answer.
		if (n_ClickButtonType == AlertMgr.EM_AlertRetVal.OK) {
			//Clear all selData
			if (n_LastSelCardDataType != n_DataCopyType) {
				F_ClearAllSelData();
			}
			
			n_LastSelCardDataType = n_DataCopyType;
			
			// Same limits as select-all, without the star check the player has just accepted.
			if (n_DBManager.m_BagDB.F_GetPowerMaterialCardGIDDic().Count < n_DataCopyArr.Count && n_DBManager.m_BagDB.F_GetPowerMaterialCardGIDDic().Count < 50) {
				for (int i = 0; i < n_DataCopyArr.Count; i ++) {
					switch (n_DataCopyType) {
					case Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard:
						if (n_DBManager.m_BagDB.F_CheckPowerUpMaterialCardCount() < n_DBManager.m_BagDB.F_GetMaxPowerUpMaterialCardCount()) {
							CardDB.HasHumanCard tmpMaterialCardData = (CardDB.HasHumanCard)n_DataCopyArr[i];
							
							//Add Material list
							n_DBManager.m_BagDB.F_AddPowerUpMaterialCardGID(tmpMaterialCardData.id.ToString(),tmpMaterialCardData.baseInfo.id.ToString());
							
							//Mark cell
							GameObject tmpCell = (GameObject)n_CellArr[i];
							
							tmpCell.GetComponent<PUR_ListPanel_PowerUpMaterialCellManager>().F_SetMarkStatus();
						}
						break;
					case Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon:
					case Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor:
					case Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts:
					case Bag_TabButtonManager.TabButtonType.PowerUpMaterialTreatrue:
						if (n_DBManager.m_BagDB.F_CheckPowerUpMaterialCardCount() < n_DBManager.m_BagDB.F_GetMaxPowerUpMaterialCardCount()) {
							CardDB.HasEquCard tmpEquMaterialCardData = (CardDB.HasEquCard)n_DataCopyArr[i];
							n_DBManager.m_BagDB.F_AddPowerUpMaterialCardGID(tmpEquMaterialCardData.id.ToString(),tmpEquMaterialCardData.baseInfo.id.ToString());
							
							GameObject tmpCell = (GameObject)n_CellArr[i];
							tmpCell.GetComponent<PUR_ListPanel_PowerUpMaterialCellManager>().F_SetMarkStatus();
						}
						break;
					}
				}
			}
		}

		// Refreshes the selection label even when the alert was dismissed.
		n_PUR_Manager.F_UpdateSelCardLable();
	}
}
