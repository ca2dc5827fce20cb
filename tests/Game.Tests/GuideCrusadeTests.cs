/*
 * Plays the first-crusade guide of a player who has taken every other guide. It checks the guide's
 * tips, the reward fight and the battle against the guide's opponent, as well as the server's
 * record that the guide was taken. Each test then checks that the next crusade tap opens the
 * crusade panel on the home scene instead of the guide. A second path skips the guide, and a third
 * uses the bottom bar's button, which opens the crusade without the guide.
 */
using GameServerStandIn;
using UnityEngine;
using Xunit;
using Step = BeginnerGuideDataType.BeginnerGuideStep;

namespace Game.Tests
{
	/// <summary>The new-player guide's first crusade: the home scene's crusade button sends a player who has not taken it to "FirstCrusade"; its steps lead to the guide's fight and back home.</summary>
	[Collection("game")]
	public class GuideCrusadeTests
	{
		const string Account = "crusader1", Password = "secret88";
		/// <summary>
		/// Index of the crusade guide in the server player's GuideTaken flags.
		/// </summary>
		const int Cursade = (int)LoginDB.GameGuideType.Cursade;

		/// <summary>A player who has taken every guide but the crusade's, logged in to the home scene.</summary>
		static GameHost.Game NewToTheCrusade()
		{
			GameHost.Game game = new GameHost.Game();
			// Sets up the account as new to the crusade guide only, with 5 as the last argument,
			// then enters the home scene.
			GuidePlayer.SignUpNewTo(game, Account, Password, LoginDB.GameGuideType.Cursade, 5);
			GuidePlayer.EnterHome(game);
			return game;
		}

		static Player Me(GameHost.Game game) { return game.Server.World.Find(Account); }

		/// <summary>The crusade button of the home scene's feature menu (UnderBar_ScrollMgr.Click_TaoFa).</summary>
		static void TapCrusade(GameHost.Game game)
		{
			// The button's path inside the feature menu's first slot.
			GameHost.Game.Click(game.HomeScroll.ScrollItemMenu.transform.Find("Slot1/Click_TaoFa").gameObject);
			game.Frames(2);
		}

		static bool Tap(GameHost.Game game, GameObject button) { return GuidePlayer.Tap(game, button); }

		static FirstCursade_PanelManager Guide() { return Object.FindObjectOfType<FirstCursade_PanelManager>(); }

		static string Tip() { return Guide().n_TipsManager2.n_Lable.text; }

		[Fact]
		public void TheFirstCrusadeGuidesToTheFightAndTheNextTapOpensTheCrusade()
		{
			using (GameHost.Game game = NewToTheCrusade())
			{
				game.Server.World.HpRate = 0;	// the HP that the fight spends, held from the clock's regeneration
				TapCrusade(game);
				Assert.True(game.RunUntil(() => Application.loadedLevelName == "FirstCrusade" && Guide() != null));
				// The server marks the guide as taken on its own, without any further tap.
				Assert.True(game.RunUntil(() => Me(game).GuideTaken[Cursade]));
				game.Frames(2);
				// The first tip ends with the logged-in player's name.
				Assert.Equal("引导440：" + game.DB.m_LoginDB.F_GetLoginValue().m_strName, Tip());
				Assert.True(Guide().n_FingerAnimationManager.n_FingerAnimation[0].activeSelf);
				// The guide's reward fight (FirstDB: FIGHTING against the guide's opponent) is paid on the server.
				TrueData_FirstCrusade_Mgr reward = Object.FindObjectOfType<TrueData_FirstCrusade_Mgr>();
				// The reward labels fill in only after the server replies, hence the wait.
				Assert.True(game.RunUntil(() => reward.RW_getGold.text == "25"));
				Assert.Equal("9", reward.RW_getExp.text);
				Assert.Equal(99, Me(game).Hp);

				Assert.True(Tap(game, Guide().n_CrusadeAnimManager.BtnTaoFa));
				Assert.True(game.RunUntil(() => Tip() == "引导441"));
				TitleBtnView list = TitleBtnView.getInstance();
				CursadeOpponent first = list.CursadeOpponent00.GetComponent<CursadeOpponent>();
				// The opponent's name and ATK come from the server, so the test waits for them.
				Assert.True(game.RunUntil(() => first._NickName.text == "小试牛刀" && first._Atk.text == "885-897"));

				Assert.True(Tap(game, list.CursadeOpponent00));
				Assert.Equal("引导442", Tip());
				Assert.True(list.ProInfo.gameObject.activeSelf);
				Assert.True(Tap(game, list.ProInfo.transform.Find("Fight").gameObject));
				// Pressing Fight hides the opponent's info panel.
				Assert.False(list.ProInfo.gameObject.activeSelf);
				Assert.True(game.RunUntil(() => Object.FindObjectOfType<BattleManager>() != null));
				// The battle's first enemy card is 60341, the guide's opponent.
				Assert.Equal(60341, game.DB.m_BattleDB.myEnemyData[0].cardId);

				// The battle (BattleManager, BattleUI) ends as BattleUI ends it: the result, then the callback.
				game.DB.m_BattleDB.battleResult = (int)BattleDB.EM_BattleResult.WIN;
				game.DB.m_BattleDB.onResultCallBack();
				Assert.True(game.RunUntil(() => Object.FindObjectOfType<Pro_CG_UnhavePic>() != null));
				Assert.Equal("引导443", Tip());
				Pro_CG_UnhavePic result = Object.FindObjectOfType<Pro_CG_UnhavePic>();
				Assert.Equal("+3", result.Lable_Exp.text);
				Assert.Equal("+30", result.Lable_Gold.text);
				Assert.True(Tap(game, result.transform.Find("OK").gameObject));
				// The result's OK returns to the home scene.
				Assert.True(game.RunUntil(() => Application.loadedLevelName == "XianFu_XT"));
				game.Settle();

				TapCrusade(game);
				// Once the guide is taken, the crusade tap stays on the home scene and shows the
				// crusade panel.
				Assert.Equal("XianFu_XT", Application.loadedLevelName);
				Assert.True(TaofaShown(game));
			}
		}

		static bool TaofaShown(GameHost.Game game)
		{
			// The crusade panel is the under bar's common panel at the Taofa index.
			return game.UnderBar.m_CommonPanel[(int)UnderBarNew_BtnMgr.showBtn_type.Taofa].gameObject.activeInHierarchy;
		}

		[Fact]
		public void SkipEndsTheGuideAtTheHomePageAndTheNextTapOpensTheCrusade()
		{
			using (GameHost.Game game = NewToTheCrusade())
			{
				TapCrusade(game);
				Assert.True(game.RunUntil(() => Application.loadedLevelName == "FirstCrusade" && Guide() != null));
				Assert.True(Tap(game, Guide().n_CrusadeAnimManager.BtnTaoFa));
				Assert.True(game.RunUntil(() => Tip() == "引导441"));
				Assert.True(Tap(game, Guide().n_TipsManager2.transform.Find("Skip").gameObject));
				Assert.True(game.RunUntil(() => Application.loadedLevelName == "XianFu_XT"));
				game.Settle();
				// Skipping leaves the home tab selected without the crusade panel.
				Assert.Equal(UnderBarNew_BtnMgr.showBtn_type.ShouYe, GameHost.Game.Tagged<ControlManager>("ControlManager").mGshowBtn_type);
				Assert.False(TaofaShown(game));
				// The client no longer sends the player to this guide, and the server records it
				// as taken.
				Assert.False(game.DB.m_LoginDB.F_GetGotoBeginnerGuideResult(LoginDB.GameGuideType.Cursade));
				Assert.True(game.RunUntil(() => Me(game).GuideTaken[Cursade]));

				TapCrusade(game);
				Assert.Equal("XianFu_XT", Application.loadedLevelName);
				Assert.True(TaofaShown(game));
			}
		}

		[Fact]
		public void TheBottomBarsCrusadeButtonOpensTheCrusadeWithoutTheGuideAndTellsTheServerNothing()
		{
			using (GameHost.Game game = NewToTheCrusade())
			{
				// The bottom bar's own crusade handler is called directly, not through the feature
				// menu.
				game.UnderBar.F_Click_Taofa();
				game.Frames(2);
				Assert.Equal("XianFu_XT", Application.loadedLevelName);
				Assert.True(TaofaShown(game));
				Assert.False(game.DB.m_LoginDB.F_GetGotoBeginnerGuideResult(LoginDB.GameGuideType.Cursade));
				// This path leaves the server's guide flag false and the client's guide check
				// false as well.
				Assert.False(Me(game).GuideTaken[Cursade]);
			}
		}
	}
}
