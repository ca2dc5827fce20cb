/*
 * Drives the friend and message panels of a logged-in game through clicks, then checks both the
 * labels the panels show and the players, friends and mails of the server's world. Each test seeds
 * the world with GameWorld calls before it opens a panel. PanelSteps finds components by type,
 * clicks them and waits for the game to settle after every click or panel change, so each
 * assertion sees the state that step left. All tests sit in the "game" collection, so xunit runs
 * them one at a time.
 */
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;
using BtnType = UnderBarNew_BtnMgr.showBtn_type;
using Host = GameHost.Game;

namespace Game.Tests
{
	/// <summary>Steps the friend, ranking and task tests share.</summary>
	static class PanelSteps
	{
		/// <summary>
		/// Only active objects of loaded scenes are found, so a closed window's components drop out
		/// of the result.
		/// </summary>
		public static T[] All<T>() where T : Object { return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		/// <summary>
		/// Single throws on zero or on several matches, so every call also asserts that exactly one
		/// such object is open.
		/// </summary>
		public static T One<T>() where T : Object { return All<T>().Single(); }

		/// <summary>
		/// Fails the test at once when Settle returns false.
		/// </summary>
		public static void Settle(Host game) { Assert.True(game.Settle()); }

		public static void Click(Host game, GameObject button)
		{
			Host.Click(button);
			// Settling after the click lets the panel react before the caller's next lookup or
			// assertion.
			Settle(game);
		}

		/// <summary>
		/// Transform.Find returns null for a missing child, so a wrong child name ends in a
		/// NullReferenceException here.
		/// </summary>
		public static void Click(Host game, Component button, string child) { Click(game, button.transform.Find(child).gameObject); }

		/// <summary>A panel of the home scene, as the bar adder's buttons open it.</summary>
		public static void Open(Host game, BtnType panel)
		{
			game.DB.F_ChangeStats(panel);
			Settle(game);
		}
	}

	[Collection("game")]
	public class FriendTests
	{
		/// <summary>
		/// Lists the friend cells top to bottom, as "name level" strings; negating y sorts the
		/// highest cell first.
		/// </summary>
		static string[] Friends() { return PanelSteps.All<Friend_ListCell_TitleManager>().OrderBy(t => -t.transform.parent.localPosition.y).Select(t => t.n_LableName.text + " " + t.n_LableLevel.text).ToArray(); }

		static void Tab(Host game, Friend_MainUIPanelManager.Friend_MainUIType type)
		{
			// Single with the predicate requires exactly one top-bar checkbox for the tab.
			PanelSteps.Click(game, PanelSteps.All<Friend_BG_TopBar_CheckBox>().Single(c => c.n_UIType == type).gameObject);
		}

		[Fact]
		public void FriendsShowAndAFriendsWindowShowsTheFormationSendsAMessageAndDeletes()
		{
			using (Host game = Host.LoggedIn())
			{
				GameWorld w = game.Server.World;
				Player me = w.Find("hero2026"), li = w.AddPlayer("li01", "李逍遥", 12);
				w.MakeFriends(me, li);
				w.MakeFriends(me, w.AddPlayer("zhao02", "赵灵儿", 9));
				PanelSteps.Open(game, BtnType.Friend);
				// Both friends are listed with the levels they were added with, 12 and 9.
				Assert.Equal(new[] { "李逍遥 12", "赵灵儿 9" }, Friends());
				Assert.Equal("好友: 2/20", PanelSteps.One<Friend_BG_TopBar_Manager>().n_LableTips.text);

				PanelSteps.Click(game, PanelSteps.All<Friend_ListCell_Button>().First().gameObject);
				Friend_MainUI_DetailManager detail = PanelSteps.One<Friend_MainUI_DetailManager>();
				Assert.Equal("李逍遥", detail.nickName.text);
				PanelSteps.Click(game, detail, "LookOver");
				Friend_MainUI_FormationIconManager icon = PanelSteps.One<Friend_MainUI_FormationIconManager>();
				// The formation icon shows card 60127's configured name with the ATK text "10-20".
				Assert.Equal(GameWorld.CardConfigs[60127].Name + " 10-20", icon.n_LableName.text + " " + icon.n_LableATK.text);
				PanelSteps.Click(game, icon.n_ButtonManager.gameObject);
				Assert.Equal("1", PanelSteps.One<CardDetail_InfoPanelManager>().n_CardLevelLable.text);
				// The third panel is closed first, then the formation panel under it.
				PanelSteps.Click(game, PanelSteps.One<Friend_MainUI_Formation_ThirdPanelManager>(), "Close");
				PanelSteps.Click(game, PanelSteps.One<Friend_MainUI_Formation_Manager>(), "Close");

				PanelSteps.Click(game, detail, "SendMessage");
				Friend_MainUI_SendMessage_ButtonManager send = PanelSteps.One<Friend_MainUI_SendMessage_ButtonManager>();
				// Pressing OK with nothing typed only shows the tip; no mail is sent yet.
				PanelSteps.Click(game, send, "OK");
				Assert.Equal("请输入消息内容", Host.TipText());
				Host.Type(send.n_InputMessage.gameObject, "明天一起讨伐");
				PanelSteps.Click(game, send, "OK");
				// Single also asserts that exactly one such type-2 mail reached li.
				Assert.Equal("明天一起讨伐", li.Mails.Single(m => m.Type == 2 && m.From == me).Text);
				// Sending the message closes the friend's window.
				Assert.Empty(PanelSteps.All<Friend_MainUI_DetailManager>());

				PanelSteps.Click(game, PanelSteps.All<Friend_ListCell_Button>().First().gameObject);
				PanelSteps.Click(game, PanelSteps.One<Friend_MainUI_DetailManager>(), "Delete");
				PanelSteps.Click(game, PanelSteps.One<Friend_MainUI_DeleteFriend_ButtonManager>(), "OK");
				Assert.Equal(new[] { "赵灵儿 9" }, Friends());
				Assert.Equal("好友: 1/20", PanelSteps.One<Friend_BG_TopBar_Manager>().n_LableTips.text);
				// The delete removes the friendship on li's side of the world too.
				Assert.DoesNotContain(me, li.Friends);
			}
		}

		[Fact]
		public void ASearchFindsPlayersByNameAndAnInviteSendsThemOneRequest()
		{
			using (Host game = Host.LoggedIn())
			{
				GameWorld w = game.Server.World;
				Player me = w.Find("hero2026"), wang = w.AddPlayer("wang03", "王小虎", 5);
				w.AddPlayer("li01", "李逍遥", 12);
				PanelSteps.Open(game, BtnType.Friend);
				PanelSteps.Click(game, PanelSteps.One<Friend_BG_TopBar_Button>().gameObject);
				// The add-friend list starts with two candidates, so the searching player is not
				// among them.
				Assert.Equal(2, PanelSteps.All<Friend_ListCell_InviteFriend_TitleManager>().Length);

				Friend_BG_TopBar_AddFriend_SearchButton search = PanelSteps.One<Friend_BG_TopBar_AddFriend_SearchButton>();
				Host.Type(search.n_InputSearch, "王");
				PanelSteps.Click(game, search.gameObject);
				Assert.Equal("王小虎", PanelSteps.One<Friend_ListCell_InviteFriend_TitleManager>().n_LableName.text);
				for (int i = 0; i < 2; i++)
				{
					PanelSteps.Click(game, PanelSteps.One<Friend_ListCell_InviteFriend_Button>().gameObject);
					PanelSteps.Click(game, PanelSteps.One<Friend_MainUI_InviteFriendManager>(), "Invite");
				}
				Assert.Equal("好友邀请已发送", Host.TipText());
				Assert.Equal(me, wang.Mails.Single(m => m.Type == 4).From);

				// an empty name finds no one; the game shows no tip of its own for it
				Host.Type(search.n_InputSearch, "");
				PanelSteps.Click(game, search.gameObject);
				Assert.Empty(PanelSteps.All<Friend_ListCell_InviteFriend_TitleManager>());
			}
		}

		[Fact]
		public void AcceptingARequestAddsTheFriendUnlessAlreadyAFriendOrTheListIsFull()
		{
			using (Host game = Host.LoggedIn())
			{
				GameWorld w = game.Server.World;
				Player me = w.Find("hero2026"), li = w.AddPlayer("li01", "李逍遥", 12), wang = w.AddPlayer("wang03", "王小虎", 5);
				w.MakeFriends(me, li);
				// Send takes the recipient first, then the mail type, the sender and the text, so
				// both mails go to me.
				w.Send(me, 4, li, li.Nickname);
				w.Send(me, 4, wang, wang.Nickname);
				PanelSteps.Open(game, BtnType.Friend);
				Tab(game, Friend_MainUIPanelManager.Friend_MainUIType.MessageUI);
				// The accept buttons are ordered top to bottom, like Friends(); accept[0] belongs
				// to 王小虎, so accept[1] is li's request.
				Friend_MessageListCell_ItemButton_System[] accept = PanelSteps.All<Friend_MessageListCell_ItemButton_System>().OrderBy(b => -b.transform.parent.localPosition.y).ToArray();
				Assert.Equal("王小虎", accept[0].transform.parent.GetComponentInChildren<Friend_MessageListCell_ItemLableManager_System>().n_LableText.text);

				PanelSteps.Click(game, accept[1].gameObject);
				// li is already a friend, so accepting his request gives the pack's string 204 and
				// adds no one.
				Assert.Equal(GameServerStandIn.ResourcePack.FriendsRankingsTasksStrings[204], Host.TipText());
				PanelSteps.Click(game, accept[0].gameObject);
				Assert.Equal(GameServerStandIn.ResourcePack.FriendsRankingsTasksStrings[209], Host.TipText());
				Assert.Contains(wang, me.Friends);
				// The client's own friend list also holds two entries: li and 王小虎.
				Assert.Equal(2, game.DB.m_FriendDB.FriendListDataArr.Count);

				// Fills the list up to GameWorld.FriendLimit with new players.
				for (int i = 0; me.Friends.Count < GameWorld.FriendLimit; i++) w.MakeFriends(me, w.AddPlayer("f" + i, "好友" + i));
				w.Send(me, 4, w.AddPlayer("zhao02", "赵灵儿", 9), "赵灵儿");
				// Switching tabs away and back rebuilds the message list, so the request just sent
				// appears.
				Tab(game, Friend_MainUIPanelManager.Friend_MainUIType.FriendUI);
				Tab(game, Friend_MainUIPanelManager.Friend_MainUIType.MessageUI);
				PanelSteps.Click(game, PanelSteps.All<Friend_MessageListCell_ItemButton_System>().OrderBy(b => -b.transform.parent.localPosition.y).First().gameObject);
				Assert.Equal(GameServerStandIn.ResourcePack.FriendsRankingsTasksStrings[206], Host.TipText());
				// The full list stays at the limit after the accept and its tip, string 206.
				Assert.Equal(GameWorld.FriendLimit, me.Friends.Count);
			}
		}

		[Fact]
		public void MessagesListByTypeAndTheUnreadCountFallsAsOneIsRead()
		{
			using (Host game = Host.LoggedIn())
			{
				GameWorld w = game.Server.World;
				Player me = w.Find("hero2026"), li = w.AddPlayer("li01", "李逍遥", 12);
				w.Send(me, 2, li, "在吗");
				w.Send(me, 5, null, "李逍遥升到了12级");
				w.Send(me, 3, li, "李逍遥打败了你");
				PanelSteps.Open(game, BtnType.Message);
				// Only the type-2 mail is listed as a reply, with its sender's name as the title.
				Assert.Equal("李逍遥 在吗", string.Join(" ", PanelSteps.All<Friend_MessageListCell_ItemLableManager_Reply>().Select(l => l.n_LableTitle.text + " " + l.n_LableDescription.text)));
				PanelSteps.Click(game, PanelSteps.One<MessageManager>(), "Fight");
				PanelSteps.Click(game, PanelSteps.One<Friend_MessageListCell_ItemButton_Revenge>().gameObject);
				Assert.Equal("1200", ((FriendNetDataType.FriendRevengeMessageData)game.DB.m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendRevengeType)[0]).n_WINGold);
				PanelSteps.Click(game, PanelSteps.One<MessageManager>(), "Friend");
				// The "Friend" tab lists no items for these mails.
				Assert.Empty(PanelSteps.All<Friend_ListItem>());
				PanelSteps.Click(game, PanelSteps.One<MessageManager>(), "All");
				Friend_ListItem news = PanelSteps.One<Friend_ListItem>();
				Assert.Equal("李逍遥升到了12级", news.GetComponentInChildren<Friend_MessageListCell_Item_System_LableManager>().n_LableDescription.text);
				// Pressing the news item's button reads it.
				PanelSteps.Click(game, news, "Button");

				PanelSteps.Open(game, BtnType.Friend);
				Tab(game, Friend_MainUIPanelManager.Friend_MainUIType.MessageUI);
				// The top bar's tip and the world agree on one mail still unread.
				Assert.Equal("1", PanelSteps.One<Friend_BG_TopBar_MessageTipsManager>().n_LableMessageTips.text);
				Assert.Equal(1, me.Mails.Count(m => !m.Read));
			}
		}

		[Fact]
		public void ASystemMessagesRewardIsGivenOnce()
		{
			using (Host game = Host.LoggedIn())
			{
				GameWorld w = game.Server.World;
				w.Send(w.Find("hero2026"), 1, null, "维护补偿", exp: 10, gold: 100, money: 5);
				PanelSteps.Open(game, BtnType.Message);
				Friend_ListItem item = PanelSteps.One<Friend_ListItem>();
				Assert.True(item.HasReward);
				// The reward board's second value is the mail's gold, 100.
				Assert.Equal("100", item.GetComponentInChildren<MsgCardDropDownBoard>().n_Value[1].text);
				PanelSteps.Click(game, item, "Button");
				// The first press only unfolds the item; the second press claims the reward.
				Assert.Equal("收起", item.btnLabel.text);
				PanelSteps.Click(game, item, "Button");
				// 1100 is the player's gold after the mail's 100 is added; cash rises by the
				// mail's 5.
				Assert.Equal(1100, game.DB.m_PlayerDB.F_getPlayerGold());
				Assert.Equal(5, game.DB.m_PlayerDB.F_getPlayerCash());

				// Opening another panel and then the messages again rebuilds the list from the
				// world, so HasReward is false and the gold stays at 1100.
				PanelSteps.Open(game, BtnType.Friend);
				PanelSteps.Open(game, BtnType.Message);
				Assert.False(PanelSteps.One<Friend_ListItem>().HasReward);
				Assert.Equal(1100, game.DB.m_PlayerDB.F_getPlayerGold());
			}
		}
	}
}
