/*
 * Drives the battle screen's overlay from the opening banner to the result panel. A countdown
 * coroutine ticks mSecond down, and at zero it runs the caller's timer callback and plays the
 * time-over sequence. Time-over and full-kill both route to a local fail panel in the Faery scene,
 * or otherwise set BattleDB.battleResult and fire its onResultCallBack. A win plays the KO
 * animation, derives a star count from survivor ratio, then shows the settle panel and posts the
 * result to the server. The server's reply only raises a flag that Update later turns into reward
 * cards; Time.timeScale is shared state that several methods reset or restore.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class BattleUI : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so getInstance returns whichever BattleUI woke most recently.
	/// </summary>
	private static BattleUI instance;
	public Transform UILayer;
	public Transform playerCloud;
	public Transform enemyCloud;
	public Transform captainBtnsLayer;
	/// <summary>
	/// Enabled while skill buttons must not be pressed: from Start until the start banner ends, and
	/// again once any ending sequence begins.
	/// </summary>
	public BoxCollider skillBtnRefuser;
	public UILabel secondLabel;
	public UILabel playCampCount;
	public UILabel enemyCampCount;
	public UILabel itemLabel;
	public UILabel coinLabel;
	public UISprite speedIcon;
	public UISprite speedStatus;
	/// <summary>
	/// Its width is resized to fit the captain buttons in ShowCaptainSkillBtnsPanel, and it is
	/// shown only when at least one button exists.
	/// </summary>
	public UISlicedSprite mask;
	public GameObject light;
	/// <summary>
	/// Only index 2 is read here, as the tip text for players under level 30 pressing the speed
	/// button.
	/// </summary>
	public string[] speedIconStrings;

	public GameObject battleStart_Prefab;
	public GameObject timeOver_Prefab;
	public GameObject fullKilled_Prefab;
	public GameObject friendInfo_Prefab;
	public GameObject captainBtn_Prefab;

	/// <summary>
	/// Timer-end callback from ShowBattleSurplusSecond; it is cleared after one call so it fires at
	/// most once.
	/// </summary>
	private CustomDelegate.AppDelegate onCDEndDo;
	private CustomDelegate.AppDelegate onSWEndDo;
	/// <summary>
	/// Assigned only on the first ShowWinResultUI call, then handed to the KO animation to run when
	/// it finishes.
	/// </summary>
	private CustomDelegate.AppDelegate onFinishAnimDelegate;
	/// <summary>
	/// Server-response callback for the win result; it only sets nGetFightResultSuccess.
	/// </summary>
	private CustomDelegate.AppDelegate onResultResponse;

	/// <summary>
	/// Offset between neighbouring captain buttons; its x also recentres the row.
	/// </summary>
	public Vector3 btnDistance;
	private GameSoundManager soundMgr;
	private AtlasManager script_AtlasManager;

	private GameObject m_BossAnimObj;
	
	private GameObject m_SettleAccountsObj;
	
	/// <summary>
	/// Raised by the server callback and consumed by Update, which runs the reward-card step on a
	/// later frame.
	/// </summary>
	bool nGetFightResultSuccess;
	
	/// <summary>
	/// Stored by ShowFormationSurviveCountLabel and read only for the win score.
	/// </summary>
	int playerSurviveCount, playerAllCount;
	int mSecond;
	int starCount;
	string friendName,heroName;
	bool showFriend;
	/// <summary>
	/// Remembers that the boss-appear effect dropped 2x speed to 1x, so ShowBoss can restore it.
	/// </summary>
	bool switcher;
	GameObject nBossAppearObj;
	/// <summary>
	/// Current speed toggle; true means a time scale of 2.
	/// </summary>
	bool switchSpeed;

	GuanQiaCEOMgr script_GuanQiaCEOMgr;
	
	void Awake()
	{
		instance = this;
	}

	public static BattleUI getInstance(){
		return instance;
	}

	public DBManager scriptDBManager {
		get;
		set;
	}
	
	public Dictionary<int, GameObject> m_CaptainBtnDict {
		get;
		set;
	}
	public int score {
		get;
		set;
	}

	/// <summary>
	/// Both labels show survivors, but only the player's counts are kept, for the star score.
	/// </summary>
	public void ShowFormationSurviveCountLabel(int playerSurviveCount, int playerAllCount, int enemySurviveCount, int enemyAllCount)
	{
		this.playCampCount.text = playerSurviveCount.ToString();
		this.enemyCampCount.text = enemySurviveCount.ToString();
		
		this.playerSurviveCount = playerSurviveCount;
		this.playerAllCount = playerAllCount;
	}

	/// <summary>
	/// Re-fetches DBManager by tag, seeds the countdown from BattleDB.second, and stores func to
	/// run when it hits zero.
	/// </summary>
	public void ShowBattleSurplusSecond(CustomDelegate.AppDelegate func = null)
	{
		this.scriptDBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		
		this.mSecond = this.scriptDBManager.m_BattleDB.second;
		this.secondLabel.text = this.mSecond.ToString();
		this.onCDEndDo = func;
		this.CountDown();
	}
	
	private void CountDown()
	{
		print("F_Invoke<CountDown>()");
		
		this.StartCoroutine("CheckTime", 1.0f);
	}
	
	/// <summary>
	/// WaitForSeconds uses scaled time, so at 2x speed each tick passes in half a real second. For
	/// example, second = 3 gives labels 2, 1, then "0" together with the end handling.
	/// </summary>
	private IEnumerator CheckTime(float interval)
	{
		while (true)
		{
			yield return new WaitForSeconds(interval);
			
			mSecond--;
			this.UpdateTime();
			
			// Clamp and stop here; UpdateTime has already run its zero branch on this same tick.
			if (mSecond <= 0)
			{
				mSecond = 0;
				this.StopCoroutine("CheckTime");
			}
		}
	}
	
	private void UpdateTime()
	{
		if (this.mSecond > 0)
		{
			this.secondLabel.text = this.mSecond.ToString();
		}
		else
		{
			this.secondLabel.text = "0";
			// Cleared after calling so a later zero tick cannot fire it twice.
			if (this.onCDEndDo != null)
			{
				this.onCDEndDo();
				this.onCDEndDo = null;
			}
			this.ShowTimeOverWordEffect();
		}
	}

	/// <summary>
	/// Blocks skill input and removes any live skill effect. It resets speed so the 1-second Invoke
	/// delay is real time, then skips the banner if no prefab is assigned.
	/// </summary>
	private void ShowTimeOverWordEffect()
	{	
		this.skillBtnRefuser.enabled = true;
		
		if (CaptainSkillButton.effectInstance) 
			Destroy(CaptainSkillButton.effectInstance);
		
		Time.timeScale = 1f;
		if (this.timeOver_Prefab == null) return;
		
		this.Invoke("ShowTimeOverWordTrueEffect", 1f);
	}

	private void ShowTimeOverWordTrueEffect()
	{
		GameObject obj = InstantiateTool.InstantiateByPrefab(this.timeOver_Prefab, 
		                                                     this.transform, 
		                                                     Vector3.one, 
		                                                     Vector3.zero, 
		                                                     false);
		TweenSequence seq = obj.transform.FindChild("Root").GetComponent<TweenSequence>();
		
		// Halts combat before the banner finishes, so nothing changes the result while it plays.
		transform.parent.GetComponentInChildren<BattleManager>().StopBattle();
		seq.SetFinishedDo(new TweenSequence.OnFinishedDo(this.OnTimeOverWordEndDo));
	}

	private void OnTimeOverWordEndDo(TweenSequence seq)
	{
		// The TweenSequence sits on the "Root" child, so its parent is the whole banner instance.
		Destroy(seq.transform.parent.gameObject);
		
		this.Invoke("OnTimeOverWordEndDelayDo", 1f);	
	}

	private void OnTimeOverWordEndDelayDo()
	{	
		// Faery battles show their own fail panel; other scenes report FAIL through BattleDB and
		// leave the UI to the callback's owner.
		if (scriptDBManager.m_BattleDB.curScene == BattleDB.SceneType.Faery)
		{
			this.ShowFailResultUI();
		}
		else 
		{	
			scriptDBManager.m_BattleDB.battleResult = (int)BattleDB.EM_BattleResult.FAIL;
			
			if (scriptDBManager.m_BattleDB.onResultCallBack != null)
			{
				// Cleared after the call so the result is reported once.
				scriptDBManager.m_BattleDB.onResultCallBack();
				scriptDBManager.m_BattleDB.onResultCallBack = null;
			}
		}
	}
	
	public void ShowBattleStartWordEffect(CustomDelegate.AppDelegate func)
	{
		print("F_Invoke<ShowBattleStartWordEffect>()");
		
		GameObject obj = InstantiateTool.InstantiateByPrefab(battleStart_Prefab, 
		                                                     this.transform, 
		                                                     Vector3.one, 
		                                                     Vector3.zero, 
		                                                     false);
		// onSWEndDo is stored after this line, which works because the tween finishes on a later
		// frame.
		TweenSequence seq = obj.GetComponentInChildren<TweenSequence>();
		
		seq.SetFinishedDo(new TweenSequence.OnFinishedDo(this.OnStartWordEndDo));
		this.onSWEndDo = func;
	}
	
	private void OnStartWordEndDo(TweenSequence seq)
	{
		// Skill buttons become pressable only after the start banner ends.
		this.skillBtnRefuser.enabled = false;
		
		this.ShowCaptainSkillBtnsPanel();
		
		Destroy(seq.transform.parent.gameObject);
		// Called without a null check, so ShowBattleStartWordEffect needs a non-null func.
		this.onSWEndDo();
	}
	
	public void ShowFriendCard(CustomDelegate.AppDelegate func,Transform friendNode)
	{
		Debug.Log("F_Invoke<ShowFriendCard>("+ (this.scriptDBManager.m_StoryObstacleDB.CurrentFriend != null) +")");
		// A friend card is shown only in a Faery battle with a current friend; otherwise func runs
		// at once so the caller's sequence still continues.
		if(this.scriptDBManager.m_StoryObstacleDB.CurrentFriend == null || 
		   this.scriptDBManager.m_BattleDB.curScene != BattleDB.SceneType.Faery)
		{
			if (func != null) func();
			return;
		}
		
		GameObject obj = InstantiateTool.InstantiateByPrefab(friendInfo_Prefab, 
		                                                     this.transform,
		                                                     Vector3.one, 
		                                                     this.friendInfo_Prefab.transform.localPosition, 
		                                                     false);
		FriendInfoCard card = obj.GetComponent<FriendInfoCard>();
		card.Show(func,friendNode);
	}

	/// <summary>
	/// Same path as time-over, but shown at once; it also stops the countdown so the timer cannot
	/// start a second ending.
	/// </summary>
	public void ShowFullKilledWordEffect()
	{	
		this.skillBtnRefuser.enabled = true;
		
		if (CaptainSkillButton.effectInstance) 
			Destroy(CaptainSkillButton.effectInstance);
			
		Time.timeScale = 1f;
		this.StopCoroutine("CheckTime");
		
		GameObject obj = InstantiateTool.InstantiateByPrefab(fullKilled_Prefab, 
		                                                     this.transform, 
		                                                     fullKilled_Prefab.transform.localScale, 
		                                                     Vector3.zero, 
		                                                     false);
		TweenSequence seq = obj.transform.FindChild("Root").GetComponent<TweenSequence>();
		
		seq.SetFinishedDo(new TweenSequence.OnFinishedDo(this.OnFullKilledWordEndDo));
	}
	
	private void OnFullKilledWordEndDo(TweenSequence seq)
	{
		Destroy(seq.transform.parent.gameObject);
		
		if (scriptDBManager.m_BattleDB.curScene == BattleDB.SceneType.Faery)
		{
			this.ShowFailResultUI();
		}
		else 
		{	
			scriptDBManager.m_BattleDB.battleResult = (int)BattleDB.EM_BattleResult.FAIL;
			
			if (scriptDBManager.m_BattleDB.onResultCallBack != null)
			{
				scriptDBManager.m_BattleDB.onResultCallBack();
				scriptDBManager.m_BattleDB.onResultCallBack = null;
			}
		}
	}

	private void ShowFailResultUI()
	{
		// The panel is parented under this UI at z -600, in front of the battle layer.
		m_SettleAccountsObj = (GameObject)Instantiate(Resources.Load("GuanqiaOhter/05ResultUI"));
		m_SettleAccountsObj.GetComponent<ResultUIMgr>().ShowFailUI(this);
		
		string obstacleName = scriptDBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_name;
		
		
		int lv = scriptDBManager.m_PlayerDB.F_getPlayerLv();
		int curExp = scriptDBManager.m_PlayerDB.F_getPlayerExp();
		// Experience cap for the player's level, shown with current experience on the fail panel.
		int extExp = scriptDBManager.m_ConfigDB.m_GameConfig.F_getLimitExp(lv);
		m_SettleAccountsObj.GetComponent<ResultUIMgr>().SetInfo_Fail(obstacleName, lv, curExp, extExp);

		m_SettleAccountsObj.transform.parent = transform;
		m_SettleAccountsObj.transform.localScale = new Vector3(1, 1, 1);
		m_SettleAccountsObj.transform.localPosition = new Vector3(0, 0, -600);
	}
	
	public void ShowWinResultUI()
	{	
		this.skillBtnRefuser.enabled = true;
		
		if (CaptainSkillButton.effectInstance) 
			Destroy(CaptainSkillButton.effectInstance);
		
		this.mask.enabled = false;
		Time.timeScale = 1f;
		
		this.soundMgr.F_setBGMusic(GameSoundManager.EM_BGMusic.gameBG);
		
		this.StopCoroutine("CheckTime");
		this.HideBattleUI();
		
		print("Level Win !!!!!!!");
		
		// Decided only once; repeat calls reuse the first delegate and the same KO object.
		if (this.onFinishAnimDelegate == null)
		{
			if (scriptDBManager.m_BattleDB.curScene == BattleDB.SceneType.Faery)
			{
				this.onFinishAnimDelegate = ShowWinSettleUI;
			}
			else 
			{
				// Outside Faery, the win is reported by handing BattleDB's result callback to the
				// KO animation as its finish action.
				this.scriptDBManager.OnLevelWasLoaded(1);
				scriptDBManager.m_BattleDB.battleResult = (int)BattleDB.EM_BattleResult.WIN;
				
				this.onFinishAnimDelegate = scriptDBManager.m_BattleDB.onResultCallBack;
			}
		}
		
		if (this.m_BossAnimObj == null)
		{
			this.m_BossAnimObj = (GameObject)Instantiate(Resources.Load("GuanqiaOhter/KO_Boss_Pre"));
			this.m_BossAnimObj.transform.parent = transform;
			this.m_BossAnimObj.transform.localScale = new Vector3(1,1,1);
			this.m_BossAnimObj.transform.localPosition = new Vector3(0,0,-500);
		}
		
		// Three stars by default; only Faery scores can lower it.
		starCount = 3;
		
		if (scriptDBManager.m_BattleDB.curScene == BattleDB.SceneType.Faery)
		{	
			StoryObstacleConfigDB.ChildObstacleConfigBasic obstacle = scriptDBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo();
			
			// Survivors as a percentage; for example, 7 of 10 alive gives 70. With thresholds of
			// 60 and 80, that is below m_Star3Score but not m_Star2Score, so two stars.
			this.score = (int)(((float)playerSurviveCount/(float)playerAllCount)*100);
			
			Debug.Log("F_Invoke<ShowWinResultUI>(score = " + score + ")");
			
			if (score < obstacle.m_Star2Score)
			{
				starCount = 1;
			}
			else if (score < obstacle.m_Star3Score)
			{
				starCount = 2;
			}
			
			Debug.LogWarning ("KOBossEffectMgr(starCount)="+starCount);
		}
		
		KOBossEffectMgr nKOBossEffectMgr = m_BossAnimObj.GetComponent <KOBossEffectMgr> ();
		nKOBossEffectMgr.PlayAnimate(starCount, onFinishAnimDelegate);
		
		if (scriptDBManager.m_BattleDB.curScene != BattleDB.SceneType.Faery)
		{
			// Non-Faery wins hide the star row, the grandparent of the first star.
			nKOBossEffectMgr.stars[0].transform.parent.parent.gameObject.SetActive (false);
		}
		
		soundMgr.F_CeleEff(music_CeleEffect.Celebrate_GuanQia);
		
		int chapter = scriptDBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentChapter();
		int obstacleId = scriptDBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId();
	}

	private void ShowWinSettleUI()
	{
		// The null check makes the panel, server post and StepFinishBigLevel happen only once per
		// battle.
		if (this.m_SettleAccountsObj == null)
		{
			this.m_SettleAccountsObj = (GameObject)Instantiate(Resources.Load("GuanqiaOhter/05ResultUI"));
			this.m_SettleAccountsObj.transform.parent = transform;
			this.m_SettleAccountsObj.transform.localScale = new Vector3(1, 1, 1);
			this.m_SettleAccountsObj.transform.localPosition = new Vector3(0, 0, -600);
			
			ResultUIMgr curScript_resultUIMgr = m_SettleAccountsObj.GetComponent<ResultUIMgr>();
			curScript_resultUIMgr.ShowWinUI(this);
			
			this.SetInfoWin(curScript_resultUIMgr);
			
			if (this.onResultResponse == null)
			{
				this.onResultResponse = GetFightResultCallFun;
			}
			Debug.LogWarning ("根据星级评价 = "+starCount);

			// Sends the obstacle id, the "card count,boss card count" string, the stars and the
			// coins parsed from coinLabel. coinLabel holds text written by ShowCoinCountLabel.
			this.scriptDBManager.m_StoryObstacleDB.GetFightResultToServer (scriptDBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId(), 
			                                                               this.transform.parent.GetComponentInChildren<BattleManager>().GetCardNum() + "," +this.transform.parent.GetComponentInChildren<BattleManager>().GetCardNumByBoss(), 
			                                                               starCount, int.Parse(coinLabel.text), this.onResultResponse, false);

			scriptDBManager.m_ConfigDB.m_StoryObstacleConfigDB.StepFinishBigLevel();
		}
		
		Trashcan.trash();
	}
	
	private void GetFightResultCallFun()
	{
		nGetFightResultSuccess = true;
	}
	
	/// <summary>
	/// Silver reward is the obstacle's base silver plus the coins collected in battle; the zero
	/// argument is passed as given.
	/// </summary>
	private void SetInfoWin(ResultUIMgr _ResultUIMgr)
	{
		string obstacleName = scriptDBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_name;
		int lv = scriptDBManager.m_PlayerDB.F_getPlayerLv();

		int rewardSilver = scriptDBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_rewardSliver + int.Parse(coinLabel.text);
		int rewardExp = scriptDBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrObstacleInfo().m_rewardExperience;
		int extExp = scriptDBManager.m_ConfigDB.m_GameConfig.F_getLimitExp(lv);
		int curExp = scriptDBManager.m_PlayerDB.F_getPlayerExp();
		
		Debug.LogWarning ("Current Lev = "+lv);
		_ResultUIMgr.SetInfo_Win(obstacleName, lv, rewardSilver, rewardExp, curExp, 0, extExp);
	}
	
	private void GetFightResultSuccessFun()
	{
		// On the story map, unlocks the next obstacle by raising the last-obstacle id to current +
		// 1 unless it is already past current.
		if(FairyMapActivity.getInstance()!=null && FairyMapActivity.getInstance().type ==  FairyMapActivity.EM_FairyMapType.STORY)
		{
			if (scriptDBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetLastObstacleId() 
			    <= scriptDBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId())
			{
				scriptDBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_SetLastObstacleId
					(scriptDBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId() + 1);
			}
		}
		
		// Read as pairs of card id and count; for example, [101, 2, 205, 1] yields two 101 cards
		// at index 0 and 1 and one 205 card at index 2.
		List<int> _list = scriptDBManager.m_ConfigDB.m_StoryObstacleConfigDB.m_FightResultCardList;

		int index=0;
		for(int i=0;i<_list.Count;i+=2)
		{
			for(int j=0;j<_list[i+1];j++)
			{
				GameObject _ResultCard=(GameObject)Instantiate(Resources.Load("GuanqiaOhter/ResultCard_Prefab"));
				GameObject _CardPic=_ResultCard.transform.FindChild("ResultCard").gameObject;
				UILabel _text=_ResultCard.GetComponentInChildren<UILabel>();
				
				Debug.Log ("_list[i]___:"+_list[i]);
				//change the picture
				script_AtlasManager.F_ChangeCardAtlas(_CardPic, script_AtlasManager.GetPicPathByCardId(_list[i]), 
				                              AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);

				_text.text = scriptDBManager.GetItemNmaeByCardId(_list[i]);

				if(m_SettleAccountsObj)
				{
					m_SettleAccountsObj.GetComponent<ResultUIMgr>().AddCard(_ResultCard, index);
				}
				index++;
				// Stops after the tenth card (index 0 to 9), including mid-pair.
				if(index > 9) {return;}
			}
		}
	}

	public void ShowBossAssaultEffect(CustomDelegate.AppDelegate func)
	{
		// The boss intro plays at normal speed; switcher records that 2x must be restored
		// afterwards.
		if (Time.timeScale == 2f)
		{
			Time.timeScale = 1;
			switcher = true;
		}

		// While a previous effect object still exists, the call does nothing and func is not
		// stored.
		if (nBossAppearObj == null) {
			nBossAppearObj = (GameObject)Instantiate (Resources.Load ("GuanqiaOhter/BossAppear_Eff"));
			nBossAppearObj.transform.parent = transform;
			nBossAppearObj.transform.localPosition = Vector3.zero;
			nBossAppearObj.transform.localScale = new Vector3(1.8f, 1.8f, 1);
			nBossAppearObj.GetComponent<AnimationSequence> ().go = this.gameObject;
			TweenSequence seq=nBossAppearObj.GetComponent<AnimationSequence> ().Animats [2].GetComponent<TweenSequence> ();
			seq.SetFinishedDo (ShowBoss);
			// func travels on the third animation's TweenSequence and is read back in ShowBoss
			// with getObject.
			seq.createMessage (func);
		}
	}
	void ShowBoss(TweenSequence t)
	{
		if (switcher) {
			Time.timeScale = 2;
			switcher = false;
		}
		if (nBossAppearObj) {
			Destroy(nBossAppearObj);
		}
		// Anything stored that is not an AppDelegate is ignored.
		CustomDelegate.AppDelegate _delegate=t.getObject()as CustomDelegate.AppDelegate;
		if (_delegate != null) {
			_delegate ();
		}
	}
	public void ShowItemCountLabel(int count)
	{
		this.itemLabel.text = count.ToString();
	}

	public void ShowCoinCountLabel(int count)
	{
		this.coinLabel.text = count.ToString();
	}

	public void OnClickSpeedChangeButton()
	{
		// Below level 30 the toggle only shows a tip and the speed stays unchanged.
		if (scriptDBManager.m_PlayerDB.F_getPlayerLv() < 30)
        {//敬请期待
			scriptDBManager.n_InitTipsManager.F_InitTipsPanel();
			scriptDBManager.n_InitTipsManager.F_InitTips(scriptDBManager.n_TipsPrefab, speedIconStrings[2], -70, false, null);
			return;
		}
		this.switchSpeed = !this.switchSpeed;
		Time.timeScale = this.switchSpeed ? 2f : 1f;
		this.speedIcon.spriteName = this.switchSpeed ? "X2" : "X1";
		this.speedStatus.spriteName = this.switchSpeed ? "open" : "close";
		// Saved so that Start can restore the chosen speed in the next battle.
		PlayerPrefs.SetFloat("Time.timeScale", Time.timeScale);
	}

	public void HideBattleUI()
	{	
		this.UILayer.gameObject.SetActive(false);
	}	
	
	public void HideAllMonster(List<BattleManager.MonstObjStruct> nMyList, List<BattleManager.MonstObjStruct> nOpponentList)
	{
	}
	
	public void OnBackLastPanel(AlertMgr.EM_AlertRetVal notify, int type)
	{
		Debug.LogWarning("Invoke Method<BackLastPanel> !");

		// Looked up by tag once and then cached.
		if (this.script_GuanQiaCEOMgr == null)
		{
			this.script_GuanQiaCEOMgr = GameObject.FindGameObjectWithTag("GuanQiaCEO").GetComponent<GuanQiaCEOMgr>();
		}
		
		//战斗失败或者放弃战斗再或者放弃首刷时, 进行副本的战斗结果发送. 这里需要传给服务器0 0 0 (失败)
		if (notify == AlertMgr.EM_AlertRetVal.True || 
		    notify == AlertMgr.EM_AlertRetVal.Confirm || 
		    notify == AlertMgr.EM_AlertRetVal.OK || 
		    notify == AlertMgr.EM_AlertRetVal.forgo) 
		{
			scriptDBManager.m_StoryObstacleDB.GetFightResultToServer (scriptDBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId(),
			                                                          "0,0",
			                                                          0, 0, null, true);
		} 
		else 
		{
			// Any other alert answer sends no result and asks for the full new-feature list.
			NewFeaturesInspector.NewInstance().RequestNewFeatureIDList(NewFeaturesInspector.ReqType.AllFeature, null);
		}

		if(FairyMapActivity.getInstance()!=null)
			FairyMapActivity.getInstance().keepLevels = true;
		
		// Returns to the previous panel and reloads level state; type then optionally jumps to a
		// bottom-bar tab.
		script_GuanQiaCEOMgr.OnBackLastPanel();
		scriptDBManager.OnLevelWasLoaded(1);

		if (type == 1)
		{//强化
			UnderBar_ScrollMgr.getInstance().Click_QIangHua();
		}
		else if (type == 2)
		{//商城
			UnderBar_ScrollMgr.getInstance().Click_ShangChen();
		}
	}

	public void OnPlayerCloudEnter()
	{
		NSpriteAnimation[] nAnimations = playerCloud.GetComponentsInChildren<NSpriteAnimation> ();
		for (int i = 0; i < nAnimations.Length; ++i) { 
			nAnimations[i].PlayAnimation("CloudDisappear", 1, false);	
		}
	}

	public void OnEnemyCloudEnter()
	{
		NSpriteAnimation[] nAnimations = enemyCloud.GetComponentsInChildren<NSpriteAnimation> ();
		for (int i = 0; i < nAnimations.Length; ++i) { 
			nAnimations[i].PlayAnimation("CloudDisappear2", 1, false);	
		}
	}

	/// <summary>
	/// m_CaptainBtnDict exists only after ShowCaptainSkillBtnsPanel has run, so this needs the
	/// start banner to have finished.
	/// </summary>
	public void NotifyCaptainDead(int slot)
	{
		if (this.m_CaptainBtnDict.ContainsKey(slot))
		{
			this.m_CaptainBtnDict[slot].SendMessage("SetCaptainDead");
		}
	}

	private void ShowCaptainSkillBtnsPanel()
	{
		int index = 0;
		
		this.m_CaptainBtnDict = new Dictionary<int, GameObject>();
		
		// Computed before the loop so own-captain buttons use the longer 2-second appear time when
		// a friend card will follow.
		showFriend = scriptDBManager.m_StoryObstacleDB.CurrentFriend != null 
					&& !scriptDBManager.m_BattleDB.battleMode.Equals("PVP");
		
		print("(^o^)/~ Self Skill !!! " + scriptDBManager.m_BattleDB.myPlayerData[1].captainSkillID);
		
		for (int i=0; i<scriptDBManager.m_FormationDB.F_GetOnFormationDataCount().n_FormationCaptains.Length; i++)
		{
			int key = scriptDBManager.m_FormationDB.F_GetOnFormationDataCount().n_FormationCaptains[i];
			
			Debug.Log ("captain slot = "+key);
			
			// A slot gets a button only if it has battle data and a positive captain skill id.
			if (this.scriptDBManager.m_BattleDB.myPlayerData.ContainsKey(key)
				&& this.scriptDBManager.m_BattleDB.myPlayerData[key].captainSkillID > 0)
			{
				Debug.Log ("do slot = "+key);
				GameObject obj = InstantiateTool.InstantiateByPrefab(this.captainBtn_Prefab,
				                                                     this.captainBtnsLayer,
				                                                     Vector3.one,
				                                                     Vector3.zero + this.btnDistance * index,
				                                                     false);
				float appearT = this.showFriend ? 2.0f : 0.2f;
			
				obj.GetComponent<CaptainSkillButton>().Init(this.scriptDBManager.m_BattleDB.myPlayerData[key], 
				                                            this.scriptDBManager.m_BattleDB.battleMode.Equals("PVP"),
				                                            appearT);
				this.m_CaptainBtnDict.Add(key, obj);
				
				index ++;
			}
		}
		
		if (this.scriptDBManager.m_StoryObstacleDB.CurrentFriend != null && 
		    !this.scriptDBManager.m_BattleDB.battleMode.Equals("PVP")&&
		    scriptDBManager.m_BattleDB.myPlayerData.ContainsKey((int)BattleDB.EM_SelfObjSlot.FRIEND_CARD))
		{
			print("( ^o^)ノ Friend Skill !!! " + scriptDBManager.m_BattleDB.myPlayerData[(int)BattleDB.EM_SelfObjSlot.FRIEND_CARD].captainSkillID);
			// Set to true here, so the friend button always appears after 2 seconds.
			showFriend = true;
			
			if (this.scriptDBManager.m_BattleDB.myPlayerData[(int)BattleDB.EM_SelfObjSlot.FRIEND_CARD].captainSkillID > 0)
			{
				float appearT = this.showFriend ? 2.0f : 0.2f;
				
				GameObject obj = InstantiateTool.InstantiateByPrefab(this.captainBtn_Prefab,
				                                                     this.captainBtnsLayer,
				                                                     Vector3.one,
				                                                     Vector3.zero + this.btnDistance * index,
				                                                     false);
				
				obj.GetComponent<CaptainSkillButton>().Init(this.scriptDBManager.m_BattleDB.myPlayerData[(int)BattleDB.EM_SelfObjSlot.FRIEND_CARD], false, appearT);
				this.m_CaptainBtnDict.Add((int)BattleDB.EM_SelfObjSlot.FRIEND_CARD, obj);
				
				index ++;
			}
		}
		
		Vector3 pos = this.captainBtnsLayer.transform.localPosition;
		if (index > 0)
		{
			// Moves the row left by half its total span to centre it; for example, 3 buttons with
			// btnDistance.x = 100 shift it by 100.
			this.captainBtnsLayer.transform.localPosition = new Vector3(pos.x - this.btnDistance.x/2 * (index-1),
			                                                            pos.y, 
			                                                            pos.z);
		}
		
		Vector3 scale = mask.transform.localScale;
		// Mask width grows 80 per button from 80 at one button; for example, 2 buttons give 480 -
		// 3*80 = 240.
		mask.transform.localScale = new Vector3(480f - (5 - index)*80f, scale.y, scale.z);
		
		if (index == 0)
		{
			this.mask.enabled = false;
		}
		else {
			this.mask.enabled = true;
		}
		
	}

	#region Event
	void Start()
	{
		soundMgr = GameObject.FindGameObjectWithTag("NetManager"). GetComponent <GameSoundManager>();	
		
		this.scriptDBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		script_AtlasManager = getInstance().scriptDBManager.GetComponent<AtlasManager>();
		
		// Clears the static skill cache so no state carries over from a previous battle.
		if(CaptainSkillButton.skillCache!=null)
			CaptainSkillButton.skillCache.Clear();

		if (!this.scriptDBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingSound))
		{
			NSpriteAnimation.animatVolume = 0f;
		}
		else 
		{
			NSpriteAnimation.animatVolume = 1f;
		}

		// Players at level 30 or above get their saved speed back; PlayerPrefs returns 0 for a
		// missing key, and that keeps the current scale.
		if (this.scriptDBManager.m_PlayerDB.F_getPlayerLv() >= 30)
		{
			float speed = PlayerPrefs.GetFloat("Time.timeScale");
			Time.timeScale = speed > 0 ? speed : Time.timeScale;
			this.speedIcon.spriteName = Time.timeScale == 2f ? "X2" : "X1";
			switchSpeed = Time.timeScale == 2f ? true : false;
			this.speedStatus.spriteName = switchSpeed ? "open" : "close";
		}
		else
		{
			// Lower levels are forced to 1x and the saved value is overwritten.
			PlayerPrefs.SetFloat("Time.timeScale", 1f);
			Time.timeScale = 1f;
			this.speedIcon.spriteName = "X1";
			switchSpeed = false;
			this.speedStatus.spriteName = "close";
		}
		this.playerCloud.gameObject.SetActive(true);
		// Blocks skill input until the start banner finishes.
		this.skillBtnRefuser.enabled = true;
		this.mask.enabled = false;
	}

	void Update()
	{
		// Clears the flag before the call so the reward cards are built once per server success.
		if(nGetFightResultSuccess)
		{
			nGetFightResultSuccess = false;
			this.GetFightResultSuccessFun();
		}
	}

	void OnDisable()
	{
		// Restores normal speed so it does not persist into other scenes, then destroys this UI's
		// GameObject.
		Time.timeScale = 1f;
		Destroy(this.gameObject);
		Trashcan.trash();
	}
	#endregion
}
