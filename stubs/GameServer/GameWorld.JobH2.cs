// Stand-in for the game's servers: the card gallery (GalleryDB: HAS_CARD_COUNT, HAS_CARD_LIST)
// and the new-player guide (LoginDB's GAME_GUIDE, ServerNewerStatusHandle's GET_GAME_GUIDE_STEP
// and RECORD_GAME_GUIDE_STEP), with the config tables the gallery
// reads (generalDB, equDB, TuJian, SkillDB) in the resource pack.
//
// The gallery of a player holds every card it ever owned: each count request adds the cards
// it owns now. The guide: FIRST_LOGIN_CHECK answers the scene the login sends the player to
// (GameGuideSecenID, LoginDB.GameGuideType) and which guides it has taken (GuideStatus). A
// new player whom the world marks as new to the guide (GuideForNewPlayers) starts at the
// first fight (PowerUpFight, "第一战" in GamePanelManager.F_GotoGame), then the first
// formation; any other account has taken the guide. GAME_GUIDE&SecenID=X marks guide X taken
// and, when X is the scene the login sends the player to, moves that on to the next guide
// not taken (or to none); SecenID=0 ends the guide.
using System.Collections.Generic;
using System.Text;
using Microsoft.Data.Sqlite;

namespace GameServerStandIn
{
	public sealed partial class Player
	{
		/// <summary>Card ids the gallery holds: every card the player has owned.</summary>
		public readonly HashSet<int> Gallery = new HashSet<int>();
		/// <summary>Gallery skills (TuJian ids) the player has opened.</summary>
		public readonly HashSet<int> GallerySkills = new HashSet<int>();

		public bool GuideKnown;
		/// <summary>The guide scene the login sends the player to (LoginDB.GameGuideType; 0: none) and the step last told.</summary>
		public int GuideScene, GuideStep;
		/// <summary>Guides taken, by LoginDB.GameGuideType (2 Cursade .. 9 Duobao).</summary>
		public readonly bool[] GuideTaken = new bool[10];
		/// <summary>The home guide's step (ServerNewerStatusHandle: 0 new .. 5 done).</summary>
		public int GuideRecordedStep;
	}

	public sealed partial class GameWorld
	{
		/// <summary>True: accounts that have no role yet take the new-player guide from its first scene.</summary>
		public bool GuideForNewPlayers;

		const int GuideNone = 0, GuidePowerUpFight = 3, GuideFormation = 5, GuideStepsDone = 5;
		/// <summary>The guide scenes the login sends a new player through, in order.</summary>
		static readonly int[] s_GuideScenes = { GuidePowerUpFight, GuideFormation };
		static readonly string[] s_GuideStatusNames = { "", "", "Cursade", "PowerUpFight", "PassLevel", "Formation", "SkillGuide", "EffectGuide", "ShopQKDStep", "DuoBaoFinishStatus" };

		void Commands_JobH2()
		{
			m_Game["HAS_CARD_COUNT"] = (p, r) => GalleryCount(p);
			m_Game["HAS_CARD_LIST"] = (p, r) => GalleryList(p, r["type"]);
			m_Game["GAME_GUIDE"] = GameGuide;
			m_Game["GET_GAME_GUIDE_STEP"] = (p, r) => "<Data><Step value=\"" + Guide(p).GuideRecordedStep + "\"/></Data>";
			m_Game["RECORD_GAME_GUIDE_STEP"] = RecordGuideStep;
		}

		//--------------------------------------------------------------- gallery
		static bool IsHuman(int id) { return GalleryCatalog.Find(GalleryCatalog.Humans, id) != null; }
		static bool IsEqu(int id) { return GalleryCatalog.Find(GalleryCatalog.Equips, id) != null; }

		void CollectGallery(Player p)
		{
			foreach (Card c in p.Cards) p.Gallery.Add(c.Id);
		}

		int Count(Player p, GalleryCatalog.Entry[] list)
		{
			int n = 0;
			foreach (GalleryCatalog.Entry e in list) if (p.Gallery.Contains(e.Id)) n++;
			return n;
		}

		string GalleryCount(Player p)
		{
			CollectGallery(p);
			int skills = 0;
			foreach (GalleryCatalog.Entry e in GalleryCatalog.Skills) if (p.GallerySkills.Contains(e.Id)) skills++;
			return "<Data><has CardHas=\"" + Count(p, GalleryCatalog.Humans) + "\" CardAll=\"" + GalleryCatalog.Humans.Length
				+ "\" EquHas=\"" + Count(p, GalleryCatalog.Equips) + "\" EquAll=\"" + GalleryCatalog.Equips.Length
				+ "\" SkillHas=\"" + skills + "\" SkillAll=\"" + GalleryCatalog.Skills.Length + "\"/></Data>";
		}

		/// <summary>The collected entries of the kinds asked ("god", "equ", "skill", comma-separated; none: all).</summary>
		string GalleryList(Player p, string kinds)
		{
			CollectGallery(p);
			List<string> want = new List<string>(kinds.Length == 0 ? new[] { "god", "equ", "skill" } : kinds.Split(','));
			StringBuilder xml = new StringBuilder("<Data>");
			foreach (int id in p.Gallery)
			{
				if (want.Contains("god") && IsHuman(id)) xml.Append("<card id=\"" + id + "\"/>");
				else if (want.Contains("equ") && IsEqu(id)) xml.Append("<equ id=\"" + id + "\"/>");
			}
			if (want.Contains("skill"))
				foreach (GalleryCatalog.Entry e in GalleryCatalog.Skills)
					if (p.GallerySkills.Contains(e.Id))
						xml.Append("<skill id=\"" + e.Id + "\" name=\"" + e.Name + "\" desc=\"" + e.Desc + "\" pic=\"" + e.Pic + "\" type=\"" + (e.Type - 1) + "\"/>");
			return xml.Append("</Data>").ToString();
		}

		//--------------------------------------------------------------- guide
		/// <summary>The player's guide, set the first time the world is asked: from its first scene for a new player marked so.</summary>
		Player Guide(Player p)
		{
			if (p.GuideKnown) return p;
			p.GuideKnown = true;
			bool fresh = GuideForNewPlayers && !p.HasRole;
			p.GuideScene = fresh ? s_GuideScenes[0] : GuideNone;
			p.GuideStep = fresh ? 1 : 0;
			for (int i = 2; i < p.GuideTaken.Length; i++) p.GuideTaken[i] = !fresh;
			p.GuideRecordedStep = fresh ? 0 : GuideStepsDone;
			return p;
		}

		/// <summary>FIRST_LOGIN_CHECK's GuideStatus: which guides the player has taken.</summary>
		string GuideStatus(Player p)
		{
			StringBuilder xml = new StringBuilder("<GuideStatus");
			for (int i = 2; i < s_GuideStatusNames.Length; i++)
				xml.Append(" " + s_GuideStatusNames[i] + "=\"" + Bool(Guide(p).GuideTaken[i]) + "\"");
			return xml.Append("/>").ToString();
		}

		string GameGuide(Player p, Request r)
		{
			Guide(p);
			int scene = r.Int("SecenID", -1);
			if (scene < 0 || scene >= p.GuideTaken.Length) return Result(false);
			p.GuideStep = r.Int("Step", -1);
			if (scene == GuideNone) { p.GuideScene = GuideNone; return Result(true); }
			if (scene < 2) return Result(true);
			p.GuideTaken[scene] = true;
			if (p.GuideScene == scene)
			{
				p.GuideScene = GuideNone;
				for (int i = System.Array.IndexOf(s_GuideScenes, scene) + 1; i > 0 && i < s_GuideScenes.Length; i++)
					if (!p.GuideTaken[s_GuideScenes[i]]) { p.GuideScene = s_GuideScenes[i]; break; }
			}
			return Result(true);
		}

		string RecordGuideStep(Player p, Request r)
		{
			int step = r.Int("step", -1);
			if (step < 0 || step > GuideStepsDone) return Result(false);
			Guide(p).GuideRecordedStep = step;
			return Result(true);
		}
	}

	/// <summary>The gallery's catalogue: the config rows of its cards, equipment and skills, with their texts.</summary>
	public static class GalleryCatalog
	{
		public sealed class Entry
		{
			public int Id, Name, Desc, Star, Type, Skill;
			public string Pic, Text;
		}

		static Entry E(int id, int star, int type, string text, int skill = 0)
		{
			return new Entry { Id = id, Name = id, Desc = id + 100000, Star = star, Type = type, Text = text, Skill = skill, Pic = "JS_" + id + ".png" };
		}

		/// <summary>Human cards (generalDB): type 1 人 (the role card first, the only five-star one), type 2 仙.</summary>
		public static readonly Entry[] Humans =
		{
			E(60127, 5, 1, "逍遥剑仙", 1001), E(60101, 4, 1, "青云剑客", 1002), E(60102, 4, 1, "长风刀客"), E(60103, 4, 1, "明月游侠"),
			E(60104, 3, 1, "山野樵夫"), E(60105, 3, 1, "江湖郎中"), E(60106, 3, 1, "镖局镖头"), E(60107, 3, 1, "书院书生"),
			E(60108, 2, 1, "村口铁匠"), E(60109, 2, 1, "渡口船夫"), E(60110, 2, 1, "酒楼掌柜"), E(60111, 2, 1, "茶馆说书"),
			E(60112, 1, 1, "街头货郎"), E(60113, 1, 1, "田间农夫"), E(60201, 3, 2, "云中仙子"), E(60202, 2, 2, "蓬莱童子"),
		};

		/// <summary>Equipment (equDB): type 11 weapons, 12 armour.</summary>
		public static readonly Entry[] Equips =
		{
			E(70101, 3, 11, "青锋剑"), E(70102, 2, 11, "玄铁刀"), E(70103, 1, 11, "木棍"), E(70201, 2, 12, "锁子甲"),
		};

		/// <summary>Gallery skills (TuJian): Type is isReLife, 1 神将 skill, 2 转生 skill.</summary>
		public static readonly Entry[] Skills = { E(90101, 0, 1, "神将之力"), E(90201, 0, 2, "转生之火") };

		/// <summary>Card skills (SkillDB): id, text.</summary>
		public static readonly Dictionary<int, string> CardSkills = new Dictionary<int, string> { { 1001, "剑气纵横" }, { 1002, "青云护体" } };

		public static Entry Find(Entry[] list, int id)
		{
			foreach (Entry e in list) if (e.Id == id) return e;
			return null;
		}
	}

	public static partial class ResourcePack
	{
		static void ExecGallery(SqliteConnection c, string sql, params object[] values)
		{
			SqliteCommand cmd = c.CreateCommand();
			cmd.CommandText = sql;
			for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("$" + i, values[i]);
			cmd.ExecuteNonQuery();
		}

		static void Text(SqliteConnection c, int id, string text) { ExecGallery(c, "INSERT INTO strDB VALUES ($0, $1, $1)", new object[] { id, text }); }

		/// <summary>The gallery's config tables (columns as the loaders of GeneralConfigDB, WeaponConfigDB, TuJianConfigDB and SkillConfigDB read them), its texts and the guide's.</summary>
		static void Tables_JobH2(SqliteConnection c)
		{
			ExecGallery(c, "CREATE TABLE IF NOT EXISTS generalDB (id int, name int, start int, type int, desc int, maxAtk int, minAtk int, maxDef int, minDef int,"
				+ " growMaxAtk float, growMinAtk float, growMaxDef float, growMinDef float, pic text, skill_1 int, skill_2 int, skill_3 int, skill_4 int, skill_5 int,"
				+ " skill_6 int, skill_7 int, win text, fight text, lose text, grp int, ImgOffsetX int, ImgOffsetY int, ImgSize float, ImgName text, Move_speed float,"
				+ " Job_type int, Hp int, Hp_grow float, Battle_Skill int, Atk_range int, Anger_limit int, Atk_anger int, Def_anger int, Atk_time float,"
				+ " Battle_size float, Battle_x int, Battle_y int)");
			ExecGallery(c, "CREATE TABLE IF NOT EXISTS equDB (id int, name int, start int, type int, desc int, maxAtk int, minAtk int, maxDef int, minDef int,"
				+ " growMaxAtk float, growMinAtk float, growMaxDef float, growMinDef float, pic text, AddType int, AddVal float, AddGrow float,"
				+ " ImgOffsetX text, ImgOffsetY text, ImgSize text, ImgName text)");
			ExecGallery(c, "CREATE TABLE IF NOT EXISTS TuJian (id int, name int, desc int, isReLife int, pic text, ImgOffsetX text, ImgOffsetY text, ImgSize text, ImgName text)");
			ExecGallery(c, "CREATE TABLE IF NOT EXISTS SkillDB (SkillID int, NameID int, DescriptionID int, SkillType int, SkillEffectType int, Value text, SkillRelateCount int,"
				+ " Tag1ID int, Tag2ID int, Tag3ID int, Tag4ID int, Tag5ID int, EffectsResourceId int, CdTimer int)");
			foreach (GalleryCatalog.Entry e in GalleryCatalog.Humans)
			{
				ExecGallery(c, "INSERT INTO generalDB VALUES ($0, $0, $1, $2, $3, 20, 10, 20, 10, 1, 1, 1, 1, $4, $5, 0, 0, 0, 0, 0, 0, '1', '1', '1', $0,"
					+ " 0, 0, 1, '', 1, 1, 100, 10, 0, 1, 100, 10, 10, 1, 1, 0, 0)", e.Id, e.Star, e.Type, e.Desc, e.Pic, e.Skill);
				Text(c, e.Name, e.Text);
				Text(c, e.Desc, e.Text + "的传说");
			}
			foreach (GalleryCatalog.Entry e in GalleryCatalog.Equips)
			{
				ExecGallery(c, "INSERT INTO equDB VALUES ($0, $0, $1, $2, $3, 20, 10, 20, 10, 1, 1, 1, 1, $4, 0, 0, 0, '0', '0', '1', '')", e.Id, e.Star, e.Type, e.Desc, e.Pic);
				Text(c, e.Name, e.Text);
				Text(c, e.Desc, e.Text + "的来历");
			}
			foreach (GalleryCatalog.Entry e in GalleryCatalog.Skills)
			{
				ExecGallery(c, "INSERT INTO TuJian VALUES ($0, $0, $1, $2, $3, '0', '0', '1', '')", e.Id, e.Desc, e.Type, e.Pic);
				Text(c, e.Name, e.Text);
				Text(c, e.Desc, e.Text + "的效果");
			}
			foreach (KeyValuePair<int, string> s in GalleryCatalog.CardSkills)
			{
				ExecGallery(c, "INSERT INTO SkillDB VALUES ($0, $0, $0, 1, 0, '0', 0, 0, 0, 0, 0, 0, 0, 0)", s.Key);
				Text(c, s.Key, s.Value);
			}
			Text(c, 58, "图鉴");
			// The new-player guide's lines (FirstPowerUpFight 427-439, FirstFormation 418-425, 415 the error tip); {0} is the player's name.
			for (int id = 415; id <= 439; id++) Text(c, id, "引导" + id + (id == 416 || id == 425 || id == 431 ? "：{0}" : ""));
		}
	}
}
