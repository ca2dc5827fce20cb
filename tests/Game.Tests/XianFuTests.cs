/*
 * Tests a logged-in game client against an in-process server world: each test sets the player's
 * state on the server's Player record, acts through the UI with clicks, faked finger drags and
 * alert replies, then steps frames until the client catches up. The helpers open the XianFu panel,
 * find the boss under the monsters' root, swipe across it and search the server's request log.
 * Each test checks both what the client shows and what the server record holds afterwards.
 */
using GameHost;
using GameServerStandIn;
using UnityEngine;
using Xunit;
using BtnType = UnderBarNew_BtnMgr.showBtn_type;

namespace Game.Tests
{
	/// <summary>The XianFu idle defence: the boss, its box, the player's boxes, and swiping with no MP.</summary>
	[Collection("game")]
	public class XianFuTests
	{
		/// <summary>Screen points on the boss (RefreshEnemy puts it at (-56, 28) of the monsters' layer) and beside it.</summary>
		static readonly Vector2 OnBoss = new Vector2(424, 348), BesideBoss = new Vector2(760, 348);

		/// <summary>Opens the XianFu panel from the bottom bar, as a player does.</summary>
		static RefreshEnemy OpenXianFu(GameHost.Game game)
		{
			GameHost.Game.Click(game.UnderBar.transform.Find("F_Click_XianFuBtn").gameObject);
			// The panel is taken from the bottom bar's common panels, indexed by the XianFu button
			// type, and is ready only once RunUntil sees it active.
			RefreshEnemy xianFu = (RefreshEnemy)game.UnderBar.m_CommonPanel[(int)BtnType.XianFu];
			Assert.True(game.RunUntil(() => xianFu.gameObject.activeInHierarchy));
			return xianFu;
		}

		static BossPre Boss(RefreshEnemy xianFu) { return xianFu.MonstParentRoot.GetComponentInChildren<BossPre>(); }

		/// <summary>A swipe into the boss and out of it: one blow.</summary>
		static void SwipeAcrossBoss(GameHost.Game game)
		{
			// The drag starts and ends beside the boss and crosses the boss point once, then one
			// frame lets the gesture handlers run.
			FingerGestures.RaiseFingerDragBegin(0, BesideBoss, BesideBoss);
			foreach (Vector2 at in new[] { OnBoss, BesideBoss, BesideBoss }) FingerGestures.RaiseFingerDragMove(0, at, Vector2.zero);
			FingerGestures.RaiseFingerUp(0, BesideBoss, 0.2f);
			game.Frames(1);
		}

		static AlertMgr Alerts { get { return GameHost.Game.Tagged<AlertMgr>("EventManager"); } }

		static bool Asked(GameHost.Game game, string command)
		{
			// The log is locked because the server writes to it, and the match is on the exact
			// "/game " plus command text.
			lock (game.Server.Requests) return game.Server.Requests.Contains("/game " + command);
		}

		[Fact]
		public void TheBossComesAfterTheOgresIsBeatenAndLeavesABoxToChoose()
		{
			using (GameHost.Game game = GameHost.Game.LoggedIn())
			{
				Player p = game.Server.World.Find("hero2026");
				p.OgreKills = GameWorld.OgresForBoss;
				RefreshEnemy xianFu = OpenXianFu(game);
				Assert.True(game.RunUntil(() => Boss(xianFu) != null), "CHECK_BOSS brings the boss");
				int cards = p.Cards.Count;
				// The loop is capped at 5 plus the player's level blows and stops early once the
				// KO alert appears.
				for (int blow = 0; blow < 5 + p.Level && !Alerts.F_IsHasAlert(); blow++) SwipeAcrossBoss(game);
				Assert.True(game.RunUntil(() => Alerts.F_IsHasAlert()), "the boss is beaten: KO");
				Assert.Equal(1, p.BossKills);
				Assert.Null(p.Boss);

				// Answering OK to the KO alert is what brings up the boss's box.
				Alerts.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK);
				Assert.True(game.RunUntil(() => Object.FindObjectOfType(typeof(Btn_xx)) != null), "the boss's box");
				game.Frames(2);
				GameObject.Find("Free").SendMessage("OnPress", true);
				Assert.True(game.RunUntil(() => GameObject.Find("Alert_Home_Pro_ComfirmBox") != null));
				Assert.Equal(cards + 1, p.Cards.Count);
				// The new card is appended, so it sits at the old count's index.
				Assert.Equal(p.Cards[cards].Id, game.DB.m_XianFuDB.F_getOpenBossBox_CardId());
				Assert.Equal(0, p.BossBoxPrice);
			}
		}

		[Fact]
		public void TheBoxButtonOpensTheBoxesThePlayerHasAndNoMore()
		{
			using (GameHost.Game game = GameHost.Game.LoggedIn())
			{
				Player p = game.Server.World.Find("hero2026");
				p.Boxes = 1;
				OpenXianFu(game);
				Transform button = game.UnderBar.transform.Find("BoxButton");
				UILabel count = button.Find("Count").GetComponent<UILabel>();
				Assert.True(game.RunUntil(() => count.text == "1"), "the box count comes with PLAYER_INFO");
				int cards = p.Cards.Count;
				GameHost.Game.Click(button.gameObject);
				Assert.True(game.RunUntil(() => GameObject.Find("Alert_Home_Pro_ComfirmBox") != null), "the box's card shows");
				Assert.Equal(0, p.Boxes);
				Assert.Equal(cards + 1, p.Cards.Count);
				Assert.Equal(p.Cards[cards].Id, game.DB.m_PlayerDB.F_getOpenPlayerBox_CardId());
				Assert.True(game.RunUntil(() => count.text == "0" && button.Find("GrayBox").gameObject.activeSelf));

				// Answering the card's alert leaves none open, so any alert seen after Settle
				// would come from the second click.
				Alerts.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK);
				GameHost.Game.Click(button.gameObject);
				game.Settle();
				Assert.False(Alerts.F_IsHasAlert());
				Assert.Equal(cards + 1, p.Cards.Count);
			}
		}

		[Fact]
		public void WithNoMpASwipeDoesNotHitTheBoss()
		{
			using (GameHost.Game game = GameHost.Game.LoggedIn())
			{
				Player p = game.Server.World.Find("hero2026");
				p.OgreKills = GameWorld.OgresForBoss;
				p.Mp = 0;
				game.Server.World.MpRate = 0;	// no MP to swipe with, held from the clock's regeneration
				RefreshEnemy xianFu = OpenXianFu(game);
				// Waits for both the boss and the client's MP reading of 0, so the swipes start
				// with no MP.
				Assert.True(game.RunUntil(() => Boss(xianFu) != null && game.DB.m_PlayerDB.F_getPlayerMp() == 0));
				for (int blow = 0; blow < 6; blow++) SwipeAcrossBoss(game);
				Assert.Equal(0, game.DB.m_PlayerDB.F_getPlayerMp());
				// A fill of 1 is a full HP bar: no blow landed, no KILL_BOSS was sent and the
				// server still holds the boss.
				Assert.Equal(1f, Boss(xianFu).Hpfg.fillAmount);
				Assert.False(Asked(game, "KILL_BOSS"));
				Assert.NotNull(p.Boss);
			}
		}
	}
}
