/*
 * Builds and pages a scrolling list of bag entries, either cards or equipment, from the data array
 * held by BagDB. A tab or "more" press sends two requests through BagDB, one for page index n and
 * a check request for n+1. Each completion callback sets its own flag, and only when both flags
 * are set is n_GetDataStatus raised; Update then consumes it and appends rows. Sorting uses a
 * similar pair of flags set by outside callers, but it rebuilds every row. F_InitScript must run
 * first, since every other path uses the DBManager it looks up.
 */
using UnityEngine;
using System.Collections;

public class ZZ_Help_CreateListCellManager : MonoBehaviour {

	public GameObject ListCellPrefab = null;
	public GameObject ListCellStarPrefab = null;
	public GameObject ListCellBattleSignPrefab = null;
	public GameObject ListCellItemSignPrefab = null;
	public GameObject ListCellMortButtonPrefab = null;
	public GameObject ListCellTipsButtonPrefab = null;
	
	public GameObject n_ListCellParent = null;
	public GameObject n_ScrollPanel = null;

	/// <summary>
	/// Every instantiated row in creation order; F_ClearAllCell destroys them from the front.
	/// </summary>
	private ArrayList n_CellArr = null;
	/// <summary>
	/// Index of the first row the next CreateListCell builds.
	/// </summary>
	private int n_ListCellCurrentCount = 0;

	private GameObject n_ListCellMoreButton = null;
	
	private CreateListCellManager.CreateListType n_CreateListType = CreateListCellManager.CreateListType.MonsterListType;
	
	/// <summary>
	/// Vertical spacing of rows: row i sits at y = -i*148, so row 3 is at -444.
	/// </summary>
	private float ListCellDisHeight = 148;
	/// <summary>
	/// Horizontal spacing of star icons: star j sits at x = 25*j.
	/// </summary>
	private int ListCellStarWidthDis = 25;

	private string n_ListCellSearchSQLText = string.Empty;

	private GameObject n_ListCellTipsButton = null;

	private CustomDelegate.AppDelegate n_CardAppDelegate = null;
	private CustomDelegate.AppDelegate n_EquAppDelegate = null;

	private CustomDelegate.AppDelegate n_CardDataCheckAppDelegate = null;
	private CustomDelegate.AppDelegate n_EquDataCheckAppDelegate = null;

	/// <summary>
	/// Raised once both requests of a page have completed, and consumed in Update.
	/// </summary>
	private bool n_GetDataStatus = false;

	private bool n_GetCardDataStatus = false;
	private bool n_GetCardDataCheckStatus = false;

	private bool n_GetEquDataStatus = false;
	private bool n_GetEquDataCheckStatus = false;

	/// <summary>
	/// Raised once both sort completions have arrived, and consumed in Update.
	/// </summary>
	private bool n_GetSortDataStatus = false;

	private bool n_GetSortNetDataStatus = false;
	private bool n_GetCheckSortNetDataStatus = false;

	private Bag_TabButtonManager.TabButtonType n_LastTabButtonType = Bag_TabButtonManager.TabButtonType.Card;

	/// <summary>
	/// Page index sent as "index". F_ButtonFunction increments it before each send, so the first
	/// request after a reset sends 1.
	/// </summary>
	private int n_DataIndex = 0;
	/// <summary>
	/// Data count after the last build. Example: after a 10-entry page it is 10; when the next page
	/// brings the data to 20, F_CreateCell starts at 10 and builds rows 10 to 19.
	/// </summary>
	private int n_LastCellIndex = 0;

	/// <summary>
	/// Query fragment rebuilt from the five parts below whenever any of them changes.
	/// </summary>
	private string n_PostValue = string.Empty;

	private string n_PostValueStar = string.Empty;
	private string n_PostValueOrder = string.Empty;
	private string n_PostValueType = string.Empty;
	private string n_PostValueField = string.Empty;
	private string n_PostValueIndex = string.Empty;

	private DBManager n_DBManager = null;

	public ZZ_Help_ChangeButtonManager n_ChangeButtonManager = null;

	private CustomDelegate.AppDelegate n_MoreButtonDelegate = null;

	/// <summary>
	/// Each flag is cleared before its work, so one completed pair yields exactly one build.
	/// </summary>
	void Update () {

		if(n_GetDataStatus){
			n_GetDataStatus = false;

			F_CreateCell();
		}

		if(n_GetSortDataStatus){
			n_GetSortDataStatus = false;
			F_SortCell();
		}

	}

	public void F_InitScript () {

		if(n_DBManager == null){
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}

		if(n_MoreButtonDelegate == null){
			n_MoreButtonDelegate = new CustomDelegate.AppDelegate(F_MoreButton);
		}

		// Resets the filter to the same defaults F_SetPostValue uses.
		F_SetPostValue("1,2,3,4,5","2","1","1","1");
	}

	public void F_CreateCell () {
		// Appends rows for data added since the last build.
		n_ListCellCurrentCount = n_LastCellIndex;

		if(n_DBManager.m_BagDB.F_GetDataArr() != null){
			n_LastCellIndex = n_DBManager.m_BagDB.F_GetDataArr().Count;

			// The more and tips buttons are removed so CreateListCell can place them again below
			// the new last row.
			F_ClearMoreButton();
			F_ClearTipsButton();
			
			CreateListCell();
		}
	}

	/// <summary>
	/// Rebuilds from scratch. F_ClearAllCell resets the start index to 0, so every entry in the
	/// data array gets a new row.
	/// </summary>
	public void F_SortCell () {
		n_ListCellCurrentCount = n_LastCellIndex;
		
		if(n_DBManager.m_BagDB.F_GetDataArr() != null){
			F_ClearAllCell();
			
			n_LastCellIndex = n_DBManager.m_BagDB.F_GetDataArr().Count;
			
			CreateListCell();
		}
	}

	/// <summary>
	/// Resets paging and the data array but leaves the existing rows in place.
	/// </summary>
	public void F_ClearDataIndex () {
		n_DataIndex = 0;
		n_DBManager.m_BagDB.F_ClearDataArr();
	}
	
	public void F_ButtonFunction (Bag_TabButtonManager.TabButtonType nButtnType) {

		// A different tab discards the data, rows and paging. Pressing the same tab again keeps
		// them, so the next page is appended. Only the Card tab resets the filter; equipment tabs
		// keep star, order and field, and overwrite type in F_EquButtonFunction.
		if(n_LastTabButtonType != nButtnType){
			n_DataIndex = 0;

			n_DBManager.m_BagDB.F_ClearDataArr();
			F_ClearAllCell();

			if(nButtnType == Bag_TabButtonManager.TabButtonType.Card){
				F_SetPostValue("1,2,3,4,5","2","1","1","1");
			}
		}

		n_DataIndex++;

		n_LastTabButtonType = nButtnType;

		switch (nButtnType) {
			case Bag_TabButtonManager.TabButtonType.Card:
				F_CardButtonFunction();
				break;
				
			case Bag_TabButtonManager.TabButtonType.Weapon:
			case Bag_TabButtonManager.TabButtonType.Armor:
			case Bag_TabButtonManager.TabButtonType.Mounts:
			case Bag_TabButtonManager.TabButtonType.Treatrue:
				F_EquButtonFunction(nButtnType);
				break;
		}
	}

	private void F_CardButtonFunction () {
		if (n_CardAppDelegate == null) {
			n_CardAppDelegate = new CustomDelegate.AppDelegate(F_beCardDataNetFinish);
		}

		// The first request asks for page n. The second request, below, uses the same filter with
		// index n+1, and the list is built only after both callbacks fire.
		F_SetPostValueForIndex(n_DataIndex.ToString());

		n_DBManager.m_BagDB.F_SendNetRequest(Bag_TabButtonManager.TabButtonType.Card,n_PostValue,n_CardAppDelegate);


		if (n_CardDataCheckAppDelegate == null) {
			n_CardDataCheckAppDelegate = new CustomDelegate.AppDelegate(F_beCardDataCheckNetFinish);
		}

		F_SetPostValueForIndex((n_DataIndex + 1).ToString());

		n_DBManager.m_BagDB.F_SendCheckNetDataRequest(n_PostValue, n_CardDataCheckAppDelegate);
	}

	private void F_EquButtonFunction (Bag_TabButtonManager.TabButtonType nButton) {

		if (n_EquAppDelegate == null) {
			n_EquAppDelegate = new CustomDelegate.AppDelegate(F_beEquDataNetFinish);
		}

		// The "type" value is the integer value of the tab enum.
		F_SetPostValueForType(((int)nButton).ToString(),n_DataIndex.ToString());

		n_DBManager.m_BagDB.F_SendNetRequest(nButton,n_PostValue,n_EquAppDelegate);

		if (n_EquDataCheckAppDelegate == null) {
			n_EquDataCheckAppDelegate = new CustomDelegate.AppDelegate(F_beEquDataCheckNetFinish);
		}

		F_SetPostValueForType(((int)nButton).ToString(), (n_DataIndex + 1).ToString());

		n_DBManager.m_BagDB.F_SendCheckNetDataRequest(n_PostValue,n_EquDataCheckAppDelegate);
	}

	private void F_beCardDataNetFinish () {
		n_GetCardDataStatus = true;
		F_CheckCardDataNetFinish();
	}

	private void F_beCardDataCheckNetFinish () {
		n_GetCardDataCheckStatus = true;
		F_CheckCardDataNetFinish();
	}

	/// <summary>
	/// Builds only once both callbacks have arrived, in either order. Both flags are then cleared,
	/// so the next pair starts fresh.
	/// </summary>
	private void F_CheckCardDataNetFinish () {
		if(n_GetCardDataStatus && n_GetCardDataCheckStatus){
			n_GetCardDataStatus = false;
			n_GetCardDataCheckStatus = false;
			
			n_GetDataStatus = true;
		}
	}

	private void F_beEquDataNetFinish () {
		n_GetEquDataStatus = true;
		F_CheckEquDataNetFinish();
	}

	private void F_beEquDataCheckNetFinish () {
		n_GetEquDataCheckStatus = true;
		F_CheckEquDataNetFinish();
	}

	private void F_CheckEquDataNetFinish () {
		if(n_GetEquDataStatus && n_GetEquDataCheckStatus){
			n_GetEquDataStatus = false;
			n_GetEquDataCheckStatus = false;

			n_GetDataStatus = true;
		}
	}

	/// <summary>
	/// Public hooks for outside code. Each one supplies one half of the sort pair.
	/// </summary>
	public void F_SetSortNetDataStatus () {
		n_GetSortNetDataStatus = true;
		F_CheckSortDataStatus();
	}

	public void F_SetCheckSortNetDataStatus () {
		n_GetCheckSortNetDataStatus = true;
		F_CheckSortDataStatus();
	}

	private void F_CheckSortDataStatus () {
		if(n_GetSortNetDataStatus && n_GetCheckSortNetDataStatus){
			n_GetSortNetDataStatus = false;
			n_GetCheckSortNetDataStatus = false;

			n_GetSortDataStatus = true;
		}
	}

	/// <summary>
	/// With the defaults this yields
	/// "&amp;star=1,2,3,4,5&amp;order=2&amp;type=1&amp;field=1&amp;index=1".
	/// </summary>
	public void F_SetPostValue (string nStar = "1,2,3,4,5",string nOrder = "2",string nType = "1",string nField = "1",string nIndex = "1") {
		n_PostValueStar = nStar;
		n_PostValueOrder = nOrder;
		n_PostValueType = nType;
		n_PostValueField = nField;
		n_PostValueIndex = nIndex;

		n_PostValue = "&star=" + n_PostValueStar + "&order=" + n_PostValueOrder + "&type=" + n_PostValueType + "&field=" + n_PostValueField + "&index=" + n_PostValueIndex;
	}

	/// <summary>
	/// Replaces only the index and keeps the other four parts.
	/// </summary>
	private void F_SetPostValueForIndex (string nIndex = "1") {
		n_PostValueIndex = nIndex;
		n_PostValue = "&star=" + n_PostValueStar + "&order=" + n_PostValueOrder + "&type=" + n_PostValueType + "&field=" + n_PostValueField + "&index=" + n_PostValueIndex;
	}

	private void F_SetPostValueForType (string nType = "1",string nIndex = "1") {
		n_PostValueType = nType;
		n_PostValueIndex = nIndex;
		n_PostValue = "&star=" + n_PostValueStar + "&order=" + n_PostValueOrder + "&type=" + n_PostValueType + "&field=" + n_PostValueField + "&index=" + n_PostValueIndex;
	}

	/// <summary>
	/// Because F_ButtonFunction increments before sending, setting 1 here and then pressing the
	/// same tab sends index 2.
	/// </summary>
	public void F_SetDataIndex (int nIndex = 1) {
		n_DataIndex = nIndex;
	}
	
	/// <summary>
	/// Removes element 0 on each pass. The count is captured first because the list shrinks inside
	/// the loop.
	/// </summary>
	public void F_ClearAllCell () {

		if(n_CellArr != null && n_CellArr.Count > 0){
			int ArrCount = n_CellArr.Count;

			for(int i = 0;i < ArrCount;i++){
				GameObject item = (GameObject)n_CellArr[0];
				Destroy(item);
				n_CellArr.RemoveAt(0);
			}
		}

		n_ListCellCurrentCount = 0;

		n_LastCellIndex = 0;
		
		F_ClearMoreButton();
		F_ClearTipsButton();

		// Scrolls back to the top after a full clear.
		n_ScrollPanel.GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 0;
	}

	public void F_ClearMoreButton () {
		if(n_ListCellMoreButton != null){
			Destroy(n_ListCellMoreButton);
			n_ListCellMoreButton = null;
		}
	}

	public void F_ClearTipsButton () {
		if(n_ListCellTipsButton != null){
			Destroy(n_ListCellTipsButton);
			n_ListCellTipsButton = null;
		}
	}
	
	/// <summary>
	/// Re-sends for the last tab. Because the tab is unchanged, paging advances instead of
	/// resetting.
	/// </summary>
	public void F_MoreButton () {
		F_ClearMoreButton();
		F_ClearTipsButton();
		F_ButtonFunction(n_LastTabButtonType);
		n_ScrollPanel.GetComponent<UIDraggablePanel>().enabled = true;
	}

	public void F_SetCreateListType (CreateListCellManager.CreateListType ListType) {
		n_CreateListType = ListType;
	}

	public CreateListCellManager.CreateListType F_GetCreateListType () {
		return n_CreateListType;
	}

	public string F_GetSearchSQLText () {
		return n_ListCellSearchSQLText;
	}

	/// <summary>
	/// Creates rows from n_ListCellCurrentCount up to the data count, then adds the more button and
	/// tips button as needed.
	/// </summary>
	private void CreateListCell () {

		if(n_CellArr == null) {
			n_CellArr = new ArrayList();
		}

		// This local DBManager shadows the field and is fetched again by tag.
		DBManager n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		AtlasManager n_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
		ConfigDB n_ConfigManager = n_DBManager.m_ConfigDB;
		BagDB n_BagDB = n_DBManager.m_BagDB;

		int CellCount = n_BagDB.F_GetDataArr().Count;

		// With fewer than 6 entries, dragging is disabled.
		if(CellCount < 6){
			n_ScrollPanel.GetComponent<UIDraggablePanel>().enabled = false;
		}else{
			n_ScrollPanel.GetComponent<UIDraggablePanel>().enabled = true;
		}

		for(int i = n_ListCellCurrentCount;i < CellCount;i++){

			GameObject ItemListCell = Instantiate(ListCellPrefab,Vector3.zero,Quaternion.identity) as GameObject;
			ItemListCell.transform.parent = n_ListCellParent.transform;
			ItemListCell.transform.localScale = Vector3.one;
			ItemListCell.transform.localPosition = new Vector3(0,-(i * ListCellDisHeight),0);

			n_CellArr.Add(ItemListCell);
			
			ZZ_Help_ListCellManager n_ListCellManager = ItemListCell.GetComponent<ZZ_Help_ListCellManager>();
			
			int HumanStar = 0;
			bool HumanBeUse = false;

			// The list type, set separately through F_SetCreateListType, decides which entry type
			// each element is cast to. It must match the data the last tab loaded, or the cast
			// throws.
			switch (n_CreateListType) {
				case CreateListCellManager.CreateListType.MonsterListType:
					CardDB.HasHumanCard MonsterCard = (CardDB.HasHumanCard)n_BagDB.F_GetDataArr()[i];
					HumanStar =  MonsterCard.baseInfo.start;
					HumanBeUse = MonsterCard.isUse;
					
					n_ListCellManager.F_SetCellTagIndex(i);

					// Shows "level/cap" where cap is star*10; for example, level 12 at 3 stars
					// shows "12/30".
					n_ListCellManager.n_LableLevel.text = MonsterCard.level + "/" + (MonsterCard.baseInfo.start * 10);
					n_ListCellManager.n_LableName.text = n_DBManager.F_GetStrById(MonsterCard.baseInfo.id);

					n_ListCellManager.F_SetChangeButtonDelegate(n_ChangeButtonManager.F_GetChangeButtonDelegate(),i);
					n_AtlasManager.F_ChangeCardAtlas(n_ListCellManager.n_BtnIcon,n_ConfigManager.m_GeneralConfig.F_GetCardInfoById(MonsterCard.baseInfo.id).pic,AtlasManager.ImageType.Icon,AtlasManager.SpriteType.SlicedSprite);
				break;
				
				case CreateListCellManager.CreateListType.WeaponListType:
				case CreateListCellManager.CreateListType.ArmorListType:
				case CreateListCellManager.CreateListType.MountsListType:
				case CreateListCellManager.CreateListType.TreatureListType:
					CardDB.HasEquCard EquCard = (CardDB.HasEquCard)n_BagDB.F_GetDataArr()[i];
					HumanStar =  EquCard.baseInfo.start;
					HumanBeUse = EquCard.isUse;
					// Logs each equipment entry's in-use flag.
					Debug.Log("ItemBeUse = " + HumanBeUse);
					
					n_ListCellManager.F_SetCellTagIndex(i);

					n_ListCellManager.n_LableLevel.text = EquCard.level + "/" + (EquCard.baseInfo.start * 10);
					n_ListCellManager.n_LableName.text = n_DBManager.F_GetStrById(EquCard.baseInfo.id);

					n_ListCellManager.F_SetChangeButtonDelegate(n_ChangeButtonManager.F_GetChangeButtonDelegate(),i);
					n_AtlasManager.F_ChangeCardAtlas(n_ListCellManager.n_BtnIcon,n_ConfigManager.m_WeaponConfig.F_GetEquInfoById(EquCard.baseInfo.id).pic,AtlasManager.ImageType.Icon,AtlasManager.SpriteType.SlicedSprite);
				break;
			}
			
			// Creates one star icon per star value, parented to the row's star holder.
			for(int j = 0;j < HumanStar;j++){
				GameObject ItemListCellStar = Instantiate(ListCellStarPrefab,Vector3.zero,Quaternion.identity) as GameObject;
				ItemListCellStar.transform.parent = n_ListCellManager.n_StarManager.transform;

				ItemListCellStar.transform.localScale = new Vector3(24,24,1);
				ItemListCellStar.transform.localPosition = new Vector3(ListCellStarWidthDis * j,0,0);
			}
			
			// Marks entries in use: the battle sign in the monster list, the item sign in the
			// others.
			if(HumanBeUse){
				GameObject ItemSign = null;

				if(n_CreateListType == CreateListCellManager.CreateListType.MonsterListType){
					ItemSign = Instantiate(ListCellBattleSignPrefab,Vector3.zero,Quaternion.identity) as GameObject;
				}else{
					ItemSign = Instantiate(ListCellItemSignPrefab,Vector3.zero,Quaternion.identity) as GameObject;
				}

				ItemSign.transform.parent = ItemListCell.transform;
				
				ItemSign.transform.localScale = Vector3.one;
				ItemSign.transform.localPosition = new Vector3(-200,-47,-2);
			}
		}

		// When BagDB reports the check status, the more button goes just below the last row; with
		// 10 rows it sits at y = -1480 + 10 = -1470.
		if(n_BagDB.F_GetCheckListDataStatus()){

			n_ListCellMoreButton = Instantiate(ListCellMortButtonPrefab,Vector3.zero,Quaternion.identity) as GameObject;
			n_ListCellMoreButton.transform.parent = n_ListCellParent.transform;

			n_ListCellMoreButton.transform.localScale = Vector3.one;
			n_ListCellMoreButton.transform.localPosition = new Vector3(4.5f,-(CellCount*ListCellDisHeight) + 10,-2);

			n_ListCellMoreButton.GetComponent<ZZ_Help_MoreButtonManager>().F_SetMoreButtonDelegate(n_MoreButtonDelegate);
		}

		// The tips button appears only for an empty list, and only if none exists yet; its text is
		// the string looked up by id.
		if(CellCount == 0 && n_ListCellTipsButton == null){
			n_ListCellTipsButton = Instantiate(ListCellTipsButtonPrefab,Vector3.zero,Quaternion.identity) as GameObject;
			n_ListCellTipsButton.transform.parent = n_ListCellParent.transform;

			n_ListCellTipsButton.transform.localScale = Vector3.one;
			n_ListCellTipsButton.transform.localPosition = new Vector3(0,-285,-12);

			n_ListCellTipsButton.GetComponent<Formation_ListCellTipsManager>().F_InitData(n_DBManager.F_GetStrById(524));
		}

		// The tips button's type is refreshed on each build, so a kept tips button follows the
		// current list type.
		if(n_ListCellTipsButton != null){
			n_ListCellTipsButton.GetComponent<Formation_ListCellTipsManager>()._type = n_CreateListType;
		}

		// Logs the list type used for this build.
		Debug.Log("n_CreateListType______:" + n_CreateListType);

	}
}
