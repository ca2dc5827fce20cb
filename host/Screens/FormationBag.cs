// The start of the game: the formation (阵容, the home scene's Zhengrong panel) and the bag
// (背包, "allPanel/BeibaoPanel"), as their scene and prefabs hold them, with the alerts that
// they open from Resources: a card's details (AlertPrefab/CardInfo_DetailDesc), a formation
// slot's details (AlertPrefab/ZZZ_CCQ/FormationDetailUIPanel), the sort box
// (AlertPrefab/SelectInfo_Alert) and the card drawn into a new slot (AlertPrefab/UsePropsQKD).
// Art is blank: sprites and labels are empty widgets.
using UnityEngine;
using TabType = Bag_TabButtonManager.TabButtonType;

namespace GameHost
{
	public sealed partial class Game
	{
		//--------------------------------------------------------------- formation
		/// <summary>The formation panel (FormationUIManager, tagged FormationManager): the slots, the list to change a card or an equipment, a slot's details.</summary>
		MonoBehaviour HomePanel_Zhengrong(GameObject parent)
		{
			GameObject root = Panel(parent, "ZhengrongPanel");
			// The panel root carries the FormationManager tag named in the summary; tags are
			// matched by exact string, so the text must stay as it is.
			root.tag = "FormationManager";
			// The three sub-UIs are built and stored on this one FormationUIManager, so all its
			// fields are set before the method returns.
			FormationUIManager fm = root.AddComponent<FormationUIManager>();
			fm.n_MainUI = FormationMainUI(root);
			fm.n_ListUI = FormationListUI(root);
			// DetailUI is a bare child here: it gets the two button managers and a UIPanel, but no
			// widgets of its own.
			fm.n_DetailUI = Child(root, "DetailUI");
			fm.n_DetailUI.AddComponent<DetailButtonManager>();
			fm.n_DetailUI.AddComponent<DetailSystemButtonManager>();
			fm.n_DetailUI.AddComponent<UIPanel>();
			// The InfoPanel is built under DetailUI, as a sibling of Detail rather than inside it,
			// and its manager is handed to the FormationDetailUIManager on Detail.
			Child(fm.n_DetailUI, "Detail").AddComponent<FormationDetailUIManager>().n_InfoPanelManager = CardInfoPanel(fm.n_DetailUI);
			// Only the main UI starts visible; the list and the detail are switched off after all
			// their components are attached.
			fm.n_ListUI.SetActive(false);
			fm.n_DetailUI.SetActive(false);
			return fm;
		}

		/// <summary>The formation as a scene of its own ("Formation", loaded by the new-slot tip and the old bottom bar): the same panel, shown.</summary>
		void Build_Formation()
		{
			// The panel goes under Camera/Anchor of the UI root. If that path is missing, Find
			// returns null and reading gameObject throws. The returned manager is not kept.
			HomePanel_Zhengrong(UIRoot().transform.Find("Camera/Anchor").gameObject);
		}

		/// <summary>The slots: the top bar (ATK, DEF, cards/slots), the captain switch, the scroll panel that the slot icons go in.</summary>
		static GameObject FormationMainUI(GameObject root)
		{
			GameObject main = Child(root, "MainUI");
			// Three managers share the MainUI object: MainUIManager takes the panels,
			// CreateIconManager the icon prefabs, and MainUIButtonManager the tips prefab.
			MainUIManager mm = main.AddComponent<MainUIManager>();
			CreateIconManager ci = main.AddComponent<CreateIconManager>();
			main.AddComponent<MainUIButtonManager>().n_TipsPrefab = DB_TipsPrefab();
			mm.BGPanel = Child(main, "BGPanel");
			MainUI_BGPanelManager bg = mm.BGPanel.AddComponent<MainUI_BGPanelManager>();
			bg.TopBar = Child(mm.BGPanel, "TopBar");
			TopBarManager top = bg.TopBar.AddComponent<TopBarManager>();
			top.n_LableATK = Text(bg.TopBar, "ATK");
			top.n_LableDEF = Text(bg.TopBar, "DEF");
			top.n_LableMonsterCount = Text(bg.TopBar, "Count");
			// The switch button's click is addressed to main by the method name
			// OnClickSwitchCaptainButton, so that string and the receiving method must be renamed
			// together.
			GameObject switcher = MessageButton(mm.BGPanel, "SwitchCaptain", main, "OnClickSwitchCaptainButton");
			// The foreground sprite sits on the switch button itself and is handed to
			// CreateIconManager rather than to MainUIManager.
			ci.SwitchBtnFg = Child(switcher, "Fg").AddComponent<UISprite>();
			mm.ScrollPanel = Panel(main, "ScrollPanel");
			UIDraggablePanel drag = mm.ScrollPanel.AddComponent<UIDraggablePanel>();
			// Giving Contents the draggable panel lets drags that start on the slot icons scroll
			// ScrollPanel.
			Child(mm.ScrollPanel, "Contents").AddComponent<UIDragPanelContents>().draggablePanel = drag;
			mm.msgObj = Label(main, "Msg");
			// Substitute hangs directly under ScrollPanel, beside Contents rather than inside it.
			ci.SubstituteRoot = Child(mm.ScrollPanel, "Substitute").transform;
			ci.IconPrefab = SlotIconPrefab();
			ci.NewIconPrefab = NewSlotIconPrefab();
			GameObject cover = PrefabRoot("CaptainSwitchCover");
			cover.AddComponent<UISprite>();
			ci.CaptainSwitchCoverPrefab = Prefab(cover);
			// This is the hint word given to CreateIconManager for icons of slots not open yet
			// ("tap to open").
			ci.newIconWord = "点击开启";
			return main;
		}

		/// <summary>A slot's icon: the card (a tap shows its details), its level, frames, the captain marks, and the button that changes the card.</summary>
		static GameObject SlotIconPrefab()
		{
			GameObject icon = PrefabRoot("Icon");
			IconManager im = icon.AddComponent<IconManager>();
			GameObject buttons = Child(icon, "Buttons");
			// The icon button and the change button differ only in their MainUIButtonType, which
			// tells the shared button manager which was pressed.
			im.n_BtnIcon = SlotButton(buttons, "BtnIcon", MainUIButtonManager.MainUIButtonType.IconButton);
			Child(im.n_BtnIcon.gameObject, "Sprite").AddComponent<UISlicedSprite>();
			im.n_BtnChange = SlotButton(buttons, "BtnChange", MainUIButtonManager.MainUIButtonType.ChangeButton);
			im.n_LabelLevel = Text(icon, "Level");
			im.n_IconFrame = Child(icon, "Frame").AddComponent<UIFilledSprite>();
			im.n_CaptainFrame = Child(icon, "CaptainFrame").AddComponent<UISprite>();
			im.n_CaptainTitle = Child(icon, "CaptainTitle").AddComponent<UISprite>();
			// Only the sprite components are disabled; their objects stay active, so a fresh icon
			// shows no captain mark until something enables them.
			im.n_CaptainFrame.enabled = false;
			im.n_CaptainTitle.enabled = false;
			return Prefab(icon);
		}

		/// <summary>
		/// This creates a child with a BoxCollider, so NGUI's touch raycast can hit it, plus a
		/// MainUIButton tagged with the given type. It returns the component, not the object.
		/// </summary>
		static MainUIButton SlotButton(GameObject parent, string name, MainUIButtonManager.MainUIButtonType type)
		{
			GameObject b = Child(parent, name);
			b.AddComponent<BoxCollider>();
			MainUIButton m = b.AddComponent<MainUIButton>();
			m.n_MainUIButtonType = type;
			return m;
		}

		/// <summary>The icon of a slot not open yet: its hint ("N级开启") and the button that opens it.</summary>
		static GameObject NewSlotIconPrefab()
		{
			GameObject icon = PrefabRoot("NewIcon");
			NewIconManager nm = icon.AddComponent<NewIconManager>();
			// The manager stores the button's GameObject, not its MainUIButton.
			nm.n_NewIconButton = SlotButton(icon, "Button", MainUIButtonManager.MainUIButtonType.NewButton).gameObject;
			nm.n_NewIconTipsLable = Label(icon, "Tips");
			nm.n_Background = Child(icon, "Background").AddComponent<UISprite>();
			return Prefab(icon);
		}

		/// <summary>The list that a slot's card or equipment is changed from, with its back and sort buttons.</summary>
		static GameObject FormationListUI(GameObject root)
		{
			GameObject list = Child(root, "ListUI");
			ListUIManager lu = list.AddComponent<ListUIManager>();
			CreateListCellManager cl = list.AddComponent<CreateListCellManager>();
			list.AddComponent<CellFunctionButtonManager>();
			lu.BGPanel = Child(list, "BGPanel");
			// Back and Sort send their clicks to the list object, by the names F_BackButton and
			// F_SortButton.
			MessageButton(lu.BGPanel, "Back", list, "F_BackButton");
			MessageButton(lu.BGPanel, "Sort", list, "F_SortButton");
			lu.ListScrollPanel = Panel(list, "ListScrollPanel");
			// The scroll bar is a child of the list itself, not of ListScrollPanel; this
			// assignment links it as the panel's vertical bar.
			lu.ListScrollPanel.AddComponent<UIDraggablePanel>().verticalScrollBar = Child(list, "ScrollBar").AddComponent<UIScrollBar>();
			cl.n_ListCellParent = Child(lu.ListScrollPanel, "Cells");
			cl.ListCellPrefab = ListCellPrefab();
			// Each of these three marks is its own one-sprite prefab, built by SpritePrefab.
			cl.ListCellStarPrefab = SpritePrefab("Star");
			cl.ListCellBattleSignPrefab = SpritePrefab("BattleSign");
			cl.ListCellItemSignPrefab = SpritePrefab("ItemSign");
			// The more button is a collider with a label and no button script of its own.
			GameObject more = PrefabRoot("MoreButton");
			more.AddComponent<BoxCollider>();
			Label(more, "Label");
			cl.ListCellMortButtonPrefab = Prefab(more);
			GameObject tips = PrefabRoot("ListCellTips");
			// The tips cell holds a description label, plus a child button that carries its own
			// copy of the tips prefab.
			tips.AddComponent<Formation_ListCellTipsManager>().n_LableDescription = Text(tips, "Description");
			GameObject tipsButton = Child(tips, "Button");
			tipsButton.AddComponent<BoxCollider>();
			tipsButton.AddComponent<Formation_ListCellTipsButton>().n_TipsPrefab = DB_TipsPrefab();
			cl.ListCellTipsButtonPrefab = Prefab(tips);
			return list;
		}

		/// <summary>A card or equipment of the change list: name, level/max, stars, its details and the change button.</summary>
		static GameObject ListCellPrefab()
		{
			GameObject cell = PrefabRoot("ListCell");
			CellManager cm = cell.AddComponent<CellManager>();
			cm.n_LableName = Text(cell, "Name");
			cm.n_LableLevel = Text(cell, "Level");
			cm.n_BtnIcon = CellButtonOf(cell, "BtnIcon", CellButton.CellButtonType.IconButton);
			Child(cm.n_BtnIcon.gameObject, "Sprite").AddComponent<UISlicedSprite>();
			cm.n_BtnChange = CellButtonOf(cell, "BtnChange", CellButton.CellButtonType.ChangeButton);
			// Stars is an empty child: no star sprites are created under it here.
			cm.n_StarManager = Child(cell, "Stars");
			return Prefab(cell);
		}

		/// <summary>
		/// This follows the same pattern as SlotButton, but adds a CellButton carrying a
		/// CellButtonType.
		/// </summary>
		static CellButton CellButtonOf(GameObject parent, string name, CellButton.CellButtonType type)
		{
			GameObject b = Child(parent, name);
			b.AddComponent<BoxCollider>();
			CellButton c = b.AddComponent<CellButton>();
			c.n_CellButtonType = type;
			return c;
		}

		/// <summary>
		/// Builds a prefab root with a single UISprite and returns it as a prefab.
		/// </summary>
		static GameObject SpritePrefab(string name)
		{
			GameObject go = PrefabRoot(name);
			go.AddComponent<UISprite>();
			return Prefab(go);
		}

		//--------------------------------------------------------------- bag
		/// <summary>The bag (allPanel/BeibaoPanel): capacity, the six tabs, sort, the list of cards, equipment or items.</summary>
		void Resource_Bag()
		{
			GameObject bag = PrefabRoot("BeibaoPanel");
			// The bag's tag is set on the prefab root, so every instance made from the registered
			// prefab carries it.
			bag.tag = "BeibaoPanelManager";
			bag.AddComponent<UIPanel>();
			BagManager bm = bag.AddComponent<BagManager>();
			Bag_TabButtonManager tabs = bag.AddComponent<Bag_TabButtonManager>();
			Bag_CreateCellManager cells = bag.AddComponent<Bag_CreateCellManager>();
			Bag_SortButtonManager sort = bag.AddComponent<Bag_SortButtonManager>();
			// The managers are cross-wired in one direction: sort knows the tabs, and the tabs
			// know the cell builder.
			sort.n_Bag_TabButtonManager = tabs;
			tabs.n_CreateCellManager = cells;
			// This is a fixed caption ("capacity:"); the value beside it goes to Lab_RLStr, which
			// BagManager holds.
			Label(bag, "Lab_RongLiang", "容量:");
			bm.n_LableText = Text(bag, "Lab_RLStr");
			// An empty array, not null, so BagManager has nothing to close but can still read the
			// field.
			bm.m_CloseObj = new GameObject[0];
			// The order of the names matters. Tab i gets the enum value TabType.Card + i, so the
			// enum must list the six kinds in this order from Card. For example, Tab_SJ at i = 0
			// is Card and Tab_DJ at i = 5 is Card + 5. The sprite array uses the same index.
			string[] names = { "Tab_SJ", "Tab_WQ", "Tab_FJ", "Tab_ZQ", "Tab_BW", "Tab_DJ" };
			tabs.n_TabSpriteArr = new UISlicedSprite[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				GameObject tab = Child(bag, names[i]);
				tab.AddComponent<BoxCollider>();
				Bag_TabButton button = tab.AddComponent<Bag_TabButton>();
				button.n_Bag_TabButtonManager = tabs;
				button.n_TabButtonType = TabType.Card + i;
				tabs.n_TabSpriteArr[i] = Child(tab, "Sprite").AddComponent<UISlicedSprite>();
			}
			GameObject sortButton = Child(bag, "Btn_paiXu");
			sortButton.AddComponent<BoxCollider>();
			sortButton.AddComponent<Bag_SortButton>().n_Bag_SortButtonManager = sort;
			GameObject list = Panel(bag, "ListPanel");
			// One UIScrollBar is shared: the cell builder keeps it, and the draggable panel uses
			// it as its vertical bar.
			cells.n_ScrollerBar = Child(bag, "ScrollBar").AddComponent<UIScrollBar>();
			list.AddComponent<UIDraggablePanel>().verticalScrollBar = cells.n_ScrollerBar;
			cells.n_CellPraentPanel = Child(list, "Cells");
			// The card cell is stored as the power-up cell prefab, and the item cell as the
			// item-use cell.
			cells.n_PowerUpCellPrefab = BagCardCellPrefab();
			cells.n_ItemUseCellPrefab = BagItemCellPrefab();
			GameObject more = PrefabRoot("MoreButton");
			more.AddComponent<BoxCollider>();
			more.AddComponent<Bag_MoreButtton>();
			cells.n_MoveButtonCellPrefab = Prefab(more);
			// The no-item tip carries four components on one object. The button component reaches
			// the button manager through the reference set below, and this tip takes TipsPrefab
			// rather than DB_TipsPrefab.
			GameObject tips = PrefabRoot("NoItemTips");
			tips.AddComponent<BoxCollider>();
			NoItemTipsButtonManager tm = tips.AddComponent<NoItemTipsButtonManager>();
			tm.n_TipsPrefab = TipsPrefab();
			tips.AddComponent<NoItemTipsLableManager>().n_LabelText = Text(tips, "Text");
			tips.AddComponent<NoItemTipsButton>().n_ButtonManager = tm;
			cells.n_TipsButtonCellPrefab = Prefab(tips);
			// The bag is never placed in a scene here. It only exists as this registered prefab,
			// under the path given in the summary.
			Resources.Register("allPanel/BeibaoPanel", Prefab(bag));
		}

		/// <summary>A card or equipment of the bag (ListItemMgr): a tap shows its details.</summary>
		static GameObject BagCardCellPrefab()
		{
			GameObject cell = PrefabRoot("CardCell");
			cell.AddComponent<BoxCollider>();
			ListItemMgr m = cell.AddComponent<ListItemMgr>();
			m.img_head = Child(cell, "Head");
			m.img_head.AddComponent<UIFilledSprite>();
			m.Lab_name = Text(cell, "Name");
			m.Lab_lv = Text(cell, "Level");
			m.start = Child(cell, "Stars");
			// Star0 to Star4 are created under the cell's Stars child, which the manager stores in
			// its field start.
			for (int i = 0; i < 5; i++) Child(m.start, "Star" + i).AddComponent<UISprite>();
			m.img_isUse = Child(cell, "IsUse");
			m.img_isUse.AddComponent<UISprite>();
			return Prefab(cell);
		}

		/// <summary>An item of the bag (ListPropsMgr): a tap uses one.</summary>
		static GameObject BagItemCellPrefab()
		{
			GameObject cell = PrefabRoot("ItemCell");
			cell.AddComponent<BoxCollider>();
			ListPropsMgr m = cell.AddComponent<ListPropsMgr>();
			m.img_head = Child(cell, "Head");
			m.img_head.AddComponent<UIFilledSprite>();
			m.Lab_name = Text(cell, "Name");
			m.Lab_desc = Text(cell, "Desc");
			m.Lab_num = Text(cell, "Num");
			return Prefab(cell);
		}

		//--------------------------------------------------------------- alerts
		void Resource_FormationBagAlerts()
		{
			// Each alert is built once and stored under its own path; the four are independent, so
			// their order does not matter.
			Resources.Register("AlertPrefab/CardInfo_DetailDesc", CardDetailAlert());
			Resources.Register("AlertPrefab/ZZZ_CCQ/FormationDetailUIPanel", FormationDetailAlert());
			Resources.Register("AlertPrefab/SelectInfo_Alert", SortAlert());
			Resources.Register("AlertPrefab/UsePropsQKD", UseBagAlert());
		}

		/// <summary>A card's details (CardInfo_DetailDescManager): the card, its description and skills, and its buttons.</summary>
		static GameObject CardDetailAlert()
		{
			GameObject alert = PrefabRoot("CardInfo_DetailDesc");
			CardInfo_DetailDescManager m = alert.AddComponent<CardInfo_DetailDescManager>();
			m.m_CardDetailObj = Child(alert, "CardDetail");
			// The info panel is built inside CardDetail and given to that object's
			// CardDetailManager.
			m.m_CardDetailObj.AddComponent<CardDetailManager>().n_InfoPanelManager = CardInfoPanel(m.m_CardDetailObj);
			// GetComponent returns the manager added on the line above, so the tag lands on the
			// info panel's object.
			m.m_CardDetailObj.GetComponent<CardDetailManager>().n_InfoPanelManager.gameObject.tag = "CardDetailInfoPanel";
			// Each call fills the button field from the return value and the matching label field
			// through out.
			m.m_LeftBtnObj = AlertButton(alert, "Left", out m.m_LeftBtnLableObj);
			m.m_MidBtnObj = AlertButton(alert, "Mid", out m.m_MidBtnLableObj);
			m.m_rightBtnObj = AlertButton(alert, "Right", out m.m_RightBtnLableObj);
			// MonsterDetailPanel returns its manager; the alert only keeps the manager's object.
			m.m_MonsterDetailPanelObj = MonsterDetailPanel(alert).gameObject;
			m.m_NormalDetailPanelObj = Child(alert, "NormalDetail");
			CardDetail_NormalDetailPanelManager normal = m.m_NormalDetailPanelObj.AddComponent<CardDetail_NormalDetailPanelManager>();
			normal.n_CardDetailNormalDetail = Child(m.m_NormalDetailPanelObj, "Detail");
			normal.n_CardNameLable = Text(m.m_NormalDetailPanelObj, "Name");
			normal.n_SimpleDescriptionLable = Text(m.m_NormalDetailPanelObj, "Description");
			m.nArrowObj_left = Child(alert, "ArrowLeft");
			m.nArrowObj_right = Child(alert, "ArrowRight");
			return Prefab(alert);
		}

		/// <summary>
		/// Builds a clickable child with a collider, a UIButtonMessage whose target and function
		/// are not set here, a background sprite, and a label, which is returned through out.
		/// </summary>
		static GameObject AlertButton(GameObject parent, string name, out GameObject label)
		{
			GameObject b = Child(parent, name);
			b.AddComponent<BoxCollider>();
			b.AddComponent<UIButtonMessage>();
			Child(b, "Background").AddComponent<UISprite>();
			label = Label(b, "Label");
			return b;
		}

		/// <summary>
		/// Builds the MonsterDetail child, which holds the empty Detail child and four labels:
		/// name, description, skills and battle skills.
		/// </summary>
		static CardDetail_MonsterDetailPanelManager MonsterDetailPanel(GameObject parent)
		{
			GameObject panel = Child(parent, "MonsterDetail");
			CardDetail_MonsterDetailPanelManager m = panel.AddComponent<CardDetail_MonsterDetailPanelManager>();
			m.n_MonsterDetailPanel = Child(panel, "Detail");
			m.n_CardNameLable = Text(panel, "Name");
			m.n_SimpleDescriptionLable = Text(panel, "Description");
			m.n_SkillDescriptionLable = Text(panel, "Skills");
			m.n_BattleSkillDescriptionLable = Text(panel, "BattleSkills");
			return m;
		}

		/// <summary>The card face of the detail panels (CardDetail_InfoPanelManager): name, level, ATK, DEF, job, HP, stars, exp.</summary>
		static CardDetail_InfoPanelManager CardInfoPanel(GameObject parent)
		{
			// Each call builds its own InfoPanel under the parent it is given. This file uses it
			// for the formation detail, the card detail alert and the slot detail alert.
			GameObject panel = Child(parent, "InfoPanel");
			CardDetail_InfoPanelManager m = panel.AddComponent<CardDetail_InfoPanelManager>();
			m.n_CardNameLable = Text(panel, "Name");
			m.n_CardLevelLable = Text(panel, "Level");
			m.n_CardATKTitleIco = Child(panel, "ATKIco").AddComponent<UISprite>();
			m.n_CardDEFTitleIco = Child(panel, "DEFIco").AddComponent<UISprite>();
			m.n_CardATKTitleLable = Text(panel, "ATKTitle");
			m.n_CardDEFTitleLable = Text(panel, "DEFTitle");
			m.n_CardATKLable = Text(panel, "ATK");
			m.n_CardDEFLable = Text(panel, "DEF");
			m.n_CardJOBTitleIco = Child(panel, "JOBIco").AddComponent<UISprite>();
			m.n_CardHPTitleIco = Child(panel, "HPIco").AddComponent<UISprite>();
			m.n_CardJOBLabel = Text(panel, "JOB");
			m.n_CardHPLabel = Text(panel, "HP");
			// The card image sprite sits one level deeper, under Image/Sprite.
			m.n_CardImageSprite = Child(Child(panel, "Image"), "Sprite").AddComponent<UIFilledSprite>();
			m.n_CardBoxStyleSprite = Child(panel, "BoxStyle").AddComponent<UISprite>();
			m.n_CardPropertySprite = Child(panel, "Property").AddComponent<UISprite>();
			m.n_CardBGSprite = Child(panel, "BG").AddComponent<UISprite>();
			m.n_CardExpSprite = Child(panel, "Exp").AddComponent<UIFilledSprite>();
			// The array index matches the child name, so element i is Star{i}, from Star0 to
			// Star4.
			m.n_StarSpriteArr = new UISprite[5];
			for (int i = 0; i < 5; i++) m.n_StarSpriteArr[i] = Child(panel, "Star" + i).AddComponent<UISprite>();
			return m;
		}

		/// <summary>A slot's details (DetailUIManager): the card, its equipment, the equipment buttons (a press lists that kind) and change, power-up, close.</summary>
		static GameObject FormationDetailAlert()
		{
			GameObject alert = PrefabRoot("FormationDetailUIPanel");
			DetailUIManager m = alert.AddComponent<DetailUIManager>();
			// Both the info panel and the monster detail sit directly under the alert root.
			m.n_InfoPanelManager = CardInfoPanel(alert);
			m.n_MonsterDetailPanelManager = MonsterDetailPanel(alert);
			GameObject items = Child(alert, "Items");
			// Each button's DetailButtonType is its index cast to the enum, so the enum must
			// follow this order. For example, Weapon is 0 and Treasure is 3. n_ItemSpriteArr uses
			// the same index.
			string[] kinds = { "Weapon", "Armor", "Mounts", "Treasure" };
			m.n_ItemSpriteArr = new UIFilledSprite[kinds.Length];
			for (int i = 0; i < kinds.Length; i++)
			{
				GameObject b = Child(items, kinds[i]);
				b.AddComponent<BoxCollider>();
				b.AddComponent<DetailButton>().n_DetailButtonType = (DetailButtonManager.DetailButtonType)i;
				m.n_ItemSpriteArr[i] = Child(b, "Sprite").AddComponent<UIFilledSprite>();
			}
			// The system buttons sit two levels down, under System/Buttons.
			GameObject system = Child(Child(alert, "System"), "Buttons");
			// These work like the item buttons: the index cast gives Change = 0, PowerUp = 1 and
			// Close = 2 as the DetailSystemButtonType.
			string[] systems = { "Change", "PowerUp", "Close" };
			for (int i = 0; i < systems.Length; i++)
			{
				GameObject b = Child(system, systems[i]);
				b.AddComponent<BoxCollider>();
				b.AddComponent<DetailSystemButton>().n_DetailSystemButtonType = (DetailSystemButtonManager.DetailSystemButtonType)i;
				Child(b, "Sprite").AddComponent<UISprite>();
			}
			return Prefab(alert);
		}

		/// <summary>The sort box (AlertSelectItem): the stars to keep, ascending or descending, by star, level, ATK or DEF.</summary>
		static GameObject SortAlert()
		{
			GameObject alert = PrefabRoot("SelectInfo_Alert");
			AlertSelectItem m = alert.AddComponent<AlertSelectItem>();
			// The five star filters are check boxes; the field names are as AlertSelectItem
			// declares them.
			m.checkBtn_OneStart = SortOption(alert, "OneStar", "Click_MUoneStart");
			m.checkBtn_TwoStart = SortOption(alert, "TwoStar", "Click_MUtwoStart");
			m.checkBtn_SecStart = SortOption(alert, "ThreeStar", "Click_MUsecStart");
			m.checkBtn_FouStart = SortOption(alert, "FourStar", "Click_MUfouStart");
			m.checkBtn_FivStart = SortOption(alert, "FiveStar", "Click_MUfivStart");
			// The order choice, then the key choice; each option reports its own click name.
			m.RadioBtn_Acs = SortOption(alert, "Asc", "Click_OrdAsc");
			m.RadioBtn_Desc = SortOption(alert, "Desc", "Click_OrdDesc");
			m.RadioBtn_start = SortOption(alert, "ByStar", "Click_ByStart");
			m.RadioBtn_lv = SortOption(alert, "ByLevel", "Click_ByLv");
			m.RadioBtn_atk = SortOption(alert, "ByATK", "Click_ByAtk");
			m.RadioBtn_Def = SortOption(alert, "ByDEF", "Click_ByDef");
			// OK and Cancel are plain message buttons; unlike the options, they are not stored on
			// AlertSelectItem.
			MessageButton(alert, "OK", alert, "Click_Ok");
			MessageButton(alert, "Cancel", alert, "Click_cancel");
			return Prefab(alert);
		}

		/// <summary>A check box or radio button: its box and its mark (the second filled sprite), its label.</summary>
		static GameObject SortOption(GameObject alert, string name, string click)
		{
			// The option is a message button aimed at the alert root, so each click reaches
			// AlertSelectItem's handler by name. Box and Mark are both filled sprites.
			GameObject b = MessageButton(alert, name, alert, click);
			Child(b, "Box").AddComponent<UIFilledSprite>();
			Child(b, "Mark").AddComponent<UIFilledSprite>();
			Label(b, "Label");
			return b;
		}

		/// <summary>The card drawn into a new slot (UseBag), with its detail and close buttons.</summary>
		static GameObject UseBagAlert()
		{
			GameObject alert = PrefabRoot("UsePropsQKD");
			// UseBag gets the title, the card image and three card labels; its buttons are not
			// stored on it.
			UseBag m = alert.AddComponent<UseBag>();
			m.Lab_title = Text(alert, "Title");
			m.CardImg = Child(alert, "Card").AddComponent<UIFilledSprite>();
			m.Lab_cardName = Text(alert, "CardName");
			m.Lab_cardNum = Text(alert, "CardNum");
			m.Lab_cardIndex = Text(alert, "CardIndex");
			// Next, Detail and Close each send their named click to the alert root.
			MessageButton(alert, "Next", alert, "OnClick_next");
			MessageButton(alert, "Detail", alert, "OnClick_detail");
			MessageButton(alert, "Close", alert, "OnClick_close");
			return Prefab(alert);
		}

		//--------------------------------------------------------------- prefabs
	}
}
