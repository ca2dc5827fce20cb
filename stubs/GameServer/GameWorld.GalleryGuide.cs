// Stand-in for the game's servers: the card gallery (GalleryDB: HAS_CARD_COUNT, HAS_CARD_LIST)
// and the new-player guide (LoginDB's GAME_GUIDE, ServerNewerStatusHandle's GET_GAME_GUIDE_STEP
// and RECORD_GAME_GUIDE_STEP). The gallery shows the world's one
// catalogue (GameWorld.Cards.cs: generalDB, equDB, SkillDB, TuJian in the resource pack).
//
// The gallery of a player holds every card and equipment it ever owned: each count request adds the ones
// it owns now. The guide: FIRST_LOGIN_CHECK answers the scene the login sends the player to
// (GameGuideSecenID, LoginDB.GameGuideType) and which guides it has taken (GuideStatus). A
// new player whom the world marks as new to the guide (GuideForNewPlayers) starts at the
// first fight (PowerUpFight, "第一战" in GamePanelManager.F_GotoGame), then the first
// formation; any other account has taken the guide. GAME_GUIDE&SecenID=X marks guide X taken
// and, when X is the scene the login sends the player to, moves that on to the next guide
// not taken (or to none); SecenID=0 ends the guide. The guide's scenes use what a new guided
// player is given: a card that the first fight's power-up feeds to the captain, a weapon that the
// first formation puts on; the first fight's level (5, the last of chapter 1) gives its card
// once (GET_XFHURDLESREWARDS, the story's command, hands level 5 not yet won to GuideLevelReward).
using System.Collections.Generic;
using System.Text;
using Microsoft.Data.Sqlite;

namespace GameServerStandIn
{
	public sealed partial class Player
	{
		/// <summary>Card and equipment ids the gallery holds: every one the player has owned.</summary>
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
		/// <summary>The first fight's reward (level 5, GET_XFHURDLESREWARDS) has been given.</summary>
		public bool GuideRewardTaken;
	}

	public sealed partial class GameWorld
	{
		/// <summary>True: accounts that have no role yet take the new-player guide from its first scene.</summary>
		public bool GuideForNewPlayers;

		const int GuideNone = 0, GuidePowerUpFight = 3, GuideFormation = 5, GuideStepsDone = 5;
		/// <summary>
		/// The first fight's level (FirstPowerUpFightUIManager: GetObstacleReward(5, ...)) and the card it gives; what a new
		/// player is given for the guide: a card to feed to its captain in the first fight's power-up, a weapon that the
		/// first formation puts on the second slot.
		/// </summary>
		public const int GuideRewardLevel = 5, GuideRewardCard = 60002, GuideMaterialCard = 60060, GuideWeapon = 70005;
		/// <summary>The guide scenes the login sends a new player through, in order.</summary>
		static readonly int[] s_GuideScenes = { GuidePowerUpFight, GuideFormation };
		static readonly string[] s_GuideStatusNames = { "", "", "Cursade", "PowerUpFight", "PassLevel", "Formation", "SkillGuide", "EffectGuide", "ShopQKDStep", "DuoBaoFinishStatus" };

		void Commands_GalleryGuide()
		{
			m_Game["HAS_CARD_COUNT"] = (p, r) => GalleryCount(p);
			m_Game["HAS_CARD_LIST"] = (p, r) => GalleryList(p, r["type"]);
			m_Game["GAME_GUIDE"] = GameGuide;
			m_Game["GET_GAME_GUIDE_STEP"] = (p, r) => "<Data><Step value=\"" + Guide(p).GuideRecordedStep + "\"/></Data>";
			m_Game["RECORD_GAME_GUIDE_STEP"] = RecordGuideStep;
		}

		//--------------------------------------------------------------- gallery
		static bool IsHuman(int id) { return CardConfigs.ContainsKey(id); }
		static bool IsEqu(int id) { return EquipmentConfigs.ContainsKey(id); }

		void CollectGallery(Player p)
		{
			foreach (Card c in p.Cards) p.Gallery.Add(c.Id);
			foreach (Equipment e in p.Equipments) p.Gallery.Add(e.Id);
		}

		static int Count(Player p, IEnumerable<int> ids)
		{
			int n = 0;
			foreach (int id in ids) if (p.Gallery.Contains(id)) n++;
			return n;
		}

		string GalleryCount(Player p)
		{
			CollectGallery(p);
			int skills = 0;
			foreach (int id in GallerySkillConfigs.Keys) if (p.GallerySkills.Contains(id)) skills++;
			return "<Data><has CardHas=\"" + Count(p, CardConfigs.Keys) + "\" CardAll=\"" + CardConfigs.Count
				+ "\" EquHas=\"" + Count(p, EquipmentConfigs.Keys) + "\" EquAll=\"" + EquipmentConfigs.Count
				+ "\" SkillHas=\"" + skills + "\" SkillAll=\"" + GallerySkillConfigs.Count + "\"/></Data>";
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
				foreach (GallerySkillConfig e in GallerySkillConfigs.Values)
					if (p.GallerySkills.Contains(e.Id))
						xml.Append("<skill id=\"" + e.Id + "\" name=\"" + e.Id + "\" desc=\"" + (100000 + e.Id) + "\" pic=\"" + e.Pic + "\" type=\"" + (e.IsReLife - 1) + "\"/>");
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
			if (fresh)
			{
				AddCard(p, GuideMaterialCard);
				NewEquipment(p, GuideWeapon);
			}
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

		/// <summary>A guide's own fight, won: the player gets the shard (0: none), exp and gold the guide shows; the reply as the fights' parser reads it.</summary>
		string GuideFightWon(Player p, int shard, int exp, int gold)
		{
			if (shard > 0) p.ShardCounts[shard] = Count(p.ShardCounts, shard) + 1;
			p.Exp += exp;
			p.Gold += gold;
			return "<Data><fightingInfo><result type=\"1\"/></fightingInfo><whetherVictory><result type=\"1\" bid=\"0\" cNumber=\"" + shard
				+ "\" getExp=\"" + exp + "\" getGold=\"" + gold + "\" loseGold=\"0\"/></whetherVictory></Data>";
		}

		/// <summary>The first fight's level reward: a card, once.</summary>
		string GuideLevelReward(Player p)
		{
			if (p.GuideRewardTaken) return "<Data/>";
			p.GuideRewardTaken = true;
			AddCard(p, GuideRewardCard);
			return "<Data><Item CardId=\"" + GuideRewardCard + "\"/></Data>";
		}

		string RecordGuideStep(Player p, Request r)
		{
			int step = r.Int("step", -1);
			if (step < 0 || step > GuideStepsDone) return Result(false);
			Guide(p).GuideRecordedStep = step;
			return Result(true);
		}
	}

	public static partial class ResourcePack
	{
		static void Text(SqliteConnection c, int id, string text)
		{
			SqliteCommand cmd = c.CreateCommand();
			cmd.CommandText = "INSERT INTO strDB VALUES ($0, $1, $1)";
			cmd.Parameters.AddWithValue("$0", id);
			cmd.Parameters.AddWithValue("$1", text);
			cmd.ExecuteNonQuery();
		}

		/// <summary>The gallery's title and the guide's lines (the gallery's config tables are the world's catalogue, Tables_Cards).</summary>
		static void Tables_GalleryGuide(SqliteConnection c)
		{
			Text(c, 58, "图鉴");
			// The new-player guide's lines (FirstPowerUpFight 427-439, FirstFormation 418-425, 415 the error tip); {0} is the player's name.
			for (int id = 415; id <= 439; id++) Text(c, id, "引导" + id + (id == 416 || id == 425 || id == 431 ? "：{0}" : ""));
			// The home guide's lines: the chapter map's talk (252), the power-up talks (491, 492), the host's talks before the first fights (493-496).
			foreach (int id in new[] { 252, 491, 492, 493, 494, 495, 496 }) Text(c, id, "引导" + id);
		}
	}
}
