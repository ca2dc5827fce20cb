// The new-player guide's treasure part (LoginDB.GameGuideType.Duobao): BeginnerGuideMain's prefab
// BeginnerGuideTreasure (BeginnerGuideGroupTreasure), which BeginnerGuideMain.OnTreasureGuide puts
// on the treasure panel (tag "DuoBaoPanel") when the home scene's treasure button is tapped by a
// player below level 30 who has not taken it. The panel (CrusadeTreasureArena.cs's "allPanel/DuobaoPanel") holds
// the guide's helper, BeginnerGuideTreasureHelper: the shard button "4-2" (the second of the four
// that DuoBaoView opens first, shard 82002) and the list of opponents (TitleBtnView) of its snatch.
// The guide's steps, as BeginnerGuideGroupTreasure has them:
//   the talk's button (OnClickBox)        the talk's second line and finger[0] over the shard;
//   finger[0] (OnClickFirst)              the shard's details (DuobaoShatterBtn.OnSend), finger[1];
//   finger[1] (OnClickSecond)             "snatch" in the details; the guide's two opponents
//                                         (FightingDB.RecvFalseData_ForDuoBaoBtn), the talk again;
//   the talk's button (OnClickThird)      the first opponent's details, finger[3];
//   finger[3] (OnClickFourth)             the guide's snatch (NEW_PLAYER_GUIDE_TREASURE), the last line;
//   the talk's button (OnDisable)         the guide goes.
using UnityEngine;

namespace GameHost
{
	public sealed partial class Game
	{
		/// <summary>The treasure guide's prefab (the treasure panel it goes on: TreasureGuidePanel).</summary>
		static GameObject TreasureGuidePrefab()
		{
			GameObject root = PrefabRoot("BeginnerGuideTreasure");
			BeginnerGuideGroupTreasure g = root.AddComponent<BeginnerGuideGroupTreasure>();
			g.talkBox = Child(root, "TalkBox");
			GameObject background = Widget<UISprite>(g.talkBox, "Background").gameObject;
			g.talkBgCollider = background.AddComponent<BoxCollider>();
			g.npcText = Text(Child(g.talkBox, "LablePanel"), "Label");
			g.talkBtnCollider = MessageButton(g.talkBox, "Button", root, "OnClickBox").GetComponent<BoxCollider>();
			string[] taps = { "OnClickFirst", "OnClickSecond", "", "OnClickFourth" };
			g.fingerPanels = new GameObject[taps.Length];
			for (int i = 0; i < taps.Length; i++)
			{
				GameObject panel = g.fingerPanels[i] = Child(root, "FingerPanel0" + (i + 1));
				// finger[2] points at the talk's button (OnClickThird): it has no tap of its own.
				GameObject finger = taps[i].Length > 0 ? MessageButton(panel, "Finger", root, taps[i]) : Child(panel, "Finger");
				finger.AddComponent<UISprite>();
				panel.SetActive(false);
			}
			return Prefab(root);
		}

		/// <summary>The treasure panel as the guide finds it: tagged "DuoBaoPanel", with BeginnerGuideTreasureHelper.</summary>
		static void TreasureGuidePanel(GameObject panel)
		{
			panel.tag = "DuoBaoPanel";
			BeginnerGuideTreasureHelper helper = panel.AddComponent<BeginnerGuideTreasureHelper>();
			DuoBaoAllView all = panel.GetComponent<DuoBaoAllView>();
			helper.shatter4_2_btn = panel.GetComponent<DuoBaoView>().BasicUI_Mgr.GetComponent<BasicUIMgr_Duobao>().ShatterBtns[1];
			helper.view = all.panel_ChooseOpp.GetComponent<TitleBtnView>();
		}
	}
}
