/*
 * Drives a bottom button bar. Each click handler either swaps the visible panel in place when the
 * "XianFu_XT" scene is loaded, or stores the wanted button in the shared ControlManager and asks
 * DBManager to change to that scene. UpdateView hides the previous panel and records the new type
 * in ControlManager.mGshowBtn_type. It then shows a scene panel or instantiates a Resources
 * prefab, and F_setUIView highlights the matching button. The formation button fires two async
 * requests whose callbacks set flags in FormationDB, and Update polls those flags until both are
 * set. Manager references are resolved lazily by tag in FindDB.
 */
using UnityEngine;
using System.Security.Cryptography;
 
public class UnderBarNew_BtnMgr : MonoBehaviour 
{
	/// <summary>
	/// Values below TaskStats index m_CommonPanel directly. TaskStats and later are offset into
	/// m_PanelNameStr, so their order must match that array: for example Message (15) minus
	/// TaskStats (6) gives 9, "allPanel/MessagePanel".
	/// </summary>
	public enum showBtn_type
	{
		ShouYe = 0,
		XianFu,
		Qianghuan,
		Taofa,
		Zhengrong,
		ShangCheng,
		
		TaskStats,
		Paihanbang,
		Setting,
		Tujian,
		Friend,
		Chuanguan,
		Beibao,
		Duobao,
		Activity,
		Message,
		
		MaxType,
		noShowBtn
	}
	
	/// <summary>
	/// F_setUIView indexes both arrays from 0 to 4, so each needs at least five entries.
	/// </summary>
	public GameObject[] bg;
	public GameObject[] GreedLight;

	/// <summary>
	/// Indexed by enum values below TaskStats, so it needs at least six entries. The parent of
	/// entry 1 also hosts instantiated panels.
	/// </summary>
	public MonoBehaviour[] m_CommonPanel;
	/// <summary>
	/// Holds the single instantiated panel for types from TaskStats on. HideCommonPanel destroys it
	/// and sets it back to null.
	/// </summary>
	public GameObject m_OtherPanel;
	private AtlasManager Script_AtlasManager;
	private DBManager Script_DBManager;
	
	private ControlManager Script_ControlManager;
	private AlertMgr Script_AlertManager;
	
	private ThreadSafeHandle n_ThreadSafeHandle;
	
	private CustomDelegate.AppDelegate n_GetFormationDataDelegate;
	private CustomDelegate.AppDelegate n_GetFormationItemDataDelegate;
	
	private string[] m_PanelNameStr = null;
	// Use this for initialization
	void Start () 
	{
		FindDB ();

		// Entry order follows the enum from TaskStats onward.
		m_PanelNameStr = new string[]{
			"allPanel/TaskPanel",
			"allPanel/PaihanbangPanel",
			"allPanel/SettingPanel",
			"allPanel/TujianPanel",
			"allPanel/FriendPanel",
			"allPanel/ChuanguanPanel",
			"allPanel/BeibaoPanel",
			"allPanel/DuobaoPanel",
			"allPanel/ActivityCenterPanel",
			"allPanel/MessagePanel"
		};
		// Restores the panel chosen before the scene change, since mGshowBtn_type lives on
		// ControlManager. UpdateViewEx is used because UpdateView would return early when the
		// stored type equals the requested one.
		if (Script_ControlManager != null && Application.loadedLevelName == "XianFu_XT") {
			UpdateViewEx (Script_ControlManager.mGshowBtn_type);	
		}
		// The event is static, so OnDestroy must unsubscribe or the handler would outlive this
		// object.
		DBManager.OnChangeGameStats += UpdateView;
	}
	void OnDestroy()
	{
		DBManager.OnChangeGameStats -=	UpdateView;
	}
	

	// Update is called once per frame
	void Update () 
	{
		 
		// Runs every frame, but FindDB only searches for references that are still null.
		FindDB ();
		
		if ( null==Script_DBManager || null==Script_DBManager.m_FormationDB )
		{
			return;
		}	
		
		// Both flags are set by the two formation callbacks. Clearing them first means each pair
		// of replies opens the view only once.
		if (( Script_DBManager.m_FormationDB.F_GetFormationDataResult()) && (Script_DBManager.m_FormationDB.F_GetFormationItemDataResult()))
		{
			Script_DBManager.m_FormationDB.F_SetFormationDataResult(false);
			Script_DBManager.m_FormationDB.F_SetFormationItemDataResult(false);
			
			if (Application.loadedLevelName == "XianFu_XT")
			{
				UpdateView(showBtn_type.Zhengrong);
				Debug.Log("___________!!!___00");
			}
			else
			{
				Script_ControlManager.mGshowBtn_type = showBtn_type.Zhengrong;
				
				Script_DBManager.F_ChangeScence("XianFu_XT", showBtn_type.Zhengrong);
				Debug.Log("___________!!!___01");
			}
		}
	}
	/// <summary>
	/// Hides the panel of the stored type, then shows _type without the repeat check and without
	/// updating the stored type. Chuanguan loads the prefab at index 5, while any other type
	/// indexes m_CommonPanel directly.
	/// </summary>
	private void UpdateViewEx(showBtn_type  _type)
	{
				HideCommonPanel(Script_ControlManager.mGshowBtn_type);

				if (_type == showBtn_type.Chuanguan) 
				{
						m_CommonPanel [1].gameObject.SetActiveRecursively (false);
						m_OtherPanel = (GameObject)Instantiate (Resources.Load (m_PanelNameStr [5]));
						m_OtherPanel.transform.parent = m_CommonPanel [1].transform.parent;
						m_OtherPanel.transform.localScale = new Vector3 (1, 1, 1);
						m_OtherPanel.transform.position = new Vector3 (0, 0, 0);
						m_OtherPanel.SendMessage ("ResetPanel");
				} else {
						m_CommonPanel [(int)_type].gameObject.active = true;
						m_CommonPanel [(int)_type].SendMessage ("ResetPanel");
				}
				F_setUIView (_type);
	}	

	private void UpdateView(showBtn_type  _type)
	{
		// These three views also request the bag item count.
		if (_type == showBtn_type.Taofa || _type == showBtn_type.XianFu || _type == showBtn_type.ShangCheng)
		{
			Script_DBManager.m_BagDB.F_SendItemCountRequest(n_ThreadSafeHandle.F_GetShowBagCapaciryAppDelegate());
		}
		
		Script_AlertManager.HideAlertWindow();
		
		// Repeat clicks return here, after the alert is hidden and any bag request is sent. Taofa
		// and Duobao are excluded, so they rebuild every time.
		if (Script_ControlManager.mGshowBtn_type == _type && _type != showBtn_type.Taofa && _type != showBtn_type.Duobao)
        {
            return;
        }
		
		// Must run before the stored type is overwritten, since it hides the panel of the previous
		// type.
		HideCommonPanel(Script_ControlManager.mGshowBtn_type);

		Script_ControlManager.mGshowBtn_type = _type;
		
		Debug.Log("CONTROL BTN = "+Script_ControlManager.mGshowBtn_type);
		if (_type < showBtn_type.TaskStats)
		{
			m_CommonPanel[(int)_type].gameObject.active=true;	
			
			m_CommonPanel[(int)_type].SendMessage("ResetPanel");
		}
		else
		{
			Debug.Log("m_PanelNameStr[_type-showBtn_type.TaskStats]______:"+m_PanelNameStr[(int)_type-(int)showBtn_type.TaskStats]);
			// Example: Friend (10) minus TaskStats (6) loads "allPanel/FriendPanel".
			m_OtherPanel = (GameObject) Instantiate(Resources.Load(m_PanelNameStr[(int)_type-(int)showBtn_type.TaskStats]));
			// The new panel is parented beside the common panels, then its local scale and world
			// position are reset.
			m_OtherPanel.transform.parent = m_CommonPanel[1].transform.parent;
			m_OtherPanel.transform.localScale = new Vector3(1,1,1);
			m_OtherPanel.transform.position = new Vector3(0,0,0);
			
			m_OtherPanel.SendMessage("ResetPanel");
		}
		F_setUIView(_type);
	}
	
	
	
	private void HideCommonPanel(showBtn_type _type)
	{

		// Entry 1 is hidden on every common-type switch, as well as the panel for _type.
		if (_type < showBtn_type.TaskStats )
		{

			m_CommonPanel[1].gameObject.SetActiveRecursively(false);			
			m_CommonPanel[(int)_type].gameObject.SetActiveRecursively(false);		
		}		
		else
		{
			if (m_OtherPanel != null)
			{
				GameObject.Destroy(m_OtherPanel);
				m_OtherPanel = null;
			}	
		}
	}
	
	/// <summary>
	/// commiteData first sends player data, but only inside "XianFu_XT". Outside it, XianFu is
	/// stored, yet ShouYe is passed to the scene change.
	/// </summary>
	public void F_Click_XianFuBtn()
	{
		FindDB ();
		commiteData();
		
		if (	Application.loadedLevelName == "XianFu_XT")
		{
			UpdateView(showBtn_type.XianFu);
		}
		else
		{
			Script_ControlManager.mGshowBtn_type = showBtn_type.XianFu;
			
			Script_DBManager.F_ChangeScence("XianFu_XT", showBtn_type.ShouYe);
		}
	}
	public void F_Click_Qianghuan()
	{
		FindDB ();
		commiteData();
		
		// Marks this beginner-guide step as finished before switching.
		Script_DBManager.m_LoginDB.F_SaveBeginnerGuideFinishStatus(LoginDB.GameGuideType.PowerUpFight);
		
		if (	Application.loadedLevelName == "XianFu_XT")
		{
			
			Script_DBManager.m_CardDB.F_GetGameDataFromServer();
			// Sets these PlayerPrefs values before the enhancement panel is shown.
			PlayerPrefs.SetInt("isQiangHua",1);
			PlayerPrefs.SetString("UseCardId","-1");
			PlayerPrefs.SetString("UseMutliCardId","-1");
			
			UpdateView(showBtn_type.Qianghuan);
		}
		else
		{
			Script_ControlManager.mGshowBtn_type = showBtn_type.Qianghuan;
			
			Script_DBManager.F_ChangeScence("XianFu_XT", showBtn_type.Qianghuan);
		}
	}
	public void F_Click_Taofa()
	{
		FindDB ();
		commiteData();
		
		Script_DBManager.m_LoginDB.F_SaveBeginnerGuideFinishStatus(LoginDB.GameGuideType.Cursade);
		
		if (	Application.loadedLevelName == "XianFu_XT")
		{
				
				UpdateView(showBtn_type.Taofa);
		}
		else
		{
			Script_ControlManager.mGshowBtn_type = showBtn_type.Taofa;
			
			Script_DBManager.F_ChangeScence("XianFu_XT", showBtn_type.Taofa);
		}
	}
	public void F_Click_Zhengrong()
	{
		FindDB ();
		// Unlike the other buttons, this one sends no commit. The view opens later, from Update,
		// once both replies have arrived.
		Script_DBManager.m_LoginDB.F_SaveBeginnerGuideFinishStatus(LoginDB.GameGuideType.Formation);
		
		if (null == n_GetFormationDataDelegate)
		{
			n_GetFormationDataDelegate = new CustomDelegate.AppDelegate(F_GetFormationDataNetDataFinish);
		}
		
		if (null == n_GetFormationItemDataDelegate)
		{
			n_GetFormationItemDataDelegate = new CustomDelegate.AppDelegate(F_GetFormationItemDataNetDataFinish);
		}
		
		Script_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.Formation, n_GetFormationDataDelegate);
		// The item request follows 0.1 s later. Invoke calls it by method name, so renaming
		// OnClickZhengrong breaks it silently.
		Invoke("OnClickZhengrong",0.1f);
	}
	
	void OnClickZhengrong()
	{
		Script_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.Item, n_GetFormationItemDataDelegate);
		Script_DBManager.m_CardDB.F_GetGameDataFromServer();
	}
	
	public void F_Click_ShangCheng()
	{
		FindDB ();
		commiteData();
		
		if (	Application.loadedLevelName == "XianFu_XT")
		{
				UpdateView(showBtn_type.ShangCheng);
		}
		else
		{
			Script_ControlManager.mGshowBtn_type = showBtn_type.ShangCheng;
			
			Script_DBManager.F_ChangeScence("XianFu_XT", showBtn_type.ShangCheng);
		}
	}
	public void F_setUIView(showBtn_type mShowBtn_type)
	{
		// Resets all five slots to the normal sprite with the glow off, then the switch lights at
		// most one. Taofa and Duobao share slot 2, and any other type leaves every slot unlit.
		for (int i=0;i<5;i++)
		{
			bg[i].GetComponent<UISprite>().spriteName = "Xianfu_yuanquan";
			GreedLight[i].GetComponent<UISprite>().enabled = false;
		}
		switch (mShowBtn_type) {
		case showBtn_type.XianFu:
			bg[0].GetComponent<UISprite>().spriteName = "Xianfu_bianse";
			GreedLight[0].GetComponent<UISprite>().enabled = true;
			break;
		case showBtn_type.Qianghuan:
			bg[1].GetComponent<UISprite>().spriteName = "Xianfu_bianse";
			GreedLight[1].GetComponent<UISprite>().enabled = true;
			break;
		case showBtn_type.Taofa:
			case showBtn_type.Duobao:
				bg[2].GetComponent<UISprite>().spriteName = "Xianfu_bianse";
				GreedLight[2].GetComponent<UISprite>().enabled = true;
				break;
		case showBtn_type.Zhengrong:
			bg[3].GetComponent<UISprite>().spriteName = "Xianfu_bianse";
			GreedLight[3].GetComponent<UISprite>().enabled = true;
			break;
		case showBtn_type.ShangCheng:
			bg[4].GetComponent<UISprite>().spriteName = "Xianfu_bianse";
			GreedLight[4].GetComponent<UISprite>().enabled = true;
			break;
		default:
			break;
		}
	}
	
	
	private void FindDB()
	{
		// AtlasManager and DBManager are both taken from the object tagged "DBManager".
		if (null == Script_AtlasManager)
		{
			Script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
		}
		
		if (null == Script_DBManager)
		{
			Script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		if (null == Script_ControlManager)
		{
			Script_ControlManager = GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>();
		}
		if (null == Script_AlertManager)
		{
			Script_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}
		
		if (null == n_ThreadSafeHandle)
		{
			n_ThreadSafeHandle = GameObject.FindGameObjectWithTag("NetManager").GetComponent<ThreadSafeHandle>();
		}
	}
	
	private void commiteData()
	{
		// Sends player data only when the "XianFu_XT" scene is loaded.
		if (Application.loadedLevelName == "XianFu_XT")
		{
			Script_DBManager.m_PlayerDB.SendNet_CommitData();
		}
	}
	/// <summary>
	/// Callback for the formation request. It only sets the flag that Update polls.
	/// </summary>
	private void F_GetFormationDataNetDataFinish()
	{
		Script_DBManager.m_FormationDB.F_SetFormationDataResult(true);
	}
	
	/// <summary>
	/// Callback for the item request, the second flag Update waits for.
	/// </summary>
	private void F_GetFormationItemDataNetDataFinish()
	{
		Script_DBManager.m_FormationDB.F_SetFormationItemDataResult(true);
	}
}
