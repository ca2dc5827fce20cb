/*
 * Runs the list's sort flow. F_SortButtonFunction opens a selectOrder alert with a type number
 * taken from the current tab and names F_SortButton as the method to run afterwards. When that
 * alert ends with OK, F_SortButton splits the returned string into star, order and field. It then
 * stores these on the list-cell manager, resets paging and the bag data, and sends two requests,
 * for page index 1 and index 2. Each request completes through a cached delegate that sets a
 * status on the list-cell manager. Start must run first, since it finds all three managers.
 */
using UnityEngine;

public class PUR_ListPanel_SortButtonManager : MonoBehaviour {
    
    public PUR_Manager n_PUR_Manager;

    private AlertMgr n_AlertManager;
    private DBManager n_DBManager;
    private PUR_ListPanel_CreateListCellManager n_PUR_ListPanel_CreateListCellManager;
    /// <summary>
    /// Both delegates are created on first use in F_SortButton and reused afterwards, so every sort
    /// hands the same instances to the bag database.
    /// </summary>
    private CustomDelegate.AppDelegate n_AppDelegate;
    private CustomDelegate.AppDelegate n_CheckMoreDataAppDelegate;
    
	// Use this for initialization
	void Start () {
        n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();

        // The list-cell manager must sit on this same GameObject; otherwise this reference is null
        // and both sort methods throw.
        n_PUR_ListPanel_CreateListCellManager = gameObject.GetComponent<PUR_ListPanel_CreateListCellManager>();
	}

    /**
     * 点击排序按钮事件
     */
    public void F_SortButtonFunction()
    {
        // Type number for the alert. In PowerUp mode, main-list tabs give their enum value minus 6
        // and material tabs give their value minus 11; any other tab keeps the minus-6 value set
        // here. For example, a material tab whose value is 14 gives 3.
        int n_cardTypeInt = (int)n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus() - 6;
        if(n_PUR_Manager.n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType() == PUR_MainPanel_TabButtonManager.ButtonType.PowerUp)
        {
            switch (n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus())
            {
                case Bag_TabButtonManager.TabButtonType.PowerUpCard:
                case Bag_TabButtonManager.TabButtonType.PowerUpWeapon:
                case Bag_TabButtonManager.TabButtonType.PowerUpArmor:
                case Bag_TabButtonManager.TabButtonType.PowerUpMounts:
                case Bag_TabButtonManager.TabButtonType.PowerUpTreatrue:
                    n_cardTypeInt = (int)n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus() - 6;
                    break;
                case Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard:
                case Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon:
                case Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor:
                case Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts:
                case Bag_TabButtonManager.TabButtonType.PowerUpMaterialTreatrue:
                    n_cardTypeInt = (int)n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus() - 11;
                    break;
            }
        }
        else
        {
            // Outside PowerUp mode the type is fixed at 1, matching the type=1 that F_SortButton
            // sends for both rebirth tabs.
            n_cardTypeInt = 1;
        }
        
        // The method name is passed as a string, so renaming F_SortButton means changing this
        // argument too.
        n_AlertManager.F_ShowAlert(AlertMgr.EM_AlertStyle.selectOrder, n_cardTypeInt.ToString(), this.gameObject, "F_SortButton");
    }

    /**
     * 确认排序按钮事件
     */
    private void F_SortButton()
    {
        // Does nothing unless the last alert returned OK.
        if (n_AlertManager.F_getLastAlertRetVal() == AlertMgr.EM_AlertRetVal.OK)
        {
            Debug.Log(n_AlertManager.F_getLastAlertRetString());
            // The return string must have at least three '&'-separated parts, read as star, order
            // and field: "a&b&c" gives star a, order b, field c. Fewer parts throw
            // IndexOutOfRangeException.
            string[] nValueAry = n_AlertManager.F_getLastAlertRetString().Split('&');

            // Stores the chosen sort on the list-cell manager using the same tab-to-type rule as
            // F_SortButtonFunction. Material tabs also pass the GID of the card being powered up.
            // Rebirth tabs use type 1, and ReBirthMaterial adds the rebirth card's GID.
            if (n_PUR_Manager.n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType() == PUR_MainPanel_TabButtonManager.ButtonType.PowerUp)
            {
                switch (n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus())
                {
                    case Bag_TabButtonManager.TabButtonType.PowerUpCard:
                    case Bag_TabButtonManager.TabButtonType.PowerUpWeapon:
                    case Bag_TabButtonManager.TabButtonType.PowerUpArmor:
                    case Bag_TabButtonManager.TabButtonType.PowerUpMounts:
                    case Bag_TabButtonManager.TabButtonType.PowerUpTreatrue:
                        n_PUR_ListPanel_CreateListCellManager.F_SetPostValue(nValueAry[0], nValueAry[1], ((int)n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus() - 6).ToString(), nValueAry[2], "1");
                        break;
                    case Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard:
                    case Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon:
                    case Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor:
                    case Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts:
                    case Bag_TabButtonManager.TabButtonType.PowerUpMaterialTreatrue:
                        n_PUR_ListPanel_CreateListCellManager.F_SetMaterialPostValue(nValueAry[0], nValueAry[1], ((int)n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus() - 11).ToString(), nValueAry[2], "1", n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardGID);
                        break;
                }
            }
            else if (n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus() == Bag_TabButtonManager.TabButtonType.ReBirthCard)
            {
                n_PUR_ListPanel_CreateListCellManager.F_SetRebirthPostValue(nValueAry[0], nValueAry[1], "1", nValueAry[2], "1");
            }
            else if (n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus() == Bag_TabButtonManager.TabButtonType.ReBirthMaterial)
            {
                n_PUR_ListPanel_CreateListCellManager.F_SetRebirthMaterialPostValue(nValueAry[0], nValueAry[1], "1", nValueAry[2], "1", n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardGID);
            }

            // Paging is reset to 1 and the bag's data array is cleared before the request below is
            // sent, matching the index=1 that request asks for.
            n_PUR_ListPanel_CreateListCellManager.F_SetDataIndex(1);
            n_DBManager.m_BagDB.F_ClearDataArr();

            // Query string for the first page. For a PowerUp main-list tab it reads
            // "&star=a&order=b&type=N&field=c&index=1"; material tabs append &mainCard with the
            // power-up card's GID. Rebirth tabs use type=1, and ReBirthMaterial appends the
            // rebirth card's GID. If the tab matches no case, the string stays empty and is still
            // sent.
            string nPostStr = string.Empty;
            if (n_PUR_Manager.n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType() == PUR_MainPanel_TabButtonManager.ButtonType.PowerUp)
            {
                switch (n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus())
                {
                    case Bag_TabButtonManager.TabButtonType.PowerUpCard:
                    case Bag_TabButtonManager.TabButtonType.PowerUpWeapon:
                    case Bag_TabButtonManager.TabButtonType.PowerUpArmor:
                    case Bag_TabButtonManager.TabButtonType.PowerUpMounts:
                    case Bag_TabButtonManager.TabButtonType.PowerUpTreatrue:
                        nPostStr = "&star=" + nValueAry[0] + "&order=" + nValueAry[1] + "&type=" + ((int)n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus() - 6) + "&field=" + nValueAry[2] + "&index=" + 1;
                        break;
                    case Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard:
                    case Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon:
                    case Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor:
                    case Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts:
                    case Bag_TabButtonManager.TabButtonType.PowerUpMaterialTreatrue:
                        nPostStr = "&star=" + nValueAry[0] + "&order=" + nValueAry[1] + "&type=" + ((int)n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus() - 11) + "&field=" + nValueAry[2] + "&index=" + 1 + "&mainCard=" + n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardGID;
                        break;
                }
            }
            else if (n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus() == Bag_TabButtonManager.TabButtonType.ReBirthCard)
            {
                nPostStr = "&star=" + nValueAry[0] + "&order=" + nValueAry[1] + "&type=" + 1 + "&field=" + nValueAry[2] + "&index=" + 1;
            }
            else if (n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus() == Bag_TabButtonManager.TabButtonType.ReBirthMaterial)
            {
                nPostStr = "&star=" + nValueAry[0] + "&order=" + nValueAry[1] + "&type=" + 1 + "&field=" + nValueAry[2] + "&index=" + 1 + "&mainCard=" + n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardGID;
            }

            if (n_AppDelegate == null)
            {
                n_AppDelegate = new CustomDelegate.AppDelegate(F_GetSortNetDataFinish);
            }

            // Passes the current tab along with the query; F_GetSortNetDataFinish runs when the
            // bag database invokes the delegate.
            n_DBManager.m_BagDB.F_SendNetRequest(n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus(), nPostStr, n_AppDelegate);

            // Second query, identical to nPostStr except for index=2. It is sent through
            // F_SendCheckNetDataRequest with its own delegate, whose callback sets the check-sort
            // status on the list-cell manager.
            string nCheckPostStr = string.Empty;
            if (n_PUR_Manager.n_PUR_MainPanel_SelMainCardInfoManager.F_GetLastButtonType() == PUR_MainPanel_TabButtonManager.ButtonType.PowerUp)
            {
                switch (n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus())
                {
                    case Bag_TabButtonManager.TabButtonType.PowerUpCard:
                    case Bag_TabButtonManager.TabButtonType.PowerUpWeapon:
                    case Bag_TabButtonManager.TabButtonType.PowerUpArmor:
                    case Bag_TabButtonManager.TabButtonType.PowerUpMounts:
                    case Bag_TabButtonManager.TabButtonType.PowerUpTreatrue:
                        nCheckPostStr = "&star=" + nValueAry[0] + "&order=" + nValueAry[1] + "&type=" + ((int)n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus() - 6) + "&field=" + nValueAry[2] + "&index=" + 2;
                        break;
                    case Bag_TabButtonManager.TabButtonType.PowerUpMaterialCard:
                    case Bag_TabButtonManager.TabButtonType.PowerUpMaterialWeapon:
                    case Bag_TabButtonManager.TabButtonType.PowerUpMaterialArmor:
                    case Bag_TabButtonManager.TabButtonType.PowerUpMaterialMounts:
                    case Bag_TabButtonManager.TabButtonType.PowerUpMaterialTreatrue:
                        nCheckPostStr = "&star=" + nValueAry[0] + "&order=" + nValueAry[1] + "&type=" + ((int)n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus() - 11) + "&field=" + nValueAry[2] + "&index=" + 2 + "&mainCard=" + n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardGID;
                        break;
                }
            }
            else if (n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus() == Bag_TabButtonManager.TabButtonType.ReBirthCard)
            {
                nCheckPostStr = "&star=" + nValueAry[0] + "&order=" + nValueAry[1] + "&type=" + 1 + "&field=" + nValueAry[2] + "&index=" + 2;
            }
            else if (n_PUR_ListPanel_CreateListCellManager.F_GetCurrentTabStatus() == Bag_TabButtonManager.TabButtonType.ReBirthMaterial)
            {
                nCheckPostStr = "&star=" + nValueAry[0] + "&order=" + nValueAry[1] + "&type=" + 1 + "&field=" + nValueAry[2] + "&index=" + 2 + "&mainCard=" + n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardGID;
            }
            if (n_CheckMoreDataAppDelegate == null)
            {
                n_CheckMoreDataAppDelegate = new CustomDelegate.AppDelegate(F_GetCheckSortNetDataFinish);
            }
            n_DBManager.m_BagDB.F_SendCheckNetDataRequest(nCheckPostStr, n_CheckMoreDataAppDelegate);
        }
    }

    /**
     * 获取排序后请求服务器信息
     */
    private void F_GetSortNetDataFinish()
    {
        // Callback for the index-1 request; sets the sort-data status on the list-cell manager.
        n_PUR_ListPanel_CreateListCellManager.F_SetSortNetDataStatus();
    }

    /**
     * 检查排序后请求服务器信息
     */
    private void F_GetCheckSortNetDataFinish()
    {
        // Callback for the index-2 check request; sets the check-sort status on the list-cell
        // manager.
        n_PUR_ListPanel_CreateListCellManager.F_SetCheckSortNetDataStatus();
    }

}
