/*
 * Builds a paged, scrollable list of message cells for the current list type, drawing its data
 * from the FriendDB held by the scene's DBManager. CreateListCell makes one cell per data item,
 * choosing a prefab by message type, and appends a "more" button when items remain past the
 * current page. F_MoreButton extends the page, F_ChangeListTypeButton switches lists, and
 * F_ClearAllCell tears everything down. Type-4 cells call back into F_ReflashCellForIndex to
 * delete their item and close the gap. n_CellArr keeps the on-screen order, and the list indexes
 * run opposite to the data indexes.
 */
using UnityEngine;
using System.Collections;

public class Friend_MessageCreateListCellManager : MonoBehaviour 
{
    public GameObject ListCell_ItemReplyPrefab;
	public GameObject ListCell_ItemRevengePrefab;
	public GameObject ListCell_ItemSystemPrefab;
	public GameObject ListCell_ItemSystemFriendPrefab;
	public GameObject ListCell_MortButtonPrefab;
	public GameObject ListCellParent;
    /// <summary>
    /// Exclusive upper bound on the cell indexes created so far. It grows by n_ListCellAddCount on
    /// each "more" press and is reset to one page on a clear or a type change.
    /// </summary>
    private int n_ListCellMaxCount = 10;
    private int n_ListCellAddCount = 10;
    private ArrayList n_CellArr;
    private ArrayList n_CellPositionArr;
    private FriendDB.ParseXMLType n_ListType;
    /// <summary>
    /// Vertical spacing between cells in local units, so cell i sits at y = -i * 164.
    /// </summary>
    private float ListCellDisHeight = 164.0f;
    /// <summary>
    /// First cell index the next CreateListCell call will build, so a "more" press adds cells
    /// without recreating the existing ones.
    /// </summary>
    private int n_ListCellCurrentCount = 0;
    private GameObject n_ListCellMoreButton;
	private int n_MoveCellIndex;
	private DBManager n_DBManager;
	private FriendDB m_FriendDB;
	
    private void CreateListCell()
    {
        // The DBManager is found by tag only once, but m_FriendDB is re-read from it on every
        // call.
        if (null == n_DBManager)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (null != n_DBManager)
        {
            m_FriendDB = n_DBManager.m_FriendDB;
        }

        if (null == n_CellArr)
        {
            n_CellArr = new ArrayList();
        }
        if (null == n_CellPositionArr)
        {
            n_CellPositionArr = new ArrayList();
        }

        int nListCellDataCount = m_FriendDB.F_GetFriendSystemNetData(n_ListType).Count;
        // Dragging and the scrollbar depend on the page limit, not on the data count, so with the
        // default limit of 10 scrolling is on even for short lists.
        if (n_ListCellMaxCount >= 5)
        {
            GetComponent<UIDraggablePanel>().enabled = true;
            if (null != GetComponent<UIDraggablePanel>().verticalScrollBar)
            {
                GetComponent<UIDraggablePanel>().verticalScrollBar.gameObject.SetActiveRecursively(true);
            }
        }
        else
        {
            GetComponent<UIDraggablePanel>().enabled = false;
            if (null != GetComponent<UIDraggablePanel>().verticalScrollBar)
            {
                GetComponent<UIDraggablePanel>().verticalScrollBar.gameObject.SetActiveRecursively(false);
            }
        }

        // Builds only indexes from n_ListCellCurrentCount up to the limit that also have data
        // behind them.
        for (int i = n_ListCellCurrentCount; i < n_ListCellMaxCount; i++)
        {
            if (i < nListCellDataCount)
            {
                GameObject m_ListCellPrefab = null;
                // Cells show the data list newest-last reversed. With 12 items, cell 0 shows item
                // 11 and cell 9 shows item 2.
                FriendNetDataType.FriendMessageData m_MessageData = (FriendNetDataType.FriendMessageData)m_FriendDB.F_GetFriendSystemNetData(n_ListType)[nListCellDataCount - 1 - i];
                switch (m_MessageData.n_Type)
                {
                    case 1:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                        m_ListCellPrefab = Instantiate(ListCell_ItemSystemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                        m_ListCellPrefab.GetComponent<Friend_MessageListCell_Item_SystemX_UIManager>().F_InitData(m_MessageData, i);
                        m_ListCellPrefab.GetComponent<Friend_ListItem>().F_SetCellIndex(i);
                        break;
                    case 2:
						m_ListCellPrefab = Instantiate(ListCell_ItemReplyPrefab, Vector3.zero, Quaternion.identity) as GameObject;
						m_ListCellPrefab.GetComponent<Friend_MessageListCell_ItemManager_Reply>().F_InitData(m_MessageData);
                        break;
                    case 3:
						m_ListCellPrefab = Instantiate(ListCell_ItemRevengePrefab, Vector3.zero, Quaternion.identity) as GameObject;
						m_ListCellPrefab.GetComponent<Friend_MessageListCell_ItemManager_Revenge>().F_InitData(m_MessageData);
                        break;
                    case 4:
						// Type-4 cells get a callback plus their cell index, so they can later ask
						// this manager to remove their data and their cell.
						CustomDelegate.ReturnCellIndex function = new CustomDelegate.ReturnCellIndex(F_ReflashCellForIndex);
						m_ListCellPrefab = Instantiate(ListCell_ItemSystemFriendPrefab, Vector3.zero, Quaternion.identity) as GameObject;
						m_ListCellPrefab.GetComponent<Friend_MessageListCell_ItemManager_System>().F_InitData(m_MessageData, function, i);
                        break;
                }
                m_ListCellPrefab.transform.parent = ListCellParent.transform;
				m_ListCellPrefab.transform.localScale = Vector3.one;
				m_ListCellPrefab.transform.localPosition = new Vector3(0, -i * ListCellDisHeight, 0);
                n_CellArr.Add(m_ListCellPrefab);
                n_CellPositionArr.Add(m_ListCellPrefab);
            }
        }

        // The "more" button appears only when data remains past the limit, and it is added last to
        // n_CellArr, which F_MoreButton relies on.
        if (nListCellDataCount > n_ListCellMaxCount)
        {
            n_ListCellMoreButton = Instantiate(ListCell_MortButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            n_ListCellMoreButton.transform.parent = ListCellParent.transform;
			n_ListCellMoreButton.transform.localScale = Vector3.one;
			// With a limit of 10, the button sits at y = -(10 * 164) + 35 = -1605, nudged up and
			// slightly forward of the next cell slot.
			n_ListCellMoreButton.transform.localPosition = new Vector3(-1, -(n_ListCellMaxCount * ListCellDisHeight) + 35.0f, -2);
            n_CellPositionArr.Add(n_ListCellMoreButton);
            n_CellArr.Add(n_ListCellMoreButton);
        }
    }

    public void F_MoveCellIndex(int nCellIndex)
    {
        n_MoveCellIndex = nCellIndex;
    }

    /// <summary>
    /// Shifts every cell after the one chosen by F_MoveCellIndex vertically by nMoveDis, letting
    /// the cells below make room for an opening cell.
    /// </summary>
    public void F_MoveOtherCell(float nMoveDis)
    {
        for (int i = n_MoveCellIndex + 1; i < n_CellArr.Count; i++)
        {
            GameObject m_MoveCell = (GameObject)n_CellArr[i];
            m_MoveCell.transform.localPosition = new Vector3(m_MoveCell.transform.localPosition.x, m_MoveCell.transform.localPosition.y + nMoveDis, m_MoveCell.transform.localPosition.z);
        }
    }

    public void F_MoveCell(int nCellIndex)
    {
		n_MoveCellIndex = nCellIndex;
    }

    public void F_BackCell(int nCellIndex)
    {
		n_MoveCellIndex = nCellIndex;
    }

    /// <summary>
    /// Dragging is enabled only if there are at least three entries and some cell's MenuShow
    /// reports its menu shown. Otherwise it is disabled, and the result is returned.
    /// </summary>
    public bool F_CheckPanelScrollFunctionbeOpen()
    {
        bool b_OpenScrollFunction = false;
        if (n_CellArr.Count >= 3)
        {
            for (int i = 0; i < n_CellArr.Count; i++)
            {
                GameObject m_Cell = (GameObject)n_CellArr[i];
                if (m_Cell.GetComponentInChildren<MenuShow>().F_GetMenuShowStatus())
                {
                    b_OpenScrollFunction = true;
                    GetComponent<UIDraggablePanel>().enabled = true;
                }
            }
        }

        if (!b_OpenScrollFunction)
        {
            GetComponent<UIDraggablePanel>().enabled = false;
        }

        return b_OpenScrollFunction;
    }

    /// <summary>
    /// Advances both bounds by one page. For example, with 12 items the bounds go from 0–10 to
    /// 10–20, and the next build adds only cells 10 and 11 (items 1 and 0).
    /// </summary>
    public void F_MoreButton()
    {
        n_ListCellCurrentCount += n_ListCellAddCount;
        n_ListCellMaxCount += n_ListCellAddCount;
		Destroy(n_ListCellMoreButton);
		// The "more" button is the last entry of n_CellArr, so it is dropped from the list before
		// new cells are appended after the existing ones.
		n_CellArr.RemoveAt(n_CellArr.Count - 1);
        GetComponent<UIDraggablePanel>().enabled = true;
        CreateListCell();
    }

    /// <summary>
    /// Switching lists resets the paging to the first page, destroys all cells and rebuilds them
    /// for the new type.
    /// </summary>
    public void F_ChangeListTypeButton(FriendDB.ParseXMLType n_FriendMessageType)
    {
        n_ListType = n_FriendMessageType;
        n_ListCellCurrentCount = 0;
        n_ListCellMaxCount = n_ListCellAddCount;
        F_ClearAllCell();
        CreateListCell();
		// The scrollbar ends at 0.0 after being set to 1.0 first.
		GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 1.0f;
		GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 0.0f;
		GetComponent<UIPanel>().gameObject.transform.localPosition = new Vector3(0, -25, -5);
		// Puts the panel back at a fixed spot and clip window: 640 × 600, centred at (0, -53) in
		// NGUI's clipRange layout.
		GetComponent<UIPanel>().clipRange = new Vector4(0, -53, 640, 600);
    }

    public void F_ClearAllCell()
    {
        if (null != n_CellArr && n_CellArr.Count > 0)
        {
            // The count is captured before the loop, and entry 0 is removed each time, because
            // RemoveAt shifts the remaining entries down.
            for (int i = n_CellArr.Count, j = 0; j < i; j++)
            {
                GameObject m_Cell = (GameObject)n_CellArr[0];
                Destroy(m_Cell);
                n_CellArr.RemoveAt(0);
            }
        }

        n_ListCellCurrentCount = 0;
        n_ListCellMaxCount = n_ListCellAddCount;
		Destroy(n_ListCellMoreButton);
		GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 0.0f;
		GetComponent<UIDraggablePanel>().enabled = false;
    }

	/// <summary>
	/// Callback from type-4 cells. It deletes the data item, deletes the cell, shrinks both bounds
	/// by one and re-lays out the remaining cells.
	/// </summary>
	private void F_ReflashCellForIndex(int nIndex = 0)
	{
		// Uses the same reversed mapping as CreateListCell. With 5 items, cell 2 removes item 5 -
		// 1 - 2 = 2.
		m_FriendDB.F_GetFriendSystemNetData(n_ListType).RemoveAt(m_FriendDB.F_GetFriendSystemNetData(n_ListType).Count - 1 - nIndex);
		F_RemoveCellForIndex(nIndex);
		n_ListCellCurrentCount--;
		n_ListCellMaxCount--;
		F_ReSortCellPositionForIndex(nIndex);
	}
	private void F_RemoveCellForIndex(int nIndex = 0)
	{
		GameObject m_Cell = (GameObject)n_CellArr[nIndex];
		Destroy(m_Cell);
		n_CellArr.RemoveAt(nIndex);
	}
	/// <summary>
	/// Re-stacks every remaining entry at -i * 164. Type-4 cells also get their new index, so their
	/// next callback maps to the right data. For example, after removing cell 2 of 5, the old cell
	/// 3 becomes index 2 and maps to item 4 - 1 - 2 = 1, the item it already showed.
	/// </summary>
	private void F_ReSortCellPositionForIndex(int nIndex = 0)
	{
		for (int i = 0; i < n_CellArr.Count; i++)
		{
			GameObject m_Cell = (GameObject)n_CellArr[i];
			m_Cell.transform.localScale = Vector3.one;
			m_Cell.transform.localPosition = new Vector3(0, -i * ListCellDisHeight, 0);
			if (null != m_Cell.GetComponent<Friend_MessageListCell_ItemManager_System>())
			{
				m_Cell.GetComponent<Friend_MessageListCell_ItemManager_System>().F_SetDataIndex(i);
			}
		}
	}
}
