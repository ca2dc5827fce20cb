// The start of the game: the first scene, "login", as the editor laid it out: the managers
// that live through every scene, the login panels with their buttons and inputs, and the
// prefabs that the login scripts instantiate. Art is not shipped: sprites and labels are
// blank widgets.
using UnityEngine;
using ButtonID = LoginUIButtonFunctionManager.ButtonID;

namespace GameHost
{
	public sealed partial class Game
	{
		/// <summary>The login panels, as the scripts find them.</summary>
		public GamePanelManager Panels;
		/// <summary>
		/// LoginPanel and RegisterPanel fill these two fields while the scene is built; LogIn and
		/// SignUp click them directly instead of looking them up by name.
		/// </summary>
		public GameObject RegisterButton, LoginButton;

		void BuildLogin()
		{
			// BuildManagers runs only when no object tagged DBManager exists, so building this
			// scene a second time adds no second set of managers.
			if (GameObject.FindGameObjectWithTag("DBManager") == null) BuildManagers();
			GameObject root = UIRoot();
			GameObject anchor = root.transform.Find("Camera/Anchor").gameObject;

			GameObject login = new GameObject("LoginPanelManager");
			login.tag = "LoginPanelManager";
			GamePanelManager gp = login.AddComponent<GamePanelManager>();
			login.AddComponent<LoginUIButtonManager>();
			LoginUIButtonFunctionManager fm = login.AddComponent<LoginUIButtonFunctionManager>();
			GameDataManager data = login.AddComponent<GameDataManager>();
			data.ServerStatus = new[] { "维护", "流畅", "繁忙", "爆满" };
			// DB_TipsPrefab reads the tip prefab that BuildManagers gave the DBManager. The check
			// above must therefore come first, and the login buttons share that one prefab with
			// the managers.
			fm.n_TipsPrefab = DB_TipsPrefab();
			fm.n_AlertBox = AlertBoxPrefab();
			fm.n_ShowTexts = new[] { "、", "," };
			Panels = gp;

			// UpdatePanel takes the GamePanelManager because its CheckResouresUpdate is pointed at
			// it.
			gp.UpdateUI = UpdatePanel(anchor, gp);
			gp.FirstGameUI = Panel(anchor, "Z_FirstGameStartUI");
			UIPanelSwitcherButton switcher = gp.FirstGameUI.AddComponent<UIPanelSwitcherButton>();
			switcher.hidePanels = new GameObject[0];
			switcher.showPanels = new GameObject[0];
			gp.FirstGameUI.AddComponent<FirstGameStartHelper>();
			// OpenLoginPanel finds these buttons by their child names ("ChangeAccount" here,
			// "Inputer" on the normal panel), so renaming them breaks the scripted login.
			Button(gp.FirstGameUI, "QuickStart", ButtonID.FirstButton);
			Button(gp.FirstGameUI, "ChangeAccount", ButtonID.FirstChangeAccountButton);
			gp.NormalGameUI = NormalPanel(anchor);
			gp.SelectServiceUI = ServicePanel(anchor);
			gp.LoginUI = LoginPanel(anchor);
			gp.CMMsgUI = NamePanel(anchor);
			gp.CMEmailUI = Panel(anchor, "Z_CMEmailUI");
			gp.SelectCharaterUI = CharacterPanel(anchor);
			gp.RegisterUI = RegisterPanel(anchor);
			gp.ForgetPassWordUI1 = Panel(anchor, "Z_ForgetPassWordUI1");
			gp.ForgetPassWordUI2 = Panel(anchor, "Z_ForgetPassWordUI2");
			gp.ClauseUI = Panel(anchor, "Z_ClauseUI");
			gp.Login91UI = Panel(anchor, "Z_Login91UI");
			gp.Login91SelectServerUI = Panel(anchor, "Z_Login91SelectServerUI");
			gp.Login91ModifyNameUI = Panel(anchor, "Z_Login91ModifyNameUI");
			gp.Login37wanUI = Panel(anchor, "Z_Login37wanUI");
			// Only these eight panels start inactive. UpdateUI, the two ForgetPassWord panels,
			// ClauseUI, the three Login91 panels and Login37wanUI stay active as created.
			// ReachLoginScreens then waits for FirstGameUI or NormalGameUI to be shown.
			foreach (GameObject p in new[] { gp.FirstGameUI, gp.NormalGameUI, gp.SelectServiceUI, gp.LoginUI, gp.CMMsgUI, gp.CMEmailUI, gp.SelectCharaterUI, gp.RegisterUI })
				p.SetActive(false);
		}

		static GameObject DB_TipsPrefab() { return Tagged<DBManager>("DBManager").n_TipsPrefab; }

		/// <summary>
		/// This is the bare screen every login panel starts from: a child of the anchor carrying
		/// NGUI's UIPanel.
		/// </summary>
		static GameObject Panel(GameObject parent, string name)
		{
			GameObject p = Child(parent, name);
			p.AddComponent<UIPanel>();
			return p;
		}

		/// <summary>
		/// The BoxCollider makes the object a tap target. The LoginUIButton's n_ButtonType tells
		/// the login scripts which action a tap on it means.
		/// </summary>
		static GameObject Button(GameObject parent, string name, ButtonID id)
		{
			GameObject b = Child(parent, name);
			b.AddComponent<BoxCollider>();
			b.AddComponent<LoginUIButton>().n_ButtonType = id;
			return b;
		}

		/// <summary>
		/// The UIInput's label is a child named "Label". Type sets UIInput.text on this object.
		/// </summary>
		static GameObject Input(GameObject parent, string name)
		{
			GameObject i = Child(parent, name);
			i.AddComponent<UIInput>().label = Text(i, "Label");
			return i;
		}

		/// <summary>The resource check: version, database download with its prompt, progress.</summary>
		static GameObject UpdatePanel(GameObject anchor, GamePanelManager gp)
		{
			GameObject p = Panel(anchor, "Z_UpdateUI");
			CheckResouresUpdate cu = p.AddComponent<CheckResouresUpdate>();
			p.AddComponent<CommonFunction>();
			CheckResouresLocal cl = p.AddComponent<CheckResouresLocal>();
			p.AddComponent<CheckResouresNet>();
			cu.n_GamePanelManager = gp;
			cl.n_ProgressBGSprite = Child(p, "Progress").AddComponent<UIFilledSprite>();
			cl.n_UpdateProgressLable = Text(p, "ProgressLabel", "0.00%");
			cl.n_UpdateTipsLable = Text(p, "TipsLabel");
			// This load finds the prompt only because the constructor ran RegisterResources, and
			// with it Resource_LoginUpdatePrompt, before StartScene("login") built this scene.
			cu.n_AppVersionTipsPrefab = (GameObject)Resources.Load("Login/UpdatePanel_prefab");
			return p;
		}

		/// <summary>The update prompt (UpdatePanelSP): update and cancel, which a forced update hides; it asks for the app's and the database's updates.</summary>
		void Resource_LoginUpdatePrompt()
		{
			GameObject prompt = new GameObject("UpdatePanel_prefab");
			UpdatePanelSP sp = prompt.AddComponent<UpdatePanelSP>();
			// Both buttons send their message to the prompt itself. ReachLoginScreens taps
			// n_button_OK whenever a prompt is found.
			sp.n_button_OK = MessageButton(prompt, "OK", prompt, "OnClick_Update");
			sp.n_button_Canel = MessageButton(prompt, "Cancel", prompt, "OnClick_Canel");
			Label(prompt, "Text");
			// The prompt is registered under the exact path UpdatePanel loads, already marked as a
			// prefab.
			Resources.Register("Login/UpdatePanel_prefab", Resources.AsPrefab(prompt));
		}

		/// <summary>A button that sends a message to a target (NGUI's UIButtonMessage).</summary>
		static GameObject MessageButton(GameObject parent, string name, GameObject target, string function)
		{
			GameObject b = Child(parent, name);
			b.AddComponent<BoxCollider>();
			UIButtonMessage m = b.AddComponent<UIButtonMessage>();
			m.target = target;
			m.functionName = function;
			return b;
		}

		/// <summary>The box that tells the player a login was refused.</summary>
		static GameObject AlertBoxPrefab()
		{
			GameObject box = new GameObject("AlertBox");
			UIAlertBox a = box.AddComponent<UIAlertBox>();
			a.messageLabel = Text(box, "Text");
			// Confirm and cancel both send OnClose to the box, so either one closes it.
			a.confirmBtn = MessageButton(box, "Confirm", box, "OnClose").GetComponent<UIButtonMessage>();
			a.cancelBtn = MessageButton(box, "Cancel", box, "OnClose").GetComponent<UIButtonMessage>();
			return Resources.AsPrefab(box);
		}

		/// <summary>The start screen of a player who has logged in before.</summary>
		static GameObject NormalPanel(GameObject anchor)
		{
			GameObject p = Panel(anchor, "Z_NormalGameStartUI");
			NormalGameStartHandle h = p.AddComponent<NormalGameStartHandle>();
			// "Inputer" is the button OpenLoginPanel taps on a returning player's start screen to
			// reach the login panel.
			h.myLoginButtons = new[] { Button(p, "Enter", ButtonID.NormalButton), Button(p, "Inputer", ButtonID.NormalChangeAccountButton) };
			h.accountGroup = Child(p, "Account");
			h.myAccountLabel = Text(h.accountGroup, "Label");
			return p;
		}

		GameObject LoginPanel(GameObject anchor)
		{
			GameObject p = Panel(anchor, "Z_LoginUIPanel");
			GameObject box = Child(p, "BoxPanel");
			LoginUIBoxPanelManager m = box.AddComponent<LoginUIBoxPanelManager>();
			m.n_InputAccount = Input(box, "Account");
			m.n_InputPassWord = Input(box, "PassWord");
			// Register and Back are not kept in fields: SignUp finds "Register" by name.
			LoginButton = Button(p, "Login", ButtonID.LoginButton);
			Button(p, "Register", ButtonID.ManualRegisterButton);
			Button(p, "Back", ButtonID.BackButton);
			return p;
		}

		/// <summary>Registration: the inputs check themselves when the register button is pressed.</summary>
		GameObject RegisterPanel(GameObject anchor)
		{
			GameObject p = Panel(anchor, "Z_RegisterUI");
			p.AddComponent<RegisterUIManager>().TipsPanel = Child(p, "Tips");
			GameObject box = Child(p, "BoxPanel");
			BoxPanelManager b = box.AddComponent<BoxPanelManager>();
			// With a last word the check has four words. The first password passes null, so it
			// gets only the three shared words.
			b.n_InputEmail = CheckedInput(box, "Account", CMMsgManager.CheckMsgType.Account, p, "已被使用");
			b.n_InputPassWord1 = CheckedInput(box, "PassWord1", CMMsgManager.CheckMsgType.PassWord, p, null);
			b.n_InputPassWord2 = CheckedInput(box, "PassWord2", CMMsgManager.CheckMsgType.PassWord2, p, "两次输入的密码不一致");
			// The repeated password is checked against the first password input.
			b.n_InputPassWord2.GetComponent<RegisterUICheckStatus>().n_CheckPassWordNeedInputOne = b.n_InputPassWord1;
			b.n_InputUserName = Input(box, "UserName");
			b.n_PhoneNumber = Input(box, "Phone");
			b.title = Child(box, "Title").AddComponent<UISprite>();
			b.titleBanding = Text(box, "TitleBanding");
			b.returnButton = Button(box, "Return", ButtonID.BackButton);
			// One click reaches both components. UIButtonMessage sends ChackAllWritedown to the
			// box, and the LoginUIButton on the same object receives the same OnClick as
			// NormalRegisterButton.
			RegisterButton = MessageButton(box, "Register", box, "ChackAllWritedown");
			RegisterButton.AddComponent<LoginUIButton>().n_ButtonType = ButtonID.NormalRegisterButton;
			// "Banding" is a plain child, with no collider or script.
			b.n_Btns = new[] { RegisterButton, b.returnButton, Child(box, "Banding") };
			return p;
		}

		/// <summary>An input that checks itself, with the words its check shows: empty, not letters or digits, length, and its own
		/// last word (the account: already used; the repeated password: not the same), none for the first password.</summary>
		static GameObject CheckedInput(GameObject box, string name, CMMsgManager.CheckMsgType type, GameObject registerUI, string lastWord)
		{
			GameObject i = Input(box, name);
			RegisterUICheckStatus c = i.AddComponent<RegisterUICheckStatus>();
			c.n_CheckMsgType = type;
			c.RegisterUIManager = registerUI;
			c.alertWords = lastWord == null ? new[] { "不能为空", "只能是字母或数字", "长度为6到12位" }
				: new[] { "不能为空", "只能是字母或数字", "长度为6到12位", lastWord };
			return i;
		}

		/// <summary>The server list: the last server and the list to pick from.</summary>
		static GameObject ServicePanel(GameObject anchor)
		{
			GameObject p = Panel(anchor, "Z_SelectServiceUI");
			CreateServiceItemManager m = p.AddComponent<CreateServiceItemManager>();
			m.background = Child(p, "Background");
			m.lastServiceItemPanel = Child(p, "LastServer");
			m.selectServiceItemPanel = Child(p, "ServerList");
			// EnterFirstServer looks under ItemParent for the first ServiceItemManager to tap.
			m.ItemParent = Child(m.selectServiceItemPanel, "Items");
			m.arrows = Child(m.selectServiceItemPanel, "Arrows").AddComponent<UISprite>();
			m.drager = m.ItemParent.AddComponent<UIDraggablePanel>();
			m.lastLoginTitle = Text(m.lastServiceItemPanel, "Title");
			m.lastLoginBg = Child(m.lastServiceItemPanel, "Bg").AddComponent<UISprite>();
			m.acterWord = new[] { "(有角色)", "区" };
			// Index 0, "Selected", is the only one built with a ServiceButton, so tapping it
			// enters the server; EnterFirstServer taps it after picking a list item. "Last" shows
			// the last server but does not enter.
			m.lastSelectedServiceObjs = new[] { ServerItem(m.lastServiceItemPanel, "Selected", true), ServerItem(m.lastServiceItemPanel, "Last", false) };
			// The list item is built with no parent, so it stands alone as the prefab's root
			// rather than sitting in the scene.
			GameObject item = ServerItem(null, "ServerItem", false);
			item.AddComponent<UIButtonMessage>();
			m.ItemPrefab = Resources.AsPrefab(item);
			return p;
		}

		static GameObject ServerItem(GameObject parent, string name, bool enters)
		{
			// A null parent gives a new root object. A parent gives a zeroed, unit-scaled child
			// from Child.
			GameObject i = parent != null ? Child(parent, name) : new GameObject(name);
			i.AddComponent<BoxCollider>();
			ServiceItemManager s = i.AddComponent<ServiceItemManager>();
			s.n_Button = i;
			s.n_Lable = Label(i, "Name");
			s.n_ServerStatusLabel = Text(i, "Status");
			s.n_AreaCode = Text(i, "Area");
			if (enters) i.AddComponent<LoginUIButton>().n_ButtonType = ButtonID.ServiceButton;
			return i;
		}

		static GameObject CharacterPanel(GameObject anchor)
		{
			GameObject p = Panel(anchor, "Z_SelectCharaterUI");
			SelectCharaterUIManager m = p.AddComponent<SelectCharaterUIManager>();
			m.DescriptionLable = Label(p, "Description");
			m.CharaterNameLable = Label(p, "Name");
			m.n_SelectCharaterAnimaPanel = Child(p, "Anima");
			m.n_SelectCharaterButtonPanel = Child(p, "Buttons");
			m.n_AttackDesObj = Child(p, "Attack");
			m.n_AttackDesObj.AddComponent<UISprite>();
			// EnterGame taps this button through the path "Buttons/Select", so both names matter.
			Button(m.n_SelectCharaterButtonPanel, "Select", ButtonID.SelectCharaterButton);
			return p;
		}

		/// <summary>Naming the role: a random or a typed name (checked when entered), checked by the server, then saved.</summary>
		static GameObject NamePanel(GameObject anchor)
		{
			GameObject p = Panel(anchor, "Z_CMMsgUI");
			CMMsgUIManager m = p.AddComponent<CMMsgUIManager>();
			m.TipsPanel = Child(p, "Tips");
			GameObject box = Child(p, "BoxPanel");
			CMMsgBoxPanelManager b = box.AddComponent<CMMsgBoxPanelManager>();
			b.n_InputName = Input(box, "Name");
			// functionName names the message the input sends when its text is submitted. Submit
			// sends that submission with "\n".
			b.n_InputName.GetComponent<UIInput>().functionName = "F_CheckMsg";
			CMMsgUICheckStatus name = b.n_InputName.AddComponent<CMMsgUICheckStatus>();
			name.n_CheckMsgType = CMMsgManager.CheckMsgType.Name;
			name.CMMsgUIManager = p;
			b.n_InputPassWord = Input(box, "PassWord");
			// The box and the panel's manager hold the same password input.
			m.n_InputPassWord = b.n_InputPassWord;
			// EnterGame finds "RandomName" and "Confirm" by name. It taps Confirm only after
			// F_GetInputStatus()[0] turns true, or after its wait runs out.
			Button(p, "RandomName", ButtonID.RandomNameButton);
			Button(p, "Confirm", ButtonID.ModifyNamePassWordButton);
			return p;
		}
	}
}
