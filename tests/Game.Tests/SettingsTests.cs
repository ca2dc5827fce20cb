using System;
using GameServerStandIn;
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
			game.DB.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Setting);
			game.Frames(5);
			return GameObject.FindGameObjectWithTag("SettingPanelManager");
		}

		static GameObject Find(GameObject root, string path) { return root.transform.Find(path).gameObject; }

		static T Alert<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

		static void Enter(GameObject input, string text)
		{
			GameHost.Game.Type(input, text);
			GameHost.Game.Submit(input);
		}

		/// <summary>Fills the change-password box and confirms it; the box as the game shows it.</summary>
		static void ChangePassWord(GameHost.Game game, GameObject panel, string old, string next, string repeat)
		{
			GameHost.Game.Click(Find(panel, "AccountTab"));
			GameHost.Game.Click(Find(panel, "MainBox/BoxGameAccount/ModifyPassWord"));
			game.Frames(3);
			AccountBox_ModifyPassWord_InputManager inputs = Alert<AccountBox_ModifyPassWord_InputManager>();
			Enter(inputs.n_InputOldPassWordManager.gameObject, old);
			Enter(inputs.n_InputNewPassWordManager.gameObject, next);
			Enter(inputs.n_InputConfirmPassWordManager.gameObject, repeat);
			GameHost.Game.Click(Find(Alert<AccountBox_ModifyPassWordManager>().n_ButtonManager, "ConfirmButton"));
			game.RunUntil(() => !string.IsNullOrEmpty(GameHost.Game.TipText()), 300);
		}

		[Fact]
		public void SettingsShowTheAccountTurnOffMusicChangePassWordAndLogInWithIt()
		{
			using (GameHost.Game game = GameHost.Game.LoggedIn("hero2026", "secret88"))
			{
				GameObject panel = OpenSettings(game);
				Console.WriteLine("ACC: [" + game.DB.m_LoginDB.F_GetLoginValue().m_bandingAccount + "] [" + game.DB.m_LoginDB.F_GetLoginValue().m_strAccount + "] active=" + Find(panel, "Account").activeInHierarchy + " mgr=" + Find(panel, "Account").GetComponent<AccountMessageManager>());
				Assert.Equal("hero2026", Find(panel, "Account").GetComponent<UILabel>().text);

				AudioSource music = GameHost.Game.Tagged<GameSoundManager>("NetManager").GetComponent<AudioSource>();
				Console.WriteLine("MUSIC playing before: " + music.isPlaying);
				GameHost.Game.Click(Find(panel, "MainBox/BoxGameSetting/BGM"));
				game.Frames(2);
				Assert.False(music.isPlaying);
				Assert.False(Find(panel, "MainBox/BoxGameSetting/BGM").GetComponent<UICheckbox>().isChecked);

				ChangePassWord(game, panel, "secret88", "newpass99", "newpass99");
				Assert.Equal("newpass99", game.Server.World.Find("hero2026").Password);
				Assert.Equal(game.DB.F_GetStrById(210), GameHost.Game.TipText());

				GameHost.Game.Click(Find(Find(panel, "MainBox/BoxGameAccount"), "ChangeAccount"));
				Assert.True(game.RunUntil(() => Application.loadedLevelName == "login"));
				Assert.True(game.ReachLoginScreens());
				Assert.True(game.LogIn("hero2026", "newpass99"));
			}
		}
	}
}
