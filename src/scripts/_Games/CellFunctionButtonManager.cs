/*
 * Handles the list screen's function buttons. Back returns the formation UI to its formation view,
 * and More asks the sibling CreateListCellManager for the next page. Sort opens an order-selection
 * alert; when it is confirmed, CallBack_Seach turns the alert's '&'-separated result into new post
 * values, clears the bag data and sends a request for page 1 plus a check request for page 2. Both
 * completions are routed to the cached CreateListCellManager, which rebuilds the list only after
 * both have reported.
 */
using UnityEngine;
using System;

public class CellFunctionButtonManager : MonoBehaviour
{

    public enum CellFunctionButtonType
    {
        SortButton,
        BackButton,
		MoreButton,
    }

	/// <summary>
	/// Cached in CallBack_Seach before the requests go out, because the completion methods at the
	/// end read it.
	/// </summary>
	private CreateListCellManager n_CreateListCellManager;
	/// <summary>
	/// Each completion delegate is built on first use and reused by later sorts.
	/// </summary>
	private CustomDelegate.AppDelegate n_AppDelegate;
	private CustomDelegate.AppDelegate n_CheckMoreDataAppDelegate;

    /// <summary>
    /// Entry point for the buttons; any value outside the three cases does nothing.
    /// </summary>
    public void F_ButtonFunction(CellFunctionButtonType n_CellFunctionButtonType)
    {
        switch (n_CellFunctionButtonType)
        {
            case CellFunctionButtonType.BackButton:
                F_BackButton();
                break;
            case CellFunctionButtonType.SortButton:
                F_SortButton();
                break;
			case CellFunctionButtonType.MoreButton:
				F_MoreButton();
				break;
        }
    }
    private void F_BackButton()
    {
        GameObject FormationManager = GameObject.FindGameObjectWithTag("FormationManager");
        FormationManager.GetComponent<FormationUIManager>().F_ChangeUI(FormationUIManager.SceneType.SceneTypeFormation);
    }

    /// <summary>
    /// Picks the alert's select type from the list type currently shown by the formation UI's list,
    /// so the choices offered match that list.
    /// </summary>
    private void F_SortButton()
    {
        GameObject FormationManager = GameObject.FindGameObjectWithTag("FormationManager");
        CreateListCellManager.CreateListType n_CreateListType = FormationManager.GetComponent<FormationUIManager>().n_ListUI.GetComponent<CreateListCellManager>().F_GetCreateListType();
        AlertMgr n_ht = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();

        // Keeps the human select type for any list type not matched below.
        AlertSelectItem.EM_SelectType n_SelectType = AlertSelectItem.EM_SelectType.human;
        switch (n_CreateListType)
        {
            case CreateListCellManager.CreateListType.MonsterListType:
                n_SelectType = AlertSelectItem.EM_SelectType.human;
                break;
            case CreateListCellManager.CreateListType.WeaponListType:
                n_SelectType = AlertSelectItem.EM_SelectType.atkEqu;
                break;
            case CreateListCellManager.CreateListType.ArmorListType:
                n_SelectType = AlertSelectItem.EM_SelectType.defEqu;
                break;
            case CreateListCellManager.CreateListType.MountsListType:
                n_SelectType = AlertSelectItem.EM_SelectType.zuoQi;
                break;
            case CreateListCellManager.CreateListType.TreatureListType:
                n_SelectType = AlertSelectItem.EM_SelectType.faBao;
                break;
        }
        // The alert receives the select type's numeric value as text.
        string stype = ((int)n_SelectType).ToString();
        // The callback is named by a string together with this GameObject, so the string must stay
        // equal to the method name CallBack_Seach.
        n_ht.F_ShowAlert(AlertMgr.EM_AlertStyle.selectOrder, stype, this.gameObject, "CallBack_Seach");

       


    }
    private void CallBack_Seach(AlertMgr.EM_AlertRetVal n_ButtonType)
    {
        // Any result other than OK leaves the list and its data untouched.
        if (n_ButtonType == AlertMgr.EM_AlertRetVal.OK)
        {
            AlertMgr n_ht = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
            DBManager n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
            // Maps the list type to the digit posted as type, e.g. ArmorListType gives "3"; the
            // same digit is later cast to the bag tab type.
            string n_str = "1";
            switch (this.GetComponent<CreateListCellManager>().F_GetCreateListType())
            {
                case CreateListCellManager.CreateListType.MonsterListType:
                    n_str = "1";
                    break;
                case CreateListCellManager.CreateListType.WeaponListType:
                    n_str = "2";
                    break;
                case CreateListCellManager.CreateListType.ArmorListType:
                    n_str = "3";
                    break;
                case CreateListCellManager.CreateListType.MountsListType:
                    n_str = "4";
                    break;
                case CreateListCellManager.CreateListType.TreatureListType:
                    n_str = "5";
                    break;
            }

            // The alert result must hold at least three '&'-separated parts (star, order, field),
            // e.g. "5&1&2" gives star=5, order=1, field=2.
            string[] sConfig = n_ht.F_getLastAlertRetString().Split('&');

            Debug.Log("XXXX = " + n_ht.F_getLastAlertRetString());

            this.GetComponent<CreateListCellManager>().F_SetPostValue(sConfig[0], sConfig[1], n_str, sConfig[2], "1");
            // With the page index at 1, a later More press increments it to 2 and asks for the
            // next page under the same sort.
            this.GetComponent<CreateListCellManager>().F_SetDataIndex(1);


            n_DBManager.m_BagDB.F_ClearDataArr();
			n_CreateListCellManager = this.GetComponent<CreateListCellManager>();
            // With the example above and WeaponListType this gives
            // "&star=5&order=1&type=2&field=2&index=1".
            string n_PostValueStarOrder = "&star=" + sConfig[0] + "&order=" + sConfig[1] + "&type=" + n_str + "&field=" + sConfig[2] + "&index=" + 1;
			if (n_AppDelegate == null)
			{
				n_AppDelegate = new CustomDelegate.AppDelegate(this.F_GetSortNetDataFinish);
			}
            int n_TabButtonIndex = int.Parse(n_str);
            n_DBManager.m_BagDB.F_SendNetRequest((Bag_TabButtonManager.TabButtonType)n_TabButtonIndex,n_PostValueStarOrder, this.n_AppDelegate);


            // Same query with index 2, sent through the check request whose result
            // CreateListCellManager reads when deciding whether to show its More button.
            string n_PostValueStarOrderCheck = "&star=" + sConfig[0] + "&order=" + sConfig[1] + "&type=" + n_str + "&field=" + sConfig[2] + "&index=" + 2;
			if (n_CheckMoreDataAppDelegate == null)
			{
				n_CheckMoreDataAppDelegate = new CustomDelegate.AppDelegate(this.F_GetCheckSortNetDataFinish);
            }
			n_DBManager.m_BagDB.F_SendCheckNetDataRequest(n_PostValueStarOrderCheck, n_CheckMoreDataAppDelegate);

        }
    }

	/// <summary>
	/// Delegates to the sibling CreateListCellManager, which repeats the last tab's request for the
	/// next page.
	/// </summary>
	private void F_MoreButton()
	{
		this.GetComponent<CreateListCellManager>().F_MoreButton();
	}

	/// <summary>
	/// Each completion only sets one flag; CreateListCellManager rebuilds once both the page and
	/// the check request have reported, in either order.
	/// </summary>
	private void F_GetSortNetDataFinish()
	{
		this.n_CreateListCellManager.F_SetSortNetDataStatus();
	}

	private void F_GetCheckSortNetDataFinish()
	{
		this.n_CreateListCellManager.F_SetCheckSortNetDataStatus();
	}

}
