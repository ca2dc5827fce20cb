/*
 * A Unity component that polls status flags each frame and carries out the follow-up work in the
 * frame loop. That work covers scene changes, tips, shop purchase bookkeeping, formation and
 * player data refreshes, task and box events, card data writes, random card picks and bag-capacity
 * warnings. Start finds the managers by tag and builds the two bag delegates. Update then calls
 * every handler in a fixed order. Most handlers clear their flag before acting, so each raise is
 * handled once. Other code raises the flags through the public setters, through the delegates
 * handed out by the getters, or through status fields in the database objects.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Timers;
using System.Threading;
public class ThreadSafeHandle : MonoBehaviour {

    private DBManager n_DBManager; 
    private EventManager n_EventManager;
    private DelegateMgr n_DelegateMgr;
    private Thread n_Thread;
    /// <summary>
    /// Scene waiting to be loaded; F_ChangeScene resets it to empty after the change.
    /// </summary>
    private string n_ChangeSceneName;
    /// <summary>
    /// Counts checks in F_CheckChangeSceneStatus that found card data not ready, since the last
    /// F_StartChangeSceneTimer.
    /// </summary>
    private int n_CheckTimes = 0;
    /// <summary>
    /// Set by F_CheckChangeSceneStatus and consumed by F_ChangeScene on the next Update.
    /// </summary>
    bool n_ChangeSceneStatus = false;
    private InitTipsManager n_InitTipsManager;
    public GameObject n_TipsPrefab;
    bool n_beShowLoadingAnimation = false;
    bool n_beShowTips = false;
    /// <summary>
    /// Captured once in Start; both OnLevelWasLoaded and F_GetScreenHeight use it minus 12.
    /// </summary>
    int n_ScreenHeight;
    /// <summary>
    /// Id returned by F_GetCardID until F_UpdateRandomNum draws a new one.
    /// </summary>
    int n_CardID = 60348;
    /// <summary>
    /// Inclusive star range used by F_UpdateRandomNum, set through F_SetStarRange.
    /// </summary>
    int n_MinStar = 1;
    int n_MaxStar = 1;
    /// <summary>
    /// Raised by F_GetCardID so the next Update draws a fresh card id.
    /// </summary>
    bool n_beUpdateNum = false;
    public GameObject n_NoManaTipsPrefab;
    /// <summary>
    /// Created from n_NoManaTipsPrefab on first use and reused afterwards.
    /// </summary>
    private GameObject n_NoManaTips;
    bool n_beShowNoManaTips = false;
    /// <summary>
    /// Passed to F_ShowAlert when the no-mana tip is shown.
    /// </summary>
    bool n_TipsType = true ;
    private AlertMgr n_AlertManager;
	/// <summary>
	/// Public flag raised by other code and consumed by F_ShowMonOrBossByXianFuData.
	/// </summary>
	public bool n_ShowMonOrBossByXianFuData = false;
    bool n_ShowFightFailStatus = false;
    ControlManager n_ControlManager;

    bool n_ShowBagCapacityStatus = false;
    /// <summary>
    /// Built once in F_InitAppDelegate; invoking it raises n_ShowBagCapacityStatus.
    /// </summary>
    CustomDelegate.AppDelegate n_ShowBagCapacityStatusAppDelegate;

    bool n_ShowBagCapacityFullStatus = false;
    CustomDelegate.AppDelegate n_ShowBagCapacityFullStatusAppDelegate;

	void Start () {
        // The three components below share the object tagged EventManager. The delegates are built
        // only after all the lookups are done.
        n_ScreenHeight = Screen.height;
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_EventManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<EventManager>();
        n_InitTipsManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>();
        n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        n_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
        n_ControlManager = GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>();
        F_InitThreadData();
        F_InitAppDelegate();
	}	

	void Update () {
        // Until these three managers are resolved, no handler runs.
        if (n_DBManager == null || n_EventManager == null || n_InitTipsManager == null) {
            return;
        }
        // A pending scene change is issued before the tips and data handlers in the same frame.
        F_ChangeScene();
        F_beShowTips();
        F_BuyItemResultHandle();
        F_91BuyCashOrderResultHandle();
        F_UpdateFormationDataHandle();
        F_PlayerOpenBoxDataHandle();
        F_UpdatePlayerDataHandle();
        F_TaskDBMessageHandle();
        F_WriteDataToDisk();
        F_UpdateRandomNum();
        F_UpdatePlayerInfo();
        F_ShowNoManaTips();
		F_ShowMonOrBossByXianFuData();
        F_ShowBagRelateTipsFunction();
	}
    /// <summary>
    /// After each scene load, outside the macOS editor, the UI root's manual height becomes the
    /// stored screen height minus 12. For example, 768 becomes 756.
    /// </summary>
    void OnLevelWasLoaded(int level) {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            UIRoot manualHeight = GameObject.Find("UI Root (2D)").GetComponent<UIRoot>();
            manualHeight.manualHeight = n_ScreenHeight  - 12 ;
        }
    }

    public int F_GetScreenHeight() {
        return n_ScreenHeight - 12;
    }
    private void F_InitThreadData() {
    }

    void F_StartThread(System.Object source, ElapsedEventArgs e) { 
         
    }

    /// <summary>
    /// While the card DB reports status false, the card data is written on every frame. Update has
    /// already checked n_DBManager for null.
    /// </summary>
    private void F_WriteDataToDisk() { 
        if (n_DBManager.m_CardDB == null || n_DBManager == null) {
            return;
        }
        if (n_DBManager.m_CardDB.F_GetCardDataStatus() == false) {
            F_WriteCardDataToDataBase();
        }
    }

    private void F_InitChangeSceneTimer() { 
    }

    /// <summary>
    /// Only the wait animation, the counter reset and the target name happen here. The scene
    /// actually changes once F_CheckChangeSceneStatus sees the card data ready and F_ChangeScene
    /// acts on the flag.
    /// </summary>
    public void F_StartChangeSceneTimer(string nSceneName) {
        if (n_DBManager.m_DeviceFun == null || n_DBManager == null) {
            return;
        }
        n_DBManager.m_DeviceFun.Dev_ConstrolWaitNetAnim(true);
        n_CheckTimes = 0;
        n_ChangeSceneName = nSceneName;
    }

    /// <summary>
    /// Has a timer Elapsed signature. Each call either marks the stored scene as ready, when card
    /// data status is true and the name is non-empty, or counts a miss. From 0, five misses leave
    /// the count at 5; the sixth reaches 6 and raises the tips flag, as does every later miss.
    /// </summary>
    void F_CheckChangeSceneStatus(System.Object source, ElapsedEventArgs e) {
        if (n_DBManager.m_CardDB == null || n_DBManager == null) {
            return;
        }
        if (n_DBManager.m_CardDB.F_GetCardDataStatus() == true) {
            if (n_ChangeSceneName.Equals(string.Empty) == false) {
                n_ChangeSceneStatus = true;
            }
        } else {
            n_CheckTimes++;
            if (n_CheckTimes >= 6) {
                n_beShowTips = true;
            }
        }
    }
    private void F_ChangeScene() {
        if (n_ChangeSceneStatus == true) {
            // The flag is cleared first and the name emptied afterwards, so a later check cannot
            // repeat the change with the same name.
            n_ChangeSceneStatus = false;
            n_DBManager.F_ChangeScence(n_ChangeSceneName, UnderBarNew_BtnMgr.showBtn_type.ShouYe);
            n_ChangeSceneName = string.Empty;
        }
    }

    private void F_beShowTips() {
        if (n_beShowTips == true) {
            n_beShowTips = false;
            n_InitTipsManager.F_InitTipsPanel();
            // Shows text 19 from the DB with n_TipsPrefab, after the panel is initialised.
            n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(19), -70, false, null);
        }
    }

    private void F_BuyItemResultHandle() {
        if (n_DBManager.m_ShopDB == null || n_DBManager == null) {
            return;
        }
        if (n_DBManager.m_ShopDB.F_GetBuyItemResult() == true) {
            // The result flag is cleared before processing, so one batch is handled once.
            n_DBManager.m_ShopDB.F_SetBuyItemResult(false);
            ShopConfigDB.ShopData l_BaseData = n_DBManager.m_ShopDB.F_GetBuyItemBaseData();
            ArrayList l_BuyItemData = n_DBManager.m_ShopDB.F_GetBuyItemData();
            bool l_BuySucceed = false;
            // Each entry whose n_Result is 1 counts as a success. Any other value only logs.
            for (int i = 0; i < l_BuyItemData.Count; i++ ) {
                Shop_NetManager.BuyItemReturnDataType l_BuyItemResult = (Shop_NetManager.BuyItemReturnDataType)l_BuyItemData[i];
                if (l_BuyItemResult.n_Result == 1) {
                    l_BuySucceed = true;
                    // For a prop, one unit of the shop item's base id is added, not the returned
                    // card id. It is used at once when the used-status is set.
                    if (n_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(long.Parse(l_BuyItemResult.n_CardBaseID.ToString())) == true) {
                        n_DBManager.m_PropsDB.F_AddPropInPlayer(l_BaseData.m_ShopItemBaseID, 1);
                        if (n_DBManager.m_ShopDB.F_GetBuyItemUsedStatus() == true) {
                            n_DBManager.m_PropsDB.F_UserProp(l_BaseData.m_ShopItemBaseID, 1, null);
                        }
                    }
                } else {
                    Debug.Log("BuyLuckyPokeFail");
                }
            }
            // The price is charged once per batch, and only if at least one entry succeeded.
            if (l_BuySucceed == false) {
                return;
            }
            if (l_BaseData.m_PriceType == ShopConfigDB.PriceType.Cash) {
                if (l_BaseData.m_ShopItemStatus == ShopConfigDB.ShopItemStatus.Off) {
                    // The discounted cost is truncated by the int cast. A price of 99 with an off
                    // value of 0.85 gives 84.15, so 84 is deducted.
                    n_DBManager.m_PlayerDB.F_ChangePlayerCash(-(int)((float)l_BaseData.m_ShopItemPrice * l_BaseData.m_ShopItemOff));
                }else{
                    n_DBManager.m_PlayerDB.F_ChangePlayerCash(-(int)l_BaseData.m_ShopItemPrice);
                }
            }else{
                if (l_BaseData.m_ShopItemStatus == ShopConfigDB.ShopItemStatus.Off) {
                    n_DBManager.m_PlayerDB.F_ChangePlayerGold(-(int)((float)l_BaseData.m_ShopItemPrice * l_BaseData.m_ShopItemOff));
                }else{
                    n_DBManager.m_PlayerDB.F_ChangePlayerGold(-(int)l_BaseData.m_ShopItemPrice);
                }
            }
        }
    }

    private void F_91BuyCashOrderResultHandle() {
        if (n_DBManager == null || n_DBManager.m_ShopDB == null) {
            return;
        }
        if (n_DBManager.m_ShopDB.F_GetShopDB91BuyCashOrderResult() == true) {
            // The status is cleared before payForCoin is called with the stored order id, 0 and an
            // empty string.
            n_DBManager.m_ShopDB.F_SetShopDB91BuyCashOrderStatus(false);
            n_DBManager.m_DeviceFun.payForCoin(n_DBManager.m_ShopDB.F_Get91OrderID(), 0, string.Empty);
        }
    }

    private void F_UpdateFormationDataHandle() {
        if (n_DBManager == null || n_DBManager.m_FormationDB == null) {
            return;
        }
        if (n_DBManager.m_FormationDB.F_GetbeUpdateCardStatus() == true) {
            // The status is cleared before the card data update runs.
            n_DBManager.m_FormationDB.F_SetBeUpdateCardDataStatus();
            n_DBManager.m_FormationDB.F_UpdateCardData();
        }
    }

    private void F_PlayerOpenBoxDataHandle() {
        if (n_DBManager == null || n_DBManager.m_PlayerDB == null) {
            return;
        }
        if (n_DBManager.m_PlayerDB.F_GetCardDataResultStatus() == true) {
            // The flag is cleared. The card is then added by its GID and id, and only after that
            // is AsyncWait_OpenBox_XianFu dispatched.
            n_DBManager.m_PlayerDB.F_SetGetCardDataResultStatus();
            n_DBManager.m_PlayerDB.AddPlayerThing(n_DBManager.m_PlayerDB.F_GetCardData().n_CardGID, n_DBManager.m_PlayerDB.F_GetCardData().n_CardID);
            n_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.AsyncWait_OpenBox_XianFu,null,null);
        }
    }

    private void F_GetTaskPrice() {
        if (n_DBManager == null || n_DBManager.m_TaskDB == null) {
            return;
        }
        if (n_DBManager.m_TaskDB.F_GetCardDataStatus() == true) {
            n_DBManager.m_TaskDB.F_SetCardDataStatus(false);
        }
    }

    private void F_UpdatePlayerDataHandle() { 
        if (n_DBManager == null || n_DBManager.m_FormationDB == null) {
            return;
        }
        if (n_DBManager.m_FormationDB.F_GetUpdatePlayerDataStatus()) {
            // The flag is cleared before the player data update runs.
            n_DBManager.m_FormationDB.F_SetbeUpdatePlayerDataStatus(false);
            n_DBManager.m_FormationDB.F_UpdatePlayerData(); 
        }
    }

    private void F_TaskDBMessageHandle() {
        if (n_DBManager == null || n_DBManager.m_TaskDB == null) {
            return;
        }
        if (n_DBManager.m_TaskDB.F_GetCanHandleMessageStatus()) {
            // The flag is cleared, then AsyncWait_Task is dispatched through DelegateMgr.
            n_DBManager.m_TaskDB.F_SetCanHandleMessageStatus(false);
            n_DelegateMgr.F_DelegateEM( EM_GAMEEVENT.AsyncWait_Task,null,null);

        }
    }
    private void F_WriteCardDataToDataBase() {
        if (n_DBManager == null || n_DBManager.m_CardDB == null) {
            return;
        }
        n_DBManager.m_CardDB.F_WriteDataToDisk();
    }

    private void F_beShowLoadingAnimation() {
        if (n_DBManager == null || n_DBManager.m_DeviceFun == null) {
            return;
        }
        n_DBManager.m_DeviceFun.Dev_ConstrolWaitNetAnim(n_beShowLoadingAnimation);
    }

    private void F_UpdateRandomNum() {
        if (n_beUpdateNum == true) {
            n_beUpdateNum = false;
            // Random.Range with ints excludes the maximum, so the +1 makes the star range
            // inclusive. With 1 and 3, each of 1, 2 and 3 can be drawn. A value outside 1 to 3
            // matches no case and leaves n_CardID unchanged.
            int l_RandomNum = UnityEngine.Random.Range(n_MinStar, n_MaxStar + 1);
            switch (l_RandomNum) {
                case 1:
                    int l_RandomNum1 = UnityEngine.Random.Range(0, n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetStar1CardArr().Count);
                    // The chosen array element is converted through ToString and int.Parse.
                    n_CardID = int.Parse(n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetStar1CardArr()[l_RandomNum1].ToString());
                    break;
                case 2:
                    int l_RandomNum2 = UnityEngine.Random.Range(0, n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetStar2CardArr().Count);
                    n_CardID = int.Parse(n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetStar2CardArr()[l_RandomNum2].ToString());
                    break;
                case 3:
                    int l_RandomNum3 = UnityEngine.Random.Range(0, n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetStar3CardArr().Count);
                    n_CardID = int.Parse(n_DBManager.m_ConfigDB.m_GeneralConfig.F_GetStar3CardArr()[l_RandomNum3].ToString());
                    break;
            }
        }
    }
    /// <summary>
    /// Returns the current id and requests a re-roll on the next Update, so calls within the same
    /// frame return the same id.
    /// </summary>
    public int F_GetCardID() {
        n_beUpdateNum = true;
        return n_CardID;
    }

    public void F_SetStarRange(int nMinStar, int nMaxStar) {
        n_MinStar = nMinStar;
        n_MaxStar = nMaxStar;
    }

    private void F_UpdatePlayerInfo() {
        if (n_DBManager == null || n_DBManager.m_PlayerDB == null) {
            return;
        }
        // When the kill-monster network step finishes, the flag is cleared and one player info
        // request is sent.
        if (n_DBManager.m_PlayerDB.F_GetKillMonsterNetFinishStatus() == true) {
            n_DBManager.m_PlayerDB.F_SetKillMonsterNetFinishStatus(false);
            n_DBManager.m_PlayerDB.F_SendPlayerInfoRequest();
        }
    }

    private void F_ShowNoManaTips() {
        // The flag is cleared before the Anchor lookup. If no object named Anchor exists, the
        // request is dropped.
        if (n_beShowNoManaTips == true) {
            n_beShowNoManaTips = false;
            GameObject l_Anchor = GameObject.Find("Anchor");
            if (l_Anchor != null) {
                if (n_NoManaTips == null) {
                    n_NoManaTips = (GameObject)Instantiate(n_NoManaTipsPrefab);
                }
                n_NoManaTips.name = "NotEnoughtPows";
                // The single instance is reparented under Anchor on each show and placed at local
                // z -400 with unit scale.
                n_NoManaTips.transform.parent = l_Anchor.transform;
                n_NoManaTips.transform.localPosition = new Vector3(0, 0, -400);
                n_NoManaTips.transform.localScale = new Vector3(1, 1, 1);
                n_NoManaTips.GetComponentInChildren<NotEnoughtPowerAlert>().F_ShowAlert(n_TipsType);
            }
        }
    }
    /// <summary>
    /// With no arguments, this requests the tip with tips type false.
    /// </summary>
    public void F_SetShowNoManaTipsStatus(bool nStatus = true,bool nTipsType = false) {
        n_TipsType = nTipsType;
        n_beShowNoManaTips = nStatus;
    }
    public void F_ShowMonOrBossByXianFuData() {
        if (n_ShowMonOrBossByXianFuData == false) {
            return;
        }
        n_ShowMonOrBossByXianFuData = false;
        // In boss mode the XianFuMode event is dispatched; otherwise the XianFu DB is asked to add
        // monsters.
        if (n_DBManager.m_XianFuDB.F_getIsBossMode() == true) {
            n_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.XianFuMode,null,null);
        }else{
            n_DBManager.m_XianFuDB.F_IsNeedAddMonster(true);
        }
    }
    public void F_SetFightFailStatus(bool nStatus = true) {
        // The alert return value is set to OK with an empty string before the flag is stored.
        n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
        n_ShowFightFailStatus = nStatus;
    }
    private void F_InitAppDelegate() {
        F_InitShowBagCapaciryAppDelegate();
        F_InitShowBagCapacityFullAppDelegate();
    }
    private void F_ShowBagRelateTipsFunction() {
        // Capacity is checked before full. At a count of 1000 with both flags raised, both tips
        // are shown in the same frame.
        F_ShowBagCapacityStatusTipsFunction();
        F_ShowBagCapacityFullStatusTipsFunction();
    }

    private void F_ShowBagCapacityStatusTipsFunction() {
        if (n_ShowBagCapacityStatus == false) {
            return;
        }
        n_ShowBagCapacityStatus = false;
        // The count arrives as a string and is parsed. A count of 951 shows text 237, while 950
        // does not.
        if(int.Parse(n_DBManager.m_BagDB.F_GetBagCardCount()) > 950){
            n_InitTipsManager.F_InitTipsPanel();
            n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(237), -70, false, null);
        }
    }
    private void F_InitShowBagCapaciryAppDelegate() {
        // The null check keeps an existing delegate, so repeated calls hand out the same instance.
        if (n_ShowBagCapacityStatusAppDelegate == null) {
            n_ShowBagCapacityStatusAppDelegate = F_ChangeShowBagCapacityStatusFunction;
        }
    }
    /// <summary>
    /// Only raises the flag. The count check and the tip wait for the next Update.
    /// </summary>
    void F_ChangeShowBagCapacityStatusFunction() {
        n_ShowBagCapacityStatus = true;
    }

    public CustomDelegate.AppDelegate F_GetShowBagCapaciryAppDelegate() {
        return n_ShowBagCapacityStatusAppDelegate;
    }
    private void F_ShowBagCapacityFullStatusTipsFunction() {
        if (n_ShowBagCapacityFullStatus == false) {
            return;
        }
        n_ShowBagCapacityFullStatus = false;
        // At 1000 or more cards, text 238 is shown.
        if(int.Parse(n_DBManager.m_BagDB.F_GetBagCardCount()) >= 1000){
            n_InitTipsManager.F_InitTipsPanel();
            n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(238), -70, false, null);
        }
    }
    private void F_InitShowBagCapacityFullAppDelegate() {
        // The null check keeps an existing delegate, so repeated calls hand out the same instance.
        if (n_ShowBagCapacityFullStatusAppDelegate == null) {
            n_ShowBagCapacityFullStatusAppDelegate = F_ChangeShowBagCapacityFullStatusFunction;
        }
    }
    /// <summary>
    /// Only raises the flag. The count check and the tip wait for the next Update.
    /// </summary>
    void F_ChangeShowBagCapacityFullStatusFunction() {
        n_ShowBagCapacityFullStatus = true;
    }   

    public CustomDelegate.AppDelegate F_GetShowBagCapacityFullAppDelegate() {
        return n_ShowBagCapacityFullStatusAppDelegate;
    }
}
