using GameServerStandIn;
using UnityEngine;
using Xunit;
using Step = BeginnerGuideDataType.BeginnerGuideStep;

namespace Game.Tests
{
	/// <summary>The new-player guide: the login sends a new player to the first fight, then the first formation; each scene's tips step on; the server keeps where the guide is.</summary>
	[Collection("game")]
	public class GuideTests
	{
		const string Account = "newbie01", Password = "secret88";

		/// <summary>A new account that the world marks as new to the guide, played up to the scene the login sends it to.</summary>
		static GameHost.Game NewPlayer()
		{
			GameHost.Game game = new GameHost.Game();
			game.Server.World.GuideForNewPlayers = true;
			Assert.True(game.ReachLoginScreens());
			Assert.True(game.SignUp(Account, Password));
			game.EnterFirstServer();
			Assert.True(game.EnterGame());
			game.Frames(5);
			return game;
		}

		/// <summary>Logs out as the settings' account button does (back to the login scene) and logs in again.</summary>
		static void LogOutAndIn(GameHost.Game game)
		{
			game.DB.F_ReSetGameNeedInfo();
			game.DB.F_ChangeScence("login", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
			Assert.True(game.ReachLoginScreens());
			Assert.True(game.LogIn(Account, Password));
			game.EnterFirstServer();
			Assert.True(game.EnterGame());
			game.Frames(5);
		}

		/// <summary>A tap reaches a button only where NGUI's ray finds it: active, with a collider.</summary>
		static bool Tap(GameHost.Game game, GameObject button)
		{
			if (!button.activeInHierarchy || button.GetComponent<BoxCollider>() == null) return false;
			GameHost.Game.Click(button);
			game.Frames(2);
			return true;
		}

		static Player Me(GameHost.Game game) { return game.Server.World.Find(Account); }

		[Fact]
		public void ANewPlayerIsGuidedThroughTheFirstFightAndTheFirstFormation()
		{
			using (GameHost.Game game = NewPlayer())
			{
				Assert.Equal("FirstPowerUpFight", Application.loadedLevelName);
				FirstPowerUpFightUIManager fight = Object.FindObjectOfType<FirstPowerUpFightUIManager>();
				FirstPowerUpFight_BossFightUIPanelManager boss = fight.n_FirstPowerUpFight_BossFightUIPanelManager;
				UILabel line = boss.n_Tips3Manager.n_LabelPanelManager.n_Lable;
				GameObject cover = boss.n_Tips3Manager.n_CoverPanelManager.n_CoverObject;
				Assert.Equal(Step.One, fight.F_GetBeginnerGuideStep());
				Assert.Equal("引导427", line.text);
				Assert.True(Tap(game, cover));
				Assert.Equal("引导428", line.text);
				Assert.True(Tap(game, cover));
				Assert.Equal("引导429", line.text);
				Assert.True(Tap(game, cover));
				Assert.Equal(Step.Four, fight.F_GetBeginnerGuideStep());
				Assert.False(Tap(game, cover));
				Assert.True(boss.n_FingerAnimationManager.n_FingerAnimation[0].activeSelf);

				GameObject hit = boss.n_BossPanel.transform.Find("Boss").gameObject;
				Assert.True(Tap(game, hit));
				Assert.Equal(Step.Five, fight.F_GetBeginnerGuideStep());
				Assert.NotNull(Object.FindObjectOfType<FightingAllViewCtrl>());
				Assert.True(game.RunUntil(() => Me(game).GuideScene == (int)LoginDB.GameGuideType.Formation, 300));
				Assert.True(Me(game).GuideTaken[(int)LoginDB.GameGuideType.PowerUpFight]);

				LogOutAndIn(game);
				Assert.Equal("FirstFormation", Application.loadedLevelName);
				FirstFormationUIManager formation = Object.FindObjectOfType<FirstFormationUIManager>();
				Assert.Equal((int)Step.One, formation.F_Get_N_BeginnerGuideStep());
				Assert.Equal("引导418", formation.n_BeginnerGuideFormationUIPanelManager.n_TipsManager2.n_Lable.text);
				Assert.True(game.RunUntil(() => Me(game).GuideScene == 0, 300));

				Assert.True(Tap(game, formation.n_BeginnerGuideFormationUIPanelManager.n_TipsManager2.transform.Find("Skip").gameObject));
				Assert.True(game.RunUntil(() => Application.loadedLevelName == "XianFu_XT", 100));
				LogOutAndIn(game);
				Assert.Equal("XianFu_XT", Application.loadedLevelName);
			}
		}

		[Fact]
		public void SkipEndsTheFightForTheSessionOnlyTheServerSendsThePlayerBackToItsFirstStep()
		{
			using (GameHost.Game game = NewPlayer())
			{
				FirstPowerUpFightUIManager fight = Object.FindObjectOfType<FirstPowerUpFightUIManager>();
				Assert.True(Tap(game, fight.n_FirstPowerUpFight_BossFightUIPanelManager.n_Tips3Manager.n_CoverPanelManager.n_CoverObject));
				Assert.True(Tap(game, fight.n_FirstPowerUpFight_BossFightUIPanelManager.transform.Find("Skip").gameObject));
				Assert.True(game.RunUntil(() => Application.loadedLevelName == "XianFu_XT", 100));
				LoginDB.LoginType local = game.DB.m_LoginDB.F_GetLoginValue();
				Assert.Equal(LoginDB.GameGuideType.Null, local.m_BeginnerGuideSceneID);
				Assert.True(local.m_PowerUpFightFinishStatus);
				Assert.Equal((int)LoginDB.GameGuideType.PowerUpFight, Me(game).GuideScene);

				LogOutAndIn(game);
				Assert.Equal("FirstPowerUpFight", Application.loadedLevelName);
				Assert.Equal(Step.One, Object.FindObjectOfType<FirstPowerUpFightUIManager>().F_GetBeginnerGuideStep());
			}
		}

		[Fact]
		public void AnAccountTheWorldDoesNotMarkNewHasTakenEveryGuide()
		{
			using (GameHost.Game game = GameHost.Game.LoggedIn())
			{
				Assert.Equal("XianFu_XT", Application.loadedLevelName);
				foreach (LoginDB.GameGuideType guide in new[] { LoginDB.GameGuideType.PowerUpFight, LoginDB.GameGuideType.Formation, LoginDB.GameGuideType.Cursade, LoginDB.GameGuideType.PassLevel })
					Assert.False(game.DB.m_LoginDB.F_GetGotoBeginnerGuideResult(guide));
			}
		}
	}
}
