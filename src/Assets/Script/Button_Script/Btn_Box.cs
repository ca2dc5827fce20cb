/*
 * Opens a treasure box from a button. The first click starts the box animation, takes one box off
 * the player's count and sends the open request. Update polls the network delegate manager, and
 * while its open-box wait flag is set it shows a confirm alert with the opened box's card id. The
 * managers are found by tag in Start and again on click.
 */
using UnityEngine;

public class Btn_Box : MonoBehaviour {


    public GameObject obj_BoxAnim;
    private GameObject Root; 
    public GameObject proObject;

    private GameObject m_DBManager;
    private GameObject m_eventManager;
    private DelegateMgr m_DelegateMgr;

    public BeginnerGuide_UIManager n_UIManager;

	// Use this for initialization
	void Start () {
        Find_DBManager();
	}
	
	// Update is called once per frame
	void Update () {
        // This check runs every frame, so the alert is shown again on each frame the flag stays
        // true.
        if (m_DelegateMgr.F_Get_IsAsyncWait_OpenBox_XianFu())
        {
            string boxCardId = m_DBManager.GetComponent<DBManager>().m_PlayerDB.F_getOpenPlayerBox_CardId().ToString();
            m_eventManager.GetComponent<AlertMgr>().F_ShowAlert(AlertMgr.EM_AlertStyle.Home_Pro_ComfirmBox,boxCardId);
        }
	}
    private void OnClick()
    {
        obj_BoxAnim.GetComponent<BoxAnim>().enabled = true;
        // Adding UISpriteAnimation marks the box as opened, so the count change and the network
        // sends run only while that component is absent.
        if (!obj_BoxAnim.GetComponent<UISpriteAnimation>())
        {
            obj_BoxAnim.AddComponent("UISpriteAnimation");
            UISpriteAnimation newComp = obj_BoxAnim.GetComponent<UISpriteAnimation>();
            newComp.framesPerSecond = 6;
            Find_DBManager();
            m_DBManager.GetComponent<DBManager>().m_PlayerDB.F_ChangePlayerBoxCount(-1);
            // The global value is parsed as an integer, and the new box count is sent only when it
            // is above zero.
            if (int.Parse(m_DBManager.GetComponent<DBManager>().F_GetGlobalVal
                (EM_GlobalKey.KillEnemyCountMutual)) > 0)
            {
                m_DBManager.GetComponent<DBManager>().m_PlayerDB.SendNet_ForSetPlayerBoxCount();
            }
                m_DBManager.GetComponent<DBManager>().m_PlayerDB.SendNet_ForOpenPlayerBox();
        }
        if (n_UIManager != null)
        {
            n_UIManager.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Three);
        }
    }
    private void Find_DBManager()
    {
        if (m_DBManager == null)
        {
            m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
        }
        if (m_eventManager == null)
        {
            m_eventManager = GameObject.FindGameObjectWithTag("EventManager");
        }
        if (m_DelegateMgr == null)
        {
            m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
        }
    }
}
