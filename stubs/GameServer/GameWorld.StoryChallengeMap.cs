// Stand-in for the game's servers: the story levels (StoryObstacleDB, DaoGuanXT_DB: chapters,
// level stars and challenges, helpers, fight props, fight result and star chests) and the
// challenge map ChuangGuan (CheckPointDB: scenes with their reset cooldown, waves of points
// with life and cooldown, the boss fought with friends). The resource pack gets the config
// tables that these screens read (ResourcePack.Tables_StoryChallengeMap), from the same data as the world.
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Data.Sqlite;

namespace GameServerStandIn
{
	/// <summary>A story level (childObstacleDB) as the world and the config pack know it.</summary>
	public sealed class StoryLevel
	{
		public int Id, Chapter, NeedMp, Exp, Silver, MonsterDrop, BossDrop, Star2 = 50, Star3 = 100;
		public string Name;
	}

	/// <summary>A point (monster) of the challenge map (CheckPoint table).</summary>
	public sealed class ChallengePoint
	{
		public int Id, Scene, Order, Wave, IsBoss, Life, Exp, Gold, CardId;
	}

	/// <summary>What a player did in the story: stars, entered levels, fight props, cards won, chests and rewards taken, helpers used.</summary>
	public sealed class StoryState
	{
		public readonly Dictionary<int, int> Stars = new Dictionary<int, int>();
		public readonly Dictionary<int, int> Challenges = new Dictionary<int, int>();
		public readonly HashSet<int> Entered = new HashSet<int>();
		public readonly Dictionary<int, int> Props = new Dictionary<int, int>();
		public readonly Dictionary<int, int> Drops = new Dictionary<int, int>();
		public readonly HashSet<int> Chests = new HashSet<int>();
		public readonly HashSet<int> LevelRewards = new HashSet<int>();
		public readonly List<string> HelpersUsed = new List<string>();
		public readonly Dictionary<int, int> Kills = new Dictionary<int, int>();
		public int Level;

		public int ChapterStars(int chapter)
		{
			int n = 0;
			foreach (StoryLevel l in GameWorld.StoryLevels) if (l.Chapter == chapter && Stars.ContainsKey(l.Id)) n += Stars[l.Id];
			return n;
		}
	}

	/// <summary>What a player did on the challenge map: each point's life and cooldown, each scene's reset time.</summary>
	public sealed class ChallengeState
	{
		public readonly Dictionary<int, int> Life = new Dictionary<int, int>();
		public readonly Dictionary<int, DateTime> PointCoolDown = new Dictionary<int, DateTime>();
		public readonly Dictionary<int, DateTime> SceneReset = new Dictionary<int, DateTime>();
		public readonly List<string> Fights = new List<string>();
	}

	public sealed partial class Player
	{
		public readonly StoryState Story = new StoryState();
		public readonly ChallengeState Challenge = new ChallengeState();
	}

	public sealed partial class GameWorld
	{
		public static readonly string[] Chapters = { "青云山", "落霞谷" };

		/// <summary>
		/// Chapter 1 holds levels 1-5 and chapter 2 starts at 6, as the game's code has them: the home guide's steps 3 and 4
		/// (StoryObstacleDB.GetStoryObstacleInfoForServer) give chapter 1 levels 1-5; the first fight is level 5 (GuideRewardLevel)
		/// and goes on to level 6 of chapter 2.
		/// </summary>
		public static readonly StoryLevel[] StoryLevels =
		{
			new StoryLevel { Id = 1, Chapter = 1, Name = "山门", NeedMp = 5, Exp = 20, Silver = 100, MonsterDrop = 80001, BossDrop = 80002 },
			new StoryLevel { Id = 2, Chapter = 1, Name = "后山", NeedMp = 120, Exp = 30, Silver = 150, MonsterDrop = 80001, BossDrop = 80002 },
			new StoryLevel { Id = 3, Chapter = 1, Name = "林间", NeedMp = 10, Exp = 30, Silver = 150, MonsterDrop = 80001, BossDrop = 80002 },
			new StoryLevel { Id = 4, Chapter = 1, Name = "石阶", NeedMp = 10, Exp = 30, Silver = 150, MonsterDrop = 80001, BossDrop = 80002 },
			new StoryLevel { Id = GuideRewardLevel, Chapter = 1, Name = "第一战", NeedMp = 10, Exp = 35, Silver = 180, MonsterDrop = 80001, BossDrop = 80002 },
			new StoryLevel { Id = 6, Chapter = 2, Name = "谷口", NeedMp = 10, Exp = 40, Silver = 200, MonsterDrop = 80001, BossDrop = 80002 },
			new StoryLevel { Id = 7, Chapter = 2, Name = "谷底", NeedMp = 10, Exp = 50, Silver = 250, MonsterDrop = 80001, BossDrop = 80002 },
		};

		/// <summary>The star chests of a chapter (StarRewardDB): stars needed, gold, cash.</summary>
		public static readonly int[] ChestStars = { 2, 4, 6 }, ChestGold = { 100, 200, 300 }, ChestCash = { 0, 5, 10 };

		/// <summary>The fight props 89024..89031 (ShopDB): price and whether it is paid in cash.</summary>
		public static readonly int[] PropPrice = { 100, 200, 10, 150, 150, 20, 20, 20 };
		public static readonly bool[] PropCash = { false, false, true, false, false, true, true, true };
		public const int FirstProp = 89024;

		/// <summary>The challenge map: scene id → level needed; its points in waves.</summary>
		public static readonly int[] SceneLevel = { 1, 10 };
		public static readonly ChallengePoint[] ChallengePoints =
		{
			new ChallengePoint { Id = 101, Scene = 1, Order = 1, Wave = 1, Life = 2, Exp = 5, Gold = 20, CardId = 61001 },
			new ChallengePoint { Id = 102, Scene = 1, Order = 2, Wave = 1, IsBoss = 1, Life = 3, Exp = 15, Gold = 60, CardId = 61002 },
			new ChallengePoint { Id = 103, Scene = 1, Order = 3, Wave = 2, Life = 2, Exp = 8, Gold = 30, CardId = 61001 },
			new ChallengePoint { Id = 104, Scene = 1, Order = 4, Wave = 2, IsBoss = 1, Life = 4, Exp = 20, Gold = 80, CardId = 61002 },
			new ChallengePoint { Id = 201, Scene = 2, Order = 1, Wave = 1, Life = 1, Exp = 10, Gold = 40, CardId = 61001 },
		};

		/// <summary>Seconds a scene waits before it may be reset; seconds a point rests after a fight it survived.</summary>
		public const int SceneResetSeconds = 3600, PointRestSeconds = 300;

		void Commands_StoryChallengeMap()
		{
			// PILL_USE_COUNT (the pills used today, which the "not enough energy" alert asks) is the items' (GameWorld.Cards.cs)
			// the story
			m_Game["GET_XFAllBIGHURDLES_STATE"] = (p, r) => StoryChapterStates(p);
			m_Game["XF_BIGHURDLES"] = (p, r) => StoryChapterLevels(p, r.Int("bigID", 1));
			m_Game["HURDLES_PRIZE_NUMBER"] = (p, r) => StoryChestsTaken(p, r.Int("id", 1));
			m_Game["BIG_HURDLES_RESULT"] = (p, r) => StoryOpenChest(p, r.Int("id", 1), r.Int("number"));
			m_Game["HELP_PLAYER_LIST"] = (p, r) => StoryHelpers(p);
			m_Game["HELPER_PLAYER"] = (p, r) => StoryPickHelper(p, r["HelperAccount"]);
			m_Game["ENTER_HURDLES"] = (p, r) => StoryEnterLevel(p, r.Int("hurdlesId"));
			m_Game["HURDLES_PROPS_LIST"] = (p, r) => StoryPropList(p);
			m_Game["BUY_HURDLES_PROPS"] = (p, r) => StoryBuyProp(p, r.Int("configId"));
			m_Game["USE_HURDLES_PROPS"] = (p, r) => StoryUseProps(p, r["configIds"], r.Int("smallHurdlesId"));
			m_Game["XF_SMALLHURDLES_UPDATE"] = (p, r) => StoryKillUpdate(p, r.Int("id"), r.Int("completenum"));
			m_Game["HURDLES_FIGHTING_RESULT"] = StoryFightResult;
			m_Game["XFSMALLHURDLES_EVALUATE"] = (p, r) => "<Data><PingJia value=\"" + StoryRating(p, r.Int("smallId")) + "\"/></Data>";
			m_Game["GET_XFHURDLESREWARDS"] = (p, r) => StoryLevelReward(p, r.Int("id"), r.Int("type"));
			// the challenge map
			m_Game["BIGHURDLES_LIST"] = (p, r) => ChallengeSceneList(p);
			m_Game["SMALLHURDLES_LIST"] = (p, r) => ChallengePointList(p, r.Int("id"));
			m_Game["UPDATE_HURDLES"] = (p, r) => r.Int("id") == GuideLevelPoint ? GuideLevelFight(p) : ChallengeFight(p, r.Int("id"), r["frd"]);
			m_Game["RESET_BIGHURDLES"] = (p, r) => ChallengeReset(p, r.Int("id"));
		}

		//--------------------------------------------------------------- the captains of players (helpers, friends)
		static Card CaptainCard(Player p) { return p.Cards.Find(c => c.Slot == 1) ?? (p.Cards.Count > 0 ? p.Cards[0] : new Card { Id = 60127 }); }
		static string CaptainAtk(Player p) { Card c = CaptainCard(p); return c.AtkMin + "-" + c.AtkMax; }
		static string CaptainDef(Player p) { Card c = CaptainCard(p); return c.DefMin + "-" + c.DefMax; }

		//--------------------------------------------------------------- story: chapters and levels
		static StoryLevel StoryLevelOf(int id) { return Array.Find(StoryLevels, l => l.Id == id); }

		static bool StoryChapterCleared(Player p, int chapter)
		{
			foreach (StoryLevel l in StoryLevels) if (l.Chapter == chapter && !p.Story.Stars.ContainsKey(l.Id)) return false;
			return true;
		}

		/// <summary>Each chapter's state (1 cleared, 2 open, 4 locked), its progress and stars.</summary>
		string StoryChapterStates(Player p)
		{
			StringBuilder x = new StringBuilder("<Data>");
			for (int chapter = 1; chapter <= Chapters.Length; chapter++)
			{
				bool open = chapter == 1 || StoryChapterCleared(p, chapter - 1);
				int status = StoryChapterCleared(p, chapter) ? 1 : open ? 2 : 4;
				x.Append("<HurdlesStatus id=\"" + chapter + "\" Status=\"" + status + "\" progess=\"" + (status == 1 ? 100 : 0) + "\" TotalStar=\"" + p.Story.ChapterStars(chapter) + "\"/>");
			}
			return x.Append("</Data>").ToString();
		}

		/// <summary>The levels of a chapter: stars (scoreType), entered before (state 1), challenges today.</summary>
		string StoryChapterLevels(Player p, int chapter)
		{
			StringBuilder x = new StringBuilder("<Data>");
			foreach (StoryLevel l in StoryLevels)
			{
				if (l.Chapter != chapter) continue;
				int stars, count;
				p.Story.Stars.TryGetValue(l.Id, out stars);
				p.Story.Challenges.TryGetValue(l.Id, out count);
				x.Append("<ChildObstacle id=\"" + l.Id + "\" scoreType=\"" + stars + "\" state=\"" + (p.Story.Entered.Contains(l.Id) ? 1 : 0) + "\" ChallengeCount=\"" + count + "\"/>");
			}
			return x.Append("</Data>").ToString();
		}

		string StoryChestsTaken(Player p, int chapter)
		{
			List<string> numbers = new List<string>();
			for (int i = 1; i <= ChestStars.Length; i++) if (p.Story.Chests.Contains(chapter * 10 + i)) numbers.Add(i.ToString());
			return "<Data><info numbers=\"" + string.Join(",", numbers) + "\" words=\"\"/></Data>";
		}

		/// <summary>A star chest of a chapter: once, when the chapter's stars reach its threshold.</summary>
		string StoryOpenChest(Player p, int chapter, int number)
		{
			if (number < 1 || number > ChestStars.Length || p.Story.Chests.Contains(chapter * 10 + number) || p.Story.ChapterStars(chapter) < ChestStars[number - 1])
				return "<Data><Error value=\"0\"/></Data>";
			p.Story.Chests.Add(chapter * 10 + number);
			p.Gold += ChestGold[number - 1];
			p.Cash += ChestCash[number - 1];
			return "<Data><PlayerInfo gold=\"" + p.Gold + "\" money=\"" + p.Cash + "\"/></Data>";
		}

		//--------------------------------------------------------------- story: helper, props, fight
		/// <summary>The players who can help: friends first, then others, each with the captain of its formation.</summary>
		string StoryHelpers(Player p)
		{
			List<Player> list = new List<Player>();
			foreach (Player o in m_Players.Values)
				if (o != p && o.HasRole) list.Add(o);
			list.Sort((a, b) => p.Friends.Contains(b).CompareTo(p.Friends.Contains(a)));
			StringBuilder x = new StringBuilder("<Data>");
			foreach (Player o in list.GetRange(0, Math.Min(5, list.Count)))
			{
				Card c = CaptainCard(o);
				x.Append("<info account=\"" + Attr(o.Account) + "\" name=\"" + Attr(o.Nickname) + "\" generalName=\"\" imgPath=\"JS_" + c.Id + ".png\" cardID=\"" + c.Id
					+ "\" minAtk=\"" + c.AtkMin + "\" maxAtk=\"" + c.AtkMax + "\" minDef=\"" + c.DefMin + "\" maxDef=\"" + c.DefMax + "\" passivityID=\"-1\" level=\"" + o.Level
					+ "\" cardLevel=\"" + c.Level + "\" isFriend=\"" + (p.Friends.Contains(o) ? 1 : 0) + "\" cd=\"0\"/>");
			}
			return x.Append("</Data>").ToString();
		}

		string StoryPickHelper(Player p, string account)
		{
			bool known = account.Length > 0 && m_Players.ContainsKey(account) && account != p.Account;
			if (known) p.Story.HelpersUsed.Add(account);
			return "<Data><info result=\"" + (known ? 1 : 0) + "\"/></Data>";
		}

		string StoryEnterLevel(Player p, int id)
		{
			if (StoryLevelOf(id) == null) return "<Data><result value=\"0\"/></Data>";
			p.Story.Level = id;
			p.Story.Entered.Add(id);
			int count;
			p.Story.Challenges.TryGetValue(id, out count);
			p.Story.Challenges[id] = count + 1;
			return "<Data><result value=\"1\"/></Data>";
		}

		string StoryPropList(Player p)
		{
			StringBuilder x = new StringBuilder("<Data>");
			foreach (KeyValuePair<int, int> prop in p.Story.Props) x.Append("<Props configId=\"" + prop.Key + "\" count=\"" + prop.Value + "\"/>");
			return x.Append("</Data>").ToString();
		}

		/// <summary>Buys one fight prop with gold or cash; the reply holds its count and the player's money.</summary>
		string StoryBuyProp(Player p, int id)
		{
			int i = id - FirstProp;
			if (i < 0 || i >= PropPrice.Length || (PropCash[i] ? p.Cash : p.Gold) < PropPrice[i]) return "<Data/>";
			if (PropCash[i]) p.Cash -= PropPrice[i]; else p.Gold -= PropPrice[i];
			int count;
			p.Story.Props.TryGetValue(id, out count);
			p.Story.Props[id] = count + 1;
			return "<Data><Props configId=\"" + id + "\" count=\"" + (count + 1) + "\" PlayerGold=\"" + p.Gold + "\" PlayerMoney=\"" + p.Cash + "\"/></Data>";
		}

		/// <summary>The fight starts: the props chosen are used up and the level's energy is spent.</summary>
		string StoryUseProps(Player p, string ids, int level)
		{
			StoryLevel l = StoryLevelOf(level);
			Regen(p);
			if (l != null && p.Mp >= l.NeedMp)
			{
				p.Mp -= l.NeedMp;
				foreach (string s in ids.Split(','))
				{
					int id, count;
					if (int.TryParse(s, out id) && p.Story.Props.TryGetValue(id, out count) && count > 0) p.Story.Props[id] = count - 1;
				}
			}
			return "<Data><Result playerMp=\"" + p.Mp + "\"/></Data>";
		}

		string StoryKillUpdate(Player p, int id, int killed)
		{
			StoryLevel l = StoryLevelOf(id);
			if (l == null) return "<Data/>";
			int kills;
			p.Story.Kills.TryGetValue(id, out kills);
			p.Story.Kills[id] = kills + killed;
			StoryLevel next = StoryLevelOf(id + 1);
			int nextId = next != null && next.Chapter == l.Chapter ? next.Id : -1;
			int nextBig = nextId == -1 && next != null ? next.Chapter : -1;
			return "<Data><childobstacle Id=\"" + id + "\" nextobstacleid=\"" + nextId + "\" nextBigId=\"" + nextBig + "\" parentcompleteProgress=\"" + (StoryChapterCleared(p, l.Chapter) ? 100 : 0) + "\"/></Data>";
		}

		/// <summary>
		/// The end of a level's fight: stars (scoreType) above 0 win, keeping the best stars; the win gives the level's
		/// exp and silver plus the gold picked up, and the cards dropped ("monster cards,boss cards").
		/// </summary>
		string StoryFightResult(Player p, Request r)
		{
			StoryLevel l = StoryLevelOf(r.Int("id"));
			int stars = Math.Min(3, r.Int("scoreType"));
			StringBuilder goods = new StringBuilder();
			if (l != null && stars > 0)
			{
				int best;
				p.Story.Stars.TryGetValue(l.Id, out best);
				p.Story.Stars[l.Id] = Math.Max(best, stars);
				p.Exp += l.Exp;
				LevelUp(p);
				p.Gold += l.Silver + Math.Max(0, r.Int("gold"));
				string[] cards = r["cardCount"].Split(',');
				int[] drop = { l.MonsterDrop, l.BossDrop };
				for (int i = 0; i < 2 && i < cards.Length; i++)
				{
					int n;
					if (!int.TryParse(cards[i], out n) || n <= 0) continue;
					int had;
					p.Story.Drops.TryGetValue(drop[i], out had);
					p.Story.Drops[drop[i]] = had + n;
					goods.Append("<Goods configId=\"" + drop[i] + "\" count=\"" + n + "\"/>");
				}
			}
			return "<Data><PlayerInfo exp=\"" + p.Exp + "\" level=\"" + p.Level + "\" gold=\"" + p.Gold + "\"/>" + goods + "</Data>";
		}

		/// <summary>The rating of a level: S for three stars, A for two, B for one, C before a win.</summary>
		static string StoryRating(Player p, int id)
		{
			int stars;
			p.Story.Stars.TryGetValue(id, out stars);
			return stars >= 3 ? "S" : stars == 2 ? "A" : stars == 1 ? "B" : "C";
		}

		/// <summary>The reward of a won level (its boss's card), once per level and type.</summary>
		string StoryLevelReward(Player p, int id, int type)
		{
			StoryLevel l = StoryLevelOf(id);
			if (id == GuideRewardLevel && !p.Story.Stars.ContainsKey(id)) return GuideLevelReward(p);
			if (l == null || !p.Story.Stars.ContainsKey(id) || p.Story.LevelRewards.Contains(id * 10 + type)) return "<Data/>";
			p.Story.LevelRewards.Add(id * 10 + type);
			int had;
			p.Story.Drops.TryGetValue(l.BossDrop, out had);
			p.Story.Drops[l.BossDrop] = had + 1;
			return "<Data><Item CardId=\"" + l.BossDrop + "\"/></Data>";
		}

		//--------------------------------------------------------------- the challenge map
		static IEnumerable<ChallengePoint> ChallengePointsOf(int scene)
		{
			foreach (ChallengePoint c in ChallengePoints) if (c.Scene == scene) yield return c;
		}

		static int ChallengeLifeOf(Player p, ChallengePoint c)
		{
			int life;
			return p.Challenge.Life.TryGetValue(c.Id, out life) ? life : c.Life;
		}

		/// <summary>The wave being fought: the first with a point alive (the last when all are dead).</summary>
		static int ChallengeWaveOf(Player p, int scene)
		{
			int last = 1;
			foreach (ChallengePoint c in ChallengePointsOf(scene))
			{
				if (ChallengeLifeOf(p, c) > 0) return c.Wave;
				last = Math.Max(last, c.Wave);
			}
			return last;
		}

		/// <summary>The boss of the wave may be fought once the wave's other points are dead.</summary>
		static bool ChallengeCanFightBoss(Player p, int scene)
		{
			int wave = ChallengeWaveOf(p, scene);
			foreach (ChallengePoint c in ChallengePointsOf(scene)) if (c.Wave == wave && c.IsBoss == 0 && ChallengeLifeOf(p, c) > 0) return false;
			return true;
		}

		static int ChallengeSecondsLeft(Dictionary<int, DateTime> until, int key)
		{
			DateTime t;
			return until.TryGetValue(key, out t) ? Math.Max(0, (int)Math.Ceiling((t - DateTime.UtcNow).TotalSeconds)) : 0;
		}

		/// <summary>Each scene and the seconds before it may be reset (counted from the player's first look).</summary>
		string ChallengeSceneList(Player p)
		{
			StringBuilder x = new StringBuilder("<Data>");
			for (int scene = 1; scene <= SceneLevel.Length; scene++)
			{
				if (!p.Challenge.SceneReset.ContainsKey(scene)) p.Challenge.SceneReset[scene] = DateTime.UtcNow.AddSeconds(SceneResetSeconds);
				x.Append("<scence Order=\"" + scene + "\" coolDown=\"" + ChallengeSecondsLeft(p.Challenge.SceneReset, scene) + "\"/>");
			}
			return x.Append("</Data>").ToString();
		}

		/// <summary>A scene's wave being fought, whether its boss may be fought, and each point's cooldown and life.</summary>
		string ChallengePointList(Player p, int scene)
		{
			StringBuilder x = new StringBuilder("<Data><point scence=\"" + scene + "\" to=\"" + ChallengeWaveOf(p, scene) + "\" canBoss=\"" + (ChallengeCanFightBoss(p, scene) ? 1 : 0) + "\"/>");
			foreach (ChallengePoint c in ChallengePointsOf(scene))
				x.Append("<cp order=\"" + c.Order + "\" coolDown=\"" + ChallengeSecondsLeft(p.Challenge.PointCoolDown, c.Id) + "\" life=\"" + ChallengeLifeOf(p, c) + "\" isTalk=\"0\"/>");
			return x.Append("</Data>").ToString();
		}

		/// <summary>
		/// A fight against a point with the friends chosen: each hit takes one life, and each friend adds one.
		/// The point dies (a win: its exp and gold) or rests for a while (a loss). A point of a later wave, a boss
		/// before its wave is clear, a dead or resting point cannot be fought.
		/// </summary>
		string ChallengeFight(Player p, int id, string friends)
		{
			ChallengePoint c = Array.Find(ChallengePoints, x => x.Id == id);
			if (c == null || p.Level < SceneLevel[c.Scene - 1] || c.Wave != ChallengeWaveOf(p, c.Scene) || ChallengeLifeOf(p, c) <= 0
				|| ChallengeSecondsLeft(p.Challenge.PointCoolDown, c.Id) > 0 || (c.IsBoss > 0 && !ChallengeCanFightBoss(p, c.Scene)))
				return "<Data><Error value=\"1\"/></Data>";
			int helpers = 0;
			foreach (string f in friends.Split(',')) if (p.Friends.Exists(x => x.Account == f)) helpers++;
			int life = Math.Max(0, ChallengeLifeOf(p, c) - 1 - Math.Min(helpers, 5));
			p.Challenge.Life[c.Id] = life;
			p.Challenge.Fights.Add(id + ":" + friends);
			bool win = life == 0;
			if (win) { p.Exp += c.Exp; p.Gold += c.Gold; }
			else p.Challenge.PointCoolDown[c.Id] = DateTime.UtcNow.AddSeconds(PointRestSeconds);
			Card mine = CaptainCard(p);
			return "<Data><fightingInfo><result type=\"1\"/><player atkMin=\"" + mine.AtkMin + "\" atkMax=\"" + mine.AtkMax + "\" battleGnlCount=\"1\"/>"
				+ "<opponent CardId=\"" + c.CardId + "\" defMin=\"10\" defMax=\"20\" battleGnlCount=\"1\" nickName=\"\" level=\"" + p.Level + "\"/></fightingInfo>"
				+ "<whetherVictory><result type=\"" + (win ? 1 : 2) + "\" bid=\"0\" cNumber=\"0\" getExp=\"" + (win ? c.Exp : 1) + "\" getGold=\"" + (win ? c.Gold : 0) + "\" loseGold=\"0\"/></whetherVictory>"
				+ "<powerContrast><player level=\"" + p.Level + "\" BasicAtk=\"" + mine.AtkMax + "\"/><opponent BasicDef=\"10\"/>"
				+ "<p_Gnl CardId=\"" + mine.Id + "\" Restraint=\"0\" BeRestraint=\"0\" atk=\"" + mine.AtkMax + "\"/><o_Gnl CardId=\"" + c.CardId + "\" Restraint=\"0\" BeRestraint=\"0\" def=\"10\"/></powerContrast></Data>";
		}

		/// <summary>Resets a scene whose wait is over: every point back to full life, no rest, a new wait.</summary>
		string ChallengeReset(Player p, int scene)
		{
			if (scene < 1 || scene > SceneLevel.Length || ChallengeSecondsLeft(p.Challenge.SceneReset, scene) > 0) return "<Data><Result value=\"0\"/></Data>";
			foreach (ChallengePoint c in ChallengePointsOf(scene)) { p.Challenge.Life.Remove(c.Id); p.Challenge.PointCoolDown.Remove(c.Id); }
			p.Challenge.SceneReset[scene] = DateTime.UtcNow.AddSeconds(SceneResetSeconds);
			return "<Data><Result value=\"1\"/></Data>";
		}
	}

	public static partial class ResourcePack
	{
		/// <summary>
		/// The config tables of the story and the challenge map, with the columns their loaders read: chapters,
		/// levels, star chests, the cards and monsters that fight, the fight props, the map's scenes and points.
		/// </summary>
		static void Tables_StoryChallengeMap(SqliteConnection c)
		{
			Exec(c, "CREATE TABLE IF NOT EXISTS StoryObstacleDB (bigID int, TabTitle text, name text, storyDesc text, obstacleNum int, backImageFile text, boxItemList int, monstList text, difficulty int, playerRank int, isActivity int, dazhaoId int, daoguangId int, mapimage text, chapterimageposition text, chapterimange text)");
			Exec(c, "CREATE TABLE IF NOT EXISTS childObstacleDB (ID int, name text, dialogueType int, dialogue text, dialogueafter text, LevelType int, RefreshMonstInterval int, MonstNumListStr text, MonstListStr text, dropGold int, dropboxgoods text, BossID int, BossSkillType int, BossSkillAbout text, BossDropList text, GoldMonstDropGold int, Star2Score int, Star3Score int, NeedMP int, RewardExperience int, RewardSliver int, bigID int, levelnum int)");
			Exec(c, "CREATE TABLE IF NOT EXISTS StarRewardDB (RewardId int, BigLevelId int, totalStar1 int, gold1 int, money1 int, Goods1 text, totalStar2 int, gold2 int, money2 int, Goods2 text, totalStar3 int, gold3 int, money3 int, Goods3 text)");
			Exec(c, "CREATE TABLE IF NOT EXISTS EnemyInfoDB (EnemyId int, Attact int, Defense int, CardId int, Move_speed float, Job_type int, Hp int, Battle_Skill1 int, Battle_Skill2 int, Atk_range int, Anger_limit int, Atk_anger int, Def_anger int, Atk_time int, Battle_size float, Battle_x int, Battle_y int)");
			Exec(c, "CREATE TABLE IF NOT EXISTS ShopDB (ShopItemBaseID int, ShopItemCount int, ShopItemNameID int, ShopItemDescriptionID int, ShopItemPrice int, PriceType int, BelongType int, ShopItemOff float, ShopItemSaleType int, ShopItemStatus int, ShopIndiviImage text, Star int)");
			Exec(c, "CREATE TABLE IF NOT EXISTS Clearance (id int, name int, needLv int, PosX float, PosY float, sprName text, sprBack text)");
			Exec(c, "CREATE TABLE IF NOT EXISTS CheckPoint (id int, ClearanceId int, ord int, kill int, wave int, ImgName text, isBoss int, monstName int, giveExp int, come int, dead int, needFaLi int, minDef int, maxDef int, off int, gold int, life int, bossSkill int, freeBox int, goldBox int)");

			foreach (KeyValuePair<int, string> t in StoryTexts) Strings[t.Key] = t.Value;
			for (int chapter = 1; chapter <= GameWorld.Chapters.Length; chapter++)
			{
				Exec(c, "INSERT INTO StoryObstacleDB VALUES (" + chapter + ", '第" + "一二三四五六七八九十"[chapter - 1] + "章', '" + GameWorld.Chapters[chapter - 1] + "', '', " + Array.FindAll(GameWorld.StoryLevels, l => l.Chapter == chapter).Length + ", 'BG_" + chapter + ".png', 0, '1', 1, 1, 0, 0, 0, '', '', '')");
				Exec(c, "INSERT INTO StarRewardDB VALUES (" + chapter + ", " + chapter + ", " + Chest(0) + ", " + Chest(1) + ", " + Chest(2) + ")");
			}
			foreach (StoryLevel l in GameWorld.StoryLevels)
				Exec(c, "INSERT INTO childObstacleDB VALUES (" + l.Id + ", '" + l.Name + "', 1, '-1', '-1', 0, 1000, '1,1,1', '900001,900001', 10, '" + l.MonsterDrop + ",100," + l.MonsterDrop
					+ ",0', 900002, 0, '', '" + l.BossDrop + ",100," + l.BossDrop + ",0', 0, " + l.Star2 + ", " + l.Star3 + ", " + l.NeedMp + ", " + l.Exp + ", " + l.Silver + ", " + l.Chapter + ", 10)");
			// monsters (EnemyInfoDB); the cards that fight (the monsters' 61001, 61002) are in the card catalogue (GameWorld.Cards.cs)
			Exec(c, "INSERT INTO EnemyInfoDB VALUES (900001, 15, 4, 61001, 2, 1, 40, 0, 0, 1, 0, 0, 0, 1, 1, 0, 0)");
			Exec(c, "INSERT INTO EnemyInfoDB VALUES (900002, 25, 6, 61002, 2, 1, 80, 0, 0, 1, 0, 0, 0, 1, 2, 0, 0)");
			for (int i = 0; i < GameWorld.PropPrice.Length; i++)
				Exec(c, "INSERT INTO ShopDB VALUES (" + (GameWorld.FirstProp + i) + ", 1, 0, 0, " + GameWorld.PropPrice[i] + ", " + (GameWorld.PropCash[i] ? 2 : 1) + ", 0, 1, 1, 2, '', 0)");
			for (int scene = 1; scene <= GameWorld.SceneLevel.Length; scene++)
				Exec(c, "INSERT INTO Clearance VALUES (" + scene + ", " + (231 + scene) + ", " + GameWorld.SceneLevel[scene - 1] + ", " + (scene * 200 - 300) + ", 0, 'CG_" + scene + ".png', 'CG_BG_" + scene + ".png')");
			foreach (ChallengePoint p in GameWorld.ChallengePoints)
				Exec(c, "INSERT INTO CheckPoint VALUES (" + p.Id + ", " + p.Scene + ", " + p.Order + ", 1, " + p.Wave + ", 'MS_" + p.CardId + ".png', " + p.IsBoss + ", 0, " + p.Exp
					+ ", 0, 0, 0, 10, 20, 0, " + p.Gold + ", " + p.Life + ", 0, " + (p.IsBoss > 0 ? 1 : -1) + ", -1)");

			string Chest(int i)
			{
				return GameWorld.ChestStars[i] + ", " + GameWorld.ChestGold[i] + ", " + GameWorld.ChestCash[i] + ", '80001,1,80002," + (i + 1) + "'";
			}

			void Exec(SqliteConnection db, string sql)
			{
				SqliteCommand cmd = db.CreateCommand();
				cmd.CommandText = sql;
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>The texts of these screens (strDB): the map's scenes, waves, friends, reset, rest and lock tips.</summary>
		public static readonly Dictionary<int, string> StoryTexts = new Dictionary<int, string>
		{
			{ 59, "需要等级{0}" }, { 60, "重置倒计时" }, { 61, "第一波" }, { 62, "第二波" }, { 63, "第三波" },
			{ 85, "邀请好友" }, { 86, "已选好友:" }, { 87, "确定" }, { 94, "重置后本场景的怪物全部复活, 是否重置?" }, { 95, "重置场景" },
			{ 133, "先击败本波的小怪" }, { 134, "休息中" }, { 191, "{0}, 你的精力不足" }, { 193, "精力恢复" }, { 211, "等级不足" },
			{ 232, "青云山门" }, { 233, "落霞深谷" },
		};
	}
}
