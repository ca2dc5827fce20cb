/*
 * Tests the crusade screen through the game's UI against game.Server. OpenCrusade opens the Taofa
 * panel from the bottom bar, presses its crusade button and waits until the first opponent's name
 * arrives. Fight opens a seat's details and presses Fight there, and Text reads a named child
 * label. The tests cover a won fight's rewards, a lost fight, a name search and a fight without
 * stamina.
 */
using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The crusade (Taofa): the opponents list, an opponent's details, the fight and its playback.</summary>
	[Collection("game")]
	public class CrusadeTests
	{
		/// <summary>The bottom bar's Taofa, then the crusade button: the list asks the server (CRUSADE_LIST).</summary>
		static TitleBtnView OpenCrusade(GameHost.Game game)
		{
			game.UnderBar.F_Click_Taofa();
			game.Frames(2);
			// The panel is taken from the bottom bar's panel array, using the Taofa enum value as
			// the index.
			TaoFaPanelManager panel = (TaoFaPanelManager)game.UnderBar.m_CommonPanel[(int)UnderBarNew_BtnMgr.showBtn_type.Taofa];
			GameHost.Game.Click(panel.GetComponentInChildren<CrusadeAnimManager>().BtnTaoFa);
			TitleBtnView view = panel.GetComponentInChildren<TitleBtnView>();
			// The name label stays empty until the opponents list has been answered.
			Assert.True(game.RunUntil(() => Text(view.CursadeOpponent00, "NickName") != ""));
			return view;
		}

		static string Text(GameObject go, string child) { return go.transform.Find(child).GetComponent<UILabel>().text; }

		/// <summary>Clicks the seat's opponent, then Fight in its details.</summary>
		static void Fight(GameHost.Game game, TitleBtnView view, int seat)
		{
			GameHost.Game.Click(view.ViewContent.transform.Find("Opponent" + seat).gameObject);
			game.Frames(2);
			GameHost.Game.Click(view.ProInfo.transform.Find("Fight").gameObject);
		}

		[Fact]
		public void CrusadeListsOpponentsAndAWonFightPlaysBackAndPaysItsReward()
		{
			using (var game = GameHost.Game.LoggedIn())
			{
				game.Server.World.HpRate = 0;	// the HP that the fight spends, held from the clock's regeneration
				TitleBtnView view = OpenCrusade(game);
				Assert.Equal("小试牛刀", Text(view.CursadeOpponent00, "NickName"));
				Assert.Equal("8 - 12", Text(view.CursadeOpponent00, "Atk"));
				// Only three opponents are listed, so the fourth seat is hidden.
				Assert.False(view.ViewContent.transform.Find("Opponent3").gameObject.activeSelf);

				Fight(game, view, 0);
				Assert.Equal("25", Text(view.ProInfo.gameObject, "WinGetGold"));
				Assert.True(game.RunUntil(() => Object.FindObjectOfType(typeof(Pro_CG_UnhavePic)) != null));
				Pro_CG_UnhavePic result = Object.FindObjectOfType<Pro_CG_UnhavePic>();
				Assert.Equal("+9", result.Lable_Exp.text);
				Assert.Equal("+25", result.Lable_Gold.text);
				// 1025 is the starting 1000 gold plus the 25 shown as the win's reward.
				Assert.True(game.RunUntil(() => game.DB.m_PlayerDB.F_getPlayerGold() == 1025));
				// With regeneration held at zero, the server's stamina stays at 99 after the
				// fight.
				Assert.Equal(99, game.Server.World.Find("hero2026").Hp);
			}
		}

		[Fact]
		public void AStrongerDefenceWinsTheFightTheLoseStampShowsAndTheLoserPaysSilver()
		{
			using (var game = GameHost.Game.LoggedIn())
			{
				TitleBtnView view = OpenCrusade(game);
				Fight(game, view, 2);
				Assert.True(game.RunUntil(() => Object.FindObjectOfType(typeof(FightingAllViewCtrl)) != null));
				FightingAllViewCtrl fight = Object.FindObjectOfType<FightingAllViewCtrl>();
				Assert.False(fight.F_getIsWin());
				UISprite stamp = fight.ctrl.Stamp02.GetComponent<UISprite>();
				// The stamp's atlas is swapped to the losing one some time after the fight starts,
				// so it is polled.
				Assert.True(game.RunUntil(() => stamp.atlas.name == "StampLose"));
				Assert.True(game.RunUntil(() => Object.FindObjectOfType(typeof(Pro_CG_UnhavePic)) != null));
				Assert.Equal("+1", (Object.FindObjectOfType<Pro_CG_UnhavePic>()).Lable_Exp.text);
				Assert.Equal(-5, game.DB.m_FightingDB.F_getResult_loseGold());
				// 995 is 1000 less the 5 silver the loser pays.
				Assert.True(game.RunUntil(() => game.DB.m_PlayerDB.F_getPlayerGold() == 995));
			}
		}

		[Fact]
		public void ASearchListsOnlyTheOpponentsOfThatName()
		{
			using (var game = GameHost.Game.LoggedIn())
			{
				TitleBtnView view = OpenCrusade(game);
				game.DB.m_FightingDB.SendNet_ForCrusadeSearch("铁壁");
				Assert.True(game.RunUntil(() => Text(view.CursadeOpponent00, "NickName") == "铁壁将军"));
				// Only one opponent matches the search, so the second seat is hidden.
				Assert.False(view.ViewContent.transform.Find("Opponent1").gameObject.activeSelf);
			}
		}

		[Fact]
		public void AFightWithoutStaminaShowsTheGamesTipAndChangesNothing()
		{
			using (var game = GameHost.Game.LoggedIn())
			{
				Player me = game.Server.World.Find("hero2026");
				// Stamina is zeroed on the server before the list opens.
				me.Hp = 0;
				TitleBtnView view = OpenCrusade(game);
				Fight(game, view, 0);
				Assert.True(game.RunUntil(() => GameHost.Game.TipText() != null));
				// Settle lets any late answer arrive before checking that no reward animation
				// appeared and that gold and exp are unchanged.
				game.Settle();
				Assert.Null(Object.FindObjectOfType(typeof(MoveAndDisappearCtrl)));
				Assert.Equal(1000, me.Gold);
				Assert.Equal(0, me.Exp);
			}
		}
	}
}
