// Stand-in for the game's servers: the formation commands (FormationDB).
namespace GameServerStandIn
{
	public sealed partial class GameWorld
	{
		void AddFormation()
		{
		}
	}
}
