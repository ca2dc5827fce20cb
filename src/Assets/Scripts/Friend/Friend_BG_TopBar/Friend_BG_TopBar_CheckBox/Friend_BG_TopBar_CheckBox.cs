/*
 * Top-bar checkbox that switches the friend views and does nothing when unchecked. When it becomes
 * checked for the message view, it requests the message list asynchronously. On the frame after
 * the reply it closes the alert, sets the receiver panel's list type and sends n_UIType by
 * SendMessage. For any other view type it sends n_UIType at once.
 */
using UnityEngine;

		

public class Friend_BG_TopBar_CheckBox : MonoBehaviour {

	public Friend_MainUIPanelManager.Friend_MainUIType n_UIType;
	
	public GameObject RecvTarget;
	public string	FunctionName;
	
	private FriendDB.ParseXMLType n_ListType;
	
	private CustomDelegate.AppDelegate n_AppDelegate;
    private FriendDB m_FriendDB;
	private AlertMgr n_AlertManager;
	
	private bool n_beNetFinish;
	
	// Use this for initialization
	void Start () {
		// With no receiver set, it defaults to its own GameObject, which then needs a
		// Friend_MainUIPanelManager for the list type assignment in Update.
		if(RecvTarget == null){
			RecvTarget = this.gameObject;
		}
		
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
			
			if(RecvTarget != null && !string.IsNullOrEmpty(FunctionName)){
				// The list type is set before the message so the panel passes the requested type
				// to the message list when it switches to the message view.
				RecvTarget.GetComponent<Friend_MainUIPanelManager>().listType = n_ListType;
				RecvTarget.SendMessage(FunctionName,n_UIType, SendMessageOptions.DontRequireReceiver);
			}
			
		}
	}
	
	void OnActivate (bool mCheckMark){

		if(mCheckMark){
			if(n_UIType == Friend_MainUIPanelManager.Friend_MainUIType.MessageUI){
                m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendMessage, n_AppDelegate);
                // Stored here and applied only in Update after the reply, so the receiving panel
                // is not touched before the data arrives.
                n_ListType = FriendDB.ParseXMLType.FriendMessageType;
			}else{
                if(RecvTarget != null && !string.IsNullOrEmpty(FunctionName)){
                    Debug.LogError("FunctionName______________:" + FunctionName);
                    RecvTarget.SendMessage(FunctionName, n_UIType, SendMessageOptions.DontRequireReceiver);
                }
			}
		}
	}
	
	
	private void F_NetFinish(){
		n_beNetFinish = true;
	}
	
}
