/*
 * F_InputFinish replaces the attached UIInput's text with the result of F_ReplaceText from the
 * string config, reached through the DBManager found by tag in Start.
 */
using UnityEngine;

public class illegalStringCheck : MonoBehaviour {
	private DBManager	n_DBManager;
	
	void Start () {
		n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        
	}
	
	public void F_InputFinish()
	{
		GetComponent<UIInput>().text = n_DBManager.m_ConfigDB.m_StringConfigDB.F_ReplaceText(GetComponent<UIInput>().text);
		
	}
}
