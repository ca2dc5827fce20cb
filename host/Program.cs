// The start: dotnet run --project host [account] [password]
// Boots the game against the server stand-in, registers the account, enters the first server, names the role, and runs until the next scene loads.
using System;
using UnityEngine;

namespace GameHost
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string account = args.Length > 0 ? args[0] : "hero2026";
			string password = args.Length > 1 ? args[1] : "secret88";
			using (Game game = new Game())
			{
				Console.WriteLine("[host] game server stand-in at " + game.Server.BaseUrl);
				if (!game.ReachLoginScreens()) return Fail("the login screens did not show");
				if (!game.SignUp(account, password)) return Fail("the account was not accepted");
				game.EnterFirstServer();
				if (!game.EnterGame()) return Fail("the game did not leave the login scene");
				game.Settle();
				PlayerDB player = game.DB.m_PlayerDB;
				Console.WriteLine("[host] scene: " + Application.loadedLevelName);
				Console.WriteLine("[host] player: " + game.DB.m_LoginDB.F_GetLoginValue().m_strName + ", level " + player.F_getPlayerLv()
					+ ", gold " + player.F_getPlayerGold() + ", cash " + player.F_getPlayerCash());
			}
			return 0;
		}

		static int Fail(string why)
		{
			Console.WriteLine("[host] " + why);
			return 1;
		}
	}
}
