/*
 * Runs the treasure-hunt (Duobao) tutorial. It relies on a BeginnerGuideTreasureHelper on the
 * parent for the shard button and the view it drives. The steps go box, first, second, third,
 * fourth; each one toggles finger panels and the talk box and passes a fake click to the game UI.
 * The talk button's UIButtonMessage target is rewritten along the way, first to OnClickThird and
 * finally to OnDisable, so the same button moves the guide on. FightingDB.isGuideDuoBao is true
 * only between the second and third steps. The fight scene path is set to DuoBaoGuide for the
 * guided fight and reset to DuoBao in OnDisable.
 */
using UnityEngine;

public class BeginnerGuideGroupTreasure : MonoBehaviour {

	public UILabel npcText;
	public GameObject[] fingerPanels;
	public GameObject talkBox;
	public BoxCollider talkBtnCollider;
	public BoxCollider talkBgCollider;

	private DBManager n_DBManager;
	BeginnerGuideTreasureHelper helper;

	void Start()
	{
		if(n_DBManager == null)
		{
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		helper = transform.parent.GetComponent<BeginnerGuideTreasureHelper>();
		npcText.text = n_DBManager.F_GetStrById(493);
		Debug.Log("***BeginnerGuideGroupTreasure.Say : [Start!]");
		// Clears the local TreasureGuide key when the guide starts.
		PlayerPrefs.DeleteKey("TreasureGuide");
		n_DBManager.m_LoginDB.F_SendGameGuideRequest (LoginDB.GameGuideType.Duobao, -1);
		CommonTool.SendLogRequest(107);
	}

	void OnClickBox()
	{
		talkBox.transform.FindChild("Background").gameObject.SetActive(false);
		fingerPanels[0].SetActive(true);
		// The talk button is switched off so the player has to follow finger 0.
		talkBtnCollider.enabled = false;
		npcText.text = n_DBManager.F_GetStrById(494);
		Debug.Log("***BeginnerGuideGroupTreasure.Say : [OnClickBox! Change text and show finger[0]]");
	}

	void OnClickFirst()
	{
		talkBox.SetActive(false);
		fingerPanels[0].SetActive(false);
		fingerPanels[1].SetActive(true);
		talkBtnCollider.enabled = false;

		if(helper)
		{
			Debug.Log("***BeginnerGuideGroupTreasure.Say : [OnClickFirst! helper exist and show finger[1]]");
			helper.shatter4_2_btn.SendMessage("OnSend");
		}

	}

	void OnClickSecond()
	{
		talkBox.SetActive(true);
		fingerPanels[0].SetActive(false);
		fingerPanels[2].SetActive(true);
		fingerPanels[1].SetActive(false);
		n_DBManager.m_FightingDB.isGuideDuoBao = true;
		// From here on, the talk button calls OnClickThird, and the background no longer takes
		// clicks.
		talkBtnCollider.GetComponent<UIButtonMessage>().functionName = "OnClickThird";
		talkBtnCollider.enabled = true;
		talkBgCollider.enabled = false;
		// Presses the left button of the card detail alert only when the shard button has one
		// open.
		if(helper && helper.shatter4_2_btn.Alert)
		{
			Debug.Log("***BeginnerGuideGroupTreasure.Say : [OnClickSecond! helper exist and show finger[2]]" + "***m_FightingDB.isGuideDuoBao=[" + n_DBManager.m_FightingDB.isGuideDuoBao + "]");
			helper.shatter4_2_btn.Alert.GetComponent<CardInfo_DetailDescManager>().m_LeftBtnObj.GetComponent<UIButtonMessage>().SendMessage("OnClick");
		}
		npcText.text = n_DBManager.F_GetStrById(495);
		n_DBManager.m_FightingDB.RecvFalseData_ForDuoBaoBtn ();

	}
	
	void OnClickThird()
	{
		talkBox.SetActive(false);
		fingerPanels[2].SetActive(false);
		fingerPanels[3].SetActive(true);	
		n_DBManager.m_FightingDB.isGuideDuoBao = false;
		if(helper)
		{
			Debug.Log("***BeginnerGuideGroupTreasure.Say : [OnClickThird! helper exist and show finger[3]]" + "***m_FightingDB.isGuideDuoBao=[" + n_DBManager.m_FightingDB.isGuideDuoBao + "]");
			helper.view.SendMessage ("F_clickBtn01_Opponent", SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnClickFourth()
	{	
		fingerPanels[3].SetActive(false);

		// Set before the fight starts so the guided fight uses the DuoBaoGuide path; OnDisable
		// sets it back to DuoBao.
		n_DBManager.m_FightingDB.n_loginfightScenePath = FightingDB.Em_LoginFightScenePath.DuoBaoGuide;
		if(helper)
		{
			Debug.Log("***BeginnerGuideGroupTreasure.Say : [OnClickFourth! helper exist and hide finger[3]]" + "***m_FightingDB.n_loginfightScenePath=[" + n_DBManager.m_FightingDB.n_loginfightScenePath + "]");
			helper.view.SendMessage("F_clickFight_Pro", SendMessageOptions.DontRequireReceiver);
		}

		talkBox.SetActive(true);
		npcText.text = n_DBManager.F_GetStrById(496);
		// The next talk-button press calls OnDisable as a method, which logs, resets the scene
		// path and destroys the guide.
		talkBtnCollider.GetComponent<UIButtonMessage>().functionName = "OnDisable";
		// Moves the talk box to z 800 and keeps its x and y.
		talkBox.transform.localPosition = new Vector3(talkBox.transform.localPosition.x, talkBox.transform.localPosition.y, 800);
		// Completion is saved at this last step, before the player closes the final text.
		n_DBManager.m_LoginDB.F_SetLoginValueStatus (LoginDB.LoginDataType.DuoBaoFinishStatus, true );
		n_DBManager.m_LoginDB.F_SaveBeginnerGuideFinishStatus (LoginDB.GameGuideType.Duobao);
	}
	
	void OnDisable()
	{	
		CommonTool.SendLogRequest(108);

		n_DBManager.m_FightingDB.n_loginfightScenePath = FightingDB.Em_LoginFightScenePath.DuoBao;

		Destroy(gameObject);
		Trashcan.trash ();
	}
}
