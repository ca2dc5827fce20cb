/*
 * Runs the power-up tutorial as a fixed chain of finger panels 0 to 8. Each click handler hides
 * the current panel, shows the next and relays a message to the real power-up UI found under the
 * parent. The order is: main card button, first card cell, material button, first and second
 * material cells, then the confirm button. The final confirm is followed, after 2 s, by the talk
 * box, and then by the level-up alert. Start marks the guide finished on the server and locally,
 * and sends the unlock notice as soon as the guide appears.
 */
using UnityEngine;

public class BeginnerGuideGroupStrengthen : MonoBehaviour {

	public UILabel npcText;

	public GameObject[] fingerPanels;
	public GameObject talkBox;

	private int index;
	private PUR_MainPanel_ButtonManager btnMgr;
	private DBManager n_DBManager;
	GameObject alert;

	void OnEnable()
	{
		if(n_DBManager==null)
		{
			n_DBManager=GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		// Players at level 30 or above skip this guide, so the object is queued for destruction.
		if(n_DBManager.m_PlayerDB.F_getPlayerLv() >= 30 )
		{
			Destroy(gameObject);
		}
		index=0;
		npcText.text = n_DBManager.F_GetStrById(492);
		// Turns dragging back on for the under-bar item menu when that menu exists.
		if(UnderBar_ScrollMgr.getInstance() != null)
			UnderBar_ScrollMgr.getInstance().ScrollItemMenu.GetComponent<UIDraggablePanel>().enabled = true;
	}

	void Start()
	{
		if(n_DBManager == null)
		{
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		// Because completion is recorded here, the guide counts as done even if the player leaves
		// before the last step.
		n_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.PowerUpFight, -1);
		n_DBManager.m_LoginDB.F_SetLoginValueStatus(LoginDB.LoginDataType.PowerUpFightFinishStatus, true );
		n_DBManager.m_LoginDB.F_SaveBeginnerGuideFinishStatus(LoginDB.GameGuideType.PowerUpFight);
		CommonTool.SendNotifyRequest("CONFIRM_UNLOCK", "&featureId=1", null);
	}

	/// <summary>
	/// Any finger release this object receives runs OnClickEighth and moves to panel 8.
	/// </summary>
	void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		Debug.LogWarning("FingerPos = " + fingerPos);
		OnClickEighth();
	}

	void OnClickFirst()
	{
		fingerPanels[0].SetActive(false);
		fingerPanels[1].SetActive(true);
		btnMgr = transform.parent.GetComponentInChildren<PUR_MainPanel_ButtonManager>();
		btnMgr.SendMessage("F_SelMainCardButtonFunction");
		index++;
	}

	void OnClickSecond()
	{
		fingerPanels[1].SetActive(false);
		fingerPanels[2].SetActive(true);

		Transform tArray = transform.parent.FindChild("ListPanelManager").FindChild("ListScrollPanel(Qianghua)");
        // Cell 0 of the strengthen list is the card used; the loop only logs the names of all the
        // cells.
        PUR_ListPanel_PowerUpCellManager[] cellArray = tArray.GetComponentsInChildren<PUR_ListPanel_PowerUpCellManager>();
		for(int c = 0; c < cellArray.Length; c++)
		{
			Debug.Log(cellArray[c].Lab_name.GetComponent<UILabel>().text);
		}
		cellArray[0].SendMessage("OnUseCard");
		index++;
	}

	void OnClickThird()
	{
		fingerPanels[2].SetActive(false);
		fingerPanels[3].SetActive(true);
		btnMgr = transform.parent.GetComponentInChildren<PUR_MainPanel_ButtonManager>();
		btnMgr.SendMessage("F_MaterialButtonFunction");
		index++;
	}

	void OnClickFourth()
	{
		fingerPanels[3].SetActive(false);
		fingerPanels[4].SetActive(true);
		
		Transform tArray = transform.parent.FindChild("ListPanelManager").FindChild("ListScrollPanel(Qianghua)");
        PUR_ListPanel_PowerUpMaterialCellManager[] cellArray = tArray.GetComponentsInChildren<PUR_ListPanel_PowerUpMaterialCellManager>();
		for(int c = 0; c < cellArray.Length; c++)
		{
			Debug.Log(cellArray[c].Lab_name.GetComponent<UILabel>().text);
		}
		cellArray[0].SendMessage("OnClick");
		index++;
	}

	void OnClickFifth()
	{
		fingerPanels[4].SetActive(false);
		fingerPanels[5].SetActive(true);

		Transform tArray = transform.parent.FindChild("ListPanelManager").FindChild("ListScrollPanel(Qianghua)");
        PUR_ListPanel_PowerUpMaterialCellManager[] cellArray = tArray.GetComponentsInChildren<PUR_ListPanel_PowerUpMaterialCellManager>();
		// Picks material cell 1, the one after cell 0 chosen in OnClickFourth.
		cellArray[1].SendMessage("OnClick");
		index++;
	}

	void OnClickSixth()
	{
		fingerPanels[5].SetActive(false);
		fingerPanels[6].SetActive(true);

		Transform t = transform.parent.FindChild("ListPanelManager").FindChild("ButtonPanel");
        PUR_ListPanel_TopBarUI_MakeSureButton cell = t.GetComponentInChildren<PUR_ListPanel_TopBarUI_MakeSureButton>();
		cell.SendMessage("OnClick");
		index++;
	}

	void OnClickSeventh()
	{
		fingerPanels[6].SetActive(false);
		// The talk box appears 2 s later through DelayDo, while the confirm message goes out at
		// once.
		DelayDo.Do(2f, OnActiveTalkBox, true);
		btnMgr = transform.parent.GetComponentInChildren<PUR_MainPanel_ButtonManager>();
		btnMgr.SendMessage("F_MakeSureButton");
		index++;
	}

	void OnActiveTalkBox()
	{
		talkBox.SetActive(true);
	}

	public void OnClickBox()
	{
		talkBox.SetActive(false);
		fingerPanels[7].SetActive(true);
		index++;
		// Keeps the level-up alert if it is open now, so OnClickEighth can close it.
		alert = GameObject.Find("Alert_Qiang2Hua4HumanLvUp");
	}

	void OnClickEighth()
	{
		CommonTool.SendLogRequest(103);		//新手引导- 强化点击左下角人物头像强化教程界面的确定按钮后居然出了升级的对话框，会打断玩家强化的流程
		fingerPanels[7].SetActive(false);
		fingerPanels[8].SetActive(true);
		index++;
		// Closes the alert only if OnClickBox found it.
		if(alert)
		{
			alert.SendMessage("OnClick_close", SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnDisable()
	{
		CommonTool.SendLogRequest(104);		//新手引导- 完成强化教程
		// Disabling ends the guide: the object is destroyed and Trashcan.trash is called.
		Destroy(gameObject);
		Trashcan.trash();
	}
}
