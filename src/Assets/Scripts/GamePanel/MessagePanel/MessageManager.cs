/*
 * Drives the message panel: it loads messages from FriendDB and switches between the all, system,
 * fight and friend lists. OnEnable resolves FriendDB and the alert manager and builds the
 * completion callback. This runs before Start, so the callback exists when Start sends the first
 * request. The callback only raises a flag. Update clears the flag, resets the alert result to OK,
 * and redraws the list for the type chosen last. A tab picked while the request is still running
 * is therefore the one shown once data arrives.
 */
using UnityEngine;

public class MessageManager : MonoBehaviour 
{
	public Friend_MessageCreateListCellManager messageLister;
	public UIFilledSprite n_SpriteAll;
	public UIFilledSprite n_SpriteSystem;
	public UIFilledSprite n_SpriteFriend;
	public UIFilledSprite n_SpriteFight;

	/// <summary>
	/// Set in Awake; getInstance returns null until some MessageManager has woken, and returns the
	/// last one to wake.
	/// </summary>
	private static MessageManager instance; 

	private CustomDelegate.AppDelegate n_AppDelegate;
	private FriendDB m_FriendDB;
	private AlertMgr n_AlertManager;
	private FriendDB.ParseXMLType n_ListType;
	private bool n_beNetFinish;

	public static MessageManager getInstance()
	{
		return instance;
	}
	
	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		if (m_FriendDB == null)
		{
			m_FriendDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FriendDB;
		}

		if(n_AlertManager == null)
		{
			n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}

		if(n_AppDelegate == null)
		{
			n_AppDelegate = new CustomDelegate.AppDelegate(F_NetFinish);
		}
	}

	void Start () 
	{
		// Opens on the all-messages list, so n_ListType matches the first request.
		n_ListType = FriendDB.ParseXMLType.FriendMessageType;
		F_SendRequestMessage(FriendDB.RequestType.FriendMessage);
	}

	public void F_SendRequestMessage (FriendDB.RequestType type)
	{
		m_FriendDB.F_SendRequestAsync(type, n_AppDelegate);
	}

	void Update()
	{
		// The UI work is done here on the main loop, not in the request callback.
		if(n_beNetFinish)
		{
			n_beNetFinish = false;

			n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);

			// Uses n_ListType, which F_ButtonFunction may have changed after the request was sent.
			messageLister.F_ChangeListTypeButton(n_ListType);
		}
	}

	void F_NetFinish()
	{
		n_beNetFinish = true;
	}

	public void OnClickMsgAllType()
	{
		F_ButtonFunction(FriendDB.ParseXMLType.FriendMessageType);
	}
	
	public void OnClickMsgSystemType()
	{
		F_ButtonFunction(FriendDB.ParseXMLType.FriendMessageSystemType);
	}
	
	public void OnClickMsgFightType()
	{
		F_ButtonFunction(FriendDB.ParseXMLType.FriendMessageFightType);
	}
	
	public void OnClickMsgFriendType()
	{
		F_ButtonFunction(FriendDB.ParseXMLType.FriendMessageFriendType);
	}

	/// <summary>
	/// Every tab sprite is first reset to cyan (0,1,1,1), and then only the selected tab is set to
	/// white. A type with no case leaves all four tabs cyan. The all tab corresponds to
	/// FriendMessageType.
	/// </summary>
	public void F_ButtonFunction (FriendDB.ParseXMLType n_ButtonType) 
	{
		n_SpriteAll.color = new Color(0f/255f,255f/255f, 255f/255f,255f/255f);
		n_SpriteSystem.color = new Color(0f/255f,255f/255f, 255f/255f,255f/255f);
		n_SpriteFriend.color = new Color(0f/255f,255f/255f, 255f/255f,255f/255f);
		n_SpriteFight.color = new Color(0f/255f,255f/255f, 255f/255f,255f/255f);

		switch (n_ButtonType) 
		{
		case FriendDB.ParseXMLType.FriendMessageType : 
			n_SpriteAll.color = new Color(255f/255f,255f/255f, 255f/255f,255f/255f);
			break;
		case FriendDB.ParseXMLType.FriendMessageSystemType : 
			n_SpriteSystem.color = new Color(255f/255f,255f/255f, 255f/255f,255f/255f);
			break;
		case FriendDB.ParseXMLType.FriendMessageFightType : 
			n_SpriteFight.color = new Color(255f/255f,255f/255f, 255f/255f,255f/255f);
			break;
		case FriendDB.ParseXMLType.FriendMessageFriendType : 
			n_SpriteFriend.color = new Color(255f/255f,255f/255f, 255f/255f,255f/255f);
			break;
		}
		
		messageLister.F_ChangeListTypeButton(n_ButtonType);

		// Saved after the list redraw so that a later network completion redraws this same type.
		n_ListType = n_ButtonType;
	}

}
