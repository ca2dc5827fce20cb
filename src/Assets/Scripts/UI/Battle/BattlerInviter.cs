/*
 * Shows a helper player's name, level and image, and on confirm sends that player a friend invite.
 * The request is async: its callback F_NetFinish only sets a flag, and the next Update reads the
 * parsed reply, shows the add-friend tip on success, returns to the last battle panel and destroys
 * this object. Cancel returns to the panel without sending anything. ShowGeneralInfo must run
 * first, since it stores the account, alert value and target that the later steps use.
 */
using UnityEngine;

public class BattlerInviter : MonoBehaviour 
{
	public UILabel newFriendName;
	public UILabel newFriendLevel;
	public UISprite generalSprite;
	
	private CustomDelegate.AppDelegate n_AppDelegate = null;
	
	private AtlasManager scriptAtlasManager = null;
	private DBManager scriptDBManager = null;
	private AlertMgr script_AlertMgr = null;
	private NetManager n_NetManager = null;
	private string account = string.Empty;
	private AlertMgr.EM_AlertRetVal value;
	
	private string target = null;
	
	public void ShowGeneralInfo(StoryObstacleDB.HelpPlayer newFriendInfo, AlertMgr.EM_AlertRetVal value, string target = "")
	{
		newFriendName.text = newFriendInfo.name;
		newFriendLevel.text = newFriendInfo.level;
		this.account = newFriendInfo.account;
		this.value = value;
		this.target = target;
		
		scriptAtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
		scriptAtlasManager.F_ChangeCardAtlas(generalSprite.gameObject, newFriendInfo.imgPath, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite, false, false);
	}
	
	/// <summary>
	/// Looks up the managers by tag only the first time, then posts the stored account and sends
	/// the invite with F_NetFinish as the completion delegate.
	/// </summary>
	public void OnClickConfirmButton()
	{
		if (scriptDBManager == null)
		{
			scriptDBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		
		if (n_AppDelegate == null)
		{
			n_AppDelegate = F_NetFinish;
		}
		
		if (script_AlertMgr == null)
		{
			script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}
		
		if (n_NetManager == null)
		{
			n_NetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
		}
		
		scriptDBManager.m_FriendDB.F_SetPostValue("&playerAccount=" + this.account + "&info=");
		scriptDBManager.m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendInvite, n_AppDelegate);
	}
	
	public void OnClickCancelButton()
	{
		OnTarget();
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Picks the mode passed to OnBackLastPanel: null or empty target gives 0, "Shop" gives 2, and
	/// any other text gives 1.
	/// </summary>
	private void OnTarget()
	{
		if (!string.IsNullOrEmpty(target))
		{
			if (target.Equals("Shop"))
			{
				BattleUI.getInstance().OnBackLastPanel(this.value, 2);
			}
			else
			{
				BattleUI.getInstance().OnBackLastPanel(this.value, 1);
			}
		}
		else
		{
			BattleUI.getInstance().OnBackLastPanel(this.value, 0);
		}
	}
	
	private bool n_beNetFinish = false;
	void Update()
	{
		if (n_beNetFinish)
		{
			// Clearing the flag first means each completed request is handled only once.
			n_beNetFinish = false;
			
			try
			{
				// The reply counts as accepted only when its first parsed element reads "1"; any
				// other value is only logged as a failure.
				string test = scriptDBManager.m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendInviteType)[0].ToString();
				if (test.Equals("1"))
				{
					script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
					Debug.Log(@"Invite Success");
					
					//show alert sprite
					n_NetManager.F_ShowAddFriendTip();
				}
				else
				{
					Debug.Log(@"Invite Fail");
				}
			}
			catch (System.Exception e)
			{
				script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
				n_NetManager.F_ShowAddFriendTip();
				
				UnityEngine.Debug.LogException(e);
			}
			
			// Whatever the outcome, control goes back to the previous panel and the popup removes
			// itself.
			OnTarget();
			Destroy(this.gameObject);
		}
	}
	
	private void F_NetFinish()
	{
		n_beNetFinish = true;
	}
}
