using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>What a player does in the guide tests: taps what the guide leaves open, logs out and in again.</summary>
	static class GuidePlayer
	{
		/// <summary>A tap reaches a button only where NGUI's ray finds it: active, with an enabled collider. NGUI sends it OnPress (down, up), then OnClick.</summary>
		public static bool Tap(GameHost.Game game, GameObject button)
		{
			// One frame first, so a button enabled by the previous tap has taken effect before its
			// state is checked.
			game.Frames(1);
			BoxCollider c = button.GetComponent<BoxCollider>();
			// Returns false rather than failing, so a test can assert that a guide has shut a
			// button off.
			if (!button.activeInHierarchy || c == null || !c.enabled) return false;
			button.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			button.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			GameHost.Game.Click(button);
			// Two frames after the tap, so the handlers' changes are visible to the next
			// assertion.
			game.Frames(2);
			return true;
		}

		/// <summary>Signs up a new account that the world counts as having taken every guide scene but the one given, its home guide at the step given.</summary>
		public static Player SignUpNewTo(GameHost.Game game, string account, string password, LoginDB.GameGuideType guide, int homeStep)
		{
			Assert.True(game.ReachLoginScreens());
			Assert.True(game.SignUp(account, password));
			Player me = game.Server.World.Find(account);
			me.GuideKnown = true;
			// Indices 0 and 1 keep their sign-up values. Every other guide is marked taken except
			// the one given.
			for (int i = 2; i < me.GuideTaken.Length; i++) me.GuideTaken[i] = i != (int)guide;
			me.GuideRecordedStep = homeStep;
			return me;
		}

		/// <summary>Enters the first server with the account signed up, to the home scene.</summary>
		public static void EnterHome(GameHost.Game game)
		{
			game.EnterFirstServer();
			Assert.True(game.EnterGame());
			game.Settle();
			Assert.Equal("XianFu_XT", Application.loadedLevelName);
		}

		/// <summary>Logs out as the settings' account button does (back to the login scene) and logs in again, up to the scene the login sends the player to.</summary>
		public static void LogOutAndIn(GameHost.Game game, string account, string password)
		{
			// The session's data is cleared first, as the account button does, so the next login
			// starts from what the server sends.
			game.DB.F_ReSetGameNeedInfo();
			game.DB.F_ChangeScence("login", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
			Assert.True(game.ReachLoginScreens());
			Assert.True(game.LogIn(account, password));
			game.EnterFirstServer();
			Assert.True(game.EnterGame());
		}
	}
}
