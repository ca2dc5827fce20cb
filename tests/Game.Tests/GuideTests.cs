/*
 * Tests the new-player guide from start to finish. A world flag makes a fresh sign-up land in the
 * FirstPowerUpFight scene, which the first test plays step by step; a relogin then lands in
 * FirstFormation, which is played through to the home scene. Progress is read both from the scene
 * managers' step getters and tip labels, and from the server record's GuideScene and GuideTaken,
 * which show what the server stored at each point. The second test checks that a skip or leaving
 * midway resumes from the step the server recorded. The third checks that an account not marked
 * new has no guide pending.
 */
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;
using Step = BeginnerGuideDataType.BeginnerGuideStep;

namespace Game.Tests
{
	/// <summary>The new-player guide: the login sends a new player to the first fight, then the first formation; each scene's tips step on; the server keeps where the guide is.</summary>
	[Collection("game")]
	public class GuideTests
	{
		/// <summary>
		/// The pair is used by NewPlayer's sign-up and by every relogin, so Me always reads the
		/// record of the account that is playing.
		/// </summary>
		const string Account = "newbie01", Password = "secret88";

		/// <summary>A new account that the world marks as new to the guide, played up to the scene the login sends it to.</summary>
		static GameHost.Game NewPlayer()
		{
			GameHost.Game game = new GameHost.Game();
			// Set before SignUp, so the flag is in force when the account is created.
			game.Server.World.GuideForNewPlayers = true;
			Assert.True(game.ReachLoginScreens());
			Assert.True(game.SignUp(Account, Password));
			game.EnterFirstServer();
			Assert.True(game.EnterGame());
			game.Settle();
			return game;
		}

		static void LogOutAndIn(GameHost.Game game)
		{
			GuidePlayer.LogOutAndIn(game, Account, Password);
			game.Settle();
		}

		static bool Tap(GameHost.Game game, GameObject button) { return GuidePlayer.Tap(game, button); }

		static Player Me(GameHost.Game game) { return game.Server.World.Find(Account); }

		/// <summary>
		/// transform.Find returns null for a wrong path, so reading .gameObject then throws rather
		/// than returning null.
		/// </summary>
		static GameObject Find(GameObject root, string path) { return root.transform.Find(path).gameObject; }

		/// <summary>The alert that AlertMgr shows now (under its camera), by name.</summary>
		static GameObject Alert(string name) { return GameObject.Find(name + "(Clone)") ?? GameObject.Find(name); }

		[Fact]
		public void ANewPlayerIsGuidedThroughTheFirstFightAndTheFirstFormation()
		{
			using (GameHost.Game game = NewPlayer())
			{
				Assert.Equal("FirstPowerUpFight", Application.loadedLevelName);
				FirstPowerUpFightUIManager fight = Object.FindObjectOfType<FirstPowerUpFightUIManager>();
				FirstPowerUpFight_BossFightUIPanelManager boss = fight.n_FirstPowerUpFight_BossFightUIPanelManager;
				UILabel line = boss.n_Tips3Manager.n_LabelPanelManager.n_Lable;
				GameObject cover = boss.n_Tips3Manager.n_CoverPanelManager.n_CoverObject;
				// The login sends the new player in at the fight's first step.
				Assert.Equal(Step.One, fight.F_GetBeginnerGuideStep());
				Assert.Equal("引导427", line.text);
				Assert.True(Tap(game, cover));
				Assert.Equal("引导428", line.text);
				Assert.True(Tap(game, cover));
				Assert.Equal("引导429", line.text);
				// Three taps on the cover move through three lines and reach Step.Four.
				Assert.True(Tap(game, cover));
				Assert.Equal(Step.Four, fight.F_GetBeginnerGuideStep());
				// At Step.Four the cover stops taking taps, and the first finger points at the
				// boss.
				Assert.False(Tap(game, cover));
				Assert.True(boss.n_FingerAnimationManager.n_FingerAnimation[0].activeSelf);

				GameObject hit = boss.n_BossPanel.transform.Find("Boss").gameObject;
				// Tapping the boss gives step five and starts the fight view; this is where the
				// server records the next guide scene as Formation and marks the fight taken.
				Assert.True(Tap(game, hit));
				Assert.Equal(Step.Five, fight.F_GetBeginnerGuideStep());
				Assert.NotNull(Object.FindObjectOfType<FightingAllViewCtrl>());
				Assert.True(game.RunUntil(() => Me(game).GuideScene == (int)LoginDB.GameGuideType.Formation));
				Assert.True(game.RunUntil(() => Me(game).GuideTaken[(int)LoginDB.GameGuideType.PowerUpFight]));

				// The fight plays to its end (MoveAndDisappearCtrl): lost, the power-up button.
				Assert.True(game.RunUntil(() => fight.F_GetBeginnerGuideStep() == Step.Six));
				Assert.Equal("引导430", line.text);
				Assert.True(Tap(game, Find(Alert("FightFailTips"), "PowerUp")));
				Assert.Equal(Step.Seven, fight.F_GetBeginnerGuideStep());
				PowerUpPanelManager power = fight.n_PowerUpPanelManager;
				Assert.StartsWith("引导431：", power.n_Tips3Manager.n_LabelPanelManager.n_Lable.text);
				// The power-up step hides the boss panel.
				Assert.False(boss.gameObject.activeSelf);

				// The main card from the list, then the materials, then power up.
				Assert.True(Tap(game, power.n_MainUIPanelManager.n_InfoPanelManager.n_BtnSelectMainCard));
				Assert.Equal(Step.Eight, fight.F_GetBeginnerGuideStep());
				GameObject buttons = fight.n_FirstPowerUpFight_ListPanelManager.n_GamePanelManager.n_ButtonPanel;
				Assert.NotNull(GameObject.Find("CardItem0"));
				Assert.True(Tap(game, Find(buttons, "Card")));
				Assert.Equal(Step.Nine, fight.F_GetBeginnerGuideStep());
				// Picking the main card from the list closes the list panel.
				Assert.False(fight.n_ListPanel.activeSelf);
				Assert.True(Tap(game, Find(power.n_MainUIPanelManager.n_BackPanelManager, "SelectMaterial")));
				Assert.Equal(Step.Ten, fight.F_GetBeginnerGuideStep());
				Assert.True(game.RunUntil(() => Object.FindObjectOfType<PUR_ListPanel_PowerUpMaterialCellManager>() != null));
				Assert.True(Tap(game, Find(buttons, "Material")));
				Assert.Equal(Step.Eleven, fight.F_GetBeginnerGuideStep());
				Assert.True(Tap(game, Find(buttons, "OK")));
				Assert.Equal(Step.Twelve, fight.F_GetBeginnerGuideStep());
				// The captain is the card in slot 1; its level is kept so the test can check it
				// rises after the power-up.
				Card captain = Me(game).Cards.Find(c => c.Slot == 1);
				int level = captain.Level;
				Assert.True(Tap(game, Find(power.n_MainUIPanelManager.n_BackPanelManager, "PowerUp")));
				Assert.Equal(Step.Thirteen, fight.F_GetBeginnerGuideStep());
				Assert.True(game.RunUntil(() => fight.F_GetBeginnerGuideStep() == Step.Fourteen));
				// The power-up consumes the guide's material card from the server record.
				Assert.Null(Me(game).Cards.Find(c => c.Id == GameWorld.GuideMaterialCard));
				Assert.True(captain.Level > level);
				AlertHumanLvUp levelUp = Alert("Alert_Qiang2Hua4HumanLvUp").GetComponent<AlertHumanLvUp>();
				// The level-up alert shows the captain's level before and after, in that order.
				Assert.Equal(new[] { level.ToString(), captain.Level.ToString() }, new[] { levelUp.Lab_oldLv.text, levelUp.Lab_newLv.text });	// the level the power-up reached
				Assert.True(Tap(game, Find(Alert("Alert_Qiang2Hua4HumanLvUp"), "OK")));
				Assert.True(Tap(game, Find(power.n_MainUIPanelManager.n_BackPanelManager, "Next")));
				Assert.Equal(Step.Fifteen, fight.F_GetBeginnerGuideStep());
				Assert.Equal("引导437", power.n_Tips3Manager.n_LabelPanelManager.n_Lable.text);
				Assert.True(Tap(game, Find(power.gameObject, "Close")));
				Assert.Equal(Step.Sixteen, fight.F_GetBeginnerGuideStep());
				// Closing the power-up panel returns to the boss panel at Step.Sixteen.
				Assert.False(power.gameObject.activeSelf);
				Assert.Equal("引导439", line.text);

				// The second fight, its playback skipped (ButtonManager.JumpAnim): won; the reward of level five, then the card it gives; its close leaves for the home scene.
				Assert.True(Tap(game, Find(boss.gameObject, "FightAgain")));
				Assert.Equal(Step.Seventeen, fight.F_GetBeginnerGuideStep());
				// Jumping over the second fight's playback goes straight to the won state,
				// Step.Eighteen.
				Assert.True(Tap(game, Find(Alert("Anim_Fighting"), "Buttons/JumpAnim")));
				Assert.Equal(Step.Eighteen, fight.F_GetBeginnerGuideStep());
				Assert.True(boss.n_FingerAnimationManager.n_FingerAnimation[5].activeSelf);
				Assert.Equal("引导438", line.text);
				Assert.True(Tap(game, Find(Alert("FightSuccessTips"), "Reward")));
				Assert.Equal(Step.Nineteen, fight.F_GetBeginnerGuideStep());
				Assert.True(game.RunUntil(() => Alert("Anim_UseBagSucess") != null));
				// The reward alert appears only after the server has added the guide's reward
				// card.
				Assert.NotNull(Me(game).Cards.Find(c => c.Id == GameWorld.GuideRewardCard));
				Assert.True(Tap(game, Find(Alert("Anim_UseBagSucess"), "Close")));
				Assert.True(game.RunUntil(() => Application.loadedLevelName == "XianFu_XT"));
				// Back in the home scene, the client flags IsBossGuide.
				Assert.True(game.DB.m_StoryObstacleDB.IsBossGuide);

				LogOutAndIn(game);
				// The relogin goes to FirstFormation because the server recorded Formation at the
				// boss tap.
				Assert.Equal("FirstFormation", Application.loadedLevelName);
				FirstFormationUIManager formation = Object.FindObjectOfType<FirstFormationUIManager>();
				BeginnerGuide_FormationUIPanelManager ui = formation.n_BeginnerGuideFormationUIPanelManager;
				FirstFormation_MainUIManager main = ui.n_FirstFormation_MainUIManager;
				Assert.Equal((int)Step.One, formation.F_Get_N_BeginnerGuideStep());
				Assert.Equal("引导418", ui.n_TipsManager2.n_Lable.text);
				// Starting the formation scene clears the server's GuideScene to 0.
				Assert.True(game.RunUntil(() => Me(game).GuideScene == 0));
				// The new slot's button does not take taps until the second slot has been opened.
				Assert.False(Tap(game, Find(main.n_MainUI_OpenNewSlotAfter, "Step5")));

				// Open the second slot: a new card (NEW_CARD) in its alert, then its OK.
				int cards = Me(game).Cards.Count;
				Assert.True(Tap(game, Find(main.n_MainUI_Old, "Step2")));
				Assert.True(game.RunUntil(() => Alert("Anim_UseBagSucess") != null));
				// Opening the second slot adds exactly one card on the server and shows the card
				// alert.
				Assert.Equal(cards + 1, Me(game).Cards.Count);
				Assert.True(Tap(game, Find(main.n_MainUI_Old, "Step3")));
				Assert.True(Tap(game, Find(main.n_MainUI_Old, "Step4")));
				Assert.Null(Alert("Anim_UseBagSucess"));
				Assert.Equal("引导420", ui.n_TipsManager2.n_Lable.text);
				TrueData_FirstFormation_Mgr data = Object.FindObjectOfType<TrueData_FirstFormation_Mgr>();
				UILabel third = data.n_TrueData_ListUI_ListScrollPanel[2].Name.GetComponent<UILabel>();
				// Waits until the third list row has a name, so the list comparison below does not
				// see empty labels.
				Assert.True(game.RunUntil(() => third.text != ""));
				// Both sides are sorted before comparing, so row order does not matter; rows that
				// are null are skipped.
				Assert.Equal(Me(game).Cards.Select(c => GameWorld.CardConfigs[c.Id].Name).OrderBy(n => n),
					data.n_TrueData_ListUI_ListScrollPanel.Where(r => r != null).Select(r => r.Name.GetComponent<UILabel>().text).OrderBy(n => n));	// the cards owned: not the material the power-up ate

				// The slot, a card from the list onto it (UPDATE_FORMATION_CARD), the equipment, a weapon onto it (UPDATE_FORMATION_ITEM).
				Assert.True(Tap(game, Find(main.n_MainUI_OpenNewSlotAfter, "Step5")));
				// Tapping the opened slot puts a card into slot 2 on the server.
				Assert.True(game.RunUntil(() => Me(game).Cards.Exists(c => c.Slot == 2)));
				Assert.True(Tap(game, Find(ui.n_FirstFormation_ListUIManager.n_ListUI_Card, "Step6")));
				// The card info panel must show the same name as the third list row.
				Assert.Equal(third.text, data.n_TrueData_AlertUI_CardInfoPanel.Card_Name.GetComponent<UILabel>().text);
				UILabel weapon = data.n_TrueData_ListUI_ListScrollPanel_WuQi[0].Name.GetComponent<UILabel>();
				Assert.True(game.RunUntil(() => weapon.text != ""));
				Assert.True(Tap(game, Find(main.n_MainUI_OpenChangeSlotAfter, "Step7")));
				Assert.True(Tap(game, Find(ui.n_FormationDetailUIPanel, "Step8")));
				Assert.Equal("引导424", ui.n_TipsManager2.n_Lable.text);
				Assert.True(Tap(game, Find(ui.n_FirstFormation_ListUIManager.n_ListUI_Weapon, "Step9")));
				Assert.Equal((int)Step.Nine, formation.F_Get_N_BeginnerGuideStep());
				// The weapon step ends with the guide weapon equipped to slot 2 on the server.
				Assert.True(game.RunUntil(() => Me(game).Equipments.Exists(e => e.Slot == 2 && e.Id == GameWorld.GuideWeapon)));

				// Done: the formation screen of the home scene.
				Assert.True(Tap(game, Find(main.n_MainUI_OpenChangeSlotAfter, "Step10")));
				Assert.True(game.RunUntil(() => Application.loadedLevelName == "XianFu_XT"));
				// The formation guide ends in the home scene with the formation screen's button
				// type selected.
				Assert.Equal(UnderBarNew_BtnMgr.showBtn_type.Zhengrong, GameHost.Game.Tagged<ControlManager>("ControlManager").mGshowBtn_type);
				Assert.True(game.DB.m_LoginDB.F_GetLoginValue().m_FormationFinishStatus);
				LogOutAndIn(game);
				// With the formation finish status set, the next login stays in the home scene.
				Assert.Equal("XianFu_XT", Application.loadedLevelName);
			}
		}

		/// <summary>
		/// The fight's skip ends it for this session only: the server still sends the player to its first step. The server
		/// records the fight when the boss is tapped (step five): leaving after that, the login goes on to the formation,
		/// whose start records it in turn, so its skip ends the guide.
		/// </summary>
		[Fact]
		public void SkipAndLeavingMidwayGoBackToTheStepTheServerRecorded()
		{
			using (GameHost.Game game = NewPlayer())
			{
				FirstPowerUpFightUIManager fight = Object.FindObjectOfType<FirstPowerUpFightUIManager>();
				// After one cover tap the fight's Skip is used, before the boss is tapped at step
				// five.
				Assert.True(Tap(game, fight.n_FirstPowerUpFight_BossFightUIPanelManager.n_Tips3Manager.n_CoverPanelManager.n_CoverObject));
				Assert.True(Tap(game, Find(fight.n_FirstPowerUpFight_BossFightUIPanelManager.gameObject, "Skip")));
				Assert.True(game.RunUntil(() => Application.loadedLevelName == "XianFu_XT"));
				LoginDB.LoginType local = game.DB.m_LoginDB.F_GetLoginValue();
				// Locally the skip clears the guide scene and marks the fight finished for this
				// session.
				Assert.Equal(LoginDB.GameGuideType.Null, local.m_BeginnerGuideSceneID);
				Assert.True(local.m_PowerUpFightFinishStatus);
				// The server still has PowerUpFight recorded, because the boss was never tapped.
				Assert.True(game.RunUntil(() => Me(game).GuideScene == (int)LoginDB.GameGuideType.PowerUpFight));

				LogOutAndIn(game);
				// So the relogin restarts the fight at its first step.
				Assert.Equal("FirstPowerUpFight", Application.loadedLevelName);
				fight = Object.FindObjectOfType<FirstPowerUpFightUIManager>();
				Assert.Equal(Step.One, fight.F_GetBeginnerGuideStep());
				GameObject cover = fight.n_FirstPowerUpFight_BossFightUIPanelManager.n_Tips3Manager.n_CoverPanelManager.n_CoverObject;
				for (int i = 0; i < 3; i++) Assert.True(Tap(game, cover));
				// Three cover taps reach the boss; tapping it makes the server record Formation.
				Assert.True(Tap(game, Find(fight.n_FirstPowerUpFight_BossFightUIPanelManager.n_BossPanel, "Boss")));
				Assert.True(game.RunUntil(() => Me(game).GuideScene == (int)LoginDB.GameGuideType.Formation));

				LogOutAndIn(game);
				Assert.Equal("FirstFormation", Application.loadedLevelName);
				// Starting the formation records it in turn by clearing GuideScene, so its Skip
				// below ends the guide for good.
				Assert.True(game.RunUntil(() => Me(game).GuideScene == 0));
				Assert.True(Tap(game, Find(Object.FindObjectOfType<FirstFormationUIManager>().n_BeginnerGuideFormationUIPanelManager.n_TipsManager2.gameObject, "Skip")));
				Assert.True(game.RunUntil(() => Application.loadedLevelName == "XianFu_XT"));
				LogOutAndIn(game);
				// After the formation's Skip, the next login goes straight to the home scene.
				Assert.Equal("XianFu_XT", Application.loadedLevelName);
			}
		}

		[Fact]
		public void AnAccountTheWorldDoesNotMarkNewHasTakenEveryGuide()
		{
			// An account made by LoggedIn without setting the world's guide flag starts in the
			// home scene.
			using (GameHost.Game game = GameHost.Game.LoggedIn())
			{
				Assert.Equal("XianFu_XT", Application.loadedLevelName);
				// None of these four guide types is pending for such an account.
				foreach (LoginDB.GameGuideType guide in new[] { LoginDB.GameGuideType.PowerUpFight, LoginDB.GameGuideType.Formation, LoginDB.GameGuideType.Cursade, LoginDB.GameGuideType.PassLevel })
					Assert.False(game.DB.m_LoginDB.F_GetGotoBeginnerGuideResult(guide));
			}
		}
	}
}
