using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;
using G = GameHost.Game;

namespace Game.Tests
{
	/// <summary>The home scene's Qianghuan panel: a card powered up with material cards, a card at its top level reborn.</summary>
	[Collection("game")]
	public class PowerUpTests
	{
		/// <summary>
		/// Card config ids added by the tests; Open always adds Main3Star as the main card.
		/// </summary>
		const int Main3Star = 62031, Card1Star = 62011, Card2Star = 62021;

		/// <summary>Logs in, then gives the player these cards on the server.</summary>
		static G Open(out Player p, out Card main, params int[] others)
		{
			// The logged-in player already owns a card with id 60127, which is why the card
			// asserts below either leave it out or list it.
			G game = G.LoggedIn();
			p = game.Server.World.Find("hero2026");
			main = game.Server.World.AddCard(p, Main3Star);
			foreach (int id in others) game.Server.World.AddCard(p, id);
			return game;
		}

		/// <summary>The bottom bar's power-up button.</summary>
		static void ShowPanel(G game)
		{
			G.Click(game.UnderBar.transform.Find("F_Click_Qianghuan").gameObject);
			game.Settle();
		}

		/// <summary>
		/// Searches the whole panel; GetComponentsInChildren skips inactive objects by default, so
		/// only cells that are shown count.
		/// </summary>
		static T[] Cells<T>(G game) where T : Component { return game.PowerUpPanel.GetComponentsInChildren<T>(); }

		static string Name(GameObject label) { return label.GetComponent<UILabel>().text; }

		/// <summary>The select button, then a card of the list by name: its use button.</summary>
		static void ChooseMain(G game, string name)
		{
			PUR_MainPanel_SelMainCardInfoManager card = game.PowerUpPanel.n_PUR_MainPanel_SelMainCardInfoManager;
			// The first pick uses n_SelMainCard while it is shown; once a card is chosen, the card
			// info slot is clicked instead to reopen the list.
			G.Click(G.Shown(card.n_SelMainCard) ? card.n_SelMainCard : card.n_SelCardInfo);
			game.Frames(1);
			Assert.True(game.RunUntil(() => Cells<PUR_ListPanel_PowerUpCellManager>(game).Length > 0));
			Assert.True(game.Settle());
			// First throws if no cell has that name, and when two cells share the name the first
			// match is taken.
			PUR_ListPanel_PowerUpCellManager cell = Cells<PUR_ListPanel_PowerUpCellManager>(game).First(c => Name(c.Lab_name) == name);
			G.Click(cell.transform.Find("UseButton").gameObject);
			game.Frames(2);
			Assert.True(game.Settle());	// the choice's replies read, as a player waits for them
		}

		/// <summary>The material button; the material cells listed, by name.</summary>
		static string[] OpenMaterials(G game)
		{
			G.Click(game.PowerUpPanel.n_PUR_MainPanel_TabButtonManager.transform.Find("MaterialButton").gameObject);
			game.Frames(1);
			// The wait's result is not asserted, so a main card with no material candidates still
			// returns an empty array.
			game.RunUntil(() => Cells<PUR_ListPanel_PowerUpMaterialCellManager>(game).Length > 0);
			game.Frames(2);
			return Cells<PUR_ListPanel_PowerUpMaterialCellManager>(game).Select(c => Name(c.Lab_name)).ToArray();
		}

		/// <summary>The tip the game shows now (the one it replaced goes at the end of the frame).</summary>
		static string Tip(G game)
		{
			// One frame lets the replaced tip go, so TipText reads the tip from the click just
			// made.
			game.Frames(1);
			return G.TipText();
		}

		static string MaterialText(G game) { return game.PowerUpPanel.n_PUR_MainPanel_SelMaterialCardInfoManager.n_SelMaterialCardInfoLable.text; }

		[Fact]
		public void TwoMaterialsShowCostAndExpThenRaiseTheMainCardAndLeaveTheBag()
		{
			Player p; Card main;
			using (G game = Open(out p, out main, Card1Star, Card2Star))
			{
				ShowPanel(game);
				ChooseMain(game, "青云剑仙");
				Assert.Equal(new[] { "小妖", "山神" }, OpenMaterials(game).OrderBy(n => n).ToArray());
				// Clicks every material cell, which selects both materials.
				foreach (PUR_ListPanel_PowerUpMaterialCellManager c in Cells<PUR_ListPanel_PowerUpMaterialCellManager>(game)) G.Click(c.gameObject);
				Assert.Equal("2/50", game.PowerUpPanel.n_MatericaLable.text);
				// Confirms the selection; the two frames let the main panel's material text
				// update.
				G.Click(game.PowerUpPanel.n_PUR_ListPanel_TopBarUIButtonManager.n_MakeSureButton);
				game.Frames(2);
				// exp: each material its star's range plus 0.6 of what it had gained; gold: 300 a material for a 3-star card
				Assert.Contains("获得经验: 90-120", MaterialText(game));
				// Example: two materials at 300 each cost 600, taking the player from the 1000
				// login gold down to the 400 asserted at the end.
				Assert.Contains("消耗银两: 600", MaterialText(game));

				G.Click(game.PowerUpPanel.n_PUR_MainPanel_TabButtonManager.n_PowerUpButton);
				Assert.True(game.RunUntil(() => Object.FindObjectOfType(typeof(AlertHumanLvUp)) != null));
				AlertHumanLvUp alert = Object.FindObjectOfType<AlertHumanLvUp>();
				Assert.Equal("1", alert.Lab_oldLv.text);
				Assert.Equal(main.Level.ToString(), alert.Lab_newLv.text);
				// level n takes 20n exp: the levels passed and what is left at the new level make up the exp gained
				int gained = 10 * main.Level * (main.Level - 1) + main.Exp;
				Assert.InRange(gained, 90, 120);
				// Both materials are gone from the server's cards; only the starting card and the
				// raised main card remain.
				Assert.Equal(new[] { 60127, Main3Star }, p.Cards.Select(c => c.Id).OrderBy(i => i).ToArray());
				Assert.Equal(400, p.Gold);
				Assert.Equal(400, game.DB.m_PlayerDB.F_getPlayerGold());
			}
		}

		[Fact]
		public void PowerUpIsRefusedWithTheGamesTipsWithoutMainCardMaterialOrGold()
		{
			Player p; Card main;
			using (G game = Open(out p, out main, Card2Star))
			{
				// Set before the panel opens; the wait below makes sure the client has read the
				// lowered gold before any click.
				p.Gold = 300;
				ShowPanel(game);
				Assert.True(game.RunUntil(() => game.DB.m_PlayerDB.F_getPlayerGold() == 300));
				PUR_MainPanel_TabButtonManager tabs = game.PowerUpPanel.n_PUR_MainPanel_TabButtonManager;
				G.Click(tabs.n_PowerUpButton);
				// With no main card chosen, the first refusal is for the missing card, before
				// materials or gold are checked.
				Assert.Equal("请放入需要强化卡片。", Tip(game));
				ChooseMain(game, "青云剑仙");
				G.Click(tabs.n_PowerUpButton);
				Assert.Equal("请放入祭品卡片。", Tip(game));

				OpenMaterials(game);
				G.Click(Cells<PUR_ListPanel_PowerUpMaterialCellManager>(game)[0].gameObject);
				G.Click(game.PowerUpPanel.n_PUR_ListPanel_TopBarUIButtonManager.n_MakeSureButton);
				game.Frames(2);
				G.Click(tabs.n_PowerUpButton);
				Assert.StartsWith("银两不足", Tip(game));
				// Nothing was consumed: the main card and the one material card are both still on
				// the server.
				Assert.Equal(2, p.Cards.Count(c => c.Id != 60127));
			}
		}

		[Fact]
		public void MaterialsAreNeitherTheMainCardNorFormationCardsSortByStarAndSelectingAllAboveTwoStarsAsksFirst()
		{
			Player p; Card main;
			using (G game = Open(out p, out main, Card1Star, Card2Star, Main3Star))
			{
				// Slot 2 puts the 2-star card in the formation, which keeps it out of the material
				// list.
				p.Cards.First(c => c.Id == Card2Star).Slot = 2;
				ShowPanel(game);
				ChooseMain(game, "青云剑仙");
				// The list holds the 1-star card and the second 3-star copy, but not the copy
				// chosen as the main card.
				Assert.Equal(new[] { "小妖", "青云剑仙" }, OpenMaterials(game));
				G.Click(game.PowerUpPanel.n_PUR_ListPanel_TopBarUIButtonManager.transform.Find("SortButton").gameObject);
				AlertSelectItem sort = Object.FindObjectOfType<AlertSelectItem>();
				G.Click(sort.RadioBtn_Desc);
				G.Click(sort.transform.Find("OK").gameObject);
				// After the descending sort the 3-star copy comes first.
				Assert.True(game.RunUntil(() => Cells<PUR_ListPanel_PowerUpMaterialCellManager>(game).Select(c => Name(c.Lab_name)).SequenceEqual(new[] { "青云剑仙", "小妖" })));

				G.Click(game.PowerUpPanel.GetComponentInChildren<PUR_ListPanel_AllSelectButton>().gameObject);
				PUR_ListPanel_StarCheckTipsManager ask = Object.FindObjectOfType<PUR_ListPanel_StarCheckTipsManager>();
				Assert.NotNull(ask);
				// An all-select that includes a card above two stars opens the check first and
				// selects nothing until the check is confirmed.
				Assert.Equal(0, game.DB.m_BagDB.F_CheckPowerUpMaterialCardCount());
				G.Click(ask.transform.Find("MakeSure").gameObject);
				Assert.Equal(2, game.DB.m_BagDB.F_CheckPowerUpMaterialCardCount());
				Assert.Equal("2/50", game.PowerUpPanel.n_MatericaLable.text);
			}
		}

		[Fact]
		public void ACardAtItsTopLevelTakesNoMaterialAndIsRebornOneStarUpForARebirthPill()
		{
			Player p; Card main;
			using (G game = Open(out p, out main))
			{
				// Level 30 is the top level here; the next line gives exactly the one pill the
				// rebirth needs.
				main.Level = 30;
				p.Props[CardShopConfig.RebirthPill] = 1;
				ShowPanel(game);
				ChooseMain(game, "青云剑仙");
				G.Click(game.PowerUpPanel.n_PUR_MainPanel_TabButtonManager.transform.Find("MaterialButton").gameObject);
				Assert.Equal("等级已达最大，强化无任何效果！", MaterialText(game));

				G.Click(game.PowerUpPanel.n_PUR_MainPanel_TabButtonManager.transform.Find("ReBirthTab").gameObject);
				ChooseMain(game, "青云剑仙");
				Assert.True(game.RunUntil(() => MaterialText(game).Contains("需要转生丹1个, 拥有1个")));
				Assert.Contains("青云剑仙可转生为青云剑圣", MaterialText(game));
				G.Click(game.PowerUpPanel.n_PUR_MainPanel_TabButtonManager.n_ReBirthButton);
				game.Frames(2);
				// Clicking the general alert's Btn_forgo is followed by the rebirth result, as the
				// next wait shows.
				G.Click((Object.FindObjectOfType<AlertGeneral>()).Btn_forgo);
				Assert.True(game.RunUntil(() => Object.FindObjectOfType(typeof(AlertHumanReLife)) != null));
				AlertHumanReLife alert = Object.FindObjectOfType<AlertHumanReLife>();
				Assert.Equal("青云剑仙", alert.Lab_oldName.GetComponent<UILabel>().text);
				Assert.Equal("青云剑圣", alert.Lab_newName.GetComponent<UILabel>().text);
				// The reborn card is a new card with id 62041 at level 1 with one rebirth, and the
				// old main card object is removed.
				Card born = p.Cards.Single(c => c.Id == 62041);
				Assert.Equal(1, born.Level);
				Assert.Equal(1, born.ReLife);
				Assert.DoesNotContain(main, p.Cards);
				Assert.Equal(0, p.Props[CardShopConfig.RebirthPill]);
				// The rebirth costs the pill and no cash.
				Assert.Equal(0, game.DB.m_PlayerDB.F_getPlayerCash());
			}
		}

		[Fact]
		public void RebirthIsRefusedBelowTheTopLevelAndWithoutPillsOrMaterials()
		{
			Player p; Card main;
			using (G game = Open(out p, out main))
			{
				main.Level = 29;
				ShowPanel(game);
				G.Click(game.PowerUpPanel.n_PUR_MainPanel_TabButtonManager.transform.Find("ReBirthTab").gameObject);
				ChooseMain(game, "青云剑仙");
				G.Click(game.PowerUpPanel.n_PUR_MainPanel_TabButtonManager.n_ReBirthButton);
				// At level 29 the card does not count as one that can be reborn, so the tip asks
				// for a card.
				Assert.Equal("请放入需要转生的卡片。", Tip(game));

				main.Level = 30;
				// The level changed on the server only, so the card is chosen again for the client
				// to read it again.
				ChooseMain(game, "青云剑仙");
				Assert.True(game.RunUntil(() => MaterialText(game).Contains("拥有0个")));
				G.Click(game.PowerUpPanel.n_PUR_MainPanel_TabButtonManager.n_ReBirthButton);
				// too few pills and no material card: the game asks for material cards (its pill tip is never reached)
				Assert.Equal("请放入祭品卡片。", Tip(game));
				// The same Card object is still the player's only Main3Star card, so nothing
				// changed on the server.
				Assert.Same(main, p.Cards.Single(c => c.Id == Main3Star));
			}
		}
	}
}
