using System;
using System.Linq;
using GameHost;
using GameServerStandIn;
using UnityEngine;
using Xunit;
using BtnType = UnderBarNew_BtnMgr.showBtn_type;

namespace Game.Tests
{
	/// <summary>The home screen: the player's info, the MP timer, the news marquee, the bottom bar and the locked features.</summary>
	[Collection("game")]
	public class HomeTests
	{
		/// <summary>
		/// Throws if the path is missing or the object has no UILabel, so a renamed widget fails
		/// the test at this point.
		/// </summary>
		static UILabel Label(GameObject root, string path) { return root.transform.Find(path).GetComponent<UILabel>(); }

		static GameObject BarButton(GameHost.Game game, string click) { return game.UnderBar.transform.Find(click).gameObject; }

		[Fact]
		public void HomeShowsThePlayerAndTheNewsAndTheBarSwitchesPanels()
		{
			// Taken before the login so that only lines written from then on are searched for
			// exceptions.
			int logged = Debug.Lines.Count;
			using (GameHost.Game game = GameHost.Game.LoggedIn())
			{
				// The list is read under its lock while Skip enumerates it.
				lock (Debug.Lines) Assert.DoesNotContain(Debug.Lines.Skip(logged), l => l.StartsWith("Exception: "));	// the login and the home scene's start
				Player p = game.Server.World.Find("hero2026");
				GameObject info = game.HomeCommonUI;
				Assert.Equal(p.Nickname, Label(info, "PlayerInfo/NickName").text);
				// These are the stats of a fresh account as the world creates it: level 1, 1000
				// gold, 100 of 100 HP and no exp.
				Assert.Equal("1", Label(info, "PlayerInfo/Level").text);
				Assert.Equal("1000", Label(info, "PlayerInfo/Gold").text);
				Assert.Equal("100 / 100", Label(info, "PlayerInfo/HpBar").text);
				Assert.Equal("0 / 100", Label(info, "PlayerInfo/ExpBarFont").text);
				Assert.Equal(game.Server.World.News[0].Value, Label(info, "GuangBo/Text").text);
				UIShouYeMgr home = (UIShouYeMgr)game.UnderBar.m_CommonPanel[(int)BtnType.ShouYe];
				Assert.Equal("第 1 关", home.m_LevelIndexLabel.text);
				Assert.Equal("第一章", home.ChapterNum.text);
				Assert.Equal("100", home.RW_Gold.text);
				// Set on the server only; the PlayerInfo click below is what makes the client ask
				// for it, so the wait checks the whole round trip.
				p.DefCount = 3;
				GameHost.Game.Click(info.transform.Find("PlayerInfo").gameObject);
				Assert.True(game.RunUntil(() => game.DB.m_PlayerDB.F_getDefCount() == 3), "DEFEN_COUNT");
				Assert.NotNull(GameObject.Find("Alert_Home_PlayerBasicInfo"));
				// Answers the player-info alert with OK so that it does not stay over the bar
				// during the loop.
				GameHost.Game.Tagged<AlertMgr>("EventManager").F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK);

				string[] clicks = { "F_Click_XianFuBtn", "F_Click_Qianghuan", "F_Click_Taofa", "F_Click_Zhengrong", "F_Click_ShangCheng" };
				BtnType[] shows = { BtnType.XianFu, BtnType.Qianghuan, BtnType.Taofa, BtnType.Zhengrong, BtnType.ShangCheng };
				// The three arrays line up by index: clicks[i] is the bar's i-th button, shows[i]
				// its panel, and bg[i] and GreedLight[i] its highlight, so Zhengrong is index 3.
				for (int i = 0; i < clicks.Length; i++)
				{
					GameHost.Game.Click(BarButton(game, clicks[i]));
					MonoBehaviour panel = game.UnderBar.m_CommonPanel[(int)shows[i]];
					Assert.True(game.RunUntil(() => panel.gameObject.activeInHierarchy), clicks[i]);
					Assert.Equal("Xianfu_bianse", game.UnderBar.bg[i].GetComponent<UISprite>().spriteName);
					Assert.True(game.UnderBar.GreedLight[i].GetComponent<UISprite>().enabled);
					// Each bar panel replaces the home panel rather than stacking on top of it.
					Assert.False(home.gameObject.activeInHierarchy);
				}
				Assert.Equal("XianFu_XT", Application.loadedLevelName);
			}
		}

		/// <summary>
		/// True only for an exact "/game COMMAND" entry; the requests list is read under its own
		/// lock.
		/// </summary>
		static bool Asked(GameHost.Game game, string command)
		{
			lock (game.Server.Requests) return game.Server.Requests.Contains("/game " + command);
		}

		[Fact]
		public void MpComesBackWithTheCountdownUpToTheLevelsLimit()
		{
			using (GameHost.Game game = GameHost.Game.LoggedIn())
			{
				Player p = game.Server.World.Find("hero2026");
				PlayerDB player = game.DB.m_PlayerDB;
				// Two below the cap of 100, so two regen ticks reach the limit and a third would
				// pass it.
				p.Mp = 98;
				// Makes the client read the player stats again; without it the client would keep
				// the MP it had at login.
				game.DB.F_ChangeStats(BtnType.ShouYe);
				Assert.True(game.RunUntil(() => player.F_getPlayerMp() == 98));
				UILabel timer = Label(game.HomeCommonUI, "MpTimer/Time");
				// the countdown to the next point (2 s at the world's rate), the point, then the client asks the server for it
				Assert.True(game.RunPaced(() => timer.text == "Mp:  00:00:01" && player.F_getPlayerMp() < 100, 10, 33));
				Assert.True(game.RunPaced(() => player.F_getPlayerMp() == 99, 10, 33));
				Assert.True(game.RunPaced(() => Asked(game, "UPDATE_ENGERGY"), 10, 33), "the regen clock asks the server");
				Assert.True(game.RunUntil(() => p.Mp >= 99));
				Assert.True(game.RunPaced(() => player.F_getPlayerMp() == 100 && p.Mp == 100, 10, 33));
				// at the level's limit the countdown stops: a point's time later, neither has risen
				game.RunPaced(() => false, 2.5, 33);
				// A server-side regen tick as well, which shows that the server also holds at the
				// cap.
				game.Server.World.Regen(p);
				Assert.Equal(new[] { 100, 100 }, new[] { player.F_getPlayerMp(), p.Mp });
			}
		}

		[Fact]
		public void ALockedFeatureShowsWhenItOpensAndOpensWithTheLevel()
		{
			using (GameHost.Game game = GameHost.Game.LoggedIn())
			{
				// Index 3 of the locked-button arrays is the shop and index 2 is the formation,
				// and both are hidden at level 1.
				GameObject shop = game.HomeLocks.n_UpdateShowYeSystemLimitButtonArr[3], formation = game.HomeLocks.n_UpdateShowYeSystemLimitButtonArr[2];
				GameObject shopLock = game.HomeLocks.n_UpdateShowYeSystemLimitButtonParentArr[3].transform.Find("LimitButton_Big(Clone)").gameObject;
				Assert.False(shop.activeSelf);
				GameHost.Game.Click(shopLock);
				// Clicking a locked feature only shows its tip, the same string the feature list
				// later uses as the shop item's description.
				Assert.Equal(ResourcePack.Strings[5003], GameHost.Game.TipText());

				Player p = game.Server.World.Find("hero2026");
				// Raising the level on the server is not enough by itself; the AllFeature request
				// below makes the client fetch the newly opened list.
				p.Level = GameWorld.FeatureLevels[2];
				NewFeaturesInspector.NewInstance().RequestNewFeatureIDList(NewFeaturesInspector.ReqType.AllFeature, null);
				// shopLock == null uses Unity's destroyed-object check, so this waits for the lock
				// to be removed.
				Assert.True(game.RunUntil(() => shop.activeSelf && shopLock == null));
				Assert.True(shop.GetComponent<BoxCollider>().enabled);
				Assert.False(formation.GetComponent<BoxCollider>().enabled);
				// Showing the features does not confirm them on the server; only the click on the
				// feature item below does that.
				Assert.Empty(p.Unlocked);

				FeatureItem shopItem = Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(FeatureItem)), f => ((FeatureItem)f).desp.text == ResourcePack.Strings[5003]) as FeatureItem;
				GameHost.Game.Click(shopItem.gameObject);
				Assert.True(game.RunUntil(() => p.Unlocked.Count == 3));
				Assert.True(game.UnderBar.m_CommonPanel[(int)BtnType.ShangCheng].gameObject.activeInHierarchy);
			}
		}

		[Fact]
		public void TheGameComesBackToTheHomeSceneOnThePanelItNames()
		{
			using (GameHost.Game game = GameHost.Game.LoggedIn())
			{
				// Leaves the home scene; the second call comes back and names Zhengrong as the
				// panel to open.
				game.DB.F_ChangeScence("Shop", BtnType.ShouYe);
				Assert.True(game.RunUntil(() => Application.loadedLevelName == "Shop"));
				game.DB.F_ChangeScence("XianFu_XT", BtnType.Zhengrong);
				Assert.True(game.RunUntil(() => Application.loadedLevelName == "XianFu_XT"));
				game.Settle();
				Assert.True(game.UnderBar.m_CommonPanel[(int)BtnType.Zhengrong].gameObject.activeInHierarchy);
				Assert.False(game.UnderBar.m_CommonPanel[(int)BtnType.ShouYe].gameObject.activeInHierarchy);
				// bg[3] is the Zhengrong button's highlight, going by the order of the bar loop
				// above.
				Assert.Equal("Xianfu_bianse", game.UnderBar.bg[3].GetComponent<UISprite>().spriteName);
			}
		}
	}
}
