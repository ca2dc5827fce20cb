/*
 * Click handlers for the bottom bar's extra button layer. Each navigation handler calls
 * F_setLayerSwitch and then asks DBManager to switch to the matching bottom-bar state, passing
 * false. F_setLayer shows or hides Layer and records the choice in ShowAdderLayer. The Chuangguan
 * handler also saves the pass-level beginner-guide step as finished before switching.
 */
using UnityEngine;

public class UnderBarNew_BtnAdderMgr : MonoBehaviour {
	
	public GameObject						ButtonAll;
	public GameObject						Layer;
	private DBManager						Script_DBManager;
	private	bool 							layerSwitch    			= false;
	public  bool							ShowAdderLayer			= false;
	
	private ThreadSafeHandle				n_ThreadSafeHandle;
	public BeginnerGuide_Manager			n_BeginnerGuideManager;//新手引导管理器
	// Use this for initialization
	void Start () 
	{
		layerSwitch			=	false;
		FindDB();
		n_ThreadSafeHandle	=	GameObject.FindGameObjectWithTag("NetManager").GetComponent<ThreadSafeHandle>();
	}
	
	void OnEnable()
	{
	
	}
	
	public void F_setLayer( bool IsSwitch = false )
	{
		ShowAdderLayer = IsSwitch; 
		// SetActiveRecursively applies the state to Layer and all of its descendants.
		Layer.SetActiveRecursively( ShowAdderLayer );
		
	}
	
	//每隔按钮加的层级的开关,外部调用
	public void F_setLayerSwitch()
	{
		
	}

	public void F_Click_Beibao()
	{
		FindDB();
		F_setLayerSwitch();
		// ShowInfoStyle is reset to 0 before the state change, as the Assets button in
		// Right_BarButton does before it changes scene.
		PlayerPrefs.SetInt("ShowInfoStyle",0);
		Script_DBManager.F_ChangeStats( UnderBarNew_BtnMgr.showBtn_type.Beibao, false );
	}
	
	public void F_Click_Chuangguan()
	{
		FindDB();

		// The guide step is saved before the state change.
		Script_DBManager.m_LoginDB.F_SaveBeginnerGuideFinishStatus(LoginDB.GameGuideType.PassLevel);
		
		F_setLayerSwitch();
		Script_DBManager.F_ChangeStats( UnderBarNew_BtnMgr.showBtn_type.Chuanguan, false );
	}
	
	public void F_Click_Liaotian()
	{
		FindDB();
		// Only logs; no state change follows.
		Debug.Log("F_Click_Liaotian");
	}
	
	public void F_Click_Haoyou()
	{
		FindDB();

		F_setLayerSwitch();
		Script_DBManager.F_ChangeStats( UnderBarNew_BtnMgr.showBtn_type.Friend, false );
	}
    
	public void F_Click_Tujian()
	{
		FindDB();

		F_setLayerSwitch();
		Script_DBManager.F_ChangeStats( UnderBarNew_BtnMgr.showBtn_type.Tujian, false );
	}
	
	public void F_Click_Shezhi()
	{
		FindDB();

		F_setLayerSwitch();
		Script_DBManager.F_ChangeStats( UnderBarNew_BtnMgr.showBtn_type.Setting, false );
	}
	
	/// <summary>
	/// This handler and F_Click_Task do not call FindDB, so they depend on Script_DBManager having
	/// been set by Start or an earlier click.
	/// </summary>
	public void F_Click_PaiHangBang()
	{
		F_setLayerSwitch();
		Script_DBManager.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Paihanbang, false);
	}
	
	public void F_Click_Task()
	{
		F_setLayerSwitch();
		Script_DBManager.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.TaskStats, false);
	}
	
	/// <summary>
	/// Lazy lookup by tag, done only while the field is null.
	/// </summary>
	private void FindDB()
	{
		if(Script_DBManager == null)
		{
			Script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}	
	}
}
