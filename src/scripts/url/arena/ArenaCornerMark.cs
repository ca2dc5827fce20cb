/*
 * Corner badge that shows the number of arena challenges left. Each time the object is enabled, it
 * asks the server for the challenge count. The reply callback only raises a flag, which Update
 * consumes once to refresh the badge from ArenaDB.surplusCount.
 */
using UnityEngine;

public class ArenaCornerMark : MonoBehaviour
{
	public UILabel markLabel;
	public UISprite markSprite;
	
	//-------------------------------------------------
	private bool isChallengeRespondent = false;
	private DBManager scriptDBManager;
	
	CustomDelegate.AppDelegate delegater;
	
	//-------------------------------------------------
	void OnArenaChallengeCount()
	{
		delegater = new CustomDelegate.AppDelegate(OnChallengeResponse);
		
		scriptDBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		scriptDBManager.m_ArenaDB.SendRequestAsync(ArenaViewHandle.ViewType.ArenaChallengeCount,delegater,string.Empty);
	}
	
	//-------------------------------------------------
	void Update()
	{
		if (isChallengeRespondent)
		{
			isChallengeRespondent = false;
			// The flag is cleared before the refresh, so one reply causes exactly one badge
			// update.
			CheckIfLock();
		}
	}
	
	//-------------------------------------------------
	void CheckIfLock()
	{
		// Expects a child named "p10". If a cloned LimitButton_little sits under it, the badge is
		// hidden entirely.
		Transform mark = transform.FindChild("p10");
		
		Transform go = mark.FindChild("LimitButton_little(Clone)");
		if (go != null)
		{
			markLabel.enabled = false;
			markSprite.enabled = false;
		}
		else
		{
			int num = scriptDBManager.m_ArenaDB.surplusCount;
			markLabel.text = num.ToString();
			// A remaining count of 0 or less hides both the label and its sprite.
			markLabel.enabled = num>0 ? true:false;
			markSprite.enabled = markLabel.enabled;
		}
	}
	
	//-------------------------------------------------
	void OnChallengeResponse()
	{
		isChallengeRespondent = true;
		delegater = null;
	}
	
	//-------------------------------------------------
	void OnEnable()
	{
		OnArenaChallengeCount();
	}
}
