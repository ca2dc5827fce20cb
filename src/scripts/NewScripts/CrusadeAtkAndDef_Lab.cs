/*
 * Fills this object's UILabel with the current formation's attack or defence total, chosen by
 * m_ItemTybe, each time it starts or is re-enabled. The DBManager is looked up by tag only the
 * first time.
 */
using UnityEngine;

public class CrusadeAtkAndDef_Lab : MonoBehaviour {

	private GameObject m_DBManager;
	public GameObject CrusadeAnimManager;
	public ItemTybe m_ItemTybe;

	private string str_min = string.Empty;
	private string str_max = string.Empty;

	public enum ItemTybe
	{
		Atk		= 0x00,
		Def		= 0x01,
	}

	// Use this for initialization
	void Start () {
		Find_m_DBManager();
		showAtkAndDef_Lab();
	}

	void OnEnable()
	{
		Find_m_DBManager();
		showAtkAndDef_Lab();
	}

	private void showAtkAndDef_Lab()
	{
		// Any other m_ItemTybe value leaves the label text unchanged.
		if( m_ItemTybe == ItemTybe.Atk )
		{
			gameObject.GetComponent< UILabel >().text = m_DBManager.GetComponent<DBManager>().m_FormationDB.F_GetOnFormationDataCount().n_FormationATKCount;

		}
		else if( m_ItemTybe == ItemTybe.Def )
		{
			gameObject.GetComponent< UILabel >().text = m_DBManager.GetComponent<DBManager>().m_FormationDB.F_GetOnFormationDataCount().n_FormationDEFCount;
		}
	}

	private void Find_m_DBManager()
	{
		if( m_DBManager == null )
		{
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
		}
	}
}
