/*
 * Handles a click by requesting a count refresh over the network and then opening the player
 * basic-info alert, using managers found by tag and cached.
 */
using UnityEngine;

public class Btn_PlayerInfo : MonoBehaviour {

    private GameObject m_eventManager;
    private DBManager script_DBManager;
	// Use this for initialization
	void Start () {
        FindMgr();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    private void OnClick()
    {
        script_DBManager.m_PlayerDB.SendNet_DefCount();

        FindMgr();
        bool retVal = m_eventManager.GetComponent<AlertMgr>().F_ShowAlert(AlertMgr.EM_AlertStyle.Home_PlayerBasicInfo);
        // If the alert cannot be shown, the current alert is answered with Cancel and the whole
        // click runs again, including the network request.
        if (!retVal)
        {
            m_eventManager.GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel);
            OnClick();
        }
    }

    private void FindMgr()
    {
        if (m_eventManager == null)
        {
            m_eventManager = GameObject.FindGameObjectWithTag("EventManager");
        }
        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
    }
}
