/*
 * Exercises the treasure screen against the server: shards held, snatching a shard from an
 * opponent, synthesizing and collecting the treasure, and using a truce item. LoggedInWith creates
 * a fresh account with the given shards and truce items before logging in, so the client's first
 * fetch already carries them. OpenTreasure switches the screen and waits until only the first
 * treasure's three shard buttons show. ShowShards makes the client ask the server for the counts,
 * and Counts joins the active shard buttons' labels into one string for comparison.
 */
using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The treasure screen (Duobao): shards held, snatching a shard, synthesis, the truce.</summary>
	[Collection("game")]
	public class TreasureTests
	{
		/// <summary>Logs in a player who already holds these shards and truce items.</summary>
		static GameHost.Game LoggedInWith(int truces, params int[] shards)
		{
			GameHost.Game game = new GameHost.Game();
			// The account is created on the server before any login, so nothing needs to be
			// fetched again.
			Player p = game.Server.World.AddAccount("hero2026", "secret88");
			if (truces > 0) game.Server.World.GiveProps(p, GameWorld.TruceProp, truces);
			// Each listed shard is held once.
			foreach (int s in shards) p.ShardCounts[s] = 1;
			Assert.True(game.ReachLoginScreens() && game.LogIn("hero2026", "secret88"));
			game.EnterFirstServer();
			Assert.True(game.EnterGame());
			game.Settle();
			return game;
		}

		/// <summary>Opens the treasure screen (showBtn_type.Duobao), which shows the first treasure's three shards (TREASURE_INFO).</summary>
		static DuoBaoView OpenTreasure(GameHost.Game game)
		{
			game.DB.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Duobao);
			game.Frames(2);
			DuoBaoView view = Object.FindObjectOfType<DuoBaoView>();
			Assert.Equal(GameWorld.EquipmentConfigs[79501].Name, view.ScrollLayer_Mgr.GetComponent<ScrollLayerMgr>().FaBaoName.text);
			// The fourth shard button hides once the first treasure's three shards are shown.
			Assert.True(game.RunUntil(() => !view.BasicUI_Mgr.GetComponent<BasicUIMgr_Duobao>().ShatterBtns[3].gameObject.activeSelf));
			return view;
		}

		/// <summary>Taps the first treasure and waits for the reply to its TREASURE_INFO: the shards then show the server's counts
		/// (before it, a refresh can show the counts that FightingDB already holds).</summary>
		static void ShowShards(GameHost.Game game, DuoBaoView view)
		{
			GameHost.Game.Click(view.ScrollLayer_Mgr.GetComponent<ScrollLayerMgr>().m_Dictionary[79501]);
			// Settle must report success, so the shard counts then come from the server's reply.
			Assert.True(game.Settle());
		}

		static string Counts(DuoBaoView view)
		{
			string s = "";
			foreach (DuobaoShatterBtn b in view.BasicUI_Mgr.GetComponent<BasicUIMgr_Duobao>().ShatterBtns)
				if (b.gameObject.activeSelf) s += b.CountLabel.text;
			return s;
		}

		[Fact]
		public void ASnatchedShardCompletesTheTreasureWhichIsSynthesizedAndCollected()
		{
			using (GameHost.Game game = LoggedInWith(0, 82001, 82002))
			{
				DuoBaoView view = OpenTreasure(game);
				// Shards 82001 and 82002 are held, and the third is missing.
				Assert.Equal("110", Counts(view));

				// The shard's details answer "snatch" (OK): the players holding it are listed.
				view.BasicUI_Mgr.GetComponent<BasicUIMgr_Duobao>().ShatterBtns[2].SendMessage("F_AlertCallBack", AlertMgr.EM_AlertRetVal.OK);
				TitleBtnView list = Object.FindObjectOfType<TitleBtnView>();
				// Waits for the first opponent's name to be filled in.
				Assert.True(game.RunUntil(() => list.CursadeOpponent00.GetComponent<CursadeOpponent>().NickName.GetComponent<UILabel>().text == "小试牛刀"));
				GameHost.Game.Click(list.CursadeOpponent00);
				game.Frames(2);
				Assert.Equal("碎片3", list.ProInfo.ShatterName.GetComponent<UILabel>().text);
				GameHost.Game.Click(list.ProInfo.transform.Find("Fight").gameObject);
				Assert.True(game.RunUntil(() => Object.FindObjectOfType(typeof(PriReward_Fight_Lable)) != null));
				PriReward_Fight_Lable won = Object.FindObjectOfType<PriReward_Fight_Lable>();
				// Exp, then gold, from the snatch win.
				Assert.Equal("+9 +0", won.Lable_Exp.text + " " + won.Lable_Gold.text);
				// The close button is pressed through its OnPress message.
				won.GetComponentInChildren<Btn_xx>().SendMessage("OnPress", true);

				GameHost.Game.Click(list.transform.Find("Back").gameObject);
				ShowShards(game, view);
				// The snatched third shard now shows as held.
				Assert.Equal("111", Counts(view));
				DuoBaoHcAndMZ_Mgr buttons = view.HeChengAndMianZhang_Mgr.GetComponent<DuoBaoHcAndMZ_Mgr>();
				GameHost.Game.Click(buttons.Button_hecheng);
				// Synthesis spends all three shards and reveals the collect button.
				Assert.True(game.RunUntil(() => buttons.Button_shouBao.activeSelf && Counts(view) == "000"));
				GameHost.Game.Click(buttons.Button_shouBao);
				Assert.True(game.RunUntil(() => Object.FindObjectOfType(typeof(He2Cheng2)) != null));
				// The server records the treasure and also adds it as an equipment.
				Assert.Equal(new[] { 79501 }, game.Server.World.Find("hero2026").Treasures);
				Assert.Contains(game.Server.World.Find("hero2026").Equipments, e => e.Id == 79501);
				// The synthesis window closes by itself.
				Assert.True(game.RunUntil(() => Object.FindObjectOfType(typeof(He2Cheng2)) == null));
			}
		}

		[Fact]
		public void WithoutAShardOrATruceItemTheGamesOwnPromptsShow()
		{
			using (GameHost.Game game = LoggedInWith(0, 82001, 82002))
			{
				DuoBaoHcAndMZ_Mgr buttons = OpenTreasure(game).HeChengAndMianZhang_Mgr.GetComponent<DuoBaoHcAndMZ_Mgr>();
				// With a shard missing, the synthesize button is hidden and the grey one shows
				// instead.
				Assert.False(buttons.Button_hecheng.activeSelf);
				GameHost.Game.Click(buttons.hecheng_Btn_hui);
				Assert.StartsWith("法宝碎片不足", GameHost.Game.TipText());
				GameHost.Game.Click(buttons.Button_MianZhan);
				// Without a truce item, the truce button opens an alert.
				Assert.True(game.RunUntil(() => Object.FindObjectOfType(typeof(NotEnoughtPowerAlert)) != null));
				Assert.Empty(game.Server.World.Find("hero2026").Treasures);
			}
		}

		[Fact]
		public void TheTruceItemStartsTheTruceTimer()
		{
			using (GameHost.Game game = LoggedInWith(1))
			{
				DuoBaoHcAndMZ_Mgr buttons = OpenTreasure(game).HeChengAndMianZhang_Mgr.GetComponent<DuoBaoHcAndMZ_Mgr>();
				GameHost.Game.Click(buttons.Button_MianZhan);
				// The truce button hides once the timer starts.
				Assert.True(game.RunUntil(() => !buttons.Button_MianZhan.activeSelf));
				// The timer starts at one hour; the pattern allows for up to ten seconds having
				// passed before the label is read.
				Assert.Matches("^(01:00:00|00:59:5[0-9])$", buttons.CD_Mz_Font.GetComponent<UILabel>().text);
				// The single truce item is used up on the server.
				Assert.False(game.Server.World.Find("hero2026").Props.ContainsKey(GameWorld.TruceProp));
			}
		}

		[Fact]
		public void TheWinChanceWordFollowsTheLevelGap()
		{
			using (GameHost.Game game = LoggedInWith(0))
			{
				// The player is set to level 10 before the screen opens.
				game.Server.World.Find("hero2026").Level = 10;
				DuoBaoView view = OpenTreasure(game);
				view.BasicUI_Mgr.GetComponent<BasicUIMgr_Duobao>().ShatterBtns[0].SendMessage("F_AlertCallBack", AlertMgr.EM_AlertRetVal.OK);
				TitleBtnView list = Object.FindObjectOfType<TitleBtnView>();
				// Waits until the third opponent's data is in.
				Assert.True(game.RunUntil(() => game.DB.m_FightingDB.F_getCrusadeArr(2) != null));
				// three opponents: the two empty seats hide
				Assert.True(game.RunUntil(() => list.ViewContent.GetComponentsInChildren<CursadeOpponent>().Length == 3));
				string[] words = new string[3];
				for (int seat = 0; seat < 3; seat++)
				{
					// Selects each seat through its handler name (F_clickBtn01_Opponent and
					// onward).
					list.SendMessage("F_clickBtn0" + (seat + 1) + "_Opponent");
					// The opponent's level is joined with the chance word shown for that seat.
					words[seat] = game.DB.m_FightingDB.F_getCrusadeArr(seat).n_lv + list.ProInfo.probabilityLabel.text;
				}
				// Against level 10, the opponents at levels 2 and 1 show one word, and the one at
				// level 40 shows the other.
				Assert.Equal(new[] { "2较低", "1较低", "40较高" }, words);
			}
		}
	}
}
