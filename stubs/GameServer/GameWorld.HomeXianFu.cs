// Stand-in for the game's servers: the home screen and the XianFu idle defence. MP and HP
// regenerate with time up to the level's limits; the news the marquee shows; the features
// that unlock with the player's level and are confirmed one by one; the ogre kills, boxes,
// the boss and its box, the gold tree and the XianFu props. The config tables these
// screens read (level limits; the story chapters are the story's) are in the resource pack.
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Data.Sqlite;

namespace GameServerStandIn
{
	public sealed partial class Player
	{
		/// <summary>When MP (HP) last stood where it is, and the value then: regeneration counts from there.</summary>
		public DateTime MpSince = DateTime.UtcNow, HpSince = DateTime.UtcNow;
		public int MpSeen = -1, HpSeen = -1;
		/// <summary>Features the player confirmed (CONFIRM_UNLOCK).</summary>
		public readonly List<int> Unlocked = new List<int>();
		public int Boxes, OgreKills, BossKills, DefCount, DefSuccess;
		public int PropDrops = 20;
		public Boss Boss;
		/// <summary>The box a killed boss left: its price in cash (before the discount).</summary>
		public int BossBoxPrice;
	}

	public sealed class Boss
	{
		public int CardId, HpMax, Hp;
		public DateTime Leaves;
	}

	public static partial class ResourcePack
	{
		/// <summary>The home screen's texts.</summary>
		static void Tables_HomeXianFu(SqliteConnection c)
		{
			// the level limits (LimitDB) are the card catalogue's (Tables_Cards), with the same hp, mana and exp as LimitHp, LimitMp, LimitExp
			// the story chapters and levels (StoryObstacleDB, childObstacleDB) are the story's (Tables_StoryChallengeMap)
			Strings[1] = "欢迎来到搜神录";
			Strings[801] = "{0}升到了{1}级";
			Strings[803] = "{0}击败了{1}";
			Strings[97] = "讨伐"; Strings[144] = "强化"; Strings[242] = "商城"; Strings[243] = "背包"; Strings[244] = "阵容"; Strings[246] = "请先完成强化引导";
			Strings[238] = "获得了新卡牌"; Strings[239] = "背包已满";
			for (int f = 1; f <= GameWorld.FeatureLevels.Length; f++)
				Strings[5000 + f] = "等级" + GameWorld.FeatureLevels[f - 1] + "开启";
		}
	}

	public sealed partial class GameWorld
	{
		public const int MaxLevel = 30;
		/// <summary>MP (HP) points regained per second (PLAYER_INFO's mpAcc, hpAcc); a test that is not about regeneration may hold it still.</summary>
		public float MpRate = 0.5f, HpRate = 0.5f;
		/// <summary>Ogres to kill before the XianFu boss comes (PLAYER_INFO's ogreConfigCount).</summary>
		public const int OgresForBoss = 10;
		/// <summary>The level at which each feature (1 power-up, 2 bag, 3 shop, 4 formation, 5 crusade, 6 ranking, 7 treasure, 8 activity, 9 hero levels) can be unlocked.</summary>
		public static readonly int[] FeatureLevels = { 2, 3, 4, 5, 6, 8, 10, 12, 15 };
		static readonly int[] s_BoxCards = { 60001, 60002, 60003, 60004, 60005 };

		public static int LimitHp(int level) { return 90 + 10 * level; }
		public static int LimitMp(int level) { return 90 + 10 * level; }
		public static int LimitExp(int level) { return 100 * level; }

		/// <summary>The news the marquee shows (LAST_MESSAGE), newest last: type 1 a notice, 5 a level-up, 7 a boss killed.</summary>
		public readonly List<KeyValuePair<int, string>> News = new List<KeyValuePair<int, string>> { new KeyValuePair<int, string>(1, "本地服开服了, 欢迎各位仙友") };

		void Commands_HomeXianFu()
		{
			m_Game["LAST_MESSAGE"] = (p, r) => LastMessage();
			m_Game["FEATURE_UNLOCK_STATUS"] = (p, r) => FeatureStatus(p);
			m_Game["CONFIRM_UNLOCK"] = ConfirmUnlock;
			m_Game["UPDATE_ENGERGY"] = (p, r) => { Regen(p); return "<Data><Result value=\"" + p.Mp + "\"/></Data>"; };
			m_Game["UPDATE_PHYSICAL"] = (p, r) => { Regen(p); return "<Data><Result value=\"" + p.Hp + "\"/></Data>"; };
			m_Game["UPDATE_LEVEL_EXPERIENCE"] = (p, r) => { LevelUp(p); return "<Data><Result Level=\"" + p.Level + "\" Experience=\"" + p.Exp + "\"/></Data>"; };
			m_Game["UPDATE_GOLD"] = (p, r) => "<Data><Result silver=\"" + p.Gold + "\" money=\"" + p.Cash + "\"/></Data>";
			m_Game["KILL_OGRE"] = KillOgre;
			m_Game["OPEN_BOX"] = (p, r) => OpenBox(p);
			m_Game["CHECK_BOSS"] = (p, r) => BossReply(p, CurrentBoss(p, true));
			m_Game["REFRESH_BOSS"] = (p, r) => BossReply(p, CurrentBoss(p, true));
			m_Game["KILL_BOSS"] = KillBoss;
			m_Game["CHOOSE_BOX"] = ChooseBox;
			m_Game["DEFEN_COUNT"] = (p, r) => "<Data><Def TotalCount=\"" + p.DefCount + "\" DefSuccess=\"" + p.DefSuccess + "\"/></Data>";
			m_Game["ADD_ENGERGY"] = (p, r) => Prop(p, true, r.Int("number") == 2 ? 100 : 50);
			m_Game["MINUS_ENGERGY"] = (p, r) => Prop(p, true, -10);
			m_Game["ADD_PHYSICAL"] = (p, r) => Prop(p, false, r.Int("number") == 2 ? 100 : 50);
			m_Game["MINUS_PHYSICAL"] = (p, r) => Prop(p, false, 0);
			m_Game["GETSILVER_TREE"] = GoldTree;
		}

		//--------------------------------------------------------------- MP and HP
		/// <summary>MP and HP come back with time, up to the level's limits; a change made elsewhere restarts the count.</summary>
		public void Regen(Player p)
		{
			DateTime now = DateTime.UtcNow;
			p.Mp = Regain(p.Mp, LimitMp(p.Level), MpRate, ref p.MpSince, ref p.MpSeen, now);
			p.Hp = Regain(p.Hp, LimitHp(p.Level), HpRate, ref p.HpSince, ref p.HpSeen, now);
		}

		static int Regain(int value, int max, float rate, ref DateTime since, ref int seen, DateTime now)
		{
			if (value >= max || value != seen) since = now;
			else
			{
				int points = (int)((now - since).TotalSeconds * rate);
				if (points > 0)
				{
					value = Math.Min(max, value + points);
					since = since.AddSeconds(points / rate);
				}
			}
			seen = value;
			return value;
		}

		void LevelUp(Player p)
		{
			while (p.Level < MaxLevel && p.Exp >= LimitExp(p.Level))
			{
				p.Exp -= LimitExp(p.Level);
				p.Level++;
				p.Mp = LimitMp(p.Level);
				p.Hp = LimitHp(p.Level);
				News.Add(new KeyValuePair<int, string>(5, p.Nickname + "," + p.Level));
			}
		}

		//--------------------------------------------------------------- news and features
		string LastMessage()
		{
			StringBuilder xml = new StringBuilder("<Data>");
			for (int i = Math.Max(0, News.Count - 5); i < News.Count; i++)
				xml.Append("<new type=\"" + News[i].Key + "\" txt=\"" + Attr(News[i].Value) + "\"/>");
			return xml.Append("</Data>").ToString();
		}

		static bool Unlockable(Player p, int feature)
		{
			return feature >= 1 && feature <= FeatureLevels.Length && p.Level >= FeatureLevels[feature - 1] && !p.Unlocked.Contains(feature);
		}

		string FeatureStatus(Player p)
		{
			List<string> able = new List<string>();
			for (int f = 1; f <= FeatureLevels.Length; f++) if (Unlockable(p, f)) able.Add(f.ToString());
			return "<Data><info unlockable=\"" + string.Join(",", able) + "\" unlocked=\"" + string.Join(",", p.Unlocked) + "\"/></Data>";
		}

		/// <summary>The player saw the features open (one id, or the list the feature window was given): each that could open is confirmed.</summary>
		string ConfirmUnlock(Player p, Request r)
		{
			bool ok = false;
			foreach (string id in r["featureId"].Split(','))
			{
				int feature;
				if (!int.TryParse(id, out feature) || !Unlockable(p, feature)) continue;
				p.Unlocked.Add(feature);
				ok = true;
			}
			return "<Data><result value=\"" + (ok ? 1 : 0) + "\"/></Data>";
		}

		//--------------------------------------------------------------- XianFu
		/// <summary>Ogres killed since the last report: valid MP killed them (gold 11 and exp 2 a point), invalid MP was spent in vain.</summary>
		string KillOgre(Player p, Request r)
		{
			int boxes = Math.Max(0, r.Int("boxCount")), valid = Math.Max(0, r.Int("valid")), invalid = Math.Max(0, r.Int("invalid")), ogres = Math.Max(0, r.Int("ogreCount"));
			Regen(p);
			p.Boxes += boxes;
			p.OgreKills += ogres;
			p.Gold += 11 * valid;
			p.Exp += 2 * valid;
			p.Mp = Math.Max(0, p.Mp - valid - invalid);
			LevelUp(p);
			return "<Data><addition><result id=\"" + (boxes + valid + ogres > 0 ? 1 : 2) + "\"/></addition></Data>";
		}

		string OpenBox(Player p)
		{
			if (p.Boxes <= 0) return "<Data><card id=\"-1\" cardId=\"0\"/></Data>";
			p.Boxes--;
			Card c = AddCard(p, s_BoxCards[m_Random.Next(s_BoxCards.Length)]);
			return "<Data><card id=\"" + c.Gid + "\" cardId=\"" + c.Id + "\"/></Data>";
		}

		/// <summary>The boss that is up, if it has not left; a new one comes when enough ogres were killed.</summary>
		Boss CurrentBoss(Player p, bool mayCome)
		{
			if (p.Boss != null && (p.Boss.Hp <= 0 || DateTime.UtcNow >= p.Boss.Leaves)) p.Boss = null;
			if (p.Boss == null && mayCome && p.OgreKills >= OgresForBoss)
			{
				p.OgreKills -= OgresForBoss;
				int hp = 5 + p.Level;
				p.Boss = new Boss { CardId = 60100 + p.Level % 5, HpMax = hp, Hp = hp, Leaves = DateTime.UtcNow.AddMinutes(5) };
			}
			return p.Boss;
		}

		string BossReply(Player p, Boss b)
		{
			if (b == null) return "<Data><result type=\"0\"/></Data>";
			return "<Data><result type=\"1\"/><boss cid=\"" + b.CardId + "\" hpMax=\"" + b.HpMax + "\" hp=\"" + b.Hp + "\" endtime=\"" + (int)(b.Leaves - DateTime.UtcNow).TotalSeconds
				+ "\"/><dialogue come=\"" + (900 + b.CardId % 10) + "\" leave=\"" + (910 + b.CardId % 10) + "\"/></Data>";
		}

		/// <summary>A blow of the given blood: it kills the boss (1, its box is left), leaves it standing (3), needs MP (4), or finds it gone (5).</summary>
		string KillBoss(Player p, Request r)
		{
			Boss b = CurrentBoss(p, false);
			int def = 10 * p.Level;
			if (b == null) return "<Data><result type=\"5\" bossMinDefence=\"" + def + "\"/></Data>";
			Regen(p);
			if (p.Mp <= 0) return "<Data><result type=\"4\"/></Data>";
			b.Hp -= Math.Max(0, r.Int("blood"));
			if (b.Hp > 0) return "<Data><result type=\"3\"/></Data>";
			p.Boss = null;
			p.BossKills++;
			p.BossBoxPrice = 50 + 10 * b.HpMax;
			News.Add(new KeyValuePair<int, string>(7, p.Nickname + "," + b.CardId));
			return "<Data><result type=\"1\" getBoxPrice=\"" + p.BossBoxPrice + "\" getDiscount=\"0.8\" bossMinDefence=\"" + def + "\" bossMaxDefence=\"" + (def + 10) + "\"/></Data>";
		}

		/// <summary>The killed boss's box: 1 the gold box (its price in cash, discounted), 2 the free one. Each gives a card.</summary>
		string ChooseBox(Player p, Request r)
		{
			int choice = r.Int("number");
			int cost = choice == 1 ? (int)(p.BossBoxPrice * 0.8f) : 0;
			if (p.BossBoxPrice <= 0 || (choice != 1 && choice != 2) || p.Cash < cost) return "<Data/>";
			p.Cash -= cost;
			p.BossBoxPrice = 0;
			Card c = AddCard(p, choice == 1 ? s_BoxCards[s_BoxCards.Length - 1] : s_BoxCards[m_Random.Next(s_BoxCards.Length - 1)]);
			return "<Data><item nId=\"" + c.Gid + "\" cardNum=\"" + c.Id + "\"/></Data>";
		}

		/// <summary>A XianFu prop picked up: MP (or HP) changes by the percent of the limit given; MINUS_PHYSICAL takes one HP.</summary>
		string Prop(Player p, bool mp, int percent)
		{
			Regen(p);
			if (p.PropDrops > 0) p.PropDrops--;
			if (mp) p.Mp = Math.Max(0, Math.Min(LimitMp(p.Level), p.Mp + LimitMp(p.Level) * percent / 100));
			else p.Hp = Math.Max(0, Math.Min(LimitHp(p.Level), percent == 0 ? p.Hp - 1 : p.Hp + LimitHp(p.Level) * percent / 100));
			return "<Data><Result " + (mp ? "mp=\"" + p.Mp : "hp=\"" + p.Hp) + "\" Count=\"" + p.PropDrops + "\"/></Data>";
		}

		/// <summary>The gold tree shaken: at most 400 gold.</summary>
		string GoldTree(Player p, Request r)
		{
			p.Gold += Math.Max(0, Math.Min(400, r.Int("gold")));
			if (p.PropDrops > 0) p.PropDrops--;
			return "<Data><Result gold=\"" + p.Gold + "\" Count=\"" + p.PropDrops + "\"/></Data>";
		}
	}
}
