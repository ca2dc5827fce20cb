using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The login announcements (AD/ADData.txt, read at the login) and the home screen's ad button and banner.</summary>
	[Collection("game")]
	public class LoginAdTests
	{
		/// <summary>A player with a role logs in: the home scene shows the announcements first, by itself (no spin of the wheel left).</summary>
		static LoginADUI_Manager LogIn(GameHost.Game game)
		{
			game.Server.World.AddPlayer("lingyun88", "云中君");
			Assert.True(game.ReachLoginScreens());
			Assert.True(game.LogIn("lingyun88", "pwlingyun88"));
			game.EnterFirstServer();
			LoginADUI_Manager ads = null;
			// The lambda stores the manager it finds in ads, so the wait both polls for it and
			// hands it back.
			Assert.True(game.RunUntil(() => (ads = Object.FindObjectOfType<LoginADUI_Manager>()) != null));
			game.Settle();
			// With no spin left the reward wheel never shows, so the announcements come first.
			Assert.Null(Object.FindObjectOfType(typeof(LoginRewardPanelManager)));
			return ads;
		}

		static LoginADUI_Manager OpenAnnouncements(GameHost.Game game)
		{
			GameHost.Game.Click(game.LoginADButton);
			game.Settle();
			return Object.FindObjectOfType<LoginADUI_Manager>();
		}

		[Fact]
		public void TheAnnouncementAndBannersShowAndAScreenLinkGoesThere()
		{
			using (GameHost.Game game = new GameHost.Game())
			{
				LoginADUI_Manager ads = LogIn(game);
				Transform banners = game.LoginADBanner.n_ADBannerListParent.transform;
				Assert.Equal(3, banners.childCount);
				// The banner buttons' IDs for the three children are 0, 1 and 0, in child order.
				Assert.Equal(new[] { 0, 1, 0 }, new[] { 0, 1, 2 }.Select(i => banners.GetChild(i).GetComponent<LoginADBannerUI_ADButtonManager>().F_GetButtonID()));

				Assert.Equal(2, ads.n_ADListParent.transform.childCount);
				Assert.False(ads.n_ADLinkContentParent.activeSelf);
				GameHost.Game.Click(ads.n_ADListParent.transform.GetChild(0).gameObject);
				// The first ad's link shows its Url as text in the link view, and that view
				// replaces the list.
				Assert.Equal(game.Server.World.Ads[0].Url, ads.n_ADLinkContentLabel.text);
				Assert.True(ads.n_ADLinkContentParent.activeSelf);
				Assert.False(ads.n_ADListParent.activeSelf);

				GameHost.Game.Click(ads.transform.Find("Close").gameObject);
				// Two frames let the window's destroy take effect, since Unity removes destroyed
				// objects only after the frame ends.
				game.Frames(2);
				Assert.Null(Object.FindObjectOfType(typeof(LoginADUI_Manager)));

				// Reopened from the home screen's ad button, the window lists the ads again.
				ads = OpenAnnouncements(game);
				GameHost.Game.Click(ads.n_ADListParent.transform.GetChild(1).gameObject);
				game.Settle();
				// The second ad links to a game screen: the click switches the bar to XianFu,
				// whose panel is index 1, and closes the window.
				Assert.Equal(UnderBarNew_BtnMgr.showBtn_type.XianFu, GameHost.Game.Tagged<ControlManager>("ControlManager").mGshowBtn_type);
				Assert.True(game.UnderBar.m_CommonPanel[1].gameObject.activeSelf);
				Assert.Null(Object.FindObjectOfType(typeof(LoginADUI_Manager)));
			}
		}

		[Fact]
		public void AnImageAdHasNoButtonAndAWebLinkOpensItsUrl()
		{
			using (GameHost.Game game = new GameHost.Game())
			{
				// Replaces the default ads before the login reads them.
				game.Server.World.Ads.Clear();
				game.Server.World.Ads.Add(new Ad { Index = 1, Type = 1, Image = "ad_image.png", Banner = "banner_image.png" });
				game.Server.World.Ads.Add(new Ad { Index = 2, Type = 2, Url = "http://example.com/event", Image = "ad_web.png", Banner = "banner_web.png" });
				LoginADUI_Manager ads = LogIn(game);
				// A type 1 ad is an image and gets no button manager.
				Assert.Null(ads.n_ADListParent.transform.GetChild(0).GetComponent<LoginADUI_ADButtonManager>());
				GameHost.Game.Click(ads.n_ADListParent.transform.GetChild(1).gameObject);
				// Application.OpenedUrls records the URL that the type 2 ad opened; no link view
				// is shown for it.
				Assert.Contains("http://example.com/event", Application.OpenedUrls);
				Assert.False(ads.n_ADLinkContentParent.activeSelf);
			}
		}
	}
}
