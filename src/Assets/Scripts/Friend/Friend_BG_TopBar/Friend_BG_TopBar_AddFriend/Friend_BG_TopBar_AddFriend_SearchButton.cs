/*
 * Searches friends by nickname. A click posts the input text and starts an async FriendSearch
 * request, and the callback only sets a flag. The next Update then closes the alert with OK and
 * switches the main panel to the search view. Start must run before any click so the DB, alert
 * manager and callback exist.
 */
using UnityEngine;

public class Friend_BG_TopBar_AddFriend_SearchButton : MonoBehaviour {

	public GameObject n_InputSearch;
	
	public Friend_MainUIPanelManager n_PanelManager;
	
	private CustomDelegate.AppDelegate n_AppDelegate;
    private FriendDB m_FriendDB;
	private AlertMgr n_AlertManager;
	
	private bool n_beNetFinish;
	
	// Use this for initialization
	void Start () {
        if (m_FriendDB == null)
        {
            m_FriendDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FriendDB;
        }
        if(n_AlertManager == null){
			n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}
		
		if(n_AppDelegate == null){
			n_AppDelegate = new CustomDelegate.AppDelegate(F_NetFinish);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// The flag is cleared first, so one reply triggers the alert close and view switch only
		// once.
		if(n_beNetFinish){
			n_beNetFinish = false;
			n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK,string.Empty);
			
			n_PanelManager.F_FriendChangeUI(Friend_MainUIPanelManager.Friend_MainUIType.SearchUI);
		}
	}
	
	
	private void OnClick(){
        m_FriendDB.F_SetPostValue("&nickname=" + n_InputSearch.GetComponent<UIInput>().text);
        m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendSearch, n_AppDelegate);
	}
	
	
	private void F_NetFinish(){
		n_beNetFinish = true;
	}
}
