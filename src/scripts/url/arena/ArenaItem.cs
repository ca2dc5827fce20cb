/*
 * One row of the arena list. It shows a battler's level, name, scores, rank, wins and hero icons,
 * and drives either the formation viewer or the challenge flow. Every server request takes a
 * callback that only sets a bool; Update polls those bools and runs the follow-up step. The
 * challenge path runs from OnClickChallenge through a check request (or a pay-to-play alert) to
 * RequestChallenge. Enemy data arrival then builds the battle view, and BattleDB calls
 * OnBattleResult when the fight ends. The result notification then opens the result popup and
 * reloads the ranking. n_AppDelegate holds whichever callback is currently pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaItem : MonoBehaviour 
{
	//-------------------------------------------------
	public UISprite background;
	public UISprite forground;
	public BtnHitItem[] heroIcons;
	public UILabel lev;
	public UILabel nickname;
	public UILabel getscore;
	public UILabel score;
	public UILabel ranking;
	public UILabel wincount;
	public UILabel getdesp;
	public UISprite getslot;
	public UIButtonMessage challengebutton;
	public UIButtonMessage formationbutton;
	public UISprite playerHint;
	
	public Color[] scorecolors;
	public string[] scoreareas;
	public GameObject formationPrefab;
	public GameObject battleViewPrefab;
	public GameObject alertBoxPrefab;
	public GameObject rechargePrefab;
	public GameObject resultCardPrefab;
	
	public string requremorechance;
	public string pleaserecharge;
	public string payfail;
	public string close;
	public int needGold;
	
	//-------------------------------------------------
	private AlertMgr scriptAlertMgr;
	private CustomDelegate.AppDelegate n_AppDelegate;
	private bool isFormationRespondent = false;
	private bool isChallengeRespondent = false;
	private bool isCostRespondent = false;
	private bool isCheckRespondent  = false;
	private bool isNotifyRespondent = false;
	
	private Friend_MainUI_Formation_Manager formationManager;
	
	private GameObject battleViewInstance;
	private BattleUI battleUI;
	private GameObject alertInstance;
	
	
	
	//-------------------------------------------------
	private string account
	{
		get;set;
	}
	
	//-------------------------------------------------
	private string attack
	{
		get;set;
	}
	
	//-------------------------------------------------
	private string defense
	{
		get;set;
	}
	
	//-------------------------------------------------
	public void Show(ArenaDB.ArenaBattler data, bool isPlayer, string func)
	{
		// The alert manager is looked up once and reused for the formation popup and its close.
		if (scriptAlertMgr == null) 
		{
			scriptAlertMgr =  GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}
		
		// Only the player's own row changes the background alpha and foreground; other rows keep
		// the prefab settings.
		if (isPlayer)
		{
			background.alpha = 0.8f;
			forground.enabled = true;
		}
		
		// The click handler name decides the mode. Names containing "Challenge" wire the challenge
		// button and hide it on the player's own row, where playerHint shows instead. Any other
		// name wires the formation button.
		if (func.Contains("Challenge"))
		{
			challengebutton.functionName = func;
			challengebutton.target = gameObject;
			formationbutton.gameObject.SetActive(false);
			bool flag = (isPlayer) ? false : true;
			challengebutton.gameObject.SetActive(flag);
			playerHint.enabled = !flag;
		}
		else
		{
			formationbutton.functionName = func;
			formationbutton.target = gameObject;
			formationbutton.gameObject.SetActive(true);
			challengebutton.gameObject.SetActive(false);
		}
		
		lev.text = data.lv.ToString();
		nickname.text = data.nickName;
		
		// Gained score is blank on the player's row and in formation mode, and the gain caption
		// and slot follow whether that text is empty.
		getscore.text = (isPlayer || (func.Contains("Formation"))) ? string.Empty : data.getScore;
		getdesp.enabled = (string.IsNullOrEmpty(getscore.text)) ? false:true;
		getslot.enabled = (string.IsNullOrEmpty(getscore.text)) ? false:true;
		
		int index = 0;
		// scoreareas entries read "min~max", and a max of 999999 accepts any score at or above
		// min. For example, with {"0~99","100~999999"} a getScore of "150" fails band 0 and
		// matches band 1. If no band matches, colour 0 is used. getScore must parse as an int.
		for (int i=0; i<scoreareas.Length; i++)
		{
			string[] temp = scoreareas[i].Split('~');
			if (int.Parse(data.getScore) >= int.Parse(temp[0]))
			{
				if (int.Parse(data.getScore) <= int.Parse(temp[1]) || int.Parse(temp[1])==999999)
				{
					index = i;
					break;
				}
			}
		}
		
		getscore.color = scorecolors[index];
		
		
		score.text = data.score;
		ranking.text = data.ranking.ToString();
		wincount.text = data.winCount.ToString();
		account = data.account;
		
		attack = data.attack;
		defense = data.defense;
		
		// cardIdGroup is a comma-separated list of card ids. Ids beyond the number of icons are
		// ignored, and unused icons are hidden below.
		string[] attackGroup = data.cardIdGroup.Split(',');
		for (int i=0; i<attackGroup.Length; i++)
		{
			if (heroIcons != null)
			{
				if (heroIcons.Length > i)
				{
					heroIcons[i].F_InitFrameItem(int.Parse(attackGroup[i]));
				}
			}
		}
		
		if (attackGroup.Length < heroIcons.Length)
		{
			for (int i=attackGroup.Length; i<heroIcons.Length; i++)
			{
				heroIcons[i].F_HideItem();
			}
		}
	}
	
	//-------------------------------------------------
	void Update()
	{
		// Each flag is cleared before its handler runs, so a reply triggers its step once. The
		// checks run in this fixed order within a frame.
		if (isFormationRespondent)
		{
			isFormationRespondent = false;
			OnCreateFormationCard();
		}
		
		if (isChallengeRespondent)
		{
			isChallengeRespondent = false;
			OnCreateBattleView();
		}
		
		if (isCheckRespondent)
		{
			isCheckRespondent = false;
			OnChallenge(); 			
		}
		
		if (isCostRespondent)
		{
			isCostRespondent = false;
			OnCostToChallenge();
		}
		
		if (isNotifyRespondent)
		{
			isNotifyRespondent = false;
			ShowResultAlert();
		}
	}
	
	//-------------------------------------------------
	void OnCreateFormationCard()
	{
		// The popup receives account, attack and defense in that order through an ArrayList. Its
		// own close-button component is removed and the button rerouted, so closing calls
		// OnCloseFormationCard on this row.
		GameObject alertBox = scriptAlertMgr.F_ShowAlertWithReturn(formationPrefab,string.Empty,null,string.Empty);
		ArrayList passInfo  = new ArrayList();
		
		passInfo.Add(account);
		passInfo.Add(attack);
		passInfo.Add(defense);
		
		Friend_MainUI_TipsPanel tmp = alertBox.GetComponent<Friend_MainUI_TipsPanel>();
		formationManager = tmp as Friend_MainUI_Formation_Manager;
		Friend_MainUI_FormationUIButton removeBtn = formationManager.closeBtn.GetComponent<Friend_MainUI_FormationUIButton>();
		Destroy(removeBtn);
		formationManager.closeBtn.functionName = "OnCloseFormationCard";
		formationManager.closeBtn.target = gameObject;
		
		formationManager.F_InitData(passInfo);
	}
	
	//-------------------------------------------------
	void OnCreateBattleView()
	{
		// The battle view and the UI panel loaded from Resources both go under the arena battle
		// layer, with the UI at z -300. The survive counters start full for both sides.
		battleViewInstance = InstantiateTool.InstantiateByPrefab(battleViewPrefab,ArenaViewHandle.getInstance().battleViewLayer,Vector3.one,Vector3.zero,false);
		
		Dictionary<int,BattleDB.Battler> playerData = ArenaViewHandle.getInstance().script_DBManager.m_BattleDB.myPlayerData;
		Dictionary<int,BattleDB.Battler> enemyData = ArenaViewHandle.getInstance().script_DBManager.m_BattleDB.myEnemyData;
		
		GameObject battleUIInstance = InstantiateTool.InstantiateByPrefab(Resources.Load("BattleView/BattleUIPanel"),ArenaViewHandle.getInstance().battleViewLayer,Vector3.one,new Vector3(0,0,-300),false);
		
		battleUI = battleUIInstance.GetComponent<BattleUI>();
		battleUI.ShowFormationSurviveCountLabel(playerData.Count, playerData.Count, enemyData.Count, enemyData.Count);
		battleUI.ShowBattleSurplusSecond(null);

		battleViewInstance.GetComponent<BattleManager>().Init();
		
		System.Collections.Generic.List<BattleManager.SoldierInfo> playArr1 = new List<BattleManager.SoldierInfo>();
		System.Collections.Generic.List<BattleManager.SoldierInfo> playArr2 = new List<BattleManager.SoldierInfo>();
		foreach(KeyValuePair<int, BattleDB.Battler> kvp in playerData)
		{
			BattleManager.SoldierInfo _info;
			
			_info = new BattleManager.SoldierInfo();
			_info.cardid =					kvp.Value.cardId;
			_info.atk =						kvp.Value.minAttack;
			_info.atkMax = 					kvp.Value.maxAttack;
			_info.atkdis = 					kvp.Value.attackRange;
			_info.atktime = 				kvp.Value.attackInterval;
			Debug.LogError("_info.atktime____:"+_info.atktime);
			_info.def = 					kvp.Value.minDefense;
			_info.defMax = 					kvp.Value.maxDefense;
			_info.hp = 						kvp.Value.hpMax;
			_info.lv = 						kvp.Value.level;
			_info.key =	kvp.Value.index;
			_info.moveSpeed =				(int)kvp.Value.moveSpeed;
			_info.nAtk_anger =				kvp.Value.attackAnger;
			_info.nDef_anger =				kvp.Value.defenseAnger;
			_info.nAnger_limit =			kvp.Value.angerMax;
			_info.nSkillIdList =			new List<int>(kvp.Value.skillID);
			
			// Battlers keyed 0 to 9 go into the first rank list and keys of 10 or more into the
			// second; negative keys are dropped. For example, key 3 goes to playArr1, key 12 to
			// playArr2, and -1 is skipped.
			if(kvp.Key <= 9 && kvp.Key >= 0)
			{
				playArr1.Add(_info);
			}
			else if(kvp.Key >= 0)
			{
				playArr2.Add(_info);
			}
		}
		
		
		List<BattleManager.SoldierInfo> enArr1 = new List<BattleManager.SoldierInfo>();
		List<BattleManager.SoldierInfo> enArr2 = new List<BattleManager.SoldierInfo>();
		foreach(KeyValuePair<int, BattleDB.Battler> kvp in enemyData)
		{
			BattleManager.SoldierInfo _info;
			
			_info = new BattleManager.SoldierInfo();
			_info.cardid =					kvp.Value.cardId;
			_info.atk =						kvp.Value.minAttack;
			_info.atkMax = 					kvp.Value.maxAttack;
			_info.atkdis = 					kvp.Value.attackRange;
			_info.atktime = 				kvp.Value.attackInterval;
			Debug.LogError("_info.atktime666____:"+_info.atktime);
			_info.def = 					kvp.Value.minDefense;
			_info.defMax = 					kvp.Value.maxDefense;
			_info.hp = 						kvp.Value.hpMax;
			Debug.Log("_info.atktime = "+_info.atktime);
			_info.lv = 						kvp.Value.level;
			_info.key = kvp.Value.index;
			_info.moveSpeed =				(int)kvp.Value.moveSpeed;
			_info.nAtk_anger =				kvp.Value.attackAnger;
			_info.nDef_anger =				kvp.Value.defenseAnger;
			_info.nAnger_limit =			kvp.Value.angerMax;
			_info.nSkillIdList =			new List<int>(kvp.Value.skillID);
			
			// Enemies are split the same way as the player's battlers.
			if(kvp.Key <= 9 && kvp.Key >= 0)
			{
				enArr1.Add(_info);
			}
			else if(kvp.Key >= 0)
			{
				enArr2.Add(_info);
			}
		}
		
		// The argument order is player first rank, enemy first rank, player second rank, enemy
		// second rank.
		battleViewInstance.GetComponent<BattleManager>().InitFightRanks(playArr1, enArr1, playArr2, enArr2);
		//----------------------------------------------------------------------
	}
	
	//-------------------------------------------------
	public void OnBattleResult()
	{
		DBManager manager = ArenaViewHandle.getInstance().script_DBManager;
		int result = manager.m_BattleDB.battleResult;
		// Result 1 adds a win. Result 2, a loss, resets the count after the slots are filled
		// below.
		manager.m_ArenaDB.playerWinCount += (result==1)?result:0;
		int winNum = manager.m_ArenaDB.playerWinCount;
		manager.m_ArenaDB.resultSlots = new List<int>(){0,0,0};
		List<int> slots = manager.m_ArenaDB.resultSlots;
		
		// The first winNum slots become 1, and on a loss the slot at index winNum becomes 2. For
		// example, one prior win then a loss gives {1,2,0}. Two prior wins then a win gives winNum
		// 3, {1,1,1} and the streak flag. The count is left at 3 so the result popup can reset it.
		for (int i=0; i<slots.Count; i++)
		{
			if (i<winNum)
			{
				slots[i] = 1;
			}
			else
			{
				slots[i] = 0;
			}
			
			if (i == winNum && result == 2)
			{
				slots[i] = 2;
			}
		}
		
		if (result == 2)
		{
			manager.m_ArenaDB.playerWinCount = 0;
		}
		
		if (manager.m_ArenaDB.playerWinCount >= 3)
		{
			manager.m_ArenaDB.showWinningStreak = true;
		}
		
		// getscore holds the score gain only on challenge rows, which are the rows that reach this
		// point. An empty text would fail to parse.
		manager.m_FightingDB.F_setResultScore(int.Parse(getscore.text));
		
		n_AppDelegate = new CustomDelegate.AppDelegate(OnResultNotifyResponse);
		// The server is told the opponent's account and the numeric result; its reply triggers the
		// result popup through Update.
		manager.m_BattleDB.SendRequestAsync(BattleDB.RequestType.Result,n_AppDelegate,account,result.ToString());
	}
	
	//-------------------------------------------------
	void OnResultNotifyResponse()
	{
		isNotifyRespondent = true;
		n_AppDelegate = null;
	}
	
	//-------------------------------------------------
	void ShowResultAlert()
	{
		GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(resultCardPrefab,string.Empty,null,string.Empty,string.Empty);
		UpdateViewAndData();
	}
	
	//-------------------------------------------------
	void UpdateViewAndData()
	{
		// A group of -1 makes the season reward panel fall back to its default group. The ranking
		// reload runs 0.3 s later through Invoke by method name.
		ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.rewardGroup = -1;
		ArenaViewHandle.getInstance().statusBoard.regainReset = false;
		Invoke("UpdateFromServer",0.3f);
		
        // Both battle objects are destroyed after the popup opens, because the popup reads battle
        // data in its own Start.
        if (battleUI != null) 
        {
        	Destroy(battleUI.gameObject);
        }
		
		if (battleViewInstance != null) 
		{
        	Destroy(battleViewInstance);
        }
        
        ArenaViewHandle.getInstance().creater.itemParent.parent.gameObject.tag = "ClipPanel";
	}
	
	//-------------------------------------------------
	void UpdateFromServer()
	{
		ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.InitRank();
		ArenaViewHandle.getInstance().Show(ArenaViewHandle.getInstance().type);
	}
	
	//-------------------------------------------------
	public void OnCloseFormationCard()
	{
		if (formationManager != null)
		{
			Destroy(formationManager.gameObject);
		}
		// Hides the alert camera before reporting OK to the alert manager.
		GameObject alertCamera = GameObject.Find("alertCamera");
		alertCamera.SetActive(false);
        
		scriptAlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK,string.Empty);
	}
	
	//-------------------------------------------------
	void OnFormationResponse()
	{
		isFormationRespondent = true;
		n_AppDelegate = null;
	}
	
	//-------------------------------------------------
	void OnChallengeResponse()
	{
		isChallengeRespondent = true;
		n_AppDelegate = null;
	}
	
	//-------------------------------------------------
	public void OnClickFormation()
	{
		n_AppDelegate = new CustomDelegate.AppDelegate(OnFormationResponse);
		// The opponent's account is set as the post parameter before the formation request is
		// sent.
		ArenaViewHandle.getInstance().script_DBManager.m_FriendDB.F_SetPostValue("&friendAccount="+account);
		ArenaViewHandle.getInstance().script_DBManager.m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendFormation,n_AppDelegate);
	}
	
	//-------------------------------------------------
	public void OnClickChallenge()
	{
		Debug.Log("挑战次数剩余 = "+ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.surplusCount);
		// With no free challenges left, the pay-to-play alert opens without any server check.
		if (ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.surplusCount <= 0)
		{
			CreateUIAlertBox();
		}
		else
		{
			n_AppDelegate = new CustomDelegate.AppDelegate(OnCheckResponse);
			ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.SendRequestAsync(ArenaViewHandle.ViewType.ArenaChallengeCheck,n_AppDelegate,string.Empty);
		}
	}
	
	//-------------------------------------------------
	void OnCostToChallenge()
	{
		// Closes the pay alert if it is still open, then deducts needGold from the local cash
		// after the server confirmed payment.
		if (alertInstance)
		{
			Destroy(alertInstance);
		}
		
		int cost = ArenaViewHandle.getInstance().script_DBManager.m_PlayerDB.F_getPlayerCash();
		ArenaViewHandle.getInstance().script_DBManager.m_PlayerDB.F_setPlayerCash(cost-needGold);
		
		RequestChallenge();
	}
	
	//-------------------------------------------------
	public void OnChallenge()
	{
		// A server check value of 0 means the challenge was not granted for free, so payment is
		// offered instead.
		if (ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.challengeCheck == 0) 
		{
			CreateUIAlertBox();
		}
		else
		{
			RequestChallenge();
		} 
	}
	
	//-------------------------------------------------
	void RequestChallenge()
	{
		// The scene type and the result callback are set before the battle data loads. The enemy
		// request's callback then starts the battle view through Update.
		ArenaViewHandle.getInstance().script_DBManager.m_BattleDB.curScene =BattleDB.SceneType.Arena;
		ArenaViewHandle.getInstance().script_DBManager.m_BattleDB.onResultCallBack = OnBattleResult;
		
		
		ArenaViewHandle.getInstance().script_DBManager.m_BattleDB.InitMyEnemyData("PVP", account, new CustomDelegate.AppDelegate(OnChallengeResponse), string.Empty);
		ArenaViewHandle.getInstance().script_DBManager.m_BattleDB.InitMyPlayerData();
	}
	
	//-------------------------------------------------
	void CreateUIAlertBox()
	{
		// The alert sits at z -400 under the arena view. Its confirm button sends OnCostCashToPlay
		// to this row, and the cancel label is replaced with the close text.
		alertInstance = InstantiateTool.InstantiateByPrefab(alertBoxPrefab,ArenaViewHandle.getInstance().transform,Vector3.one,new Vector3(0,0,-400),false);
		UIAlertBox challengeAlertBox = alertInstance.GetComponent<UIAlertBox>();
		
		challengeAlertBox.Show(requremorechance,UIAlertBox.Style.ConfirmCancel);
		challengeAlertBox.cancelBtn.GetComponentInChildren<UILabel>().text = close;
		challengeAlertBox.confirmBtn.target = gameObject;
		challengeAlertBox.confirmBtn.functionName = "OnCostCashToPlay";
	}
	
	//-------------------------------------------------
	public void OnCostCashToPlay(GameObject button)
	{
		int cash = ArenaViewHandle.getInstance().script_DBManager.m_PlayerDB.F_getPlayerCash();
		if (cash < needGold)
		{
			// The button sits two levels below the alert box. When cash falls short, the same box
			// is reused to offer a recharge instead of opening a new one.
			UIAlertBox scriptAlertBox = button.transform.parent.parent.GetComponent<UIAlertBox>();
			
			scriptAlertBox.Show(pleaserecharge, UIAlertBox.Style.ConfirmCancel);
			scriptAlertBox.confirmBtn.target = gameObject;
			scriptAlertBox.confirmBtn.functionName = "OnRechargeCash";
		}
		else
		{
			n_AppDelegate = new CustomDelegate.AppDelegate(OnCostResponse);
			ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.SendRequestAsync(ArenaViewHandle.ViewType.ArenaCost,n_AppDelegate,string.Empty);
			Debug.Log("current player cash = "+cash);
		}
	}
	
	//-------------------------------------------------
	public void OnRechargeCash(GameObject button)
	{
		// Removes the alert box containing the button, then opens the recharge panel at z -528.
		Destroy(button.transform.parent.parent.gameObject);
		InstantiateTool.InstantiateByPrefab(rechargePrefab,ArenaViewHandle.getInstance().transform,Vector3.one,new Vector3(0,0,-528),true);
	}
	
	//-------------------------------------------------
	void OnCostResponse()
	{
		// payToChallenge 1 means the server accepted payment. Any other value shows the payfail
		// tip, and the pending callback is cleared either way.
		if (ArenaViewHandle.getInstance().script_DBManager.m_ArenaDB.payToChallenge == 1)
		{
			isCostRespondent = true;
		}
		else
		{
			ArenaViewHandle.getInstance().script_DBManager.n_InitTipsManager.F_InitTipsPanel();
			ArenaViewHandle.getInstance().script_DBManager.n_InitTipsManager.F_InitTips(ArenaViewHandle.getInstance().script_DBManager.n_TipsPrefab, payfail, -70, false, null);
		}
		n_AppDelegate = null;
	}
	
	//-------------------------------------------------
	void OnCheckResponse()
	{
		isCheckRespondent = true;
		n_AppDelegate = null;
	}
}
