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
				// LogIn returns false on the refusal, and the server select panel never opens.
				Assert.False(game.LogIn("hero2026", "wrong123"));
				Assert.Equal(GameServerStandIn.ResourcePack.Strings[27], GameHost.Game.TipText());
				Assert.False(game.Panels.SelectServiceUI.activeInHierarchy);
			}
		}

		[Fact]
		public void RegisteringWithTwoDifferentPasswordsShowsTheMismatchAndRegistersNothing()
		{
			using (GameHost.Game game = new GameHost.Game())
			{
				Assert.True(game.ReachLoginScreens());
				game.OpenLoginPanel();
				GameHost.Game.Click(game.Panels.LoginUI.transform.Find("Register").gameObject);
				Assert.True(game.RunUntil(() => GameHost.Game.Shown(game.Panels.RegisterUI)));
				game.Frames(2);
				BoxPanelManager box = game.Panels.RegisterUI.GetComponentInChildren<BoxPanelManager>();
				GameHost.Game.Type(box.n_InputEmail, "lingyun88");
				GameHost.Game.Type(box.n_InputPassWord1, "secret88");
				GameHost.Game.Type(box.n_InputPassWord2, "secret89");
				GameHost.Game.Click(game.RegisterButton);
				Assert.Equal(GameServerStandIn.ResourcePack.Strings[14], GameHost.Game.TipText());
				// The mismatch is refused with no account added to the server's world.
				Assert.Null(game.Server.World.Find("lingyun88"));
			}
		}

		[Fact]
		public void ARoleNameTypedIsCheckedWhenEnteredAndTaken()
		{
			using (GameHost.Game game = new GameHost.Game())
			{
				game.Server.World.AddPlayer("baihu2025", "白虎");
				// An empty name with NicknameSet false makes the login open the name prompt,
				// CMMsgUI, before the game.
				game.Server.World.AddPlayer("lingyun88", "").NicknameSet = false;
				Assert.True(game.ReachLoginScreens());
				Assert.True(game.LogIn("lingyun88", "pwlingyun88"));
				game.EnterFirstServer();
				Assert.True(game.RunUntil(() => GameHost.Game.Shown(game.Panels.CMMsgUI)));
				game.Frames(2);
				GameObject name = game.Panels.CMMsgUI.GetComponentInChildren<CMMsgBoxPanelManager>().n_InputName;
				GameHost.Game.Type(name, "白虎");
				GameHost.Game.Submit(name);
				// A name that is already taken is refused on submit, and the first input status
				// stays false.
				Assert.Equal(game.DB.F_GetStrById(16), GameHost.Game.TipText());
				Assert.False(game.Panels.CMMsgUI.GetComponent<CMMsgUIManager>().F_GetInputStatus()[0]);

				// A free name passes the submit check, and Confirm then enters the home scene with
				// the name saved on both sides.
				GameHost.Game.Type(name, "云中君");
				GameHost.Game.Submit(name);
				GameHost.Game.Click(game.Panels.CMMsgUI.transform.Find("Confirm").gameObject);
				Assert.True(game.RunUntil(() => Application.loadedLevelName == "XianFu_XT"));
				Assert.Equal("云中君", game.Server.World.Find("lingyun88").Nickname);
				Assert.Equal("云中君", game.DB.m_LoginDB.F_GetLoginValue().m_strName);
			}
		}

		/// <summary>The resource check with a newer app on the server: its update prompt (Login/UpdatePanel_prefab).</summary>
		static UpdatePanelSP AppUpdatePrompt(GameHost.Game game, string version)
		{
			// The version is set before the first frames run, so the resource check already sees
			// it.
			game.Server.World.AppVersion = version;
			UpdatePanelSP prompt = null;
			Assert.True(game.RunUntil(() => (prompt = Object.FindObjectOfType<UpdatePanelSP>()) != null));
			game.Frames(2);
			Assert.True(prompt.n_button_Canel.activeSelf);
			return prompt;
		}

		[Fact]
		public void ANewerAppAsksForTheUpdateWhichOpensTheStoreOrIsPutOff()
		{
			using (GameHost.Game game = new GameHost.Game())
			{
				GameHost.Game.Click(AppUpdatePrompt(game, "1.1").n_button_OK);
				Assert.Equal(new[] { "itms-apps://itunes.apple.com/cn/app/sou-shen-lu-q-ban-shui-mo/idAPP_STORE_ID?mt=8" }, Application.OpenedUrls);
			}
			// Each new game starts with Application.OpenedUrls empty, so the URL opened in the
			// first block does not show up here.
			using (GameHost.Game game = new GameHost.Game())
			{
				GameHost.Game.Click(AppUpdatePrompt(game, "1.0.1").n_button_Canel);	// a version of three parts is newer too
				Assert.True(game.ReachLoginScreens());
				Assert.Empty(Application.OpenedUrls);
			}
		}
	}
}
