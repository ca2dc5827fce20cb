/*
 * Tests two guides that start the first time a feature opens: the first challenge level, entered
 * from the home scroll's challenge button, and the first shop, entered from the bag's empty item
 * tab. Each test gets its game from NotTaken, which clears the player's taken flag on the server
 * world's record and then logs out and in, so the client's login data reports the guide as still
 * to go. Every tap goes through GuidePlayer.Tap. It returns false when a button is inactive or has
 * no enabled collider, and some asserts rely on that to show that a guide cover is blocking a
 * button. The tests step each guide by tapping what it leaves open. Along the way they check tip
 * labels and guide steps, plus the server record's taken flags, gold and cards.
 */
using GameServerStandIn;
using UnityEngine;
using Xunit;
using Guide = LoginDB.GameGuideType;
using Step = BeginnerGuideDataType.BeginnerGuideStep;

namespace Game.Tests
{
	/// <summary>Two guides the home scene starts the first time a feature opens: the first challenge level (the bottom bar's challenge button) and the first shop (the bag's no-item tip).</summary>
	[Collection("game")]
	public class GuideLevelShopTests
	{
		/// <summary>
		/// NotTaken and LogOutAndIn both use this pair, so the account that is logged in and the
		/// record that Me reads stay the same.
		/// </summary>
		const string Account = "hero2026", Password = "secret88";

		/// <summary>A player that has not taken the guide given: the login tells the game so (FIRST_LOGIN_CHECK's GuideStatus).</summary>
		static GameHost.Game NotTaken(Guide guide, System.Action<Player> also = null)
		{
			GameHost.Game game = GameHost.Game.LoggedIn(Account, Password);
			// The flag is changed on the server's record, and the client only learns of it through
			// a fresh login, so the relogin below is required.
			Me(game).GuideTaken[(int)guide] = false;
			// The optional hook edits the same server record before the relogin, so the login also
			// sees its changes, such as the level set by PastLevelThree.
			if (also != null) also(Me(game));
			LogOutAndIn(game);
			// Every caller needs this: the login must report the given guide as pending, or the
			// guide scene is never offered.
			Assert.True(game.DB.m_LoginDB.F_GetGotoBeginnerGuideResult(guide));
			return game;
		}

		/// <summary>
		/// This adds game.Settle after GuidePlayer.LogOutAndIn, so callers can inspect the scene
		/// the login chose straight away.
		/// </summary>
		static void LogOutAndIn(GameHost.Game game)
		{
			GuidePlayer.LogOutAndIn(game, Account, Password);
			game.Settle();
		}

		/// <summary>
		/// Reads the server world's record, so asserts on it check what the server stored and not
		/// what the client holds.
		/// </summary>
		static Player Me(GameHost.Game game) { return game.Server.World.Find(Account); }

		static bool Tap(GameHost.Game game, GameObject button) { return GuidePlayer.Tap(game, button); }

		/// <summary>
		/// Returns what RunUntil returns for the condition that Unity's loaded level name equals
		/// the given scene.
		/// </summary>
		static bool Reach(GameHost.Game game, string scene) { return game.RunUntil(() => Application.loadedLevelName == scene); }

		//--------------------------------------------------------------- the first challenge level
		static GameObject ChallengeButton(GameHost.Game game) { return game.HomeScroll.ScrollItemMenu.transform.Find("Click_ChuanGuan").gameObject; }

		/// <summary>The button that the challenge guide's cover of a step leaves open.</summary>
		static GameObject StepButton(FirstChallengeLevelGuide_ChallengeLevelUIPanelManager level, int cover, Step step)
		{
			// Cover index and step are separate choices: cover i leaves open its child named
			// "Step" followed by the step's number, so callers pass both to reach the right
			// button.
			return level.n_TipsCoverManager.n_TipsCoverAnimation[cover].transform.Find("Step" + (int)step).gameObject;
		}

		static FirstChallengeLevelGuide_UIPanelManager EnterChallengeGuide(GameHost.Game game)
		{
			// The tap enters the guide scene only because NotTaken left PassLevel pending; in the
			// third test the same state opens the map from a different button instead.
			Assert.True(Tap(game, ChallengeButton(game)));
			Assert.True(Reach(game, "FirstChallengeLevelGuide"));
			game.Frames(2);
			return Object.FindObjectOfType<FirstChallengeLevelGuide_UIPanelManager>();
		}

		[Fact]
		public void TheFirstChallengeTapPlaysTheChallengeGuideWhichLeavesOnTheMap()
		{
			using (GameHost.Game game = NotTaken(Guide.PassLevel))
			{
				// Gold before the guide, so the reward can be checked as an exact increase at the
				// seventh step.
				int gold = Me(game).Gold;
				FirstChallengeLevelGuide_UIPanelManager guide = EnterChallengeGuide(game);
				FirstChallengeLevelGuide_ChallengeLevelUIPanelManager level = guide.n_ChallengeLevelUIPanel.GetComponent<FirstChallengeLevelGuide_ChallengeLevelUIPanelManager>();
				UILabel line = level.n_TipsManager2.n_Lable;
				Assert.Equal("引导474", line.text);
				// The server marks the guide taken as soon as the guide scene runs, before any of
				// its steps is played.
				Assert.True(game.RunUntil(() => Me(game).GuideTaken[(int)Guide.PassLevel]));

				// Tapping the first cover moves the guide straight to Step.Three.
				Assert.True(Tap(game, guide.m_Cover[0]));
				Assert.Equal(Step.Three, guide.F_GetGameGuideStep());
				Assert.Equal("引导475", line.text);
				Assert.True(Tap(game, StepButton(level, 0, Step.Four)));
				Assert.Equal("引导477", line.text);
				Assert.True(level.n_BGPanelManager.n_BGMonster.activeSelf);
				Assert.True(Tap(game, StepButton(level, 1, Step.Five)));
				Assert.True(level.n_BGPanelManager.n_BGMonsterDetailUI.activeSelf);
				Assert.True(Tap(game, StepButton(level, 2, Step.Six)));
				// Step.Seven is not reached by the tap itself, so the test waits for it; the
				// result panel that follows shows the guide level's exp with a leading "+".
				Assert.True(game.RunUntil(() => guide.F_GetGameGuideStep() == Step.Seven));
				Assert.Equal("+" + GameWorld.GuideLevelExp, Object.FindObjectOfType<Pro_CG_UnhavePic>().Lable_Exp.text);
				// Gold must rise by exactly GameWorld.GuideLevelGold over the value read before
				// the guide.
				Assert.True(game.RunUntil(() => game.DB.m_PlayerDB.F_getPlayerGold() == gold + GameWorld.GuideLevelGold));	// the guide's point, won once

				Assert.True(Tap(game, StepButton(level, 3, Step.Eight)));
				// The seventh cover's step closes the result panel.
				Assert.Null(Object.FindObjectOfType<Pro_CG_UnhavePic>());
				Assert.Equal("引导478", line.text);
				Assert.True(Tap(game, StepButton(level, 4, Step.Nine)));
				Assert.Equal("引导466", line.text);
				Assert.True(level.n_BGPanelManager.n_BGBossDetailUI.activeSelf);
				Assert.True(Tap(game, StepButton(level, 5, Step.Ten)));
				Assert.True(game.RunUntil(() => guide.F_GetGameGuideStep() == Step.Eleven));
				Assert.True(Tap(game, StepButton(level, 6, Step.Twelve)));
				// The last step leaves the guide scene for the home scene and opens the
				// ChuangGuanView map there.
				Assert.True(Reach(game, "XianFu_XT"));
				Assert.True(game.RunUntil(() => Object.FindObjectOfType<ChuangGuanView>() != null));
				// Once the guide is finished, the client's login data no longer reports PassLevel
				// as pending.
				Assert.False(game.DB.m_LoginDB.F_GetGotoBeginnerGuideResult(Guide.PassLevel));
			}
		}

		[Fact]
		public void SkipLeavesForTheMapAndTheNextLoginsTapOpensTheMap()
		{
			using (GameHost.Game game = NotTaken(Guide.PassLevel))
			{
				FirstChallengeLevelGuide_UIPanelManager guide = EnterChallengeGuide(game);
				// The Skip button under Tips2 ends the guide at its first line and goes to the map
				// just as the last step does.
				Assert.True(Tap(game, guide.n_ChallengeLevelUIPanel.transform.Find("Tips2/Skip").gameObject));
				Assert.True(Reach(game, "XianFu_XT"));
				Assert.True(game.RunUntil(() => Object.FindObjectOfType<ChuangGuanView>() != null));
				// A skip still counts as taking the guide on the server.
				Assert.True(game.RunUntil(() => Me(game).GuideTaken[(int)Guide.PassLevel]));

				// After the relogin the guide is no longer pending, so the same challenge button
				// opens the map in the home scene without a scene change.
				LogOutAndIn(game);
				Assert.False(game.DB.m_LoginDB.F_GetGotoBeginnerGuideResult(Guide.PassLevel));
				Assert.True(Tap(game, ChallengeButton(game)));
				Assert.True(game.RunUntil(() => Object.FindObjectOfType<ChuangGuanView>() != null));
				Assert.Equal("XianFu_XT", Application.loadedLevelName);
			}
		}

		[Fact]
		public void TheMoreLayersChallengeButtonPassesTheGuideByForThisLoginOnly()
		{
			using (GameHost.Game game = NotTaken(Guide.PassLevel))
			{
				// The challenge button under the bottom bar's More layer opens the map but never
				// enters the guide scene.
				Assert.True(Tap(game, game.UnderBar.transform.Find("More/Layer/F_Click_Chuangguan").gameObject));
				Assert.True(game.RunUntil(() => Object.FindObjectOfType<ChuangGuanView>() != null));
				// This clears only the client's pending flag; the server's taken flag stays false,
				// which is why the next login reports the guide pending again.
				Assert.False(game.DB.m_LoginDB.F_GetGotoBeginnerGuideResult(Guide.PassLevel));
				Assert.False(Me(game).GuideTaken[(int)Guide.PassLevel]);

				LogOutAndIn(game);
				Assert.True(game.DB.m_LoginDB.F_GetGotoBeginnerGuideResult(Guide.PassLevel));
			}
		}

		//--------------------------------------------------------------- the first shop
		/// <summary>The bag's item tab, empty: its tip (NoItemTipsButton) is the way to the shop. The tab is chosen once the card tab has come.</summary>
		static GameObject NoItemTip(GameHost.Game game)
		{
			// With the server record's props cleared, the item tab has nothing to list, which is
			// the case that shows NoItemTipsButton.
			Me(game).Props.Clear();
			game.DB.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Beibao);
			GameObject bag = null;
			// Waits for the tagged bag panel and for a ListItemMgr inside it before choosing the
			// item tab.
			Assert.True(game.RunUntil(() => (bag = GameObject.FindGameObjectWithTag("BeibaoPanelManager")) != null && bag.GetComponentInChildren<ListItemMgr>() != null));
			game.Frames(2);
			// Uses Click directly rather than Tap, so the tab switch skips the active-and-collider
			// check.
			GameHost.Game.Click(bag.transform.Find("Tab_DJ").gameObject);
			NoItemTipsButton tip = null;
			Assert.True(game.RunUntil(() => (tip = bag.GetComponentInChildren<NoItemTipsButton>()) != null));
			game.Frames(2);
			return tip.gameObject;
		}

		static LuckyPoke OneDraw(GameHost.Game game)
		{
			// Returns the first LuckyPoke of type one, or null if the shop panel has none yet,
			// which is why the test polls it inside RunUntil.
			foreach (LuckyPoke d in game.ShopPanel.GetComponentsInChildren<LuckyPoke>()) if (d.type == LuckyPoke.Type.one) return d;
			return null;
		}

		/// <summary>A player of level 2 that has confirmed the power-up feature: the login counts the prologue's third level done (NewFeaturesInspector).</summary>
		static void PastLevelThree(Player p)
		{
			p.Level = 2;
			p.Unlocked.Add(1);
		}

		[Fact]
		public void TheEmptyItemTabLeadsANewPlayerThroughAFreeDrawInTheFirstShop()
		{
			using (GameHost.Game game = NotTaken(Guide.ShopQKD, PastLevelThree))
			{
				// Card count before the free draw, compared at the end with one more card.
				int cards = Me(game).Cards.Count;
				Assert.True(Tap(game, NoItemTip(game)));
				Assert.True(Reach(game, "FirstShop"));
				game.Settle();
				TrueData_FirstShopMgr guide = Object.FindObjectOfType<TrueData_FirstShopMgr>();
				UILabel line = guide.XiaoLongNv_Say;
				GameObject speaker = line.transform.parent.gameObject;
				Assert.Equal("引导479", line.text);
				Assert.True(Tap(game, speaker));
				Assert.Equal("引导480", line.text);
				// As with the challenge guide, the server marks the shop guide taken while its
				// opening lines are still showing.
				Assert.True(game.RunUntil(() => Me(game).GuideTaken[(int)Guide.ShopQKD]));
				Assert.True(Tap(game, speaker));
				Assert.True(guide.n_FingerAniamtionManager[0].activeSelf);
				// Once the first finger appears, the speaker no longer takes taps, so the guide
				// can only go on through the top bar's LuckyPoke button.
				Assert.False(Tap(game, speaker));

				Assert.True(Tap(game, game.ShopPanel.n_BGPanel.transform.Find("TopBar/LuckyPoke").gameObject));
				Assert.True(guide.n_FingerAniamtionManager[1].activeSelf);
				// Waits until the single draw exists and its time label shows the exact free-draw
				// text the test expects.
				Assert.True(game.RunUntil(() => OneDraw(game) != null && OneDraw(game).timeLabel.text == "免费抽取一次"));
				Assert.True(Tap(game, OneDraw(game).transform.Find("Button").gameObject));
				// The speaker is hidden while the draw plays.
				Assert.False(guide.XiaoLongNv.activeSelf);
				UseBag drawn = null;
				Assert.True(game.RunUntil(() => (drawn = Object.FindObjectOfType<UseBag>()) != null));
				// Closing the UseBag result brings the speaker back with the next line and the
				// third finger.
				Assert.True(Tap(game, drawn.transform.Find("Close").gameObject));
				Assert.Equal("引导481", line.text);
				Assert.True(guide.n_FingerAniamtionManager[2].activeSelf);
				Assert.True(Tap(game, speaker));
				Assert.Equal("引导482", line.text);
				Assert.True(Tap(game, speaker));
				Assert.True(Reach(game, "XianFu_XT"));
				// The last speaker tap returns to the home scene with the shop panel shown there.
				Assert.True(game.RunUntil(() => GameHost.Game.Shown(game.ShopPanel.gameObject)));
				Assert.False(game.DB.m_LoginDB.F_GetGotoBeginnerGuideResult(Guide.ShopQKD));
				Assert.True(game.RunUntil(() => Me(game).Cards.Count == cards + 1));
			}
		}

		[Fact]
		public void BeforeTheProloguesThirdLevelTheTipOnlySaysSo()
		{
			// Without PastLevelThree, the player is below what the login needs for the prologue's
			// third level to count as done.
			using (GameHost.Game game = NotTaken(Guide.ShopQKD))
			{
				Assert.True(Tap(game, NoItemTip(game)));
				// The tip only shows a message: the scene stays XianFu_XT and the guide stays
				// pending.
				Assert.Equal("需完成序章第三关", GameHost.Game.TipText());
				Assert.Equal("XianFu_XT", Application.loadedLevelName);
				Assert.True(game.DB.m_LoginDB.F_GetGotoBeginnerGuideResult(Guide.ShopQKD));
			}
		}
	}
}
