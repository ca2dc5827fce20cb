/*
 * Result popup shown after an arena battle. Start pulls the battle outcome from DBManager and sets
 * the title, quote, score, button layout and background for a win or a loss. It then lays out the
 * win/loss slots that ArenaItem.OnBattleResult stored in ArenaDB.resultSlots, animating the newest
 * one. When a three-win streak was flagged, it later swaps the slots for a coin effect. The
 * buttons either jump to the shop or strengthen screens, or hand control back to AlertMgr with an
 * OK result.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaBattleResultAlert : IAlertBase
{
	public GameObject Pro_CompStrength;
	//-----------------------------------------------
	public GameObject resultSlotsRoot;
	public GameObject resultCoinsPrefab;
	public Transform resultCoinsParent;
	//-------------------------------------------------
	public UISprite title;
	public UILabel playerWord;
	public UILabel score;
	public List<UISprite> resultTextSprites;
	public string[] spritenames;
	public Vector3[] btnPoses;
	public Transform btnTra;
	public UISprite[] backgrounds;
	public GameObject btnHintsPanel;
	private DBManager script_DBManager;
	
	private AlertMgr script_AlertMgr;
	
	private GameObject effectInstance;
	//-------------------------------------------------
	public override bool F_ShowAlert(string par)
	{
		// The alert manager calls this before Start runs, so the DBManager and AlertMgr lookups
		// are in place early.
		FindDB();
		return true;
	}
	
	//-------------------------------------------------
	void Start()
	{
		FindDB();
		OnPlayerWord();
		OnResultSlots();
		OnChackWinningStreak();
	}

	//-------------------------------------------------
	void OnPlayerWord()
	{
		// Result 1 counts as a win; any other value takes the loss branch. The quote comes from
		// the card stored under key 1 of the player's battlers, so that key must exist.
		if (script_DBManager.m_BattleDB.battleResult == 1)
		{
			string winWord = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(script_DBManager.m_BattleDB.myPlayerData[1].cardId).win;
			int winWordID = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetTaiCiStrId(winWord);
			playerWord.text = script_DBManager.F_GetStrById(winWordID);
			title.spriteName = spritenames[2];
			score.text = script_DBManager.m_FightingDB.F_getResult_Score().ToString();
			btnTra.localPosition = btnPoses[0];
			backgrounds[0].enabled = true;
			backgrounds[1].enabled = false;
			btnHintsPanel.SetActive(false);
		}
		else
		{
			string loseWord = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(script_DBManager.m_BattleDB.myPlayerData[1].cardId).lose;
			int loseWordID = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetTaiCiStrId(loseWord);
			playerWord.text = script_DBManager.F_GetStrById(loseWordID);
			title.spriteName = spritenames[3];
			score.text = "2";
			btnTra.localPosition = btnPoses[1];
			backgrounds[1].enabled = true;
			backgrounds[0].enabled = false;
			btnHintsPanel.SetActive(true);
		}
	}
	//--------------------------------------------------------
	public void Click_StoreBtn()
	{
		// The shop is only reachable once the beginner flag allows it; otherwise a tip is shown
		// and the popup stays open.
		if (script_DBManager.m_LoginDB.F_GetBeginnerValue().m_ShopUnlock)
		{
			UnderBar_ScrollMgr.getInstance().Click_ShangChen();
			Destroy(this.gameObject);
		}
		else
		{
			script_DBManager.n_InitTipsManager.F_InitTipsPanel();
            script_DBManager.n_InitTipsManager.F_InitTips(script_DBManager.n_TipsPrefab, "需完成序章第二关", -70, false, null);
		}
	}

	public void Click_StrengthenBtn()
	{
		// Same pattern as the shop button, but gated on a different beginner flag.
		if (script_DBManager.m_LoginDB.F_GetBeginnerValue().m_Finish1Level3Stats)
		{
			UnderBar_ScrollMgr.getInstance().Click_QIangHua();
			Destroy(this.gameObject);
		}
		else
		{
			script_DBManager.n_InitTipsManager.F_InitTipsPanel();
            script_DBManager.n_InitTipsManager.F_InitTips(script_DBManager.n_TipsPrefab, "需完成序章第二关", -70, false, null);
		}
	}
	
	//-------------------------------------------------
	public void OnClickClose()
	{
		FindDB();
		GameSoundManager.getInstance().F_setBGMusic(GameSoundManager.EM_BGMusic.gameBG);		
        script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
	}
	//-------------------------------------------------
	public void CompStrength()
	{
		FindDB();

		// Closes this alert with OK first, then opens the strength comparison popup through the
		// same manager.
		script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
		script_AlertMgr.F_ShowAlert(Pro_CompStrength,string.Empty,null,string.Empty,string.Empty);

	}
	//-------------------------------------------------
	//-------------------------------------------------
	/// <summary>
	/// 查找数据引用
	/// </summary>
	private void FindDB()
	{
		// Both references are cached, and the tag lookups only run while a reference is still
		// null, so the method is cheap to call repeatedly.
		if(script_DBManager == null)
		{
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		
		if(script_AlertMgr == null)
		{
			script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}
	}
	
	//-------------------------------------------------
	void OnResultSlots()
	{
		// Slot values: 0 hides the sprite, 1 uses spritenames[0], and anything else uses
		// spritenames[1]. The list must not be longer than resultTextSprites.
		List<int> slots = script_DBManager.m_ArenaDB.resultSlots;
		
		for (int i=0; i<slots.Count; i++)
		{
			resultTextSprites[i].spriteName = (slots[i]==1) ? spritenames[0]:spritenames[1];
			resultTextSprites[i].enabled = (slots[i]==0) ? false:true;
			
			// The last non-zero slot, either at the end of the list or followed by a 0, is hidden
			// and revealed 0.5 s later with a scale tween. For example, with {1,2,0} slot 0 shows
			// at once, slot 1 animates in, and slot 2 stays hidden.
			if ( (slots[i]!=0 && (i+1)==slots.Count) || (slots[i]!=0 && (i+1<slots.Count) && (slots[i+1]==0)) )
			{
				resultTextSprites[i].enabled = false;
				DelayAction tween = DelayAction.create(0.5f,gameObject,ShowResultSlotTween,true);
				tween.createMessage(resultTextSprites[i]);
			}
		}
	}
	
	//-------------------------------------------------
	void ShowResultSlotTween(DelayAction info)
	{
		// The sprite comes back from the message attached when the delay was created. The tween is
		// reset before playing so it starts from its first frame.
		UISprite sprite = info.getObject() as UISprite;
		sprite.enabled = true;
		TweenScale tween = sprite.GetComponent<TweenScale>();
		tween.enabled = true;
		tween.Reset();
		tween.Play(true);
	}
	
	//-------------------------------------------------
	void OnChackWinningStreak()
	{
		Debug.Log("-----OnChackWinningStreak-------"+script_DBManager.m_ArenaDB.playerWinCount);
		
		if (script_DBManager.m_ArenaDB.showWinningStreak)
		{
			Debug.Log("ShowWinningStreakReward");
			
			// The flag and the win count are cleared straight away, so the streak reward plays
			// only once even though its display is delayed 1.6 s.
			script_DBManager.m_ArenaDB.showWinningStreak = false;
			
			DelayAction tween = DelayAction.create(1.6f,gameObject,ShowWinningStreakReward,true);
			
			script_DBManager.m_ArenaDB.playerWinCount = 0;
		}
	}
	
	//-------------------------------------------------
	void ShowWinningStreakReward(DelayAction d)
	{
		Debug.Log("-----ShowWinningStreakReward-------");
		resultSlotsRoot.SetActive(false);
		
		effectInstance = InstantiateTool.InstantiateByPrefab(resultCoinsPrefab,resultCoinsParent,Vector3.one,Vector3.zero,false);
		// The effect is spawned here but only activated 0.2 s later through Invoke by method name,
		// so renaming ShowWinningStreak breaks this call.
		Invoke("ShowWinningStreak",0.2f);
	}
	
	//-------------------------------------------------
	void ShowWinningStreak()
	{
		effectInstance.SetActive(true);
	}
}
