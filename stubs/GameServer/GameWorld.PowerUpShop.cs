// Stand-in for the game's servers: powering up and rebirthing cards (CardDB STRENGTHEN /
// REBORN, the BagDB lists they pick from) and the shop (ShopDB, Shop_NetManager: goods,
// lucky draws and their free countdown, backgrounds, the props they give and their use,
// recharge). Real money never arrives: an order is made, but no store ever pays it, so no
// ingot is added. The cards, props, the pill-use count and the free lucky bag are the card
// catalogue's (GameWorld.Cards.cs); the config tables of these screens (rebirth costs, goods)
// go into the resource pack, with placeholder texts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;

namespace GameServerStandIn
{
	public sealed partial class Player
	{
		/// <summary>Backgrounds and fight effects owned, by the goods' name id: true while in use.</summary>
		public readonly Dictionary<int, bool> Individuals = new Dictionary<int, bool>();
		public int GameBg;
		/// <summary>Recharge orders made; none is ever paid.</summary>
		public readonly List<string> Orders = new List<string>();
	}

	public sealed partial class Card
	{
		public int ReLife;
		public int RebirthSkill = -1;
	}

	/// <summary>The config rows of these screens, as the server and the resource pack hold them.</summary>
	public static class CardShopConfig
	{
		public sealed class Goods
		{
			public int BaseId, Count, NameId, DescId, Price, PriceType, BelongType, SaleType, Status, Star;
			public float Off;
			public string Image = "";
			/// <summary>What the player pays: the discounted price when the goods are on sale (status 1).</summary>
			public int Cost { get { return Status == StatusOff ? (int)(Price * Off) : Price; } }
		}

		public const int PriceGold = 1, PriceCash = 2;
		public const int SaleItem = 1, SaleLuckyPoke = 2, SaleHot = 3, SaleBackground = 4;
		public const int StatusOff = 1, StatusHot = 2, StatusRecommend = 3;
		public const int RebirthPill = GameWorld.RebirthPill;
		public const int FreeDrawMinutes = 48 * 60;

		/// <summary>The cards the lucky draws give (the card catalogue's, GameWorld.CardConfigs).</summary>
		public static readonly int[] DrawCards = { 62011, 62021, 62031, 62041, 62051 };
		

		/// <summary>LimitDB by level: the exp a card needs to leave that level.</summary>
		public static int CardExpToNext(int level) { return 20 * level; }

		/// <summary>LimitDB rows 1-5 by star: the exp a material of that star gives at the least and most, and the gold one material costs a main card of that star.</summary>
		public static readonly int[] StarMinExp = { 0, 30, 60, 120, 240, 480 };
		public static readonly int[] StarMaxExp = { 0, 40, 80, 160, 320, 640 };
		public static readonly int[] StarPowerUpCost = { 0, 100, 200, 300, 500, 800 };
		public const int MaxLevel = 60;

		/// <summary>reLifeDB by the card's first star: cards, pills and cash for the 1st, 2nd and 3rd rebirth.</summary>
		public static readonly int[,] Rebirth =
		{
			// start, one_card, one_prop, one_cash, two_card, two_prop, two_cash, sec_card, sec_prop, sec_cash
			{ 3, 1, 1, 200, 2, 2, 300, 3, 3, 400 },
			{ 4, 1, 2, 300, 2, 3, 400, 3, 4, 500 },
		};

		public static readonly Goods[] Shop =
		{
			new Goods { BaseId = GameWorld.ManaPill, Count = 1, NameId = 9301, DescId = 9311, Price = 20, PriceType = PriceCash, BelongType = 1, Off = 1f, SaleType = SaleItem, Status = StatusHot },
			new Goods { BaseId = GameWorld.StaminaPill, Count = 1, NameId = 9303, DescId = 9313, Price = 50, PriceType = PriceCash, BelongType = 1, Off = 0.8f, SaleType = SaleItem, Status = StatusOff },
			new Goods { BaseId = RebirthPill, Count = 1, NameId = 9304, DescId = 9314, Price = 100, PriceType = PriceCash, BelongType = 1, Off = 1f, SaleType = SaleItem, Status = StatusRecommend },
			new Goods { BaseId = GameWorld.BigManaPill, Count = 5, NameId = 9302, DescId = 9312, Price = 1000, PriceType = PriceGold, BelongType = 1, Off = 0.5f, SaleType = SaleHot, Status = StatusOff },
			// the lucky draws: 90001/90002 are the price of one and ten draws, the rows after them the draws that are bought
			new Goods { BaseId = 90001, Count = 1, NameId = 9321, DescId = 9331, Price = 280, PriceType = PriceCash, BelongType = 2, Off = 1f, SaleType = SaleLuckyPoke, Status = StatusHot, Star = 5 },
			new Goods { BaseId = 90002, Count = 10, NameId = 9322, DescId = 9332, Price = 2520, PriceType = PriceCash, BelongType = 2, Off = 1f, SaleType = SaleLuckyPoke, Status = StatusHot, Star = 5 },
			new Goods { BaseId = 90003, Count = 1, NameId = 9323, DescId = 9333, Price = 280, PriceType = PriceCash, BelongType = 2, Off = 1f, SaleType = SaleLuckyPoke, Status = StatusHot, Star = 5 },
			new Goods { BaseId = 90004, Count = 10, NameId = 9324, DescId = 9334, Price = 2520, PriceType = PriceCash, BelongType = 2, Off = 1f, SaleType = SaleLuckyPoke, Status = StatusHot, Star = 5 },
			new Goods { BaseId = 1, Count = 1, NameId = 9341, DescId = 9351, Price = 0, PriceType = PriceCash, BelongType = 1, Off = 1f, SaleType = SaleBackground, Status = StatusHot, Image = "BG_01.png" },
			new Goods { BaseId = 2, Count = 1, NameId = 9342, DescId = 9352, Price = 100, PriceType = PriceCash, BelongType = 1, Off = 1f, SaleType = SaleBackground, Status = StatusRecommend, Image = "BG_02.png" },
		};

		/// <summary>The background every player has and uses from the start.</summary>
		public static Goods DefaultBackground { get { return Shop[8]; } }

		/// <summary>App Store products: id, local price, ingots.</summary>
		public static readonly string[][] Products = { new[] { "cash_60", "6", "60" }, new[] { "cash_300", "30", "300" } };

		public static readonly Dictionary<int, string> Strings = new Dictionary<int, string>
		{
			{ 29, "请选择强化的卡片" }, { 30, "请放入祭品卡片" }, { 31, "祭品: {0}张" }, { 32, "升级还需经验: {0}" }, { 33, "获得经验: {0}" },
			{ 34, "消耗银两: {0}" }, { 35, "等级已达最大" }, { 36, "请选择转生的卡片" }, { 37, "{0}可转生为{1}" }, { 38, "第{0}次转生" },
			{ 39, "需要转生丹{0}个, 拥有{1}个" }, { 40, "需要祭品卡{0}张, 已选{1}张" }, { 75, "热卖" }, { 76, "抽卡" }, { 77, "道具" },
			{ 78, "元宝不足" }, { 79, "您的元宝不足, 是否充值?" }, { 80, "充值" }, { 239, "背包已满" }, { 240, "已全部选择" }, { 241, "祭品已满" },
			{ 501, "等级" }, { 502, "星级" }, { 503, "拥有: " }, { 510, "转生" }, { 511, "是否消耗元宝转生?" }, { 513, "强化主卡" }, { 514, "转生主卡" },
			{ 526, "没有可以转生的卡片" }, { 528, "没有可以做祭品的卡片" },
			{ 9301, "法力丹" }, { 9302, "大法力丹" }, { 9303, "体力丹" }, { 9304, "转生丹" },
			{ 9311, "恢复一半法力" }, { 9312, "恢复全部法力" }, { 9313, "恢复一半体力" }, { 9314, "转生用的丹药" },
			{ 9321, "抽一次" }, { 9322, "抽十次" }, { 9323, "乾坤袋" }, { 9324, "十连乾坤袋" }, { 9341, "仙府" }, { 9342, "云海" },
		};

		public static CardConfig CardById(int id) { CardConfig c; return GameWorld.CardConfigs.TryGetValue(id, out c) ? c : null; }

		public static Goods GoodsByName(int nameId) { return Array.Find(Shop, g => g.NameId == nameId); }

		public static Goods GoodsById(int baseId) { return Array.Find(Shop, g => g.BaseId == baseId); }

		const string ReLifeColumns = "start, one_card, one_prop, one_cash, two_card, two_prop, two_cash, sec_card, sec_prop, sec_cash";
		const string ShopColumns = "ShopItemBaseID, ShopItemCount, ShopItemNameID, ShopItemDescriptionID, ShopItemPrice, PriceType, BelongType, ShopItemOff, ShopItemSaleType, ShopItemStatus, ShopIndiviImage, Star";

		/// <summary>The config tables of these screens, as the resource pack holds them: rebirth costs and the shop's goods (ShopDB, whose story props Tables_StoryChallengeMap adds)
		/// (the cards, props and level limits are the card catalogue's, Tables_Cards).</summary>
		public static void WriteTables(SqliteConnection c)
		{
			ResourcePack.Exec(c, "CREATE TABLE IF NOT EXISTS reLifeDB (" + ReLifeColumns + ")");
			for (int i = 0; i < Rebirth.GetLength(0); i++)
			{
				StringBuilder row = new StringBuilder("INSERT INTO reLifeDB (" + ReLifeColumns + ") VALUES (");
				for (int j = 0; j < 10; j++) row.Append(j == 0 ? "" : ",").Append(Rebirth[i, j]);
				ResourcePack.Exec(c, row.Append(")").ToString());
			}

			ResourcePack.Exec(c, "CREATE TABLE IF NOT EXISTS ShopDB (" + ShopColumns + ")");
			foreach (Goods g in Shop)
				ResourcePack.Exec(c, "INSERT INTO ShopDB (" + ShopColumns + ") VALUES (" + g.BaseId + "," + g.Count + "," + g.NameId + "," + g.DescId + "," + g.Price + "," + g.PriceType + "," + g.BelongType + ","
					+ g.Off.ToString(CultureInfo.InvariantCulture) + "," + g.SaleType + "," + g.Status + ",'" + g.Image + "'," + g.Star + ")");
		}

		/// <summary>The reLifeDB costs (card, pill, cash) of a card's next rebirth, or null when there is none.</summary>
		public static int[] RebirthCost(int firstStar, int reLife)
		{
			int n = reLife + 1;
			if (firstStar + n > 6) n = 6 - firstStar;
			for (int i = 0; i < Rebirth.GetLength(0); i++)
				if (Rebirth[i, 0] == firstStar && n >= 1 && n <= 3)
					return new[] { Rebirth[i, 3 * n - 2], Rebirth[i, 3 * n - 1], Rebirth[i, 3 * n] };
			return null;
		}
	}

	public static partial class ResourcePack
	{
		/// <summary>reLifeDB and ShopDB rows of the power-up and shop screens, and their texts.</summary>
		static void Tables_PowerUpShop(SqliteConnection c)
		{
			CardShopConfig.WriteTables(c);
			foreach (KeyValuePair<int, string> s in CardShopConfig.Strings)
				TextUnlessHeld(c, s.Key, s.Value);
		}
	}

	public sealed partial class GameWorld
	{
		void Commands_PowerUpShop() { new CardShopCommands(this).Register(); }

		/// <summary>The commands of these screens, each answered from the world and changing it.</summary>
		sealed class CardShopCommands
		{
			const int PageSize = 10;
			readonly GameWorld m_World;

			public CardShopCommands(GameWorld world) { m_World = world; }

			public void Register()
			{
				Dictionary<string, Func<Player, Request, string>> game = m_World.m_Game;
				game["STRENGTHEN_CARD_LIST"] = (p, r) => CardList(p, r, c => true);
				game["STRENGTHEN_USE_LIST"] = (p, r) => CardList(p, r, c => c.Gid.ToString() != r["mainCard"] && c.Slot == 0);
				game["REBORN_CARD_LIST"] = (p, r) => CardList(p, r, c => CardShopConfig.RebirthCost(FirstStar(c), c.ReLife) != null);
				game["REBORN_USE_LIST"] = (p, r) => CardList(p, r, c => c.Gid.ToString() != r["mainCard"] && c.Slot == 0 && SameGroup(p, c, r["mainCard"]));
				game["STRENGTHEN"] = Strengthen;
				game["REBORN"] = Reborn;
				game["BUY_GOODS"] = BuyGoods;
				game["Get_INDIVIDUAL"] = (p, r) => Individuals(p);
				game["SET_INDIVIDUAL"] = SetIndividual;
				game["APPSTORE_SHOPLIST"] = (p, r) => StoreProducts(p, r["type"]);
				game["GETANDROIDSHOPLIST"] = (p, r) => StoreProducts(p, r["type"]);
				game["CREATE_ORDER"] = CreateOrder;
				game["BUY_INGOT"] = (p, r) => "<Data><buyResult Result=\"0\"/></Data>";
			}

			//--------------------------------------------------------------- cards
			static CardConfig Base(Card c) { return CardShopConfig.CardById(c.Id); }

			static int FirstStar(Card c) { CardConfig b = Base(c); return b == null ? 0 : b.Star - c.ReLife; }

			static bool SameGroup(Player p, Card c, string mainGid)
			{
				Card main = p.Cards.Find(m => m.Gid.ToString() == mainGid);
				CardConfig a = main == null ? null : Base(main), b = Base(c);
				return a != null && b != null && (b.Id == a.Id || b.GroupId == a.GroupId);
			}

			/// <summary>A page of the player's human cards of the stars asked for ("index" from 1), in the order asked for.</summary>
			string CardList(Player p, Request r, Predicate<Card> fits)
			{
				if (r["type"].Length > 0 && r["type"] != "1") return "<Data/>";
				List<string> stars = new List<string>(r["star"].Split(','));
				List<Card> cards = p.Cards.FindAll(c => Base(c) != null && stars.Contains(Base(c).Star.ToString()) && fits(c));
				// field: 1 star, 2 level, 3 attack, 4 defence; order: 1 ascending, 2 descending
				Func<Card, int> key = r["field"] == "2" ? (Func<Card, int>)(c => c.Level) : r["field"] == "3" ? (c => c.AtkMax) : r["field"] == "4" ? (c => c.DefMax) : (c => Base(c).Star);
				int sign = r["order"] == "2" ? -1 : 1;
				cards.Sort((a, b) => key(a) != key(b) ? sign * key(a).CompareTo(key(b)) : a.Gid.CompareTo(b.Gid));
				StringBuilder xml = new StringBuilder("<Data>");
				int from = (Math.Max(r.Int("index", 1), 1) - 1) * PageSize;
				for (int i = from; i < cards.Count && i < from + PageSize; i++)
				{
					Card c = cards[i];
					xml.Append("<hascard id=\"" + c.Gid + "\" lv=\"" + c.Level + "\" exp=\"" + c.Exp + "\" zsSkill=\"" + c.RebirthSkill + "\" Reincar=\"" + c.ReLife
						+ "\" use=\"" + (c.Slot > 0 ? 1 : 0) + "\" baseCardId=\"" + c.Id + "\"/>");
				}
				return xml.Append("</Data>").ToString();
			}

			/// <summary>Materials feed the main card: exp by their star and what they had gained, gold by the main card's star and their number.</summary>
			string Strengthen(Player p, Request r)
			{
				Card main = p.Cards.Find(c => c.Gid.ToString() == r["id"]);
				List<Card> used = new List<Card>();
				foreach (string gid in r["useCards"].Split(','))
				{
					Card m = p.Cards.Find(c => c.Gid.ToString() == gid);
					if (m != null && m != main && m.Slot == 0 && Base(m) != null && !used.Contains(m)) used.Add(m);
				}
				int cost = main == null || Base(main) == null ? 0 : CardShopConfig.StarPowerUpCost[Base(main).Star] * used.Count;
				if (main == null || Base(main) == null || used.Count == 0 || p.Gold < cost)
					return "<Data><qh lv=\"-1\" exp=\"-1\" card=\"-1\" c=\"\" gc=\"0\"/></Data>";
				int gain = 0;
				foreach (Card m in used)
				{
					int star = Base(m).Star;
					gain += m_World.m_Random.Next(CardShopConfig.StarMinExp[star], CardShopConfig.StarMaxExp[star] + 1) + (int)((AllExpBefore(m.Level) + m.Exp) * 0.6);
					p.Cards.Remove(m);
				}
				int top = Base(main).Star * 10;
				main.Exp += gain;
				while (main.Level < top && main.Exp >= CardShopConfig.CardExpToNext(main.Level))
				{
					main.Exp -= CardShopConfig.CardExpToNext(main.Level);
					main.Level++;
				}
				if (main.Level >= top) main.Exp = 0;
				p.Gold -= cost;
				return "<Data><qh lv=\"" + main.Level + "\" exp=\"" + main.Exp + "\" card=\"" + main.Gid + "\" c=\"" + string.Join(",", used.ConvertAll(m => m.Gid.ToString()))
					+ "\" gc=\"" + (-cost) + "\"/></Data>";
			}

			static int AllExpBefore(int level)
			{
				int exp = 0;
				for (int i = 1; i < level; i++) exp += CardShopConfig.CardExpToNext(i);
				return exp;
			}

			/// <summary>A card at its top level moves one star up its group, back to level 1, paying rebirth pills (type 2) or cards of its group (type 1), and cash if asked.</summary>
			string Reborn(Player p, Request r)
			{
				Card main = p.Cards.Find(c => c.Gid.ToString() == r["id"]);
				CardConfig b = main == null ? null : Base(main);
				CardConfig next = b == null ? null : GameWorld.CardConfigs.Values.FirstOrDefault(n => n.GroupId == b.GroupId && n.Star == b.Star + 1);
				int[] cost = b == null ? null : CardShopConfig.RebirthCost(FirstStar(main), main.ReLife);
				bool pills = r["type"] == "2", cash = r["isUseCash"] == "1";
				List<Card> used = new List<Card>();
				if (!pills)
					foreach (string gid in r["useCards"].Split(','))
					{
						Card m = p.Cards.Find(c => c.Gid.ToString() == gid);
						if (m != null && m != main && SameGroup(p, m, r["id"])) used.Add(m);
					}
				int held;
				p.Props.TryGetValue(CardShopConfig.RebirthPill, out held);
				bool ok = next != null && cost != null && main.Level >= b.Star * 10
					&& (pills ? held >= cost[1] : used.Count >= cost[0]) && (!cash || p.Cash >= cost[2]);
				if (!ok)
					return "<Data><result oldCardGuid=\"" + r["id"] + "\" newCardGuid=\"-1\" newCardId=\"0\" lv=\"0\" cash=\"" + p.Cash + "\" type=\"" + r["type"]
						+ "\" useCardList=\"\" num=\"" + held + "\" buildSkill=\"-1\" reLifeCount=\"0\" isUse=\"0\"/></Data>";
				if (pills) held = p.Props[CardShopConfig.RebirthPill] = held - cost[1];
				foreach (Card m in used) p.Cards.Remove(m);
				if (cash) p.Cash -= cost[2];
				p.Cards.Remove(main);
				Card born = m_World.AddCard(p, next.Id);
				born.Slot = main.Slot;
				born.ReLife = main.ReLife + 1;
				return "<Data><result oldCardGuid=\"" + main.Gid + "\" newCardGuid=\"" + born.Gid + "\" newCardId=\"" + born.Id + "\" lv=\"" + born.Level + "\" cash=\"" + p.Cash
					+ "\" type=\"" + (pills ? 2 : 1) + "\" useCardList=\"" + string.Join(",", used.ConvertAll(m => m.Gid.ToString())) + "\" num=\"" + held
					+ "\" buildSkill=\"" + born.RebirthSkill + "\" reLifeCount=\"" + born.ReLife + "\" isUse=\"" + (born.Slot > 0 ? 1 : 0) + "\"/></Data>";
			}

			//--------------------------------------------------------------- shop
			/// <summary>Goods by their name id: props, a lucky draw (type 1 one draw, free when its countdown is over; type 2 ten) or a background.</summary>
			string BuyGoods(Player p, Request r)
			{
				CardShopConfig.Goods g = CardShopConfig.GoodsByName(r.Int("ShopItemNameID"));
				int draws = g != null && g.SaleType == CardShopConfig.SaleLuckyPoke ? (r["type"] == "2" ? 10 : 1) : 0;
				bool free = draws == 1 && p.FreeBagAllStar == 0;
				int cost = g == null ? 0 : g.Cost;
				if (draws > 0)
				{
					// the draw's price is that of 90001 (one) or 90002 (ten), with the discount of the draw bought
					CardShopConfig.Goods price = CardShopConfig.GoodsById(draws == 1 ? 90001 : 90002);
					cost = free ? 0 : (g.Status == CardShopConfig.StatusOff ? (int)(price.Price * price.Off) : price.Price);
				}
				bool owned = g != null && g.SaleType == CardShopConfig.SaleBackground && p.Individuals.ContainsKey(g.NameId);
				int purse = g == null ? 0 : (g.PriceType == CardShopConfig.PriceCash ? p.Cash : p.Gold);
				if (g == null || owned || purse < cost) return "<Data><buyResult Result=\"0\" CardGID=\"0\" CardBaseID=\"0\" num=\"0\"/></Data>";
				if (g.PriceType == CardShopConfig.PriceCash) p.Cash -= cost; else p.Gold -= cost;
				StringBuilder xml = new StringBuilder("<Data>");
				if (draws > 0)
				{
					if (free) p.FreeDrawAt = DateTime.UtcNow.AddMinutes(CardShopConfig.FreeDrawMinutes);
					for (int i = 0; i < draws; i++)
					{
						Card c = m_World.AddCard(p, CardShopConfig.DrawCards[m_World.m_Random.Next(CardShopConfig.DrawCards.Length)]);
						xml.Append("<buyResult Result=\"1\" CardGID=\"" + c.Gid + "\" CardBaseID=\"" + c.Id + "\" num=\"1\"/>");
					}
				}
				else if (g.SaleType == CardShopConfig.SaleBackground)
				{
					p.Individuals[g.NameId] = false;
					xml.Append("<buyResult Result=\"1\" CardGID=\"0\" CardBaseID=\"" + g.NameId + "\" num=\"1\"/>");
				}
				else
				{
					int held;
					p.Props.TryGetValue(g.BaseId, out held);
					p.Props[g.BaseId] = held + g.Count;
					for (int i = 0; i < g.Count; i++)	// a row for each item: the client counts the rows
						xml.Append("<buyResult Result=\"1\" CardGID=\"0\" CardBaseID=\"" + g.BaseId + "\" num=\"1\"/>");
				}
				return xml.Append("</Data>").ToString();
			}

			static void GiveDefaultBackground(Player p)
			{
				if (p.Individuals.Count > 0) return;
				p.Individuals[CardShopConfig.DefaultBackground.NameId] = true;
				p.GameBg = CardShopConfig.DefaultBackground.BaseId;
			}

			static string Individuals(Player p)
			{
				GiveDefaultBackground(p);
				StringBuilder xml = new StringBuilder("<Data>");
				foreach (KeyValuePair<int, bool> kv in p.Individuals)
					xml.Append("<IndiviData IndiviID=\"" + kv.Key + "\" UseStatus=\"" + (kv.Value ? 1 : 0) + "\" IndiviType=\"1\"/>");
				return xml.Append("</Data>").ToString();
			}

			/// <summary>Uses an owned background: the one used before is put away.</summary>
			static string SetIndividual(Player p, Request r)
			{
				GiveDefaultBackground(p);
				int id = r.Int("IndiviID");
				CardShopConfig.Goods g = CardShopConfig.GoodsByName(id);
				if (g == null || !p.Individuals.ContainsKey(id)) return "<Data><setResult Result=\"0\"/></Data>";
				foreach (int k in new List<int>(p.Individuals.Keys)) p.Individuals[k] = k == id;
				p.GameBg = g.BaseId;
				return "<Data><setResult Result=\"1\"/></Data>";
			}

			/// <summary>The store's products; IsRecharge 0 while the player has never been paid for one.</summary>
			static string StoreProducts(Player p, string type)
			{
				StringBuilder xml = new StringBuilder("<Data><IsRecharge result=\"0\"/>");
				foreach (string[] s in CardShopConfig.Products)
					xml.Append("<ShopList Type=\"" + Attr(type) + "\" ProductId=\"" + s[0] + "\" ProductLocalPrice=\"" + s[1] + "\" ProductCash=\"" + s[2] + "\"/>");
				return xml.Append("</Data>").ToString();
			}

			string CreateOrder(Player p, Request r)
			{
				string order = "O" + p.Account + "-" + (p.Orders.Count + 1);
				p.Orders.Add(order);
				return "<Data><info Result=\"1\" orderId=\"" + Attr(order) + "\" platUid=\"" + Attr(p.Account) + "\"/></Data>";
			}
		}
	}
}
