// Stand-in for the game's servers: two scenes of the new-player guide, the first challenge
// level (FirstChallengeLevelGuide, LoginDB.GameGuideType.PassLevel) and the first shop
// (FirstShop, ShopQKD). Both record themselves with GAME_GUIDE (GameWorld.GalleryGuide.cs); the
// challenge map (SMALLHURDLES_LIST, UPDATE_HURDLES) is the story's (GameWorld.StoryChallengeMap.cs),
// the lucky draw the shop's (GameWorld.PowerUpShop.cs). The challenge guide fights a point of its
// own (UPDATE_HURDLES&id=4, not on the map): won once, for the exp and silver the guide shows
// (FirstChallengeLevelGuide_UIPanelManager step seven: 15 and 35). The texts are in the resource pack.
using Microsoft.Data.Sqlite;

namespace GameServerStandIn
{
	public sealed partial class Player
	{
		/// <summary>The challenge guide's point was fought (its reward is given once).</summary>
		public bool GuideLevelFought;
	}

	public sealed partial class GameWorld
	{
		/// <summary>The point the challenge guide fights (TrueData_FirstChallengeLevelGuideMgr, step four) and what winning it gives.</summary>
		public const int GuideLevelPoint = 4, GuideLevelExp = 15, GuideLevelGold = 35;

		/// <summary>UPDATE_HURDLES for the guide's point: a win the first time, as UPDATE_HURDLES answers; then an error.</summary>
		string GuideLevelFight(Player p)
		{
			if (p.GuideLevelFought) return "<Data><Error value=\"1\"/></Data>";
			p.GuideLevelFought = true;
			return GuideFightWon(p, 0, GuideLevelExp, GuideLevelGold);
		}
	}

	public static partial class ResourcePack
	{
		/// <summary>The lines of the two guides (460-478 the challenge level, 479-482 the shop) and the formation bonus of the monster's details.</summary>
		static void Tables_GuideLevelShop(SqliteConnection c)
		{
			for (int id = 460; id <= 482; id++) Strings[id] = "引导" + id;
			Strings[93] = "要塞攻击力提升{0}%";
		}
	}
}
