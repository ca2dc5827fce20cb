using GameServerStandIn;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
	/// <summary>The home scene's guide: the server keeps its step (RECORD_GAME_GUIDE_STEP) and a new login reads it back (GET_GAME_GUIDE_STEP).</summary>
	[Collection("game")]
	public class GuideHomeTests
	{
		const string Account = "newbie02", Password = "secret88";
		readonly ITestOutputHelper m_Out;
		public GuideHomeTests(ITestOutputHelper o) { m_Out = o; }

		/// <summary>A new account that has taken the scene guides (the login sends it home), its home guide's step still 0.</summary>
		static GameHost.Game NewPlayerAtHome(int level = 1)
		{
			GameHost.Game game = new GameHost.Game();
			Assert.True(game.ReachLoginScreens());
			Assert.True(game.SignUp(Account, Password));
			Player me = Me(game);
			me.GuideKnown = true;
			for (int i = 2; i < me.GuideTaken.Length; i++) me.GuideTaken[i] = true;
			me.Level = level;
			game.EnterFirstServer();
			Assert.True(game.EnterGame());
			Assert.Equal("XianFu_XT", Application.loadedLevelName);
			lock (game.Server.Requests) game.Frames(5);
			return game;
		}

		static Player Me(GameHost.Game game) { return game.Server.World.Find(Account); }

		[Fact]
		public void Explore()
		{
			using (GameHost.Game game = NewPlayerAtHome())
			{
				for (int i = 0; i < 8; i++)
				{
					game.Frames(1);
					GameObject g0 = game.HomeGuide.guidePerfabs[0];
					m_Out.WriteLine(i + " newer=" + PlayerPrefs.GetInt("newer") + " isBeginner=" + game.HomeGuide.isBeginner + " got=" + game.HomeGuide.IsGetServerNewerStatus
						+ " g0=" + (g0 == null ? "null" : g0.activeInHierarchy.ToString()) + " guide=" + (game.HomeGuide == null ? "null" : game.HomeGuide.gameObject.activeSelf.ToString())
						+ " panels=" + string.Join(",", System.Array.ConvertAll(game.HomeGuide.panels, p => p.activeSelf.ToString())));
				}
			}
		}
	}
}
