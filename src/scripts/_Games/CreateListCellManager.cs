/*
 * Builds a scrolling list of bag entries, either cards or equipment, as UI cells from the BagDB
 * data array and pages in more entries through network requests. F_ButtonFunction sends two
 * requests per page: a data request for page n_DataIndex and a check request for page
 * n_DataIndex+1. Each callback sets its own flag, and when both flags of a pair are set,
 * n_GetDataStatus is raised so that Update runs F_CreateCell, which appends cells from
 * n_LastCellIndex onward. Sorting works the same way through a second flag pair, but makes Update
 * rebuild every cell through F_SortCell. F_InitScript must run before paging or building, because
 * it caches n_DBManager and ScrollPanel and sets the default post string.
 */
using UnityEngine;
using System.Collections;

public class CreateListCellManager : MonoBehaviour
{
    public GameObject ListCellPrefab;
    public GameObject ListCellStarPrefab;
    public  GameObject ListCellBattleSignPrefab;
    public GameObject ListCellItemSignPrefab;
    public GameObject ListCellMortButtonPrefab;
    public GameObject ListCellTipsButtonPrefab;
    public GameObject n_ListCellParent;
    private GameObject ScrollPanel;
	/// <summary>
	/// Vertical spacing between cells: cell i sits at y = -i * 148, so cell 3 is at -444.
	/// </summary>
	private float ListCellDisHeight = 148;
    /// <summary>
    /// Horizontal step between star icons inside one cell.
    /// </summary>
    private int ListCellStarWidthDis = 25;
    /// <summary>
    /// Holds every instantiated list cell so F_ClearAllCell can destroy them; the more and tips
    /// buttons are tracked separately, not here.
    /// </summary>
    private ArrayList n_CellArr;
    /// <summary>
    /// First data index CreateListCell builds from; cells below this index are kept as they are.
    /// </summary>
    private int n_ListCellCurrentCount = 0;
	private string n_ListCellSearchSQLText = string.Empty;
    private GameObject n_ListCellMoreButton;
    private CreateListType n_CreateListType;
    private GameObject n_ListCellTipsButton;
	/// <summary>
	/// The four callbacks are created lazily on first use and then reused for every later request.
	/// </summary>
	private CustomDelegate.AppDelegate n_CardAppDelegate;
	private CustomDelegate.AppDelegate n_EquAppDelegate;
	private CustomDelegate.AppDelegate n_CardDataCheckAppDelegate;
	private CustomDelegate.AppDelegate n_EquDataCheckAppDelegate;
	/// <summary>
	/// Raised only when a data/check request pair has fully completed; Update consumes it and
	/// clears it.
	/// </summary>
	private bool n_GetDataStatus = false;
	private bool n_GetCardDataStatus = false;
	private bool n_GetCardDataCheckStatus = false;
	private bool n_GetEquDataStatus = false;
	private bool n_GetEquDataCheckStatus = false;
	private bool n_GetSortDataStatus = false;
	private bool n_GetSortNetDataStatus = false;
	private bool n_GetCheckSortNetDataStatus = false;
	/// <summary>
	/// Last tab requested; a different tab resets paging, the bag data and the cells.
	/// </summary>
	private Bag_TabButtonManager.TabButtonType n_LastTabButtonType;
	/// <summary>
	/// Page number sent in requests; it is incremented before each send, so the first request after
	/// a tab change asks for page 1.
	/// </summary>
	private int n_DataIndex = 0;
	/// <summary>
	/// Data count at the last build; the next append starts from this index.
	/// </summary>
	private int n_LastCellIndex = 0;
	/// <summary>
	/// Query string built from the five parts below and passed to each request.
	/// </summary>
	private string n_PostValue;
	private string n_PostValueStar;
	private string n_PostValueOrder;
	private string n_PostValueType;
	private string n_PostValueField;
	private string n_PostValueIndex;
	private DBManager n_DBManager;
    public enum CreateListType
    {
        MonsterListType,
        WeaponListType,
        ArmorListType,
        MountsListType,
        TreatureListType,
    }


    public void F_InitListCell()
    {
        CreateListCell();
	}

    #region 静态列表

    /// <summary>
    /// Appends one cell per BagDB entry from n_ListCellCurrentCount up to the current count. Each
    /// entry is cast to HasHumanCard for the monster list or HasEquCard otherwise, so the BagDB
    /// contents must match n_CreateListType or the cast throws.
    /// </summary>
    private void CreateListCell()
    {
        if (n_CellArr == null)
        {
            n_CellArr = new ArrayList();
        }
        DBManager nDBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        ConfigDB n_ConfigDB = nDBManager.m_ConfigDB;
        BagDB n_BagDB = nDBManager.m_BagDB;
		int listCount = n_BagDB.F_GetDataArr().Count;
		//  设置滑动板子
		if(listCount < 6)
		{
			ScrollPanel.GetComponent<UIDraggablePanel>().enabled = false;
		}
		else
		{
			ScrollPanel.GetComponent<UIDraggablePanel>().enabled = true;
		}

        // Starting at n_ListCellCurrentCount lets a new page add cells under the existing ones; a
        // count that grows from 10 to 20 builds indices 10..19 at y -1480 down to -2812.
        for (int i = n_ListCellCurrentCount; i < listCount; i++)
        {

            GameObject CretaeListCell = Instantiate(ListCellPrefab,Vector3.zero,Quaternion.identity) as GameObject;
            CretaeListCell.transform.parent = n_ListCellParent.transform;
            CretaeListCell.transform.localScale = Vector3.one;
            CretaeListCell.transform.localPosition = new Vector3(0, -(i * ListCellDisHeight), 0);
            n_CellArr.Add(CretaeListCell);

            int n_star = 0;
            bool isUse = false;
            switch (n_CreateListType)
            {
                case CreateListType.MonsterListType:
                    CardDB.HasHumanCard n_HasHumanCard = (CardDB.HasHumanCard)n_BagDB.F_GetDataArr()[i];
                    n_star = n_HasHumanCard.baseInfo.start;
                    isUse = n_HasHumanCard.isUse;
                    CretaeListCell.GetComponent<CellManager>().F_SetCellTagIndex(i);
                    // Shows the level over the star count times ten; 3 stars at level 12 reads
                    // "12/30".
                    CretaeListCell.GetComponent<CellManager>().n_LableLevel.text = n_HasHumanCard.level + "/" + (n_HasHumanCard.baseInfo.start * 10);
                    CretaeListCell.GetComponent<CellManager>().n_LableName.text = nDBManager.F_GetStrById(n_HasHumanCard.baseInfo.id);
                    UISprite CreateListMonsterSprite = CretaeListCell.GetComponent<CellManager>().n_BtnIcon.GetComponentInChildren<UISlicedSprite>();
                    UIWidget[] nCreateListCellMonster = CretaeListCell.GetComponentsInChildren<UIWidget>();
                    // Resets every widget in the new cell to full opacity.
                    for (int j = 0; j < nCreateListCellMonster.Length; j++)
                    {
                        nCreateListCellMonster[j].alpha = 1.0f;
                    }
                    nDBManager.gameObject.GetComponent<AtlasManager>().F_ChangeCardAtlas(CreateListMonsterSprite.gameObject, n_ConfigDB.m_GeneralConfig.F_GetCardInfoById(n_HasHumanCard.baseInfo.id).pic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite, false,false);
                    break;
                case CreateListType.WeaponListType:
                case CreateListType.ArmorListType:
                case CreateListType.MountsListType:
                case CreateListType.TreatureListType:
                    CardDB.HasEquCard n_HasEquCard = (CardDB.HasEquCard)n_BagDB.F_GetDataArr()[i];
                    n_star = n_HasEquCard.baseInfo.start;
                    isUse = n_HasEquCard.isUse;
                    CretaeListCell.GetComponent<CellManager>().F_SetCellTagIndex(i);
                    CretaeListCell.GetComponent<CellManager>().n_LableLevel.text = n_HasEquCard.level + "/" + (n_HasEquCard.baseInfo.start * 10);
                    CretaeListCell.GetComponent<CellManager>().n_LableName.text = nDBManager.F_GetStrById(n_HasEquCard.baseInfo.id);
                    UISprite CreateListEquSprite = CretaeListCell.GetComponent<CellManager>().n_BtnIcon.GetComponentInChildren<UISlicedSprite>();
                    UIWidget[] nCreateListCellEqu = CretaeListCell.GetComponentsInChildren<UIWidget>();
                    for (int j = 0; j < nCreateListCellEqu.Length; j++)
                    {
                        nCreateListCellEqu[j].alpha = 1.0f;
                    }
                    nDBManager.gameObject.GetComponent<AtlasManager>().F_ChangeCardAtlas(CreateListEquSprite.gameObject, n_ConfigDB.m_WeaponConfig.F_GetEquInfoById(n_HasEquCard.baseInfo.id).pic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite, false,false);
                    break;
            }


            // One star prefab per star, placed 25 units apart, so star j sits at x = 25 * j.
            for (int j = 0; j < n_star; j++)
            {
				GameObject CretaeListStarCell = Instantiate(ListCellStarPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				CretaeListStarCell.transform.parent = CretaeListCell.GetComponent<CellManager>().n_StarManager.transform;
                CretaeListStarCell.transform.localScale = new Vector3(24, 24, 1);
				CretaeListStarCell.transform.localPosition = new Vector3(ListCellStarWidthDis * j, 0, 0);
            }

            // Entries in use get a marker: the battle sign in the monster list, the item sign in
            // every other list, at a fixed offset inside the cell.
            if (isUse)
            {
                GameObject CretaeListSignCell = null;
                if (n_CreateListType == CreateListType.MonsterListType)
                {
                   CretaeListSignCell = Instantiate(ListCellBattleSignPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                }
                else
                {
                    CretaeListSignCell = Instantiate(ListCellItemSignPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                }
                
                CretaeListSignCell.transform.parent = CretaeListCell.transform;
                CretaeListSignCell.transform.localScale = Vector3.one;
                CretaeListSignCell.transform.localPosition = new Vector3(-200, -47, -2);
            }

        }

        // The more button goes just under the last cell at y = -(listCount * 148) + 10; with 20
        // entries that is -2950. It appears only when BagDB reports the check status as true.
        if (n_BagDB.F_GetCheckListDataStatus())
        {
            n_ListCellMoreButton = Instantiate(ListCellMortButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            n_ListCellMoreButton.transform.parent = n_ListCellParent.transform;
            n_ListCellMoreButton.transform.localScale = Vector3.one;
            n_ListCellMoreButton.transform.localPosition = new Vector3(4.5f, -(listCount * ListCellDisHeight) + 10, -2);
        }

        // The tips button appears only for an empty list and only if none exists yet; its text
        // comes from string id 524.
        if (listCount == 0 && n_ListCellTipsButton == null)
        {
            n_ListCellTipsButton = Instantiate(ListCellTipsButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            n_ListCellTipsButton.transform.parent = n_ListCellParent.transform;
            n_ListCellTipsButton.transform.localScale = Vector3.one;
            n_ListCellTipsButton.transform.localPosition = new Vector3(0, -285, -12);
            n_ListCellTipsButton.GetComponent<Formation_ListCellTipsManager>().F_InitData(nDBManager.F_GetStrById(524), n_CreateListType);
        }
    }

	/// <summary>
	/// Removes the more and tips buttons, then asks for the next page of the same tab; because the
	/// tab is unchanged, nothing is reset and n_DataIndex moves up by one.
	/// </summary>
	public void F_MoreButton()
	{
		F_ClearMoreButton();
        F_ClearTipsButton();
		F_ButtonFunction(n_LastTabButtonType);
        ScrollPanel.GetComponent<UIDraggablePanel>().enabled = true;
	}
    public void F_SetCreateListType(CreateListType ListType)
    {
        n_CreateListType = ListType;
    }

    public CreateListType F_GetCreateListType()
    {
        return n_CreateListType;
    }

    public string F_GetSearchSQLText()
    {
        return n_ListCellSearchSQLText;
    }

    #endregion
    #region clear data
    /// <summary>
    /// Always removes element 0, so looping over the original count destroys every cell and leaves
    /// the list empty.
    /// </summary>
    public void F_ClearAllCell()
    {
        if (n_CellArr != null && n_CellArr.Count > 0)
        {
            int nCount = n_CellArr.Count;
            for (int i = 0; i < nCount; i++)
            {
                GameObject nCell = (GameObject)n_CellArr[0];
                GameObject.Destroy(nCell);
                n_CellArr.RemoveAt(0);
            }
        }
        // Zeroing both indices makes the next build start again from entry 0.
        n_ListCellCurrentCount = 0;  
		n_LastCellIndex = 0;
        F_ClearMoreButton();
        F_ClearTipsButton();
        (this.GetComponent<ListUIManager>()).ListScrollPanel.GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 0;
    }

    /// <summary>
    /// Destroys the more button if one exists and clears the reference, so the next CreateListCell
    /// can place a new one.
    /// </summary>
    public void F_ClearMoreButton()
    {
        if (n_ListCellMoreButton != null)
        {
            GameObject.Destroy(n_ListCellMoreButton);
            n_ListCellMoreButton = null;
        }
    }

    public void F_ClearTipsButton()
    {
        if (n_ListCellTipsButton != null)
        {
            GameObject.Destroy(n_ListCellTipsButton);
            n_ListCellTipsButton = null;
        }
    }
    #endregion
    #region Update
    /// <summary>
    /// Each flag is cleared before its handler runs, so one completed request pair triggers exactly
    /// one build.
    /// </summary>
    private void Update()
    {
        if (n_GetDataStatus)
        {
            n_GetDataStatus = false;
            F_CreateCell();
        }

		if (n_GetSortDataStatus)
		{
			n_GetSortDataStatus = false;
			F_SortCell();
		}

    }
    #endregion

	/// <summary>
	/// Finds the DBManager and the scroll panel only when they are not cached yet, but resets the
	/// post values to their defaults on every call.
	/// </summary>
	public void F_InitScript()
	{
		if (n_DBManager == null)
		{
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }

		if (ScrollPanel == null)
		{
			GameObject FormationManager = GameObject.FindGameObjectWithTag("FormationManager");
			ScrollPanel = FormationManager.GetComponent<FormationUIManager>().n_ListUI.GetComponent<ListUIManager>().ListScrollPanel;
		}

		F_SetPostValue();

	}

	/// <summary>
	/// Append path: it records the new data count and builds only from the previous count onward.
	/// The more and tips buttons are removed first because CreateListCell places them again at the
	/// new bottom.
	/// </summary>
	public void F_CreateCell()
	{
		n_ListCellCurrentCount = n_LastCellIndex;
		if (n_DBManager.m_BagDB.F_GetDataArr() != null)
		{
			n_LastCellIndex = n_DBManager.m_BagDB.F_GetDataArr().Count;
			F_ClearMoreButton();
            F_ClearTipsButton();
			CreateListCell();
		}
	}


	/// <summary>
	/// Full rebuild: F_ClearAllCell zeroes n_ListCellCurrentCount after it is assigned above, so
	/// every entry is rebuilt from index 0.
	/// </summary>
	public void F_SortCell()
	{
		n_ListCellCurrentCount = n_LastCellIndex;
		if (n_DBManager.m_BagDB.F_GetDataArr() != null)
		{
			F_ClearAllCell();
			n_LastCellIndex = n_DBManager.m_BagDB.F_GetDataArr().Count;
			CreateListCell();
		}
	}

	public void F_ButtonFunction(Bag_TabButtonManager.TabButtonType nButtnType)
	{
		// On a tab change only the Card tab restores the default filters; equipment tabs keep the
		// current star, order and field values and override only the type.
		if (n_LastTabButtonType != nButtnType)
		{
			n_DataIndex = 0;
			n_DBManager.m_BagDB.F_ClearDataArr();
			F_ClearAllCell();
			if (nButtnType == Bag_TabButtonManager.TabButtonType.Card)
			{
				F_SetPostValue();
			}
		}

		n_DataIndex += 1;
		n_LastTabButtonType = nButtnType;
        switch (nButtnType)
        {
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

	/// <summary>
	/// The first request uses page n_DataIndex. n_PostValue is then rebuilt for the check request
	/// on page n_DataIndex + 1, and each call receives the string value current at that moment.
	/// </summary>
	private void F_CardButtonFunction()
	{
		if (n_CardAppDelegate == null)
		{
			n_CardAppDelegate = new CustomDelegate.AppDelegate(this.F_beCardDataNetFinish);
		}
        F_SetPostValueForIndex(n_DataIndex.ToString());
        n_DBManager.m_BagDB.F_SendNetRequest(Bag_TabButtonManager.TabButtonType.Card, n_PostValue, n_CardAppDelegate);


		if (n_CardDataCheckAppDelegate == null)
		{
			n_CardDataCheckAppDelegate = new CustomDelegate.AppDelegate(this.F_beCardDataCheckNetFinish);
		}
        F_SetPostValueForIndex((n_DataIndex + 1).ToString());
		n_DBManager.m_BagDB.F_SendCheckNetDataRequest(n_PostValue,n_CardDataCheckAppDelegate);
	}

	/// <summary>
	/// Same pattern as the card tab, with the tab enum's integer value sent as the type.
	/// </summary>
	private void F_EquButtonFunction(Bag_TabButtonManager.TabButtonType nButton)
	{
		if (n_EquAppDelegate == null)
		{
			n_EquAppDelegate = new CustomDelegate.AppDelegate(this.F_beEquDataNetFinish);
		}
        F_SetPostValueForType(((int)nButton).ToString(), n_DataIndex.ToString());
		n_DBManager.m_BagDB.F_SendNetRequest(nButton, n_PostValue, n_EquAppDelegate);

		if (n_EquDataCheckAppDelegate == null)
		{
			n_EquDataCheckAppDelegate = new CustomDelegate.AppDelegate(this.F_beEquDataCheckNetFinish);
		}
        F_SetPostValueForType(((int)nButton).ToString(), (n_DataIndex + 1).ToString());
        n_DBManager.m_BagDB.F_SendCheckNetDataRequest( n_PostValue, n_EquDataCheckAppDelegate);
	}

	private void F_beCardDataNetFinish()
	{
		n_GetCardDataStatus = true;
		F_CheckCardDataNetFinish();
	}

	private void F_beCardDataCheckNetFinish()
	{
		n_GetCardDataCheckStatus = true;
		F_CheckCardDataNetFinish();
	}

	/// <summary>
	/// Both callbacks may arrive in either order; both flags are reset once the pair is complete,
	/// so the next page again needs both replies.
	/// </summary>
	private void F_CheckCardDataNetFinish()
	{
		if (n_GetCardDataStatus == true && n_GetCardDataCheckStatus == true)
		{
			n_GetCardDataStatus = false;
			n_GetCardDataCheckStatus = false;
			n_GetDataStatus = true;
		}
	}

	private void F_beEquDataNetFinish()
	{
		n_GetEquDataStatus = true;
		F_CheckEquDataNetFinish();
	}

	private void F_beEquDataCheckNetFinish()
	{
		n_GetEquDataCheckStatus = true;
		F_CheckEquDataNetFinish();
	}

	private void F_CheckEquDataNetFinish()
	{
        if (n_GetEquDataStatus == true && n_GetEquDataCheckStatus == true)
		{
			n_GetEquDataStatus = false;
			n_GetEquDataCheckStatus = false;
			n_GetDataStatus = true;
		}
	}


	/// <summary>
	/// The sort flags are set by callers outside this class. Once both are set, Update runs a full
	/// rebuild instead of an append.
	/// </summary>
	public void F_SetSortNetDataStatus()
	{
		n_GetSortNetDataStatus = true;
		F_CheckSortDataStatus();
	}


	public void F_SetCheckSortNetDataStatus()
	{
		n_GetCheckSortNetDataStatus = true;
		F_CheckSortDataStatus();
	}

	private void F_CheckSortDataStatus()
	{
		if (n_GetSortNetDataStatus == true && n_GetCheckSortNetDataStatus == true)
		{
			n_GetSortNetDataStatus = false;
			n_GetCheckSortNetDataStatus = false;
			n_GetSortDataStatus = true;
		}
	}

	/// <summary>
	/// With all defaults the string is
	/// "&amp;star=1,2,3,4,5&amp;order=2&amp;type=1&amp;field=1&amp;index=1".
	/// </summary>
	public void F_SetPostValue(string nStar = "1,2,3,4,5", string nOrder = "2",string nType = "1",string nField = "1",string nIndex = "1")
	{
		n_PostValueStar = nStar;
		n_PostValueOrder = nOrder;
		n_PostValueType = nType;
		n_PostValueField = nField;
		n_PostValueIndex = nIndex;

		n_PostValue = "&star=" + n_PostValueStar + "&order=" + n_PostValueOrder + "&type=" + n_PostValueType + "&field=" + n_PostValueField + "&index=" + n_PostValueIndex;
	}

	/// <summary>
	/// Changes only the page index and keeps the other filters.
	/// </summary>
	private void F_SetPostValueForIndex(string nIndex = "1")
	{
		n_PostValueIndex = nIndex;
		n_PostValue = "&star=" + n_PostValueStar + "&order=" + n_PostValueOrder + "&type=" + n_PostValueType + "&field=" + n_PostValueField + "&index=" + n_PostValueIndex;
	}

	/// <summary>
	/// Changes the type and the page index and keeps star, order and field.
	/// </summary>
	private void F_SetPostValueForType(string nType = "1", string nIndex = "1")
	{
		n_PostValueType = nType;
		n_PostValueIndex = nIndex;
		n_PostValue = "&star=" + n_PostValueStar + "&order=" + n_PostValueOrder + "&type=" + n_PostValueType + "&field=" + n_PostValueField + "&index=" + n_PostValueIndex;
	}

	/// <summary>
	/// F_ButtonFunction adds one before sending, so setting 1 makes the next same-tab request ask
	/// for page 2; a tab change resets the index to 0 first.
	/// </summary>
	public void F_SetDataIndex(int nIndex = 1)
	{
		n_DataIndex = nIndex;
	}
}
