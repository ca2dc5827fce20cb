// Stand-in for the game's servers: the small in-memory world behind them (accounts with
// passwords, one player per account, its cards) and the answer to each command, in the
// XML that the game's parsers read (element and attribute names from the XxxDB classes'
// Recv/Delegate methods). Each request reads and changes this world.
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;

namespace GameServerStandIn
{
	public sealed partial class Player
	{
		public string Account, Password, SessionId = "";
		public string Nickname = "";
		public bool HasRole, NicknameSet;
		public int RoleCardId;
		public int Level = 1, Exp, Gold = 1000, Cash, Hp = 100, Mp = 100;
		public readonly List<Card> Cards = new List<Card>();
	}

	public sealed partial class Card
	{
		public long Gid;
		public int Id, Level = 1, Exp, Slot;
		public int AtkMin = 10, AtkMax = 20, DefMin = 10, DefMax = 20;
	}

	public sealed partial class GameWorld
	{
		readonly GameServer m_Server;
		readonly Dictionary<string, Player> m_Players = new Dictionary<string, Player>();
		readonly Dictionary<string, Func<Player, Request, string>> m_Game = new Dictionary<string, Func<Player, Request, string>>();
		int m_NextAccount = 100001;
		long m_NextGid = 1;
		readonly object m_Lock = new object();

		/// <summary>The version of the resource database that the server holds.</summary>
		public int DataBaseVersion = 1;

		/// <summary>The app's latest version: the game asks for an update when it is newer than its own ("1.0").</summary>
		public string AppVersion = "1.0";

		public GameWorld(GameServer server)
		{
			m_Server = server;
			m_Game["FIRST_LOGIN_CHECK"] = FirstLoginCheck;
			m_Game["PLAYER_INFO"] = (p, r) => PlayerInfo(p);
			m_Game["CREATE_ROLE"] = CreateRole;
			m_Game["GET_NICKNAME"] = (p, r) => "<Data><Text Name=\"" + Attr(RandomName()) + "\"/></Data>";
			m_Game["CHECK_NICKNAME"] = (p, r) => Result(NameFree(r["nickname"], p));
			m_Game["UPDATE_NICKNAME"] = UpdateNickname;
			m_Game["FRIEND_LIST"] = (p, r) => FriendList(p);
			m_Game["ALL_MESSAGE_COUNT"] = (p, r) => MessageCount(p);
			m_Game["GETEFFECTANDSKILL_PRICE"] = (p, r) => "<Data><Price Dazhao=\"10\" DaoGuang=\"10\"/></Data>";
			m_Game["GET_PACKAGE_COUNT"] = (p, r) => "<Data><Package Count=\"" + p.Cards.Count + "\"/></Data>";
			foreach (System.Reflection.MethodInfo m in typeof(GameWorld).GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
				if (m.Name.StartsWith("Commands_")) m.Invoke(this, null);
		}

		/// <summary>A player by account (the tests look at what the game did).</summary>
		public Player Find(string account)
		{
			lock (m_Lock) { Player p; return m_Players.TryGetValue(account, out p) ? p : null; }
		}

		/// <summary>Makes an account, as a registration does.</summary>
		public Player AddAccount(string account, string password)
		{
			lock (m_Lock)
			{
				Player p = new Player { Account = account, Password = password };
				m_Players[account] = p;
				return p;
			}
		}

		public static string Attr(string s) { return SecurityElement.Escape(s ?? ""); }

		static string Result(bool ok) { return "<Data><Text Result=\"" + (ok ? 1 : 0) + "\"/></Data>"; }

		//--------------------------------------------------------------- files
		public string Version()
		{
			return "<data><Ver DataBaseVer=\"" + DataBaseVersion + "\" ImageResourceVer=\"0\" ADVer=\"0\" AppVersion=\"" + AppVersion + "\""
				+ " ImageAllSize=\"0\" ADSize=\"0\" DataBaseSize=\"" + ResourcePack.AssetsGameZip().Length + "\""
				+ " FTP=\"" + m_Server.BaseUrl + "\" FTPPath=\"files\"/></data>";
		}

		public string Broadcast() { return "<data/>"; }

		/// <summary>The resource server's files: the config database zip and the ad list.</summary>
		public byte[] File(string path)
		{
			if (path == "DataBase/AssetsGame.zip") return ResourcePack.AssetsGameZip();
			if (path == "AD/ADData.txt") return Encoding.UTF8.GetBytes(AdList());
			return null;
		}

		public string AdList() { return AdData(); }

		/// <summary>A config table asked for by name: the pack already holds them, so nothing more.</summary>
		public string Resource(Request r) { return "<Data/>"; }

		//--------------------------------------------------------------- login server
		public string Login(Request r)
		{
			lock (m_Lock)
			{
				switch (r.Command)
				{
					case "USER_REGISTER": return Register(r["account"], r["password"]);
					case "USER_LOGIN": return LoginAccount(r["account"], r["password"]);
					case "CHECK_ACCOUNT": return "<Data><Text Result=\"" + (m_Players.ContainsKey(r["account"]) ? 0 : 1) + "\"/></Data>";
				}
				return "<Data/>";
			}
		}

		string Register(string account, string password)
		{
			if (account.Length == 0)
			{
				account = "g" + m_NextAccount;
				password = "pw" + m_NextAccount++;
			}
			if (m_Players.ContainsKey(account)) return "<Data/>";
			return Session(AddAccount(account, password));
		}

		string LoginAccount(string account, string password)
		{
			Player p;
			if (!m_Players.TryGetValue(account, out p) || p.Password != password) return "<Data><Row sessionId=\"0\"/></Data>";
			return Session(p);
		}

		/// <summary>A new session, with the account's row and the server list.</summary>
		string Session(Player p)
		{
			p.SessionId = "S" + Guid.NewGuid().ToString("N").Substring(0, 12);
			return "<Data><Row nickname=\"" + Attr(p.Nickname) + "\" account=\"" + Attr(p.Account) + "\" password=\"" + Attr(p.Password)
				+ "\" email=\"\" microBlog=\"\" sessionId=\"" + p.SessionId + "\" isUpdatedPassword=\"true\" bandingaccount=\"" + Attr(p.Account) + "\"/>"
				+ "<Server id=\"1\" name=\"" + Attr("本地服") + "\" ip=\"" + IPAddressOf() + "\" port=\"" + m_Server.Port + "\" status=\"1\" role=\"" + (p.HasRole ? 1 : 0) + "\"/></Data>";
		}

		string IPAddressOf() { return new Uri(m_Server.BaseUrl).Host; }

		//--------------------------------------------------------------- game server
		public string Game(Request r)
		{
			lock (m_Lock)
			{
				Player p;
				if (!m_Players.TryGetValue(r["account"], out p) || p.SessionId.Length == 0 || p.SessionId != r["sessionId"]) return null;
				Func<Player, Request, string> handler;
				return m_Game.TryGetValue(r.Command, out handler) ? handler(p, r) : "<Data/>";
			}
		}

		string FirstLoginCheck(Player p, Request r)
		{
			return "<Data><Row isUpdateNickname=\"" + Bool(p.NicknameSet) + "\" isGetFirstCard=\"" + Bool(p.HasRole) + "\" nickname=\"" + Attr(p.Nickname)
				+ "\" GameGuideSecenID=\"" + Guide(p).GuideScene + "\" GameGuideStep=\"" + p.GuideStep + "\"/>"
				+ GuideStatus(p) + "</Data>";
		}

		static string Bool(bool b) { return b ? "true" : "false"; }

		string PlayerInfo(Player p)
		{
			Regen(p);
			return "<Data><playerInfo level=\"" + p.Level + "\" gold=\"" + p.Gold + "\" cash=\"" + p.Cash + "\" hp=\"" + p.Hp + "\" mp=\"" + p.Mp
				+ "\" exp=\"" + p.Exp + "\" boxCount=\"" + p.Boxes + "\" atkMin=\"10\" atkMax=\"20\" defMin=\"10\" defMax=\"20\" mpAcc=\"" + MpRate + "\" hpAcc=\"" + HpRate + "\" mianZhangRtime=\"" + TruceLeft(p) + "\""
				+ " ExpAddper=\"0\" GoldAddper=\"0\" KillEnemyCount=\"0\" KillBossCount=\"0\" KillEnemyCount_Daily=\"0\" KillBossCount_Daily=\"0\""
				+ " GameBgType=\"" + p.GameBg + "\" ogreCount=\"0\" ogreConfigCount=\"10\" dropPropCount=\"0\" Mobile=\"" + Attr(p.Mobile) + "\"/>"
				+ "<show mpPercent=\"0\" hpPercent=\"0\" GnlCount=\"" + p.Cards.Count + "\"/>"
				+ "<showAtk atkCount=\"0\" atkSucsCount=\"0\" robGold=\"0\" robThing=\"0\"/>"
				+ "<showDef defCount=\"0\" defSucsCount=\"0\" defGold=\"0\" activeNowStatus=\"1\" unactiveNowStatus=\"1\"/></Data>";
		}

		/// <summary>The first card: the character chosen becomes the player's captain.</summary>
		string CreateRole(Player p, Request r)
		{
			if (p.HasRole) return "<Data><Row result=\"0\" GodId=\"0\"/></Data>";
			p.HasRole = true;
			p.RoleCardId = r.Int("cardId", 60127);
			Card c = AddCard(p, p.RoleCardId);
			c.Slot = 1;
			return "<Data><Row result=\"1\" GodId=\"" + c.Gid + "\"/></Data>";
		}

		public Card AddCard(Player p, int id)
		{
			Card c = new Card { Gid = m_NextGid++, Id = id };
			p.Cards.Add(c);
			return c;
		}

		static readonly string[] s_Surnames = { "李", "王", "张", "刘", "陈", "赵" };
		static readonly string[] s_Names = { "逍遥", "青云", "明月", "长风", "灵儿", "子墨" };
		readonly Random m_Random = new Random();

		string RandomName()
		{
			string n;
			do n = s_Surnames[m_Random.Next(s_Surnames.Length)] + s_Names[m_Random.Next(s_Names.Length)] + m_Random.Next(10, 99);
			while (!NameFree(n, null));
			return n;
		}

		bool NameFree(string name, Player self)
		{
			if (name.Length == 0) return false;
			foreach (Player o in m_Players.Values) if (o != self && o.Nickname == name) return false;
			return true;
		}

		string UpdateNickname(Player p, Request r)
		{
			string n = r["nickname"];
			if (!NameFree(n, p)) return Result(false);
			p.Nickname = n;
			p.NicknameSet = true;
			return Result(true);
		}
	}
}
