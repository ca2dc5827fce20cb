// The start of the game: the card gallery (allPanel/TujianPanel, opened from the home scene)
// (its card detail alert, AlertPrefab/CardInfo_DetailDesc, is the one of FormationBag.cs), and the scenes
// of the new-player guide that the login sends a new player to (FirstPowerUpFight, the first
// fight, its play being the fights' alert of CrusadeTreasureArena.cs, its power-up the guide's own panels over the
// bag's list; FirstFormation, the first formation). Art is blank: sprites and labels are empty
// widgets; the few atlases the scripts measure hold named sprites with a size.
using UnityEngine;
using Step = BeginnerGuideDataType.BeginnerGuideStep;

namespace GameHost
{
	public sealed partial class Game
	{
		/// <summary>Small builders of this file's widgets.</summary>
		static class GuideKit
		{
			/// <summary>An atlas asset whose sprites have the names and the size given.</summary>
			public static UIAtlas Atlas(string name, float width, float height, params string[] sprites)
			{
				GameObject go = PrefabRoot(name);
				UIAtlas atlas = go.AddComponent<UIAtlas>();
				foreach (string s in sprites) atlas.spriteList.Add(new UIAtlas.Sprite { name = s, outer = new Rect(0f, 0f, width, height) });
				Prefab(go);
				return atlas;
			}
		}

		//--------------------------------------------------------------- gallery
		/// <summary>The gallery panel that the bottom bar instantiates (UnderBarNew_BtnMgr, showBtn_type.Tujian).</summary>
		void Resource_Gallery()
		{
			GameObject root = PrefabRoot("TujianPanel");
			root.AddComponent<UIPanel>();
			TuJianView view = root.AddComponent<TuJianView>();
			// The page size (Tujian_count) comes from Adaptation, which the game's scene root holds; the host's home scene has none.
			root.AddComponent<Adaptation>();

			GameObject chose = Child(root, "ChosePanel");
			TuJianchoseMgr choseMgr = chose.AddComponent<TuJianchoseMgr>();
			choseMgr.title = Text(chose, "Title");
			choseMgr.humNum = Text(chose, "HumNum");
			choseMgr.equNum = Text(chose, "EquNum");
			choseMgr.skillNum = Text(chose, "SkillNum");
			choseMgr.GameShotImg = Widget<UIFilledSprite>(chose, "GameShot");
			choseMgr.ViewMgr = view;
			foreach (string kind in new[] { "Human", "Equ", "Skill", "Close" }) MessageButton(chose, kind, chose, "OnClick" + kind);

			GameObject list = Child(root, "ViewPanel");
			TuJianListMgr listMgr = list.AddComponent<TuJianListMgr>();
			TuJianTabMgr tabs = Child(list, "TabPanel").AddComponent<TuJianTabMgr>();
			tabs.Btn_pre = TabButtonPrefab();
			tabs.ListMgr = listMgr;
			GameObject infos = Panel(list, "InfoListPanel(TuJian)");
			infos.AddComponent<UIDraggablePanel>();
			TuJianListPanelMgr pages = infos.AddComponent<TuJianListPanelMgr>();
			pages.Pre_Info = InfoItemPrefab();
			GameObject more = PrefabRoot("MoreBtn");
			more.AddComponent<BoxCollider>();
			more.AddComponent<UIButtonMessage>().functionName = "AddMoreInfo";
			pages.Pre_MoreBtn = Prefab(more);
			pages.Pre_LastBtn = MessageButton(list, "LastBtn", infos, "LastPage_OnClick");
			pages.Pre_LastBtn.AddComponent<UIFilledSprite>();
			pages.Pre_NextBtn = MessageButton(list, "NextBtn", infos, "NextPage_OnClick");
			pages.Pre_NextBtn.AddComponent<UIFilledSprite>();
			pages.Pre_PageLabel = Label(list, "PageLabel");
			listMgr.TabManager = tabs;
			listMgr.ListManager = pages;

			GameObject switcher = Child(root, "SwitchPanel");
			MessageButton(switcher, "Back", root, "OnClickChooseBtn");

			view.chosePanel = choseMgr;
			view.viewPanel = listMgr;
			view.switchPanel = switcher;
			list.SetActive(false);
			switcher.SetActive(false);
			Resources.Register("allPanel/TujianPanel", Prefab(root));
		}

		/// <summary>A tab of the gallery's list: its sprite gives the tab its size.</summary>
		static GameObject TabButtonPrefab()
		{
			string[] names = { "ren", "xian", "yao", "fo", "wuqi", "fangju", "zuoqi", "fabao", "zhuanshenjineng", "shenjiangjineng" };
			string[] sprites = new string[names.Length * 2];
			for (int i = 0; i < names.Length; i++)
			{
				sprites[2 * i] = "Tujian_XT_02_" + names[i];
				sprites[2 * i + 1] = sprites[2 * i] + "2";
			}
			UIAtlas atlas = GuideKit.Atlas("TujianAtlas", 140f, 60f, sprites);
			GameObject tab = PrefabRoot("TabBtn");
			tab.AddComponent<UIPanel>();
			tab.AddComponent<BoxCollider>();
			UISprite back = Widget<UISprite>(tab, "Back");
			back.atlas = atlas;
			tab.AddComponent<TuJianTabBtn>().BtnBackImg = back;
			return Prefab(tab);
		}

		/// <summary>One card of the gallery's page: head, name, and the mask over what is not collected.</summary>
		static GameObject InfoItemPrefab()
		{
			GameObject item = PrefabRoot("TuJianInfo");
			item.AddComponent<UIPanel>();
			item.AddComponent<BoxCollider>();
			TuJianInfoMgr info = item.AddComponent<TuJianInfoMgr>();
			info.infoHead = Widget<UIFilledSprite>(item, "Head");
			info.infoName = Text(item, "Name");
			info.infoMask = new[] { Widget<UIFilledSprite>(item, "Mask"), Widget<UIFilledSprite>(item, "MaskLock") };

			GameObject skill = PrefabRoot("TuJianSkillInfo");
			TuJianSkillInfo skillInfo = skill.AddComponent<TuJianSkillInfo>();
			skillInfo.skillName = Text(skill, "Name");
			skillInfo.skillDesc = Text(skill, "Desc");
			skillInfo.skillPic = Widget<UIFilledSprite>(skill, "Pic");
			MessageButton(skill, "Close", skill, "OnClick_Close");
			info.Pre_SkillInfo = Prefab(skill);
			return Prefab(item);
		}
			//--------------------------------------------------------------- guide
		/// <summary>Named children that the guide's managers switch on one at a time (finger, tips box, cover animations).</summary>
		static GameObject[] GuideFrames(GameObject parent, string name, int count)
		{
			GameObject[] frames = new GameObject[count];
			for (int i = 0; i < count; i++)
			{
				frames[i] = Child(parent, name + (i + 1));
				frames[i].AddComponent<UISprite>();
				frames[i].SetActive(false);
			}
			return frames;
		}

		static BeginnerGuide_FingerAniamtionManager GuideFinger(GameObject parent, int count)
		{
			BeginnerGuide_FingerAniamtionManager m = Widget<BeginnerGuide_FingerAniamtionManager>(parent, "Finger");
			m.n_FingerAnimation = GuideFrames(m.gameObject, "Animation", count);
			return m;
		}

		static BeginnerGuide_TipsCoverManager GuideTipsCover(GameObject parent, int count)
		{
			BeginnerGuide_TipsCoverManager m = Widget<BeginnerGuide_TipsCoverManager>(parent, "TipsCover");
			m.n_TipsCoverAnimation = GuideFrames(m.gameObject, "TipsCoverAnimation", count);
			return m;
		}

		static BeginnerGuide_TipsBoxAnimationManager GuideTipsBox(GameObject parent)
		{
			BeginnerGuide_TipsBoxAnimationManager m = Widget<BeginnerGuide_TipsBoxAnimationManager>(parent, "TipsBox");
			m.n_TipsBoxAnimation = GuideFrames(m.gameObject, "TipsBoxAnimation", 3);
			return m;
		}

		/// <summary>The finger-gestures object that the tips instantiate when the scene has none.</summary>
		static GameObject GuideGestures()
		{
			GameObject g = PrefabRoot("Mouse Gestures");
			g.AddComponent<FingerGestures>();
			return Prefab(g);
		}

		/// <summary>The dialogue tip (BeginnerGuideTips3): two speakers' heads, the text, and the cover that a tap takes to the next step.</summary>
		static BeginnerGuideTips3Manager GuideTips3(GameObject parent, GameObject gestures)
		{
			GameObject tips = Child(parent, "Tips3");
			BeginnerGuideTips3Manager m = tips.AddComponent<BeginnerGuideTips3Manager>();
			m.n_CoverPanelManager = Widget<BeginnerGuideTips3_CoverPanelManager>(tips, "CoverPanel");
			BeginnerGuideTips3_CoverPanelButton cover = Button<BeginnerGuideTips3_CoverPanelButton>(m.n_CoverPanelManager.gameObject, "Cover");
			m.n_CoverPanelManager.n_CoverObject = cover.gameObject;
			cover.n_Manager = m.n_CoverPanelManager;
			BeginnerGuideTips3_IconPanelManager icons = Widget<BeginnerGuideTips3_IconPanelManager>(tips, "IconPanel");
			icons.n_LeftPlayer = Child(icons.gameObject, "LeftPlayer");
			icons.n_RightPlayer = Child(icons.gameObject, "RightPlayer");
			icons.n_IconLeft = Widget<UIFilledSprite>(icons.n_LeftPlayer, "Icon");
			icons.n_IconRight = Widget<UIFilledSprite>(icons.n_RightPlayer, "Icon");
			icons.n_RightPlayerLable = Text(icons.n_RightPlayer, "Name");
			m.n_IconPanelManager = icons;
			m.n_LabelPanelManager = Widget<BeginnerGuideTips3_LablePanelManager>(tips, "LablePanel");
			m.n_LabelPanelManager.n_Lable = Text(m.n_LabelPanelManager.gameObject, "Label");
			BeginnerGuideTips3_AlphaManager alpha = tips.AddComponent<BeginnerGuideTips3_AlphaManager>();
			alpha.n_FingerGesturesPrefab = gestures;
			alpha.n_FingerGesturesPrefabParent = parent;
			alpha.n_BGObject = Widget<UIFilledSprite>(tips, "BG");
			alpha.n_IconLeftObject = icons.n_IconLeft;
			alpha.n_IconRightObject = icons.n_IconRight;
			alpha.n_LableObject = m.n_LabelPanelManager.n_Lable;
			alpha.n_LeftNameBG = Widget<UIFilledSprite>(icons.n_LeftPlayer, "NameBG");
			alpha.n_RightNameBG = Widget<UIFilledSprite>(icons.n_RightPlayer, "NameBG");
			alpha.n_LeftNameLable = Text(icons.n_LeftPlayer, "Name");
			alpha.n_RightNameLable = icons.n_RightPlayerLable;
			m.n_AlphaManager = alpha;
			return m;
		}

		/// <summary>An alert that the guide shows over its scene (fight lost / won): a panel with its text and the button the finger points at.</summary>
		static GameObject GuideAlert<T>(string name, string button, out T handler) where T : Component
		{
			GameObject a = PrefabRoot(name);
			a.AddComponent<UIPanel>();
			Label(a, "Text");
			handler = Button<T>(a, button);
			return Prefab(a);
		}

		/// <summary>A step button of the first fight (FirstPowerUpFight_MainUIPanel_Button): it takes the manager and the true-data manager to its step.</summary>
		static GameObject GuideStepButton(GameObject parent, string name, Step step)
		{
			FirstPowerUpFight_MainUIPanel_Button b = Button<FirstPowerUpFight_MainUIPanel_Button>(parent, name);
			b.n_ButtonType = step;
			return b.gameObject;
		}

		/// <summary>The card list that steps eight and ten open (PropsView, as the bag's list): tabs, the list, its buttons and cell prefabs.</summary>
		static PropsView GuidePropsView(GameObject parent)
		{
			GameObject root = Child(parent, "ListPanel");
			PropsView v = root.AddComponent<PropsView>();
			GameObject[] tabs = new GameObject[6];
			string[] names = { "SJ", "WQ", "FJ", "ZQ", "BW", "DJ" };
			for (int i = 0; i < 6; i++)
			{
				tabs[i] = MessageButton(root, "Tab_Btn_" + names[i], root, "OnTabBtnClick_" + names[i]);
				Widget<UISlicedSprite>(tabs[i], "Sprite");
			}
			v.Tab_Btn_SJ = tabs[0]; v.Tab_Btn_WQ = tabs[1]; v.Tab_Btn_FJ = tabs[2]; v.Tab_Btn_ZQ = tabs[3]; v.Tab_Btn_BW = tabs[4]; v.Tab_Btn_DJ = tabs[5];
			v.ListPanel = Panel(root, "List");
			v.ListPanel.AddComponent<UIDraggablePanel>().verticalScrollBar = Widget<UIScrollBar>(root, "ScrollBar");
			v.Btn_paiXu = MessageButton(root, "Sort", root, "OnSeachBtnClick");
			v.Btn_selOk = Child(root, "SelOk");
			v.Btn_selCancel = Child(root, "SelCancel");
			v.Lab_RongLiang = Label(root, "RongLiang");
			v.Lab_RLStr = Label(root, "RLStr");
			GameObject cell = PrefabRoot("UseCardItem");
			cell.AddComponent<BoxCollider>();
			ListUseCardMgr c = cell.AddComponent<ListUseCardMgr>();
			c.img_head = Widget<UIFilledSprite>(cell, "Head").gameObject;
			c.Lab_name = Text(cell, "Name");
			c.Lab_lv = Text(cell, "Level");
			c.start = PowerUpShopParts.Stars(cell);
			v.Pre_UseCardItem = Prefab(cell);
			return v;
		}

		/// <summary>
		/// The first fight (LoginDB.GameGuideType.PowerUpFight): the boss and its dialogue tips (steps 1-6, 16-20), the fight
		/// played as the fights' alert, the power-up panel (steps 7, 9, 12-15) and the guide's card list over the bag's list
		/// (steps 8, 10-11), with the buttons each step's finger points at.
		/// </summary>
		void Build_FirstPowerUpFight()
		{
			GameObject anchor = UIRoot().transform.Find("Camera/Anchor").gameObject;
			GameObject gestures = GuideGestures();

			GameObject managerObj = Child(anchor, "FirstPowerUpFightUIManager");
			managerObj.tag = "DataManager";
			FirstPowerUpFightUIManager m = managerObj.AddComponent<FirstPowerUpFightUIManager>();

			GameObject bossUI = Child(anchor, "BossFightUIPanel");
			FirstPowerUpFight_BossFightUIPanelManager boss = bossUI.AddComponent<FirstPowerUpFight_BossFightUIPanelManager>();
			boss.n_Tips3Manager = GuideTips3(bossUI, gestures);
			boss.n_TipsCoverManager = GuideTipsCover(bossUI, 5);
			boss.n_FingerAnimationManager = GuideFinger(bossUI, 7);
			boss.n_BossPanel = Child(bossUI, "BossPanel");
			GuideStepButton(boss.n_BossPanel, "Boss", Step.Five).AddComponent<UIFilledSprite>();
			GuideStepButton(bossUI, "FightAgain", Step.Seventeen);
			Button<FirstPowerUpFight_TipsButtonManager>(bossUI, "Skip");
			m.n_FirstPowerUpFight_BossFightUIPanelManager = boss;

			GameObject powerUp = Child(anchor, "PowerUpPanel");
			PowerUpPanelManager p = powerUp.AddComponent<PowerUpPanelManager>();
			PowerUpPanelInitDataManager init = powerUp.AddComponent<PowerUpPanelInitDataManager>();
			init.n_CardInfo = Child(powerUp, "IntoCard");
			init.n_IntoCardLable = Text(init.n_CardInfo, "Label");
			p.n_Tips3Manager = GuideTips3(powerUp, gestures);
			p.n_TipsCoverManager = GuideTipsCover(powerUp, 5);
			p.n_FingerAnimationManager = GuideFinger(powerUp, 5);
			p.n_TipsBoxAnimationManager = GuideTipsBox(powerUp);
			p.n_MainUIPanelManager = Widget<PowerUpPanel_MainUIPanel>(powerUp, "MainUIPanel");
			GameObject back = p.n_MainUIPanelManager.n_BackPanelManager = Child(p.n_MainUIPanelManager.gameObject, "BackPanel");
			PowerUpPanel_MainUIPanel_InfoPanelManager info = Widget<PowerUpPanel_MainUIPanel_InfoPanelManager>(p.n_MainUIPanelManager.gameObject, "InfoPanel");
			info.n_BtnSelectMainCard = GuideStepButton(info.gameObject, "SelectMainCard", Step.Eight);
			info.n_CardInfo = Child(info.gameObject, "CardInfo");
			info.n_SelectBack = Child(info.gameObject, "SelectBack");
			p.n_MainUIPanelManager.n_InfoPanelManager = info;
			// The material slot asks the panel to change to the list (F_ChangeUI: step ten); then power up (13), the result's next (15), close (Btn_xx: 16).
			BeginnerGuide_CoverButton material = Button<BeginnerGuide_CoverButton>(back, "SelectMaterial");
			material.RecvTarget = powerUp;
			material.FunctionName = "F_ChangeUI";
			GuideStepButton(back, "PowerUp", Step.Thirteen);
			GuideStepButton(back, "Next", Step.Fifteen);
			Button<Btn_xx>(powerUp, "Close").m_proType = Btn_xx.EM_ProType.XX;
			p.n_FirstPowerUpFightUIManager = m;
			p.n_Lable1 = Label(powerUp, "Lable1");
			p.n_Lable2 = Label(powerUp, "Lable2");
			m.n_PowerUpPanel = powerUp;
			m.n_PowerUpPanelManager = p;
			m.n_SelMainCard = Child(powerUp, "SelMainCard");

			// The guide's list over the bag's list: its parts show from step eight; its buttons pick the card (9), a material (11) and OK (12).
			GameObject listUI = Child(anchor, "ListPanelUI");
			FirstPowerUpFight_ListPanelManager list = listUI.AddComponent<FirstPowerUpFight_ListPanelManager>();
			list.n_FingerAnimationManager = GuideFinger(listUI, 3);
			list.n_TipsBoxAnimationManager = GuideTipsBox(listUI);
			list.n_TipsCoverManager = GuideTipsCover(listUI, 3);
			list.n_BackGroundPanel = Child(listUI, "BackGround");
			// The material cells that PropsView's reply fills (it finds "ListViewPanel" by name).
			list.n_ListViewPanel = Child(listUI, "ListViewPanel");
			PUR_ListPanel_CreateListCellManager cells = list.n_ListViewPanel.AddComponent<PUR_ListPanel_CreateListCellManager>();
			cells.n_CellPraentPanel = Panel(list.n_ListViewPanel, "Cells");
			cells.n_PowerUpCellMaterialPrefab = PowerUpShopParts.MaterialCell();
			list.n_TabBackGroudnPanel = Child(listUI, "TabBackGround");
			list.n_TabButtonPanel = Child(listUI, "TabButton");
			list.n_GamePanelManager = Widget<FirstPowerUpFight_ListPanel_GamePanelManager>(listUI, "GamePanel");
			list.n_GamePanelManager.n_BGPanel = Child(list.n_GamePanelManager.gameObject, "BG");
			GameObject buttons = list.n_GamePanelManager.n_ButtonPanel = Child(list.n_GamePanelManager.gameObject, "Buttons");
			GuideStepButton(buttons, "Card", Step.Nine);
			GuideStepButton(buttons, "Material", Step.Eleven);
			GuideStepButton(buttons, "OK", Step.Twelve);
			list.n_SelCardSign = Widget<UIFilledSprite>(listUI, "SelCardSign");
			m.n_FirstPowerUpFight_ListPanelManager = list;
			// The bag's list (PropsView) is awake from the start: step eight fills it, and step ten asks it again (initView).
			m.n_ListPanel = GuidePropsView(anchor).gameObject;

			GameObject fight = FightPrefab();
			m.n_FightAnimation = fight;
			PowerUpPanel_UIButton toPowerUp;
			m.n_FightFailTips = GuideAlert("FightFailTips", "PowerUp", out toPowerUp);
			toPowerUp.nButtonType = PowerUpPanel_UIButton.ButtonType.PowerUpButton;
			FirstPowerUpFight_MainUIPanel_Button reward;
			m.n_FightSuccessTips = GuideAlert("FightSuccessTips", "Reward", out reward);
			reward.n_ButtonType = Step.Nineteen;

			GameObject trueData = Child(anchor, "00TrueData_FirstPowerUpFight");
			TrueData_FirstPowerUpFightMgr t = trueData.AddComponent<TrueData_FirstPowerUpFightMgr>();
			t.enemy = Widget<UIFilledSprite>(trueData, "Enemy").gameObject;
			t.n_FightAnimation = fight;
			t.Card_Img = Widget<UIFilledSprite>(trueData, "CardImg").gameObject;
			t.Card_Name = Label(trueData, "CardName");
			t.Label_Atk = Label(trueData, "Atk");
			t.Label_Def = Label(trueData, "Def");
			t.Lab_UpdateInfo = Text(trueData, "UpdateInfo");
			t.Lab_PlayerCash = Text(trueData, "PlayerCash");
			t.Lab_PlayerCash.text = "0";

			powerUp.SetActive(false);
			foreach (GameObject part in new[] { list.n_BackGroundPanel, list.n_ListViewPanel, list.n_TabBackGroudnPanel, list.n_TabButtonPanel, list.n_GamePanelManager.n_BGPanel, buttons })
				part.SetActive(false);
		}

		/// <summary>The first formation (LoginDB.GameGuideType.Formation): the formation screen as the guide draws it, its tips, step buttons and skip.</summary>
		void Build_FirstFormation()
		{
			GameObject anchor = UIRoot().transform.Find("Camera/Anchor").gameObject;
			GameObject gestures = GuideGestures();

			GameObject managerObj = Child(anchor, "FirstFormationUIManager");
			FirstFormationUIManager m = managerObj.AddComponent<FirstFormationUIManager>();
			// The guide's own bottom bar, whose formation button step ten presses.
			UnderBarNew_BtnMgr bar = managerObj.AddComponent<UnderBarNew_BtnMgr>();
			bar.bg = new GameObject[5];
			bar.GreedLight = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				bar.bg[i] = Widget<UISprite>(managerObj, "bg" + i).gameObject;
				bar.GreedLight[i] = Widget<UISprite>(managerObj, "light" + i).gameObject;
			}
			bar.m_CommonPanel = new MonoBehaviour[6];
			for (int i = 0; i < 6; i++) bar.m_CommonPanel[i] = Widget<UIPanel>(anchor, "CommonPanel" + i);

			GameObject ui = Child(anchor, "FormationUIPanel");
			BeginnerGuide_FormationUIPanelManager f = ui.AddComponent<BeginnerGuide_FormationUIPanelManager>();
			f.n_FormationUIPanel = ui;
			f.n_FormationMainUIPanel = Child(ui, "MainUI");
			f.n_FormationListUIPanel = Child(ui, "ListUI");
			f.n_FormationDetailUIPanel = Child(ui, "DetailUI");
			f.n_FingerAnimationManager = GuideFinger(ui, 8);
			f.n_TipsBoxAnimationManager = GuideTipsBox(ui);
			f.n_TipsCoverManager = GuideTipsCover(ui, 8);
			f.n_TipsManager = Widget<BeginnerGuide_TipsManager>(ui, "Tips");
			f.n_TipsManager.n_Input = Input(f.n_TipsManager.gameObject, "Input").GetComponent<UIInput>();

			GameObject tips2 = Child(ui, "Tips2");
			f.n_TipsManager2 = tips2.AddComponent<BeginnerGuide_TipsManager2>();
			f.n_TipsManager2.n_Lable = Text(tips2, "Label");
			TipsManager2_AlphaChangeManager alpha = tips2.AddComponent<TipsManager2_AlphaChangeManager>();
			alpha.n_BGSprite = Widget<UISprite>(tips2, "BG");
			alpha.n_LableSprite = f.n_TipsManager2.n_Lable;
			alpha.n_ButtonSprite = Button<BeginnerGuide_TipsSkipButton>(tips2, "Skip").gameObject.AddComponent<UISprite>();
			TipsManager2 fade = tips2.AddComponent<TipsManager2>();
			fade.n_FingerGesturesPrefab = gestures;
			fade.n_FingerGesturesParent = anchor;
			fade.n_TipsManagerAlphaChangeManager = alpha;

			f.n_FormationTipsManager = Widget<BeginnerGuide_FormationTipsManager>(ui, "FormationTips");
			f.n_ButtonBarButton = Widget<BeginnerGuide_BottomBarButton>(ui, "BottomBarButton");

			FirstFormation_MainUIManager main = f.n_FormationMainUIPanel.AddComponent<FirstFormation_MainUIManager>();
			main.n_MainUI_Old = Child(f.n_FormationMainUIPanel, "Old");
			main.n_MainUI_OpenNewSlotAfter = Child(f.n_FormationMainUIPanel, "OpenNewSlotAfter");
			main.n_MainUI_OpenChangeSlotAfter = Child(f.n_FormationMainUIPanel, "ChangeSlotAfter");
			f.n_FirstFormation_MainUIManager = main;
			FirstFormation_ListUIManager lists = f.n_FormationListUIPanel.AddComponent<FirstFormation_ListUIManager>();
			lists.n_ListUI_Card = Child(f.n_FormationListUIPanel, "CardList");
			lists.n_ListUI_Weapon = Child(f.n_FormationListUIPanel, "WeaponList");
			f.n_FirstFormation_ListUIManager = lists;
			m.n_BeginnerGuideFormationUIPanelManager = f;

			GameObject trueData = Child(anchor, "00TrueData_FirstFormation");
			TrueData_FirstFormation_Mgr t = trueData.AddComponent<TrueData_FirstFormation_Mgr>();
			t.Pic = new[] { Widget<UIFilledSprite>(main.n_MainUI_Old, "Pic").gameObject };
			t.lab_Name = new[] { Label(main.n_MainUI_Old, "Name") };
			t.Label_ATK = new[] { Label(main.n_MainUI_Old, "ATK") };
			t.Label_DEF = new[] { Label(main.n_MainUI_Old, "DEF") };
			t.Pic2 = new[] { Widget<UIFilledSprite>(main.n_MainUI_OpenChangeSlotAfter, "Pic").gameObject };
			t.lab_Name2 = new[] { Label(main.n_MainUI_OpenChangeSlotAfter, "Name") };
			t.Label_ATK2 = new[] { Label(main.n_MainUI_OpenChangeSlotAfter, "ATK") };
			t.Label_DEF2 = new[] { Label(main.n_MainUI_OpenChangeSlotAfter, "DEF") };
			t.BeginnerGuide_Tips2 = tips2;
			// The list's cells show the bag's first cards (Formation_Index 1..): the third is the card that step five puts on the new slot.
			t.n_TrueData_ListUI_ListScrollPanel = new[] { GuideListCell(lists.n_ListUI_Card, "Card", 1, true), GuideListCell(lists.n_ListUI_Card, "Card", 2, true), GuideListCell(lists.n_ListUI_Card, "Card", 3, true) };
			t.n_TrueData_ListUI_ListScrollPanel_WuQi = new[] { GuideListCell(lists.n_ListUI_Weapon, "Weapon", 1, false) };
			t.n_TrueData_AlertUI_CardInfoPanel = GuideCardInfo(f.n_FormationDetailUIPanel);

			// Each step's button, in the part that the step before shows: the player presses what the finger points at; both managers take the step.
			// Steps two to four sit on the old main UI (open the slot; the new card's alert: next, its OK), five on the new slot, six in the card list,
			// seven (equipment) and ten (done) on the changed slot, eight in the detail, nine in the weapon list.
			GameObject[] stepParents = { main.n_MainUI_Old, main.n_MainUI_Old, main.n_MainUI_Old, main.n_MainUI_OpenNewSlotAfter, lists.n_ListUI_Card,
				main.n_MainUI_OpenChangeSlotAfter, f.n_FormationDetailUIPanel, lists.n_ListUI_Weapon, main.n_MainUI_OpenChangeSlotAfter };
			for (int i = 0; i < stepParents.Length; i++)
			{
				FirstFormation_StepButton b = Button<FirstFormation_StepButton>(stepParents[i], "Step" + (i + 2));
				b.n_Step = Step.Two + i;
				b.n_FirstFormationUIManager = m;
				b.n_TrueData_FirstFormation_Mgr = t;
			}
		}

		static TrueData_ListUI_ListScrollPanel GuideListCell(GameObject parent, string name, int index, bool human)
		{
			TrueData_ListUI_ListScrollPanel cell = Widget<TrueData_ListUI_ListScrollPanel>(parent, name + index);
			cell.Formation_Index = index;
			cell.Is_HasHumanCard = human;
			cell.Pic = Widget<UIFilledSprite>(cell.gameObject, "Pic").gameObject;
			cell.Name = Label(cell.gameObject, "Name");
			cell.LevelValue = Label(cell.gameObject, "Level");
			cell.StartNum = new GameObject[5];
			for (int i = 0; i < 5; i++) cell.StartNum[i] = Widget<UISprite>(cell.gameObject, "Star" + i).gameObject;
			return cell;
		}

		static TrueData_AlertUI_CardInfoPanel GuideCardInfo(GameObject parent)
		{
			TrueData_AlertUI_CardInfoPanel c = Widget<TrueData_AlertUI_CardInfoPanel>(parent, "CardInfo");
			c.Card_Img = Widget<UIFilledSprite>(c.gameObject, "Img").gameObject;
			c.Label_Lv = Label(c.gameObject, "Lv");
			c.Card_Name = Label(c.gameObject, "Name");
			c.Card_Type = Widget<UISprite>(c.gameObject, "Type").gameObject;
			c.Label_Atk = Label(c.gameObject, "Atk");
			c.Label_Def = Label(c.gameObject, "Def");
			c.Lable_Skill_Description = Label(c.gameObject, "Skill");
			c.Background_2 = new[] { Widget<UISprite>(c.gameObject, "Background2").gameObject };
			return c;
		}
	}
}
