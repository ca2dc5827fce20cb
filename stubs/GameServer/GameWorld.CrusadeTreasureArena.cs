// Stand-in for the game's servers: crusade (FightingDB: CRUSADE_LIST, SEARCH_OPPONENT,
// FIGHTING), treasure (TREASURE_INFO, TREASURE_PLAYER_LIST, UPDATE_BAO_WU_TYPE, the truce
// item 80004, used through GameWorld.Cards.cs's USE_PROPS) and arena (ArenaDB, BattleDB: ARENA_*,
// CHECK_ARENA_CHALLENGE, GET_FORMATION). Opponents are the other players and a few rivals
// of the world. A fight is won when the attack (the mean of the formation's attack range)
// is above the defender's defence; it costs one stamina (hp). The cards, treasures and the
// truce item are in GameWorld.Cards.cs's catalogue; the resource pack gets the treasures'
// shards and the arena's rewards from here.
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Data.Sqlite;

namespace GameServerStandIn
{
	public sealed partial class Player
	{
		public bool IsRival;
		public readonly Dictionary<int, int> ShardCounts = new Dictionary<int, int>();
		/// <summary>Treasures made from shards (base id), in the order they were collected.</summary>
		public readonly List<int> Treasures = new List<int>();
		/// <summary>A treasure being synthesized: base id, and when it can be collected.</summary>
		public readonly Dictionary<int, DateTime> Synthesizing = new Dictionary<int, DateTime>();
		public readonly List<string> AttackedBy = new List<string>();
		public DateTime TruceUntil;
		public int ArenaRank, ArenaScore, ArenaChallenges, ArenaWinStreak, ArenaWins;
		public DateTime ArenaRegainAt;
	}

	public sealed partial class GameWorld
	{
		/// <summary>The treasures (equDB ids 79501...) and the shards that make each.</summary>
		public static readonly Dictionary<int, int[]> TreasureShards = new Dictionary<int, int[]>
		{
			{ 79501, new[] { 82001, 82002, 82003 } },
			{ 79502, new[] { 82004, 82005, 82006, 82007 } },
		};
		public const int TruceProp = 80004, TruceSeconds = 3600;
		public const int ArenaMaxChallenges = 5, ArenaRegainSeconds = 600, ArenaRecoverCash = 20;
		/// <summary>Seconds a synthesis takes before the treasure can be collected.</summary>
		public int TreasureSynthSeconds = 0;

		readonly List<Player> m_Rivals = new List<Player>();
		readonly List<Player> m_ArenaLadder = new List<Player>();
		Player m_GuideRival;

		void Commands_CrusadeTreasureArena()
		{
			Rival("rival_01", "小试牛刀", 1, 60060, 8, 12, 5, 10);
			Rival("rival_02", "初出茅庐", 2, 60010, 10, 16, 12, 16);
			Rival("rival_03", "铁壁将军", 40, 60341, 200, 260, 300, 400);
			foreach (Player r in m_Rivals) ArenaJoin(r);
			// The new-player guide's first crusade (FirstDB) fights this one; it is in no list.
			Rival("guide_crusade", "小试牛刀", 1, 60060, 8, 12, 1, 2);
			m_GuideRival = m_Rivals[m_Rivals.Count - 1];
			m_Rivals.Remove(m_GuideRival);

			m_Game["CRUSADE_LIST"] = (p, r) => Opponents(Candidates(p, r.Int("type", 1)));
			m_Game["SEARCH_OPPONENT"] = (p, r) => Opponents(Candidates(p, 1).FindAll(o => o.Nickname.Contains(r["nickname"])));
			m_Game["FIGHTING"] = Fighting;
			m_Game["TREASURE_PLAYER_LIST"] = (p, r) => Opponents(Candidates(p, 1).FindAll(o => o.IsRival || (Count(o.ShardCounts, r.Int("cnumber")) > 0 && TruceLeft(o) == 0)));
			m_Game["TREASURE_INFO"] = TreasureInfo;
			m_Game["UPDATE_BAO_WU_TYPE"] = TreasureTypes;
			m_Game["ARENA_INFO"] = ArenaInfo;
			m_Game["ARENA_OPPONENT_LIST"] = (p, r) => ArenaList(p, Math.Max(0, ArenaJoin(p).ArenaRank - 5), 5);
			m_Game["ARENA_RANKING"] = (p, r) => { ArenaJoin(p); return ArenaList(p, 0, 10); };
			m_Game["CHECK_ARENA_CHALLENGE"] = (p, r) => "<Data><info result=\"" + (ArenaRegain(ArenaJoin(p)).ArenaChallenges > 0 ? 1 : 0) + "\"/></Data>";
			m_Game["ARENA_CHALLENGE"] = ArenaChallenge;
			m_Game["ARENA_RECOVE_CHALLENGE"] = ArenaRecover;
			m_Game["ARENA_PRIZE_GROUP_ID"] = (p, r) => "<Data><PrizeGroupId seasonPrizeId=\"1001\" everyDayPrizeId=\"2001\"/>"
				+ "<ArenaOtherConfig Season_time=\"21:00:00\" Season_date=\"7\" Daily_time=\"21:00:00\"/></Data>";
			m_Game["GET_FORMATION"] = (p, r) => EnemyFormation(Opponent(r["destAccount"]));
		}

		void Rival(string account, string name, int level, int cardId, int atkMin, int atkMax, int defMin, int defMax)
		{
			Player p = new Player { Account = account, Nickname = name, Level = level, HasRole = true, NicknameSet = true, IsRival = true };
			Card c = AddCard(p, cardId);
			c.Slot = 1;
			c.Level = level;
			c.AtkMin = atkMin; c.AtkMax = atkMax; c.DefMin = defMin; c.DefMax = defMax;
			m_Rivals.Add(p);
		}

		/// <summary>A player or rival by account, or null.</summary>
		public Player Opponent(string account)
		{
			lock (m_Lock)
			{
				Player o = account == m_GuideRival.Account ? m_GuideRival : m_Rivals.Find(r => r.Account == account);
				if (o == null) m_Players.TryGetValue(account, out o);
				return o;
			}
		}

		static int Count(Dictionary<int, int> d, int key) { int n; return d.TryGetValue(key, out n) ? n : 0; }

		static int TruceLeft(Player p) { return Math.Max(0, (int)Math.Ceiling((p.TruceUntil - DateTime.Now).TotalSeconds)); }

		static int Sum(Player p, Func<Card, int> f) { int s = 0; foreach (Card c in OnFormation(p)) s += f(c); return s; }

		/// <summary>A fight's winner: the attack's mean above the defence's mean.</summary>
		public static bool Wins(Player attacker, Player defender)
		{
			return Sum(attacker, c => c.AtkMin + c.AtkMax) > Sum(defender, c => c.DefMin + c.DefMax);
		}

		static int WinGold(Player o) { return 20 + 5 * o.Level; }

		//--------------------------------------------------------------- crusade
		/// <summary>Who a player may attack: type 1 by level, 2 the weakest first, 3 those who attacked the player.</summary>
		List<Player> Candidates(Player p, int type)
		{
			List<Player> all = new List<Player>(m_Rivals);
			foreach (Player o in m_Players.Values) if (o != p && o.HasRole) all.Add(o);
			if (type == 3) return all.FindAll(o => p.AttackedBy.Contains(o.Account));
			if (type == 2) all.Sort((a, b) => Sum(a, c => c.DefMax).CompareTo(Sum(b, c => c.DefMax)));
			else all.Sort((a, b) => Math.Abs(a.Level - p.Level).CompareTo(Math.Abs(b.Level - p.Level)));
			return all;
		}

		/// <summary>At most five opponents: the crusade list has five seats.</summary>
		static string Opponents(List<Player> list)
		{
			StringBuilder x = new StringBuilder("<Data>");
			for (int i = 0; i < list.Count && i < 5; i++)
			{
				Player o = list[i];
				x.Append("<Opponent account=\"" + Attr(o.Account) + "\" cid=\"" + Captain(o) + "\" nickName=\"" + Attr(o.Nickname) + "\" HomeId=\"1\" level=\"" + o.Level
					+ "\" atkMin=\"" + Sum(o, c => c.AtkMin) + "\" atkMax=\"" + Sum(o, c => c.AtkMax) + "\" defMin=\"" + Sum(o, c => c.DefMin) + "\" defMax=\"" + Sum(o, c => c.DefMax)
					+ "\" getGold=\"" + WinGold(o) + "\" getWinExp=\"9\" lostGold=\"5\" getLostExp=\"1\"/>");
			}
			return x.Append("</Data>").ToString();
		}

		static int Captain(Player p) { List<Card> on = OnFormation(p); return on.Count > 0 ? on[0].Id : 60299; }

		/// <summary>FIGHTING&amp;opponentAccount&amp;cnumber: a crusade (cnumber 0) or a snatch of that shard.</summary>
		string Fighting(Player p, Request r)
		{
			Player o = Opponent(r["opponentAccount"]);
			if (o == null || o == p) return "<Data/>";
			if (p.Hp < 1) return "<Data><Error code=\"1\" msg=\"stamina\"/></Data>";
			if (TruceLeft(o) > 0) return "<Data><fightingInfo><result type=\"3\"/></fightingInfo></Data>";
			int shard = r.Int("cnumber");
			bool win = r["isAttackerWin"].Length > 0 ? r.Int("isAttackerWin") == 1 : Wins(p, o);
			p.Hp--;
			if (!o.IsRival && !o.AttackedBy.Contains(p.Account)) o.AttackedBy.Add(p.Account);
			int gold = 0, exp = 1, got = 0;
			if (win)
			{
				exp = 9;
				if (shard > 0)
				{
					got = shard;
					p.ShardCounts[shard] = Count(p.ShardCounts, shard) + 1;
					if (!o.IsRival && Count(o.ShardCounts, shard) > 0) o.ShardCounts[shard]--;
				}
				else gold = WinGold(o);
			}
			else if (shard == 0) gold = -Math.Min(5, p.Gold);
			p.Gold += gold;
			p.Exp += exp;
			string result = win
				? "<result type=\"1\" bid=\"0\" cNumber=\"" + got + "\" getExp=\"" + exp + "\" getGold=\"" + gold + "\" loseGold=\"0\"/>"
				: "<result type=\"2\" cNumber=\"0\" getExp=\"" + exp + "\" getGold=\"0\" loseGold=\"" + (-gold) + "\"/>";
			StringBuilder x = new StringBuilder("<Data><fightingInfo><result type=\"1\"/>");
			x.Append("<player atkMin=\"" + Sum(p, c => c.AtkMin) + "\" atkMax=\"" + Sum(p, c => c.AtkMax) + "\" battleGnlCount=\"" + OnFormation(p).Count + "\"/>");
			x.Append("<opponent CardId=\"" + Captain(o) + "\" defMin=\"" + Sum(o, c => c.DefMin) + "\" defMax=\"" + Sum(o, c => c.DefMax) + "\" battleGnlCount=\""
				+ OnFormation(o).Count + "\" nickName=\"" + Attr(o.Nickname) + "\" level=\"" + o.Level + "\"/></fightingInfo>");
			x.Append("<whetherVictory>" + result + "</whetherVictory>" + result);
			x.Append("<powerContrast><player level=\"" + p.Level + "\" BasicAtk=\"" + Sum(p, c => c.AtkMin) + "\"/><opponent BasicDef=\"" + Sum(o, c => c.DefMin) + "\"/>");
			foreach (Card c in OnFormation(p)) x.Append("<p_Gnl CardId=\"" + c.Id + "\" Restraint=\"0\" BeRestraint=\"0\" atk=\"" + c.AtkMax + "\"/>");
			foreach (Card c in OnFormation(o)) x.Append("<o_Gnl CardId=\"" + c.Id + "\" Restraint=\"0\" BeRestraint=\"0\" def=\"" + c.DefMax + "\"/>");
			return x.Append("</powerContrast></Data>").ToString();
		}

		//--------------------------------------------------------------- treasure
		/// <summary>Synthesis state, as DuoBaoHcAndMZ_Mgr's right button reads it: 1 shards missing, 2 can synthesize, 3 synthesizing, 4 to collect.</summary>
		int TreasureState(Player p, int treasure)
		{
			DateTime ready;
			if (p.Synthesizing.TryGetValue(treasure, out ready)) return ready > DateTime.Now ? 3 : 4;
			foreach (int s in TreasureShards[treasure]) if (Count(p.ShardCounts, s) < 1) return 1;
			return 2;
		}

		/// <summary>TREASURE_INFO&amp;cnumber=treasure&amp;action: 1 look, 2 synthesize (uses one of each shard), 3 collect.</summary>
		string TreasureInfo(Player p, Request r)
		{
			int t = r.Int("cnumber");
			if (!TreasureShards.ContainsKey(t)) return "<Data/>";
			int action = r.Int("action", 1), state = TreasureState(p, t);
			if (action == 2 && state == 2)
			{
				foreach (int s in TreasureShards[t]) p.ShardCounts[s]--;
				p.Synthesizing[t] = DateTime.Now.AddSeconds(TreasureSynthSeconds);
			}
			else if (action == 3 && state == 4)
			{
				p.Synthesizing.Remove(t);
				p.Treasures.Add(t);
				NewEquipment(p, t);	// the treasure is an equipment (EquipmentConfigs): in the bag, to be worn
			}
			state = TreasureState(p, t);
			DateTime ready;
			int countDown = p.Synthesizing.TryGetValue(t, out ready) ? Math.Max(0, (int)Math.Ceiling((ready - DateTime.Now).TotalSeconds)) : 0;
			StringBuilder x = new StringBuilder("<Data><Status res=\"" + state + "\" CountDown=\"" + countDown + "\" Id=\"" + t + "\"/>");
			x.Append("<FaBao id=\"" + t + "\" count=\"" + p.Treasures.FindAll(i => i == t).Count + "\"/>");
			foreach (int s in TreasureShards[t]) x.Append("<Shatter id=\"" + s + "\" count=\"" + Count(p.ShardCounts, s) + "\"/>");
			return x.Append("</Data>").ToString();
		}

		/// <summary>Each treasure's mark on the top bar: 0 none, 1 synthesizing, 2 to collect.</summary>
		string TreasureTypes(Player p, Request r)
		{
			StringBuilder x = new StringBuilder("<Data>");
			foreach (int t in TreasureShards.Keys)
			{
				int state = TreasureState(p, t);
				x.Append("<FaBao Id=\"" + t + "\" Type=\"" + (state == 3 ? 1 : state == 4 ? 2 : 0) + "\"/>");
			}
			return x.Append("</Data>").ToString();
		}

		/// <summary>The truce item 80004 (USE_PROPS, GameWorld.Cards.cs) shields the player from snatches for an hour a piece.</summary>
		static string UseTruce(Player p, int num)
		{
			p.TruceUntil = (TruceLeft(p) > 0 ? p.TruceUntil : DateTime.Now).AddSeconds(TruceSeconds * num);
			return "<time safe=\"" + TruceLeft(p) + "\"/>";
		}

		//--------------------------------------------------------------- arena
		/// <summary>A player's place in the arena: the first arena request puts them last, with full challenges.</summary>
		Player ArenaJoin(Player p)
		{
			if (!m_ArenaLadder.Contains(p))
			{
				m_ArenaLadder.Add(p);
				p.ArenaRank = m_ArenaLadder.Count;
				p.ArenaChallenges = ArenaMaxChallenges;
			}
			return p;
		}

		/// <summary>One challenge comes back every ArenaRegainSeconds while below the most.</summary>
		static Player ArenaRegain(Player p)
		{
			while (p.ArenaChallenges < ArenaMaxChallenges && p.ArenaRegainAt <= DateTime.Now)
			{
				p.ArenaChallenges++;
				p.ArenaRegainAt = p.ArenaRegainAt.AddSeconds(ArenaRegainSeconds);
			}
			return p;
		}

		static int RegainLeft(Player p)
		{
			return p.ArenaChallenges >= ArenaMaxChallenges ? 0 : Math.Max(0, (int)Math.Ceiling((p.ArenaRegainAt - DateTime.Now).TotalSeconds));
		}

		string ArenaInfo(Player p, Request r)
		{
			ArenaRegain(ArenaJoin(p));
			return "<Data><info ChallengeCount=\"" + p.ArenaChallenges + "\" MaxChallengeCount=\"" + ArenaMaxChallenges + "\" needTime=\"" + RegainLeft(p)
				+ "\" ContinuousWinCount=\"" + p.ArenaWinStreak + "\"/></Data>";
		}

		/// <summary>Score for beating a rank: more for one above.</summary>
		static int ArenaGain(Player attacker, Player o) { return o.ArenaRank < attacker.ArenaRank ? 10 : 5; }

		string ArenaList(Player p, int from, int count)
		{
			StringBuilder x = new StringBuilder("<Data>");
			for (int i = from; i < m_ArenaLadder.Count && i < from + count; i++)
			{
				Player o = m_ArenaLadder[i];
				StringBuilder cards = new StringBuilder();
				foreach (Card c in OnFormation(o)) cards.Append(cards.Length > 0 ? "," : "").Append(c.Id);
				x.Append("<info ranking=\"" + o.ArenaRank + "\" nickName=\"" + Attr(o.Nickname) + "\" lv=\"" + o.Level + "\" winCount=\"" + o.ArenaWins
					+ "\" cardIdGroup=\"" + cards + "\" account=\"" + Attr(o.Account) + "\" score=\"" + o.ArenaScore + "\" getScore=\"" + ArenaGain(p, o)
					+ "\" minAttack=\"" + Sum(o, c => c.AtkMin) + "\" maxAttack=\"" + Sum(o, c => c.AtkMax) + "\" minDefense=\"" + Sum(o, c => c.DefMin)
					+ "\" maxDefense=\"" + Sum(o, c => c.DefMax) + "\"/>");
			}
			return x.Append("</Data>").ToString();
		}

		/// <summary>ARENA_CHALLENGE&amp;opponentAccount&amp;isAttackerWin: uses a challenge; a win over a higher rank swaps the two ranks.</summary>
		string ArenaChallenge(Player p, Request r)
		{
			Player o = Opponent(r["opponentAccount"]);
			ArenaRegain(ArenaJoin(p));
			if (o == null || !m_ArenaLadder.Contains(o) || p.ArenaChallenges < 1) return "<Data/>";
			if (p.ArenaChallenges-- == ArenaMaxChallenges) p.ArenaRegainAt = DateTime.Now.AddSeconds(ArenaRegainSeconds);
			bool win = r["isAttackerWin"].Length > 0 ? r.Int("isAttackerWin") == 1 : Wins(p, o);
			int silver = 0;
			if (win)
			{
				p.ArenaScore += ArenaGain(p, o);
				p.ArenaWins++;
				p.ArenaWinStreak++;
				if (o.ArenaRank < p.ArenaRank)
				{
					int rank = o.ArenaRank;
					o.ArenaRank = p.ArenaRank;
					p.ArenaRank = rank;
					m_ArenaLadder.Sort((a, b) => a.ArenaRank.CompareTo(b.ArenaRank));
				}
				p.Gold += 50;
				silver = p.Gold;
			}
			else
			{
				p.ArenaScore += 2;
				p.ArenaWinStreak = 0;
			}
			return "<Data><info silver=\"" + silver + "\" score=\"" + p.ArenaScore + "\" ranking=\"" + p.ArenaRank + "\"/></Data>";
		}

		/// <summary>ARENA_RECOVE_CHALLENGE: one more challenge for ArenaRecoverCash cash.</summary>
		string ArenaRecover(Player p, Request r)
		{
			ArenaJoin(p);
			bool paid = p.Cash >= ArenaRecoverCash;
			if (paid)
			{
				p.Cash -= ArenaRecoverCash;
				p.ArenaChallenges++;
			}
			return "<Data><info result=\"" + (paid ? 1 : 0) + "\"/></Data>";
		}

		static string EnemyFormation(Player o)
		{
			StringBuilder x = new StringBuilder("<Data>");
			if (o != null)
				foreach (Card c in OnFormation(o))
					x.Append("<CardInfo cardID=\"" + c.Id + "\" minAtk=\"" + c.AtkMin + "\" maxAtk=\"" + c.AtkMax + "\" minDef=\"" + c.DefMin + "\" maxDef=\"" + c.DefMax
						+ "\" cardLevel=\"" + c.Level + "\" isCaptain=\"" + (c.Slot == 1 ? 1 : 0) + "\"/>");
			return x.Append("</Data>").ToString();
		}
	}

	public static partial class ResourcePack
	{
		/// <summary>The treasures' shards and the arena's rewards, and the shards' texts.</summary>
		static void Tables_CrusadeTreasureArena(SqliteConnection c)
		{
			Exec(c, "CREATE TABLE IF NOT EXISTS ShatterDB (Id int, faBaoId int, shatterNameId int, shatterDicId int, picName text,"
				+ " ImgOffsetX text, ImgOffsetY text, ImgSize text, ImgName text)");
			foreach (KeyValuePair<int, int[]> t in GameWorld.TreasureShards)
			{
				foreach (int s in t.Value)
					Exec(c, "INSERT INTO ShatterDB VALUES (" + s + ", " + t.Key + ", " + s + ", " + s + ", 'SP_" + s + "', '0', '0', '1', 'SP_" + s + "')");
			}
			Exec(c, "CREATE TABLE IF NOT EXISTS ArenaConfigDB (Group_id int, Type int, Start_rank int, End_rank int, Money int, Ingot int,"
				+ " Prop_ID1 int, Number1 int, Prop_ID2 int, Number2 int, Prop_ID3 int, Number3 int)");
			foreach (int g in new[] { 0, 1001, 2001 })
			{
				int k = g == 2001 ? 1 : 2;
				Exec(c, "INSERT INTO ArenaConfigDB VALUES (" + g + ", 1, 1, 1, " + 1000 * k + ", " + 100 * k + ", " + GameWorld.TruceProp + ", 2, 0, 0, 0, 0)");
				Exec(c, "INSERT INTO ArenaConfigDB VALUES (" + g + ", 1, 2, 3, " + 500 * k + ", " + 50 * k + ", " + GameWorld.TruceProp + ", 1, 0, 0, 0, 0)");
				Exec(c, "INSERT INTO ArenaConfigDB VALUES (" + g + ", 1, 4, 10, " + 200 * k + ", 0, 0, 0, 0, 0, 0, 0)");
			}
			Dictionary<int, string> texts = new Dictionary<int, string>();
			foreach (int[] shards in GameWorld.TreasureShards.Values)
				for (int i = 0; i < shards.Length; i++) texts[shards[i]] = "碎片" + (i + 1);
			foreach (KeyValuePair<int, string> t in texts)
				if (!Strings.ContainsKey(t.Key)) TextUnlessHeld(c, t.Key, t.Value);
		}
	}
}
