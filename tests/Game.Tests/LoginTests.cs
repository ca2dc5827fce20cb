using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The game keeps its state in statics (the engine's object tree), so its tests run one at a time.</summary>
	[CollectionDefinition("game", DisableParallelization = true)]
	public class GameCollection { }

	[Collection("game")]
	public class LoginTests
	{
		[Fact]
		public void NewAccountRegistersLogsInAndGetsItsPlayerInfo()
		{
			using (GameHost.Game game = new GameHost.Game())
			{
				Assert.True(game.ReachLoginScreens());
				Assert.True(game.SignUp("hero2026", "secret88"));
				game.EnterFirstServer();
				Assert.True(game.EnterGame());
				Assert.Equal("XianFu_XT", Application.loadedLevelName);
				game.Settle();
				Assert.Equal(1, game.DB.m_PlayerDB.F_getPlayerLv());
				Assert.Equal(1000, game.DB.m_PlayerDB.F_getPlayerGold());
				Assert.True(game.Server.World.Find("hero2026").HasRole);
				Assert.Equal(game.Server.World.Find("hero2026").Nickname, game.DB.m_LoginDB.F_GetLoginValue().m_strName);
			}
		}

		[Fact]
		public void WrongPasswordShowsTheRefusalAndDoesNotLogIn()
		{
			using (GameHost.Game game = new GameHost.Game())
			{
				game.Server.World.AddAccount("hero2026", "secret88");
				Assert.True(game.ReachLoginScreens());
				Assert.False(game.LogIn("hero2026", "wrong123"));
				Assert.Equal(GameServerStandIn.ResourcePack.Strings[27], GameHost.Game.TipText());
				Assert.False(game.Panels.SelectServiceUI.activeInHierarchy);
			}
		}
	}
}
