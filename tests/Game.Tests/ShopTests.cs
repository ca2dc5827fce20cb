/*
 * Drives the home scene's shop panel against the host's in-process server and checks that the
 * client's labels and DB getters agree with the server's Player record after each step. Open sets
 * the player's cash, MP and bag on the server, makes the client fetch its props anew, and opens
 * the shop. Tab, Alert and BuyAndConfirm then click through tabs and pop-up windows, polling with
 * RunUntil because replies land over later frames. A purchase only passes when both the server
 * field and the client getter have moved. The xUnit "game" collection keeps these tests from
 * running in parallel with the others in it.
 */
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;
using G = GameHost.Game;

namespace Game.Tests
{
	/// <summary>The home scene's ShangCheng panel: goods, lucky draws and backgrounds bought with cash; recharge that no store pays.</summary>
	[Collection("game")]
	public class ShopTests
	{
		/// <summary>Logs in, gives the player cash and no items on the server, opens the shop from the bottom bar (which fetches the player anew).</summary>
		static G Open(int cash, out Player p, int mp = 100)
		{
			// Logs in through the host, then looks the player up on the server by account so the
			// test can write its fields directly.
			G game = G.LoggedIn();
			p = game.Server.World.Find("hero2026");
			// Only the server's cash changes here. The client learns it from the player fetch that
			// opening the shop sends, which the wait below checks for.
			p.Cash = cash;
			game.Server.World.MpRate = 0;	// the MP that pills give, held from the clock's regeneration
			// Set after the rate is zeroed, so the MP stays at the given value (100 unless the
			// caller passes another).
			p.Mp = mp;
			p.Props.Clear();	// none of a new player's pills (the game asks for its items anew): what is bought is all the player has
			// The client's props data is cleared, then asked for anew, so its counts match the bag
			// that was just emptied on the server.
			game.DB.m_PropsDB.F_ReSetData();
			game.DB.m_PropsDB.F_GetGameDataFromServer();
			G.Click(game.UnderBar.transform.Find("F_Click_ShangCheng").gameObject);
			// The wait ends only when the client's cash equals the new value, which proves the
			// shop's player fetch has arrived.
			Assert.True(game.RunUntil(() => game.DB.m_PlayerDB.F_getPlayerCash() == cash));
			PanelSteps.Settle(game);	// the list, made anew at each reply about the bag, is then the last one
			return game;
		}

		/// <summary>
		/// Without includeInactive, Unity's GetComponentsInChildren returns components on active
		/// objects only, so hidden cells are not counted.
		/// </summary>
		static T[] Shown<T>(G game) where T : Component { return game.ShopPanel.GetComponentsInChildren<T>(); }

		/// <summary>A tab of the top bar, then the cells of its list.</summary>
		static T[] Tab<T>(G game, string tab) where T : Component
		{
			G.Click(game.ShopPanel.n_BGPanel.transform.Find("TopBar/" + tab).gameObject);
			// One frame lets the tab click be handled before the list is polled.
			game.Frames(1);
			Assert.True(game.RunUntil(() => Shown<T>(game).Length > 0));
			PanelSteps.Settle(game);
			// The cells are read again after settling, because the list can be rebuilt while
			// replies arrive.
			return Shown<T>(game);
		}

		/// <summary>The one-card draw as the list shows it now (the list makes it anew each time it is told the bag's size).</summary>
		static LuckyPoke OneDraw(G game) { return Shown<LuckyPoke>(game).FirstOrDefault(d => d.type == LuckyPoke.Type.one); }

		static T Alert<T>(G game) where T : Object
		{
			// The RunUntil result is ignored. On a timeout this returns null, and the caller's
			// next use fails instead.
			game.RunUntil(() => Object.FindObjectOfType(typeof(T)) != null);
			return Object.FindObjectOfType<T>();
		}

		/// <summary>The buy button of a cell, then "sure" on the window that asks.</summary>
		static void BuyAndConfirm(G game, GameObject buy)
		{
			G.Click(buy);
			// The confirm window is found by type, so only one may be open at a time.
			G.Click(Alert<Shop_BuyTipsButtonManager>(game).transform.Find("Buttons/Sure").gameObject);
		}

		[Fact]
		public void EachSaleTypeListsPriceAndDiscountAndTwoGoodsBoughtReachTheBag()
		{
			Player p;
			using (G game = Open(1000, out p))
			{
				// Single also asserts that the Hot tab has exactly one cell.
				Shop_ListCell_LuckyPokeManager hot = Tab<Shop_ListCell_LuckyPokeManager>(game, "Hot").Single();
				Assert.Equal("大法力丹", hot.n_LableManager.n_LableTitle.text);
				Assert.Equal(new[] { "1000", "500" }, new[] { hot.n_LableManager.n_LableGold.text, hot.n_LableManager.n_LableGoldOff.text });
				// The Hot pack is priced with the gold icon, which is why its cost never comes out
				// of cash in the total checked below.
				Assert.True(hot.n_ImageManager.n_SignOff.enabled && hot.n_ImageManager.n_IconGold.enabled);
				BuyAndConfirm(game, hot.n_ButtonManager.n_ButtonBuy);	// a pack of 5
				G.Click(Alert<Shop_BuySuccessTipsManager>(game).transform.Find("OK").gameObject);
				// Open emptied the bag, so both counts of 5 come wholly from this purchase.
				Assert.Equal(new[] { 5, 5 }, new[] { p.Props[GameWorld.BigManaPill], game.DB.m_PropsDB.F_GetHasPropsNum(GameWorld.BigManaPill) });
				LuckyPoke[] draws = Tab<LuckyPoke>(game, "LuckyPoke");
				Assert.Equal(new[] { "280", "2520" }, draws.Select(d => d.priceLabel.text).ToArray());
				Assert.Equal(2, Tab<Shop_ListCell_IndividualManager>(game, "Individual").Length);
				Shop_ListCell_ItemManager[] items = Tab<Shop_ListCell_ItemManager>(game, "Item");
				// Each title is paired with its list price, in the order the cells are shown.
				Assert.Equal(new[] { "法力丹 20", "体力丹 50", "转生丹 100" }, items.Select(c => c.n_LableManager.n_LableTitle.text + " " + c.n_LableManager.n_LableGold.text).ToArray());
				Assert.True(items[1].n_LableManager.n_LableGoldOff.enabled);
				// The second item lists 50 but shows a discounted 40.
				Assert.Equal("40", items[1].n_LableManager.n_LableGoldOff.text);

				foreach (Shop_ListCell_ItemManager item in items.Take(2))
				{
					BuyAndConfirm(game, item.n_ButtonManager.n_ButtonBuy);
					G.Click(Alert<Shop_BuySuccessTipsManager>(game).transform.Find("OK").gameObject);
					// Gives the OK click a frame to take effect before the next purchase looks for
					// its windows.
					game.Frames(1);
				}
				// 1000 − 20 − 40 = 940. The second item is charged its discounted 40, not its
				// listed 50.
				Assert.Equal(1000 - 20 - 40, p.Cash);
				Assert.Equal(p.Cash, game.DB.m_PlayerDB.F_getPlayerCash());
				Assert.Equal(new[] { 1, 1 }, new[] { p.Props[GameWorld.ManaPill], p.Props[GameWorld.StaminaPill] });
				Assert.Equal(new[] { 1, 1 }, new[] { game.DB.m_PropsDB.F_GetHasPropsNum(GameWorld.ManaPill), game.DB.m_PropsDB.F_GetHasPropsNum(GameWorld.StaminaPill) });
			}
		}

		[Fact]
		public void TheOneCardDrawIsFreeOnceThenCountsDownAndTheNextDrawCostsCash()
		{
			Player p;
			using (G game = Open(300, out p))
			{
				Tab<LuckyPoke>(game, "LuckyPoke");
				// The one-card draw is looked up anew on each poll, since the list rebuilds its
				// cells.
				Assert.True(game.RunUntil(() => OneDraw(game) != null && OneDraw(game).timeLabel.text == "免费抽取一次"));
				int cards = p.Cards.Count;
				// The free draw is a direct click with no confirm window.
				G.Click(OneDraw(game).transform.Find("Button").gameObject);
				UseBag drawn = Alert<UseBag>(game);
				Assert.NotEqual("", drawn.Lab_cardName.text);
				G.Click(drawn.transform.Find("Close").gameObject);
				// After the free draw the label switches to the countdown text.
				Assert.True(game.RunUntil(() => OneDraw(game) != null && OneDraw(game).timeLabel.text == "免费时间：48小时后"));
				// The free draw leaves cash untouched.
				Assert.Equal(300, game.DB.m_PlayerDB.F_getPlayerCash());

				// Once the free draw is spent, the same button goes through the confirm window and
				// charges cash.
				BuyAndConfirm(game, OneDraw(game).transform.Find("Button").gameObject);
				Alert<UseBag>(game);
				// One card from the free draw and one from the paid draw.
				Assert.Equal(cards + 2, p.Cards.Count);
				// 300 − 280 = 20, with 280 being the one-card price the draw tab lists.
				Assert.Equal(20, p.Cash);
				Assert.Equal(20, game.DB.m_PlayerDB.F_getPlayerCash());
			}
		}

		[Fact]
		public void ABoughtBackgroundIsUsedInPlaceOfTheOldOne()
		{
			Player p;
			using (G game = Open(100, out p))
			{
				Shop_ListCell_IndividualManager[] cells = Tab<Shop_ListCell_IndividualManager>(game, "Individual");
				// The marker sits on the background in use, which is the first one at the start.
				Assert.True(cells[0].n_ImageManager.n_SignItem.enabled);
				Assert.False(cells[1].n_ImageManager.n_SignItem.enabled);
				BuyAndConfirm(game, cells[1].n_ButtonManager.n_ButtonBuy);
				// The Use button appears once the purchase reply has reached the cell.
				Assert.True(game.RunUntil(() => G.Shown(cells[1].n_ButtonManager.n_ButtonUse)));
				// 100 − 100 = 0, so the second background costs exactly the cash given.
				Assert.Equal(0, game.DB.m_PlayerDB.F_getPlayerCash());

				G.Click(cells[1].n_ButtonManager.n_ButtonUse);
				Assert.True(game.RunUntil(() => cells[1].n_ImageManager.n_SignItem.enabled));
				// The marker moves; it is never on both cells.
				Assert.False(cells[0].n_ImageManager.n_SignItem.enabled);
				Assert.Equal(2, game.DB.m_PlayerDB.F_getGameBgType());
				Assert.Equal(2, p.GameBg);
				Assert.Equal(0, p.Cash);

				// the player fetched anew (home and back to the shop) keeps it
				p.Cash = 7;
				G.Click(game.UnderBar.transform.Find("F_Click_XianFuBtn").gameObject);
				G.Click(game.UnderBar.transform.Find("F_Click_ShangCheng").gameObject);
				// Waiting for cash 7 proves the fresh fetch arrived, so the background type read
				// next comes from that fetch.
				Assert.True(game.RunUntil(() => game.DB.m_PlayerDB.F_getPlayerCash() == 7));
				Assert.Equal(2, game.DB.m_PlayerDB.F_getGameBgType());
			}
		}

		[Fact]
		public void TooLittleCashShowsTheNotEnoughAlertAndRechargeStaysUnpaid()
		{
			Player p;
			using (G game = Open(30, out p))
			{
				// The second item costs 40 after its discount, more than the 30 held.
				G.Click(Tab<Shop_ListCell_ItemManager>(game, "Item")[1].n_ButtonManager.n_ButtonBuy);
				Shop_NotEnoughTipsButtonManager notEnough = Alert<Shop_NotEnoughTipsButtonManager>(game);
				Assert.NotNull(notEnough);
				// No confirm window is opened alongside the not-enough alert.
				Assert.Null(Object.FindObjectOfType(typeof(Shop_BuyTipsButtonManager)));
				Assert.False(p.Props.ContainsKey(GameWorld.StaminaPill));

				G.Click(notEnough.transform.Find("Buttons/Cancel").gameObject);
				game.Frames(1);
				// Cancelling leaves cash as it was.
				Assert.Equal(30, p.Cash);

				G.Click(game.ShopPanel.n_BGPanel.transform.Find("RechargeButton").gameObject);
				// The recharge panel lists two products.
				Assert.True(game.RunUntil(() => Object.FindObjectsOfType(typeof(ListCell_CashBuyManager)).Length == 2));
				ListCell_CashBuyManager product = (ListCell_CashBuyManager)Object.FindObjectsOfType(typeof(ListCell_CashBuyManager))[0];
				G.Click(product.n_BuyButtonManager.gameObject);
				// The click reaches the App Store payment for the product; no cash arrives from
				// it.
				Assert.Contains("AppStore payment cash_60", PlatformSDK.Calls);

				// a channel build asks the server for an order and hands it to the channel's payment, which is never paid
				game.DB.m_ShopDB.F_SendBuyCash91Request();
				Assert.True(game.RunUntil(() => game.DB.m_ShopDB.F_GetShopDB91BuyCashOrderResult()));
				Assert.True(game.DB.m_ShopDB.F_Get91OrderResult());
				// The order id from the server reply is passed to the channel payment, together
				// with an amount of 0 and an empty string.
				game.DB.m_DeviceFun.payForCoin(game.DB.m_ShopDB.F_Get91OrderID(), 0, string.Empty);
				Assert.Equal(new[] { game.DB.m_ShopDB.F_Get91OrderID() }, p.Orders.ToArray());
				Assert.Contains("91 payment " + p.Orders[0], PlatformSDK.Calls);
				game.Settle();
				// No cash purchase request reaches the server, so the unpaid order credits
				// nothing.
				Assert.DoesNotContain(game.Server.Requests, r => r.EndsWith(" BUY_INGOT"));
				Assert.Equal(30, p.Cash);
				Assert.Equal(30, game.DB.m_PlayerDB.F_getPlayerCash());
			}
		}

		[Fact]
		public void TheRefillAlertBuysAndUsesAManaPillAndStopsAtThreeADay()
		{
			Player p;
			using (G game = Open(100, out p, 0))
			{
				// Open was given 0 MP, and the client sees that value.
				Assert.Equal(0, game.DB.m_PlayerDB.F_getPlayerMp());
				G.Tagged<AlertMgr>("EventManager").F_ShowAlert(AlertMgr.EM_AlertStyle.Homg_Pro_NotEnoughtPower);
				NotEnoughtPowerAlert refill = Alert<NotEnoughtPowerAlert>(game);
				// With no pills used today, the count of uses left shows 3.
				Assert.True(game.RunUntil(() => refill.useCountLabel.text == "3"));
				// Use stays hidden until a pill is owned.
				Assert.False(G.Shown(refill.BtnUse));
				G.Click(refill.BtnBuy);
				Assert.True(game.RunUntil(() => G.Shown(refill.BtnUse)));
				// 100 − 20 = 80, the mana pill's price.
				Assert.Equal(80, game.DB.m_PlayerDB.F_getPlayerCash());
				G.Click(refill.BtnUse);
				// One pill raises MP from 0 to 50.
				Assert.True(game.RunUntil(() => game.DB.m_PlayerDB.F_getPlayerMp() == 50));
				// The pill is used up and counts once toward today's limit.
				Assert.Equal(new[] { 50, 0, 1 }, new[] { p.Mp, p.Props.GetValueOrDefault(GameWorld.ManaPill), p.PillsUsedToday });

				// Puts the player at the daily limit, so the alert's count of uses left shows 0.
				p.PillsUsedToday = GameWorld.PillsPerDay;
				G.Tagged<AlertMgr>("EventManager").F_ShowAlert(AlertMgr.EM_AlertStyle.Homg_Pro_NotEnoughtPower);
				refill = Alert<NotEnoughtPowerAlert>(game);
				Assert.True(game.RunUntil(() => refill.useCountLabel.text == "0"));
				// Buying is still allowed at the limit; only using the pill is refused.
				G.Click(refill.BtnBuy);
				Assert.True(game.RunUntil(() => G.Shown(refill.BtnUse)));
				G.Click(refill.BtnUse);
				game.Frames(1);
				Assert.Equal("大仙，今天你已经使用太多丹药，请明天再试。", G.TipText());
				// MP stays at 50 and the bought pill is kept.
				Assert.Equal(new[] { 50, 1 }, new[] { p.Mp, p.Props[GameWorld.ManaPill] });
			}
		}
	}
}
