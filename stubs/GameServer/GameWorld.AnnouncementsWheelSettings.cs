// Stand-in for the game's servers: the login reward wheel (LoginDB GAME_REWARD / GET_REWARD),
// the settings panel's account commands (SettingNetManager MODIFY_PASSWORD / SEND_SUGGESTION,
// PlayerDB SET_MOBILE) and the login announcements (LoginADDB reads AD/ADData.txt, see AdList).
using System.Collections.Generic;
using System.Text;

namespace GameServerStandIn
{
	public sealed partial class Player
	{
		/// <summary>Spins of the login wheel left today.</summary>
		public int RewardTimes;
		/// <summary>The wheel slot (1..12) the next spin stops on; 0: a random one.</summary>
		public int RewardPick;
		public readonly List<int> RewardsWon = new List<int>();
		public string Mobile = "";
		public readonly List<string> Suggestions = new List<string>();
	}

	/// <summary>A slot of the login wheel: Type 1 card, 2 gold, 3 cash, 4 exp.</summary>
	public sealed class RewardSlot
	{
		public int Index, Type, Id, Value;
	}

	/// <summary>A login announcement: Type 1 image, 2 link (a URL, or a text to show), 3 level, 4 screen.</summary>
	public sealed class Ad
	{
		public int Index, Type, Level, Scene = -1;
		public string Url = "", Image = "", Banner = "";
	}

	public sealed partial class GameWorld
	{
		/// <summary>The twelve slots of the login wheel, in the order the game lays them out.</summary>
		public readonly List<RewardSlot> RewardWheel = new List<RewardSlot>();

		/// <summary>The announcements that AD/ADData.txt lists, in their order: a notice and a link to the XianFu screen.</summary>
		public readonly List<Ad> Ads = new List<Ad>();

		/// <summary>Cash given for the first phone number bound to an account.</summary>
		public int MobileReward = 100;

		void Commands_AnnouncementsWheelSettings()
		{
			int[,] wheel = { { 2, 0, 500 }, { 3, 0, 10 }, { 4, 0, 100 }, { 1, 60127, 1 }, { 2, 0, 1000 }, { 3, 0, 20 },
				{ 4, 0, 200 }, { 2, 0, 800 }, { 2, 0, 2000 }, { 3, 0, 50 }, { 4, 0, 500 }, { 2, 0, 5000 } };
			for (int i = 0; i < wheel.GetLength(0); i++)
				RewardWheel.Add(new RewardSlot { Index = i + 1, Type = wheel[i, 0], Id = wheel[i, 1], Value = wheel[i, 2] });
			Ads.Add(new Ad { Index = 1, Type = 2, Url = "新服开启, 登录即送好礼!", Image = "ad_notice.png", Banner = "banner_notice.png" });
			Ads.Add(new Ad { Index = 2, Type = 4, Scene = 1, Image = "ad_xianfu.png", Banner = "banner_xianfu.png" });
			m_Game["GAME_REWARD"] = (p, r) => RewardList(p);
			m_Game["GET_REWARD"] = (p, r) => Spin(p);
			m_Game["MODIFY_PASSWORD"] = ModifyPassword;
			m_Game["SEND_SUGGESTION"] = SendSuggestion;
			m_Game["SET_MOBILE"] = SetMobile;
		}

		//--------------------------------------------------------------- login wheel
		string RewardList(Player p)
		{
			StringBuilder xml = new StringBuilder("<Data>");
			foreach (RewardSlot s in RewardWheel)
				xml.Append("<RewardData ID=\"" + s.Id + "\" Value=\"" + s.Value + "\" Type=\"" + s.Type + "\" Index=\"" + s.Index + "\"/>");
			return xml.Append("<CountData Times=\"" + p.RewardTimes + "\"/></Data>").ToString();
		}

		/// <summary>One spin: the slot it stops on, its prize given to the player; none without a spin left.</summary>
		string Spin(Player p)
		{
			if (p.RewardTimes <= 0 || RewardWheel.Count == 0) return "<Data/>";
			int index = p.RewardPick > 0 ? p.RewardPick : m_Random.Next(1, RewardWheel.Count + 1);
			p.RewardPick = 0;
			RewardSlot s = RewardWheel.Find(x => x.Index == index);
			p.RewardTimes--;
			p.RewardsWon.Add(index);
			switch (s.Type)
			{
				case 1: AddCard(p, s.Id); break;
				case 2: p.Gold += s.Value; break;
				case 3: p.Cash += s.Value; break;
				case 4: p.Exp += s.Value; break;
			}
			return "<Data><RewardData Index=\"" + index + "\" Cid=\"" + (s.Type == 1 ? s.Id : 0) + "\"/></Data>";
		}

		//--------------------------------------------------------------- settings: account
		/// <summary>Result 1 changed, 2 the old password is wrong, 0 the new one is refused.</summary>
		string ModifyPassword(Player p, Request r)
		{
			string next = r["password"];
			int result = r["oldpassword"] != p.Password ? 2 : next.Length < 6 || next.Length > 12 ? 0 : 1;
			if (result == 1) p.Password = next;
			return "<Data><Text Result=\"" + result + "\"/></Data>";
		}

		string SendSuggestion(Player p, Request r)
		{
			string text = r["Suggestion"].Trim();
			if (text.Length > 0) p.Suggestions.Add(text);
			return "<Data><Row Result=\"" + (text.Length > 0 ? 1 : 0) + "\"/></Data>";
		}

		/// <summary>Binds the phone; the first binding gives cash (money: the cash the player has now, 0 for none given).</summary>
		string SetMobile(Player p, Request r)
		{
			string mobile = r["mobile"];
			if (p.Mobile.Length > 0 || mobile.Length != 11) return "<Data><Result money=\"0\"/></Data>";
			p.Mobile = mobile;
			p.Cash += MobileReward;
			return "<Data><Result money=\"" + p.Cash + "\"/></Data>";
		}

		//--------------------------------------------------------------- login announcements
		string AdData()
		{
			StringBuilder xml = new StringBuilder("<Data>");
			lock (m_Lock)
			foreach (Ad a in Ads)
				xml.Append("<AD Type=\"" + a.Type + "\" URL=\"" + Attr(a.Url) + "\" Level=\"" + a.Level + "\" Index=\"" + a.Index
					+ "\" ImageName=\"" + Attr(a.Image) + "\" ImageWidth=\"562\" ImageHeight=\"260\" BannerImageName=\"" + Attr(a.Banner)
					+ "\" BannerImageWidth=\"244\" BannerImageHeight=\"75\" Scene=\"" + a.Scene + "\"/>");
			return xml.Append("</Data>").ToString();
		}
	}
}
