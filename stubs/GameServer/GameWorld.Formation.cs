// Stand-in for the game's servers: the formation commands (FormationDB and the formation
// screen): the cards on the player's formation, slot by slot from 1, the equipment of each
// slot, a card or an equipment put on a slot (UPDATE_FORMATION_CARD / _ITEM), a new slot
// opened by level with a drawn card (NEW_CARD), the captains (MODIFY_TEAM_LEADER).
// Slots open by the player's level (SlotLevels); slots 1-5, 6-9, 10-14 and 15-19 are the
// groups of CreateIconManager, each with one captain.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GameServerStandIn
{
	public sealed partial class Player
	{
		/// <summary>The captain slot of each group of slots; a group without a valid one has its first slot.</summary>
		public int[] Captains = new int[0];
	}

	public sealed partial class GameWorld
	{
		/// <summary>The level at which each slot opens: slot 1 at SlotLevels[0].</summary>
		public static readonly int[] SlotLevels = { 1, 1, 1, 5, 10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 75, 80, 85 };

		void Commands_Formation()
		{
			m_Game["FORMATION_INFO"] = (p, r) => "<Data>" + FormationCount(p) + FormationCards(OnFormation(p)) + "</Data>";
			m_Game["FORMATION_ITEM_INFO"] = (p, r) => FormationItems(p);
			m_Game["UPDATE_FORMATION_CARD"] = (p, r) => UpdateResult(PutCard(p, r.Int("slot", r.Int("cbit")), r["id"].Length > 0 ? r["id"] : r["gid"]));
			m_Game["UPDATE_FORMATION_ITEM"] = (p, r) => UpdateResult(PutEquipment(p, r.Int("slot", r.Int("cbit")), r["id"].Length > 0 ? r["id"] : r["gid"], r.Int("type")));
			m_Game["NEW_CARD"] = NewSlotCard;
			m_Game["MODIFY_TEAM_LEADER"] = (p, r) => "<Data><result value=\"" + (SetCaptains(p, r["destSlot"]) ? 1 : 0) + "\"/></Data>";
			m_Game["GET_OPENSLOTRESULT"] = (p, r) => "<Data><OpenSlot FinishTaskCount=\"" + TasksOf(p).Values.Count(s => s == 1) + "\"/></Data>";
		}

		static List<Card> OnFormation(Player p)
		{
			List<Card> on = p.Cards.FindAll(c => c.Slot > 0);
			on.Sort((a, b) => a.Slot.CompareTo(b.Slot));
			return on;
		}

		/// <summary>The slots open at the player's level (never fewer than the cards on them).</summary>
		static int OpenSlots(Player p, int onCount) { return Math.Max(onCount, SlotLevels.Count(l => l <= p.Level)); }

		/// <summary>The group of a slot, as CreateIconManager counts them.</summary>
		static int Group(int slot) { return slot >= 10 ? slot / 5 : (slot - 1) / 5; }

		static string UpdateResult(bool ok) { return "<Data><Result Result=\"" + (ok ? 1 : 0) + "\"/></Data>"; }

		string FormationCount(Player p)
		{
			List<Card> on = OnFormation(p);
			int[] sum = new int[4];
			foreach (Card c in on)
			{
				sum[0] += c.AtkMin; sum[1] += c.AtkMax; sum[2] += c.DefMin; sum[3] += c.DefMax;
				foreach (Equipment e in p.Equipments.FindAll(e => e.Slot == c.Slot))
				{
					int[] b = Bonus(e);
					for (int i = 0; i < 4; i++) sum[i] += b[i];
				}
			}
			int next = on.Count + 1;
			return "<Count ATKCount=\"" + sum[0] + "-" + sum[1] + "\" DEFCount=\"" + sum[2] + "-" + sum[3] + "\" OnCount=\"" + on.Count
				+ "\" Count=\"" + OpenSlots(p, on.Count) + "\" Captains=\"" + string.Join(",", CaptainsOf(p, on)) + "\" OpenLevelDescription=\""
				+ (next <= SlotLevels.Length ? ResourcePack.OpenLevelText(SlotLevels[next - 1]) : -1) + "\" OpenFriendDescription=\"-1\" OpenMicroBlogDescription=\"-1\"/>";
		}

		static string FormationCards(IEnumerable<Card> cards)
		{
			StringBuilder xml = new StringBuilder();
			foreach (Card c in cards)
				xml.Append("<Card slot=\"" + c.Slot + "\" cardId=\"" + c.Id + "\" gid=\"" + c.Gid + "\" level=\"" + c.Level + "\" exp=\"" + c.Exp
					+ "\" minAtk=\"" + c.AtkMin + "\" maxAtk=\"" + c.AtkMax + "\" minDef=\"" + c.DefMin + "\" maxDef=\"" + c.DefMax + "\" rebirthSkillId=\"-1\"/>");
			return xml.ToString();
		}

		string FormationItems(Player p)
		{
			StringBuilder items = new StringBuilder("<Data>");
			foreach (Card c in OnFormation(p))
			{
				items.Append("<Item slot=\"" + c.Slot + "\"");
				string[] places = { "weapon", "wearing", "mount", "treasure" };
				for (int type = 11; type <= 14; type++)
				{
					Equipment e = Worn(p, c.Slot, type);
					items.Append(" " + places[type - 11] + "Id=\"" + (e != null ? e.Id : 0) + "\" " + places[type - 11] + "Gid=\"" + (e != null ? e.Gid : 0) + "\"");
				}
				items.Append("/>");
			}
			return items.Append("</Data>").ToString();
		}

		static int TypeOf(Equipment e) { EquipmentConfig cfg; return EquipmentConfigs.TryGetValue(e.Id, out cfg) ? cfg.Type : 0; }

		static Equipment Worn(Player p, int slot, int type) { return p.Equipments.Find(e => e.Slot == slot && TypeOf(e) == type); }

		/// <summary>Card gid onto the slot: it replaces the card there (which goes back to the bag) or swaps with it if the card is on
		/// another slot; the first free slot takes a card from the bag if it is open. Equipment stays with its slot.</summary>
		static bool PutCard(Player p, int slot, string gid)
		{
			Card card = p.Cards.Find(c => c.Gid.ToString() == gid);
			int onCount = OnFormation(p).Count;
			if (card == null || slot < 1 || slot > onCount + 1 || slot > OpenSlots(p, onCount) || (slot == onCount + 1 && card.Slot > 0)) return false;
			Card there = p.Cards.Find(c => c.Slot == slot);
			if (there != null) there.Slot = card.Slot;
			card.Slot = slot;
			return true;
		}

		/// <summary>Equipment gid into its place (type 1-4, or the equipment's own kind) on a slot with a card: the one there goes to the
		/// bag, or to the equipment's old slot if it was worn elsewhere.</summary>
		static bool PutEquipment(Player p, int slot, string gid, int type)
		{
			Equipment e = p.Equipments.Find(x => x.Gid.ToString() == gid);
			if (e == null || (type > 0 && type + 10 != TypeOf(e)) || !p.Cards.Exists(c => c.Slot == slot && slot > 0)) return false;
			Equipment there = Worn(p, slot, TypeOf(e));
			if (there != null && there != e) there.Slot = e.Slot;
			e.Slot = slot;
			return true;
		}

		static int[] CaptainsOf(Player p, List<Card> on)
		{
			if (on.Count == 0) return new int[0];
			int[] captains = new int[Group(on[on.Count - 1].Slot) + 1];
			for (int g = 0; g < captains.Length; g++)
			{
				int kept = g < p.Captains.Length ? p.Captains[g] : 0;
				captains[g] = on.Exists(c => c.Slot == kept && Group(kept) == g) ? kept : on.First(c => Group(c.Slot) == g).Slot;
			}
			return captains;
		}

		/// <summary>MODIFY_TEAM_LEADER&amp;destSlot=a,b..: one captain per group of cards, each a card's slot in its own group.</summary>
		static bool SetCaptains(Player p, string dest)
		{
			List<Card> on = OnFormation(p);
			string[] parts = dest.Split(',');
			int[] slots = new int[parts.Length];
			for (int g = 0; g < parts.Length; g++)
				if (!int.TryParse(parts[g], out slots[g]) || Group(slots[g]) != g || !on.Exists(c => c.Slot == slots[g])) return false;
			if (slots.Length != CaptainsOf(p, on).Length) return false;
			p.Captains = slots;
			return true;
		}

		/// <summary>NEW_CARD&amp;type=1: the next slot, if the player's level has opened it, gets a card drawn from the 1-3 star cards.</summary>
		string NewSlotCard(Player p, Request r)
		{
			int next = OnFormation(p).Count + 1;
			if (r.Int("type") != 1 || next > SlotLevels.Length || SlotLevels[next - 1] > p.Level) return UpdateResult(false);
			List<CardConfig> pool = CardConfigs.Values.Where(c => c.Star <= 3).ToList();
			Card card = NewCard(p, pool[m_Random.Next(pool.Count)].Id);
			card.Slot = next;
			return "<Data><Result Result=\"1\"/>" + FormationCount(p) + FormationCards(new[] { card }) + "</Data>";
		}
	}
}
