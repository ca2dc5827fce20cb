/*
 * Checks the task and activity panels opened from the bottom bar, and the gift-code box inside the
 * activity panel, against the server's player record. Rows returns the shown task rows ordered
 * from top to bottom, so row indexes follow what is on screen. Awards are claimed through their
 * windows, and both the client's getters and the server record are checked afterwards.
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
	public class TaskTests
	{
		/// <summary>
		/// Sorting on negative local y puts the topmost row first.
		/// </summary>
		static TaskItem[] Rows() { return PanelSteps.All<TaskItem>().OrderBy(t => -t.transform.localPosition.y).ToArray(); }

		static string Text(GameObject label) { return label.GetComponent<UILabel>().text; }

		[Fact]
		public void TasksShowTitleContentAndProgressAndAFinishedOnesAwardIsGivenOnce()
		{
			using (Host game = Host.LoggedIn())
			{
				Player me = game.Server.World.Find("hero2026");
				PanelSteps.Open(game, BtnType.TaskStats);
				TaskItem[] rows = Rows();
				// Each row's title, content and goal, in screen order.
				Assert.Equal(new[] { "每日登录 登录游戏 今天登录一次", "讨伐三次 讨伐 讨伐胜利三次", "收集卡牌 收集 收集两张逍遥剑仙" }, rows.Select(t => Text(t.ItemNameBig) + " " + Text(t.lbl_NeiRong) + " " + Text(t.lbl_MuBiao)));
				// The card task's progress: one of the two cards needed.
				Assert.Equal("1/2", Text(rows[2].Collect_NowCountAndNeed1));
				// Only the finished first task shows the orange claim button.
				Assert.Equal(new[] { true, false, false }, rows.Select(t => t.C_OrangeBtn.activeSelf));
				Assert.Equal(new[] { "未完成", "等待" }, rows.Skip(1).Select(t => t.C_PurpleBtn.transform.Find("Label").GetComponent<UILabel>().text));
				UILabel finished = PanelSteps.One<taskAndAct_BtnMgr>().TaskCount;
				Assert.Equal("2 True", finished.text + " " + finished.enabled);	// 每日登录 and the activity 开服活动

				me.Exp = 90;	// the award's 20 exp raise the level
				PanelSteps.Click(game, rows[0].C_OrangeBtn);
				Pro_TaskRw award = PanelSteps.One<Pro_TaskRw>();
				// Gold, cash and exp of the award, in that order.
				Assert.Equal("300 5 20", award.Lab_gold.text + " " + award.Lab_cash.text + " " + award.Lab_exp.text);
				PanelSteps.Click(game, award, "OK");
				Pro_UpLv up = PanelSteps.One<Pro_UpLv>();
				Assert.Equal("2", up.Lab_lv.text);
				PanelSteps.Click(game, up, "OK");
				// No level-up window is left open after OK.
				Assert.Empty(PanelSteps.All<Pro_UpLv>());
				// The finished count drops from 2 to 1 once the award is claimed.
				Assert.Equal("1", finished.text);
				// 1000 + 300 = 1300 gold.
				Assert.Equal(1300, game.DB.m_PlayerDB.F_getPlayerGold());
				Assert.Equal(5, game.DB.m_PlayerDB.F_getPlayerCash());
				Assert.Equal(4, me.Tasks[901]);

				PanelSteps.Click(game, PanelSteps.One<taskAndAct_BtnMgr>().RenWuBtn_Bg);
				// Reopening the list leaves out the task that was claimed.
				Assert.Equal(2, Rows().Length);
				Assert.DoesNotContain("每日登录", Rows().Select(t => Text(t.ItemNameBig)));
				Assert.Equal(1300, me.Gold);
			}
		}

		[Fact]
		public void TheActivitysAwardAndAGiftCodeAreGivenOnceAndAnEmptyUnknownUsedOrExpiredCodeIsRefused()
		{
			using (Host game = Host.LoggedIn())
			{
				PanelSteps.Open(game, BtnType.Activity);
				Assert.Equal("开服活动", Text(Rows().Single().ItemNameBig));
				// its award, claimed before the task panel has been opened
				PanelSteps.Click(game, Rows().Single().C_OrangeBtn);
				PanelSteps.Click(game, PanelSteps.One<Pro_TaskRw>(), "OK");
				// The activity's award brings gold to 2000.
				Assert.Equal(2000, game.DB.m_PlayerDB.F_getPlayerGold());
				PanelSteps.Click(game, PanelSteps.One<ActivationAndAct_BtnMgr>().HuoDongBtn_Bg);
				Activation_Btn code = PanelSteps.One<Activation_Btn>();
				string[] answers = new string[5];
				string[] codes = { "", "NEWBIE2026GIFT0", "NEWBIE2026GIFT1", "NEWBIE2026GIFT2", "SPRING2025GIFT1" };
				for (int i = 0; i < codes.Length; i++)
				{
					Host.Type(code.mUIInput.gameObject, codes[i]);
					PanelSteps.Click(game, code.gameObject);
					answers[i] = code.mUILabel.text;
					// Waits for the answer to clear before the next code, so each answer is read
					// on its own.
					Assert.True(game.RunUntil(() => code.mUILabel.text == ""));
				}
				// An empty code, an unknown code, one accepted code (blank answer), a second code
				// of the same kind refused, and an expired code.
				Assert.Equal(new[] { "请输入15位激活码!", "激活码不存在，请重新输入!", "", "您已领取过该类型礼包，请重新输入!", "激活码已过期，请重新输入!" }, answers);
				Assert.Equal("经验： 10   金钱： 500    元宝：20", PanelSteps.One<ExchangeAwardDialogSp>().n_ReturnLabel.text);
				// 2000 + 500 = 2500, matching the gold in the exchange dialog.
				Assert.Equal(2500, game.DB.m_PlayerDB.F_getPlayerGold());
				Assert.Equal(70, game.DB.m_PlayerDB.F_getPlayerCash());
				Assert.Equal(2500, game.Server.World.Find("hero2026").Gold);
			}
		}
	}
}
