/*
 * Fills a card detail info panel from one comma-separated string and reports Cancel with an empty
 * value to the alert manager when closed. Start must run first so that alert manager is found.
 */
using UnityEngine;

public class FormationDetailUIManager : MonoBehaviour {
	
	public CardDetail_InfoPanelManager n_InfoPanelManager;
	
	private DBManager n_DBManager;
	
	private AlertMgr n_AlertManager = null;

	// Use this for initialization
	void Start () {
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
	}
	
	public void F_InitPanel(string Value){
		string[] n_Tmp = Value.Split(',');
		long n_EvolutionPath;
		n_EvolutionPath = long.Parse (n_Tmp [1]);
		// Needs at least nine fields and a field 1 that long.Parse accepts, or it throws; e.g.
		// a,1,b,c,d,e,f,g,h passes a, b-c, d-e, g and h, skipping field 6.
		n_InfoPanelManager.F_CardDetailInfo(n_Tmp[0], n_Tmp[2] + "-" + n_Tmp[3], n_Tmp[4] + "-" + n_Tmp[5], n_Tmp[7], n_Tmp[8]);
	}
	
	public void F_CloseButton(){
		n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel, string.Empty);
	}
}
