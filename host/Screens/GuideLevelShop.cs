// Two scenes of the new-player guide that the home scene sends a player to the first time it
// opens a feature: "FirstChallengeLevelGuide", the first challenge level (the bottom bar's
// challenge button while LoginDB.GameGuideType.PassLevel is not taken), and "FirstShop", the
// first lucky draw (the bag's no-item tip while ShopQKD is not taken). Art is blank: sprites
// and labels are empty widgets; the fights are the fight playback of CrusadeTreasureArena.cs (FightPrefab).
using UnityEngine;
using Step = BeginnerGuideDataType.BeginnerGuideStep;

namespace GameHost
{
	public sealed partial class Game
	{
		//--------------------------------------------------------------- the first challenge level
		/// <summary>The text tip of a guide (BeginnerGuide_TipsManager2 with its fade) and the button on it.</summary>
		static BeginnerGuide_TipsManager2 GuideTips2(GameObject parent, GameObject gestures, GameObject anchor, out GameObject button)
		{
			GameObject tips2 = Child(parent, "Tips2");
			BeginnerGuide_TipsManager2 m = tips2.AddComponent<BeginnerGuide_TipsManager2>();
			m.n_Lable = Text(tips2, "Label");
			TipsManager2_AlphaChangeManager alpha = tips2.AddComponent<TipsManager2_AlphaChangeManager>();
			alpha.n_BGSprite = Widget<UISprite>(tips2, "BG");
			alpha.n_LableSprite = m.n_Lable;
			button = Child(tips2, "Skip");
			alpha.n_ButtonSprite = button.AddComponent<UISprite>();
			TipsManager2 fade = tips2.AddComponent<TipsManager2>();
			fade.n_FingerGesturesPrefab = gestures;
			fade.n_FingerGesturesParent = anchor;
			fade.n_TipsManagerAlphaChangeManager = alpha;
			return m;
		}

		/// <summary>
		/// The first challenge level (LoginDB.GameGuideType.PassLevel): the home screen as the guide
		/// draws it (steps one and two), the challenge map with a level, its monster and boss, their
		/// details, the tips, the finger and the covers. Each cover leaves open the button of the next
		/// step (FirstChallengeLevelGuide_StepButton); the opening cover takes the guide to step three.
		/// </summary>
		void Build_FirstChallengeLevelGuide()
		{
			GameObject anchor = UIRoot().transform.Find("Camera/Anchor").gameObject;
			GameObject gestures = GuideGestures();
			GameObject fight = FightPrefab();

			GameObject managerObj = Child(anchor, "FirstChallengeLevelGuide_UIPanelManager");
			managerObj.tag = "DataManager";
			FirstChallengeLevelGuide_UIPanelManager m = managerObj.AddComponent<FirstChallengeLevelGuide_UIPanelManager>();
			m.n_FightAnimation = fight;

			GameObject mainUI = Child(anchor, "MainUIPanel");
			FirstChallengeLevelGuide_MainUIManager main = mainUI.AddComponent<FirstChallengeLevelGuide_MainUIManager>();
			main.n_BGPanelManager = Child(mainUI, "BGPanel");
			main.n_FingerAnimationManager = GuideFinger(mainUI, 2);
			main.n_TipsBoxAnimationManager = GuideTipsBox(mainUI);
			main.n_TipsCoverManager = GuideTipsCover(mainUI, 2);
			GameObject unused;
			main.n_TipsManager2 = GuideTips2(mainUI, gestures, anchor, out unused);
			// Steps one and two (the home screen's challenge button), as the main panel's buttons.
			for (int i = 0; i < 2; i++)
			{
				FirstChallengeLevelGuide_MainUI_Button b = Button<FirstChallengeLevelGuide_MainUI_Button>(main.n_TipsCoverManager.n_TipsCoverAnimation[i], "Step" + (i + 2));
				b.n_ButtonType = Step.Two + i;
			}
			m.n_MainUIPanel = mainUI;

			GameObject levelUI = Child(anchor, "ChallengeLevelUIPanel");
			FirstChallengeLevelGuide_ChallengeLevelUIPanelManager level = levelUI.AddComponent<FirstChallengeLevelGuide_ChallengeLevelUIPanelManager>();
			FirstChallengeLevelGuide_ChallengeLevel_BGPanelManager bg = Widget<FirstChallengeLevelGuide_ChallengeLevel_BGPanelManager>(levelUI, "BG");
			bg.n_BGPanel = Widget<UISprite>(bg.gameObject, "BGPanel").gameObject;
			bg.n_BGLevel = Child(bg.gameObject, "BGLevel");
			Widget<UISprite>(bg.n_BGLevel, "Level1");
			bg.n_BGMonster = Child(bg.gameObject, "BGMonster");
			Widget<UIFilledSprite>(bg.n_BGMonster, "Monster");
			Widget<UIFilledSprite>(bg.n_BGMonster, "Boss");
			bg.n_MonsterBlood = Widget<UIFilledSprite>(bg.n_BGMonster, "MonsterBlood");
			bg.n_BGMonsterDetailUI = Child(bg.gameObject, "MonsterDetailUI");
			FirstChallengeLevelGuide_MonsterDetailUIManager detail = bg.n_BGMonsterDetailUI.AddComponent<FirstChallengeLevelGuide_MonsterDetailUIManager>();
			detail.n_FormationATKCountAll = Text(bg.n_BGMonsterDetailUI, "FormationATKCountAll");
			detail.n_FormationATKCount = Text(bg.n_BGMonsterDetailUI, "FormationATKCount");
			detail.n_PlayerName = Text(bg.n_BGMonsterDetailUI, "PlayerName");
			detail.n_FormationMember = Text(bg.n_BGMonsterDetailUI, "FormationMember");
			detail.n_FormationATKPlusPercent = Text(bg.n_BGMonsterDetailUI, "FormationATKPlusPercent");
			bg.n_BGBossDetailUI = Child(bg.gameObject, "BossDetailUI");
			Text(bg.n_BGBossDetailUI, "Name");
			level.n_BGPanelManager = bg;
			level.n_FingerAnimationManager = GuideFinger(levelUI, 7);
			level.n_TipsBoxAnimationManager = GuideTipsBox(levelUI);
			// Seven covers for steps three to eleven, the eighth is the opening one (m_Cover[0]).
			level.n_TipsCoverManager = GuideTipsCover(levelUI, 8);
			GameObject skipButton;
			level.n_TipsManager2 = GuideTips2(levelUI, gestures, anchor, out skipButton);
			skipButton.AddComponent<BoxCollider>();
			skipButton.AddComponent<FirstChallengeLevelGdui_SkipButton>().n_FirstChallengeLevelGuideUIPanelManager = m;
			m.n_ChallengeLevelUIPanel = levelUI;

			GameObject opening = level.n_TipsCoverManager.n_TipsCoverAnimation[7];
			opening.AddComponent<BoxCollider>();
			UIButtonMessage toThree = opening.AddComponent<UIButtonMessage>();
			toThree.target = managerObj;
			toThree.functionName = "F_SetGameGuideStep_New08";
			m.m_Cover = new[] { opening };

			GameObject trueData = Child(anchor, "00TrueData_FirstChallengeLevelGuide");
			TrueData_FirstChallengeLevelGuideMgr t = trueData.AddComponent<TrueData_FirstChallengeLevelGuideMgr>();
			t.n_FightAnim = fight;
			t.LifeFont = bg.n_MonsterBlood.gameObject;

			// The button each cover leaves open: the level, the monster, its attack, the result's OK, the boss's line, the boss's attack, leave.
			Step[] next = { Step.Four, Step.Five, Step.Six, Step.Eight, Step.Nine, Step.Ten, Step.Twelve };
			for (int i = 0; i < next.Length; i++)
			{
				FirstChallengeLevelGuide_StepButton b = Button<FirstChallengeLevelGuide_StepButton>(level.n_TipsCoverManager.n_TipsCoverAnimation[i], "Step" + (int)next[i]);
				b.n_Step = next[i];
				b.n_FirstChallengeLevelGuide_UIPanelManager = m;
				b.n_TrueData_FirstChallengeLevelGuideMgr = t;
			}
		}

		//--------------------------------------------------------------- the first shop
		/// <summary>
		/// The first shop (LoginDB.GameGuideType.ShopQKD): the shop panel of the home scene
		/// (HomePanel_ShangCheng, its list shown as the scene holds it) with the guide's speaker
		/// (XiaoLongNv: a tap takes the guide on), the fingers and covers of its three tips, and
		/// the lucky-draw tab that moves the finger to the draw (TrueData_FirstShopMgr.F_setTipByIndex_1).
		/// </summary>
		void Build_FirstShop()
		{
			GameObject anchor = UIRoot().transform.Find("Camera/Anchor").gameObject;
			MainUIPanelManager shop = (MainUIPanelManager)HomePanel_ShangCheng(anchor);
			shop.n_ListScrollPanel.SetActive(true);

			GameObject trueData = Child(anchor, "00True_FirstShop");
			TrueData_FirstShopMgr t = trueData.AddComponent<TrueData_FirstShopMgr>();
			t.XiaoLongNv = Widget<UISprite>(trueData, "XiaoLongNv").gameObject;
			GameObject say = Child(t.XiaoLongNv, "Dialog");
			say.AddComponent<BoxCollider>();
			UIButtonMessage next = say.AddComponent<UIButtonMessage>();
			next.target = trueData;
			next.functionName = "Update_Step";
			t.XiaoLongNv_Say = Text(say, "Say");
			t.n_FingerAniamtionManager = GuideFrames(trueData, "Finger", 3);
			t.n_TapCover = GuideFrames(trueData, "Cover", 3);

			UIButtonMessage toDraw = shop.n_BGPanel.transform.Find("TopBar/LuckyPoke").gameObject.AddComponent<UIButtonMessage>();
			toDraw.target = trueData;
			toDraw.functionName = "F_setTipByIndex_1";
		}
	}
}
