using GameServerStandIn;
using UnityEngine;
using Xunit;
using Host = GameHost.Game;

namespace Game.Tests
{
	/// <summary>The home scene's guide: the server keeps its step (RECORD_GAME_GUIDE_STEP), a new login reads it back (GET_GAME_GUIDE_STEP).</summary>
	[Collection("game")]
	public class GuideHomeTests
	{
		const string Account = "newbie02", Password = "secret88";

		/// <summary>
		/// A new account whose scene guides the world counts as taken (so the login sends it home, not to the first
		/// fight), its home guide's step still 0, at the home scene.
		/// </summary>
		static Host NewPlayerAtHome(int level = 1, bool powerUpFightTaken = true)
		{
			Host game = new Host();
			// The guide left untaken is the power-up fight's, or none. The level is set on the
			// player the sign-up returns.
			GuidePlayer.SignUpNewTo(game, Account, Password, powerUpFightTaken ? LoginDB.GameGuideType.Null : LoginDB.GameGuideType.PowerUpFight, 0).Level = level;
			game.EnterFirstServer();
			Assert.True(game.EnterGame());
			AtHome(game);
			return game;
		}

		/// <summary>
		/// After the login: the home scene, its first frames before any reply comes (a network's delay). The home
		/// page's layers all show for those frames (UIShouYeMgr.ResetPanel, then GuanQiaCEOMgr hides the others):
		/// a reply read then would find the guide on the chapter map and the fight panel too.
		/// </summary>
		static void AtHome(Host game)
		{
			Assert.Equal("XianFu_XT", Application.loadedLevelName);
			// Holding the lock on the server's requests for five frames keeps replies out of those
			// frames, as a slow network would.
			lock (game.Server.Requests) game.Frames(5);
			// Only then does the test wait for the guide to have the server's step.
			Assert.True(game.RunUntil(() => game.HomeGuide.IsGetServerNewerStatus));
			game.Settle();
		}

		static void LogOutAndIn(Host game)
		{
			foreach (BattleManager b in Object.FindObjectsOfType(typeof(BattleManager))) b.StopBattle();
			GuidePlayer.LogOutAndIn(game, Account, Password);
			AtHome(game);
		}

		static bool Tap(Host game, GameObject button) { return GuidePlayer.Tap(game, button); }

		static bool TapFinger(Host game, BeginnerGuideFairyMap map, int i) { return Tap(game, map.fingerPanels[i].transform.Find("Finger").gameObject); }

		static Player Me(Host game) { return game.Server.World.Find(Account); }

		/// <summary>
		/// A destroyed object compares equal to null through Unity's operator, so a destroyed panel
		/// counts as not shown.
		/// </summary>
		static bool Shown(GameObject go) { return go != null && go.activeInHierarchy; }

		[Fact]
		public void TheHomeGuideLeadsToTheFirstFightEachStepOnTheServerAndEndsWithTheFirstHelper()
		{
			using (Host game = NewPlayerAtHome())
			{
				BeginnerGuideMain guide = game.HomeGuide;
				// A fresh player at server step 0 has client step ("newer") 1.
				Assert.Equal(1, PlayerPrefs.GetInt("newer"));
				Assert.True(Shown(guide.guidePerfabs[0]));
				BeginnerGuideFairyMap map = guide.guidePerfabs[0].GetComponent<BeginnerGuideFairyMap>();
				Assert.Equal("引导252", map.talkContent.text);

				Assert.True(TapFinger(game, map, 0));	// chapter 1: its level list, step 3
				Assert.True(game.RunUntil(() => Me(game).GuideRecordedStep == 3));
				Assert.NotNull(FairyChapterItem.chapterActivityInstance);
				Assert.True(TapFinger(game, map, 1));	// its first level: the helpers
				Assert.True(game.RunUntil(() => FriendHelpPanel.getInstance() != null));
				Assert.True(TapFinger(game, map, 2));	// the fight without a helper, step 4: the home guide is done
				Assert.True(game.RunUntil(() => Me(game).GuideRecordedStep == 4 && !guide.gameObject.activeSelf));
				Assert.True(game.StoryCEO.XianFuPanel.activeSelf);

				// The helper is added before the next login, so the helper list shows exactly one.
				game.Server.World.AddPlayer("helper01", "张青云", 5);
				LogOutAndIn(game);
				guide = game.HomeGuide;
				Assert.True(guide.gameObject.activeSelf);
				Assert.Equal(4, PlayerPrefs.GetInt("newer"));
				Assert.True(guide.guidePerfabs[0] == null);	// the map guide shows only at the first step
				Host.Click(game.StoryCEO.UIShouYe.transform.Find("Button_Choice").gameObject);
				GameObject finger2 = guide.storyGuideMgr.transform.Find("FingerPanel2").gameObject;
				Assert.True(game.RunUntil(() => game.StoryMap.chapterItemDict.ContainsKey(1) && finger2.activeSelf));	// step 3 set the power-up's turn
				// Compared with == so that Unity's operator also treats a destroyed guide object
				// as null. Assert.Null would not.
				Assert.Equal("引导491", game.StoryCEO.GuanQiaChoice.transform.Find("TalkBox(Clone)").GetComponentInChildren<UILabel>().text);
				Host.Click(game.StoryMap.chapterItemDict[1].gameObject);
				GuanQiaChoiceMgr list = FairyChapterItem.chapterActivityInstance.GetComponent<GuanQiaChoiceMgr>();
				Assert.True(game.RunUntil(() => list.GetSonList().Count > 0));
				Assert.True(list.GetSonList()[2].activeSelf);	// the levels as the guide's step 4 has them: the first won
				Assert.True(game.RunPaced(() => list.totalStarsFont.text == "3/15", 4));	// its stars of chapter 1's five levels
				Assert.False(list.GetSonList()[3].activeSelf);
				// The 3 stars come from the guide's step. The server has no level won.
				Assert.Empty(Me(game).Story.Stars);

				Host.Click(list.GetSonList()[1]);
				Assert.True(game.RunUntil(() => FriendHelpPanel.getInstance() != null && FriendHelpPanel.getInstance().helperObjList.Count == 1));
				Assert.True(Tap(game, FriendHelpPanel.getInstance().helperObjList[0]));	// a helper: step 5, the guide ends
				Assert.True(game.RunUntil(() => Me(game).GuideRecordedStep == 5 && !guide.gameObject.activeSelf));
				Assert.Empty(Me(game).Story.HelpersUsed);	// the guide's helper is not asked of the server

				LogOutAndIn(game);
				Assert.False(game.HomeGuide.gameObject.activeSelf);
				// After step 5 the client step is 0, and no guide is left.
				Assert.Equal(0, PlayerPrefs.GetInt("newer"));
			}
		}

		/// <summary>
		/// The fight panel's guides, which the guide shows by its client step ("newer"): 2 the talk before the fight, 3 the
		/// props guide. No tap in the client records the server steps 1 and 2 that give them at login (the map guide records
		/// 3 and 4, which read back as "newer" 4): a player the server has at those steps. The talk starts the fight; the
		/// monster finger, the HP and boss tips and the win's step (RefreshEnemy_ByGuanQia.PlayLevelSuccess: "newer" 3,
		/// step 5) belong to the monster waves, and a level now plays BattleManager's battle: none comes. The props guide is
		/// recorded on the device only ("propguider"): back at step 2, the player does not see it again.
		/// </summary>
		[Fact]
		public void TheFirstFightsTalkStartsTheFightAndThePropsGuideShowsOnce()
		{
			using (Host game = NewPlayerAtHome())
			{
				// Steps 1 and 2 are set on the server directly, since no tap in the client records
				// them.
				Me(game).GuideRecordedStep = 1;
				LogOutAndIn(game);
				BeginnerGuideMain guide = game.HomeGuide;
				Assert.Equal(2, PlayerPrefs.GetInt("newer"));
				GameObject talk = guide.guidePerfabs[2];
				StartFirstLevel(game);
				Assert.True(game.RunUntil(() => Shown(talk)));
				Assert.Null(Object.FindObjectOfType(typeof(PropSelectDlg)));	// hidden under the talk
				Assert.Equal("引导493", talk.GetComponent<BeginnerGuideTalk>().content.text);
				Assert.True(Tap(game, talk.transform.Find("Next").gameObject));
				Assert.Equal("引导494", talk.GetComponent<BeginnerGuideTalk>().content.text);
				Assert.True(Tap(game, talk.transform.Find("Next").gameObject));
				Assert.False(Shown(talk));
				Assert.True(game.RunUntil(() => Me(game).Story.Stars.ContainsKey(1)));	// the fight started and won
				Assert.Null(GameObject.Find("FingerAnimation(Clone)"));	// no monster to point at
				Assert.Equal(2, PlayerPrefs.GetInt("newer"));
				Assert.Equal(1, Me(game).GuideRecordedStep);

				Me(game).GuideRecordedStep = 2;
				LogOutAndIn(game);
				guide = game.HomeGuide;
				Assert.Equal(3, PlayerPrefs.GetInt("newer"));
				StartFirstLevel(game);
				BeginnerGuideGroupProp prop = null;
				// The props guide is built after the fight panel opens, so the test waits for it.
				Assert.True(game.RunUntil(() => (prop = guide.panels[2].GetComponentInChildren<BeginnerGuideGroupProp>()) != null));
				Assert.Equal("引导495", prop.npcText.text);
				Assert.True(Tap(game, prop.coverPanels[0].transform.Find("Prop").gameObject));	// the skill prop
				Assert.Equal("引导496", prop.npcText.text);
				Assert.True(Tap(game, prop.coverPanels[1].transform.Find("Begin").gameObject));	// the fight starts
				Assert.False(prop.npcText.transform.parent.parent.gameObject.activeSelf);
				Assert.True(game.RunUntil(() => Object.FindObjectOfType(typeof(ResultUIMgr)) != null));
				Assert.False(prop.skillFinger.activeSelf);	// it waits for the level's dialogue, which level 1 has not

				LogOutAndIn(game);	// the server still at step 2: only the device remembers the props guide
				Assert.Equal(3, PlayerPrefs.GetInt("newer"));
				StartFirstLevel(game);
				Assert.True(game.RunUntil(() => Object.FindObjectOfType(typeof(PropSelectDlg)) != null));
				game.Settle();
				Assert.Null(game.HomeGuide.panels[2].GetComponentInChildren<BeginnerGuideGroupProp>());
			}
		}

		/// <summary>From the story's home: the map (Button_Choice), chapter 1, its first level, then its fight without a helper.</summary>
		static void StartFirstLevel(Host game)
		{
			Host.Click(game.StoryCEO.UIShouYe.transform.Find("Button_Choice").gameObject);
			Assert.True(game.RunUntil(() => game.StoryMap.chapterItemDict.ContainsKey(1)));
			Host.Click(game.StoryMap.chapterItemDict[1].gameObject);
			GuanQiaChoiceMgr list = FairyChapterItem.chapterActivityInstance.GetComponent<GuanQiaChoiceMgr>();
			// The level list fills after a reply.
			Assert.True(game.RunUntil(() => list.GetSonList().ContainsKey(1)));
			Host.Click(list.GetSonList()[1]);
			Assert.True(game.RunUntil(() => FriendHelpPanel.getInstance() != null && FriendHelpPanel.getInstance().gameObject.activeInHierarchy));
			// StartFight leaves without a helper.
			Assert.True(Tap(game, FriendHelpPanel.getInstance().transform.Find("StartFight").gameObject));
		}

		[Fact]
		public void APlayerBackAtStepThreeIsSentToThePowerUpWhoseGuideUnlocksIt()
		{
			using (Host game = NewPlayerAtHome(level: 2))
			{
				// Step 3, with two material cards for the power-up guide to feed to the captain.
				Me(game).GuideRecordedStep = 3;
				game.Server.World.AddCard(Me(game), GameWorld.GuideMaterialCard);
				game.Server.World.AddCard(Me(game), GameWorld.GuideMaterialCard);
				LogOutAndIn(game);
				BeginnerGuideMain guide = game.HomeGuide;
				// Step 3 reads back as client step 4 and turns the power-up guide on ("strengthen"
				// 1).
				Assert.Equal(new[] { 4, 1 }, new[] { PlayerPrefs.GetInt("newer"), PlayerPrefs.GetInt("strengthen") });
				Assert.True(guide.guidePerfabs[0] == null);

				Host.Click(game.UnderBar.transform.Find("F_Click_Qianghuan").gameObject);
				game.Settle();
				BeginnerGuideGroupStrengthen power = game.PowerUpPanel.GetComponentInChildren<BeginnerGuideGroupStrengthen>();
				Assert.NotNull(power);
				Assert.Equal("引导492", power.npcText.text);
				Assert.True(game.RunUntil(() => Me(game).Unlocked.Contains(1)));	// CONFIRM_UNLOCK featureId=1
				Assert.Equal(0, PlayerPrefs.GetInt("newer"));
				Assert.False(guide.isBeginner);
				Assert.Equal(3, Me(game).GuideRecordedStep);	// the power-up guide records no step

				// Its taps, each where the one before leaves its finger: the captain, the list's first card, the materials, two
				// of them, the list's OK, power up; then its talk, the last finger, which closes the level-up alert.
				Card captain = Me(game).Cards.Find(c => c.Slot == 1);
				// Each finger tap brings up the next finger panel. The seventh has no next one
				// inside the loop, hence i == 6.
				for (int i = 0; i < 7; i++)
				{
					Assert.True(Tap(game, power.fingerPanels[i].transform.Find("Finger").gameObject));
					// The lambda reads i safely, since RunUntil returns before the loop moves on.
					Assert.True(game.RunUntil(() => i == 6 || Shown(power.fingerPanels[i + 1])));
					Assert.True(game.Settle());	// the list's or the power-up's reply
				}
				// Three cards become one: the captain, now level 3, is all that is left.
				Assert.True(game.RunUntil(() => captain.Level == 3 && Me(game).Cards.Count == 1));	// both materials fed
				Assert.True(game.RunPaced(() => Shown(power.talkBox), 4));	// two seconds after power up
				GameObject alert = GameObject.Find("Alert_Qiang2Hua4HumanLvUp");
				// Compared with == so that Unity's operator decides whether the alert is still
				// alive.
				Assert.True(alert != null);
				Assert.True(Tap(game, power.talkBox.transform.Find("Ok").gameObject));
				Assert.True(Tap(game, power.fingerPanels[7].transform.Find("Finger").gameObject));
				Assert.True(Shown(power.fingerPanels[8]));
				// The last finger destroys the level-up alert.
				Assert.True(alert == null);
				Host.Click(game.UnderBar.transform.Find("F_Click_XianFuBtn").gameObject);	// leaving the power-up ends its guide
				game.Frames(3);
				// Leaving the power-up destroys its guide.
				Assert.True(power == null);
			}
		}

		[Fact]
		public void ThePowerUpOfTheMenuBringsItsGuideToAPlayerWhoHasNotTakenTheFirstPowerUpFight()
		{
			using (Host game = NewPlayerAtHome(level: 2, powerUpFightTaken: false))
			{
				// The feature menu's power-up slot, not the bottom bar's button.
				Assert.True(Tap(game, game.HomeScroll.ScrollItemMenu.transform.Find("Slot7/Click_QIangHua").gameObject));
				Assert.Single(game.PowerUpPanel.GetComponentsInChildren<BeginnerGuideGroupStrengthen>());
				// Both the fight guide's flag and feature 1's unlock reach the server.
				Assert.True(game.RunUntil(() => Me(game).GuideTaken[(int)LoginDB.GameGuideType.PowerUpFight] && Me(game).Unlocked.Contains(1)));
				Assert.Equal(1, PlayerPrefs.GetInt("newer"));	// the home guide goes on
			}
		}

		[Fact]
		public void APlayerAtLevelThirtySeesNoGuideWhateverItsStep()
		{
			using (Host game = NewPlayerAtHome(level: 30))
			{
				// At level 30 the client step is still 1, yet no guide shows and the server step
				// stays 0.
				Assert.Equal(1, PlayerPrefs.GetInt("newer"));
				Assert.False(game.HomeGuide.isBeginner);
				Assert.False(game.HomeGuide.gameObject.activeSelf);
				Assert.True(game.HomeGuide.guidePerfabs[0] == null);
				Assert.Equal(0, Me(game).GuideRecordedStep);
			}
		}
	}
}
