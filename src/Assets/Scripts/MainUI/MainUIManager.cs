/*
 * Shows the on-formation summary. Each enable clears the icons, then refreshes the top-bar ATK,
 * DEF and count labels and the formation icons from FormationDB. F_UpdateFormationData requests
 * fresh formation data asynchronously; its callback sets a flag and calls any stored UI delegate,
 * and the next Update redraws. F_UpdateData asks for the same redraw without a request.
 */
using UnityEngine;

public class MainUIManager : MonoBehaviour {

	public GameObject BGPanel;
	public GameObject ScrollPanel;
	
	private DBManager m_DBManager;
	private CreateIconManager m_CreateIconManager;
	private AtlasManager m_AtlasManager;
	private MainUI_BGPanelManager m_MainUI_BGPanelManager;
	
	public GameObject msgObj;
	
	
	private CustomDelegate.AppDelegate m_AppDelegate = null;
    private CustomDelegate.AppDelegate m_ChangeUIDelegate = null;
	/// <summary>
	/// Set by the callback or F_UpdateData and cleared in Update, so several requests within one
	/// frame cause a single redraw.
	/// </summary>
	private bool m_beClearData = false;
	
	public void OnEnable(){
		if(m_DBManager == null){
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		if(m_CreateIconManager == null){
			m_CreateIconManager = this.GetComponent<CreateIconManager>();
		}
		
		if(m_AtlasManager == null){
			m_AtlasManager = m_DBManager.gameObject.GetComponent<AtlasManager>();
		}
		if(m_MainUI_BGPanelManager == null){
			m_MainUI_BGPanelManager = this.GetComponentInChildren<MainUI_BGPanelManager>();
		}

		msgObj.SetActiveRecursively(true);
		
		// Cleared here because this redraw already shows the current data, so a pending flag would
		// only repeat it.
		m_beClearData = false;
		m_CreateIconManager.F_ClearAllIcon();
		F_ShowFormationMessage();
		
	}

	
	private void Update()
	{
		if(m_beClearData){
			m_beClearData = false;
			m_CreateIconManager.F_ClearAllIcon();
			F_ShowFormationMessage();
		}
	}
	
	public void F_ShowFormationMessage(){
		m_MainUI_BGPanelManager.F_UpdateTopBarMessage( m_DBManager.m_FormationDB.F_GetOnFormationDataCount().n_FormationATKCount,
														m_DBManager.m_FormationDB.F_GetOnFormationDataCount().n_FormationDEFCount,
														m_DBManager.m_FormationDB.F_GetOnFormationDataCount().n_FormationOnCount, 
														m_DBManager.m_FormationDB.F_GetOnFormationDataCount().n_FormationCount);
		m_CreateIconManager.F_InitIcon(m_DBManager.m_FormationDB.F_GetOnFormationDataCount(),m_DBManager.m_FormationDB.F_GetOnFormationCardDataDic());
	}
	
	public void F_UpdateFormationData(CustomDelegate.AppDelegate nAppDeleate = null){
        if (m_AppDelegate == null)
        {
            m_AppDelegate = new CustomDelegate.AppDelegate(F_GetOnFormationCardData);
        }

        if (nAppDeleate != null)
        {
            // A null argument keeps the previously stored delegate, so that delegate is called
            // again after every later update.
            m_ChangeUIDelegate = nAppDeleate;
        }

		m_DBManager.m_FormationDB.F_SendRequestAsync(FormationDB.RequestType.Formation,m_AppDelegate);
	}
	
	
	private void F_GetOnFormationCardData(){
		m_beClearData = true;

        if (m_ChangeUIDelegate != null)
        {
            // The stored delegate runs inside the callback itself, before the next Update redraws
            // the icons.
            m_ChangeUIDelegate();
        }
	}
	
	public void F_UpdateData(){
		m_beClearData = true;
	}
	
	
	public void F_UpdateItemData(){
	}

}
