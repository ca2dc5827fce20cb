/*
 * Splits a comma-separated card record and hands chosen fields to the info panel, while closing
 * reports Cancel to the alert manager that Start finds by tag.
 */
using UnityEngine;

public class CardDetailManager : MonoBehaviour
{
	public CardDetail_InfoPanelManager n_InfoPanelManager;
	
	private DBManager n_DBManager;
	private AlertMgr n_AlertManager;
	// Use this for initialization
	void Start ()
	{
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
	}
	
	public void F_InitPanel(string Value)
	{
		// Value needs at least nine fields, since index 8 is read.
		string[] Card = Value.Split(',');
		long n_nCardGID = long.Parse(Card[1]);

		// Fields 2-3 and 4-5 are hyphen-joined and field 6 is skipped, so "a,1,b,c,d,e,f,g,h"
		// gives "b-c", "d-e", "g", "h".
		n_InfoPanelManager.F_CardDetailInfo(Card[0], Card[2] + "-" + Card[3], Card[4] + "-" + Card[5], Card[7], Card[8]);
		
		Debug.LogWarning("Role_Card = " + Value);
		
	}

	public void F_CloseButton()
	{
		n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel, string.Empty);
	}
}
