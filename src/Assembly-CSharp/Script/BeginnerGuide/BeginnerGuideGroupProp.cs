/*
 * Runs the prop-selection tutorial: it locks the prop list in place, has the player pick a skill
 * prop and start the fight, then points at the in-fight skill button. OnEnable shows the first
 * line of text and starts a coroutine that polls every 0.02 s for the spawned PropSelectDlg. Once
 * found, the list is moved, clipped and made non-draggable, and dig is kept for OnClickBegin.
 * OnClickSkillProp must come before OnClickBegin, which hooks the stage dialogue so that
 * OnShowSkillBtn runs when it ends.
 */
using UnityEngine;
using System.Collections;

public class BeginnerGuideGroupProp : MonoBehaviour {
	public UILabel npcText;
	public int[] wordIDs;
	private int index = 0;
	public GameObject[] coverPanels;
	public GameObject skillFinger;
	public GameObject tipPre;
	public string skillText;
	public UILabel itemCount;

	/// <summary>
	/// Guided skill uses left; shown in itemCount and lowered on each skill click.
	/// </summary>
	int count = 3;
	private DBManager n_DBManager;
	GameObject tip;
	public PropSelectDlg dig;

	void OnEnable()
	{
		if(n_DBManager==null)
		{
			n_DBManager=GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		itemCount.text=count.ToString();
		npcText.text = n_DBManager.F_GetStrById(wordIDs[0]);

		index=0;
		StartCoroutine("OnGetDrager",0.02f);
	}
	IEnumerator OnGetDrager(float wait)
	{
		while(true)
		{
			yield return new WaitForSeconds(wait);
			// Looks under the sibling 02GameMgr for the spawned dialog by its clone name; the loop
			// retries until it exists.
			Transform propPanel=transform.parent.FindChild("02GameMgr").FindChild("PropSelectDlg_Prefab(Clone)");
			if(propPanel)
			{
				dig=propPanel.GetComponent<PropSelectDlg>();
                UIDraggablePanel drager = dig.m_ItemParentObj.GetComponent<UIDraggablePanel>();
				
				drager.transform.localPosition=new Vector3(0f,883f,0f);
				UIPanel panel=drager.GetComponent<UIPanel>();
				panel.clipRange=new Vector4(-0.6f,-913.5f,546f,724f);
				drager.enabled=false;
				// Ends this polling loop, and any other coroutine on this component, after the
				// first successful setup.
				StopAllCoroutines();
			}
		}
	}
	void OnSetPlayerPrefsForPropHelper()
	{
		Debug.LogWarning("SetPlayerPrefsForProp");
		if(gameObject.activeSelf)
		{
			// Sets the propguider flag only once, and only while the guide is active.
			if(!PlayerPrefs.HasKey("propguider"))
				PlayerPrefs.SetInt("propguider",1);
		}
	}

	void RegFinger()
	{
	}
	
	void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		if(!gameObject.activeSelf)
		{
			return;
		}
		Debug.Log("FingerPos = " + fingerPos);

	}
	
	void OnClickSkillProp()
	{
		index++;
		OnSetPlayerPrefsForPropHelper();
		coverPanels[0].SetActive(false);
		coverPanels[1].SetActive(true);
		npcText.text = n_DBManager.F_GetStrById(wordIDs[1]);
	}
	
	private void OnClickBegin()
	{
		// Ignores Begin until OnClickSkillProp has raised index, so a prop is picked first.
		if(index <= 0)
		{
			return;
		}
		coverPanels[0].SetActive(false);
		coverPanels[1].SetActive(false);

        npcText.transform.parent.parent.gameObject.SetActive(false);

		dig.SendMessage("StartFight");

		StartCoroutine("OnSkipDialogue", 0.3f);
	}
	
	IEnumerator OnSkipDialogue(float wait)
	{
		yield return new WaitForSeconds(wait);
		// The stage dialogue sits four levels up; setting its receiver and callback makes it call
		// OnShowSkillBtn when it finishes.
		Transform tra = transform.parent.parent.parent.parent.FindChild ("Dislog_ByGuanQai(Clone)");
		if(tra)
		{
			Dislog_ByGuanQaiMgr dialogue = tra.GetComponent<Dislog_ByGuanQaiMgr>();
			dialogue.evenReceiver=gameObject;
			dialogue.callWhenFinished="OnShowSkillBtn";
		}
	}
	
	void OnShowSkillBtn()
	{

		skillFinger.SetActive(true);
		ShowTip(skillText);
		
	}

	private void OnClickSkillBtn()
	{
		// The effect fires only while the finger is shown, but the counter drops on every click:
		// three clicks take it from 3 to 0 and hide the finger.
		if(skillFinger.activeSelf)
		{
			RefreshEnemy_ByGuanQia.getInstance().SendMessage("useBaihuEffect");
		}
		count--;
		itemCount.text = count.ToString();
		if(count <= 0)
		{
			skillFinger.SetActive(false);	
		}
	}
	
	void ShowTip(string text)
	{
		tip = InstantiateTool.InstantiateByPrefab(tipPre, BeginnerGuideMain.getInstance().panels[2].transform
		                   , Vector3.one, tipPre.transform.localPosition, false);


		UIWidget[] w = tip.GetComponentsInChildren<UIWidget>();

		for(int r = 0; r < w.Length; r++)
		{
			TweenAlpha fadeOut = TweenAlpha.Begin(w[r].gameObject, BeginnerGuideMain.getInstance().fadeOutDuration,0f);
			// Each widget fades from alpha 10 to 0 over BeginnerGuideMain's fadeOutDuration, and
			// each tween calls DestroyTipOrder when done.
			fadeOut.from=10;

			fadeOut.callWhenFinished = "DestroyTipOrder";
			fadeOut.eventReceiver = gameObject;

			if(w[r].gameObject.name == "Font_Tip")
			{
				UILabel lab = w[r].gameObject.GetComponent<UILabel>();
				lab.text = text;
			}
		}
	}

	public void DestroyTipOrder()
	{
		Destroy(tip);
	}

	void OnDisable()
	{


        OnDestroyInstance();

	}
	void OnDestroyInstance()
	{
		Destroy(gameObject);
		Trashcan.trash();
	}
}
