/*
 * Runs the fight presentation as a step machine on n_step, driven from Update. Steps with a branch
 * do their work and move on, some after a Time.fixedTime wait; steps without one (-1, 3, 5, 7, 9,
 * 14 and 17) wait until setMamagerNextStep is called, as BlinkDisappear and LordPKBlink do when
 * their animations end. The sequence reveals the six cards, runs random duels for the first and
 * third pairs with stamps, brings in and moves both lords, stamps the middle pair from
 * Anim_Fighting, then picks music and a result alert.
 */
using UnityEngine;

public class MoveAndDisappearCtrl : MonoBehaviour {

	public FightingAllViewCtrl Anim_Fighting;
	
	public GameObject Player01;
	public GameObject Player02;
	public GameObject Player03;
	public GameObject Opponent01;
	public GameObject Opponent02;
	public GameObject Opponent03;
	
	public GameObject Stamp01;
	public GameObject Stamp02;
	public GameObject Stamp03;
	
	public GameObject Stamp_AnimMgr01;
	public GameObject Stamp_AnimMgr02;
	public GameObject Stamp_AnimMgr03;
	
	/// <summary>
	/// Starts at -1 so Update does nothing until a caller moves it to 0 through setMamagerNextStep.
	/// </summary>
	int n_step = -1;
	
	public GameObject PlayerLord;
	public GameObject OpponentLord;
	
	/// <summary>
	/// Fixed-time stamp taken when a timed step begins; steps 1, 11, 12 and 16 compare
	/// Time.fixedTime against it.
	/// </summary>
	float f_waithTime = 0;
	/// <summary>
	/// Seconds waited in step 11 before the opponent lord appears, and again in step 12 before both
	/// lords are placed.
	/// </summary>
	float f_WaitOpponentApp = 2.0f;
	
	/// <summary>
	/// Seconds waited in step 16, after the middle stamp starts, before the music and result alert
	/// are set.
	/// </summary>
	float f_WaitLastTime = 1.8f;
	
	public GameObject GeneralManager;
	public GameObject ButtonManager;
	
	GameObject m_DBManager;
	AlertMgr m_AlertMgr;//new alert event

	public GameObject Pro_Fighting_HavePic;
	public GameObject Pro_Fighting_UnhavePic;
	public GameObject Pro_CG_UnhavePic;

	public GameObject Pro_CG_ChoicePic;
	public GameObject Pro_ChoiceBox;
	
	public GameObject Pro_Fighting_XianFu;
	public GameObject Pro_Arena_Prefab;
	ControlManager Script_ControlManager;
	//------------------------
	
	bool Is_IfWin = false;
	
	void Start () {
		n_step = -1;
		
		// All six card sprites start hidden and are shown together in step 0.
		Player01.GetComponent<UIFilledSprite>().enabled = false;
		Player02.GetComponent<UIFilledSprite>().enabled = false;
		Player03.GetComponent<UIFilledSprite>().enabled = false;
		Opponent01.GetComponent<UIFilledSprite>().enabled = false;
		Opponent02.GetComponent<UIFilledSprite>().enabled = false;
		Opponent03.GetComponent<UIFilledSprite>().enabled = false;
		
		if(Script_ControlManager == null)
		{
			Script_ControlManager = GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>();
		}
		//-----------------------------------
		
	}
	
	void Update () {
		
		// Step 0 reveals the cards and stamps the time so that step 1 holds them on screen for 0.9
		// seconds before the first duel.
		if(n_step == 0)
		{
			
			Player01.GetComponent<UIFilledSprite>().enabled = true;
			
			Player02.GetComponent<UIFilledSprite>().enabled = true;
			Player03.GetComponent<UIFilledSprite>().enabled = true;
			Opponent01.GetComponent<UIFilledSprite>().enabled = true;
			Opponent02.GetComponent<UIFilledSprite>().enabled = true;
			Opponent03.GetComponent<UIFilledSprite>().enabled = true;
			
			n_step++;
			f_waithTime = Time.fixedTime;
		}
		else if(n_step == 1)
		{
			if(Time.fixedTime - f_waithTime >= 0.9f)
			{
				n_step++;
			}
		}
		else if (n_step == 2)
		{
			// Random.Range with integers excludes the upper bound, so nRandNum is 0 to 99 and the
			// player side wins on 51 to 99, 49 of 100 values; a draw of 73 sets Is_IfWin and
			// passes true to the player card's MoveTo.
			int nRandNum = Random.Range (0, 100);
			
			if(nRandNum > 50)
			{
				Is_IfWin = true;
				Player01.GetComponent<MoveTo>().setPlayAnim(true);
				Opponent01.GetComponent<MoveTo>().setPlayAnim(false);
			}
			else
			{
				Is_IfWin = false;
				Player01.GetComponent<MoveTo>().setPlayAnim(false);
				Opponent01.GetComponent<MoveTo>().setPlayAnim(true);
			}
			
			// Step 3 has no branch, so the sequence waits here until setMamagerNextStep is called.
			n_step++;
		}
		else if (n_step == 4)
		{
			
			
			// Reads the Is_IfWin set in step 2, so the first pair's stamp matches its duel.
			if(Is_IfWin)
			{
				Stamp_AnimMgr01.GetComponent<Stamp_AnimMgr>().F_AnimStart(Stamp_AnimMgr.EM_Result.Win);
			}
			else
			{
				Stamp_AnimMgr01.GetComponent<Stamp_AnimMgr>().F_AnimStart(Stamp_AnimMgr.EM_Result.Lose);
			}
			
			n_step++;
		}
		
		else if (n_step == 6)
		{
			// Same draw as step 2, for the third pair; the second pair gets no random duel.
			int nRandNum = Random.Range (0, 100);
			
			if(nRandNum > 50)
			{
				Is_IfWin = true;
				Player03.GetComponent<MoveTo>().setPlayAnim(true);
				Opponent03.GetComponent<MoveTo>().setPlayAnim(false);
			}
			else
			{
				Is_IfWin = false;
				Player03.GetComponent<MoveTo>().setPlayAnim(false);
				Opponent03.GetComponent<MoveTo>().setPlayAnim(true);
			}
			
			n_step++;
		}
		else if (n_step == 8)
		{
			if(Is_IfWin)
			{
				Stamp_AnimMgr03.GetComponent<Stamp_AnimMgr>().F_AnimStart(Stamp_AnimMgr.EM_Result.Win);
			}
			else
			{
				Stamp_AnimMgr03.GetComponent<Stamp_AnimMgr>().F_AnimStart(Stamp_AnimMgr.EM_Result.Lose);
			}
			n_step++;
		}
		else if (n_step == 10)
		{
			
			// Steps 10 and 11 both call Find_DB before reading fight and config data, because the
			// DBManager object is cached only on first use.
			Find_DB();
			
			// The player lord's line comes from three lookups: the picture id of the first player
			// slot, that card's fight name, then the string id keyed by that name.
			int n_Id = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getShangZhenGnl_PicId(FightingDB.OppType.Player, 0);
			string n_picName = m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(n_Id).fight;
			int n_StrId = m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_GeneralConfig.F_GetTaiCiStrId(n_picName);
			GeneralManager.GetComponent<PlayAnimGeneralManager>().playerLordAppearAnim(n_StrId);
			
			f_waithTime = Time.fixedTime;
			n_step++;
		}
		else if (n_step == 11)
		{
			
			if(Time.fixedTime - f_waithTime >= f_WaitOpponentApp)
			{
				
				Find_DB();
				
				int n_Id = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getShangZhenGnl_PicId(FightingDB.OppType.Opponent, 0);
				// Fallback fight name used when the opponent's picture id has no general card
				// entry, which the null check below detects.
				string n_picName = "53020";
				GeneralConfigDB.generalBase GNL_Info = m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(n_Id);
				if (GNL_Info != null){
					n_picName = GNL_Info.fight;
				}
				
				int n_StrId = m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_GeneralConfig.F_GetTaiCiStrId(n_picName);
				GeneralManager.GetComponent<PlayAnimGeneralManager>().OpponentLordAppearAnim(n_StrId);
				// The dialog background is hidden here and turned back on in step 12 once 0.1
				// seconds have passed.
				GeneralManager.GetComponent<PlayAnimGeneralManager>().setShowOrHitDislog_BG(false);
				f_waithTime = Time.fixedTime;
				n_step++;
			}
		}

		else if (n_step == 12)
		{
			// This test holds on every frame from 0.1 seconds on, so setShowOrHitDislog_BG(true)
			// repeats each frame until the 2-second wait below ends.
			if(Time.fixedTime - f_waithTime >= 0.1f)
			{
				GeneralManager.GetComponent<PlayAnimGeneralManager>().setShowOrHitDislog_BG(true);
			}
			
			if(Time.fixedTime - f_waithTime >= f_WaitOpponentApp)
			{
				// After the full wait both lords are placed at their x position and the dialog
				// background is hidden before the lords start moving in step 13.
				PlayerLord.GetComponent<ObLordAppear>().setLordPostionX();
				OpponentLord.GetComponent<ObLordAppear>().setLordPostionX();
				GeneralManager.GetComponent<PlayAnimGeneralManager>().hideDislogBG();
				n_step++;
			}
		}
		else if (n_step == 13)
		{
			// Whichever LordMoveTo moves right triggers LordPKBlink, whose end of fade calls
			// setMamagerNextStep and so leaves the waiting step 14.
			PlayerLord.GetComponent<LordMoveTo>().setPlayAnim();
			OpponentLord.GetComponent<LordMoveTo>().setPlayAnim();
			this.ButtonManager.GetComponent<ButtonManager>().setBtnJumpAnimShow(false);
			n_step++;
		}
		else if (n_step == 15)
		{
			// Card objects may have been destroyed by now (BlinkDisappear destroys its own
			// object), and Unity's null test on a GameObject is true for destroyed objects, so
			// each one is checked before its sprite is shown again.
			if(Player01 != null)
			{
				Player01.GetComponent<UIFilledSprite>().enabled = true;
			}
			if(Player02 != null)
			{
				Player02.GetComponent<UIFilledSprite>().enabled = true;
			}
			if(Player03 != null)
			{
				Player03.GetComponent<UIFilledSprite>().enabled = true;
			}
			if(Opponent01 != null)
			{
				Opponent01.GetComponent<UIFilledSprite>().enabled = true;
			}
			if(Opponent02 != null)
			{
				Opponent02.GetComponent<UIFilledSprite>().enabled = true;
			}
			if(Opponent03 != null)
			{
				Opponent03.GetComponent<UIFilledSprite>().enabled = true;
			}
			
			// The middle stamp uses the result parsed by FightingAllViewCtrl.F_ShowAlert rather
			// than a random draw.
			if(Anim_Fighting.F_getIsWin())
			{
				Stamp_AnimMgr02.GetComponent<Stamp_AnimMgr>().F_AnimStart(Stamp_AnimMgr.EM_Result.Win);
			}
			else
			{
				Stamp_AnimMgr02.GetComponent<Stamp_AnimMgr>().F_AnimStart(Stamp_AnimMgr.EM_Result.Lose);
			}
			
			f_waithTime = Time.fixedTime;
			n_step++;
		}
		else if(n_step == 16)		//*		Fight End Action
		{
			// BossMode "0" selects the normal game music; any other value, including the default
			// "-1" passed to F_GetGlobalVal, selects the boss music.
			if(Time.fixedTime - f_waithTime >= f_WaitLastTime)
			{
				//*		Set Background Music
				if(GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().F_GetGlobalVal(EM_GlobalKey.BossMode, "-1") == "0")//Normal
				{
					GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>().F_setBGMusic(GameSoundManager.EM_BGMusic.gameBG);
				}
				else
				{
					GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>().F_setBGMusic(GameSoundManager.EM_BGMusic.BossBG);
				}
				
				//new alert event
				GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK);
				
				// XianFu_XT picks the outcome mainly by the ControlManager button type, other
				// scenes by scene name; in both chains the first matching branch wins, and a boss
				// checkpoint (Chuanguan type here, ChuanGuan scene below) shows no alert at all.
				if(Application.loadedLevelName == "XianFu_XT")
				{
					if(Script_ControlManager.mGshowBtn_type == UnderBarNew_BtnMgr.showBtn_type.XianFu)
					{
						GameObject.FindGameObjectWithTag("EventManager").GetComponent<GDelegateManager>().CallFun_BossFightEnd();
					}
					else if(Script_ControlManager.mGshowBtn_type == UnderBarNew_BtnMgr.showBtn_type.Chuanguan && 
								GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FightingDB.F_getResult_CheckPoint_IsBoss()>=1)
					{
					}
					else if(GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FightingDB.F_getResult_CNumber() > 0 && Application.loadedLevelName != "FirstPowerUpFight")
					{
						// A positive F_getResult_CNumber shows the picture reward alert, except in
						// FirstPowerUpFight, which falls through to the guide branch further down.
						GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_Fighting_HavePic);
						Debug.Log("_____1_____");
						F_SetBeginnerGuideStep();
					}
					else if(Script_ControlManager.mGshowBtn_type == UnderBarNew_BtnMgr.showBtn_type.Duobao && 
								GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FightingDB.F_getResult_CNumber() <= 0)
					{
						//set to new alert event
						GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_Fighting_UnhavePic);
						
					}
					else
					{
						// FirstPowerUpFight shows no alert: it sets the beginner guide to step Six
						// when the boss was not killed and to Eighteen when it was.
						if(Application.loadedLevelName == "FirstPowerUpFight")//For BeginnerGuide
						{
							FirstPowerUpFightUIManager m_FirstPowerUpFightUIManager = GameObject.FindGameObjectWithTag("DataManager")
																						.GetComponent<FirstPowerUpFightUIManager>();
							if (m_FirstPowerUpFightUIManager.F_GetKilledBossResult() == false)
							{
								m_FirstPowerUpFightUIManager.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Six);
							}else if (m_FirstPowerUpFightUIManager.F_GetKilledBossResult() == true)
							{
								m_FirstPowerUpFightUIManager.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Eighteen);
							}
						}
						else
						{
							UnityEngine.Debug.LogWarning("F_ShowAlert = ResultUI");
							// A fight entered from anywhere but the arena gets the plain result
							// alert; an arena fight gets the arena prefab.
							if(GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FightingDB.n_loginfightScenePath != FightingDB.Em_LoginFightScenePath.Arena)
							{
								//set to new alert event
								GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_CG_UnhavePic);
							}
							else
							{
								//Alert being killed a player in Arenascene
								GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_Arena_Prefab);
							}
						}

						F_SetBeginnerGuideStep();
					}

				}
				else
				{
					if(Application.loadedLevelName == "ChuanGuan" && GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FightingDB.F_getResult_CheckPoint_IsBoss()>=1)
					{
						
					}
					else if(GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FightingDB.F_getResult_CNumber() > 0 && Application.loadedLevelName != "FirstPowerUpFight")
					{
						GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_Fighting_HavePic);
						Debug.Log("_____1CAO_____");
						F_SetBeginnerGuideStep();
					}
					else if(Application.loadedLevelName == "DuoBao_XT" && GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FightingDB.F_getResult_CNumber() <= 0)
					{
						//set to new alert event
						GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_Fighting_UnhavePic);
						
					}
					else if(Application.loadedLevelName == "AnimAndMusic_test")
					{
						GameObject.FindGameObjectWithTag("EventManager").GetComponent<GDelegateManager>().CallFun_BossFightEnd();
					}
					else
					{
						if(Application.loadedLevelName == "FirstPowerUpFight")//For BeginnerGuide
						{
							FirstPowerUpFightUIManager m_FirstPowerUpFightUIManager = GameObject.FindGameObjectWithTag("DataManager")
																						.GetComponent<FirstPowerUpFightUIManager>();
							if (m_FirstPowerUpFightUIManager.F_GetKilledBossResult() == false)
							{
								m_FirstPowerUpFightUIManager.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Six);
							}else if (m_FirstPowerUpFightUIManager.F_GetKilledBossResult() == true)
							{
								m_FirstPowerUpFightUIManager.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Eighteen);
							}
						}
						else if (Application.loadedLevelName == "FirstChallengeLevelGuide")
						{
							//set to new alert event
							GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_CG_UnhavePic);
							
							// The shown alert is found by Unity's default "(Clone)" name, and
							// fixed experience 15 and gold 35 are written into it.
							GameObject.Find("Pro_CG_UnhavePic(Clone)").GetComponent<Pro_CG_UnhavePic>().F_SetExpAndGold(15,35);
						}
						else	//General ResultUI
						{
							
							// The general result reads the crusade reward: a GetRW_cNumber of zero
							// or less selects the alert without pictures, otherwise the picture
							// alert gets count, experience and gold; each instance is found by
							// clone name and left alone if none exists.
							FirstDB.Crusade m_Crusade = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FirstDB.F_get_Crusade();
							if(m_Crusade.GetRW_cNumber <= 0)
							{
								GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_CG_UnhavePic);
								if(GameObject.Find("Pro_CG_UnhavePic(Clone)")!=null)
								{
									GameObject Pro_CG_UnhavePic_Lable = GameObject.Find("Pro_CG_UnhavePic(Clone)");
									Pro_CG_UnhavePic_Lable.GetComponent<Pro_CG_UnhavePic>().F_SetExpAndGold(m_Crusade.GetRW_EXP,m_Crusade.GetRW_Gold);
								}
							}
							else
							{
								GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_Fighting_HavePic);
								if(GameObject.Find("Pro_Fighting_HavePic(Clone)")!=null)
								{
									GameObject Pro_Fighting_HavePic_Lable = GameObject.Find("Pro_Fighting_HavePic(Clone)");
									Pro_Fighting_HavePic_Lable.GetComponent<PriReward_Fight_Lable>().F_Set_Pic_Exp_Gold(m_Crusade.GetRW_cNumber,m_Crusade.GetRW_EXP,m_Crusade.GetRW_Gold);
								}
							}
						}

						F_SetBeginnerGuideStep();

					}
				}

				// Step 17 has no branch, so after the alert the machine stays idle unless
				// setMamagerNextStep is called again.
				n_step++;
			}
		}
	}
	
	/// <summary>
	/// Each call advances n_step by exactly one, whatever step the machine is in, so the animation
	/// scripts use it to release a waiting step.
	/// </summary>
	public void setMamagerNextStep()
	{
		n_step++;
	}
	
	/// <summary>
	/// Looks up the DBManager object and the AlertMgr by tag only while each field is still null,
	/// then reuses the cached value.
	/// </summary>
	void Find_DB()
	{
		if(m_DBManager == null)
		{
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
		}
		
		//Find Alert event
		if(m_AlertMgr == null)
		{
			m_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}
	}
	
	//For BeginnerGuide
	void F_SetBeginnerGuideStep()
	{
		// Does nothing without a DataManager object; a FirstCursade panel, if present, is set to
		// step Five, while a FirstChallengeLevelGuide panel moves Six to Seven or Ten to Eleven
		// and stays as it is at any other step.
		if(GameObject.FindGameObjectWithTag("DataManager") != null)
		{
			FirstCursade_UIPanelManager UIPanelManager = GameObject.FindGameObjectWithTag("DataManager").GetComponent<FirstCursade_UIPanelManager>();
			if(UIPanelManager!=null)
			{
				UIPanelManager.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Five);
			}
			
			FirstChallengeLevelGuide_UIPanelManager FirstChallengeLevelGuide_UIPanelManager 
				= GameObject.FindGameObjectWithTag("DataManager").GetComponent<FirstChallengeLevelGuide_UIPanelManager>();
			if(FirstChallengeLevelGuide_UIPanelManager!=null)
			{
				if (FirstChallengeLevelGuide_UIPanelManager.F_GetGameGuideStep()==BeginnerGuideDataType.BeginnerGuideStep.Six)
				{
					FirstChallengeLevelGuide_UIPanelManager.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Seven);
				}
				else if (FirstChallengeLevelGuide_UIPanelManager.F_GetGameGuideStep()==BeginnerGuideDataType.BeginnerGuideStep.Ten)
				{
					FirstChallengeLevelGuide_UIPanelManager.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Eleven);
				}
			}
		}
	}
}
