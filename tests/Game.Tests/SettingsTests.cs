using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The settings panel (allPanel/SettingPanel), opened from the home scene as the bottom bar opens it.</summary>
	[Collection("game")]
	public class SettingsTests
	{
		static GameObject OpenSettings(GameHost.Game game)
		{
			// Switches the bar state to Setting; the panel is then found by its tag once the game
			// settles.
			game.DB.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Setting);
			game.Settle();
			return GameObject.FindGameObjectWithTag("SettingPanelManager");
		}

		static GameObject Find(GameObject root, string path) { return root.transform.Find(path).gameObject; }

		/// <summary>
		/// Finds the component by type, which suits the dialogs the panel opens as separate
		/// objects; returns null when none is open.
		/// </summary>
		static T Alert<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

		static void Enter(GameObject input, string text)
		{
			// Types the text, then submits the input as a return key would.
			GameHost.Game.Type(input, text);
			GameHost.Game.Submit(input);
		}

		/// <summary>Fills the change-password box and confirms it; the box as the game shows it.</summary>
		static void ChangePassWord(GameHost.Game game, GameObject panel, string old, string next, string repeat)
		{
			GameHost.Game.Click(Find(panel, "AccountTab"));
			GameHost.Game.Click(Find(panel, "MainBox/BoxGameAccount/ModifyPassWord"));
			// Three frames let the change-password box open before its inputs are read.
			game.Frames(3);
			AccountBox_ModifyPassWord_InputManager inputs = Alert<AccountBox_ModifyPassWord_InputManager>();
			Enter(inputs.n_InputOldPassWordManager.gameObject, old);
			Enter(inputs.n_InputNewPassWordManager.gameObject, next);
			Enter(inputs.n_InputConfirmPassWordManager.gameObject, repeat);
			GameHost.Game.Click(Find(Alert<AccountBox_ModifyPassWordManager>().n_ButtonManager, "ConfirmButton"));
			// Waits for any tip to show; the result is not asserted, so callers check which tip it
			// was.
			game.RunUntil(() => !string.IsNullOrEmpty(GameHost.Game.TipText()));
		}

		[Fact]
		public void SettingsShowTheAccountTurnOffMusicChangePassWordAndLogInWithIt()
		{
			using (GameHost.Game game = GameHost.Game.LoggedIn("hero2026", "secret88"))
			{
				GameObject panel = OpenSettings(game);
				Assert.Equal("hero2026", Find(panel, "Account").GetComponent<UILabel>().text);

				// The music plays from the AudioSource on the object tagged NetManager.
				AudioSource music = GameHost.Game.Tagged<GameSoundManager>("NetManager").GetComponent<AudioSource>();
				Assert.True(music.isPlaying);
				GameHost.Game.Click(Find(panel, "MainBox/BoxGameSetting/BGM"));
				Assert.False(music.isPlaying);
				Assert.False(Find(panel, "MainBox/BoxGameSetting/BGM").GetComponent<UICheckbox>().isChecked);
				// A restart reads the settings again, as DBManager does when it starts.
				SettingDB restarted = new SettingDB();
				// F_InitData reads the stored settings, so the BGM switch must have been saved by
				// the click, while the sound setting stays on.
				restarted.F_InitData();
				Assert.False(restarted.F_GetSettingData(SettingDB.SettingDataType.SettingBGM));
				Assert.True(restarted.F_GetSettingData(SettingDB.SettingDataType.SettingSound));

				ChangePassWord(game, panel, "secret88", "newpass99", "newpass99");
				Assert.Equal("newpass99", game.Server.World.Find("hero2026").Password);
				// String 210 is the success tip, compared by id rather than by its text.
				Assert.Equal(game.DB.F_GetStrById(210), GameHost.Game.TipText());

				GameHost.Game.Click(Find(panel, "MainBox/BoxGameAccount/ChangeAccount"));
				Assert.True(game.RunUntil(() => Application.loadedLevelName == "login"));
				Assert.True(game.ReachLoginScreens());
				// Another account, then back: the settings show the account logged in, not the one before.
				game.Server.World.AddPlayer("baihu2025", "白虎");
				Assert.True(game.LogIn("baihu2025", "pwbaihu2025"));
				game.EnterFirstServer();
				Assert.True(game.EnterGame());
				GameHost.Game.Click(Find(OpenSettings(game), "MainBox/BoxGameAccount/ChangeAccount"));
				Assert.True(game.RunUntil(() => Application.loadedLevelName == "login"));
				Assert.True(game.ReachLoginScreens());
				// The new password is the one that logs in now.
				Assert.True(game.LogIn("hero2026", "newpass99"));
				game.EnterFirstServer();
				Assert.True(game.EnterGame());
				Assert.Equal("hero2026", Find(OpenSettings(game), "Account").GetComponent<UILabel>().text);
			}
		}

		[Fact]
		public void APassWordChangeIsRefusedWhenTheRepeatDiffersOrTheOldPassWordIsWrong()
		{
			using (GameHost.Game game = GameHost.Game.LoggedIn("hero2026", "secret88"))
			{
				GameObject panel = OpenSettings(game);
				ChangePassWord(game, panel, "wrongpw1", "newpass99", "newpass99");
				// A wrong old password is refused: tip 26 shows and the server's password is
				// unchanged.
				Assert.Equal(game.DB.F_GetStrById(26), GameHost.Game.TipText());
				Assert.Equal("secret88", game.Server.World.Find("hero2026").Password);

				// Ninety frames pass before the box is cancelled for the next try.
				game.Frames(90);
				GameHost.Game.Click(Alert<AccountBox_ModifyPassWordManager>().n_ButtonManager.transform.Find("CancelButton").gameObject);
				// Commands sent before this point are skipped, so only the second attempt's
				// commands are checked.
				int sent = game.SentCommands().Length;
				ChangePassWord(game, panel, "secret88", "newpass99", "newpass98");
				// Repeats that differ are refused in the client with tip 14, and no
				// MODIFY_PASSWORD command goes out.
				Assert.Equal(game.DB.F_GetStrById(14), GameHost.Game.TipText());
				Assert.DoesNotContain("/game MODIFY_PASSWORD", game.SentCommands().Skip(sent));
			}
		}

		[Fact]
		public void FeedbackIsSentAndAPhoneNumberIsBoundOnceForItsReward()
		{
			using (GameHost.Game game = GameHost.Game.LoggedIn("hero2026", "secret88"))
			{
				GameObject panel = OpenSettings(game);
				GameHost.Game.Click(Find(panel, "MainBox/BoxGameSetting/Feedback"));
				game.Frames(3);
				AccountBox_SuggestFeedback_ButtonManager feedback = Alert<AccountBox_SuggestFeedback_ButtonManager>();
				GameHost.Game.Type(feedback.n_InputSuggestFeedback.gameObject, "more levels please");
				GameHost.Game.Click(feedback.transform.Find("ConfirmButton").gameObject);
				// The wait ends on tip 213, and by then the server has recorded the text.
				Assert.True(game.RunUntil(() => GameHost.Game.TipText() == game.DB.F_GetStrById(213)));
				Assert.Equal(new[] { "more levels please" }, game.Server.World.Find("hero2026").Suggestions);

				GameObject bind = Find(panel, "BindPhone");
				Assert.True(bind.activeSelf);
				GameHost.Game.Click(bind);
				game.Frames(3);
				BindPhoneNumberDlg dialog = Alert<BindPhoneNumberDlg>();
				// Five digits fail the client's number check: the error label shows and nothing is
				// sent.
				GameHost.Game.Type(dialog.n_InputWt.gameObject, "12345");
				GameHost.Game.Click(dialog.transform.Find("OK").gameObject);
				Assert.Equal("手机号码不正确!", dialog.n_ErrorLabel.text);
				Assert.DoesNotContain("/game SET_MOBILE", game.SentCommands());

				GameHost.Game.Type(dialog.n_InputWt.gameObject, "13812345678");
				GameHost.Game.Click(dialog.transform.Find("OK").gameObject);
				// A valid eleven-digit number is bound and rewards 100 cash, which shows in the
				// client.
				Assert.True(game.RunUntil(() => game.DB.m_PlayerDB.F_getPlayerCash() == 100));
				game.Frames(2);
				// The label keeps the first three and the last three digits and masks the five
				// between them.
				Assert.Equal("138*****678", Find(panel, "Phone").GetComponent<UILabel>().text);
				// The bind button is hidden once a number is bound, so binding can be done only
				// once.
				Assert.False(bind.activeSelf);
				Assert.Equal(100, game.Server.World.Find("hero2026").Cash);
				Assert.Equal("13812345678", game.Server.World.Find("hero2026").Mobile);
			}
		}
	}
}
