/*
 * Builds and refreshes the scrolling shop list under ListCellParent for the current sale type. For
 * the NewLuckyPoke type it replaces that list with two fixed panels under luckyPokeLayer. A type
 * change goes through F_ChangeListTypeButton, which asks the bag database for item counts; the
 * reply callback only sets a flag, and the next Update calls F_ChangeListTypeFunction to clear and
 * rebuild. Free-buy data follows the same pattern: UpdateFreeBuyToServer sends a request, its
 * callback sets a flag, and Update runs UpdateFreeBuy, which stores a minute-of-day stamp that
 * Update later compares to decide when to ask again. Created rows are kept in n_CellArr, and the
 * refresh methods look rows up by their position there.
 */
using System;
using UnityEngine;
using System.Collections;

public class Shop_CreateListCellManager : MonoBehaviour {

    public GameObject ListCell_ItemPrefab;
    public GameObject ListCell_LuckyPokePrefab;
    public GameObject ListCell_MortButtonPrefab;
    public GameObject ListCell_IndividualPrefab;
    
    /// <summary>
    /// The UILabel on this object shows "1" when the all-star free timer is zero and "0" otherwise,
    /// and is set only while the NewLuckyPoke panels exist.
    /// </summary>
    public GameObject m_freeBuyNumObj;
    /// <summary>
    /// The UILabel on this object shows how many of the 3-star and 4-star free timers are at zero,
    /// from "0" to "2".
    /// </summary>
    public GameObject m_freeBuyNumObj01;   
    public GameObject ListCellParent;
	private GameObject ScrollPanel;   
	/// <summary>
	/// Row spacing in local units for LuckyPoke, Hot and individual rows; row i sits at y = -i *
	/// 189, so row 3 sits at -567.
	/// </summary>
	private float ListCellDisHeight_HotPoke = 189f;
    /// <summary>
    /// Row spacing for Item rows; row 2 sits at y = -454.
    /// </summary>
    private float ListCellDisHeight = 227f;
    /// <summary>
    /// F_ClearAllCell and F_ChangeListTypeFunction reset this to n_ListCellAddCount, and
    /// F_MoreButton raises it by n_ListCellAddCount.
    /// </summary>
    private int n_ListCellMaxCount = 5;
    private int n_ListCellAddCount = 3;
    /// <summary>
    /// Holds the created row GameObjects in creation order. Config entries that are filtered out
    /// get no row, so a row's position here can be lower than its config index.
    /// </summary>
    private ArrayList n_CellArr;
    /// <summary>
    /// Set by OnEnable and F_ChangeListTypeButton, then read by the builders, by UpdateFreeBuy and
    /// by Update's polling check.
    /// </summary>
    private ShopConfigDB.SaleType n_ListType;
    private int n_ListCellCurrentCount;
    /// <summary>
    /// Minutes since midnight when the last free-buy reply was applied. UpdateFreeBuyToServer
    /// zeroes it, which pauses polling in Update until the reply arrives.
    /// </summary>
    private long n_CurrDataTimer;
    /// <summary>
    /// Minutes to wait after n_CurrDataTimer before the next free-buy request, between 0 and 5; 0
    /// stops polling.
    /// </summary>
    private int n_UpdateFreeBuyTimers;
    
    public Transform luckyPokeLayer;
    
    public GameObject oneLuckyPokePrefab;
    public GameObject tenLuckyPokePrefab;
    
    /// <summary>
    /// Live NewLuckyPoke panels. They are destroyed when another list type is built.
    /// </summary>
    private GameObject oneLuckyPokeInstance;
    private GameObject tenLuckyPokeInstance;
    
    
    /// <summary>
    /// 进入刷新 换Tap Cell时响应的Delete
    /// </summary>
    private bool n_CheckBagCapacityStatus;
    /// <summary>
    /// Created once and reused for each item-count request; when invoked it only sets
    /// n_CheckBagCapacityStatus.
    /// </summary>
    private CustomDelegate.AppDelegate n_BagCapacityAppDelegate;
    /// <summary>
    /// 定时刷新免费
    /// </summary>
    private bool n_FreeBuyStatsToServer;
    /// <summary>
    /// Created once and reused for each free-buy request; when invoked it only sets
    /// n_FreeBuyStatsToServer.
    /// </summary>
    private CustomDelegate.AppDelegate n_FreeBuyAppDelegate;

    /// <summary>
    /// Looked up lazily in F_ChangeListTypeButton, F_ReflashList and UpdateFreeBuyToServer.
    /// CreateListCell and UpdateFreeBuy use it without a lookup, so one of those must run first.
    /// </summary>
    DBManager n_DBManager;
    /// <summary>
    /// Holds whichever instance ran Awake last; getInstance returns null before any Awake.
    /// </summary>
    private static Shop_CreateListCellManager instance;
    public static Shop_CreateListCellManager getInstance(){
        return instance;
    }
    private void Awake(){
        instance = this;
    }
    
    //---------------------更换默认头像时记录重回道具信息---------------------------
    /// <summary>
    /// 记录Index
    /// </summary>
    private int n_ReUseBGIndex = -1;
    /// <summary>
    /// 记录特效Index
    /// </summary>
    private int n_ReUseEffectIndex = -1;

    /// <summary>
    /// 记录ID
    /// </summary>
    private string n_ReUseBGNameID = string.Empty;

    /// <summary>
    /// 记录特效ID
    /// </summary>
    private string n_ReUseEffectNameID = string.Empty;
    
    /// <summary>
    /// 生成每个道具的list条目
    /// </summary>
	private void  CreateListCell (){

        if (n_CellArr == null)
            n_CellArr = new ArrayList();

        //--------------------获取配置文件数据---------------------
        DBManager m_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        ConfigDB m_ConfigDB = m_DBManager.m_ConfigDB;
        // Both individual types read the IndividualItem_BG count, so the two tabs list the same
        // config entries. Any other type, NewLuckyPoke included, leaves the count at 0 and creates
        // no rows.
        int _CellCount = 0;
        switch (n_ListType){
            case ShopConfigDB.SaleType.Hot:
                _CellCount = m_ConfigDB.m_ShopConfig.F_GetDataCount(ShopConfigDB.SaleType.Hot);
                break;
            case ShopConfigDB.SaleType.Item:
                _CellCount = m_ConfigDB.m_ShopConfig.F_GetDataCount(ShopConfigDB.SaleType.Item);
                break;
            case ShopConfigDB.SaleType.LuckyPoke:
                _CellCount = m_ConfigDB.m_ShopConfig.F_GetDataCount(ShopConfigDB.SaleType.LuckyPoke);
                break;
            case ShopConfigDB.SaleType.IndividualItem_BG:
            case ShopConfigDB.SaleType.IndividualItem_Fight:
                _CellCount = m_ConfigDB.m_ShopConfig.F_GetDataCount(ShopConfigDB.SaleType.IndividualItem_BG);
                break;
        }

        //--------------------创建list条目---------------------
		for (int i=0; i< _CellCount; ++i){
            if (i >= _CellCount)
                break;
            GameObject _Instance = null;
            ShopConfigDB.ShopData _NewData = null;
            switch (n_ListType){
                case ShopConfigDB.SaleType.Hot:
                    _NewData = m_ConfigDB.m_ShopConfig.F_GetDatabyIndex(i, ShopConfigDB.SaleType.Hot);
                    // Hot entries with base ID 90001 or 90002 get no row. The break leaves
                    // _Instance null, and the continue below skips the rest of the iteration.
                    if (_NewData.m_ShopItemBaseID == 90001 ||_NewData.m_ShopItemBaseID == 90002)   //temporate
                        break;
                    // Hot entries use the LuckyPoke prefab and are set up through the LuckyPoke
                    // components further down.
                    _Instance = Instantiate(ListCell_LuckyPokePrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    break;
                case ShopConfigDB.SaleType.Item:
                    _NewData = m_ConfigDB.m_ShopConfig.F_GetDatabyIndex(i, ShopConfigDB.SaleType.Item);
                    // Item entries with base IDs 89024 through 89031 are skipped the same way.
                    // F_ReflashCell repeats this range to map config indexes to row positions.
                    if (_NewData.m_ShopItemBaseID>=89024&&_NewData.m_ShopItemBaseID<=89031)  //temporate
                        break;
                    _Instance = Instantiate(ListCell_ItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    break;
                case ShopConfigDB.SaleType.LuckyPoke:
                    _NewData = m_ConfigDB.m_ShopConfig.F_GetDatabyIndex(i, ShopConfigDB.SaleType.LuckyPoke);
                         if (_NewData.m_ShopItemBaseID==90001 ||_NewData.m_ShopItemBaseID==90002)
                            break;
                         _Instance = Instantiate(ListCell_LuckyPokePrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    break;
                case ShopConfigDB.SaleType.IndividualItem_BG:
                case ShopConfigDB.SaleType.IndividualItem_Fight:
                    _NewData = m_ConfigDB.m_ShopConfig.F_GetDatabyIndex(i, ShopConfigDB.SaleType.IndividualItem_BG);
                    _Instance = Instantiate(ListCell_IndividualPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    break;
            }
            if (_Instance == null)
                continue;
            
            // Setting parent keeps the world transform, so the local scale is reset to one
            // afterwards to keep the prefab's own size under the list.
            _Instance.transform.parent = ListCellParent.transform;
            _Instance.transform.localScale = Vector3.one;
            n_CellArr.Add(_Instance);

        //--------------------设置条目信息-------------------
        int _BagCapacity = int.Parse(n_DBManager.m_BagDB.F_GetBagCardCount());
            switch (n_ListType){
                case ShopConfigDB.SaleType.LuckyPoke:
                case ShopConfigDB.SaleType.Hot:
                     if (_NewData.m_ShopItemBaseID==90001 ||_NewData.m_ShopItemBaseID==90002)
                        break;
                     // The cell and its buy button both receive the entry data and the bag
                     // capacity. The button also receives the config index i and the current list
                     // type.
                     _Instance.GetComponent<Shop_ListCell_LuckyPokeManager>().F_InitItem(_NewData, _BagCapacity);
                     _Instance.GetComponent<Shop_ListCell_LuckyPokeManager>().n_ButtonManager.n_ButtonBuy.GetComponent<Shop_ListCell_LuckyPokeButton>().F_SetButtonIndex(i);
                     _Instance.GetComponent<Shop_ListCell_LuckyPokeManager>().n_ButtonManager.n_ButtonBuy.GetComponent<Shop_ListCell_LuckyPokeButton>().F_SetShopData(_NewData);
                     _Instance.GetComponent<Shop_ListCell_LuckyPokeManager>().n_ButtonManager.n_ButtonBuy.GetComponent<Shop_ListCell_LuckyPokeButton>().F_SetShopListType(n_ListType);
                     _Instance.GetComponent<Shop_ListCell_LuckyPokeManager>().n_ButtonManager.n_ButtonBuy.GetComponent<Shop_ListCell_LuckyPokeButton>().F_SetBagCapacity(_BagCapacity);
                     // Rows are placed by config index i; with 189 spacing, entry 4 lands at y =
                     // -756.
                     _Instance.transform.localPosition = new Vector3(0f, -(i*ListCellDisHeight_HotPoke), 0f);
                     break;

                 case ShopConfigDB.SaleType.Item:
                     _Instance.GetComponent<Shop_ListCell_ItemManager>().F_InitItem(_NewData);
                     // The buy and use buttons both get config index i and the same data. That
                     // index counts filtered entries, so it can differ from the row's position in
                     // n_CellArr.
                     _Instance.GetComponent<Shop_ListCell_ItemManager>().n_ButtonManager.n_ButtonBuy.GetComponent<Shop_ListCell_ItemButton>().F_SetButtonIndex(i);
                     _Instance.GetComponent<Shop_ListCell_ItemManager>().n_ButtonManager.n_ButtonBuy.GetComponent<Shop_ListCell_ItemButton>().F_SetShopData(_NewData);
                     _Instance.GetComponent<Shop_ListCell_ItemManager>().n_ButtonManager.n_ButtonUse.GetComponent<Shop_ListCell_ItemButton>().F_SetButtonIndex(i);
                     _Instance.GetComponent<Shop_ListCell_ItemManager>().n_ButtonManager.n_ButtonUse.GetComponent<Shop_ListCell_ItemButton>().F_SetShopData(_NewData);
                     _Instance.transform.localPosition = new Vector3(0f, -(i*ListCellDisHeight), 0f);
                     break;

                 case ShopConfigDB.SaleType.IndividualItem_BG:
                 case ShopConfigDB.SaleType.IndividualItem_Fight:
                     _Instance.GetComponent<Shop_ListCell_IndividualManager>().F_InitItem(_NewData);
                     // Individual entries are never skipped, so i also equals the row's position
                     // in n_CellArr. F_ReflashIndiviBGorEffectCell relies on this when it indexes
                     // rows.
                     _Instance.GetComponent<Shop_ListCell_IndividualManager>().n_ButtonManager.F_SetDataIndex(i);
                     _Instance.transform.localPosition = new Vector3(0f, -(i*ListCellDisHeight_HotPoke), 0f);
                    //重新记录道具
                     if (m_DBManager.m_ShopDB.F_GetIndiviDualData().ContainsKey(_NewData.m_ShopItemNameID.ToString()))
                     {
                        // Records the row that is marked in use. BG entries set the BG index and
                        // name ID, and any other sale type sets the effect pair; if several are
                        // marked, the last one wins.
                        ShopDB.IndiviData _AddIndiviData = m_DBManager.m_ShopDB.F_GetIndiviDualData()[_NewData.m_ShopItemNameID.ToString()];
                         if (_AddIndiviData.n_UseStatus == true)
                         {
                             if (_NewData.m_ShopItemSaleType == ShopConfigDB.SaleType.IndividualItem_BG)
                             {
                                 n_ReUseBGIndex = i;
                                 n_ReUseBGNameID = _NewData.m_ShopItemNameID.ToString();
                             } 
                             else
                             {
                                 n_ReUseEffectIndex = i;
                                 n_ReUseEffectNameID = _NewData.m_ShopItemNameID.ToString();
                             }
                         }
                     }
                     break;
            }
		}
	}

    /// <summary>
    /// 点击加载更多按钮
    /// </summary>
    public void F_MoreButton ()
    {
        // Raises both counters, then destroys every row and rebuilds the whole list through
        // CreateListCell.
        n_ListCellCurrentCount += n_ListCellAddCount;
        n_ListCellMaxCount += n_ListCellAddCount;
        if (n_CellArr != null)
        {
            foreach (GameObject _Cell in n_CellArr)
                Destroy(_Cell);
            n_CellArr.Clear();
        }
      CreateListCell ();
    }

    void OnEnable()
    {
        // Clears the old rows, switches to NewLuckyPoke and sends the item-count request; the
        // panels are built only after the reply, in Update.
        F_ClearAllCell();
        //测试
        n_ListType = ShopConfigDB.SaleType.NewLuckyPoke;
        F_ChangeListTypeButton(n_ListType);
        // Resets the scroll bar to the top.
        GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 0.0f;    //设置到第1个
    }
    #region  LuckyPoke
    /// <summary>
    /// 刷新免费购买状态
    /// </summary>
    private void F_FreeBuyStatusFunction()
    {
        // Runs as the free-buy reply callback; the actual refresh waits for the next Update.
        n_FreeBuyStatsToServer = true;
    }
    public void UpdateFreeBuyToServer()
    {
        // Zeroing the stamp stops Update from polling again, so the poll can't send a second
        // request while one is pending.
        n_CurrDataTimer = 0;
        if (n_FreeBuyAppDelegate == null)
            n_FreeBuyAppDelegate = new CustomDelegate.AppDelegate(F_FreeBuyStatusFunction); 
        if (n_DBManager == null)
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_DBManager.m_BagDB.F_SendGetFreeBuyDataRequest(n_FreeBuyAppDelegate);
    }

    private void UpdateFreeBuy()
    {
        print("F_Invoke<UpdateFreeBuy>(ListType = " + n_ListType + ")");
        // The stamp is the current minute of the day; 14:30 gives 14 * 60 + 30 = 870.
        n_CurrDataTimer = DateTime.Now.Hour * 60 + DateTime.Now.Minute;

        {
            // Counts the 3-star and 4-star timers that are zero; if both are zero, the label shows
            // "2".
            int freeBuyCount = 0;
            if (n_DBManager.m_BagDB.n_TimerData3Star == 0)
            {
                freeBuyCount++;
            }

            if (n_DBManager.m_BagDB.n_TimerData4Star == 0)
            {
                freeBuyCount++;
            }

            // Picks the smaller positive timer. For 3-star 12 and 4-star 7, it takes 12, then 7 <
            // 12 gives 7. For 3-star 0 and 4-star 3, the <= 0 test gives 3. If both are 0 it stays
            // 0, and Update stops polling.
            n_UpdateFreeBuyTimers = 0;

            if (n_DBManager.m_BagDB.n_TimerData3Star > 0)
            {
                n_UpdateFreeBuyTimers = n_DBManager.m_BagDB.n_TimerData3Star;
            }
            if (n_DBManager.m_BagDB.n_TimerData4Star < n_UpdateFreeBuyTimers || n_UpdateFreeBuyTimers <= 0)
            {
                if (n_DBManager.m_BagDB.n_TimerData4Star > 0)
                {
                    n_UpdateFreeBuyTimers = n_DBManager.m_BagDB.n_TimerData4Star;
                }
            }

            // Caps the wait so the next request comes within 5 minutes; a wait of 7 becomes 5.
            if (n_UpdateFreeBuyTimers > 5)
            {
                n_UpdateFreeBuyTimers = 5;
            }

            Debug.Log("n_UpdateFreeBuyTimers_______:" + n_UpdateFreeBuyTimers);

            m_freeBuyNumObj01.GetComponent<UILabel>().text = (freeBuyCount).ToString();
        }

        // On the NewLuckyPoke view, the first panel's cd gets the all-star timer. This runs only
        // if that panel exists.
        if (n_ListType == ShopConfigDB.SaleType.NewLuckyPoke)
        {
            if (oneLuckyPokeInstance)
            {
                oneLuckyPokeInstance.GetComponent<LuckyPoke>().cd = n_DBManager.m_BagDB.n_TimerDataAllStar;
                m_freeBuyNumObj.GetComponent<UILabel>().text = n_DBManager.m_BagDB.n_TimerDataAllStar > 0 ? "0": "1";
            }
        }
        else if (n_ListType == ShopConfigDB.SaleType.LuckyPoke && n_CellArr.Count > 0)
        {
            // Each LuckyPoke row reads its star from its buy button's shop data. 4-star rows get
            // the 4-star timer, 3-star rows get the 3-star timer, and rows with other stars are
            // left as they are.
            for (int i = 0; i < n_CellArr.Count; i++)
            {
                GameObject _Instance = (GameObject)n_CellArr[i];
                if (_Instance.GetComponent<Shop_ListCell_LuckyPokeManager>().n_ButtonManager.n_ButtonBuy.GetComponent<Shop_ListCell_LuckyPokeButton>().F_GetShopData().m_Star == 4)
                {
                    _Instance.GetComponent<Shop_ListCell_LuckyPokeManager>().F_SetFreeData(n_DBManager.m_BagDB.n_TimerData4Star);
                }
                else if (_Instance.GetComponent<Shop_ListCell_LuckyPokeManager>().n_ButtonManager.n_ButtonBuy.GetComponent<Shop_ListCell_LuckyPokeButton>().F_GetShopData().m_Star == 3)
                {
                    _Instance.GetComponent<Shop_ListCell_LuckyPokeManager>().F_SetFreeData(n_DBManager.m_BagDB.n_TimerData3Star);
                }
            }
        }
    }
    #endregion

	#region -----Update-------
	private void Update (){
        // Each flag is cleared before its work runs, so one callback triggers one rebuild or one
        // refresh.
        if (n_CheckBagCapacityStatus)
        {
            n_CheckBagCapacityStatus = false;
            F_ChangeListTypeFunction();
        }

        //定时更新免费数据
        if (n_FreeBuyStatsToServer)
        {
            n_FreeBuyStatsToServer = false;
            UpdateFreeBuy();
        }

        // Timed polling runs only on the LuckyPoke list. With stamp 870 and wait 5, the request
        // goes out once the clock reaches 875 (14:35).
        if (n_ListType == ShopConfigDB.SaleType.LuckyPoke)
        {
            if (n_CurrDataTimer > 0 && n_UpdateFreeBuyTimers > 0)
            {
                if (DateTime.Now.Hour * 60 + DateTime.Now.Minute - n_CurrDataTimer >= n_UpdateFreeBuyTimers)
                {
                    Debug.Log(("DateTime.Now.Hour*60 + DateTime.Now.Minute-n_CurrDataTimer__:" + (DateTime.Now.Hour * 60 + DateTime.Now.Minute - n_CurrDataTimer).ToString())); ;
                    Debug.Log("UpdateFreeBuyToServer_____");
                    UpdateFreeBuyToServer();
                }
            }
        }
    }
    #endregion

    #region ------公开函数-------
    /// <summary>
    /// 执行切换ListType请求后调用的回调函数
    /// </summary>
    private void F_CheckBagCapacityStatusFunction()
    {
        // Runs as the item-count reply callback; the rebuild itself happens in the next Update.
        n_CheckBagCapacityStatus = true;
    }

    private void F_ChangeListTypeFunction()
    {
        // Resets the counters and removes all list rows before building either view.
        n_ListCellCurrentCount = 0;
        n_ListCellMaxCount = n_ListCellAddCount;
        F_ClearAllCell();
        if (n_ListType == ShopConfigDB.SaleType.NewLuckyPoke)
        {
            // NewLuckyPoke swaps the list for fresh fixed panels, fetches free-buy data, and
            // disables dragging. It then returns early, so the LuckyPoke check at the end applies
            // only to other types.
            CleanUpLuckyPokePanel();
            CreateLuckyPokePanelItems();
            UpdateFreeBuyToServer();
            GetComponent<UIDraggablePanel>().enabled = false;
            return;
        }
        else
        {
            // Leaving NewLuckyPoke destroys its panels and turns dragging back on before the list
            // is built.
            if (oneLuckyPokeInstance)
            {
                Destroy(oneLuckyPokeInstance);
            }
            if (tenLuckyPokeInstance)
            {
                Destroy(tenLuckyPokeInstance);
            }
            
            GetComponent<UIDraggablePanel>().enabled = true;
            CreateListCell();
            GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 0.0f;
        }
        
        // Only the LuckyPoke list fetches free-buy data on entry; the reply then starts the timed
        // polling in Update.
        if (n_ListType == ShopConfigDB.SaleType.LuckyPoke)
        {
            UpdateFreeBuyToServer();
        }
    }
    
    /// <summary>
    /// After Destroy the fields still hold the references, but Unity's boolean test on a destroyed
    /// object is false, so later checks skip them.
    /// </summary>
    private void CleanUpLuckyPokePanel()
    {
        if (oneLuckyPokeInstance)
        {
            Destroy(oneLuckyPokeInstance);
        }
        if (tenLuckyPokeInstance)
        {
            Destroy(tenLuckyPokeInstance);
        }
    }
    
    private void CreateLuckyPokePanelItems()
    {
        DBManager m_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        ConfigDB m_ConfigDB = m_DBManager.m_ConfigDB;
        // Config entry 0 goes to oneLuckyPokeInstance and entry 1 to tenLuckyPokeInstance. Each is
        // paired with the LuckyPoke config entry at the same index.
        ShopConfigDB.ShopData _NewData = m_ConfigDB.m_ShopConfig.F_GetDatabyIndex(0, ShopConfigDB.SaleType.NewLuckyPoke);
        ShopConfigDB.ShopData _NewData10 = m_ConfigDB.m_ShopConfig.F_GetDatabyIndex(1, ShopConfigDB.SaleType.NewLuckyPoke);
        
        ShopConfigDB.ShopData _OldData = m_ConfigDB.m_ShopConfig.F_GetDatabyIndex(0, ShopConfigDB.SaleType.LuckyPoke);
        ShopConfigDB.ShopData _OldData10 = m_ConfigDB.m_ShopConfig.F_GetDatabyIndex(1, ShopConfigDB.SaleType.LuckyPoke);

        oneLuckyPokeInstance = InstantiateTool.InstantiateByPrefab(oneLuckyPokePrefab,luckyPokeLayer, Vector3.one, oneLuckyPokePrefab.transform.localPosition, true);
        tenLuckyPokeInstance = InstantiateTool.InstantiateByPrefab(tenLuckyPokePrefab,luckyPokeLayer, Vector3.one, tenLuckyPokePrefab.transform.localPosition, true);
        
        oneLuckyPokeInstance.GetComponent<LuckyPoke>().InitData(_NewData, _OldData);
        tenLuckyPokeInstance.GetComponent<LuckyPoke>().InitData(_NewData10, _OldData10);
    }

    /// <summary>
    /// The type is stored at once, but the rebuild waits for the item-count reply, so
    /// CreateListCell reads a fresh bag count.
    /// </summary>
    public void F_ChangeListTypeButton(ShopConfigDB.SaleType SaleType){
        n_ListType = SaleType;
        //判断背包空间是否已满，对免费购买数据进行刷新
        if (n_BagCapacityAppDelegate == null)
            n_BagCapacityAppDelegate = new CustomDelegate.AppDelegate(F_CheckBagCapacityStatusFunction);
        if (n_DBManager == null)
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_DBManager.m_BagDB.F_SendItemCountRequest(n_BagCapacityAppDelegate);

    }

    /// <summary>
    /// Sends the same item-count request without changing the type, so the reply rebuilds the
    /// current view.
    /// </summary>
    public void F_ReflashList()
    {
        //判断背包空间是否已满，对免费购买数据进行刷新
        if (n_BagCapacityAppDelegate == null)
            n_BagCapacityAppDelegate = new CustomDelegate.AppDelegate(F_CheckBagCapacityStatusFunction);
        if (n_DBManager == null)
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_DBManager.m_BagDB.F_SendItemCountRequest(n_BagCapacityAppDelegate);
    }
    
    public void F_ClearAllCell(){
		if (n_CellArr != null && n_CellArr.Count > 0){
			// The count is taken first because RemoveAt shrinks the list; each pass removes index
			// 0 until the recorded count is reached.
			int _Count = n_CellArr.Count;
			for (int i=0; i<_Count; ++i){
				GameObject _Instance = (GameObject)n_CellArr[0];
				Destroy(_Instance);
				n_CellArr.RemoveAt(0);
			}
		}
        // Resets the counters and the scroll position even when there were no rows.
        n_ListCellCurrentCount = 0;
        n_ListCellMaxCount = n_ListCellAddCount;
        GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 0.0f;
	}

    /// <summary>
    /// Maps an Item config index to a row position by subtracting the filtered entries before it.
    /// With Index 10 and two entries in 89024..89031 among indexes 0 to 9, the row is 8.
    /// </summary>
    public void F_ReflashCell(int Index) {
        if (n_CellArr != null && n_CellArr.Count > 0)
        {
            DBManager m_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
            ConfigDB m_ConfigDB = m_DBManager.m_ConfigDB;
            int _CellIndex = Index;
            for (int j = 0; j < Index; ++j)
            {
                ShopConfigDB.ShopData _SkipData = m_ConfigDB.m_ShopConfig.F_GetDatabyIndex(j, ShopConfigDB.SaleType.Item);
                if (_SkipData.m_ShopItemBaseID>=89024&&_SkipData.m_ShopItemBaseID<=89031)  //temporate
                    _CellIndex--;
            }
            // Returns without change when the computed row is past the end of n_CellArr.
            if (_CellIndex >= n_CellArr.Count)
                return;
            GameObject _Instance = (GameObject)n_CellArr[_CellIndex];

            // The row is refilled from the config entry at the original Index, not at the row
            // position.
            ShopConfigDB.ShopData _NewData = m_ConfigDB.m_ShopConfig.F_GetDatabyIndex(Index, ShopConfigDB.SaleType.Item);
            _Instance.GetComponent<Shop_ListCell_ItemManager>().F_InitItem(_NewData);
        }
    }
    
    /// <summary>
    /// Moves the in-use mark for background items (nBGorEffect true) or effect items (false). It
    /// clears the old row's image, flips n_UseStatus on the new and old ShopDB records, then lights
    /// the new row.
    /// </summary>
    public void F_ReflashIndiviBGorEffectCell(bool nBGorEffect, int nChangeIconIndex, string nChangeIconDataNameID = "")
    {
        if (n_CellArr != null)
        {
            if (nBGorEffect)    //背景道具
            {
                // An index of -1 (nothing in use) passes this guard but skips the deselect below.
                if (n_CellArr.Count > 0 && n_ReUseBGIndex < n_CellArr.Count)
                {
                    if (n_ReUseBGIndex >= 0)
                    {
                        GameObject _InstanceDestroy = (GameObject)n_CellArr[n_ReUseBGIndex];
                        _InstanceDestroy.GetComponent<Shop_ListCell_IndividualManager>().n_ImageManager.F_InitItem(false);
                    }

                    DBManager m_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
                    ShopDB m_ShopDB = m_DBManager.m_ShopDB;
                    //已结存在，将数据值为"是否使用"改变
                    if (m_ShopDB.F_GetIndiviDualData().ContainsKey(nChangeIconDataNameID))
                    {
                        // Each changed record is written back under its key, so the dictionary
                        // holds the changed value even if IndiviData is a value type. The old
                        // record is cleared only when its name ID is present.
                        ShopDB.IndiviData _AddIndiviData = m_ShopDB.F_GetIndiviDualData()[nChangeIconDataNameID];
                        _AddIndiviData.n_UseStatus = true;
                        m_ShopDB.F_GetIndiviDualData().Remove(nChangeIconDataNameID);
                        m_ShopDB.F_GetIndiviDualData().Add(nChangeIconDataNameID, _AddIndiviData);

                        if (m_ShopDB.F_GetIndiviDualData().ContainsKey(n_ReUseBGNameID))
                        {
                            ShopDB.IndiviData _RemoveIndiviData = m_ShopDB.F_GetIndiviDualData()[n_ReUseBGNameID];
                            _RemoveIndiviData.n_UseStatus = false;
                            m_ShopDB.F_GetIndiviDualData().Remove(n_ReUseBGNameID);
                            m_ShopDB.F_GetIndiviDualData().Add(n_ReUseBGNameID, _RemoveIndiviData);
                        }
                        n_ReUseBGNameID = nChangeIconDataNameID;
                    }

                    //赋值级数
                    n_ReUseBGIndex = nChangeIconIndex;
                }
            }
            else       //特效道具
            {
                if (n_CellArr.Count > 0 && n_ReUseEffectIndex < n_CellArr.Count)
                {
                    if (n_ReUseEffectIndex >= 0)
                    {
                        GameObject _InstanceDestroy = (GameObject)n_CellArr[n_ReUseEffectIndex];
                        _InstanceDestroy.GetComponent<Shop_ListCell_IndividualManager>().n_ImageManager.F_InitItem(false);
                    }

                    DBManager m_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
                    ShopDB m_ShopDB = m_DBManager.m_ShopDB;
                    //已结存在，将数据值为"是否使用"改变
                    if (m_ShopDB.F_GetIndiviDualData().ContainsKey(nChangeIconDataNameID))
                    {
                        ShopDB.IndiviData _AddIndiviData = m_ShopDB.F_GetIndiviDualData()[nChangeIconDataNameID];
                        _AddIndiviData.n_UseStatus = true;
                        m_ShopDB.F_GetIndiviDualData().Remove(nChangeIconDataNameID);
                        m_ShopDB.F_GetIndiviDualData().Add(nChangeIconDataNameID, _AddIndiviData);

                        if (m_ShopDB.F_GetIndiviDualData().ContainsKey(n_ReUseEffectNameID))
                        {
                            ShopDB.IndiviData _RemoveIndiviData = m_ShopDB.F_GetIndiviDualData()[n_ReUseEffectNameID];
                            _RemoveIndiviData.n_UseStatus = false;
                            m_ShopDB.F_GetIndiviDualData().Remove(n_ReUseEffectNameID);
                            m_ShopDB.F_GetIndiviDualData().Add(n_ReUseEffectNameID, _RemoveIndiviData);
                        }
                        n_ReUseEffectNameID = nChangeIconDataNameID;
                    }

                    //赋值级数
                    n_ReUseEffectIndex = nChangeIconIndex;
                }
            }
            // Runs whenever n_CellArr exists, even if the guarded block above was skipped.
            // nChangeIconIndex must be a valid row position; for example, moving from row 2 to row
            // 4 clears row 2's image and lights row 4.
            GameObject _InstanceCreate = (GameObject)n_CellArr[nChangeIconIndex];
            _InstanceCreate.GetComponent<Shop_ListCell_IndividualManager>().n_ImageManager.F_InitItem(true);
        }
    }
    #endregion
}
