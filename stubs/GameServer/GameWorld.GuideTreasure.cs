// Stand-in for the game's servers: the new-player guide's treasure part (BeginnerGuideGroupTreasure
// on the treasure panel). The guide is marked taken by GAME_GUIDE&SecenID=9 (GameWorld.GalleryGuide.cs);
// its snatch is NEW_PLAYER_GUIDE_TREASURE, whose reply the game replaces with the guide's own fight
// (FightingDB.RecvNet_ForResultInfo: won against "小试牛刀", shard 82002, 9 exp, 35 gold): the world
// gives that reward, once.
namespace GameServerStandIn
{
	public sealed partial class Player
	{
		/// <summary>The treasure guide's snatch has been rewarded.</summary>
		public bool GuideTreasureSnatched;
	}

	public sealed partial class GameWorld
	{
		/// <summary>The treasure guide's snatch: the shard won (the second of treasure 79501), its exp and gold.</summary>
		public const int GuideTreasureShard = 82002, GuideTreasureExp = 9, GuideTreasureGold = 35;

		void Commands_GuideTreasure()
		{
			m_Game["NEW_PLAYER_GUIDE_TREASURE"] = GuideTreasureSnatch;
		}

		string GuideTreasureSnatch(Player p, Request r)
		{
			if (p.GuideTreasureSnatched) return "<Data/>";
			p.GuideTreasureSnatched = true;
			return GuideFightWon(p, GuideTreasureShard, GuideTreasureExp, GuideTreasureGold);
		}
	}
}
