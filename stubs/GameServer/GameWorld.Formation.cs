// Stand-in for the game's servers: the formation commands (FormationDB): the cards on the
// player's formation, slot by slot from 1, and the equipment of each slot.
using System.Collections.Generic;
using System.Text;

namespace GameServerStandIn
{
	public sealed partial class GameWorld
	{
		void Commands_Formation()
		{
			m_Game["FORMATION_INFO"] = (p, r) => FormationInfo(p);
			m_Game["FORMATION_ITEM_INFO"] = (p, r) => FormationItems(p);
		}

		static List<Card> OnFormation(Player p)
		{
			List<Card> on = p.Cards.FindAll(c => c.Slot > 0);
			on.Sort((a, b) => a.Slot.CompareTo(b.Slot));
			return on;
		}

		string FormationInfo(Player p)
		{
			List<Card> on = OnFormation(p);
			int atkMin = 0, atkMax = 0, defMin = 0, defMax = 0;
			StringBuilder cards = new StringBuilder();
			foreach (Card c in on)
			{
				atkMin += c.AtkMin; atkMax += c.AtkMax; defMin += c.DefMin; defMax += c.DefMax;
				cards.Append("<Card slot=\"" + c.Slot + "\" cardId=\"" + c.Id + "\" gid=\"" + c.Gid + "\" level=\"" + c.Level + "\" exp=\"" + c.Exp
					+ "\" minAtk=\"" + c.AtkMin + "\" maxAtk=\"" + c.AtkMax + "\" minDef=\"" + c.DefMin + "\" maxDef=\"" + c.DefMax + "\" rebirthSkillId=\"-1\"/>");
			}
			return "<Data><Count ATKCount=\"" + atkMin + "-" + atkMax + "\" DEFCount=\"" + defMin + "-" + defMax + "\" OnCount=\"" + on.Count
				+ "\" Count=\"" + System.Math.Max(on.Count, 1) + "\" Captains=\"" + (on.Count > 0 ? "1" : "") + "\" OpenLevelDescription=\"-1\""
				+ " OpenFriendDescription=\"-1\" OpenMicroBlogDescription=\"-1\"/>" + cards + "</Data>";
		}

		string FormationItems(Player p)
		{
			StringBuilder items = new StringBuilder("<Data>");
			foreach (Card c in OnFormation(p))
				items.Append("<Item slot=\"" + c.Slot + "\" weaponId=\"0\" weaponGid=\"0\" wearingId=\"0\" wearingGid=\"0\" mountId=\"0\" mountGid=\"0\" treasureId=\"0\" treasureGid=\"0\"/>");
			return items.Append("</Data>").ToString();
		}
	}
}
