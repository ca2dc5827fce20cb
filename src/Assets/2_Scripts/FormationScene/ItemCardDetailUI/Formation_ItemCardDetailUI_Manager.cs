/*
 * Shows the detail panel for a card chosen in the formation scene and lets the player put an
 * equipment item (weapon, armor, mount or treasure) into the selected formation slot. F_InitData
 * parses a comma-separated record to fill the info panels and remember which bag entry was
 * clicked. The change button then posts the slot, the item instance id and the item type to the
 * server through FormationDB. When the server answers with result "1", F_GetChangeCardData edits
 * the cached slot item data in place, either equipping the item or swapping it with the slot that
 * already holds it, and then asks MainUIManager to refresh. That refresh calls back F_CanChangeUI,
 * which only raises a flag; the next Update rebuilds the detail strings, reports OK to the alert
 * manager and allows the scene change.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// F_InitData or F_InitScriptData must run before any button is handled, because every private
/// manager reference stays null until F_InitScriptData fills it. Formation slot keys are 1-based,
/// so the pressed button index is offset by one whenever it reads the formation dictionaries.
/// </summary>
public class Formation_ItemCardDetailUI_Manager : MonoBehaviour {
    /// <summary>
    /// Index into the bag data array (m_BagDB.F_GetDataArr) of the item the player picked, parsed
    /// from field 4 of the F_InitData record; the change handlers cast that entry to
    /// CardDB.HasEquCard.
    /// </summary>
    private int n_ClickButtonIndex;
    
    /// <summary>
    /// Scene-wide managers, filled by tag lookup in F_InitScriptData rather than assigned in the
    /// inspector.
    /// </summary>
    private FormationUIManager		n_Formation;
    private DBManager				n_DBManager;
    private AlertMgr				n_AlertManager;
    private CreateListCellManager	n_CreateListCellManager;
    private MainUIButtonManager		n_MainUIButtonManager;
    private MainUIManager			n_MainUIManager;
    private ListUIManager			n_ListUIManager;
    
    /// <summary>
    /// Raised by F_CanChangeUI after the formation refresh finishes and cleared by the first Update
    /// that sees it, so the detail strings are rebuilt once per completed change.
    /// </summary>
    private bool					n_beNetFinish;
    
    /// <summary>
    /// Cached callbacks, so each request reuses one delegate instance instead of allocating a new
    /// one per click; n_ChangeFunctionDelegate handles the ItemUpdate reply and n_AppDelegate the
    /// formation refresh.
    /// </summary>
    private CustomDelegate.AppDelegate	n_ChangeFunctionDelegate;
    private CustomDelegate.AppDelegate	n_AppDelegate;
    
    public CardDetail_InfoPanelManager		n_CardDetailInfoPanelManager;						// 卡片信息介面
    public CardDetail_NormalDetailPanelManager	n_CardDetailNormalDetailPanelManager;				// 卡片引用資料介面
	
	/// <summary>
	/// Polled every frame, but does nothing until a change round-trip has completed.
	/// </summary>
	void Update () {
	    if( n_beNetFinish ){
            // Clearing the flag first means the block runs once for each time the flag is raised.
            n_beNetFinish = false;

            // 獲取要替換的陣型怪物資訊
            FormationNetDataType.FormationCardData cFormationCardData = n_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[n_Formation.n_MainUI.GetComponent<MainUIButtonManager>().F_GetOnPressButtonIndex() + 1];
            // Ten fields in fixed order: card ID, GID, ATK min, ATK max, DEF min, DEF max, pressed
            // index without the +1 offset, level, exp and rebirth skill ID. For example, pressed
            // button 2 reads slot 3 but writes 2 as the seventh field.
            string cCardDataText = cFormationCardData.n_CardID + "," + 
                                   cFormationCardData.n_CardGID + "," + 
                                   cFormationCardData.n_CardATKMin + "," + 
                                   cFormationCardData.n_CardATKMax + "," + 
                                   cFormationCardData.n_CardDEFMin + "," + 
                                   cFormationCardData.n_CardDEFMax + "," + 
                                   n_Formation.n_MainUI.GetComponent<MainUIButtonManager>().F_GetOnPressButtonIndex()+
                                   "," +cFormationCardData.n_CardLevel + "," + 
                                   cFormationCardData.n_CardExp + "," +
                                   cFormationCardData.n_CardRebirthSkillID;
            // Uses the same slot key as the card lookup, so the card and item strings describe one
            // slot.
            FormationNetDataType.FormationItemGroupData cFormationItemData = n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic()[n_Formation.n_MainUI.GetComponent<MainUIButtonManager>().F_GetOnPressButtonIndex() + 1];
            // Item IDs, not instance GIDs, in the order weapon, armor, mount, treasure.
            string cItemDataText = cFormationItemData.n_WeaponData.n_ItemID + "," +
                                   cFormationItemData.n_WearingData.n_ItemID + "," +
                                   cFormationItemData.n_MountData.n_ItemID + "," + 
                                   cFormationItemData.n_TreasureData.n_ItemID;
            
            n_Formation.F_SetDetailUIData(cCardDataText, cItemDataText);	// 另外獲取下方寶物資訊
            // Reports success to the alert manager, while the close button reports Cancel through
            // the same call.
            n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
            n_ListUIManager.F_SetChangeScene(true);
        }
	}

    /// <summary>
    /// 刷新怪物資訊
    /// </summary>
    /// <param name="nData">資料</param>
    public void F_InitData(string nData){
        // 啟用數據腳本
        F_InitScriptData();

        // Expects at least 11 comma-separated fields; fewer throws IndexOutOfRangeException, and a
        // non-numeric field 0 or 4 makes the parse throw FormatException.
        string[] cStringList = nData.Split(',');
        long cCardDetailID = long.Parse(cStringList[0]);
        // Field 4 is the bag array index that the change handlers use later, not a formation slot.
        n_ClickButtonIndex = int.Parse(cStringList[4]);
        
        // Fields are paired with a hyphen for display: fields 5 and 6 holding 10 and 25 become
        // "10-25", and fields 7 and 8 are joined the same way, while fields 9 and 10 pass through
        // unchanged.
        n_CardDetailInfoPanelManager.F_CardDetailInfo(cStringList[0], cStringList[5] + "-" + cStringList[6], cStringList[7] + "-" + cStringList[8], cStringList[9], cStringList[10]);	// 刷新資訊介面
        n_CardDetailNormalDetailPanelManager.F_SetCardDetailID(cStringList[0]);
	}
    
    /// <summary>
    /// 啟用數據腳本
    /// </summary>
    public void F_InitScriptData(){
        // Each lookup needs a GameObject with that tag in the scene; otherwise GetComponent is
        // called on null and throws NullReferenceException.
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        n_Formation = GameObject.FindGameObjectWithTag("FormationManager").GetComponent<FormationUIManager>();
        // The list and main UI managers are reached through the FormationUIManager's n_ListUI and
        // n_MainUI objects, with the tag looked up again for each one.
        n_CreateListCellManager = GameObject.FindGameObjectWithTag("FormationManager").GetComponent<FormationUIManager>().n_ListUI.GetComponent<CreateListCellManager>();
        n_MainUIButtonManager = GameObject.FindGameObjectWithTag("FormationManager").GetComponent<FormationUIManager>().n_MainUI.GetComponent<MainUIButtonManager>();
        n_MainUIManager = GameObject.FindGameObjectWithTag("FormationManager").GetComponent<FormationUIManager>().n_MainUI.GetComponent<MainUIManager>();
        n_ListUIManager = GameObject.FindGameObjectWithTag("FormationManager").GetComponent<FormationUIManager>().n_ListUI.GetComponent<ListUIManager>();
    }
    
    /// <summary>
    /// 按鈕功能
    /// </summary>
    public void F_ButtonFunction(DetailSystemButtonManager.DetailSystemButtonType nButtonType){
        // Only the change and close types are handled; any other button type is ignored.
        switch(nButtonType){
        // 更換按鈕
        case DetailSystemButtonManager.DetailSystemButtonType.ChangeButton:
            F_ChangeButtonFunction();
            break;
        // 關閉按鈕
        case DetailSystemButtonManager.DetailSystemButtonType.CloseButton:
            F_CloseButtonFunction();
            break;
        }
    }
    
    /// <summary>
    /// 更換按鈕功能
    /// </summary>
    public void F_ChangeButtonFunction(){
        // Stays "0" only when the list type matches none of the four cases, and in that case no
        // post value is set.
        string cItemID = "0";
        // 獲取當前腳本類型
        switch(n_CreateListCellManager.F_GetCreateListType()){
        // 武器型別腳本
        case CreateListCellManager.CreateListType.WeaponListType:
            // 從資料庫取得武器陣列
            CardDB.HasEquCard cHasEquC = ((CardDB.HasEquCard)n_DBManager.m_BagDB.F_GetDataArr()[n_ClickButtonIndex]);
            cItemID = cHasEquC.id.ToString();
            // Posts the instance id (HasEquCard.id), not the base item id. For example, pressed
            // button 0 with id 12345 gives "&slot=1&id=12345&type=1"; the four cases use types 1
            // to 4 for weapon, armor, mount and treasure.
            n_DBManager.m_FormationDB.F_SetPostValue("&slot=" + (n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1) + "&id=" + cItemID + "&type=1");
            break;
        // 防具型別腳本
        case CreateListCellManager.CreateListType.ArmorListType:
            // 從資料庫取得防具陣列
            CardDB.HasEquCard cHasEquToC = ((CardDB.HasEquCard)n_DBManager.m_BagDB.F_GetDataArr()[n_ClickButtonIndex]);
            cItemID = cHasEquToC.id.ToString();
            n_DBManager.m_FormationDB.F_SetPostValue("&slot=" + (n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1) + "&id=" + cItemID + "&type=2");
            break;
        // 坐騎型別腳本
        case CreateListCellManager.CreateListType.MountsListType:
            // 從資料庫取得坐騎陣列
            CardDB.HasEquCard cHasEquCo = ((CardDB.HasEquCard)n_DBManager.m_BagDB.F_GetDataArr()[n_ClickButtonIndex]);
            cItemID = cHasEquCo.id.ToString();
            n_DBManager.m_FormationDB.F_SetPostValue("&slot=" + (n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1) + "&id=" + cItemID + "&type=3");
            break;
        // 寶物型別腳本
        case CreateListCellManager.CreateListType.TreatureListType:
            // 從資料庫取得寶物陣列
            CardDB.HasEquCard cHasEquCoM = ((CardDB.HasEquCard)n_DBManager.m_BagDB.F_GetDataArr()[n_ClickButtonIndex]);
            cItemID = cHasEquCoM.id.ToString();
            n_DBManager.m_FormationDB.F_SetPostValue("&slot=" + (n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1) + "&id=" + cItemID + "&type=4");
            break;
        }
        // Called whatever the list type, so the request is sent even when no case set a post
        // value.
        ChangeBtnFunction();
    }
    
    /// <summary>
    /// 關閉按鈕功能
    /// </summary>
    public void F_CloseButtonFunction(){
        // Reports Cancel without touching formation data or sending any request.
        n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel, string.Empty);
    }

    /// <summary>
    /// 更換按鈕
    /// </summary>
    private void ChangeBtnFunction(){
        // Created on the first change and reused for every later change request.
        if( n_ChangeFunctionDelegate == null ){
            n_ChangeFunctionDelegate = new CustomDelegate.AppDelegate(F_GetChangeCardData);
        }
        
        // F_GetChangeCardData runs when the ItemUpdate reply arrives.
        n_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.ItemUpdate, n_ChangeFunctionDelegate);	// 連接到伺服器
    }

    /// <summary>
    /// 獲取更改卡片資料
    /// </summary>
    private void F_GetChangeCardData(){
        // Only a result of "1" updates the cache and starts the refresh; any other result leaves
        // everything as it is, so n_beNetFinish is never raised and Update shows nothing.
        if( n_DBManager.m_FormationDB.F_GetOnFormationUpdateResult().Equals("1") ){
            // 排除空資料情況
            if( n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().ContainsKey(n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1) ){
                // 根據頁面類型獲取更改資料
                FormationNetDataType.FormationItemGroupData cFormationItemData = n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic()[n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1];
                // Reached only when the target slot exists in the item dictionary; an empty slot
                // skips the edit below but still triggers the refresh afterwards.
                int cItemID = 0;
                long cItemGID = 0;
                int cCardLevel = 0;
                int cCardExp = 0;
                // 獲取當前腳本類型
                switch(n_CreateListCellManager.F_GetCreateListType()){
                // 武器型別腳本
                case CreateListCellManager.CreateListType.WeaponListType:
                    // 從資料庫取得武器陣列
                    CardDB.HasEquCard cHasEquC = ((CardDB.HasEquCard)n_DBManager.m_BagDB.F_GetDataArr()[n_ClickButtonIndex]);
                    // An item already in use sits in some slot, so F_ChangeItemData swaps it with
                    // the target slot's item instead of equipping it directly.
                    if( cHasEquC.isUse ){
                        F_ChangeItemData(cHasEquC.id, n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1, n_CreateListCellManager.F_GetCreateListType());
                    }else{
                        cItemID = int.Parse(cFormationItemData.n_WeaponData.n_ItemID);
                        cItemGID = long.Parse(cFormationItemData.n_WeaponData.n_ItemGID);
                        // Marks the bag entry as equipped, so a later change of this same item
                        // takes the swap path above.
                        cHasEquC.isUse = true;
                        // ItemID takes the base item id and ItemGID takes the instance id, which
                        // are the two fields F_ChangeItemData compares and swaps.
                        cFormationItemData.n_WeaponData.n_ItemID = cHasEquC.baseInfo.id.ToString();
                        cFormationItemData.n_WeaponData.n_ItemGID = cHasEquC.id.ToString();
                        // Writes the entry back under the same key; removing it first keeps
                        // Dictionary.Add from throwing on the existing key. The other three cases
                        // repeat this pattern for their own item field.
                        n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Remove(n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1);
                        n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Add(n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1, cFormationItemData);
                    }
                    break;
                // 防具型別腳本
                case CreateListCellManager.CreateListType.ArmorListType:
                    // 從資料庫取得防具陣列
                    CardDB.HasEquCard cHasEquToC = ((CardDB.HasEquCard)n_DBManager.m_BagDB.F_GetDataArr()[n_ClickButtonIndex]);
                    if( cHasEquToC.isUse ){
                        F_ChangeItemData(cHasEquToC.id, n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1, n_CreateListCellManager.F_GetCreateListType());
                    }else{
                        cItemID = int.Parse(cFormationItemData.n_WearingData.n_ItemID);
                        cItemGID = long.Parse(cFormationItemData.n_WearingData.n_ItemGID);
                        cHasEquToC.isUse = true;
                        cFormationItemData.n_WearingData.n_ItemID = cHasEquToC.baseInfo.id.ToString();
                        cFormationItemData.n_WearingData.n_ItemGID = cHasEquToC.id.ToString();
                        n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Remove(n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1);
                        n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Add(n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1, cFormationItemData);
                    }
                    break;
                // 坐騎型別腳本
                case CreateListCellManager.CreateListType.MountsListType:
                    // 從資料庫取得坐騎陣列
                    CardDB.HasEquCard cHasEquCo = ((CardDB.HasEquCard)n_DBManager.m_BagDB.F_GetDataArr()[n_ClickButtonIndex]);
                    if( cHasEquCo.isUse ){
                        F_ChangeItemData(cHasEquCo.id, n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1, n_CreateListCellManager.F_GetCreateListType());
                    }else{
                        cItemID = int.Parse(cFormationItemData.n_MountData.n_ItemID);
                        cItemGID = long.Parse(cFormationItemData.n_MountData.n_ItemGID);
                        cHasEquCo.isUse = true;
                        cFormationItemData.n_MountData.n_ItemID = cHasEquCo.baseInfo.id.ToString();
                        cFormationItemData.n_MountData.n_ItemGID = cHasEquCo.id.ToString();
                        n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Remove(n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1);
                        n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Add(n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1, cFormationItemData);
                    }
                    break;
                // 寶物型別腳本
                case CreateListCellManager.CreateListType.TreatureListType:
                    // 從資料庫取得寶物陣列
                    CardDB.HasEquCard cHasEquCoM = ((CardDB.HasEquCard)n_DBManager.m_BagDB.F_GetDataArr()[n_ClickButtonIndex]);
                    if( cHasEquCoM.isUse ){
                        F_ChangeItemData(cHasEquCoM.id, n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1, n_CreateListCellManager.F_GetCreateListType());
                    }else{
                        cItemID = int.Parse(cFormationItemData.n_TreasureData.n_ItemID);
                        cItemGID = long.Parse(cFormationItemData.n_TreasureData.n_ItemGID);
                        cHasEquCoM.isUse = true;
                        cFormationItemData.n_TreasureData.n_ItemID = cHasEquCoM.baseInfo.id.ToString();
                        cFormationItemData.n_TreasureData.n_ItemGID = cHasEquCoM.id.ToString();
                        n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Remove(n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1);
                        n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Add(n_MainUIButtonManager.F_GetOnPressButtonIndex() + 1, cFormationItemData);
                    }
                    break;
                }
            }
            
            if( n_AppDelegate == null ){
                n_AppDelegate = new CustomDelegate.AppDelegate(F_CanChangeUI);
            }
            // The refresh runs whether or not the slot existed, and its completion calls
            // F_CanChangeUI.
            n_MainUIManager.F_UpdateFormationData(n_AppDelegate);
        }
    }
    
    /// <summary>
    /// 更換陣型中道具資料
    /// </summary>
    /// <param name="nGID">資料</param>
    /// <param name="nIndex">要更換的卡片索引資料</param>
    /// <param name="nType">替換類型</param>
    private void F_ChangeItemData(long nGID, int nIndex, CreateListCellManager.CreateListType nType){
        // cIsFind stays true until a slot holding nGID is found, so after the scan a true value
        // means the item was not found.
        bool cIsFind = true;
        int cChangeIndex = 1;
        int cMaxSlot = 0;
        // Keys may have gaps, so the scan bound is the largest key rather than the key count; with
        // keys {1,2,3,5} the scan covers 1 to 5.
        foreach(int cSlot in n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Keys){
            if(cSlot > cMaxSlot) cMaxSlot = cSlot;
        }
        while(cIsFind && cChangeIndex <= cMaxSlot){
            // Missing keys are skipped, such as key 4 in the example above.
            if(!n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().ContainsKey(cChangeIndex)){
                cChangeIndex++;
                continue;
            }
            FormationNetDataType.FormationItemGroupData cFormationItemData = n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic()[cChangeIndex];
            // GIDs are compared as strings, so an nGID of 777 matches only the exact text "777".
            switch(nType){
            // 武器型別腳本
            case CreateListCellManager.CreateListType.WeaponListType:
                if( cFormationItemData.n_WeaponData.n_ItemGID.Equals(nGID.ToString()) ){
                    cIsFind = false;
                }else{
                    cChangeIndex++;
                }
                break;
            // 防具型別腳本
            case CreateListCellManager.CreateListType.ArmorListType:
                if( cFormationItemData.n_WearingData.n_ItemGID.Equals(nGID.ToString()) ){
                    cIsFind = false;
                }else{
                    cChangeIndex++;
                }
                break;
            // 坐騎型別腳本
            case CreateListCellManager.CreateListType.MountsListType:
                if( cFormationItemData.n_MountData.n_ItemGID.Equals(nGID.ToString()) ){
                    cIsFind = false;
                }else{
                    cChangeIndex++;
                }
                break;
            // 寶物型別腳本
            case CreateListCellManager.CreateListType.TreatureListType:
                if( cFormationItemData.n_TreasureData.n_ItemGID.Equals(nGID.ToString()) ){
                    cIsFind = false;
                }else{
                    cChangeIndex++;
                }
                break;
            }
        }
        
        // Nothing changes if no slot holds the item or if the item already sits in the target
        // slot. For example, with weapon GID 777 in slot 3 and a target of slot 1, the scan stops
        // at 3 and slots 3 and 1 swap their weapon fields.
        if( cIsFind || cChangeIndex == nIndex ){
            return;
        }
        FormationNetDataType.FormationItemGroupData cFormationItemDataFind = n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic()[cChangeIndex];
        // nIndex must be a key here; F_GetChangeCardData checks for it before calling.
        FormationNetDataType.FormationItemGroupData cFormationItemDataTarget = n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic()[nIndex];
        
        // Both keys are removed before re-adding, and because cChangeIndex differs from nIndex at
        // this point, the two Adds cannot collide.
        n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Remove(cChangeIndex);
        n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Remove(nIndex);
        
        // Only the ID/GID pair of the chosen item type is exchanged; the other three items in each
        // slot stay where they are.
        switch(nType){
        // 武器型別腳本
        case CreateListCellManager.CreateListType.WeaponListType:
            string cFindItemID = cFormationItemDataFind.n_WeaponData.n_ItemID;
            string cFindItemGID = cFormationItemDataFind.n_WeaponData.n_ItemGID;
            string cTargetItemID = cFormationItemDataTarget.n_WeaponData.n_ItemID;
            string cTargetItemGID = cFormationItemDataTarget.n_WeaponData.n_ItemGID;
            cFormationItemDataFind.n_WeaponData.n_ItemID = cTargetItemID;
            cFormationItemDataFind.n_WeaponData.n_ItemGID = cTargetItemGID;
            cFormationItemDataTarget.n_WeaponData.n_ItemID = cFindItemID;
            cFormationItemDataTarget.n_WeaponData.n_ItemGID = cFindItemGID;
            break;
        // 防具型別腳本
        case CreateListCellManager.CreateListType.ArmorListType:
            string cFindItemIDT = cFormationItemDataFind.n_WearingData.n_ItemID;
            string cFindItemGIDT = cFormationItemDataFind.n_WearingData.n_ItemGID;
            string cTargetItemIDT = cFormationItemDataTarget.n_WearingData.n_ItemID;
            string cTargetItemGIDT = cFormationItemDataTarget.n_WearingData.n_ItemGID;
            cFormationItemDataFind.n_WearingData.n_ItemID = cTargetItemIDT;
            cFormationItemDataFind.n_WearingData.n_ItemGID = cTargetItemGIDT;
            cFormationItemDataTarget.n_WearingData.n_ItemID = cFindItemIDT;
            cFormationItemDataTarget.n_WearingData.n_ItemGID = cFindItemGIDT;
            break;
        // 坐騎型別腳本
        case CreateListCellManager.CreateListType.MountsListType:
            string cFindItemIDTh = cFormationItemDataFind.n_MountData.n_ItemID;
            string cFindItemGIDTh = cFormationItemDataFind.n_MountData.n_ItemGID;
            string cTargetItemIDTh = cFormationItemDataTarget.n_MountData.n_ItemID;
            string cTargetItemGIDTh = cFormationItemDataTarget.n_MountData.n_ItemGID;
            cFormationItemDataFind.n_MountData.n_ItemID = cTargetItemIDTh;
            cFormationItemDataFind.n_MountData.n_ItemGID = cTargetItemGIDTh;
            cFormationItemDataTarget.n_MountData.n_ItemID = cFindItemIDTh;
            cFormationItemDataTarget.n_MountData.n_ItemGID = cFindItemGIDTh;
            break;
        // 寶物型別腳本
        case CreateListCellManager.CreateListType.TreatureListType:
            string cFindItemIDF = cFormationItemDataFind.n_TreasureData.n_ItemID;
            string cFindItemGIDF = cFormationItemDataFind.n_TreasureData.n_ItemGID;
            string cTargetItemIDF = cFormationItemDataTarget.n_TreasureData.n_ItemID;
            string cTargetItemGIDF = cFormationItemDataTarget.n_TreasureData.n_ItemGID;
            cFormationItemDataFind.n_TreasureData.n_ItemID = cTargetItemIDF;
            cFormationItemDataFind.n_TreasureData.n_ItemGID = cTargetItemGIDF;
            cFormationItemDataTarget.n_TreasureData.n_ItemID = cFindItemIDF;
            cFormationItemDataTarget.n_TreasureData.n_ItemGID = cFindItemGIDF;
            break;
        }

        // Re-adds both entries under their original keys with the swapped values.
        n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Add(cChangeIndex, cFormationItemDataFind);
        n_DBManager.m_FormationDB.F_GetOnFormationItemDataDic().Add(nIndex, cFormationItemDataTarget);
    }

    /// <summary>
    /// 設置可以更換場景
    /// </summary>
    private void F_CanChangeUI(){
        // Only raises the flag; the rebuild itself waits for the next Update.
        n_beNetFinish = true;
    }
}
