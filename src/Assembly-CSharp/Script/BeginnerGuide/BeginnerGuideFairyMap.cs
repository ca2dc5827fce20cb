/*
 * Runs a fairy-map tutorial as a chain of finger panels. Each click handler passes a fake click to
 * the real game UI, hides the current panel and shows the next. The steps are: click chapter 1,
 * then the second child of the stage choice list, then start the fight. OnEnable jumps straight to
 * panel 3 (the first friend helper) when the server guide status is 4. Progress goes to the server
 * through F_SendRequestForNewerStorage with 3 and then 4.
 */
using UnityEngine;

public class BeginnerGuideFairyMap : MonoBehaviour
{

	public GameObject[] fingerPanels;
	public UILabel talkContent;

	private void OnEnable()
	{
		// Players at level 30 or above skip this guide, so the object is queued for destruction.
		if (DBManager.getInstance().m_PlayerDB.F_getPlayerLv() >= 30 )
		{
			Destroy(gameObject);
		}


		// A status of 4, the value OnClickThird stores, resumes at panel 3 instead of panel 0.
		if (ServerNewerStatusHandle.getInstance()!=null && int.Parse(ServerNewerStatusHandle.getInstance().result) == 4)
		{
			fingerPanels[0].SetActive(false);
			fingerPanels[3].SetActive(true);
		}
		talkContent.text = DBManager.getInstance().F_GetStrById(252);
	}

	void OnClickFirst()
	{
		print("F_Invoke<OnClickFirst>");
		if(FairyMapActivity.getInstance()!=null&& FairyMapActivity.getInstance().chapterItemDict!=null)
		{
			print("F_Invoke<OnClickFirst_2>");

			if(FairyMapActivity.getInstance().chapterItemDict.ContainsKey(1))
			{
				print("F_Invoke<OnClickFirst_3>");
				// DontRequireReceiver keeps the call quiet when the chapter item has no OnClick
				// handler.
				FairyMapActivity.getInstance().chapterItemDict[1].SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}

		ServerNewerStatusHandle.getInstance().F_SendRequestForNewerStorage(3);
		fingerPanels[0].SetActive(false);
		fingerPanels[1].SetActive(true);

	}
	
	void OnClickSecond()
	{
		if(FairyChapterItem.chapterActivityInstance)
		{	
			FairyChapterItem.chapterActivityInstance.GetComponent<GuanQiaChoiceMgr>().GetSonList()[1].SendMessage("F_OnClick");
		}
		fingerPanels[1].SetActive(false);
		fingerPanels[2].SetActive(true);
	}
	
	void OnClickThird()
	{
		print("F_Invoke<GuideFairyMap.OnClickThird>");
		if(FriendHelpPanel.getInstance()!=null)
		{
			FriendHelpPanel.getInstance().OnClick_StartFight();
		}
		ServerNewerStatusHandle.getInstance().F_SendRequestForNewerStorage(4);
		Destroy(gameObject);
	}
	
	
	private void OnClickFourth()
	{
		print("F_Invoke<GuideFairyMap.OnClickFourth>");
		if(FriendHelpPanel.getInstance()!=null &&FriendHelpPanel.getInstance().helperObjList!=null && FriendHelpPanel.getInstance().helperObjList.Count>0)
		{
			print("F_Invoke<GuideFairyMap.OnClickF_2>");
			FriendHelpPanel.getInstance().helperObjList[0].SendMessage("F_OnClick");
		}
		Destroy(gameObject);
	}

	void OnDisable()
	{
	    if (BeginnerGuideMain.getInstance() != null && BeginnerGuideMain.getInstance().guidePerfabs.Length > 0 
			&& BeginnerGuideMain.getInstance().guidePerfabs[0])
	    {
	        // Removes the parent object of BeginnerGuideMain's first guide prefab together with
	        // this guide.
	        Destroy(BeginnerGuideMain.getInstance().guidePerfabs[0].transform.parent.gameObject);
	    }
		Destroy(gameObject);
	}
}
