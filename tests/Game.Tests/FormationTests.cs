using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The formation (阵容): the home scene's Zhengrong panel, reached from the bottom bar.</summary>
	[Collection("game")]
	public class FormationTests
	{
		/// <summary>Logs in with three cards on the formation (the role card, 白衣书生, 山野小妖) and a sword in the bag, and opens the formation.</summary>
		static GameHost.Game OpenFormation(out Player p)
		{
			GameHost.Game game = GameHost.Game.LoggedIn();
			GameWorld world = game.Server.World;
			p = world.Find("hero2026");
			world.NewCard(p, 60002).Slot = 2;
			world.NewCard(p, 60060).Slot = 3;
			world.NewEquipment(p, 70001);
			GameHost.Game.Click(game.UnderBar.transform.Find("F_Click_Zhengrong").gameObject);
			Assert.True(game.RunUntil(() => Atk(game) == "80-110"));
			game.Frames(2);
			return game;
		}

		static FormationUIManager Formation(GameHost.Game game) { return GameHost.Game.Tagged<FormationUIManager>("FormationManager"); }

		static TopBarManager Top(GameHost.Game game)
		{
			FormationUIManager f = Formation(game);
			return f != null ? f.n_MainUI.GetComponentInChildren<TopBarManager>() : null;
		}

		/// <summary>The formation's total ATK on the top bar, once it shows.</summary>
		static string Atk(GameHost.Game game) { TopBarManager top = Top(game); return top != null ? top.n_LableATK.text : null; }

		static IconManager Slot(GameHost.Game game, int slot)
		{
			return Formation(game).n_MainUI.GetComponentsInChildren<IconManager>().FirstOrDefault(i => i.n_BtnIcon.TagIndex == slot - 1);
		}

		/// <summary>The change list's cells of the card or equipment named, in the list's order.</summary>
		static CellManager[] ListCells(GameHost.Game game, string name)
		{
			return Formation(game).n_ListUI.GetComponentsInChildren<CellManager>().Where(c => c.n_LableName.text == name).ToArray();
		}

		static CellManager ListCell(GameHost.Game game, string name) { return ListCells(game, name).FirstOrDefault(); }

		/// <summary>The formation card changes that the game has sent.</summary>
		static int Updates(GameHost.Game game) { lock (game.Server.Requests) return game.Server.Requests.Count(r => r.EndsWith(" UPDATE_FORMATION_CARD")); }

		[Fact]
		public void SwapCardsEquipAWeaponAndPickTheCaptain()
		{
			Player p;
			using (GameHost.Game game = OpenFormation(out p))
			{
				Assert.Equal("60-80", Top(game).n_LableDEF.text);
				Assert.Equal("3/3", Top(game).n_LableMonsterCount.text);
				Assert.Equal(3, Formation(game).n_MainUI.GetComponentsInChildren<IconManager>().Length);
				Card scholar = p.Cards.First(c => c.Id == 60002), imp = p.Cards.First(c => c.Id == 60060);

				// swap: slot 3's change button, then 白衣书生 (on slot 2) from the list
				GameHost.Game.Click(Slot(game, 3).n_BtnChange.gameObject);
				Assert.True(game.RunUntil(() => ListCell(game, "白衣书生") != null));
				GameHost.Game.Click(ListCell(game, "白衣书生").n_BtnChange.gameObject);
				Assert.True(game.RunUntil(() => scholar.Slot == 3 && Formation(game).n_MainUI.activeSelf && Slot(game, 3) != null));
				Assert.Equal(2, imp.Slot);
				Assert.Equal("80-110", Top(game).n_LableATK.text);

				// equip: slot 1's details, the weapon button, 青锋剑 from the list
				GameHost.Game.Click(Slot(game, 1).n_BtnIcon.gameObject);
				game.Frames(2);
				GameObject weapon = Object.FindObjectsOfType(typeof(DetailButton)).Cast<DetailButton>().First(b => b.n_DetailButtonType == DetailButtonManager.DetailButtonType.WeaponButton).gameObject;
				weapon.SendMessage("OnPress", true);
				Assert.True(game.RunUntil(() => ListCell(game, "青锋剑") != null));
				GameHost.Game.Click(ListCell(game, "青锋剑").n_BtnChange.gameObject);
				Assert.True(game.RunUntil(() => Atk(game) == "80-140"));
				Assert.Equal(1, p.Equipments[0].Slot);
				GameHost.Game.Click(Slot(game, 1).n_BtnIcon.gameObject);
				game.Frames(2);
				DetailUIManager details = Object.FindObjectOfType<DetailUIManager>();
				Assert.True(details.n_ItemSpriteArr[0].enabled);	// the slot's details show the weapon
				GameHost.Game.Click(details.transform.Find("System/Buttons/Close").gameObject);

				// captain: the switch, slot 2's card, the switch again
				GameObject switcher = Formation(game).n_MainUI.transform.Find("BGPanel/SwitchCaptain").gameObject;
				GameHost.Game.Click(switcher);
				GameHost.Game.Click(Slot(game, 2).n_BtnIcon.gameObject);
				Assert.True(Slot(game, 2).n_CaptainFrame.enabled);
				Assert.False(Slot(game, 1).n_CaptainFrame.enabled);
				GameHost.Game.Click(switcher);
				Assert.True(game.RunUntil(() => p.Captains.SequenceEqual(new[] { 2 })));

				// home, then the formation again: its slots show
				GameHost.Game.Click(game.UnderBar.transform.Find("F_Click_XianFuBtn").gameObject);
				GameHost.Game.Click(game.UnderBar.transform.Find("F_Click_Zhengrong").gameObject);
				Assert.True(game.RunUntil(() => Formation(game) != null && Formation(game).n_MainUI.GetComponentsInChildren<IconManager>().Length == 3));
			}
		}

		[Fact]
		public void ASlotNotOpenYetShowsTheTipAndTheLevelOpensIt()
		{
			Player p;
			using (GameHost.Game game = OpenFormation(out p))
			{
				NewIconManager newSlot = Formation(game).n_MainUI.GetComponentInChildren<NewIconManager>();
				Assert.Equal("5级开启", newSlot.n_NewIconTipsLable.GetComponent<UILabel>().text);
				GameHost.Game.Click(newSlot.n_NewIconButton);
				Assert.True(game.RunUntil(() => GameHost.Game.TipText() == ResourcePack.CardStrings[236]));
				Assert.Equal(3, p.Cards.Count);
				Assert.Equal(3, game.DB.m_FormationDB.F_GetOnFormationCardDataDic().Count);

				p.Level = 5;
				GameHost.Game.Click(newSlot.n_NewIconButton);
				Assert.True(game.RunUntil(() => Top(game).n_LableMonsterCount.text == "4/4"));
				Card drawn = p.Cards.Single(c => c.Slot == 4);
				Assert.Equal(GameWorld.CardConfigs[drawn.Id].Name, Object.FindObjectOfType<UseBag>().Lab_cardName.text);
				Assert.Equal(drawn.Gid.ToString(), game.DB.m_FormationDB.F_GetOnFormationCardDataDic()[4].n_CardGID);
			}
		}

		[Fact]
		public void ABagCardTakesASlotButNotASecondCardOfAOneOnlySkill()
		{
			Player p;
			using (GameHost.Game game = OpenFormation(out p))
			{
				Card king = game.Server.World.NewCard(p, 60001), second = game.Server.World.NewCard(p, 60001), imp = p.Cards.First(c => c.Id == 60060);
				GameHost.Game.Click(Slot(game, 3).n_BtnChange.gameObject);
				Assert.True(game.RunUntil(() => ListCells(game, "镇岳天王").Length == 2));
				GameHost.Game.Click(ListCell(game, "镇岳天王").n_BtnChange.gameObject);
				Assert.True(game.RunUntil(() => Atk(game) == "130-170"));
				Assert.Equal(3, king.Slot);
				Assert.Equal(0, imp.Slot);

				// 镇岳天王's skill allows one on the formation: the second is not sent to the server
				game.Frames(2);
				GameHost.Game.Click(Slot(game, 2).n_BtnChange.gameObject);
				Assert.True(game.RunUntil(() => ListCells(game, "镇岳天王").Length == 2));
				int sent = Updates(game);
				GameHost.Game.Click(ListCells(game, "镇岳天王").Last().n_BtnChange.gameObject);
				game.Settle();
				Assert.Equal(sent, Updates(game));
				Assert.Equal(0, second.Slot);
				Assert.Equal(2, p.Cards.First(c => c.Id == 60002).Slot);
			}
		}

		/// <summary>The change list sorted, then its next page: the page's cards are added after the sorted ones, once each.</summary>
		[Fact]
		public void TheSortedChangeListAddsItsNextPageOnce()
		{
			Player p;
			using (GameHost.Game game = OpenFormation(out p))
			{
				for (int i = 0; i < GameWorld.ListPageSize; i++) game.Server.World.NewCard(p, 60060);
				int cards = p.Cards.Count;
				GameHost.Game.Click(Slot(game, 3).n_BtnChange.gameObject);
				Assert.True(game.RunUntil(() => ListCells(game, "山野小妖").Length > 0));
				CellManager unsorted = ListCells(game, "山野小妖")[0];
				GameHost.Game.Click(Formation(game).n_ListUI.transform.Find("BGPanel/Sort").gameObject);
				GameHost.Game.Click(Object.FindObjectOfType<AlertSelectItem>().transform.Find("OK").gameObject);
				Assert.True(game.RunUntil(() => unsorted == null && Formation(game).n_ListUI.GetComponentsInChildren<CellManager>().Length == GameWorld.ListPageSize));

				Formation(game).n_ListUI.GetComponent<CreateListCellManager>().F_MoreButton();	// the list's more button
				Assert.True(game.RunUntil(() => game.DB.m_BagDB.F_GetDataArr().Count == cards));
				game.Settle();
				Assert.Equal(cards, Formation(game).n_ListUI.GetComponentsInChildren<CellManager>().Length);
			}
		}

		/// <summary>The other request shape (&amp;slot&amp;id&amp;type, as the home panel's helper and the guides send it): an equipment goes only into its own place, on a slot with a card.</summary>
		[Fact]
		public void AnEquipmentGoesOnlyIntoItsOwnPlaceOnASlotWithACard()
		{
			Player p;
			using (GameHost.Game game = OpenFormation(out p))
			{
				Equipment sword = p.Equipments[0];
				FormationDB db = game.DB.m_FormationDB;
				// as armour (type 2), on slot 4 (no card), as a weapon on slot 2
				foreach ((string post, string result) in new[] { ("&slot=2&type=2", "0"), ("&slot=4&type=1", "0"), ("&slot=2&type=1", "1") })
				{
					bool answered = false;
					db.F_SetPostValue(post + "&id=" + sword.Gid);
					db.F_SendRequestAsync(FormationDB.RequestType.ItemUpdate, () => answered = true);
					Assert.True(game.RunUntil(() => answered));
					Assert.Equal(result, db.F_GetOnFormationUpdateResult());
				}
				Assert.Equal(2, sword.Slot);
			}
		}
	}
}
