/*
 * Opens the rankings from the home scene and reads the TopItem rows in screen order, with three
 * extra players added to GameWorld so that each list has a known order. PanelSteps does the clicks
 * and the single-instance lookups. The tests check the row text and sprites, a player's detail and
 * formation, a list's reward table and the friend invite.
 */
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;
using BtnType = UnderBarNew_BtnMgr.showBtn_type;
using Host = GameHost.Game;

namespace Game.Tests
{
	[Collection("game")]
	public class RankingTests
	{
		/// <summary>
		/// Sorting by negative local y puts the highest row first, which is rank order on screen.
		/// </summary>
		static TopItem[] Items() { return PanelSteps.All<TopItem>().OrderBy(t => -t.transform.localPosition.y).ToArray(); }

		/// <summary>Three players besides the new one: 甲 richest and 丙 highest.</summary>
		static GameWorld Players(Host game)
		{
			GameWorld w = game.Server.World;
			// The arguments after the name are the level and the gold that the two lists sort by,
			// for example 甲 at level 30 with 9000 gold.
			w.AddPlayer("a1", "甲", 30, 9000);
			w.AddPlayer("a2", "乙", 20, 7000);
			w.AddPlayer("a3", "丙", 40, 3000);
			return w;
		}

		[Fact]
		public void RankingsListPlayersInOrderWithTheTopThreeSpritesAndShowAPlayersFormation()
		{
			using (Host game = Host.LoggedIn())
			{
				Players(game);
				// The bottom bar's "more" rankings button (UnderBarNew_BtnAdderMgr.F_Click_PaiHangBang).
				PanelSteps.Click(game, game.UnderBar.transform.Find("More/Layer/F_Click_PaiHangBang").gameObject);
				TopItem[] items = Items();
				// The default list sorts by gold, so the new player with 1000 comes last, after
				// the three.
				Assert.Equal(new[] { "甲 9000", "乙 7000", "丙 3000", game.DB.m_LoginDB.F_GetLoginValue().m_strName + " 1000" }, items.Select(t => t.NickName.text + " " + t.Content.text));
				// Only the top three rows show the place sprite; a row without it yields an empty
				// string here, which fails the check.
				Assert.Equal(new[] { "No1", "No2", "No3" }, items.Take(3).Select(t => t.spr_BitsOnly_GYJ.enabled ? t.spr_BitsOnly_GYJ.spriteName : ""));
				// From place four on, the row uses the plain digit sprite instead.
				Assert.True(items[3].spr_BitsOnly.enabled && !items[3].spr_BitsOnly_GYJ.enabled);
				Assert.Equal("4", items[3].spr_BitsOnly.spriteName);

				PanelSteps.Click(game, PanelSteps.One<TopTitleListMgr>().LvBtn.gameObject);
				// The level list reorders the rows by level: 40, 30, 20.
				Assert.Equal(new[] { "丙 40", "甲 30", "乙 20" }, Items().Take(3).Select(t => t.NickName.text + " " + t.Content.text));
				Assert.Equal("等级", Items()[0].ContentTitle.text);

				// Opens the detail for 丙, the first row of the level list.
				PanelSteps.Click(game, Items()[0].gameObject);
				Top_MainUI_DetailManager detail = PanelSteps.One<Top_MainUI_DetailManager>();
				Assert.Equal("丙", detail.nickName.text);
				PanelSteps.Click(game, detail, "LookOver");
				Assert.Equal(GameWorld.CardConfigs[60127].Name, PanelSteps.One<Friend_MainUI_FormationIconManager>().n_LableName.text);
				Friend_MainUI_Formation_TopBarManager top = PanelSteps.One<Friend_MainUI_Formation_TopBarManager>();
				// The formation count and the attack range are read together as one string.
				Assert.Equal("1 10-20", top.n_LableFormationCount.text + " " + top.n_LableATKCount.text);
			}
		}

		[Fact]
		public void TheScoreAndSilverListsShowTheRewardsByPlace()
		{
			using (Host game = Host.LoggedIn())
			{
				PanelSteps.Open(game, BtnType.Paihanbang);
				TopReception list = PanelSteps.One<TopReception>();
				PanelSteps.Click(game, PanelSteps.One<TopTitleListMgr>().AtkBtn.gameObject);
				// The attack list has no reward button in its description area.
				Assert.Null(list.TopDespParent.GetComponentInChildren<UIButtonMessage>());

				PanelSteps.Click(game, PanelSteps.One<TopTitleListMgr>().ScoreBtn.gameObject);
				PanelSteps.Click(game, list.TopDespParent.GetComponentInChildren<UIButtonMessage>().gameObject);
				TopRewardCard[] rewards = PanelSteps.All<TopRewardCard>().OrderBy(c => -c.transform.localPosition.y).ToArray();
				// Sorting the rows top-down gives the places in order, each with its two reward
				// amounts.
				Assert.Equal(new[] { "第 1 名 100 5000", "第 2-3 名 50 3000", "第 4-10 名 20 1000" }, rewards.Select(c => c.topIndexLabel.text + " " + c.moneyLabel.text + " " + c.goldLabel.text));
				Assert.True(rewards[0].RewardPanels[0].activeSelf);
				Assert.False(rewards[1].RewardPanels[0].activeSelf);
				// Viewing the rewards leaves the player's gold unchanged at 1000.
				Assert.Equal(1000, game.DB.m_PlayerDB.F_getPlayerGold());
			}
		}

		[Fact]
		public void AnInviteFromTheRankingsReachesAStrangerOnceAndIsNotOfferedForFriendsOrOneself()
		{
			using (Host game = Host.LoggedIn())
			{
				GameWorld w = Players(game);
				Player me = w.Find("hero2026");
				w.MakeFriends(me, w.Find("a2"));
				PanelSteps.Open(game, BtnType.Paihanbang);
				// Invites the top row, 甲, twice, and both clicks show the sent tip.
				for (int i = 0; i < 2; i++)
				{
					PanelSteps.Click(game, Items()[0].gameObject);
					Top_MainUI_DetailManager detail = PanelSteps.One<Top_MainUI_DetailManager>();
					Assert.True(detail.InviteFriendMgr.activeSelf);
					PanelSteps.Click(game, detail.InviteFriendMgr.GetComponentInChildren<UIButtonMessage>().gameObject);
					Assert.Equal("好友邀请已发送", Host.TipText());
				}
				// Only one invite mail (type 4) reaches 甲 from the player, despite the two clicks.
				Assert.Equal(me, w.Find("a1").Mails.Single(m => m.Type == 4).From);

				// Row 1 is 乙, who is already a friend, so no invite is offered.
				PanelSteps.Click(game, Items()[1].gameObject);
				Assert.False(PanelSteps.One<Top_MainUI_DetailManager>().InviteFriendMgr.activeSelf);
				PanelSteps.Click(game, PanelSteps.One<Top_MainUI_DetailManager>(), "Close");
				// Row 3 is the player; the detail is closed first so that the next click opens a
				// fresh one.
				PanelSteps.Click(game, Items()[3].gameObject);
				Assert.False(PanelSteps.One<Top_MainUI_DetailManager>().InviteFriendMgr.activeSelf);
			}
		}
	}
}
