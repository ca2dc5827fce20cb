/*
 * Plays the challenge map through the game's UI against game.Server, with Host as the short name
 * for GameHost.Game. OpenMap switches the home scene to the map and waits for its scene buttons
 * and the first scene's cooldown. Friends adds befriended players on the server and loads them
 * into FriendDB, and Scene and Point find buttons by object name. The tests check the scene texts
 * and level gate, point lives and wave order after fights alone or with friends, the five-friend
 * cap, and resetting a scene whose wait is over; the server's Player.Challenge records confirm
 * what was sent.
 */
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;
using Host = GameHost.Game;

namespace Game.Tests
{
	/// <summary>The challenge map (ChuangGuan): scenes and their reset, the waves of points, the fight with friends.</summary>
	[Collection("game")]
	public class ChallengeTests
	{
		[Fact]
		public void TwoFriendsHelpBeatTheBossAndTheNextWaveOpens()
		{
			using (Host game = Host.LoggedIn())
			{
				// Friends are made before the map opens so that the friend picker can list them.
				Player me = Friends(game, 2);
				ChuangGuanView view = OpenMap(game);
				CheckPointBtnGrp first = Scene(view, 1), second = Scene(view, 2);
				Assert.Equal("青云山门", first.PtName.text);
				Assert.True(game.RunPaced(() => first.PtDesc.text.StartsWith("重置倒计时\n00:59:"), 3));	// an hour before the scene may be reset
				// Scene 2 shows its level requirement in place of a countdown.
				Assert.Equal("需要等级10", second.PtDesc.text);

				Host.Click(first.gameObject);
				Assert.Equal(new[] { "第一波", "第二波" }, view.PointPanel.GetComponentsInChildren<PointTabBtnGrp>().Select(t => t.PointLab.text));
				// Point 102 is the wave's boss and stays locked while 101 lives.
				Assert.Equal("先击败本波的小怪", Point(view, 102).MonsertState.text);
				Host.Click(Point(view, 101).gameObject);
				Host.Click(view.FightPanel.transform.Find("MonsterAlert/SelectFriend").gameObject);
				SelectFriendItem[] friends = view.FriendPanel.GetComponentsInChildren<SelectFriendItem>();
				Host.Click(friends[0].gameObject);
				Host.Click(friends[1].gameObject);
				// The label counts the picked friends out of a cap of 5.
				Assert.Equal("已选好友:2/5", view.FriendPanel.friendList.FriendNumLab.text);
				Host.Click(view.FriendPanel.transform.Find("Ok").gameObject);
				Host.Click(view.FightPanel.transform.Find("MonsterAlert/Attack").gameObject);	// one hit and two from the friends: 2 lives gone
				game.Frames(1);

				PointMonstBtn monster = Point(view, 101);
				// With no lives left, the point's health fill is hidden and its bar switches to
				// the _02 sprite.
				Assert.False(monster.XueLiangFont.enabled);
				Assert.Equal("UI_ChuanGuang_XT_samll_xuetiao_02", monster.XueLiangBack.spriteName);
				Assert.Equal("", Point(view, 102).MonsertState.text);	// the boss may be fought now
				Host.Click(Point(view, 102).gameObject);
				Host.Click(view.FightPanel.transform.Find("attackAlert/Attack").gameObject);	// the same friends: its 3 lives
				game.Frames(1);

				Assert.Equal(new[] { true, false }, view.PointPanel.GetComponentsInChildren<PointTabBtnGrp>().Select(t => t.FontImg.enabled));
				// The next wave's point 103 is present and the beaten 101 is removed.
				Assert.NotNull(view.PointPanel.transform.Find("MonstBtn103"));
				Assert.Null(view.PointPanel.transform.Find("MonstBtn101"));
				// Each fight is recorded as the point id, a colon, and the friend ids joined by
				// commas.
				Assert.Equal(new[] { "101:friend00,friend01", "102:friend00,friend01" }, me.Challenge.Fights);
				// 1080 gold is the starting 1000 plus 80 from the two fights.
				Assert.Equal(new[] { 1080, 20 }, new[] { me.Gold, me.Exp });
			}
		}

		[Fact]
		public void APointRestsAfterAFightItSurvivesAndTheBossWaitsForItsWave()
		{
			using (Host game = Host.LoggedIn())
			{
				Player me = game.Server.World.Find("hero2026");
				ChuangGuanView view = OpenMap(game);
				Host.Click(Scene(view, 2).gameObject);	// level 10 needed
				// Too low a level keeps the point panel closed and shows the tip instead.
				Assert.False(view.PointPanel.gameObject.activeInHierarchy);
				Assert.Equal("等级不足", Host.TipText());

				Host.Click(Scene(view, 1).gameObject);
				Host.Click(Point(view, 102).gameObject);	// the boss before the rest of its wave: a word, no fight
				Assert.NotNull(Point(view, 102).transform.Find("popTip"));
				// A refused click leaves the fight panel closed and only adds the tip bubble.
				Assert.False(view.FightPanel.gameObject.activeInHierarchy);

				Host.Click(Point(view, 101).gameObject);
				Host.Click(view.FightPanel.transform.Find("MonsterAlert/Attack").gameObject);	// alone: one life of two
				game.Frames(1);
				PointMonstBtn monster = Point(view, 101);
				// Fighting alone takes one of the two lives, which leaves the fill at 0.5.
				Assert.Equal(0.5f, monster.XueLiangFont.fillAmount);
				Assert.StartsWith("00:0", monster.MonsertState.text);	// resting five minutes
				Host.Click(monster.gameObject);
				Assert.NotNull(monster.transform.Find("popTip"));
				Assert.False(view.FightPanel.gameObject.activeInHierarchy);
				// Nothing after the colon means no friends fought, and the refused clicks added no
				// entry.
				Assert.Equal(new[] { "101:" }, me.Challenge.Fights);
			}
		}

		[Fact]
		public void FriendsPickedForAFightStopAtFive()
		{
			using (Host game = Host.LoggedIn())
			{
				Friends(game, 6);
				ChuangGuanView view = OpenMap(game);
				Host.Click(Scene(view, 1).gameObject);
				Host.Click(Point(view, 101).gameObject);
				Host.Click(view.FightPanel.transform.Find("MonsterAlert/SelectFriend").gameObject);
				SelectFriendItem[] friends = view.FriendPanel.GetComponentsInChildren<SelectFriendItem>();
				// All six are clicked in order; the sixth is not ticked because five is the cap.
				foreach (SelectFriendItem f in friends) Host.Click(f.gameObject);
				Assert.Equal("已选好友:5/5", view.FriendPanel.friendList.FriendNumLab.text);
				Assert.Equal(new[] { true, true, true, true, true, false }, friends.Select(f => f.checkImg.enabled));
			}
		}

		[Fact]
		public void ASceneWhoseWaitIsOverAsksToBeResetAndTheResetRevivesItsPoints()
		{
			using (Host game = Host.LoggedIn())
			{
				Player me = game.Server.World.Find("hero2026");
				me.Challenge.Life[101] = 0;	// fought before; the hour of the scene is over
				me.Challenge.SceneReset[1] = System.DateTime.UtcNow;
				ChuangGuanView view = OpenMap(game);
				CheckPointBtnGrp scene = Scene(view, 1);
				// The countdown is polled until it reads all zeros.
				Assert.True(game.RunPaced(() => scene.PtDesc.text == "重置倒计时\n00:00:00", 3));
				Host.Click(scene.gameObject);
				// The reset alert is found anywhere in the scene, and the point panel stays closed
				// until the alert is answered.
				RefreshAlert alert = Object.FindObjectOfType(typeof(RefreshAlert)) as RefreshAlert;
				Assert.Equal("重置场景", alert.titleLab.text);
				Assert.False(view.PointPanel.gameObject.activeInHierarchy);

				Host.Click(alert.transform.Find("Left").gameObject);	// reset
				// The reset opens the points, revives 101 at full health and clears the server's
				// stored lives.
				Assert.True(view.PointPanel.gameObject.activeInHierarchy);
				Assert.True(Point(view, 101).XueLiangFont.enabled);
				Assert.Equal(1f, Point(view, 101).XueLiangFont.fillAmount);
				Assert.Empty(me.Challenge.Life);
			}
		}

		/// <summary>Friends of the player, as the friend screen would have loaded them (FriendDB).</summary>
		static Player Friends(Host game, int count)
		{
			Player me = game.Server.World.Find("hero2026");
			// The ids run friend00, friend01 and so on, which are the ids the recorded fights
			// list.
			for (int i = 0; i < count; i++) game.Server.World.MakeFriends(me, game.Server.World.AddPlayer("friend0" + i, "好友" + i, 3));
			game.DB.m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendList);
			// The friend list is answered asynchronously, so the count is polled until every new
			// friend is loaded.
			Assert.True(game.RunUntil(() => game.DB.m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendListType).Count == count));
			return me;
		}

		/// <summary>The map as the bottom bar's ChuanGuan opens it (DBManager.F_ChangeStats), its scenes' state asked.</summary>
		static ChuangGuanView OpenMap(Host game)
		{
			game.DB.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Chuanguan);
			ChuangGuanView view = null;
			// The view is assigned inside the condition so that the found map is kept; the wait
			// also needs scene 2's button and a cooldown for scene 1 other than -1.
			Assert.True(game.RunUntil(() => (view = Object.FindObjectOfType(typeof(ChuangGuanView)) as ChuangGuanView) != null && Scene(view, 2) != null
				&& game.DB.m_checkDB.F_GetScenceCoolTime(1) != -1));
			return view;
		}

		static CheckPointBtnGrp Scene(ChuangGuanView view, int id)
		{
			Transform t = view.MapPanel.transform.Find("PointBtn" + id);
			// Returns null while the button is not built yet, so OpenMap can poll it.
			return t != null ? t.GetComponent<CheckPointBtnGrp>() : null;
		}

		static PointMonstBtn Point(ChuangGuanView view, int id)
		{
			// First throws when no point of that id is shown, so absence is checked with
			// transform.Find instead.
			return view.PointPanel.GetComponentsInChildren<PointMonstBtn>().First(p => p.name == "MonstBtn" + id);
		}
	}
}
