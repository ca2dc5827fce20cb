/*
 * Handles two buttons around the player info alert: xiang2qing2 sets the alert result to OK and
 * then shows the Home_Pro_XiangXiXinxi alert, while guan1bi4 only sets the result to OK.
 */
using UnityEngine;

public class Btn_Pro_PlayerBasicInfo : MonoBehaviour {

    public enum Btn_Type
    {
        xiang2qing2,
        guan1bi4,
    }

    
    public Btn_Type m_btnType = Btn_Type.xiang2qing2;
    private GameObject m_eventManager;
	// Use this for initialization
	void Start () {
        FindMgr();
	}

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnClick()
    {
        // Repeats the lookup in case the EventManager object wasn't present yet when Start ran.
        FindMgr();
        if (m_btnType == Btn_Type.xiang2qing2)
        {
            m_eventManager.GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
            m_eventManager.GetComponent<AlertMgr>().F_ShowAlert(AlertMgr.EM_AlertStyle.Home_Pro_XiangXiXinxi, null, null, string.Empty); 
        }
        else if (m_btnType == Btn_Type.guan1bi4)
        {
            m_eventManager.GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);        
        }
    }

    /// <summary>
    /// Caches the tagged EventManager object; the search runs only while the field is null.
    /// </summary>
    private void FindMgr()
    {
        if (m_eventManager == null)
        {
            m_eventManager = GameObject.FindGameObjectWithTag("EventManager");
        }
    }
}
