// Stand-in for the game's servers: the player's cards, equipment and items, and the lists
// that the game asks for them (CardDB, BagDB, PropsDB): HAS_GOD_LIST, HAS_EQUIPMENT_LIST,
// HAS_PROPS_LIST (filtered by star and type, sorted, a page of ListPageSize at a time),
// USE_PROPS and FREE_QIAN_KUN_DAI_TIME. The config of every card, equipment, item and skill
// that the world knows is here too: the resource pack carries it (generalDB, equDB, propsDB,
// SkillDB, LimitDB and their texts in strDB), so the game reads the same values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;

namespace GameServerStandIn
{
	public sealed partial class Player
	{
		/// <summary>Items: config id, count. A new player starts with a few pills.</summary>
		public readonly SortedDictionary<int, int> Props = new SortedDictionary<int, int>(GameWorld.StarterProps);
		public readonly List<Equipment> Equipments = new List<Equipment>();
		/// <summary>Minutes until the next free lucky bag (乾坤袋): 3-star, 4-star; -1 = none.</summary>
		public int FreeBag3Star = -1, FreeBag4Star = -1;
		/// <summary>When the free lucky bag of any star (the shop's one-card draw) is free again (the past: free now).</summary>
		public DateTime FreeDrawAt = DateTime.MinValue;
		/// <summary>Minutes until the free lucky bag of any star: 0 = free now.</summary>
		public int FreeBagAllStar { get { return Math.Max(0, (int)Math.Ceiling((FreeDrawAt - DateTime.UtcNow).TotalMinutes)); } }
		/// <summary>Mana and stamina pills used on PillDay (a few a day).</summary>
		public int PillsUsedToday;
		public DateTime PillDay;
	}

	/// <summary>An equipment card the player owns; Slot = the formation slot it is worn on, 0 = in the bag.</summary>
	public sealed class Equipment
	{
		public long Gid;
		public int Id, Level = 1, Exp, Slot;
	}

	public sealed class CardConfig
	{
		public int Id, Star, Race, MinAtk, MaxAtk, MinDef, MaxDef, Job = 1, Hp = 300, Leader;
		/// <summary>A group of cards is named by its lowest card (rebirth moves a card one star up its group); 0 = the card alone (its own id).</summary>
		public int Group;
		public int GroupId { get { return Group != 0 ? Group : Id; } }
		public float GrowAtk, GrowDef;
		public int[] Skills = new int[5];
		public string Name, Desc;
	}

	/// <summary>Type 11 weapon, 12 armour, 13 mount, 14 treasure. Weapons and armour add AddVal to one value (AddType 1 max ATK, 2 max DEF, 3 min ATK, 4 min DEF); mounts and treasures add their ATK/DEF.</summary>
	public sealed class EquipmentConfig
	{
		public int Id, Star, Type, MinAtk, MaxAtk, MinDef, MaxDef, AddType;
		public float AddVal;
		public string Name, Desc;
	}

	/// <summary>Type 1 mana (法力), 2 stamina (体力): Val of the maximum per item; 4 gold, 12 cash: Val per item; 6 rebirth pill (转生, used by REBORN).</summary>
	public sealed class PropConfig
	{
		public int Id, Type;
		public float Val;
		public string Name, Desc;
	}

	/// <summary>Effect 1 ATK up, 2 DEF up (active when one of Tags is worn or on the formation), 11 one such card on the formation, 13 none.</summary>
	public sealed class SkillConfig
	{
		public int Id, Effect;
		public string Value = "0", Name, Desc;
		public int[] Tags = new int[0];
	}

	public sealed class GallerySkillConfig
	{
		public int Id, IsReLife;
		public string Name, Desc;
		public string Pic { get { return "JS_" + Id + ".png"; } }
	}

	public sealed partial class GameWorld
	{
		public const int ListPageSize = 10;
		public const int ManaPill = 80001, BigManaPill = 80002, StaminaPill = 80003, RebirthPill = 80011;
		/// <summary>Mana and stamina pills a player may use a day.</summary>
		public const int PillsPerDay = 3;

		public static readonly Dictionary<int, int> StarterProps = new Dictionary<int, int> { { StaminaPill, 3 }, { ManaPill, 2 } };

		public static readonly Dictionary<int, CardConfig> CardConfigs = new[]
		{
			// the three role cards start at 10-20 / 10-20 (the stats a new card has in the world)
			new CardConfig { Id = 60127, Star = 3, Race = 2, MinAtk = 10, MaxAtk = 20, MinDef = 10, MaxDef = 20, GrowAtk = 4, GrowDef = 3, Skills = new[] { 1001, 0, 0, 0, 0 }, Leader = 1003, Name = "逍遥剑仙", Desc = "御剑而行的剑仙" },
			new CardConfig { Id = 60061, Star = 3, Race = 1, MinAtk = 10, MaxAtk = 20, MinDef = 10, MaxDef = 20, GrowAtk = 3, GrowDef = 4, Job = 2, Name = "青云道长", Desc = "青云山的道长" },
			new CardConfig { Id = 60006, Star = 3, Race = 2, MinAtk = 10, MaxAtk = 20, MinDef = 10, MaxDef = 20, GrowAtk = 3, GrowDef = 3, Job = 5, Name = "明月仙子", Desc = "明月下的仙子" },
			new CardConfig { Id = 60060, Star = 1, Race = 3, MinAtk = 30, MaxAtk = 40, MinDef = 20, MaxDef = 25, GrowAtk = 1, GrowDef = 1, Name = "山野小妖", Desc = "山里的小妖" },
			new CardConfig { Id = 60002, Star = 2, Race = 1, MinAtk = 40, MaxAtk = 50, MinDef = 30, MaxDef = 35, GrowAtk = 2, GrowDef = 2, Job = 3, Name = "白衣书生", Desc = "读书的书生" },
			new CardConfig { Id = 60001, Star = 4, Race = 4, MinAtk = 80, MaxAtk = 100, MinDef = 60, MaxDef = 80, GrowAtk = 5, GrowDef = 5, Skills = new[] { 1002, 0, 0, 0, 0 }, Name = "镇岳天王", Desc = "镇守山岳的天王" },
			// the monsters of the story levels and the challenge map (EnemyInfoDB, CheckPoint)
			// the crusade's and the arena's rivals (GameWorld.CrusadeTreasureArena.cs), and the captain shown for an empty formation
			new CardConfig { Id = 60010, Star = 2, Race = 3, MinAtk = 10, MaxAtk = 16, MinDef = 12, MaxDef = 16, GrowAtk = 1, GrowDef = 1, Name = "剑客", Desc = "行走江湖的剑客" },
			new CardConfig { Id = 60341, Star = 4, Race = 3, MinAtk = 200, MaxAtk = 260, MinDef = 300, MaxDef = 400, GrowAtk = 5, GrowDef = 5, Name = "铁卫", Desc = "铁打的护卫" },
			new CardConfig { Id = 60299, Star = 1, Race = 3, MinAtk = 10, MaxAtk = 20, MinDef = 10, MaxDef = 20, GrowAtk = 1, GrowDef = 1, Name = "无名", Desc = "无名的小卒" },
			new CardConfig { Id = 61001, Star = 1, Race = 3, MinAtk = 10, MaxAtk = 20, MinDef = 10, MaxDef = 20, Hp = 100, Name = "山魈", Desc = "山中的精怪" },
			new CardConfig { Id = 61002, Star = 2, Race = 3, MinAtk = 10, MaxAtk = 20, MinDef = 10, MaxDef = 20, Hp = 100, Name = "山魈王", Desc = "山魈的首领" },
			// the cards of the power-up and rebirth screens and the shop's lucky draws (CardShopConfig.DrawCards); 62031-62051 are one group
			new CardConfig { Id = 62011, Star = 1, Race = 1, MinAtk = 20, MaxAtk = 30, MinDef = 15, MaxDef = 25, GrowAtk = 1, GrowDef = 1, Hp = 300, Name = "小妖", Desc = "小妖的传说" },
			new CardConfig { Id = 62021, Star = 2, Race = 2, MinAtk = 30, MaxAtk = 45, MinDef = 25, MaxDef = 35, GrowAtk = 1, GrowDef = 1, Hp = 400, Name = "山神", Desc = "山神的传说" },
			new CardConfig { Id = 62031, Star = 3, Race = 3, Group = 62031, MinAtk = 50, MaxAtk = 70, MinDef = 40, MaxDef = 55, GrowAtk = 1, GrowDef = 1, Hp = 600, Name = "青云剑仙", Desc = "青云剑仙的传说" },
			new CardConfig { Id = 62041, Star = 4, Race = 3, Group = 62031, MinAtk = 80, MaxAtk = 110, MinDef = 60, MaxDef = 85, GrowAtk = 1, GrowDef = 1, Hp = 900, Name = "青云剑圣", Desc = "青云剑圣的传说" },
			new CardConfig { Id = 62051, Star = 5, Race = 3, Group = 62031, MinAtk = 120, MaxAtk = 160, MinDef = 90, MaxDef = 120, Hp = 1300, GrowAtk = 1, GrowDef = 1, Name = "青云剑神", Desc = "青云剑神的传说" },
		}.Concat(GalleryCards()).ToDictionary(c => c.Id);

		/// <summary>More cards, so that the gallery (图鉴) has pages: 人 (race 1) 4- to 1-star, two 仙 (race 2).</summary>
		static IEnumerable<CardConfig> GalleryCards()
		{
			string[] ren = { "青云剑客", "长风刀客", "明月游侠", "山野樵夫", "江湖郎中", "镖局镖头", "书院书生", "村口铁匠", "渡口船夫", "酒楼掌柜", "茶馆说书", "街头货郎", "田间农夫" };
			int[] stars = { 4, 4, 4, 3, 3, 3, 3, 2, 2, 2, 2, 1, 1 };
			for (int i = 0; i < ren.Length; i++)
				yield return new CardConfig { Id = 60101 + i, Star = stars[i], Race = 1, MinAtk = 10 * stars[i], MaxAtk = 15 * stars[i], MinDef = 10 * stars[i], MaxDef = 15 * stars[i], GrowAtk = stars[i], GrowDef = stars[i], Name = ren[i], Desc = ren[i] + "的传说" };
			yield return new CardConfig { Id = 60201, Star = 3, Race = 2, MinAtk = 30, MaxAtk = 45, MinDef = 30, MaxDef = 45, GrowAtk = 3, GrowDef = 3, Name = "云中仙子", Desc = "云中仙子的传说" };
			yield return new CardConfig { Id = 60202, Star = 2, Race = 2, MinAtk = 20, MaxAtk = 30, MinDef = 20, MaxDef = 30, GrowAtk = 2, GrowDef = 2, Name = "蓬莱童子", Desc = "蓬莱童子的传说" };
		}

		public static readonly Dictionary<int, EquipmentConfig> EquipmentConfigs = new[]
		{
			new EquipmentConfig { Id = 70001, Star = 2, Type = 11, AddType = 1, AddVal = 30, Name = "青锋剑", Desc = "锋利的长剑" },
			new EquipmentConfig { Id = 70002, Star = 2, Type = 12, AddType = 2, AddVal = 25, Name = "玄铁甲", Desc = "坚固的铠甲" },
			new EquipmentConfig { Id = 70003, Star = 3, Type = 13, MinAtk = 10, MaxAtk = 15, MinDef = 5, MaxDef = 10, Name = "踏云驹", Desc = "踏云而行的骏马" },
			new EquipmentConfig { Id = 70004, Star = 3, Type = 14, MinAtk = 5, MaxAtk = 10, MinDef = 10, MaxDef = 15, Name = "乾坤镜", Desc = "照见乾坤的宝镜" },
			new EquipmentConfig { Id = 70005, Star = 1, Type = 11, AddType = 3, AddVal = 10, Name = "玄铁刀", Desc = "沉重的铁刀" },
			new EquipmentConfig { Id = 70006, Star = 1, Type = 11, AddType = 1, AddVal = 5, Name = "木棍", Desc = "一根木棍" },
			new EquipmentConfig { Id = 70007, Star = 2, Type = 12, AddType = 4, AddVal = 15, Name = "锁子甲", Desc = "铁环连成的铠甲" },
			// the treasures made from shards (GameWorld.TreasureShards; the treasure screen shows 79501...)
			new EquipmentConfig { Id = 79501, Star = 3, Type = 14, MinAtk = 20, MaxAtk = 30, MinDef = 20, MaxDef = 30, Name = "昆仑镜", Desc = "昆仑山的宝镜" },
			new EquipmentConfig { Id = 79502, Star = 3, Type = 14, MinAtk = 20, MaxAtk = 30, MinDef = 20, MaxDef = 30, Name = "炼妖壶", Desc = "炼化妖魔的宝壶" },
		}.ToDictionary(e => e.Id);

		public static readonly Dictionary<int, PropConfig> PropConfigs = new[]
		{
			new PropConfig { Id = ManaPill, Type = 1, Val = 0.5f, Name = "小法力丹", Desc = "恢复一半法力" },
			new PropConfig { Id = BigManaPill, Type = 1, Val = 1, Name = "大法力丹", Desc = "恢复全部法力" },
			new PropConfig { Id = StaminaPill, Type = 2, Val = 0.5f, Name = "体力丹", Desc = "恢复一半体力" },
			new PropConfig { Id = RebirthPill, Type = 6, Name = "转生丹", Desc = "转生用的丹药" },
			new PropConfig { Id = TruceProp, Type = 3, Val = 1, Name = "免战牌", Desc = "使用免战牌, 一小时内不会被夺宝" },
		}.ToDictionary(p => p.Id);

		public static readonly Dictionary<int, SkillConfig> SkillConfigs = new[]
		{
			new SkillConfig { Id = 1001, Effect = 1, Value = "0.1", Tags = new[] { 70001 }, Name = "剑心", Desc = "装备青锋剑时攻击提升" },
			new SkillConfig { Id = 1002, Effect = 11, Name = "镇岳", Desc = "阵容中只能有一张镇岳天王" },
			new SkillConfig { Id = 1003, Effect = 2, Value = "0.05", Name = "统领", Desc = "队长: 全队防御提升" },
		}.ToDictionary(s => s.Id);

		/// <summary>The gallery's skills (图鉴, the TuJian table): IsReLife 1 神将 skill, 2 转生 skill.</summary>
		public static readonly Dictionary<int, GallerySkillConfig> GallerySkillConfigs = new[]
		{
			new GallerySkillConfig { Id = 90101, IsReLife = 1, Name = "神将之力", Desc = "神将之力的效果" },
			new GallerySkillConfig { Id = 90201, IsReLife = 2, Name = "转生之火", Desc = "转生之火的效果" },
		}.ToDictionary(k => k.Id);

		public static int HpMax(int level) { return 100 + 10 * (level - 1); }
		public static int MpMax(int level) { return 100 + 10 * (level - 1); }

		void Commands_Cards()
		{
			m_Game["HAS_GOD_LIST"] = (p, r) => GodList(p, r);
			m_Game["HAS_EQUIPMENT_LIST"] = (p, r) => EquipmentList(p, r);
			m_Game["HAS_PROPS_LIST"] = (p, r) => PropsList(p);
			m_Game["USE_PROPS"] = UseProps;
			m_Game["PILL_USE_COUNT"] = (p, r) => "<Data><info count=\"" + PillsUsedToday(p) + "\"/></Data>";
			m_Game["FREE_QIAN_KUN_DAI_TIME"] = (p, r) => "<Data><Result type=\"1\" value=\"" + p.FreeBag3Star + "\"/><Result type=\"2\" value=\"" + p.FreeBag4Star
				+ "\"/><Result type=\"3\" value=\"" + p.FreeBagAllStar + "\"/></Data>";
		}

		//--------------------------------------------------------------- the world's cards
		/// <summary>Gives the player a card of the config, at the level given, with the config's stats.</summary>
		public Card NewCard(Player p, int id, int level = 1)
		{
			lock (m_Lock)
			{
				Card c = AddCard(p, id);
				c.Level = level;
				CardConfig cfg;
				if (CardConfigs.TryGetValue(id, out cfg))
				{
					c.AtkMin = cfg.MinAtk + (int)((level - 1) * cfg.GrowAtk);
					c.AtkMax = cfg.MaxAtk + (int)((level - 1) * cfg.GrowAtk);
					c.DefMin = cfg.MinDef + (int)((level - 1) * cfg.GrowDef);
					c.DefMax = cfg.MaxDef + (int)((level - 1) * cfg.GrowDef);
				}
				return c;
			}
		}

		public Equipment NewEquipment(Player p, int id)
		{
			lock (m_Lock)
			{
				Equipment e = new Equipment { Gid = m_NextGid++, Id = id };
				p.Equipments.Add(e);
				return e;
			}
		}

		public void GiveProps(Player p, int id, int count)
		{
			lock (m_Lock)
			{
				int have;
				p.Props.TryGetValue(id, out have);
				p.Props[id] = have + count;
			}
		}

		public static int Star(Card c) { CardConfig cfg; return CardConfigs.TryGetValue(c.Id, out cfg) ? cfg.Star : 0; }
		public static int Star(Equipment e) { EquipmentConfig cfg; return EquipmentConfigs.TryGetValue(e.Id, out cfg) ? cfg.Star : 0; }

		/// <summary>What a worn equipment adds to its card: min ATK, max ATK, min DEF, max DEF.</summary>
		public static int[] Bonus(Equipment e)
		{
			EquipmentConfig cfg;
			int[] b = new int[4];
			if (!EquipmentConfigs.TryGetValue(e.Id, out cfg)) return b;
			if (cfg.Type == 13 || cfg.Type == 14) return new[] { cfg.MinAtk, cfg.MaxAtk, cfg.MinDef, cfg.MaxDef };
			int add = (int)cfg.AddVal;
			if (cfg.AddType == 1) b[1] = add;
			else if (cfg.AddType == 2) b[3] = add;
			else if (cfg.AddType == 3) b[0] = add;
			else if (cfg.AddType == 4) b[2] = add;
			return b;
		}

		//--------------------------------------------------------------- lists
		/// <summary>The list arguments: &amp;star=1,2,..&amp;order=1 asc|2 desc&amp;field=1 star|2 level|3 ATK|4 DEF&amp;index=page (none: all).</summary>
		static List<T> Listed<T>(IEnumerable<T> all, Request r, Func<T, int> star, Func<T, int> level, Func<T, int> atk, Func<T, int> def, Func<T, long> gid)
		{
			if (r["star"].Length > 0)
			{
				HashSet<int> stars = new HashSet<int>(r["star"].Split(',').Select(s => { int v; return int.TryParse(s, out v) ? v : -1; }));
				all = all.Where(x => stars.Contains(star(x)));
			}
			Func<T, int> key = r.Int("field", 1) == 2 ? level : r.Int("field", 1) == 3 ? atk : r.Int("field", 1) == 4 ? def : star;
			List<T> list = r.Int("order", 2) == 1 ? all.OrderBy(key).ThenBy(gid).ToList() : all.OrderByDescending(key).ThenBy(gid).ToList();
			int page = r.Int("index");
			return page > 0 ? list.Skip((page - 1) * ListPageSize).Take(ListPageSize).ToList() : list;
		}

		string GodList(Player p, Request r)
		{
			StringBuilder xml = new StringBuilder("<Data>");
			foreach (Card c in Listed(p.Cards, r, Star, c => c.Level, c => c.AtkMax, c => c.DefMax, c => c.Gid))
				xml.Append("<hascard id=\"" + c.Gid + "\" lv=\"" + c.Level + "\" exp=\"" + c.Exp + "\" zsSkill=\"-1\" Reincar=\"0\" use=\"" + (c.Slot > 0 ? 1 : 0)
					+ "\" baseCardId=\"" + c.Id + "\"/>");
			return xml.Append("</Data>").ToString();
		}

		/// <summary>&amp;type=2 weapon, 3 armour, 4 mount, 5 treasure (the bag's tab); other types: all.</summary>
		string EquipmentList(Player p, Request r)
		{
			int type = r.Int("type");
			IEnumerable<Equipment> all = p.Equipments;
			if (type >= 2 && type <= 5) all = all.Where(e => { EquipmentConfig cfg; return EquipmentConfigs.TryGetValue(e.Id, out cfg) && cfg.Type == type + 9; });
			StringBuilder xml = new StringBuilder("<Data>");
			foreach (Equipment e in Listed(all, r, Star, e => e.Level, e => Bonus(e)[1], e => Bonus(e)[3], e => e.Gid))
				xml.Append("<hasEqu id=\"" + e.Gid + "\" lv=\"" + e.Level + "\" exp=\"" + e.Exp + "\" use=\"" + (e.Slot > 0 ? 1 : 0) + "\" baseEquId=\"" + e.Id + "\"/>");
			return xml.Append("</Data>").ToString();
		}

		string PropsList(Player p)
		{
			StringBuilder xml = new StringBuilder("<Data>");
			foreach (KeyValuePair<int, int> item in p.Props)
				if (item.Value > 0) xml.Append("<hasProp baseProps=\"" + item.Key + "\" num=\"" + item.Value + "\"/>");
			return xml.Append("</Data>").ToString();
		}

		/// <summary>USE_PROPS&amp;cnumber=id&amp;num=n: the items take effect and the count drops; an item the player lacks gives an empty reply;
		/// mana and stamina pills beyond PillsPerDay a day are refused (limit 1); the truce item starts the truce (GameWorld.CrusadeTreasureArena.cs).</summary>
		string UseProps(Player p, Request r)
		{
			int id = r.Int("cnumber"), n = Math.Max(1, r.Int("num", 1)), have;
			PropConfig cfg;
			if (!p.Props.TryGetValue(id, out have) || have < n || !PropConfigs.TryGetValue(id, out cfg)) return "<Data/>";
			bool pill = cfg.Type == 1 || cfg.Type == 2;
			if (pill && PillsUsedToday(p) + n > PillsPerDay) return "<Data><prop cnumber=\"" + id + "\" num=\"" + have + "\" limit=\"1\"/></Data>";
			if (pill) p.PillsUsedToday += n;
			if (cfg.Type == 1) p.Mp = Math.Min(MpMax(p.Level), p.Mp + (int)(cfg.Val * n * MpMax(p.Level)));
			else if (cfg.Type == 2) p.Hp = Math.Min(HpMax(p.Level), p.Hp + (int)(cfg.Val * n * HpMax(p.Level)));
			else if (cfg.Type == 4) p.Gold += (int)(cfg.Val * n);
			else if (cfg.Type == 12) p.Cash += (int)(cfg.Val * n);
			string truce = id == TruceProp ? UseTruce(p, n) : "";
			if (have == n) p.Props.Remove(id);
			else p.Props[id] = have - n;
			return "<Data><prop cnumber=\"" + id + "\" num=\"" + (have - n) + "\" limit=\"0\"/>" + truce + "</Data>";
		}

		static int PillsUsedToday(Player p)
		{
			if (p.PillDay != DateTime.UtcNow.Date) { p.PillDay = DateTime.UtcNow.Date; p.PillsUsedToday = 0; }
			return p.PillsUsedToday;
		}
	}

	public static partial class ResourcePack
	{
		/// <summary>The texts of the world's cards, equipment, items and skills, and the tips of their screens (strDB id, text).</summary>
		public static readonly Dictionary<int, string> CardStrings = BuildCardStrings();

		/// <summary>Formation slots opened by level: the text id of "N级开启" is 9000 + N.</summary>
		public static int OpenLevelText(int level) { return 9000 + level; }

		static Dictionary<int, string> BuildCardStrings()
		{
			Dictionary<int, string> s = new Dictionary<int, string>
			{
				{ 236, "还不能开启新的阵位" }, { 504, "容量:" }, { 524, "没有可用的装备" }, { 525, "没有物品" }, { 527, "没有可强化的卡牌" },
			};
			foreach (CardConfig c in GameWorld.CardConfigs.Values) { s[c.Id] = c.Name; s[100000 + c.Id] = c.Desc; }
			foreach (EquipmentConfig e in GameWorld.EquipmentConfigs.Values) { s[e.Id] = e.Name; s[100000 + e.Id] = e.Desc; }
			foreach (PropConfig p in GameWorld.PropConfigs.Values) { s[p.Id] = p.Name; s[100000 + p.Id] = p.Desc; }
			foreach (SkillConfig k in GameWorld.SkillConfigs.Values) { s[k.Id + 100] = k.Name; s[k.Id + 200] = k.Desc; }
			foreach (GallerySkillConfig k in GameWorld.GallerySkillConfigs.Values) { s[k.Id] = k.Name; s[100000 + k.Id] = k.Desc; }
			foreach (int level in GameWorld.SlotLevels.Distinct()) s[OpenLevelText(level)] = level + "级开启";
			return s;
		}

		static void Tables_Cards(SqliteConnection c)
		{
			foreach (KeyValuePair<int, string> s in CardStrings)
				TextUnlessHeld(c, s.Key, s.Value);
			if (!Exists(c, "generalDB"))
			{
				Exec(c, "CREATE TABLE generalDB (id int, name int, start int, type int, desc int, pic text, maxAtk int, minAtk int, maxDef int, minDef int,"
					+ " growMaxAtk float, growMinAtk float, growMaxDef float, growMinDef float, skill_1 int, skill_2 int, skill_3 int, skill_4 int, skill_5 int,"
					+ " skill_6 int, skill_7 int, win text, fight text, lose text, grp int, ImgOffsetX int, ImgOffsetY int, ImgSize float, ImgName text,"
					+ " Move_speed float, Job_type int, Hp int, Hp_grow float, Battle_Skill int, Atk_range int, Anger_limit int, Atk_anger int, Def_anger int,"
					+ " Atk_time float, Battle_size float, Battle_x int, Battle_y int)");
				foreach (CardConfig k in GameWorld.CardConfigs.Values)
					Exec(c, "INSERT INTO generalDB VALUES (" + k.Id + "," + k.Id + "," + k.Star + "," + k.Race + "," + (100000 + k.Id) + ",'JS_" + k.Id + ".png',"
						+ k.MaxAtk + "," + k.MinAtk + "," + k.MaxDef + "," + k.MinDef + "," + k.GrowAtk + "," + k.GrowAtk + "," + k.GrowDef + "," + k.GrowDef + ","
						+ string.Join(",", k.Skills) + ",0," + k.Leader + ",'2','2','2'," + k.GroupId + ",0,0,1,'BG_" + k.Id + "',1," + k.Job + "," + k.Hp + ",10,0,1,100,10,10,1,1,0,0)");
			}
			if (!Exists(c, "equDB"))
			{
				Exec(c, "CREATE TABLE equDB (id int, name int, start int, type int, desc int, maxAtk int, minAtk int, maxDef int, minDef int, growMaxAtk float,"
					+ " growMinAtk float, growMaxDef float, growMinDef float, pic text, AddType int, AddVal float, AddGrow float, ImgOffsetX text, ImgOffsetY text, ImgSize text, ImgName text)");
				foreach (EquipmentConfig e in GameWorld.EquipmentConfigs.Values)
					Exec(c, "INSERT INTO equDB VALUES (" + e.Id + "," + e.Id + "," + e.Star + "," + e.Type + "," + (100000 + e.Id) + "," + e.MaxAtk + "," + e.MinAtk + ","
						+ e.MaxDef + "," + e.MinDef + ",0,0,0,0,'ZB_" + e.Id + ".png'," + e.AddType + "," + e.AddVal + ",0,'0','0','1','BG_" + e.Id + "')");
			}
			if (!Exists(c, "propsDB"))
			{
				Exec(c, "CREATE TABLE propsDB (id int, nameId int, type int, val float, descId int, pic text, ImgOffsetX text, ImgOffsetY text, ImgSize text, ImgName text)");
				foreach (PropConfig p in GameWorld.PropConfigs.Values)
					Exec(c, "INSERT INTO propsDB VALUES (" + p.Id + "," + p.Id + "," + p.Type + "," + p.Val + "," + (100000 + p.Id) + ",'DJ_" + p.Id + ".png','0','0','1','BG_" + p.Id + "')");
			}
			if (!Exists(c, "SkillDB"))
			{
				Exec(c, "CREATE TABLE SkillDB (SkillID int, NameID int, DescriptionID int, SkillType int, SkillEffectType int, Value text, SkillRelateCount int,"
					+ " Tag1ID int, Tag2ID int, Tag3ID int, Tag4ID int, Tag5ID int, EffectsResourceId int, CdTimer int)");
				foreach (SkillConfig k in GameWorld.SkillConfigs.Values)
				{
					int[] tags = k.Tags.Concat(new int[5]).Take(5).ToArray();
					Exec(c, "INSERT INTO SkillDB VALUES (" + k.Id + "," + (k.Id + 100) + "," + (k.Id + 200) + ",0," + k.Effect + ",'" + k.Value + "'," + k.Tags.Length + ","
						+ string.Join(",", tags) + ",0,0)");
				}
			}
			if (!Exists(c, "TuJian"))
			{
				Exec(c, "CREATE TABLE TuJian (id int, name int, desc int, isReLife int, pic text, ImgOffsetX text, ImgOffsetY text, ImgSize text, ImgName text)");
				foreach (GallerySkillConfig k in GameWorld.GallerySkillConfigs.Values)
					Exec(c, "INSERT INTO TuJian VALUES (" + k.Id + "," + k.Id + "," + (100000 + k.Id) + "," + k.IsReLife + ",'" + k.Pic + "','0','0','1','')");
			}
			if (!Exists(c, "LimitDB"))
			{
				Exec(c, "CREATE TABLE LimitDB (Level int, hpMax int, mpMax int, expMax int, GnlExpMax int, atk int, def int, battleGnlCount int, friendCount int,"
					+ " nStartGiveMaxExp int, nStartGiveMinExp int, nStartQHCost int)");
				// a card's exp to its next level (GnlExpMax) and, in rows 1-5 by a card's star, the power-up's exp a material gives and gold it costs (CardShopConfig)
				for (int level = 1; level <= 100; level++)
					Exec(c, "INSERT INTO LimitDB VALUES (" + level + "," + GameWorld.HpMax(level) + "," + GameWorld.MpMax(level) + "," + (100 * level) + "," + CardShopConfig.CardExpToNext(level)
						+ ",0,0," + GameWorld.SlotLevels.Count(l => l <= level) + ",20,"
						+ (level < CardShopConfig.StarMaxExp.Length ? CardShopConfig.StarMaxExp[level] + "," + CardShopConfig.StarMinExp[level] + "," + CardShopConfig.StarPowerUpCost[level] : "10,5,10") + ")");
			}
		}

		static bool Exists(SqliteConnection c, string table)
		{
			SqliteCommand cmd = c.CreateCommand();
			cmd.CommandText = "SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name = $t";
			cmd.Parameters.AddWithValue("$t", table);
			return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
		}

		internal static void Exec(SqliteConnection c, string sql)
		{
			SqliteCommand cmd = c.CreateCommand();
			cmd.CommandText = sql;
			cmd.ExecuteNonQuery();
		}

		/// <summary>A text of the language table (strDB), unless the table already holds one under its id.</summary>
		static void TextUnlessHeld(SqliteConnection c, int id, string text)
		{
			SqliteCommand cmd = c.CreateCommand();
			cmd.CommandText = "INSERT INTO strDB SELECT $id, $cn, $cn WHERE NOT EXISTS (SELECT 1 FROM strDB WHERE strid = $id)";
			cmd.Parameters.AddWithValue("$id", id);
			cmd.Parameters.AddWithValue("$cn", text);
			cmd.ExecuteNonQuery();
		}
	}
}
