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
		static UILabel Label(GameObject root, string path) { return root.transform.Find(path).GetComponent<UILabel>(); }

		static GameObject BarButton(GameHost.Game game, string click) { return game.UnderBar.transform.Find(click).gameObject; }

		[Fact]
		public void HomeShowsThePlayerAndTheNewsAndTheBarSwitchesPanels()
		{
			using (GameHost.Game game = GameHost.Game.LoggedIn())
			{
				Player p = game.Server.World.Find("hero2026");
				GameObject info = game.HomeCommonUI;
				Assert.Equal(p.Nickname, Label(info, "PlayerInfo/NickName").text);
				Assert.Equal("1", Label(info, "PlayerInfo/Level").text);
				Assert.Equal("1000", Label(info, "PlayerInfo/Gold").text);
				Assert.Equal("100 / 100", Label(info, "PlayerInfo/HpBar").text);
				Assert.Equal("0 / 100", Label(info, "PlayerInfo/ExpBarFont").text);
				Assert.Equal(game.Server.World.News[0].Value, Label(info, "GuangBo/Text").text);
				UIShouYeMgr home = (UIShouYeMgr)game.UnderBar.m_CommonPanel[(int)BtnType.ShouYe];
				Assert.Equal("第 1 关", home.m_LevelIndexLabel.text);
				Assert.Equal("第一章", home.ChapterNum.text);

				string[] clicks = { "F_Click_XianFuBtn", "F_Click_Qianghuan", "F_Click_Taofa", "F_Click_Zhengrong", "F_Click_ShangCheng" };
				BtnType[] shows = { BtnType.XianFu, BtnType.Qianghuan, BtnType.Taofa, BtnType.Zhengrong, BtnType.ShangCheng };
				for (int i = 0; i < clicks.Length; i++)
				{
					GameHost.Game.Click(BarButton(game, clicks[i]));
					MonoBehaviour panel = game.UnderBar.m_CommonPanel[(int)shows[i]];
					Assert.True(game.RunUntil(() => panel.gameObject.activeInHierarchy, 300), clicks[i]);
					Assert.Equal("Xianfu_bianse", game.UnderBar.bg[i].GetComponent<UISprite>().spriteName);
					Assert.True(game.UnderBar.GreedLight[i].GetComponent<UISprite>().enabled);
					Assert.False(home.gameObject.activeInHierarchy);
				}
				Assert.Equal("XianFu_XT", Application.loadedLevelName);
			}
		}
	}
}
