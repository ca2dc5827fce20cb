/*
 * Plays story levels end to end against the in-process server: the chapter map and level list, the
 * helper and prop windows before a fight, the automatic battle, its win screen and rewards, and
 * the star chests. LoggedIn waits out the beginner guide, OpenChapter opens chapter 1's level list
 * and waits for its star total, and Level and Stars read a single level's cell. Tests write the
 * server's player record (stars, props, level, MP) before the client reads it, then compare client
 * labels with that record after each step. Fights run inside try/finally, so every BattleManager
 * is stopped even when an assert fails.
 */
using System.Diagnostics;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;
using Host = GameHost.Game;

namespace Game.Tests
{
	/// <summary>A story level: the chapter map, a level's helper and props, the auto battle, its rating and rewards, the star chests.</summary>
	[Collection("game")]
	public class StoryLevelTests
	{
		[Fact]
		public void FirstLevelWonWithAHelperAndAPropKeepsItsStarsAndGivesItsRewards()
		{
			using (Host game = LoggedIn())
			{
				Player me = game.Server.World.Find("hero2026");
				game.Server.World.MpRate = 0;	// the MP that the level spends, held from the clock's regeneration
				// Adds a second player so the helper window has exactly one entry.
				game.Server.World.AddPlayer("helper01", "张青云", 5);
				GuanQiaChoiceMgr list = OpenChapter(game);
				GuanQiaChoiceSonMgr first = Level(list, 1), second = Level(list, 2);
				// Level 1's name, energy cost of 5, and its number.
				Assert.Equal(new[] { "山门", "5", "1-1" }, new[] { first.Lbl_PointsName.text, first.LbI_Energy.text, first.Lbl_PointsNum.text });
				Assert.Equal(new[] { "后山", "120" }, new[] { second.Lbl_PointsName.text, second.LbI_Energy.text });
				// No stars before the level has been played.
				Assert.Equal(0, Stars(first));
				Assert.False(second.gameObject.activeSelf);	// opens once the first is won

				try
				{
					Host.Click(first.gameObject);
					// Waits for the helper panel's instance and for its one helper, the player
					// added above.
					Assert.True(game.RunUntil(() => FriendHelpPanel.getInstance() != null && FriendHelpPanel.getInstance().helperObjList.Count == 1));
					HelpPlayerInfo helper = FriendHelpPanel.getInstance().helperObjList[0].GetComponent<HelpPlayerInfo>();
					Assert.Equal("张青云", helper.nPlayerNameLabel.text);
					Host.Click(helper.gameObject);
					PropSelectDlg props = null;
					// The assignment inside the lambda keeps the dialog once it is found.
					Assert.True(game.RunUntil(() => (props = Object.FindObjectOfType(typeof(PropSelectDlg)) as PropSelectDlg) != null));
					// Settling lets the prop list fill before it is searched.
					game.Settle();
					// First throws if prop 89024 is not listed.
					FightPropDataItem ice = props.GetComponentsInChildren<FightPropDataItem>().First(p => p.GetPropID() == 89024);
					Host.Click(ice.gameObject);	// none owned: bought for 100 gold and picked
					// 1000 − 100 = 900, the gold left after the prop is bought.
					Assert.True(game.RunUntil(() => props.m_yinlianLabel.text == "900"));
					Assert.True(ice.GetActiveButton());
					Host.Click(props.transform.Find("Start").gameObject);

					KOBossEffectMgr ko = null;
					Assert.True(game.RunUntil(() => (ko = Object.FindObjectOfType(typeof(KOBossEffectMgr)) as KOBossEffectMgr) != null));
					Assert.Equal(3, ko.stars.Count(s => s.activeSelf));	// every unit of the player alive
					ResultUIMgr result = null;
					// Exp reaching 20 on the client shows that the server's reward reply has
					// landed, not just the win screen.
					Assert.True(game.RunUntil(() => (result = Object.FindObjectOfType(typeof(ResultUIMgr)) as ResultUIMgr) != null && game.DB.m_PlayerDB.F_getPlayerExp() == 20));
					Assert.True(result.m_WinPanel.activeSelf);
					Assert.Equal(new[] { "+130", "+20" }, new[] { result.m_GoldLabel.text, result.m_ExpLabel.text });	// silver 100 and 3 coins dropped
					// The chosen prop sets the fight's effect type.
					Assert.Equal(GameSoundManager.EM_FightEff.ice, game.DB.m_PlayerDB.F_getEffectType());
					Assert.Equal(3, me.Story.Stars[1]);
					// Gold 1000 − 100 + 130 = 1030. MP 100 − 5 = 95, with no regeneration while
					// MpRate is 0. The bought prop is spent, leaving 0.
					Assert.Equal(new[] { 1030, 20, 95, 0 }, new[] { me.Gold, me.Exp, me.Mp, me.Story.Props[89024] });
					Assert.Equal(new[] { "helper01" }, me.Story.HelpersUsed);
					Assert.Equal(new[] { 2, 1 }, new[] { me.Story.Drops[80001], me.Story.Drops[80002] });	// the cards two monsters and the boss dropped

					Host.Click(result.transform.Find("Back").gameObject);
					list = OpenChapter(game);
					// Reopening the list reads the stars back from the server.
					Assert.Equal(3, Stars(Level(list, 1)));
					Assert.True(Level(list, 2).gameObject.activeSelf);
					// The chapter total counts the 3 stars just won.
					Assert.Equal("3/15", game.StoryMap.chapterItemDict[1].starsLabel.text);
				}
				finally
				{
					// Stops every battle so none keeps running past the test, even when an assert
					// above fails.
					foreach (BattleManager b in Object.FindObjectsOfType(typeof(BattleManager))) b.StopBattle();
				}
			}
		}

		/// <summary>Level 2 at level 3 (energy 120, exp 290/300): its start spends the energy and the props chosen, its win (+30 exp) makes level 4.</summary>
		[Fact]
		public void AFightSpendsTheLevelsEnergyAndPropsAndItsWinRaisesThePlayersLevel()
		{
			using (Host game = LoggedIn())
			{
				Player me = game.Server.World.Find("hero2026");
				// These fields are written before logging in again, so the client's fresh fetch
				// carries them.
				me.Level = 3;
				me.Exp = 290;
				me.Mp = GameWorld.LimitMp(3);
				me.Story.Stars[1] = 3;
				me.Story.Props[89025] = me.Story.Props[89029] = 1;
				GuidePlayer.LogOutAndIn(game, "hero2026", "secret88");
				// Waits for the guide and its delayed call to go, and for the map to be closed
				// after the relogin.
				Assert.True(game.RunPaced(() => GameObject.Find("BeginnerGuide") == null && GameObject.Find("DelayDo") == null && !game.StoryMap.gameObject.activeInHierarchy, 3));
				me.Mp = me.MpSeen = 115;	// the world last wrote 115 a minute ago: 120 again by now, as the client's timer has it
				me.MpSince = System.DateTime.UtcNow.AddSeconds(-60);
				try
				{
					Host.Click(Level(OpenChapter(game), 2).gameObject);
					Assert.True(game.RunUntil(() => FriendHelpPanel.getInstance() != null && FriendHelpPanel.getInstance().gameObject.activeInHierarchy));
					Host.Click(FriendHelpPanel.getInstance().transform.Find("StartFight").gameObject);
					PropSelectDlg props = null;
					FightPropDataItem[] items = null;
					// Polls until both owned props are listed, each showing a count of one.
					Assert.True(game.RunUntil(() => (props = Object.FindObjectOfType(typeof(PropSelectDlg)) as PropSelectDlg) != null
						&& (items = props.GetComponentsInChildren<FightPropDataItem>().Where(p => p.GetPropID() == 89025 || p.GetPropID() == 89029).ToArray()).Count(p => p.m_NumLabel.text == "x1") == 2));
					// Clicking each owned prop picks it for the fight.
					foreach (FightPropDataItem item in items) Host.Click(item.gameObject);
					// Starting the watch before Start bounds how much MP can have come back since
					// the spend.
					Stopwatch watch = Stopwatch.StartNew();
					Host.Click(props.transform.Find("Start").gameObject);
					// Both props drop to 0 on the server once the fight starts.
					Assert.True(game.RunUntil(() => me.Story.Props[89025] + me.Story.Props[89029] == 0));
					Assert.InRange(me.Mp, 0, (int)(watch.Elapsed.TotalSeconds * game.Server.World.MpRate));	// the 120 spent, less what came back since

					Assert.True(game.RunUntil(() => Object.FindObjectOfType(typeof(ResultUIMgr)) != null && game.DB.m_PlayerDB.F_getPlayerLv() == 4));
					// 290 + 30 = 320 exp, which passes the 300 needed at level 3, giving level 4
					// with 320 − 300 = 20 left.
					Assert.Equal(new[] { 4, 20, 20 }, new[] { me.Level, me.Exp, game.DB.m_PlayerDB.F_getPlayerExp() });
				}
				finally
				{
					foreach (BattleManager b in Object.FindObjectsOfType(typeof(BattleManager))) b.StopBattle();
				}
			}
		}

		[Fact]
		public void LevelNeedingMoreEnergyThanThePlayerHasShowsTheAlertAndDoesNotStart()
		{
			using (Host game = LoggedIn())
			{
				game.Server.World.Find("hero2026").Story.Stars[1] = 2;	// the first level won: the second (120 energy) is open
				GuanQiaChoiceSonMgr second = Level(OpenChapter(game), 2);
				Assert.True(second.gameObject.activeSelf);
				Host.Click(second.gameObject);
				// Lets the click's handling finish before looking for the alert.
				game.Settle();
				GameObject alert = GameObject.Find("Alert_Homg_Pro_NotEnoughtPower");
				Assert.NotNull(alert);
				// The alert's text begins with the logged-in name.
				Assert.StartsWith(game.DB.m_LoginDB.F_GetLoginValue().m_strName + ", 你的精力不足", alert.GetComponent<NotEnoughtPowerAlert>().info.text);
				// No helper window is opened.
				Assert.Null(FriendHelpPanel.getInstance());
				// The request log is read under a lock on the list. No ENTER_HURDLES request was
				// sent, so the fight never started on the server.
				lock (game.Server.Requests) Assert.DoesNotContain("/game ENTER_HURDLES", game.Server.Requests);
			}
		}

		[Fact]
		public void TheMapShowsTheChaptersTheWorldHasOpen()
		{
			using (Host game = LoggedIn())
			{
				// Every chapter 1 level gets 3 stars on the server.
				foreach (StoryLevel l in GameWorld.StoryLevels) if (l.Chapter == 1) game.Server.World.Find("hero2026").Story.Stars[l.Id] = 3;
				Host.Click(game.StoryCEO.UIShouYe.transform.Find("Button_Choice").gameObject);
				var chapters = game.StoryMap.chapterItemDict;
				// Chapter 2 must be listed with its lock sprite hidden.
				Assert.True(game.RunUntil(() => chapters.ContainsKey(2) && !chapters[2].lockSprite.enabled), "chapter 2 open, as the world has it");
			}
		}

		[Fact]
		public void StarChestsOpenAtTheirStarCountAndEachIsTakenOnce()
		{
			using (Host game = LoggedIn())
			{
				Player me = game.Server.World.Find("hero2026");
				me.Story.Stars[1] = 3;
				GuanQiaChoiceMgr list = OpenChapter(game);
				// Level 1's 3 stars out of the chapter's 15.
				Assert.Equal("3/15", list.totalStarsFont.text);
				Assert.True(list.chestShine.enabled);
				Assert.Equal("1", list.rewardCountLb.text);	// 3 stars reach the first chest (2), not the second (4)

				Host.Click(list.transform.Find("Chest").gameObject);
				GuanQiaStarsRewardSon[] chests = list.rewardsBoard.GetComponent<GuanQiaStarsRewardMgr>().RewardGroupList.ToArray();
				// Waits until the first chest shows it can be received.
				Assert.True(game.RunUntil(() => chests[0].statusLabel.text == "领取"));
				// The second chest, which needs 4 stars, shows it is not yet reached.
				Assert.Equal("未达成", chests[1].statusLabel.text);
				Host.Click(chests[0].transform.Find("Receive").gameObject);
				// 1000 + 100 = 1100, the first chest's gold.
				Assert.True(game.RunUntil(() => game.DB.m_PlayerDB.F_getPlayerGold() == 1100));
				// After receiving, the first chest's label changes to show it has been taken.
				Assert.True(game.RunUntil(() => chests[0].statusLabel.text == "已领取"));
				Assert.Equal(1100, me.Gold);

				list = OpenChapter(game);
				Assert.False(list.chestShine.enabled);	// the server keeps the chest taken
			}
		}

		[Fact]
		public void RatingComesFromTheShareOfThePlayersUnitsAlive()
		{
			using (Host game = LoggedIn())
			{
				// The win screen reads its star thresholds from the current obstacle.
				game.DB.m_ConfigDB.m_StoryObstacleConfigDB.F_SetCurrentObstacleId(1);	// stars: 2 from 50%, 3 from 100%
				game.DB.m_BattleDB.curScene = BattleDB.SceneType.Faery;
				// Each case is units alive, units in all, and expected stars: 4/4 = 100% gives 3,
				// 2/4 = 50% gives 2, 1/4 = 25% gives 1.
				foreach (int[] c in new[] { new[] { 4, 4, 3 }, new[] { 2, 4, 2 }, new[] { 1, 4, 1 } })
				{
					// A fresh battle UI for each case, so no stars carry over from the previous
					// one.
					GameObject ui = InstantiateTool.InstantiateByPrefab(Resources.Load("BattleView/BattleUIPanel"), game.StoryCEO.transform.parent, Vector3.one, Vector3.zero);
					game.Frames(1);
					BattleUI battle = ui.GetComponent<BattleUI>();
					battle.ShowFormationSurviveCountLabel(c[0], c[1], 0, 3);
					battle.ShowWinResultUI();
					Assert.Equal(c[2], ui.GetComponentInChildren<KOBossEffectMgr>().stars.Count(s => s.activeSelf));
					// Removes the panel at once, before the next case creates its own.
					Object.DestroyImmediate(ui);
				}
			}
		}

		/// <summary>Logged in, once the beginner guide has found the player past it and is gone (with its delayed call).</summary>
		static Host LoggedIn()
		{
			Host game = Host.LoggedIn();
			Assert.True(game.RunPaced(() => GameObject.Find("BeginnerGuide") == null && GameObject.Find("DelayDo") == null, 3));
			return game;
		}

		/// <summary>From the story's home: the map (Button_Choice), then chapter 1's level list, as the server has it.</summary>
		static GuanQiaChoiceMgr OpenChapter(Host game)
		{
			// Clicks the map button only when the map is not already showing.
			if (!game.StoryMap.gameObject.activeInHierarchy) Host.Click(game.StoryCEO.UIShouYe.transform.Find("Button_Choice").gameObject);
			Assert.True(game.RunUntil(() => game.StoryMap.chapterItemDict.ContainsKey(1)));
			Host.Click(game.StoryMap.chapterItemDict[1].gameObject);
			// The level list is reached through the chapter item's static instance.
			GuanQiaChoiceMgr list = FairyChapterItem.chapterActivityInstance.GetComponent<GuanQiaChoiceMgr>();
			Assert.True(game.RunPaced(() => list.totalStarsFont.text.Length > 0, 3));	// levels and chests answered (the chests 0.1 s after)
			return list;
		}

		/// <summary>
		/// The son list is indexed by the level id itself, so level 1 is entry 1.
		/// </summary>
		static GuanQiaChoiceSonMgr Level(GuanQiaChoiceMgr list, int id) { return list.GetSonList()[id].GetComponent<GuanQiaChoiceSonMgr>(); }

		/// <summary>
		/// A level's stars are its enabled star sprites.
		/// </summary>
		static int Stars(GuanQiaChoiceSonMgr level) { return level.Stars.Count(s => s.enabled); }
	}
}
