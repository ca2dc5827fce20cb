/*
 * Switches the friend screen between its friend list, add-friend, search and message views,
 * remembering the last list or message view for LastUI. It shows one of the two scroll panels and
 * tells the list manager and background panel which view is active. For the friend view it also
 * requests the friend list asynchronously; the callback only sets a flag that Update consumes. On
 * Start it fills both top-bar tips and opens the add-friend view if DBManager's isAddFriend is
 * set.
 */
using UnityEngine;


public class Friend_MainUIPanelManager : MonoBehaviour {
	
	public enum Friend_MainUIType{
		FriendUI,
		AddFriendUI,
		MessageUI,
		LastUI,
		SearchUI,
	}
	
	
	public GameObject n_BGPanel;
	public GameObject n_ListScrollPanel;
	public GameObject n_MessageListScrollPanel;

	private FriendDB.ParseXMLType n_ListType;
	/// <summary>
	/// Write-only. The top-bar checkbox sets it before asking for the message view, and that view
	/// passes this type to the message list.
	/// </summary>
	public FriendDB.ParseXMLType listType
	{
		set {
			if (n_ListType != value) {
				n_ListType = value;
			}
		}
	}

	
	/// <summary>
	/// Only FriendUI and MessageUI are stored here, so LastUI returns to one of them. Before either
	/// is shown it holds FriendUI, the enum's first value.
	/// </summary>
	private Friend_MainUIType n_LastUIType;
	
	private FriendDB n_FriendDB;
	
	private CustomDelegate.AppDelegate n_AppDelegate;
	private CustomDelegate.AppDelegate n_AppFriendDelegate;
	
	private bool n_beNetFinish;
	private bool n_beFriendNetFinish;
	
	// Use this for initialization
	void Start () {
		// The friend count tip is filled here and again by F_ReflashTopBarTips just below; both
		// read the same parsed data.
		n_BGPanel.GetComponent<Friend_MainUIPanel_BGPanelManager>().F_SetTopBarTips();
		n_BGPanel.GetComponent<Friend_MainUIPanel_BGPanelManager>().F_SetTopBarMessageTips ();
		F_ReflashTopBarTips ();
        if (GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().isAddFriend)
        {
            F_FriendChangeUI(Friend_MainUIPanelManager.Friend_MainUIType.AddFriendUI);
        }
	}
	
	// Update is called once per frame
	void Update () {
		if(n_beNetFinish){
			n_beNetFinish = false;
			F_ReflashTopBarMessageTips();
		}
		
		// Runs on the frame after the friend list reply. It refreshes the count tip first, then
		// rebuilds the list in FriendUI mode with the new data.
		if(n_beFriendNetFinish){
			n_beFriendNetFinish = false;
			F_ReflashTopBarTips();
			n_ListScrollPanel.GetComponent<Friend_CreateListCellManager>().F_ChangeListTypeButton(Friend_MainUIPanelManager.Friend_MainUIType.FriendUI);
		}
	}
	
	public void F_FriendChangeUI(Friend_MainUIType nFriend_MainUIType){
		if(n_FriendDB == null){
			n_FriendDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FriendDB;
		}
		   
		
		if(n_AppDelegate == null){
			n_AppDelegate = new CustomDelegate.AppDelegate(F_GetMeesageAmountRequest);
		}
		
		switch( nFriend_MainUIType){
		case Friend_MainUIType.FriendUI:{
			
			n_ListScrollPanel.SetActiveRecursively(true);
			n_MessageListScrollPanel.SetActiveRecursively(false);
			n_ListScrollPanel.GetComponent<Friend_CreateListCellManager>().F_ChangeListTypeButton(nFriend_MainUIType);
        
			n_BGPanel.GetComponent<Friend_MainUIPanel_BGPanelManager>().F_SetTopBarStatus(nFriend_MainUIType);
			
			n_LastUIType = nFriend_MainUIType;

            if (n_AppFriendDelegate == null)
            {
                n_AppFriendDelegate = new CustomDelegate.AppDelegate(F_GetFriendDataRequest);
            }
            UnityEngine.Debug.LogError("________________________001");
            // The list is drawn above before this request returns. Update redraws it once the
            // callback has set the flag.
            n_FriendDB.F_SendRequestAsync (FriendDB.RequestType.FriendList, n_AppFriendDelegate);
                
			
			break;
		}
			
		case Friend_MainUIType.AddFriendUI:{
			
			n_ListScrollPanel.SetActiveRecursively(true);
			n_MessageListScrollPanel.SetActiveRecursively(false);
			n_ListScrollPanel.GetComponent<Friend_CreateListCellManager>().F_ChangeListTypeButton(nFriend_MainUIType);
			
			n_BGPanel.GetComponent<Friend_MainUIPanel_BGPanelManager>().F_SetTopBarStatus(nFriend_MainUIType);
			
			break;
		}
			
		// Search only changes the list content. The visible panels, the top bar and the remembered
		// view stay as they were.
		case Friend_MainUIType.SearchUI:{
			
			n_ListScrollPanel.GetComponent<Friend_CreateListCellManager>().F_ChangeListTypeButton(nFriend_MainUIType);
			
			break;
		}
			
		case Friend_MainUIType.MessageUI:{
			
			n_ListScrollPanel.SetActiveRecursively(false);
			n_MessageListScrollPanel.SetActiveRecursively(true);
			n_MessageListScrollPanel.GetComponent<Friend_MessageCreateListCellManager>().F_ChangeListTypeButton(n_ListType);
			
			n_BGPanel.GetComponent<Friend_MainUIPanel_BGPanelManager>().F_SetTopBarStatus(nFriend_MainUIType);
			
			F_ReflashTopBarMessageTips ();
			
			n_LastUIType = nFriend_MainUIType;
			
			break;
		}
			
		case Friend_MainUIType.LastUI:{
			
			// With no view stored yet, LastUI takes the else branch and shows the FriendUI list
			// without sending a new friend list request.
			if(n_LastUIType == Friend_MainUIType.MessageUI){
				
				n_ListScrollPanel.SetActiveRecursively(false);
				n_MessageListScrollPanel.SetActiveRecursively(true);
				
			}else{
				
				n_ListScrollPanel.SetActiveRecursively(true);
				n_MessageListScrollPanel.SetActiveRecursively(false);
				n_ListScrollPanel.GetComponent<Friend_CreateListCellManager>().F_ChangeListTypeButton(n_LastUIType);
				
			}
			n_BGPanel.GetComponent<Friend_MainUIPanel_BGPanelManager>().F_SetTopBarStatus(n_LastUIType);
			
			break;
		}
		
		}
	}
	
	public void F_ReflashFriendUI ()
	{
		n_ListScrollPanel.GetComponent<Friend_CreateListCellManager> ().F_ReflashFriendList ();
		n_BGPanel.GetComponent<Friend_MainUIPanel_BGPanelManager> ().F_SetTopBarTips ();
	}
	
	public void F_ReflashTopBarTips(){
		n_BGPanel.GetComponent<Friend_MainUIPanel_BGPanelManager>().F_SetTopBarTips();
	}
	
	public void F_ReflashTopBarMessageTips(){
		n_BGPanel.GetComponent<Friend_MainUIPanel_BGPanelManager>().F_SetTopBarMessageTips();
	}
	
	
	private void F_GetMeesageAmountRequest(){
		n_beNetFinish = true;
	}
	
	private void F_GetFriendDataRequest(){
		n_beFriendNetFinish = true;
	}
	
}
