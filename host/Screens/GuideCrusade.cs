// The new-player guide's first crusade (LoginDB.GameGuideType.Cursade): the scene "FirstCrusade"
// that the home scene's crusade button sends a player to who has not taken it. It holds the
// crusade screen as the guide draws it (the crusade/treasure choice, the opponents list and an
// opponent's details, built as CrusadeTreasureArena.cs builds the home scene's Taofa panel), the guide's tips,
// finger and cover (GalleryFirstGuides.cs's widgets), its step buttons and skip, and TrueData_FirstCrusade_Mgr.
// The fight of step four is BattleDB's guide fight (BattleManager in the alert
// "AllPrefab/Battle/BattlePanel"), its result the alert "BattleView/BattleUI/PVPBattleResult".
using UnityEngine;
using Step = BeginnerGuideDataType.BeginnerGuideStep;

namespace GameHost
{
	public sealed partial class Game
	{
		/// <summary>The guide's fight view and its result alert, loaded by FirstCursade_UIPanelManager.</summary>
		void Resource_GuideCrusadeBattle()
		{
			Resources.Register("AllPrefab/Battle/BattlePanel", ArenaBattleViewPrefab());
			Resources.Register("BattleView/BattleUI/PVPBattleResult", ResultAlert("PVPBattleResult"));
		}

		/// <summary>A step button of the first crusade (the component that handles its click).</summary>
		static FirstCursade_UIButton_Crusade GuideCrusadeStep(GameObject button, Step step, TrueData_FirstCrusade_Mgr trueData)
		{
			if (button.GetComponent<BoxCollider>() == null) button.AddComponent<BoxCollider>();
			FirstCursade_UIButton_Crusade b = button.AddComponent<FirstCursade_UIButton_Crusade>();
			b.n_ButtonType = step;
			b.n_TrueData_FirstCrusade_Mgr = trueData;
			return b;
		}

		/// <summary>The first crusade: the crusade button (step one), the list that opens (two), the first opponent (three), its Fight (four); the fight's result (five) takes the player home (six).</summary>
		void Build_FirstCrusade()
		{
			GameObject anchor = UIRoot().transform.Find("Camera/Anchor").gameObject;
			GameObject gestures = GuideGestures();

			GameObject managerObj = Child(anchor, "FirstCursadeUIManager");
			managerObj.tag = "DataManager";
			FirstCursade_UIPanelManager m = managerObj.AddComponent<FirstCursade_UIPanelManager>();

			GameObject trueData = Child(anchor, "00TrueData_FirstCrusade");
			TrueData_FirstCrusade_Mgr t = trueData.AddComponent<TrueData_FirstCrusade_Mgr>();
			t.RW_getExp = Text(trueData, "GetExp");
			t.RW_getGold = Text(trueData, "GetGold");
			t.battlerName = "小试牛刀";
			t.defAtlas = GuideKit.Atlas("FirstCrusadeIcon", 100f, 100f, "Icon");

			// The crusade screen: the crusade/treasure choice (CrusadeAnimManager), then the opponents list.
			GameObject root = Panel(anchor, "TaofaPanel");
			GameObject choose = Child(root, "Choose");
			GameObject crusade = Child(root, "Crusade");
			CrusadeAnimManager anim = CrusadeChoice(choose, crusade);
			ChangeTransparent_cAnim hui = anim.SprHui.GetComponent<ChangeTransparent_cAnim>();
			m.n_LableL = hui.Label_L_Obj;
			m.n_LableR = hui.Label_R_Obj;

			// The list: step two starts itself once the list shows; the first seat is step three, the details' Fight step four.
			GameObject fight = FightPrefab();
			TitleBtnView list = OpponentList(crusade, root, fight);
			GuideCrusadeStep(Child(crusade, "GuideStepTwo"), Step.Two, t);
			GuideCrusadeStep(list.CursadeOpponent00, Step.Three, t);
			list.CursadeOpponent00.GetComponent<CursadeOpponent>().cardId.GetComponent<UISprite>().atlas = GuideKit.Atlas("CardIcon", 100f, 100f, "Icon");
			// The guide's Fight starts the guide's own fight (step four), not the crusade's (TitleBtnView.F_clickFight_Pro).
			GameObject fightButton = list.ProInfo.transform.Find("Fight").gameObject;
			Object.DestroyImmediate(fightButton.GetComponent<UIButtonMessage>());
			GuideCrusadeStep(fightButton, Step.Four, t);
			crusade.SetActive(false);

			GameObject panel = Child(anchor, "FirstCursadePanel");
			FirstCursade_PanelManager p = panel.AddComponent<FirstCursade_PanelManager>();
			p.n_FingerAnimationManager = GuideFinger(panel, 4);
			p.n_TipsCoverManager = GuideTipsCover(panel, 4);
			p.n_TipsManager = Widget<BeginnerGuide_TipsManager>(panel, "Tips");
			GameObject skip;
			p.n_TipsManager2 = GuideTips2(panel, gestures, anchor, out skip);
			skip.AddComponent<BoxCollider>();
			skip.AddComponent<FirstCrusade_SkipButtonManager>();
			p.n_CrusadeAnimManager = anim;
			p.n_FirstCursade_DetailUIManager = list.ProInfo.gameObject.AddComponent<FirstCursade_DetailUIManager>();
			m.n_FirstCursadePanel = panel;
			m.n_FightAnimation = fight;
		}
	}
}
