// Stand-in for the game's servers: friends and messages (FriendDB), rankings (TopDB), tasks
// and gift codes (TaskDB), answered from the in-memory world: each player's friends, inbox,
// task states and used gift codes. The task table and the texts the screens show go into the
// resource pack (Tables_FriendsRankingsTasks), so that the game's config and the server agree.
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Data.Sqlite;

namespace GameServerStandIn
{
	public sealed partial class Player
	{
		public readonly List<Player> Friends = new List<Player>();
		public readonly List<Mail> Mails = new List<Mail>();
		public readonly Dictionary<int, int> Tasks = new Dictionary<int, int>();
		public readonly HashSet<string> GiftTypes = new HashSet<string>();
		public int Score;
	}

	/// <summary>A message in a player's inbox. Type: 1 system, 2 chat, 3 fight, 4 friend request, 5-8 system news.</summary>
	public sealed class Mail
	{
		public int Id, Type, Exp, Gold, Money;
		public Player From;
		public string Text = "", Description = "", Cards = "", CardCounts = "";
		public string Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
		public bool Read, RewardTaken;
		public bool HasReward { get { return Exp > 0 || Gold > 0 || Money > 0; } }
	}

	/// <summary>A task: the server's rule and the config row the client reads (TaskConfigDB).</summary>
	public sealed class TaskDef
	{
		public int Id, Type, UIBgType, Title, Tag, Content, Status, Gold, Exp, Cash, CollectId, CollectCount;
	}

	public sealed partial class GameWorld
	{
		public const int FriendLimit = 20;
		int m_NextMail = 1;

		/// <summary>Daily tasks (type 2) and activity tasks (type 1), with the status a new player starts with.</summary>
		public static readonly TaskDef[] TaskTable =
		{
			new TaskDef { Id = 901, Type = 2, UIBgType = 1, Title = 9011, Tag = 9012, Content = 9013, Status = 1, Gold = 300, Exp = 20, Cash = 5 },
			new TaskDef { Id = 902, Type = 2, UIBgType = 1, Title = 9021, Tag = 9022, Content = 9023, Status = 2, Gold = 500, Exp = 30, Cash = 0 },
			new TaskDef { Id = 903, Type = 2, UIBgType = 6, Title = 9031, Tag = 9032, Content = 9033, Status = 3, Gold = 200, Exp = 0, Cash = 10, CollectId = 60127, CollectCount = 2 },
			new TaskDef { Id = 911, Type = 1, UIBgType = 1, Title = 9111, Tag = 9112, Content = 9113, Status = 1, Gold = 1000, Exp = 0, Cash = 50 },
		};

		/// <summary>Gift codes: code, gift type (one of a type per player), gold, cash, exp, expired.</summary>
		static readonly object[][] s_GiftCodes =
		{
			new object[] { "NEWBIE2026GIFT1", "newbie", 500, 20, 10, false },
			new object[] { "NEWBIE2026GIFT2", "newbie", 500, 20, 10, false },
			new object[] { "SPRING2025GIFT1", "spring", 800, 0, 0, true },
		};

		/// <summary>Ranking rewards by place (PLAYER_RANKING_REWARD): top, low, cash, silver, exp, cards "id^count,...".</summary>
		static readonly object[][] s_RankRewards =
		{
			new object[] { 1, 1, 100, 5000, 100, "60127^1" },
			new object[] { 2, 3, 50, 3000, 50, "" },
			new object[] { 4, 10, 20, 1000, 20, "" },
		};

		void Commands_FriendsRankingsTasks()
		{
			m_Game["RANDOM_PLAYER_LIST"] = (p, r) => Rows("Row", Strangers(p, null), 5);
			m_Game["FRIEND_SEARCH"] = (p, r) => Rows("Row", Strangers(p, r["nickname"]), 10);
			m_Game["FRIEND_DETAIL"] = FriendDetail;
			m_Game["ADD_FRIEND"] = AddFriend;
			m_Game["DELETE_FRIEND"] = DeleteFriend;
			m_Game["INVITE_FRIEND"] = InviteFriend;
			m_Game["FRIEND_CAHT"] = (p, r) => RowResult(Chat(p, Find(r["friendAccount"]), r["info"]));
			m_Game["FRIEND_FORMATION"] = FriendFormation;
			m_Game["FRIEND_FORMATION_SLOT"] = FriendFormationSlot;
			m_Game["ALL_MESSAGE_DETAIL"] = MessageDetail;
			m_Game["ISORNO_READ"] = ReadMessage;
			m_Game["ISORNO_GETREWARD"] = MessageReward;
			m_Game["ENEMY_INFO"] = EnemyInfo;
			m_Game["PLAYER_RANKING"] = Ranking;
			m_Game["PLAYER_RANKING_REWARD"] = RankingReward;
			m_Game["TASK_LIST"] = TaskList;
			m_Game["TASK_GET_AWARDS"] = TaskAward;
			m_Game["TASK_FINISHED"] = TaskFinished;
			m_Game["GETITEMNUM"] = ItemCount;
			m_Game["USE_ACTIVATIONCODE"] = UseGiftCode;
		}

		//--------------------------------------------------------------- players
		/// <summary>A player with a role and a captain on the formation, as another client would have made it.</summary>
		public Player AddPlayer(string account, string nickname, int level = 1, int gold = 1000, int cardId = 60127)
		{
			lock (m_Lock)
			{
				Player p = AddAccount(account, "pw" + account);
				p.Nickname = nickname;
				p.NicknameSet = p.HasRole = true;
				p.Level = level;
				p.Gold = gold;
				p.RoleCardId = cardId;
				AddCard(p, cardId).Slot = 1;
				return p;
			}
		}

		public void MakeFriends(Player a, Player b)
		{
			lock (m_Lock) { if (!a.Friends.Contains(b)) a.Friends.Add(b); if (!b.Friends.Contains(a)) b.Friends.Add(a); }
		}

		/// <summary>A message to a player's inbox (a chat, a request, or a system message with its reward).</summary>
		public Mail Send(Player to, int type, Player from, string text, int exp = 0, int gold = 0, int money = 0)
		{
			lock (m_Lock)
			{
				Mail m = new Mail { Id = m_NextMail++, Type = type, From = from, Text = text, Description = text, Exp = exp, Gold = gold, Money = money };
				to.Mails.Add(m);
				return m;
			}
		}

		static string Range(int min, int max) { return min + "-" + max; }

		static string Atk(Player p) { List<Card> on = OnFormation(p); int a = 0, b = 0; foreach (Card c in on) { a += c.AtkMin; b += c.AtkMax; } return Range(a, b); }

		static string Def(Player p) { List<Card> on = OnFormation(p); int a = 0, b = 0; foreach (Card c in on) { a += c.DefMin; b += c.DefMax; } return Range(a, b); }

		static string FriendData(string element, Player o)
		{
			return "<" + element + " Name=\"" + Attr(o.Nickname) + "\" Level=\"" + o.Level + "\" Account=\"" + Attr(o.Account)
				+ "\" ATKCount=\"" + Atk(o) + "\" DEFCount=\"" + Def(o) + "\"/>";
		}

		static string Rows(string element, List<Player> players, int max)
		{
			StringBuilder b = new StringBuilder("<Data>");
			for (int i = 0; i < players.Count && i < max; i++) b.Append(FriendData(element, players[i]));
			return b.Append("</Data>").ToString();
		}

		static string RowResult(int result) { return "<Data><Row Result=\"" + result + "\"/></Data>"; }

		/// <summary>Players with a role who are not the player nor a friend: all (null), or those whose nickname holds the text (an empty search finds no one).</summary>
		List<Player> Strangers(Player p, string nickname)
		{
			List<Player> list = new List<Player>();
			foreach (Player o in m_Players.Values)
				if (o != p && o.HasRole && !p.Friends.Contains(o) && (nickname == null || (nickname.Length > 0 && o.Nickname.Contains(nickname))))
					list.Add(o);
			return list;
		}

		//--------------------------------------------------------------- friends
		string FriendList(Player p)
		{
			StringBuilder b = new StringBuilder("<Data><CountData FriendAmount=\"" + p.Friends.Count + "\" FriendMaxAmount=\"" + FriendLimit + "\"/>");
			foreach (Player f in p.Friends) b.Append(FriendData("FriendData", f));
			return b.Append("</Data>").ToString();
		}

		string FriendDetail(Player p, Request r)
		{
			Player f = Find(r["friendAccount"]);
			if (f == null) return "<Data></Data>";
			return "<Data><Row CardID=\"" + f.RoleCardId + "\" ATKCount=\"" + Atk(f) + "\" DEFCount=\"" + Def(f) + "\" OnFormation=\"" + OnFormation(f).Count + "\"/></Data>";
		}

		/// <summary>Accepts a friend request: 1 added, 2 already friends (the request goes either way), 3 the player's list is full, 4 the other's list is full.</summary>
		string AddFriend(Player p, Request r)
		{
			Player f = Find(r["playerAccount"]);
			int result = f == null || f == p ? 0 : p.Friends.Contains(f) ? 2 : p.Friends.Count >= FriendLimit ? 3 : f.Friends.Count >= FriendLimit ? 4 : 1;
			if (result == 1 || result == 2) p.Mails.RemoveAll(m => m.Type == 4 && m.From == f);
			if (result != 1) return "<Data><ADDResult Result=\"" + result + "\"/></Data>";
			MakeFriends(p, f);
			return "<Data><ADDResult Result=\"1\"/>" + FriendData("FriendData", f) + "</Data>";
		}

		string DeleteFriend(Player p, Request r)
		{
			Player f = Find(r["friendAccount"]);
			if (f == null || !p.Friends.Remove(f)) return RowResult(0);
			f.Friends.Remove(p);
			return RowResult(1);
		}

		/// <summary>A friend request: a type-4 message to the other player, unless already friends or already asked.</summary>
		string InviteFriend(Player p, Request r)
		{
			Player f = Find(r["playerAccount"]);
			if (f == null || f == p || p.Friends.Contains(f)) return RowResult(0);
			if (!f.Mails.Exists(m => m.Type == 4 && m.From == p)) Send(f, 4, p, p.Nickname);
			return RowResult(1);
		}

		int Chat(Player p, Player to, string text)
		{
			if (to == null || to == p || text.Length == 0) return 0;
			Send(to, 2, p, text);
			return 1;
		}

		string FriendFormation(Player p, Request r)
		{
			Player f = Find(r["friendAccount"]);
			StringBuilder b = new StringBuilder("<Data>");
			if (f != null)
				foreach (Card c in OnFormation(f))
					b.Append("<Row CardID=\"" + c.Id + "\" CardATKCount=\"" + Range(c.AtkMin, c.AtkMax) + "\" CardDEFCount=\"" + Range(c.DefMin, c.DefMax) + "\"/>");
			return b.Append("</Data>").ToString();
		}

		string FriendFormationSlot(Player p, Request r)
		{
			Player f = Find(r["friendAccount"]);
			Card c = f == null ? null : f.Cards.Find(x => x.Slot == r.Int("slot"));
			if (c == null) return "<Data></Data>";
			return "<Data><Row CardLevel=\"" + c.Level + "\" CardExp=\"" + c.Exp + "\" WeaponID=\"0\" WearingID=\"0\" MountID=\"0\" TreasureID=\"0\"/></Data>";
		}

		//--------------------------------------------------------------- messages
		static int Unread(Player p) { return p.Mails.FindAll(m => !m.Read).Count; }

		string MessageCount(Player p) { return "<Data><Row Amount=\"" + Unread(p) + "\"/></Data>"; }

		string MessageDetail(Player p, Request r)
		{
			StringBuilder b = new StringBuilder("<Data><Message Amount=\"" + Unread(p) + "\"/>");
			foreach (Mail m in p.Mails)
				b.Append("<Detatil ID=\"" + m.Id + "\" Type=\"" + m.Type + "\" Sender=\"" + Attr(m.From != null ? m.From.Nickname : "") + "\" PlayerAccount=\"" + Attr(m.From != null ? m.From.Account : "")
					+ "\" Text=\"" + Attr(m.Text) + "\" Description=\"" + Attr(m.Description) + "\" Time=\"" + m.Time + "\" Exp=\"" + (m.RewardTaken ? 0 : m.Exp)
					+ "\" Gold=\"" + (m.RewardTaken ? 0 : m.Gold) + "\" Money=\"" + (m.RewardTaken ? 0 : m.Money) + "\" CardID=\"" + m.Cards + "\" CardCount=\"" + m.CardCounts + "\"/>");
			return b.Append("</Data>").ToString();
		}

		Mail MailOf(Player p, Request r) { int id = r.Int("id"); return p.Mails.Find(m => m.Id == id); }

		string ReadMessage(Player p, Request r)
		{
			Mail m = MailOf(p, r);
			if (m != null) m.Read = true;
			return "<Data/>";
		}

		/// <summary>A system message's reward, once: the player's new totals.</summary>
		string MessageReward(Player p, Request r)
		{
			Mail m = MailOf(p, r);
			if (m == null || !m.HasReward || m.RewardTaken) return "<Data/>";
			m.RewardTaken = m.Read = true;
			p.Exp += m.Exp; p.Gold += m.Gold; p.Cash += m.Money;
			return "<Data><PlayerInfo exp=\"" + p.Exp + "\" gold=\"" + p.Gold + "\" money=\"" + p.Cash + "\"/></Data>";
		}

		string EnemyInfo(Player p, Request r)
		{
			Player e = Find(r["playerAccount"]);
			if (e == null) return "<Data></Data>";
			return "<Data><Row CardId=\"" + e.RoleCardId + "\" ATKCount=\"" + Atk(e) + "\" DEFCount=\"" + Def(e) + "\" WINGold=\"" + (e.Level * 100)
				+ "\" WINExp=\"" + (e.Level * 10) + "\" LOSEGold=\"0\" LOSEExp=\"" + e.Level + "\"/></Data>";
		}

		//--------------------------------------------------------------- rankings
		static int RankKey(Player o, int type)
		{
			switch (type)
			{
				case 0: return o.Score;
				case 1: return o.Gold;
				case 2: return o.Level;
				case 3: { int s = 0; foreach (Card c in OnFormation(o)) s += c.AtkMax; return s; }
				default: { int s = 0; foreach (Card c in OnFormation(o)) s += c.DefMax; return s; }
			}
		}

		/// <summary>Players with a role, best first: 0 score, 1 silver, 2 level, 3 attack, 4 defence.</summary>
		string Ranking(Player p, Request r)
		{
			int type = r.Int("type", 1);
			List<Player> list = new List<Player>();
			foreach (Player o in m_Players.Values) if (o.HasRole) list.Add(o);
			list.Sort((a, b) => { int c = RankKey(b, type).CompareTo(RankKey(a, type)); return c != 0 ? c : string.CompareOrdinal(a.Account, b.Account); });
			StringBuilder b2 = new StringBuilder("<Data>");
			for (int i = 0; i < list.Count; i++)
			{
				Player o = list[i];
				b2.Append("<TopPLayer places=\"" + (i + 1) + "\" nickName=\"" + Attr(o.Nickname) + "\" lv=\"" + o.Level + "\" atk=\"" + Atk(o) + "\" def=\"" + Def(o)
					+ "\" cardId=\"" + o.RoleCardId + "\" account=\"" + Attr(o.Account) + "\" score=\"" + o.Score + "\" sliver=\"" + o.Gold + "\"/>");
			}
			return b2.Append("</Data>").ToString();
		}

		string RankingReward(Player p, Request r)
		{
			StringBuilder b = new StringBuilder("<Data>");
			if (r.Int("type", -1) == 0 || r.Int("type", -1) == 1)
				foreach (object[] w in s_RankRewards)
					b.Append("<TopReward topPlace=\"" + w[0] + "\" lowPlace=\"" + w[1] + "\" cash=\"" + w[2] + "\" sliver=\"" + w[3] + "\" exp=\"" + w[4] + "\" card=\"" + w[5] + "\"/>");
			return b.Append("</Data>").ToString();
		}

		//--------------------------------------------------------------- tasks
		Dictionary<int, int> TasksOf(Player p)
		{
			if (p.Tasks.Count == 0) foreach (TaskDef t in TaskTable) p.Tasks[t.Id] = t.Status;
			return p.Tasks;
		}

		static TaskDef TaskOf(int id) { return Array.Find(TaskTable, t => t.Id == id); }

		/// <summary>The tasks of a type with their status: 1 complete, 2 not complete, 3 waiting, 4 awarded.</summary>
		string TaskList(Player p, Request r)
		{
			int type = r.Int("type", 0);
			StringBuilder b = new StringBuilder("<Data>");
			foreach (KeyValuePair<int, int> t in TasksOf(p))
				if (type == 0 || TaskOf(t.Key).Type == type) b.Append("<Task Id=\"" + t.Key + "\" Status=\"" + t.Value + "\"/>");
			return b.Append("</Data>").ToString();
		}

		/// <summary>A complete task's award, once: what was added.</summary>
		string TaskAward(Player p, Request r)
		{
			int id = r.Int("CompleteId");
			int status;
			if (!TasksOf(p).TryGetValue(id, out status) || status != 1) return "<Data/>";
			TaskDef t = TaskOf(id);
			p.Tasks[id] = 4;
			p.Gold += t.Gold; p.Cash += t.Cash; p.Exp += t.Exp;
			return "<Data><info gold=\"" + t.Gold + "\" cash=\"" + t.Cash + "\" exp=\"" + t.Exp + "\"/></Data>";
		}

		string TaskFinished(Player p, Request r)
		{
			int id = r.Int("CompleteId"), status;
			if (TasksOf(p).TryGetValue(id, out status) && status != 4) p.Tasks[id] = 1;
			return "<Data/>";
		}

		string ItemCount(Player p, Request r)
		{
			StringBuilder b = new StringBuilder("<Data>");
			foreach (string s in r["typeIds"].Split(','))
			{
				int id;
				if (int.TryParse(s, out id) && id > 0) b.Append("<Row cardId=\"" + id + "\" count=\"" + p.Cards.FindAll(c => c.Id == id).Count + "\"/>");
			}
			return b.Append("</Data>").ToString();
		}

		/// <summary>A gift code: 0 given (with what the player had and what was added), 1 unknown, 2 a gift of that type taken, 3 expired.</summary>
		string UseGiftCode(Player p, Request r)
		{
			object[] code = Array.Find(s_GiftCodes, c => (string)c[0] == r["ActivationCode"]);
			int result = code == null ? 1 : (bool)code[5] ? 3 : p.GiftTypes.Contains((string)code[1]) ? 2 : 0;
			if (result != 0) return "<Data><Result value=\"" + result + "\"/></Data>";
			p.GiftTypes.Add((string)code[1]);
			string had = "<PlayerInfo exp=\"" + p.Exp + "\" gold=\"" + p.Gold + "\" money=\"" + p.Cash + "\"";
			p.Gold += (int)code[2]; p.Cash += (int)code[3]; p.Exp += (int)code[4];
			return "<Data><Result value=\"0\"/>" + had + " addexp=\"" + code[4] + "\" addgold=\"" + code[2] + "\" addmoney=\"" + code[3] + "\"/></Data>";
		}
	}

	public static partial class ResourcePack
	{
		/// <summary>Texts the friend, ranking and task screens show.</summary>
		public static readonly Dictionary<int, string> FriendsRankingsTasksStrings = new Dictionary<int, string>
		{
			{ 85, "好友: " }, { 99, "攻击" }, { 100, "防御" }, { 204, "对方已经是你的好友" }, { 205, "对方的好友已满" },
			{ 206, "你的好友已满" }, { 209, "添加好友成功" }, { 216, "你还没有好友" }, { 501, "等级" },
			{ 9011, "每日登录" }, { 9012, "登录游戏" }, { 9013, "今天登录一次" }, { 9021, "讨伐三次" }, { 9022, "讨伐" }, { 9023, "讨伐胜利三次" },
			{ 9031, "收集卡牌" }, { 9032, "收集" }, { 9033, "收集两张逍遥剑仙" }, { 9111, "开服活动" }, { 9112, "活动" }, { 9113, "开服七天登录" },
		};

		/// <summary>The task table, beside the texts (the cards are the world's catalogue, Tables_Cards).</summary>
		static void Tables_FriendsRankingsTasks(SqliteConnection c)
		{
			Exec(c, "CREATE TABLE IF NOT EXISTS TaskConfigDB (id int, UIBgType int, titleStrId int, contentStrId int, tagStrId int, preType int, preId text, preLv int, preTime int,"
				+ " comId1 int, comCount1 int, comId2 int, comCount2 int, comId3 int, comCount3 int, DesVal int, RwGold int, RwExp int, RwCash int,"
				+ " RwId1 int, RwCount1 int, RwId2 int, RwCount2 int, RwId3 int, RwCount3 int)");
			foreach (TaskDef t in GameWorld.TaskTable)
				Exec(c, "INSERT INTO TaskConfigDB VALUES (" + t.Id + "," + t.UIBgType + "," + t.Title + "," + t.Content + "," + t.Tag + ",0,'',0,0,"
					+ t.CollectId + "," + t.CollectCount + ",0,0,0,0,0," + t.Gold + "," + t.Exp + "," + t.Cash + ",0,0,0,0,0,0)");
			foreach (KeyValuePair<int, string> s in FriendsRankingsTasksStrings)
				TextUnlessHeld(c, s.Key, s.Value);
		}

	}
}
