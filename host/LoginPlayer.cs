// The start of the game: the login played as a player plays it, through the login
// panels' own buttons and inputs.
using System;
using UnityEngine;

namespace GameHost
{
	public sealed partial class Game
	{
		/// <summary>Boots the game and plays the login of a new account up to the home scene, as host/ does.</summary>
		public static Game LoggedIn(string account = "hero2026", string password = "secret88")
		{
			Game game = new Game();
			string failed = null;
			if (!game.ReachLoginScreens() || !game.SignUp(account, password)) failed = "login failed";
			else
			{
				game.EnterFirstServer();
				if (!game.EnterGame()) failed = "the home scene did not load";
			}
			if (failed != null)
			{
				game.Dispose();
				throw new System.InvalidOperationException(failed);
			}
			game.Settle();
			return game;
		}

		public static bool Shown(GameObject panel) { return panel != null && panel.activeInHierarchy; }

		GameObject AlertWindow(Type panel)
		{
			foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(panel)) return ((Component)o).gameObject;
			return null;
		}

		/// <summary>From the start to the first login screen: the resource check, with its download prompt.</summary>
		public bool ReachLoginScreens()
		{
			return RunUntil(() =>
			{
				GameObject prompt = AlertWindow(typeof(UpdatePanelSP));
				if (prompt != null) Click(prompt.GetComponent<UpdatePanelSP>().n_button_OK);
				return Shown(Panels.FirstGameUI) || Shown(Panels.NormalGameUI);
			});
		}

		/// <summary>Opens the account login panel from the start screen.</summary>
		public void OpenLoginPanel()
		{
			if (Shown(Panels.FirstGameUI)) Click(Panels.FirstGameUI.transform.Find("ChangeAccount").gameObject);
			else if (Shown(Panels.NormalGameUI)) Click(Panels.NormalGameUI.transform.Find("Inputer").gameObject);
			RunUntil(() => Shown(Panels.LoginUI));
			Frames(2);
		}

		/// <summary>Registers a new account on the register panel; true when the server list shows.</summary>
		public bool SignUp(string account, string password)
		{
			OpenLoginPanel();
			Click(Panels.LoginUI.transform.Find("Register").gameObject);
			RunUntil(() => Shown(Panels.RegisterUI));
			Frames(2);
			BoxPanelManager box = Panels.RegisterUI.GetComponentInChildren<BoxPanelManager>();
			Type(box.n_InputEmail, account);
			Type(box.n_InputPassWord1, password);
			Type(box.n_InputPassWord2, password);
			Click(RegisterButton);
			return RunUntil(() => Shown(Panels.SelectServiceUI));
		}

		/// <summary>Logs in on the login panel; true when the server list shows.</summary>
		public bool LogIn(string account, string password)
		{
			OpenLoginPanel();
			LoginUIBoxPanelManager box = Panels.LoginUI.GetComponentInChildren<LoginUIBoxPanelManager>();
			Type(box.n_InputAccount, account);
			Type(box.n_InputPassWord, password);
			Click(LoginButton);
			RunUntil(() => Shown(Panels.SelectServiceUI) || TipText() != null);
			return Shown(Panels.SelectServiceUI);
		}

		/// <summary>The text of the tip that shows now (InitTipsManager's TipPanel), or null.</summary>
		public static string TipText()
		{
			GameObject panel = GameObject.Find("TipPanel");
			UILabel label = panel != null ? panel.GetComponentInChildren<UILabel>() : null;
			return label != null ? label.text : null;
		}

		/// <summary>Picks the first server of the list and enters it.</summary>
		public void EnterFirstServer()
		{
			CreateServiceItemManager list = Panels.SelectServiceUI.GetComponent<CreateServiceItemManager>();
			ServiceItemManager first = list.ItemParent.GetComponentInChildren<ServiceItemManager>();
			if (first != null) Click(first.gameObject);
			Frames(2);
			Click(list.lastSelectedServiceObjs[0]);
		}

		/// <summary>
		/// After the server: choose the role and its name if the game asks, until the next scene loads. At home the
		/// login announcement shows first (GuanQiaCEOMgr): the player closes it.
		/// </summary>
		public bool EnterGame()
		{
			bool named = false;
			bool entered = RunUntil(() =>
			{
				if (Shown(Panels.SelectCharaterUI))
				{
					Frames(2);
					Click(Panels.SelectCharaterUI.transform.Find("Buttons/Select").gameObject);
					RunUntil(() => !Shown(Panels.SelectCharaterUI));	// the reply, before another tap
				}
				else if (Shown(Panels.CMMsgUI) && !named)
				{
					Frames(2);
					Click(Panels.CMMsgUI.transform.Find("RandomName").gameObject);
					named = RunUntil(() => Panels.CMMsgUI.GetComponent<CMMsgUIManager>().F_GetInputStatus()[0]);
					Click(Panels.CMMsgUI.transform.Find("Confirm").gameObject);
				}
				return Application.loadedLevelName != "login";
			});
			if (entered && Application.loadedLevelName == "XianFu_XT")
				lock (Server.Requests)	// the home's first frames come before any reply (a network's delay)
				{
					Frames(5);
					GameObject announcement = AlertWindow(typeof(LoginADUI_Manager));
					if (announcement != null) Click(announcement.transform.Find("Close").gameObject);
				}
			return entered;
		}
	}
}
