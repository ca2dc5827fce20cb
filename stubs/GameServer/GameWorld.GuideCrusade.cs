// Stand-in for the game's servers: the new-player guide's first crusade (FirstCrusade). The
// guide is marked taken by GAME_GUIDE&SecenID=2 (GameWorld.GalleryGuide.cs), its reward fight is
// FIGHTING against the guide's opponent (GameWorld.CrusadeTreasureArena.cs); the resource pack gets its lines.
using Microsoft.Data.Sqlite;

namespace GameServerStandIn
{
	public static partial class ResourcePack
	{
		/// <summary>The first crusade's lines (FirstCursade_UIPanelManager 440-443); {0} is the player's name.</summary>
		static void Tables_GuideCrusade(SqliteConnection c)
		{
			for (int id = 440; id <= 443; id++) Text(c, id, "引导" + id + (id == 440 ? "：{0}" : ""));
		}
	}
}
