/*
 * Drives the formation scene's list panel. It finds its collaborators by tag, rebuilds the list
 * cells for whichever list type the CreateListCellManager reports, and defers the switch back to
 * the formation view. Other scripts call F_SetChangeScene(true), for example the card detail
 * manager's delegate once formation data is refreshed. The next Update then answers the alert with
 * OK and asks FormationUIManager to show the formation scene. F_ShowListCellMessage and F_SetIndex
 * resolve their own references, so they also work if called before Start has run.
 */
using UnityEngine;

/// <summary>
/// 列表界面管理器
/// </summary>
public class ListUIManager : MonoBehaviour {
    public GameObject   BGPanel;
    public GameObject   ListScrollPanel;
    
    private AtlasManager            n_AtlasManager;
    private CreateListCellManager   n_CreateListCellManager;
    private AlertMgr                n_AlertManager;
    private FormationUIManager      n_FormationUIManager;
    
    /// <summary>
    /// Set from outside through F_SetChangeScene and consumed by Update. Start resets it to false,
    /// which discards any request made before Start ran.
    /// </summary>
    private bool                    n_CanChangeScene;
    
    private DBManager               n_DBManager;
    
    private CustomDelegate.AppDelegate      n_AppDelegate;				// 介面開啟委託
    private CustomDelegate.AppDelegate      n_CheckAppDelegate;			// 介面更新委託
    
	private bool n_beGetNetDataFinish;			// 是否完成獲取網路資料
	private bool n_beGetBagDataStatus;			// 是否可以獲取背包資料
    private bool n_beCheckGetBagDataStatus;     // 是否可以檢查獲取背包資料

    void Start(){
        if( n_AtlasManager == null){
            n_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        }
        if( n_CreateListCellManager == null ){
            n_CreateListCellManager = GetComponent<CreateListCellManager>();
        }
        if( n_AlertManager == null ){
            n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }
        if( n_FormationUIManager == null ){
            n_FormationUIManager = GameObject.FindGameObjectWithTag("FormationManager").GetComponent<FormationUIManager>();
        }
        if( n_DBManager == null ){
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        
        n_CanChangeScene = false;
	}

	void Update () {
        if( n_CanChangeScene ){
            // Cleared before acting, so the alert answer and the UI switch happen once per request
            // rather than on every frame.
            n_CanChangeScene = false;
            n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
            n_FormationUIManager.F_ChangeUI(FormationUIManager.SceneType.SceneTypeFormation);
        }
	}
    
    /// <summary>
    /// 設置是否可以切換場景
    /// </summary>
    /// <param name="beChangeScene">是否</param>
    public void F_SetChangeScene(bool beChangeScene){
        n_CanChangeScene = beChangeScene;
    }
    
    /// <summary>
    /// 顯示
    /// </summary>
    public void F_ShowListCellMessage(){
        if( n_AtlasManager == null){
            n_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        }
        if( n_CreateListCellManager == null ){
            n_CreateListCellManager = GetComponent<CreateListCellManager>();
        }
        
        // Cells are reset and cleared before the list type is read, so a list type that matches no
        // case below leaves the list empty.
        n_CreateListCellManager.F_InitScript();		// 初始
        n_CreateListCellManager.F_ClearAllCell();
        // 獲取當前改顯示介面類型
        switch(n_CreateListCellManager.F_GetCreateListType()){
        // 怪物型別腳本
        case CreateListCellManager.CreateListType.MonsterListType:
            // Each list type maps to exactly one bag tab type, which is passed to
            // F_ButtonFunction. For example, MonsterListType selects the Card tab and
            // WeaponListType selects the Weapon tab.
            n_CreateListCellManager.F_ButtonFunction(Bag_TabButtonManager.TabButtonType.Card);
            break;
        // 武器型別腳本
        case CreateListCellManager.CreateListType.WeaponListType:
            n_CreateListCellManager.F_ButtonFunction(Bag_TabButtonManager.TabButtonType.Weapon);
            break;
        // 防具型別腳本
        case CreateListCellManager.CreateListType.ArmorListType:
            n_CreateListCellManager.F_ButtonFunction(Bag_TabButtonManager.TabButtonType.Armor);
            break;
        // 坐騎型別腳本
        case CreateListCellManager.CreateListType.MountsListType:
            n_CreateListCellManager.F_ButtonFunction(Bag_TabButtonManager.TabButtonType.Mounts);
            break;
        // 寶物型別腳本
        case CreateListCellManager.CreateListType.TreatureListType:
            n_CreateListCellManager.F_ButtonFunction(Bag_TabButtonManager.TabButtonType.Treatrue);
            break;
        }

    }
    
    /// <summary>
    /// 設置索引
    /// </summary>
    public void F_SetIndex(){
        if( n_CreateListCellManager == null ){
            n_CreateListCellManager = GetComponent<CreateListCellManager>();
        }
        
        // Resets the cell manager's data index to 0.
        n_CreateListCellManager.F_SetDataIndex(0);
    }
}
