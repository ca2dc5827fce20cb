/*
 * Builds the scrolling friend list one page at a time. It reads the entries for the current list
 * type from the FriendDB held by the tagged DBManager and creates one row prefab per entry,
 * stacked downward. Rows are created for indices from n_ListCellCurrentCount up to
 * n_ListCellMaxCount. F_MoreButton moves that window forward by n_ListCellAddCount, so the next
 * page is added without rebuilding earlier rows. F_ChangeListTypeButton and F_ReflashFriendList
 * clear every row, reset the window to the first page and rebuild it. A more button goes below the
 * last row while entries remain, and a tips row appears when the friend list is empty.
 */
using UnityEngine;
using System.Collections;

public class Friend_CreateListCellManager : MonoBehaviour
{

    public GameObject ListCell_ItemPrefab;
    public GameObject ListCell_ItemInvitePrefab;
    public GameObject ListCell_MortButtonPrefab;
    public GameObject ListCell_Tips;
    public GameObject ListCellParent;

    private GameObject ScrollPanel;

    /// <summary>
    /// Every row created since the last clear, in creation order. F_ClearAllCell destroys and
    /// empties it. The more button and tips row are tracked separately.
    /// </summary>
    private ArrayList n_CellArr;

    /// <summary>
    /// Exclusive upper row index of the current window. It starts at one page (10) and grows by
    /// n_ListCellAddCount on each F_MoreButton.
    /// </summary>
    private int n_ListCellMaxCount = 10;

    private int n_ListCellAddCount = 10;

    /// <summary>
    /// First row index to create on the next CreateListCell call; rows below it already exist.
    /// </summary>
    private int n_ListCellCurrentCount;

    /// <summary>
    /// Vertical spacing between rows in local units: row i sits at y = -(i * 116), so row 3 is at
    /// -348.
    /// </summary>
    private float ListCellDisHeight = 116;

    private GameObject n_ListCellMoreButton;

    private GameObject n_ListCellTipsButton;

    private DBManager n_DBManager;

    private FriendDB m_FriendDB;

    private Friend_MainUIPanelManager.Friend_MainUIType n_ListType;

    private void CreateListCell()
    {
        if (n_CellArr == null)
        {
            n_CellArr = new ArrayList();
        }

        if (n_DBManager == null)
        {
            // The DBManager is found by tag once and cached, while the FriendDB reference is read
            // from it again on every call.
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (n_DBManager != null)
        {
            m_FriendDB = n_DBManager.m_FriendDB;
        }

        // counttemp is the number of entries to show and totalCountTemp the number the list
        // actually holds, and rows are made only for indices below both. For the friend list the
        // first comes from the count record and the second from the list length. The add and
        // search types use the list length for both.
        int counttemp = 0;
        int totalCountTemp = 0;
        switch (n_ListType)
        {
            case Friend_MainUIPanelManager.Friend_MainUIType.FriendUI:
                FriendNetDataType.FriendCountData FCount = (FriendNetDataType.FriendCountData)m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendListCountType)[0];
                counttemp = FCount.n_Amount;
                totalCountTemp = m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendListType).Count;
                break;
            case Friend_MainUIPanelManager.Friend_MainUIType.AddFriendUI:
                counttemp = m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendRandomListType).Count;
                totalCountTemp = counttemp;
                break;
            case Friend_MainUIPanelManager.Friend_MainUIType.SearchUI:
                counttemp = m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendSearchType).Count;
                totalCountTemp = counttemp;
                break;
        }

        // Dragging is enabled only above five entries: 6 enables it, 5 disables it.
        if (counttemp > 5)
        {
            GetComponent<UIDraggablePanel>().enabled = true;
        }
        else
        {
            GetComponent<UIDraggablePanel>().enabled = false;
        }

        // Only the current window is created. After one F_MoreButton the window is 10..19, so with
        // 14 entries rows 10 to 13 are added at y -1160 to -1508.
        for (int i = n_ListCellCurrentCount; i < n_ListCellMaxCount; i++)
        {
            if (i < counttemp && i < totalCountTemp)
            {
                GameObject downPrefab = null;
                switch (n_ListType)
                {
                    case Friend_MainUIPanelManager.Friend_MainUIType.FriendUI:
                        downPrefab = Instantiate(ListCell_ItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                        break;
                    case Friend_MainUIPanelManager.Friend_MainUIType.AddFriendUI:
                    case Friend_MainUIPanelManager.Friend_MainUIType.SearchUI:
                        downPrefab = Instantiate(ListCell_ItemInvitePrefab, Vector3.zero, Quaternion.identity) as GameObject;
                        break;
                }

                downPrefab.transform.parent = ListCellParent.transform;
                downPrefab.transform.localScale = Vector3.one;
                downPrefab.transform.localPosition = new Vector3(0, -(i * ListCellDisHeight), 0);

                n_CellArr.Add(downPrefab);

                // These defaults are replaced by the entry at index i of the list that matches the
                // current type.
                FriendNetDataType.FriendData fData = new FriendNetDataType.FriendData();
                fData.n_Name = string.Empty;
                fData.n_Level = 0;
                fData.n_Account = string.Empty;
                switch (n_ListType)
                {
                    case Friend_MainUIPanelManager.Friend_MainUIType.FriendUI:
                        fData = (FriendNetDataType.FriendData)m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendListType)[i];
                        break;
                    case Friend_MainUIPanelManager.Friend_MainUIType.AddFriendUI:
                        fData = (FriendNetDataType.FriendData)m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendRandomListType)[i];
                        break;
                    case Friend_MainUIPanelManager.Friend_MainUIType.SearchUI:
                        fData = (FriendNetDataType.FriendData)m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendSearchType)[i];
                        break;
                }
                // The level is passed as text. Friend rows handle the call through overrides such
                // as Friend_ListCell_Friend_Manager.F_InitData.
                downPrefab.GetComponent<Friend_ListCellManager>().F_InitData(fData.n_Name, fData.n_Level.ToString(), fData.n_Account);
            }
        }

        // The more button appears only while entries remain past the window: with 25 entries it
        // shows at max 10 and 20 but not at 30. It sits just below the last slot, at y = -(10 *
        // 116) + 10 = -1150 for the first page.
        if (totalCountTemp > n_ListCellMaxCount)
        {
            n_ListCellMoreButton = Instantiate(ListCell_MortButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            n_ListCellMoreButton.transform.parent = ListCellParent.transform;
            n_ListCellMoreButton.transform.localScale = Vector3.one;
            n_ListCellMoreButton.transform.localPosition = new Vector3(-1, -(n_ListCellMaxCount * ListCellDisHeight) + 10, -2);
        }

        // The tips row is made at most once, only for the friend list and only when its count is
        // zero. Empty add and search lists show nothing.
        if (counttemp == 0 && n_ListCellTipsButton == null)
        {
            if (n_ListType != Friend_MainUIPanelManager.Friend_MainUIType.SearchUI
                && n_ListType != Friend_MainUIPanelManager.Friend_MainUIType.AddFriendUI)
            {
                n_ListCellTipsButton = Instantiate(ListCell_Tips, Vector3.zero, Quaternion.identity) as GameObject;
                n_ListCellTipsButton.transform.parent = ListCellParent.transform;
                n_ListCellTipsButton.transform.localScale = Vector3.one;
                n_ListCellTipsButton.transform.localPosition = new Vector3(0, -165, -12);
                n_ListCellTipsButton.GetComponent<Formation_ListCellTipsManager>().F_InitData(n_DBManager.F_GetStrById(216));
            }
        }
    }

    public void F_MoreButton()
    {
        // Both ends of the window move by one page, so CreateListCell adds only the next page
        // below the existing rows. The old more button is removed first, and CreateListCell places
        // a new one if entries still remain.
        n_ListCellCurrentCount += n_ListCellAddCount;
        n_ListCellMaxCount += n_ListCellAddCount;
        Destroy(n_ListCellMoreButton);

        CreateListCell();
    }

    public void F_ChangeListTypeButton(Friend_MainUIPanelManager.Friend_MainUIType nListType)
    {
        // Switching type always restarts at the first page and rebuilds the rows from scratch.
        n_ListType = nListType;
        n_ListCellCurrentCount = 0;
        n_ListCellMaxCount = n_ListCellAddCount;
        F_ClearAllCell();
        CreateListCell();
        // Setting 1 and then 0 makes the final assignment of 0 a real change even when the scroll
        // value was already 0.
        GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 1;
        GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 0;
    }

    public void F_ClearAllCell()
    {
        if (n_CellArr != null && n_CellArr.Count > 0)
        {
            // i holds the starting count, so the loop runs that many times, destroying and
            // removing the first element each time until the list is empty.
            for (int i = n_CellArr.Count, j = 0; j < i; j++)
            {
                GameObject temp = (GameObject)n_CellArr[0];
                Destroy(temp);
                n_CellArr.RemoveAt(0);
            }
        }
        n_ListCellCurrentCount = 0;
        n_ListCellMaxCount = n_ListCellAddCount;
        Destroy(n_ListCellMoreButton);

        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (n_DBManager != null)
        {
            m_FriendDB = n_DBManager.m_FriendDB;
        }
        FriendNetDataType.FriendCountData FCount = (FriendNetDataType.FriendCountData)m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendListCountType)[0];
        // && binds tighter than ||. The tips row is removed when it exists and the friend count is
        // nonzero, or whenever the type is add or search.
        if (n_ListCellTipsButton != null && FCount.n_Amount != 0
            || n_ListType == Friend_MainUIPanelManager.Friend_MainUIType.AddFriendUI
            || n_ListType == Friend_MainUIPanelManager.Friend_MainUIType.SearchUI)
        {
            Destroy(n_ListCellTipsButton);
        }

        GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 1;
        GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 0;
    }

    public void F_ReflashFriendList()
    {
        // Keeps n_ListType and rebuilds that list from its first page.
        F_ClearAllCell();
        CreateListCell();
        GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 1;
        GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 0;
    }
}
