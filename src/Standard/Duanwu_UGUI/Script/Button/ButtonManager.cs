/*
 * Handles the buttons shown after a fight. JumpAnim sets the background music and the alert return
 * value. It then chooses which result prefab AlertMgr shows, based on the loaded scene, the cached
 * ControlManager button type and the fighting DB results, and most branches then advance the
 * beginner guide. The remaining methods toggle the under bar and the strength-comparison panels.
 * Start caches the ControlManager that JumpAnim reads in the XianFu_XT scene, so Start must run
 * before that branch is used.
 */
using UnityEngine;

public class ButtonManager : MonoBehaviour
{

	public GameObject Under_bar;
	public GameObject Btn_JumpAnim;
	public GameObject Pro_ComfirmBox_Win_Taofa;
	public GameObject Pro_ComfirmBox_Win_Duobao;
	public GameObject Pro_ComfirmBox_Lost;
	public GameObject pro_CompStrength;
	public GameObject FightingView;

	public GameObject Pro_Fighting_HavePic;
	public GameObject Pro_Fighting_UnhavePic;
	public GameObject Pro_CG_UnhavePic;
	public GameObject Pro_CG_ChoicePic;
	public GameObject Pro_ChoiceBox;

	public GameObject Pro_Fighting_XianFu;

	public GameObject Pro_Arena_Prefab;

	private ControlManager Script_ControlManager;

	// Use this for initialization
	void Start ()
	{
		// The under bar starts hidden, and setUnderBarShow is the shown way to bring it back.
		Under_bar.SetActiveRecursively(false);
		
		if(Script_ControlManager == null)
		{
			// The ControlManager is looked up by tag once and kept for JumpAnim.
			Script_ControlManager = GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>();
		}
	}

	// Update is called once per frame
	void Update ()
	{

	}

	public void JumpAnim()
	{
		// The lookup defaults to "-1". Only "0" selects the normal game music, and any other
		// value, including the default, plays the boss music.
		string str_BossMode = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().F_GetGlobalVal(EM_GlobalKey.BossMode,"-1");

		if(str_BossMode == "0")
		{
            GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>().F_setBGMusic(GameSoundManager.EM_BGMusic.gameBG);
		}
		else
		{
			GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>().F_setBGMusic(GameSoundManager.EM_BGMusic.BossBG);
		}

		// The pending alert is answered OK before any result popup is chosen.
		GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK,string.Empty);

		if (Application.loadedLevelName == "XianFu_XT")
        {
            // In XianFu_XT with the XianFu button type, the boss fight ends through the delegate
            // manager. No popup is shown and the guide is not advanced.
            if (Script_ControlManager.mGshowBtn_type == UnderBarNew_BtnMgr.showBtn_type.XianFu)
            {
				GameObject.FindGameObjectWithTag("EventManager").GetComponent<GDelegateManager>().CallFun_BossFightEnd();
            }
            else
            {
                // A positive result count shows the with-picture result popup and then advances
                // the guide.
                if (GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FightingDB.F_getResult_CNumber() > 0 && Application.loadedLevelName != "FirstPowerUpFight")
                {
                    GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_Fighting_HavePic, string.Empty, null, string.Empty, string.Empty);

					F_SetBeginnerGuideStep();
                }
                else
                {
                    // The Duobao button type with no result count shows the no-picture popup and
                    // does not advance the guide.
                    if (Script_ControlManager.mGshowBtn_type == UnderBarNew_BtnMgr.showBtn_type.Duobao && GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FightingDB.F_getResult_CNumber() <= 0)
                    {
                        GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_Fighting_UnhavePic, string.Empty, null, string.Empty, string.Empty);
                    }
                    else
                    {
					    if (Application.loadedLevelName == "FirstPowerUpFight")
						{
							FirstPowerUpFightUIManager _UIMgr = GameObject.FindGameObjectWithTag("DataManager").GetComponent<FirstPowerUpFightUIManager>();
							if(!_UIMgr.F_GetKilledBossResult())
							{
								_UIMgr.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Six);
							}
							else
							{
								_UIMgr.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Eighteen);
							}
						}
						else
						{
		                    Debug.LogWarning("F_ShowAlert = ResultUI");
							// A fight entered from the Arena gets the arena result prefab, and
							// every other entry path gets the CG popup.
							if(GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FightingDB.n_loginfightScenePath != FightingDB.Em_LoginFightScenePath.Arena)
							{
								GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_CG_UnhavePic, string.Empty, null, string.Empty, string.Empty);
							}
							else
							{
								GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_Arena_Prefab, string.Empty, null, string.Empty, string.Empty);
							}
                        }

						F_SetBeginnerGuideStep();
                    }
                }
            }
        }
        else
        {   
			// In ChuanGuan, a boss checkpoint result of 1 or more returns here. The music and
			// alert value are already set, but no popup is shown.
			if(Application.loadedLevelName == "ChuanGuan" && GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FightingDB.F_getResult_CheckPoint_IsBoss() >= 1)
			{
				return ;
			}
			else
			{
				if (GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FightingDB.F_getResult_CNumber() > 0 && Application.loadedLevelName != "FirstPowerUpFight")
                {
                    GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_Fighting_HavePic, string.Empty, null, string.Empty, string.Empty);

					F_SetBeginnerGuideStep();
                }
                else
                {
                    // DuoBao_XT with no result count shows the no-picture popup without a guide
                    // step.
                    if (Application.loadedLevelName == "DuoBao_XT" && GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FightingDB.F_getResult_CNumber() <= 0)
                    {
                        GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_Fighting_UnhavePic, string.Empty, null, string.Empty, string.Empty);
                    }
                    else 
					{
						// The AnimAndMusic_test scene ends the boss fight through the delegate
						// manager, with no popup and no guide step.
						if(Application.loadedLevelName == "AnimAndMusic_test")
						{
							GameObject.FindGameObjectWithTag("EventManager").GetComponent<GDelegateManager>().CallFun_BossFightEnd();
						}
                        else
                        {
						    // The power-up tutorial fight moves to guide step Six if the boss was
						    // not killed and to Eighteen if it was.
						    if (Application.loadedLevelName == "FirstPowerUpFight")
						    {
							    FirstPowerUpFightUIManager _UIMgr = GameObject.FindGameObjectWithTag("DataManager").GetComponent<FirstPowerUpFightUIManager>();
							    if(!_UIMgr.F_GetKilledBossResult())
							    {
								    _UIMgr.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Six);
							    }
							    else
							    {
								    _UIMgr.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Eighteen);
							    }
						    }

						    else if (Application.loadedLevelName == "FirstCrusade")
						    {
							    FirstDB.Crusade _Crusade = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FirstDB.F_get_Crusade();
								// First crusade: a zero or negative reward count shows the CG
								// popup with exp and gold. Otherwise the with-picture popup is
								// shown with count, exp and gold.
								if(_Crusade.GetRW_cNumber <= 0)
							    {
								    GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_CG_UnhavePic, string.Empty, null, string.Empty, string.Empty);
    								// The popup is found by the name Unity gives an instantiated
    								// copy of the prefab. The values are written only if that copy
    								// exists.
    								if(GameObject.Find("Pro_CG_UnhavePic(Clone)") != null)
	    							{
		    							GameObject Pro_CG_UnhavePic_Clone = GameObject.Find("Pro_CG_UnhavePic(Clone)");
			    						Pro_CG_UnhavePic_Clone.GetComponent<Pro_CG_UnhavePic>().F_SetExpAndGold(_Crusade.GetRW_EXP,_Crusade.GetRW_Gold);
				    				}
                                }
							    else
							    {
								    GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_Fighting_HavePic, string.Empty, null, string.Empty, string.Empty);
								    if(GameObject.Find("Pro_Fighting_HavePic(Clone)") != null)
								    {
									    GameObject Pro_Fighting_HavePic_Clone = GameObject.Find("Pro_Fighting_HavePic(Clone)");
									    Pro_Fighting_HavePic_Clone.GetComponent<PriReward_Fight_Lable>().F_Set_Pic_Exp_Gold(_Crusade.GetRW_cNumber,_Crusade.GetRW_EXP,_Crusade.GetRW_Gold);
								    }
							    }

                            }

							else if (Application.loadedLevelName == "FirstChallengeLevelGuide")
							{
								GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_CG_UnhavePic, string.Empty, null, string.Empty, string.Empty);
								// The first challenge-level guide always writes a reward of 15 exp
								// and 35 gold into the popup.
								GameObject.Find("Pro_CG_UnhavePic(Clone)").GetComponent<Pro_CG_UnhavePic>().F_SetExpAndGold(15,35);
							}

							else 
							{
								GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pro_CG_UnhavePic, string.Empty, null, string.Empty, string.Empty);
							}

							// Runs after whichever popup or guide step the branches above chose.
							F_SetBeginnerGuideStep();
                        }
                    }
                }
            }
        }
	}
	
	public void FightingGoOn()
	{
			print("FightingGoOn");
	}

	/// <summary>
	/// Hides the three win/lose confirm boxes and shows the strength comparison. It then has
	/// FightingView fill it in.
	/// </summary>
	public void CompStrength()
	{
		Pro_ComfirmBox_Win_Taofa.SetActiveRecursively(false);
		Pro_ComfirmBox_Win_Duobao.SetActiveRecursively(false);
		Pro_ComfirmBox_Lost.SetActiveRecursively(false);
		pro_CompStrength.SetActiveRecursively(true);
		
		FightingView.GetComponent<FightingView>().F_getCompStrength();
	}
	
	public void setUnderBarShow(bool bSwitch)
	{
		Under_bar.SetActiveRecursively(bSwitch);
	}
	
	public void setBtnJumpAnimShow(bool bSwitch)
	{
	}

	/// <summary>
	/// Does nothing unless an object tagged DataManager exists, and either guide manager on it may
	/// be absent. The crusade guide is always set to step Five. The challenge-level guide advances
	/// only from Six to Seven or from Ten to Eleven and is left unchanged on any other step.
	/// </summary>
	private void F_SetBeginnerGuideStep()
	{
		if(GameObject.FindGameObjectWithTag("DataManager") != null)
		{
			FirstCursade_UIPanelManager _UIMgr_1 = GameObject.FindGameObjectWithTag("DataManager").GetComponent<FirstCursade_UIPanelManager>();
			if(_UIMgr_1 != null)
			{
				_UIMgr_1.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Five);
			}


			FirstChallengeLevelGuide_UIPanelManager _UIMgr_2 = GameObject.FindGameObjectWithTag("DataManager").GetComponent<FirstChallengeLevelGuide_UIPanelManager>();
			if(_UIMgr_2 != null)
			{
				if(_UIMgr_2.F_GetGameGuideStep() == BeginnerGuideDataType.BeginnerGuideStep.Six)
				{
					_UIMgr_2.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Seven);
				}

				else if (_UIMgr_2.F_GetGameGuideStep() == BeginnerGuideDataType.BeginnerGuideStep.Ten)
				{
					_UIMgr_2.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Eleven);
				}
			}
		}
	}
}
