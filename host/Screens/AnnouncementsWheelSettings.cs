// The start of the game: the login announcements and their banner (LoginADUI_*, LoginADBannerUI_*),
// the daily login reward wheel (LoginRewardPanelManager, LoginPrice*, LoginReward_*) and the settings
// panel "allPanel/SettingPanel" (SettingManager, GameSetting*, Account*, SettingNetManager,
// BindPhoneNumberDlg), as their prefabs and the home scene hold them. Art is blank.
using UnityEngine;
using SettingType = GameSettingButtonManager.GameSettingButtonType;
using CheckType = CMMsgManager.CheckMsgType;

namespace GameHost
{
	public sealed partial class Game
	{
		/// <summary>The announcements, which the home screen (GuanQiaCEOMgr.n_LoginADPrefab) shows after the login when no spin of the wheel is left.</summary>
		public GameObject LoginADPrefab;

		/// <summary>The home screen's announcement button and scrolling ad banner.</summary>
		public GameObject LoginADButton;
		public LoginADBannerUI_BannerManager LoginADBanner;

		void Resource_LoginAnnouncementsAndWheel()
		{
			// Field first: the wheel below and HomePart_Announcements take this same prefab. One
			// method keeps that order, which reflection would not.
			LoginADPrefab = LoginADPanel();
			Resources.Register("Prefabs/LoginADPanel", LoginADPrefab);
			Resources.Register("Prefabs/LoginRewardPanel", LoginRewardPanel(LoginADPrefab));
		}

		void Resource_Settings()
		{
			Resources.Register("allPanel/SettingPanel", SettingPanel());
		}

		/// <summary>The commands the game has sent to the server so far.</summary>
		public string[] SentCommands()
		{
			// A copy taken under a lock on the list, so requests recorded later do not change it.
			lock (Server.Requests) return Server.Requests.ToArray();
		}

		/// <summary>A player's Enter in an input field: NGUI submits the text typed.</summary>
		public static void Submit(GameObject input)
		{
			// A typed "\n" is what the input takes as Enter.
			input.SendMessage("OnInput", "\n");
		}

		//--------------------------------------------------------------- announcements
		/// <summary>The announcement list: one cell per ad (LoginADDB), the text of a link ad, the close button.</summary>
		static GameObject LoginADPanel()
		{
			GameObject p = new GameObject("LoginADPanel");
			p.AddComponent<UIPanel>();
			LoginADUI_Manager m = p.AddComponent<LoginADUI_Manager>();
			m.n_ADListParent = Child(p, "List");
			// The button cell carries a click button, the image cell does not.
			m.n_ADListCellButtonPrefab = ADCell("ADButtonCell", true);
			m.n_ADListCellImagePrefab = ADCell("ADImageCell", false);
			m.n_ADLinkContentParent = Child(p, "Content");
			m.n_ADLinkContentLabel = Text(m.n_ADLinkContentParent, "Text");
			MessageButton(m.n_ADLinkContentParent, "Back", p, "F_HideContent");
			// Its own tips prefab, not the one the managers share.
			m.n_TipsPrefab = TipsPrefab();
			m.alertWord = "活动关卡尚未开启";
			m.alertWord2 = "该活动关卡已结束";
			GameObject close = Child(p, "Close");
			close.AddComponent<BoxCollider>();
			close.AddComponent<LoginADUI_CloseButtonManager>();
			return Resources.AsPrefab(p);
		}

		/// <summary>An ad of the list: its image, and for a link, level or screen ad the button that follows it.</summary>
		static GameObject ADCell(string name, bool button)
		{
			GameObject c = new GameObject(name);
			c.AddComponent<BoxCollider>();
			c.AddComponent<LoginADUI_ADButtonUIManager>().n_ADButtonBG = Child(c, "BG").AddComponent<UISprite>();
			if (button)
			{
				LoginADUI_ADButtonManager b = c.AddComponent<LoginADUI_ADButtonManager>();
				b.n_ButtonLabel = Text(c, "Label");
				b.buttonWords = new[] { "查看详情", "立即前往" };
				// The click goes to the cell's own LoginADUI_ADButtonManager.
				UIButtonMessage click = c.AddComponent<UIButtonMessage>();
				click.target = c;
				click.functionName = "OnClickButton";
			}
			return Resources.AsPrefab(c);
		}

		/// <summary>The home screen's parts: the announcement button and the banner that scrolls through the ads.</summary>
		void HomePart_Announcements(GameObject anchor)
		{
			LoginADButton = Child(anchor, "LoginADButton");
			LoginADButton.AddComponent<BoxCollider>();
			LoginADButton.AddComponent<LoginAdBtn>().n_LoginADPrefab = LoginADPrefab;

			GameObject banner = Child(anchor, "ADBanner");
			LoginADBanner = banner.AddComponent<LoginADBannerUI_BannerManager>();
			LoginADBanner.n_LoginADPrefab = LoginADPrefab;
			LoginADBanner.n_ScrollPanel = Child(banner, "Scroll");
			LoginADBanner.n_ScrollPanelScript = LoginADBanner.n_ScrollPanel.AddComponent<UIPanel>();
			LoginADBanner.n_ADBannerListParent = Child(LoginADBanner.n_ScrollPanel, "List");
			GameObject cell = new GameObject("ADBannerCell");
			cell.AddComponent<BoxCollider>();
			cell.AddComponent<LoginADUI_ADButtonUIManager>().n_ADButtonBG = Child(cell, "BG").AddComponent<UISprite>();
			cell.AddComponent<LoginADBannerUI_ADButtonManager>();
			LoginADBanner.n_ADBannerListCellButtonPrefab = Resources.AsPrefab(cell);
			// Button ads and image ads use the same cell.
			LoginADBanner.n_ADBannerListCellImagePrefab = LoginADBanner.n_ADBannerListCellButtonPrefab;
			// The bottom bar's buttons (UnderBar_ScrollMgr, whose Click_Activity a banner calls), where the scene has them.
			UnderBar_ScrollMgr buttons = Object.FindObjectOfType<UnderBar_ScrollMgr>();
			// Found only if the bottom bar is already in the scene. Otherwise n_CommonBtnPanel
			// stays unset, so this must run after the bar is built.
			if (buttons != null) LoginADBanner.n_CommonBtnPanel = buttons.gameObject;
		}

		//--------------------------------------------------------------- login reward wheel
		/// <summary>The wheel of twelve prizes, the spin button, the times left and the prize won.</summary>
		static GameObject LoginRewardPanel(GameObject adPanel)
		{
			GameObject p = new GameObject("LoginRewardPanel");
			p.AddComponent<UIPanel>();
			LoginRewardPanelManager m = p.AddComponent<LoginRewardPanelManager>();
			m.n_LoginADPrefab = adPanel;
			// The prize tip, separate from the shared tips prefab.
			m.n_InitTipsPrefab = LoginRewardTipPrefab();

			GameObject wheel = Child(p, "Wheel");
			LoginPriceTurn turn = wheel.AddComponent<LoginPriceTurn>();
			turn.n_LoginRewardPanelManager = m;
			turn.n_IconParent = Child(wheel, "Items");
			// The second argument names the sprite child of each prize kind.
			turn.n_PriceItem = PriceItem("PriceItem", "Card");
			turn.n_PriceItem_Cash = PriceItem("PriceItem_Cash", "Cash");
			turn.n_PriceItem_Gold = PriceItem("PriceItem_Gold", "Gold");
			turn.n_PriceItem_EXP = PriceItem("PriceItem_EXP", "Exp");
			m.n_LoginPriceTurn = turn;

			GameObject spin = Child(p, "Spin");
			spin.AddComponent<BoxCollider>();
			LoginPriceButton button = spin.AddComponent<LoginPriceButton>();
			button.n_LoginRewardPanelManager = m;
			button.n_SpriteButtonLable1 = Text(spin, "Label1", "开始");
			button.n_SpriteButtonLable2 = Text(spin, "Label2", "抽奖");
			m.n_LoginPriceButton = button;

			GameObject times = Child(p, "Times");
			LoginReward_Message_RewardTimesManager t = times.AddComponent<LoginReward_Message_RewardTimesManager>();
			t.n_LableReward = Text(times, "Label");
			t.n_SpriteOne = Child(times, "One").AddComponent<UIFilledSprite>();
			t.n_SpriteTwo = Child(times, "Two").AddComponent<UIFilledSprite>();
			t.n_SpriteThree = Child(times, "Three").AddComponent<UIFilledSprite>();
			m.n_TimesManager = t;

			GameObject message = Child(p, "Message");
			LoginReward_Message_ImageManager im = message.AddComponent<LoginReward_Message_ImageManager>();
			// The prize parts start hidden until a prize is shown.
			im.n_SpriteIcon = HiddenFilledSprite(message, "Icon");
			im.n_SpriteGold = HiddenFilledSprite(message, "Gold");
			im.n_SpriteCash = HiddenFilledSprite(message, "Cash");
			im.n_SpriteExp = HiddenFilledSprite(message, "Exp");
			im.n_LableFront = Text(message, "Front", "恭喜获得");
			im.n_LableDescription = Text(message, "Description");
			im.n_LableFront.enabled = false;
			im.n_LableDescription.enabled = false;
			m.n_ImageManager = im;

			// A lucky bag won: the card drawn from it (UseBag_ByLogin), shown over the wheel.
			m.UsePropsQKD_Anim = Child(p, "UsePropsQKD");
			// Inactive before its script is added. Copies of the panel keep it hidden, with
			// UseBag_ByLogin asleep, until a bag is won.
			m.UsePropsQKD_Anim.SetActive(false);
			m.UsePropsQKD_Anim.AddComponent<UseBag_ByLogin>();
			return Resources.AsPrefab(p);
		}

		static UIFilledSprite HiddenFilledSprite(GameObject parent, string name)
		{
			UIFilledSprite s = Child(parent, name).AddComponent<UIFilledSprite>();
			s.enabled = false;
			return s;
		}

		/// <summary>A prize on the wheel: its kind's sprite, its icon and its name or amount.</summary>
		static GameObject PriceItem(string name, string kind)
		{
			GameObject i = new GameObject(name);
			Child(i, kind).AddComponent<UISprite>();
			LoginPriceItemManager m = i.AddComponent<LoginPriceItemManager>();
			m.n_Lable = Text(i, "Label");
			m.n_SpriteIcon = Child(i, "Icon").AddComponent<UIFilledSprite>();
			return Resources.AsPrefab(i);
		}

		/// <summary>The tip that tells the prize after the wheel closes.</summary>
		static GameObject LoginRewardTipPrefab()
		{
			GameObject tip = new GameObject("LoginRewardTips");
			LoginReward_TipsManager m = tip.AddComponent<LoginReward_TipsManager>();
			m.n_Lable1 = Text(tip, "Label1", "恭喜获得");
			m.n_Lable2 = Text(tip, "Label2");
			m.n_Sprite = Child(tip, "Icon").AddComponent<UIFilledSprite>();
			m.n_SpriteBG = Child(tip, "BG").AddComponent<UISlicedSprite>();
			return Resources.AsPrefab(tip);
		}

		//--------------------------------------------------------------- settings
		/// <summary>
		/// The settings panel: the account, the game settings box (music, sound, animation, feedback), the
		/// account box (switch account, change password) behind its tab, the phone binding.
		/// </summary>
		static GameObject SettingPanel()
		{
			GameObject p = new GameObject("SettingPanel");
			// Tagged, as its scripts look for it.
			p.tag = "SettingPanelManager";
			p.AddComponent<UIPanel>();
			SettingManager sm = p.AddComponent<SettingManager>();
			SettingNetManager net = p.AddComponent<SettingNetManager>();
			// One tips prefab for the feedback and password dialogs.
			GameObject tips = TipsPrefab();

			GameObject account = Label(p, "Account");
			// The script and the label it writes to are on the same object.
			account.AddComponent<AccountMessageManager>().n_LableAccount = account.GetComponent<UILabel>();

			GameObject box = Child(p, "MainBox");
			MainBoxManager main = box.AddComponent<MainBoxManager>();
			sm.n_MainBox = box;

			GameObject setting = Child(box, "BoxGameSetting");
			GameSettingButtonManager gs = setting.AddComponent<GameSettingButtonManager>();
			gs.n_CheckBoxBGM = SettingCheckbox(setting, "BGM", SettingType.BGMButton);
			gs.n_CheckBoxSound = SettingCheckbox(setting, "Sound", SettingType.SountButton);
			gs.n_CheckBoxAnimation = SettingCheckbox(setting, "Animation", SettingType.GameAnimationButton);
			GameObject feedback = Child(setting, "Feedback");
			feedback.AddComponent<BoxCollider>();
			feedback.AddComponent<GameSettingButton>().n_ButtonType = SettingType.SuggestionFeedBackButton;
			gs.n_SuggestFeedbackPrefab = FeedbackPrefab(tips);
			main.n_BoxGameSetting = setting;

			GameObject accountBox = Child(box, "BoxGameAccount");
			AccountManagerButtonManager am = accountBox.AddComponent<AccountManagerButtonManager>();
			am.n_ModifyPassWordPrefab = ModifyPassWordPrefab(tips);
			MessageButton(accountBox, "ChangeAccount", accountBox, "AccountChangeButton");
			MessageButton(accountBox, "ModifyPassWord", accountBox, "PassWordModifyButton");
			main.n_BoxGameAccount = accountBox;

			main.n_91Accout = Child(box, "Box91Account");
			// Both messages go to the MainBox object, where MainBoxManager is.
			main.n_91Btn = MessageButton(main.n_91Accout, "91", box, "OnClick91");
			main.n_91BBSBtn = MessageButton(main.n_91Accout, "BBS", box, "OnClick18183");

			// Each tab shows one box and hides the other. accountBox is the one listed in
			// m_CloseObj.
			Tab(p, "SettingTab", setting, accountBox);
			Tab(p, "AccountTab", accountBox, setting);
			sm.m_CloseObj = new[] { accountBox };

			net.nBindPhoneNum_Btn = MessageButton(p, "BindPhone", p, "BindPhoneNum_btn");
			net.n_PhoneNum_Label = Text(p, "Phone");
			net.n_Box_BindPhoneNumberDlg_Prefab = BindPhonePrefab();
			return Resources.AsPrefab(p);
		}

		/// <summary>A toggle of the game settings: NGUI's checkbox, whose click the settings button hands on.</summary>
		static UICheckbox SettingCheckbox(GameObject parent, string name, SettingType type)
		{
			GameObject c = Child(parent, name);
			c.AddComponent<BoxCollider>();
			UICheckbox box = c.AddComponent<UICheckbox>();
			box.checkSprite = Child(c, "Check").AddComponent<UISprite>();
			// GameSettingButton sits beside the checkbox so the same click reaches both.
			c.AddComponent<GameSettingButton>().n_ButtonType = type;
			return box;
		}

		static void Tab(GameObject parent, string name, GameObject show, GameObject hide)
		{
			GameObject t = Child(parent, name);
			t.AddComponent<BoxCollider>();
			UIPanelSwitcherButton s = t.AddComponent<UIPanelSwitcherButton>();
			s.showPanels = new[] { show };
			s.hidePanels = new[] { hide };
		}

		/// <summary>Change password: old, new and repeat, each checked when entered; confirm and cancel.</summary>
		static GameObject ModifyPassWordPrefab(GameObject tips)
		{
			GameObject p = new GameObject("ModifyPassWord");
			AccountBox_ModifyPassWordManager m = p.AddComponent<AccountBox_ModifyPassWordManager>();
			GameObject inputs = Child(p, "Inputs");
			AccountBox_ModifyPassWord_InputManager im = inputs.AddComponent<AccountBox_ModifyPassWord_InputManager>();
			GameObject oldInput = CheckedPassWord(inputs, "Old", CheckType.OldPassWord, im, tips);
			GameObject newInput = CheckedPassWord(inputs, "New", CheckType.PassWord, im, tips);
			GameObject repeat = CheckedPassWord(inputs, "Repeat", CheckType.PassWord2, im, tips);
			// The repeated password is checked against the new one, not the old one.
			repeat.GetComponent<AccountBox_ModifyPassWord_InputCheckStatus>().n_CheckPassWordNeedInputOne = newInput;
			im.n_InputOldPassWordManager = oldInput.GetComponent<UIInput>();
			im.n_InputNewPassWordManager = newInput.GetComponent<UIInput>();
			im.n_InputConfirmPassWordManager = repeat.GetComponent<UIInput>();
			m.n_InputManager = inputs;

			GameObject buttons = Child(p, "Buttons");
			buttons.AddComponent<AccountBox_ModifyPassWord_ButtonManager>().n_TipsPrefab = tips;
			foreach (var b in new[] { AccountBox_ModifyPassWord_ButtonManager.AccountBox_ModifyPassWord_ButtonType.ConfirmButton, AccountBox_ModifyPassWord_ButtonManager.AccountBox_ModifyPassWord_ButtonType.CancelButton })
			{
				// Named by the enum value, e.g. "ConfirmButton".
				GameObject button = Child(buttons, b.ToString());
				button.AddComponent<BoxCollider>();
				button.AddComponent<AccountBox_ModifyPassWord_Button>().n_ButtonType = b;
			}
			m.n_ButtonManager = buttons;
			return Resources.AsPrefab(p);
		}

		static GameObject CheckedPassWord(GameObject parent, string name, CheckType type, AccountBox_ModifyPassWord_InputManager manager, GameObject tips)
		{
			GameObject i = Input(parent, name);
			i.GetComponent<UIInput>().functionName = "F_CheckMsg";
			AccountBox_ModifyPassWord_InputCheckStatus c = i.AddComponent<AccountBox_ModifyPassWord_InputCheckStatus>();
			c.n_CheckMsgType = type;
			c.n_InputManager = manager;
			c.n_TipsPrefab = tips;
			return i;
		}

		/// <summary>Feedback: the text and its confirm and cancel buttons.</summary>
		static GameObject FeedbackPrefab(GameObject tips)
		{
			GameObject p = new GameObject("SuggestFeedback");
			p.AddComponent<IAlertBase>();
			GameObject box = Child(p, "Box");
			AccountBox_SuggestFeedback_ButtonManager m = box.AddComponent<AccountBox_SuggestFeedback_ButtonManager>();
			m.n_TipsPrefab = tips;
			m.n_InputSuggestFeedback = Input(box, "Text").GetComponent<UIInput>();
			foreach (var b in new[] { AccountBox_SuggestFeedback_ButtonManager.AccountBox_SuggestFeedback_ButtonType.ConfirmButton, AccountBox_SuggestFeedback_ButtonManager.AccountBox_SuggestFeedback_ButtonType.CancelButton })
			{
				GameObject button = Child(box, b.ToString());
				button.AddComponent<BoxCollider>();
				button.AddComponent<AccountBox_SuggestFeedback_Button>().n_ButtonType = b;
			}
			return Resources.AsPrefab(p);
		}

		/// <summary>Binding a phone number: the number, its error label, OK and close.</summary>
		static GameObject BindPhonePrefab()
		{
			GameObject p = new GameObject("BindPhoneNumberDlg");
			p.AddComponent<IAlertBase>();
			BindPhoneNumberDlg d = p.AddComponent<BindPhoneNumberDlg>();
			d.n_InputWt = Input(p, "Number").GetComponent<UIInput>();
			d.n_ErrorLabel = Text(p, "Error");
			MessageButton(p, "OK", p, "OK_Btn");
			MessageButton(p, "Close", p, "Close_Btn");
			return Resources.AsPrefab(p);
		}
	}
}
