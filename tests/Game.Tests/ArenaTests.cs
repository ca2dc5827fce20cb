/*
 * Drives the arena panel through the game's own UI against game.Server, each test starting from a
 * logged-in game that its using block disposes. OpenArena presses the home menu's arena button,
 * waits for the panel and picks a tab, and Row then finds a board entry by the text of its rank
 * label. Server answers arrive over later frames, so every check that depends on one polls with
 * RunUntil. The tests cover the board and a won challenge, buying a challenge with or without
 * cash, and the season rewards tab.
 */
using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The arena: the player's board and the opponents, a challenge, buying a challenge, the season rewards.</summary>
	[Collection("game")]
	public class ArenaTests
	{
		/// <summary>The arena panel, as the home scene's feature menu opens it (its "竞技" button, UnderBar_ScrollMgr.Click_PaiHangBang), then a tab.</summary>
		static ArenaViewHandle OpenArena(GameHost.Game game, ArenaViewHandle.ViewType tab)
		{
			GameHost.Game.Click(game.HomeScroll.ScrollItemMenu.transform.Find("Slot8/Click_PaiHangBang").gameObject);
			// The panel only exists after the click, so the helper waits for it before looking it
			// up across the whole scene.
			Assert.True(game.RunUntil(() => Object.FindObjectOfType(typeof(ArenaViewHandle)) != null));
			ArenaViewHandle panel = Object.FindObjectOfType<ArenaViewHandle>();
			game.Frames(2);
			// The tab is found under Tabs by the enum member's name, so renaming either the member
			// or the child object breaks the lookup.
			GameHost.Game.Click(panel.transform.Find("Tabs/" + tab).gameObject);
			return panel;
		}

		/// <summary>
		/// Returns null while no row of that rank is shown, and the RunUntil waits rely on that.
		/// </summary>
		static ArenaItem Row(ArenaViewHandle arena, int rank)
		{
			foreach (ArenaItem a in arena.creater.itemParent.GetComponentsInChildren<ArenaItem>())
				if (a.ranking.text == rank.ToString()) return a;
			return null;
		}

		[Fact]
		public void TheBoardShowsRankScoreAndChallengesAndAWonChallengeSwapsTheRanks()
		{
			using (var game = GameHost.Game.LoggedIn())
			{
				ArenaViewHandle arena = OpenArena(game, ArenaViewHandle.ViewType.ArenaBattler);
				Assert.True(game.RunUntil(() => Row(arena, 4) != null && arena.statusBoard.challengeCount.text == "5/5"));
				Assert.Equal("4", arena.statusBoard.currentRank.text);
				Assert.Equal("0", arena.statusBoard.currentScore.text);
				// Rank 4 is the player's own rank, so that row offers no challenge button.
				Assert.False(Row(arena, 4).challengebutton.gameObject.activeSelf);
				Assert.Equal("初出茅庐", Row(arena, 2).nickname.text);

				GameHost.Game.Click(Row(arena, 3).challengebutton.gameObject);
				// One entry in myEnemyData means the challenge request was answered and the battle
				// was set up.
				Assert.True(game.RunUntil(() => game.DB.m_BattleDB.myEnemyData.Count == 1));
				// The battle (BattleManager, BattleUI) ends as BattleUI ends it: the result, then the callback.
				game.DB.m_BattleDB.battleResult = (int)BattleDB.EM_BattleResult.WIN;
				game.DB.m_BattleDB.onResultCallBack();
				Assert.True(game.RunUntil(() => Object.FindObjectOfType(typeof(ArenaBattleResultAlert)) != null));
				// Winning against rank 3 moves the player up to 3 and the beaten opponent down to
				// 4, which the nickname check below confirms.
				Assert.True(game.RunUntil(() => arena.statusBoard.currentRank.text == "3"));
				Assert.Equal("10", arena.statusBoard.currentScore.text);
				Assert.True(game.RunUntil(() => arena.statusBoard.challengeCount.text == "4/5"));
				Assert.Equal("铁壁将军", Row(arena, 4).nickname.text);
				// 1050 is the 1000 gold the player starts with plus 50 for the win.
				Assert.Equal(1050, game.DB.m_PlayerDB.F_getPlayerGold());
				// The regain timer counts the next challenge down in real seconds.
				Assert.True(game.RunPaced(() => arena.statusBoard.regainTime.text.StartsWith("09:5"), 3));
			}
		}

		/// <summary>Challenges the row of that rank when the server has no challenge left: the box offering one more shows.</summary>
		static UIAlertBox ChallengeWithoutChallenges(GameHost.Game game, ArenaViewHandle arena, int rank)
		{
			GameHost.Game.Click(Row(arena, rank).challengebutton.gameObject);
			// The alert is looked up only under the arena panel, so an alert opened elsewhere is
			// not matched.
			Assert.True(game.RunUntil(() => arena.GetComponentInChildren<UIAlertBox>() != null));
			UIAlertBox box = arena.GetComponentInChildren<UIAlertBox>();
			// The expected message is the row's own requremorechance string, so the check follows
			// whatever text the row holds.
			Assert.Equal(Row(arena, rank).requremorechance, box.messageLabel.text);
			return box;
		}

		[Fact]
		public void WithNoChallengeLeftOneMoreIsBoughtWithCashAndWithoutCashTheRechargeAlertShows()
		{
			using (var game = GameHost.Game.LoggedIn())
			{
				Player me = game.Server.World.Find("hero2026");
				ArenaViewHandle arena = OpenArena(game, ArenaViewHandle.ViewType.ArenaBattler);
				Assert.True(game.RunUntil(() => Row(arena, 3) != null));
				// The count is cut on the server only after the board has loaded, so the client
				// still shows the button while the server has no challenge left.
				me.ArenaChallenges = 0;
				me.ArenaRegainAt = System.DateTime.Now.AddHours(1);

				UIAlertBox box = ChallengeWithoutChallenges(game, arena, 3);
				// Confirming with no cash turns the same box into the recharge prompt and buys
				// nothing.
				GameHost.Game.Click(box.confirmBtn.gameObject);
				Assert.Equal(Row(arena, 3).pleaserecharge, box.messageLabel.text);
				Assert.Equal(0, me.ArenaChallenges);
				GameHost.Game.Click(box.cancelBtn.gameObject);

				// Exactly the price of one challenge is given, and the client's player info is
				// refreshed and awaited so that it knows the new cash before the purchase.
				me.Cash = GameWorld.ArenaRecoverCash;
				game.DB.m_PlayerDB.F_SendPlayerInfoRequest();
				Assert.True(game.RunUntil(() => game.DB.m_PlayerDB.F_getPlayerCash() == me.Cash));
				GameHost.Game.Click(ChallengeWithoutChallenges(game, arena, 3).confirmBtn.gameObject);
				Assert.True(game.RunUntil(() => game.DB.m_BattleDB.myEnemyData.Count == 1));
				// After the purchase and the challenge, the server holds one challenge and both
				// sides show the cash spent down to 0.
				Assert.Equal(1, me.ArenaChallenges);
				Assert.Equal(0, me.Cash);
				Assert.Equal(0, game.DB.m_PlayerDB.F_getPlayerCash());
			}
		}

		[Fact]
		public void TheSeasonRewardsShowThePlayersRewardAndEveryRanksReward()
		{
			using (var game = GameHost.Game.LoggedIn())
			{
				ArenaViewHandle arena = OpenArena(game, ArenaViewHandle.ViewType.ArenaRank);
				// The rank tab's status board is waited for before switching to the reward tab.
				Assert.True(game.RunUntil(() => arena.statusBoard.currentRank.text == "4"));
				GameHost.Game.Click(arena.transform.Find("Tabs/ArenaReward").gameObject);
				Assert.True(game.RunUntil(() => arena.GetComponentInChildren<ArenaRewardUIManager>() != null));
				ArenaRewardUIManager card = arena.GetComponentInChildren<ArenaRewardUIManager>();
				game.Frames(2);
				// These are the rewards expected for rank 4, the player's rank.
				Assert.Equal("400", card.seasonCoins.text);
				Assert.Equal("周日21:00", card.seasonDesp.text);
				Assert.Equal("200", card.dallyCoins.text);

				GameHost.Game.Click(card.transform.Find("AllSeasonRewards").gameObject);
				game.Frames(2);
				string ranks = "";
				// Each row's label is appended with a trailing semicolon, so the expected string
				// lists the three rank bands in child order.
				foreach (ArenaSeasonRewardsItem i in arena.GetComponentsInChildren<ArenaSeasonRewardsItem>()) ranks += i.rankLabel.text + ";";
				Assert.Equal("第1名;第2~3名;第4~10名;", ranks);
			}
		}
	}
}
