/*
 * Top-bar button that requests a random friend list. When the async request reports back, the next
 * Update closes the alert with OK and sends n_UIType to RecvTarget by SendMessage. Start must run
 * before a click so the DB, alert manager and callback exist.
 */
using UnityEngine;

public class Friend_BG_TopBar_Button : MonoBehaviour {

	
	public Friend_MainUIPanelManager.Friend_MainUIType n_UIType;
	
	public GameObject RecvTarget;
	public string	FunctionName;
	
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
		
		if(n_beNetFinish){
			n_beNetFinish = false;
			n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK,string.Empty);
			
			// Without a target or a method name, nothing is forwarded. DontRequireReceiver keeps a
			// missing method from raising an error.
			if(RecvTarget != null && !string.IsNullOrEmpty(FunctionName)){
				
				RecvTarget.SendMessage(FunctionName,n_UIType, SendMessageOptions.DontRequireReceiver);
			}
			
		}
	}
	
	private void OnClick(){
        
		m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendRandomList,n_AppDelegate);
    }
	
	private void F_NetFinish(){
		n_beNetFinish = true;
	}
	
}
