// The start of the game: the home scene's beginner guide (BeginnerGuideMain with
// ServerNewerStatusHandle), the one whose step the server records (RECORD_GAME_GUIDE_STEP)
// and a new login reads back (GET_GAME_GUIDE_STEP). The guide watches four panels of the
// scene: the story's home page (UIShouYe), its chapter map (GuanQiaChoice), a level's fight
// panel (XianFuPanel with 02GameMgr, where the props dialog opens) and the power-up panel.
// What it shows on them, as the scripts look them up:
//   guidePerfabs[0] the chapter map guide (BeginnerGuideFairyMap: four finger panels and a talk
//                   label) beside "FingerPanel", both under "BeginnerGuidePanel(Home)";
//   guidePerfabs[1] the story finger, beside "FingerPanel2", under "BeginnerGuidePanel(Story)"
//                   (storyGuideMgr);
//   guidePerfabs[2] the talk before the first fight (BeginnerGuideTalk);
//   guidePerfabs[3] the prefab of the props guide (BeginnerGuideGroup(Prop)), put on the fight panel;
//   guidePerfabs[4] the talk box with its "LablePanel", copied onto the chapter map (the power-up's first line);
//   guidePerfabs[5] the prefab of the power-up guide (BeginnerGuideGroup(Strengthen)), put on the power-up panel.
// The fight panel also holds GuideBossSkillWarn, the warning when the boss of chapter 1's fifth level comes.
// The guide sits beside the panels, not inside the ShouYe panel, which UIShouYeMgr.ResetPanel shows
// with all it holds (SetActiveRecursively).
using UnityEngine;

namespace GameHost
{
	public sealed partial class Game
	{
		/// <summary>The home scene's beginner guide, as the tests reach it.</summary>
		public BeginnerGuideMain HomeGuide;

		void HomePart_BeginnerGuide(GameObject anchor)
		{
			GameObject guide = Child(anchor, "BeginnerGuide");
			BeginnerGuideMain main = HomeGuide = guide.AddComponent<BeginnerGuideMain>();
			main.panels = new[] { StoryCEO.UIShouYe, StoryCEO.GuanQiaChoice, StoryCEO.XianFuPanel, PowerUpPanel.gameObject };
			main.isDone = new bool[4];
			main.guidePerfabs = new GameObject[6];
			main.tipTexts = new[] { "点击炸弹小怪", "注意你的血量", "Boss出现了" };
			main.wides = new[] { -320f, 320f };
			main.heights = new[] { -480f, 480f };

			GameObject home = Child(guide, "BeginnerGuidePanel(Home)");
			main.guidePerfabs[0] = FairyMapGuide(home);
			Widget<UISprite>(Child(home, "FingerPanel"), "Finger");

			GameObject story = main.storyGuideMgr = Child(guide, "BeginnerGuidePanel(Story)");
			main.guidePerfabs[1] = Child(story, "FingerPanel");
			Widget<UISprite>(main.guidePerfabs[1], "Finger");
			main.guidePerfabs[1].SetActive(false);
			GameObject finger2 = Child(story, "FingerPanel2");
			Widget<UISprite>(finger2, "Finger");
			finger2.SetActive(false);

			main.guidePerfabs[2] = FightTalk(guide);
			main.guidePerfabs[3] = PropGuidePrefab();
			GameObject talk = PrefabRoot("TalkBox");
			Text(Child(talk, "LablePanel"), "Label");
			main.guidePerfabs[4] = Prefab(talk);
			main.guidePerfabs[5] = StrengthenGuidePrefab();

			main.fingerPre = FingerPrefab("FingerAnimation");
			main.fingerHSPrefab = FingerPrefab("FingerHS");
			main.tipPre = TipPrefab("GuideTip");
			main.BeginnerGuideTreasure = TreasureGuidePrefab();
			HomeScroll.ScrollItemMenu.AddComponent<UIDraggablePanelRester>();
			guide.AddComponent<ServerNewerStatusHandle>();

			GameObject items = ((GameObject)Resources.Load("GuanqiaOhter/PropSelectDlg_Prefab")).GetComponent<PropSelectDlg>().m_ItemParentObj;
			items.AddComponent<UIPanel>();
			items.AddComponent<UIDraggablePanel>();	// the props list's clipped, draggable panel, as the props guide holds it still
			Top_UI_Mgr top = StoryCEO.XianFuPanel.GetComponentsInChildren<Top_UI_Mgr>(true)[0];
			Child(top.m_palyer_hp_bar.gameObject, "GuideShine").AddComponent<UISprite>().enabled = false;	// what the first fight's HP tip lights

			GameObject warn = Child(StoryCEO.XianFuPanel, "GuideBossSkillWarn");
			GameObject box = Child(warn, "TipBox");
			Widget<UISprite>(box, "Bg");
			warn.AddComponent<GuideBossSkillWarn>().tip = Text(box, "Tip");
			warn.GetComponent<GuideBossSkillWarn>().content = "Boss的技能很厉害，小心！";
		}

		/// <summary>The chapter map guide: its talk, and a finger panel for each tap (chapter, level, fight; or, resumed, the helper).</summary>
		static GameObject FairyMapGuide(GameObject parent)
		{
			GameObject go = Child(parent, "BeginnerGuideFairyMap");
			go.SetActive(false);
			BeginnerGuideFairyMap m = go.AddComponent<BeginnerGuideFairyMap>();
			m.talkContent = Text(Child(go, "TalkBox"), "Label");
			string[] taps = { "OnClickFirst", "OnClickSecond", "OnClickThird", "OnClickFourth" };
			m.fingerPanels = new GameObject[taps.Length];
			for (int i = 0; i < taps.Length; i++)
			{
				GameObject panel = m.fingerPanels[i] = Child(go, "FingerPanel0" + (i + 1));
				Widget<UISprite>(MessageButton(panel, "Finger", go, taps[i]), "Sprite");
				panel.SetActive(i == 0);
			}
			return go;
		}

		/// <summary>The talk before the first fight (BeginnerGuideTalk): a line a tap, then the fight starts.</summary>
		static GameObject FightTalk(GameObject parent)
		{
			GameObject go = Child(parent, "BeginnerGuideTalk(Xianhu)");
			go.SetActive(false);
			BeginnerGuideTalk t = go.AddComponent<BeginnerGuideTalk>();
			t.content = Text(go, "Content");
			t.theName = Text(go, "Name");
			t.npc = Widget<UISprite>(go, "Npc");
			t.player = Widget<UISprite>(go, "Player");
			t.wordIDs = new[] { 493, 494 };
			t.speakerID = new[] { 0, 1 };
			t.npcName = "仙子";
			t.playerName = "我";
			MessageButton(go, "Next", go, "ClickNext");
			return go;
		}

		/// <summary>The props guide on the fight panel: pick the skill prop, start, then use the skill.</summary>
		static GameObject PropGuidePrefab()
		{
			GameObject root = PrefabRoot("BeginnerGuideGroup(Prop)");
			BeginnerGuideGroupProp p = root.AddComponent<BeginnerGuideGroupProp>();
			p.npcText = Text(Child(Child(root, "TalkBox"), "LablePanel"), "Label");
			p.wordIDs = new[] { 495, 496 };
			p.coverPanels = new[] { Child(root, "FingerPanel01"), Child(root, "FingerPanel02") };
			MessageButton(p.coverPanels[0], "Prop", root, "OnClickSkillProp");
			MessageButton(p.coverPanels[1], "Begin", root, "OnClickBegin");
			p.coverPanels[1].SetActive(false);
			p.skillFinger = Child(root, "FingerAnimation_Skill");
			MessageButton(p.skillFinger, "Skill", root, "OnClickSkillBtn");
			p.skillFinger.SetActive(false);
			p.itemCount = Text(root, "ItemCount");
			p.skillText = "点击使用技能";
			p.tipPre = TipPrefab("PropTip");
			return Prefab(root);
		}

		/// <summary>The power-up guide on the power-up panel: nine finger panels and a talk box.</summary>
		static GameObject StrengthenGuidePrefab()
		{
			GameObject root = PrefabRoot("BeginnerGuideGroup(Strengthen)");
			BeginnerGuideGroupStrengthen s = root.AddComponent<BeginnerGuideGroupStrengthen>();
			s.npcText = Text(Child(root, "NpcTalk"), "Label");
			string[] taps = { "OnClickFirst", "OnClickSecond", "OnClickThird", "OnClickFourth", "OnClickFifth", "OnClickSixth", "OnClickSeventh", "OnClickEighth", "" };
			s.fingerPanels = new GameObject[taps.Length];
			for (int i = 0; i < taps.Length; i++)
			{
				GameObject panel = s.fingerPanels[i] = Child(root, "FingerPanel0" + (i + 1));
				if (taps[i].Length > 0) MessageButton(panel, "Finger", root, taps[i]);
				panel.SetActive(i == 0);
			}
			s.talkBox = Child(root, "TalkBox");
			Text(s.talkBox, "Label");
			MessageButton(s.talkBox, "Ok", root, "OnClickBox");
			s.talkBox.SetActive(false);
			return Prefab(root);
		}

		static GameObject FingerPrefab(string name)
		{
			GameObject root = PrefabRoot(name);
			Widget<UISprite>(root, "Finger");
			return Prefab(root);
		}

		/// <summary>The tip that fades out: its first widget is the label "Font_Tip".</summary>
		static GameObject TipPrefab(string name)
		{
			GameObject root = PrefabRoot(name);
			Text(root, "Font_Tip");
			Widget<UISprite>(root, "Bg");
			return Prefab(root);
		}
	}
}
