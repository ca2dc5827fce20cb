/*
 * Exercises the bag panel through the game's UI against game.Server. OpenBag switches the home
 * scene to the bag and waits until the card rows number what the test seeded. Bag finds the panel
 * by its tag, CardNames reads the rows' names in hierarchy order, and Sort drives the sort box by
 * clicking its children by name. Each test first adds cards or changes stats on the server's
 * player record, then checks the lists, sorting, paging, item use and card details, polling with
 * RunUntil wherever a server answer is involved.
 */
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The bag (背包, allPanel/BeibaoPanel), opened as the home scene's buttons open it (DBManager.F_ChangeStats).</summary>
	[Collection("game")]
	public class BagTests
	{
		static GameObject OpenBag(GameHost.Game game, int cards)
		{
			game.DB.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Beibao);
			// Bag() is looked up again on every poll because the panel does not exist until the
			// switch has taken effect, and the count check waits for the first list answer.
			Assert.True(game.RunUntil(() => Bag() != null && CardNames(Bag()).Length == cards));
			game.Frames(2);
			return Bag();
		}

		/// <summary>
		/// Gives null until the panel exists, which the wait in OpenBag relies on.
		/// </summary>
		static GameObject Bag() { return GameObject.FindGameObjectWithTag("BeibaoPanelManager"); }

		/// <summary>
		/// GetComponentsInChildren skips inactive rows by default and returns the rest in hierarchy
		/// order, which is the order the assertions compare.
		/// </summary>
		static string[] CardNames(GameObject bag) { return bag.GetComponentsInChildren<ListItemMgr>().Select(c => c.Lab_name.text).ToArray(); }

		static void Click(GameObject bag, string name) { GameHost.Game.Click(bag.transform.Find(name).gameObject); }

		/// <summary>The sort box: the options clicked, then OK.</summary>
		static void Sort(GameObject bag, params string[] options)
		{
			Click(bag, "Btn_paiXu");
			// The sort box is searched for across the whole scene, not under the bag; the options
			// are the box's child names, clicked in the order given before OK.
			GameObject box = Object.FindObjectOfType<AlertSelectItem>().gameObject;
			foreach (string option in options) Click(box, option);
			Click(box, "OK");
		}

		[Fact]
		public void BrowseTheTabsSortUseAPillAndOpenACard()
		{
			using (GameHost.Game game = GameHost.Game.LoggedIn())
			{
				GameWorld world = game.Server.World;
				Player p = world.Find("hero2026");
				world.NewCard(p, 60002);
				world.NewCard(p, 60060);
				// With the one card the player starts with, these three make the 4 cards the bag
				// waits for; the third argument shows up as level 3 in the card details below.
				world.NewCard(p, 60001, 3);
				p.Hp = 40;
				GameObject bag = OpenBag(game, 4);
				Assert.Equal("4/ 1000", bag.GetComponent<BagManager>().n_LableText.text);
				// The default order here is the reverse of the ascending order checked after
				// sorting.
				Assert.Equal(new[] { "镇岳天王", "逍遥剑仙", "白衣书生", "山野小妖" }, CardNames(bag));

				Sort(bag, "Asc");
				Assert.True(game.RunUntil(() => CardNames(bag).SequenceEqual(new[] { "山野小妖", "白衣书生", "逍遥剑仙", "镇岳天王" })));

				// items: a stamina pill (体力丹) restores half the stamina
				Click(bag, "Tab_DJ");
				// The player starts with two kinds of item, so two rows are expected.
				Assert.True(game.RunUntil(() => bag.GetComponentsInChildren<ListPropsMgr>().Length == 2));
				ListPropsMgr pill = bag.GetComponentsInChildren<ListPropsMgr>().First(i => i.Lab_name.text == "体力丹");
				Assert.Equal("3", pill.Lab_num.text);
				GameHost.Game.Click(pill.gameObject);
				Assert.True(game.RunUntil(() => pill.Lab_num.text == "2"));
				// 90 is the 40 set above plus 50, which is half of a 100 maximum.
				Assert.Equal(90, game.DB.m_PlayerDB.F_getPlayerHp());
				Assert.Equal(90, p.Hp);
				// The server's count drops by the same one that the row shows.
				Assert.Equal(2, p.Props[GameWorld.StaminaPill]);

				// a card's details: name, stats, skill
				Click(bag, "Tab_SJ");
				Assert.True(game.RunUntil(() => CardNames(bag).Length == 4));
				// The card is picked by name, so the order left by the earlier sort does not
				// matter.
				GameHost.Game.Click(bag.GetComponentsInChildren<ListItemMgr>().First(c => c.Lab_name.text == "镇岳天王").gameObject);
				game.Frames(2);
				CardInfo_DetailDescManager detail = Object.FindObjectOfType<CardInfo_DetailDescManager>();
				CardDetail_InfoPanelManager info = detail.m_CardDetailObj.GetComponent<CardDetailManager>().n_InfoPanelManager;
				Assert.Equal("镇岳天王", info.n_CardNameLable.text);
				Assert.Equal("3", info.n_CardLevelLable.text);
				Assert.Equal("90-110", info.n_CardATKLable.text);
				Assert.Contains("阵容中只能有一张镇岳天王", detail.m_MonsterDetailPanelObj.GetComponent<CardDetail_MonsterDetailPanelManager>().n_SkillDescriptionLable.text);
				GameHost.Game.Click(detail.m_rightBtnObj);

				// an empty tab shows the no-item tip
				Click(bag, "Tab_FJ");
				// Both the tip's presence and its text are awaited; the text is entry 524 of the
				// game's card strings.
				Assert.True(game.RunUntil(() => bag.GetComponentInChildren<NoItemTipsLableManager>() != null
					&& bag.GetComponentInChildren<NoItemTipsLableManager>().n_LabelText.text == ResourcePack.CardStrings[524]));
				Assert.Empty(CardNames(bag));
			}
		}

		[Fact]
		public void TheCardTabComesAPageAtATimeAndTheSortKeepsTheStarsTicked()
		{
			using (GameHost.Game game = GameHost.Game.LoggedIn())
			{
				GameWorld world = game.Server.World;
				Player p = world.Find("hero2026");
				// Six 山野小妖 and five 白衣书生 plus the starting card make 12, more than one page, so
				// only ListPageSize rows show at first.
				for (int i = 0; i < 6; i++) world.NewCard(p, 60060);
				for (int i = 0; i < 5; i++) world.NewCard(p, 60002);
				GameObject bag = OpenBag(game, GameWorld.ListPageSize);
				GameHost.Game.Click(bag.GetComponentInChildren<Bag_MoreButtton>().gameObject);
				// The more button is gone once all 12 cards are listed.
				Assert.True(game.RunUntil(() => CardNames(bag).Length == 12 && bag.GetComponentInChildren<Bag_MoreButtton>() == null));

				Sort(bag, "OneStar");
				// The OneStar option leaves 6 of the 12 cards, and none of them is 山野小妖.
				Assert.True(game.RunUntil(() => CardNames(bag).Length == 6));
				Assert.DoesNotContain("山野小妖", CardNames(bag));
			}
		}

		[Fact]
		public void AnItemUsedUpIsNotUsedAgain()
		{
			using (GameHost.Game game = GameHost.Game.LoggedIn())
			{
				Player p = game.Server.World.Find("hero2026");
				p.Mp = 10;
				GameObject bag = OpenBag(game, 1);
				Click(bag, "Tab_DJ");
				Assert.True(game.RunUntil(() => bag.GetComponentsInChildren<ListPropsMgr>().Length == 2));
				ListPropsMgr pill = bag.GetComponentsInChildren<ListPropsMgr>().First(i => i.Lab_name.text == "小法力丹");
				GameHost.Game.Click(pill.gameObject);
				Assert.True(game.RunUntil(() => pill.Lab_num.text == "1"));
				GameHost.Game.Click(pill.gameObject);
				Assert.True(game.RunUntil(() => pill.Lab_num.text == "0"));
				// Two pills take mana from 10 to 100, and the server drops the emptied item's
				// entry entirely.
				Assert.Equal(100, game.DB.m_PlayerDB.F_getPlayerMp());
				Assert.False(p.Props.ContainsKey(GameWorld.ManaPill));

				// Mana is lowered on the server before a third click, so any change that click
				// made would show.
				p.Mp = 30;
				GameHost.Game.Click(pill.gameObject);
				// The requests list is filled from the server side, so it is read under its lock;
				// the wait ends when the third USE_PROPS has reached the server.
				Assert.True(game.RunUntil(() => { lock (game.Server.Requests) return game.Server.Requests.Count(r => r.EndsWith(" USE_PROPS")) == 3; }));
				// Settle runs before the checks so that any effect of the third answer would
				// already be visible.
				game.Settle();
				Assert.Equal("0", pill.Lab_num.text);
				Assert.Equal(30, p.Mp);
				Assert.Equal(100, game.DB.m_PlayerDB.F_getPlayerMp());
			}
		}
	}
}
