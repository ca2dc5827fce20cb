using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The new-player guide's treasure part: the home scene's treasure button puts BeginnerGuideGroupTreasure on the treasure panel of a player below level 30 who has not taken it; its taps lead to the guide's snatch.</summary>
	[Collection("game")]
	public class GuideTreasureTests
	{
		const string Account = "treasure1", Password = "secret88";
		const int Duobao = (int)LoginDB.GameGuideType.Duobao;

		/// <summary>A player who has taken every guide but the treasure's, logged in to the home scene.</summary>
		static GameHost.Game NewToTheTreasure(int level)
		{
			GameHost.Game game = new GameHost.Game();
			Player me = GuidePlayer.SignUpNewTo(game, Account, Password, LoginDB.GameGuideType.Duobao, 5);
			// The treasure opens at level 10 (feature 7): the features before it are confirmed, the treasure is still to be.
			me.Level = level;
			// Features 1 to 6 are confirmed and 7 is left open. The first test expects the guide's
			// start to confirm it.
			for (int f = 1; f < 7; f++) me.Unlocked.Add(f);
			GuidePlayer.EnterHome(game);
			return game;
		}

		static Player Me(GameHost.Game game) { return game.Server.World.Find(Account); }

		/// <summary>The treasure button of the home scene's feature menu (UnderBar_ScrollMgr.Click_DuoBao).</summary>
		static void TapTreasure(GameHost.Game game)
		{
			Assert.True(Tap(game, game.HomeScroll.ScrollItemMenu.transform.Find("Slot0/Click_DuoBao").gameObject));
		}

		static bool Tap(GameHost.Game game, GameObject button) { return GuidePlayer.Tap(game, button); }

		static BeginnerGuideGroupTreasure Guide() { return Object.FindObjectOfType<BeginnerGuideGroupTreasure>(); }

		static GameObject Finger(int i) { return Guide().fingerPanels[i].transform.Find("Finger").gameObject; }

		static bool TreasureShown() { return Object.FindObjectOfType<DuoBaoAllView>() != null; }

		[Fact]
		public void TheTreasureGuideLeadsToItsSnatchAndTheNextTapShowsNoGuide()
		{
			using (GameHost.Game game = NewToTheTreasure(GameWorld.FeatureLevels[6]))
			{
				int gold = Me(game).Gold;
				TapTreasure(game);
				Assert.True(game.RunUntil(() => Guide() != null));
				Assert.True(game.RunUntil(() => Me(game).GuideTaken[Duobao] && Me(game).Unlocked.Contains(7)));	// GAME_GUIDE SecenID=9, CONFIRM_UNLOCK featureId=7
				Assert.Equal("引导493", Guide().npcText.text);
				GameObject talk = Guide().talkBtnCollider.gameObject;
				Assert.True(Tap(game, talk));
				Assert.Equal("引导494", Guide().npcText.text);

				// The shard 4-2's details, then their "snatch": the guide's two opponents, with no request to the server.
				Assert.True(Tap(game, Finger(0)));
				DuoBaoAllView panel = Object.FindObjectOfType<DuoBaoAllView>();
				DuobaoShatterBtn shard = panel.GetComponent<BeginnerGuideTreasureHelper>().shatter4_2_btn;
				// Finger 0 opens the shard's detail alert, and finger 1 closes it.
				Assert.Equal("Alert_DetailDesc", shard.Alert.name);
				Assert.True(Tap(game, Finger(1)));
				Assert.Null(shard.Alert);
				Assert.True(panel.panel_ChooseOpp.activeSelf);
				Assert.Equal("引导495", Guide().npcText.text);
				TitleBtnView list = TitleBtnView.getInstance();
				// The expected nickname ends with a space, and that space is part of the text
				// compared.
				Assert.True(game.RunUntil(() => list.CursadeOpponent00.GetComponent<CursadeOpponent>().NickName.GetComponent<UILabel>().text == "小试牛刀 "));

				// The first opponent's details, then the guide's snatch (NEW_PLAYER_GUIDE_TREASURE): the shard is won.
				Assert.True(Tap(game, talk));
				Assert.True(list.ProInfo.gameObject.activeSelf);
				Assert.True(Tap(game, Finger(3)));
				Assert.Equal("引导496", Guide().npcText.text);
				Assert.True(game.RunUntil(() => Object.FindObjectOfType<PriReward_Fight_Lable>() != null));
				Assert.Equal(1, Me(game).ShardCounts[GameWorld.GuideTreasureShard]);
				Assert.Equal(gold + GameWorld.GuideTreasureGold, Me(game).Gold);
				Assert.True(Tap(game, talk));
				Assert.Null(Guide());
				Assert.Equal(FightingDB.Em_LoginFightScenePath.DuoBao, game.DB.m_FightingDB.n_loginfightScenePath);

				// The guide is now taken on the server, so after a new login the treasure button
				// opens the panel with no guide.
				GuidePlayer.LogOutAndIn(game, Account, Password);
				game.Settle();
				TapTreasure(game);
				Assert.True(game.RunUntil(TreasureShown));
				game.Settle();
				// Settle first, so a guide would have had time to appear.
				Assert.Null(Guide());
			}
		}

		[Fact]
		public void AtLevelThirtyTheTreasureButtonShowsNoGuideAndTellsTheServerNothing()
		{
			using (GameHost.Game game = NewToTheTreasure(30))
			{
				TapTreasure(game);
				Assert.True(game.RunUntil(TreasureShown));
				game.Settle();
				Assert.Null(Guide());
				// At level 30 neither the taken flag nor the confirm of feature 7 reaches the
				// server.
				Assert.False(Me(game).GuideTaken[Duobao]);
				Assert.DoesNotContain(7, Me(game).Unlocked);
			}
		}
	}
}
