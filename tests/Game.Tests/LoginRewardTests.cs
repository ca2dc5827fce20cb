using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The daily login reward wheel, shown after the login as the home screen shows it (GuanQiaCEOMgr).</summary>
	[Collection("game")]
	public class LoginRewardTests
	{
		/// <summary>Logs an account in on a day with the spins given.</summary>
		static GameHost.Game LogInWithSpins(int spins)
		{
			GameHost.Game game = new GameHost.Game();
			// The spins are set on the account before the login, because the client reads them at
			// the login.
			game.Server.World.AddAccount("hero2026", "secret88").RewardTimes = spins;
			Assert.True(game.ReachLoginScreens());
			Assert.True(game.LogIn("hero2026", "secret88"));
			game.EnterFirstServer();
			Assert.True(game.EnterGame());
			game.Settle();
			return game;
		}

		/// <summary>The home screen's first view after a login with a spin left: the wheel (GuanQiaCEOMgr.n_LoginRewardPrefab), shown by itself.</summary>
		static LoginRewardPanelManager ShowWheel(GameHost.Game game)
		{
			LoginRewardPanelManager wheel = null;
			// The wheel appears only after the home scene has started, so it is polled for.
			Assert.True(game.RunUntil(() => (wheel = Object.FindObjectOfType<LoginRewardPanelManager>()) != null));
			return wheel;
		}

		[Fact]
		public void ASpinStopsOnTheServersPrizeWhichReachesThePlayer()
		{
			using (GameHost.Game game = LogInWithSpins(1))
			{
				LoginRewardPanelManager wheel = ShowWheel(game);
				Transform items = wheel.n_LoginPriceTurn.n_IconParent.transform;
				Assert.Equal(12, items.childCount);
				Assert.NotNull(items.Find("0/Gold"));       // 500 gold
				Assert.Equal("500", items.Find("0").GetComponent<LoginPriceItemManager>().n_Lable.text);
				Assert.NotNull(items.Find("1/Cash"));
				Assert.NotNull(items.Find("2/Exp"));
				Assert.NotNull(items.Find("3/Card"));       // a card, named from the card tables
				Assert.Equal("1", wheel.n_TimesManager.n_LableReward.text);

				// The server picks the prize, so the pick is set before the spin.
				game.Server.World.Find("hero2026").RewardPick = 5;    // 1000 gold
				GameHost.Game.Click(wheel.n_LoginPriceButton.gameObject);
				Assert.True(game.RunUntil(() => wheel.n_ImageManager.n_LableDescription.text == "1000!"));
				Assert.True(wheel.n_ImageManager.n_SpriteGold.enabled);
				// The spin count falls from 1 to 0, and the spin button is hidden once none are
				// left.
				Assert.Equal("0", wheel.n_TimesManager.n_LableReward.text);
				Assert.False(wheel.n_LoginPriceButton.gameObject.activeSelf);
				// 1000 starting gold plus the 1000 prize makes 2000, on the client and on the
				// server alike.
				Assert.Equal(2000, game.DB.m_PlayerDB.F_getPlayerGold());
				Assert.Equal(2000, game.Server.World.Find("hero2026").Gold);

				// The wheel closes and the announcements follow.
				Assert.True(game.RunUntil(() => Object.FindObjectOfType(typeof(LoginADUI_Manager)) != null));
				Assert.Null(Object.FindObjectOfType(typeof(LoginRewardPanelManager)));
			}
		}
	}
}
