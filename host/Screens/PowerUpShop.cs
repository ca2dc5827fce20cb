// The start of the game: two panels of the home scene and the alerts they open, as the
// editor laid them out. Qianghuan, the power-up and rebirth of cards (PUR_Manager: the
// main panel that holds the chosen card and its materials, the list panel that lists the
// cards to choose, and their cells); ShangCheng, the shop (MainUIPanelManager: the sale
// type tabs, the list of goods, lucky draws and backgrounds, the recharge button). Art is
// blank: sprites and labels are empty widgets.
using UnityEngine;
using BagTab = Bag_TabButtonManager.TabButtonType;
using PURTab = PUR_MainPanel_TabButtonManager.ButtonType;
using PURButton = PUR_MainPanel_ButtonManager.ButtonType;
using SaleType = ShopConfigDB.SaleType;

namespace GameHost
{
	public sealed partial class Game
	{
		/// <summary>The power-up panel and the shop panel, as the scripts find them.</summary>
		public PUR_Manager PowerUpPanel;
		/// <summary>
		/// Set each time HomePanel_ShangCheng runs, so it holds the shop that method built last,
		/// such as the one Build_FirstShop puts under its anchor.
		/// </summary>
		public MainUIPanelManager ShopPanel;

		//--------------------------------------------------------------- power-up (Qianghuan)
		MonoBehaviour HomePanel_Qianghuan(GameObject parent)
		{
			GameObject root = Panel(parent, "QianghuanPanel");
			// The tag is not the object's name, so a lookup by tag must use "QianhuaPanel", not
			// "QianghuanPanel".
			root.tag = "QianhuaPanel";
			PUR_Manager m = root.AddComponent<PUR_Manager>();
			PUR_PanelManager panels = root.AddComponent<PUR_PanelManager>();
			// HomePart_BeginnerGuide reads PowerUpPanel.gameObject for its fourth guided panel, so
			// this method has to run before that one, or the field is still null there.
			PowerUpPanel = m;

			// Every manager of the main panel sits on this one object, and each gets the shared
			// PUR_Manager so its buttons and card slots report to the same place.
			GameObject main = Child(root, "MainPanel");
			m.n_PUR_MainPanel_ButtonManager = main.AddComponent<PUR_MainPanel_ButtonManager>();
			m.n_PUR_MainPanel_ButtonManager.n_PURManager = m;
			m.n_PUR_MainPanel_ButtonManager.n_SelLimitCheckTipsPrefab = DB_TipsPrefab();
			PUR_MainPanel_SelMainCardInfoManager card = m.n_PUR_MainPanel_SelMainCardInfoManager = main.AddComponent<PUR_MainPanel_SelMainCardInfoManager>();
			PUR_MainPanel_SelMaterialCardInfoManager mat = m.n_PUR_MainPanel_SelMaterialCardInfoManager = main.AddComponent<PUR_MainPanel_SelMaterialCardInfoManager>();
			m.n_PUR_MainPanel_PowerUpCardManager = main.AddComponent<PUR_MainPanel_PowerUpCardManager>();
			m.n_PUR_MainPanel_PowerUpCardManager.n_PUR_Manager = m;
			m.n_PUR_MainPanel_ReBirthCardManager = main.AddComponent<PUR_MainPanel_ReBirthCardManager>();
			m.n_PUR_MainPanel_ReBirthCardManager.n_PUR_Manager = m;
			// The path is one that Resource_PowerUpShopAlerts registers, so the registration has
			// to come before this panel is built for Load to find the alert.
			m.n_PUR_MainPanel_ReBirthCardManager.Pre_ChongZhi = (GameObject)Resources.Load("AlertPrefab/Shop_NotEnoughTips");

			PUR_MainPanel_TabButtonManager tabs = m.n_PUR_MainPanel_TabButtonManager = main.AddComponent<PUR_MainPanel_TabButtonManager>();
			tabs.n_PUR_Manager = m;
			// The two tabs differ only in their ButtonType, PowerUp or ReBirth; the loop below
			// gives both tabs the manager.
			Button<PUR_MainPanel_TabButton>(main, "PowerUpTab").n_ButtonType = PURTab.PowerUp;
			Button<PUR_MainPanel_TabButton>(main, "ReBirthTab").n_ButtonType = PURTab.ReBirth;
			// The true argument also reaches inactive children, so a tab that starts hidden still
			// gets its manager.
			foreach (PUR_MainPanel_TabButton t in main.GetComponentsInChildren<PUR_MainPanel_TabButton>(true)) t.n_Manager = m;
			// Each tab has its own "Selected" child; the tab manager holds both and shows the one
			// that matches the chosen tab.
			tabs.n_PowerUpSelSprite = PowerUpShopParts.Sprite<UISprite>(main.transform.Find("PowerUpTab").gameObject, "Selected").gameObject;
			tabs.n_ReBirthSelSprite = PowerUpShopParts.Sprite<UISprite>(main.transform.Find("ReBirthTab").gameObject, "Selected").gameObject;

			card.n_SelMainCardInfoLable = Text(main, "MainCardLabel");
			// The empty slot and the shown card carry the same ButtonType, SelMainCardButton, so
			// the manager gets the same message from either tap.
			card.n_SelMainCard = PowerUpShopParts.MainButton(main, "SelMainCard", m, PURButton.SelMainCardButton).gameObject;
			card.n_SelCardInfo = PowerUpShopParts.MainButton(main, "SelCardInfo", m, PURButton.SelMainCardButton).gameObject;
			// Turns the card-info object into the big card display (CardInfoMgr and its widgets).
			PowerUpShopParts.CardInfo(card.n_SelCardInfo);

			GameObject material = PowerUpShopParts.MainButton(main, "MaterialButton", m, PURButton.MaterialButton).gameObject;
			mat.n_SelMaterialIconBGSpriteStatus = PowerUpShopParts.Sprite<UIFilledSprite>(material, "IconBG");
			mat.n_SelMaterialCardInfoLable = Text(main, "MaterialLabel");
			mat.n_LBButton = PowerUpShopParts.Sprite<UISprite>(main, "LBButton");
			// Both confirm buttons carry MakeSureButton; the tab manager holds the two objects,
			// and the labels below, "强化" and "转生", are how they differ on screen.
			tabs.n_PowerUpButton = PowerUpShopParts.MainButton(main, "PowerUpButton", m, PURButton.MakeSureButton).gameObject;
			tabs.n_ReBirthButton = PowerUpShopParts.MainButton(main, "ReBirthButton", m, PURButton.MakeSureButton).gameObject;
			mat.n_ButtonLablePowerUp = Text(tabs.n_PowerUpButton, "Label", "强化");
			mat.n_ButtonLableRebirth = Text(tabs.n_ReBirthButton, "Label", "转生");
			PowerUpShopParts.MainButton(main, "ResetButton", m, PURButton.ResetButton);
			m.n_PowerCheckBox = Child(main, "PowerCheckBox").AddComponent<UICheckbox>();

			GameObject list = Child(root, "ListPanelManager");
			PUR_ListPanel_CreateListCellManager cells = m.n_PUR_ListPanel_CreateListCellManager = list.AddComponent<PUR_ListPanel_CreateListCellManager>();
			PUR_ListPanel_TabButtonManager listTabs = list.AddComponent<PUR_ListPanel_TabButtonManager>();
			m.n_PURListPanelTopBarUIManager = list.AddComponent<PUR_ListPanel_TopBarUIManager>();
			m.n_PUR_ListPanel_SortButtonManager = list.AddComponent<PUR_ListPanel_SortButtonManager>();
			m.n_PUR_ListPanel_SortButtonManager.n_PUR_Manager = m;

			GameObject top = Child(list, "ButtonPanel");	// the name the power-up guide finds it by (BeginnerGuideGroupStrengthen)
			PUR_ListPanel_TopBarUIButtonManager topButtons = m.n_PUR_ListPanel_TopBarUIButtonManager = top.AddComponent<PUR_ListPanel_TopBarUIButtonManager>();
			PUR_ListPanel_TopBarUI_MakeSureButton sure = Button<PUR_ListPanel_TopBarUI_MakeSureButton>(top, "MakeSureButton");
			PUR_ListPanel_TopBarUI_CancelButton cancel = Button<PUR_ListPanel_TopBarUI_CancelButton>(top, "CancelButton");
			// The chained assignment gives the confirm and cancel buttons the same PUR_Manager.
			sure.n_PUR_Manager = cancel.n_PUR_Manager = m;
			topButtons.n_MakeSureButton = sure.gameObject;
			topButtons.n_CancelButton = cancel.gameObject;
			Button<PUR_ListPanel_SortButton>(top, "SortButton").n_PUR_Manager = m;
			m.n_PURListPanelTopBarUIManager.n_LablePanel = Child(top, "LabelPanel");
			// "0/50" is only the starting text of the material count; the list panel's scripts
			// write it later.
			m.n_MatericaLable = Text(m.n_PURListPanelTopBarUIManager.n_LablePanel, "MaterialCount", "0/50");

			listTabs.n_TabButtonPanel = Panel(list, "TabButtonPanel");
			// Three arrays run in step here: tabNames[i], the enum value BagTab.PowerUpCard + i,
			// and tabSprites[i]. For i = 2, "Armor" gets PowerUpCard + 2 and its sprite goes to
			// n_ArmorSprite. This needs the five tab types to follow each other in the enum in
			// this order.
			UISlicedSprite[] tabSprites = new UISlicedSprite[5];
			string[] tabNames = { "Card", "Weapon", "Armor", "Mounts", "Treatrue" };
			for (int i = 0; i < 5; i++)
			{
				PUR_ListPanel_TabButton b = Button<PUR_ListPanel_TabButton>(listTabs.n_TabButtonPanel, tabNames[i]);
				b.n_PUR_Manager = m;
				b.n_ButtonType = BagTab.PowerUpCard + i;
				tabSprites[i] = PowerUpShopParts.Sprite<UISlicedSprite>(b.gameObject, "Sprite");
			}
			listTabs.n_CardSprite = tabSprites[0];
			listTabs.n_WeaponSprite = tabSprites[1];
			listTabs.n_ArmorSprite = tabSprites[2];
			listTabs.n_MountsSprite = tabSprites[3];
			listTabs.n_TreatrueSprite = tabSprites[4];
			// The tab bar's scroll bar is a sibling of the tab panel, not a child of it.
			listTabs.n_UIScrollBar = Child(list, "TabScrollBar").AddComponent<UIScrollBar>();

			GameObject scroll = Panel(list, "ListScrollPanel(Qianghua)");
			// The list's scroll bar is made under the list object, beside the scroll panel, and
			// linked as its vertical bar.
			scroll.AddComponent<UIDraggablePanel>().verticalScrollBar = Child(list, "ListScrollBar").AddComponent<UIScrollBar>();
			// Cells the manager creates are parented under this draggable panel.
			cells.n_CellPraentPanel = scroll;
			cells.n_PowerUpCellCardPrefab = PowerUpShopParts.PowerUpCell();
			cells.n_PowerUpCellMaterialPrefab = PowerUpShopParts.MaterialCell();
			// ComponentPrefab only adds a collider and the component, so it suits cells whose
			// component needs no fields set.
			cells.n_MoveButtonCellPrefab = PowerUpShopParts.ComponentPrefab<PUR_ListPanel_MoreButton>("MoreButtonCell");
			// Built by hand, not with ComponentPrefab, because PUR_ListPanel_MoreButton2 needs its
			// sliced sprite set before the prefab is made.
			GameObject more2 = PrefabRoot("MoreButtonCell2");
			more2.AddComponent<BoxCollider>();
			more2.AddComponent<PUR_ListPanel_MoreButton2>().n_SlicedSprite = PowerUpShopParts.Sprite<UISlicedSprite>(more2, "Sprite");
			cells.n_MoreButtonCellPrefab2 = Prefab(more2);
			cells.n_AllSelButtonCellPrefab = PowerUpShopParts.ComponentPrefab<PUR_ListPanel_AllSelectButton>("AllSelButtonCell");
			// The empty-list cell carries two scripts: one for the tap, with its own tips prefab,
			// and one for the label text.
			GameObject none = PrefabRoot("NoItemTipsCell");
			none.AddComponent<NoItemTipsButtonManager>().n_TipsPrefab = DB_TipsPrefab();
			none.AddComponent<NoItemTipsLableManager>().n_LabelText = Text(none, "Label");
			cells.n_TipsButtonCellPrefab = Prefab(none);
			cells.n_StarCheckTipsPrefab = PowerUpShopParts.StarCheckTips();
			cells.n_SelLimitCheckTipsPrefab = DB_TipsPrefab();

			panels.n_MainPanel = main;
			panels.n_ListPanel = list;
			// The list panel is the only object in the reset list.
			m.m_ResetObj = new[] { list };
			// Returned as MonoBehaviour; Build_FirstShop casts the shop's result back to its
			// manager, and the same cast would apply here to PUR_Manager.
			return m;
		}

		//--------------------------------------------------------------- shop (ShangCheng)
		MonoBehaviour HomePanel_ShangCheng(GameObject parent)
		{
			GameObject root = Panel(parent, "ShangChengPanel");
			MainUIPanelManager m = root.AddComponent<MainUIPanelManager>();
			ShopPanel = m;
			// n_BGPanel holds the top bar, the data manager and the recharge button, so paths like
			// "TopBar/LuckyPoke" are found from it.
			m.n_BGPanel = Child(root, "BGPanel");
			m.BG = Child(root, "BG");
			m.BG.AddComponent<UISprite>();

			GameObject data = Child(m.n_BGPanel, "DataManager");
			// The shop's data object carries the "DataManager" tag, the same tag the guide scenes
			// give their own managers.
			data.tag = "DataManager";
			data.AddComponent<ShopManager>().n_MainUIPanel = root;
			data.AddComponent<Shop_NetManager>();

			GameObject list = m.n_ListScrollPanel = Panel(root, "ListScrollPanel");
			// The scroll bar hangs under the shop's root, beside the list, not inside it.
			list.AddComponent<UIDraggablePanel>().verticalScrollBar = Child(root, "ScrollBar").AddComponent<UIScrollBar>();
			Shop_CreateListCellManager cells = list.AddComponent<Shop_CreateListCellManager>();
			Shop_ListCell_ItemButtonManager items = list.AddComponent<Shop_ListCell_ItemButtonManager>();
			Shop_ListCell_LuckyPokeButtonManager draws = list.AddComponent<Shop_ListCell_LuckyPokeButtonManager>();
			list.AddComponent<Shop_BuyResultTipsManager>().n_BuyResultPrefab = PowerUpShopParts.BuySuccessTips();
			// The chained assignments give the item and lucky-draw managers the same two alerts,
			// both loaded from paths that Resource_PowerUpShopAlerts registers.
			items.n_ShopBuyTipsPrefab = draws.n_ShopBuyTipsPrefab = (GameObject)Resources.Load("AlertPrefab/Shop_BuyTips");
			items.n_ShopNotEnoughTipsPrefab = draws.n_ShopNotEnoughTipsPrefab = (GameObject)Resources.Load("AlertPrefab/Shop_NotEnoughTips");
			items.limitText = "大仙，今天你已经使用太多丹药，请明天再试。";
			cells.ListCellParent = Child(list, "Cells");
			// The draw panels from below are shown on this layer, apart from the list's own cells.
			cells.luckyPokeLayer = Child(list, "LuckyPokeLayer").transform;
			cells.ListCell_ItemPrefab = PowerUpShopParts.ItemCell();
			cells.ListCell_LuckyPokePrefab = PowerUpShopParts.LuckyPokeCell();
			cells.ListCell_IndividualPrefab = PowerUpShopParts.IndividualCell();
			cells.ListCell_MortButtonPrefab = PowerUpShopParts.ComponentPrefab<Shop_ListCell_MoreButton>("MoreButton");
			// The single draw and the ten draw share one builder and differ only by name and
			// LuckyPoke.Type.
			cells.oneLuckyPokePrefab = PowerUpShopParts.LuckyPokePanel("OneLuckyPoke", LuckyPoke.Type.one);
			cells.tenLuckyPokePrefab = PowerUpShopParts.LuckyPokePanel("TenLuckyPoke", LuckyPoke.Type.ten);
			// The list starts hidden; Build_FirstShop turns it back on for the guide.
			list.SetActive(false);

			// The four tabs share this bar as their radio root, so in NGUI checking one unchecks
			// the others.
			GameObject top = Child(m.n_BGPanel, "TopBar");
			Shop_TopBar_CheckBox_TitleManager titles = top.AddComponent<Shop_TopBar_CheckBox_TitleManager>();
			m.n_CheckboxHot = PowerUpShopParts.SaleTab(top, "Hot", SaleType.Hot, list, out titles.n_LableHot);
			// Only this tab's object is kept, because its free-draw counters go under it.
			// Build_FirstShop also finds it by the path "TopBar/LuckyPoke", so the name must not
			// change.
			GameObject draw = PowerUpShopParts.SaleTab(top, "LuckyPoke", SaleType.NewLuckyPoke, list, out titles.n_LableLuckyPoke).gameObject;
			m.n_CheckboxItem = PowerUpShopParts.SaleTab(top, "Item", SaleType.Item, list, out titles.n_LableItem);
			// The background tab is kept only for its title label, which goes to the title
			// manager.
			PowerUpShopParts.SaleTab(top, "Individual", SaleType.IndividualItem_BG, list, out titles.n_LableIndiviDual);
			cells.m_freeBuyNumObj = Text(draw, "FreeBuyNum").gameObject;
			cells.m_freeBuyNumObj01 = Text(draw, "FreeBuyNum01").gameObject;
			Button<Shop_RechargeButton>(m.n_BGPanel, "RechargeButton");

			// Changes the registered recharge prefab, not an instance: it wires in the init tips
			// from the object tagged "DBManager". That object has to exist before the shop is
			// built.
			CashBuyUI_CreateListCellManager recharge = ((GameObject)Resources.Load("AlertPrefab/ListCell_CashBuyUI")).GetComponent<CashBuyUI_CreateListCellManager>();
			recharge.n_InitTipsManager = Tagged<DBManager>("DBManager").n_InitTipsManager;
			recharge.n_TipsPrefab = DB_TipsPrefab();
			return m;
		}

		/// <summary>The alerts these screens open by name through AlertMgr ("AlertPrefab/..."); the sort box and the drawn card are the bag's (Resource_FormationBagAlerts).</summary>
		void Resource_PowerUpShopAlerts()
		{
			// Both panels load three of these paths while they are built, so this method has to
			// run before them. Inside it, ListCell_CashBuyUI is registered before
			// Pro_NotEnoughtPower, whose builder loads it.
			Resources.Register("AlertPrefab/general_Alert", PowerUpShopParts.GeneralAlert());
			Resources.Register("AlertPrefab/QHZSSucess", PowerUpShopParts.SuccessAnimAlert());
			Resources.Register("AlertPrefab/Qiang2Hua4HumanLvUp", PowerUpShopParts.LevelUpAlert());
			Resources.Register("AlertPrefab/Zhuan3Sheng3_Success", PowerUpShopParts.RebirthAlert());
			Resources.Register("AlertPrefab/Shop_BuyTips", PowerUpShopParts.BuyTips());
			Resources.Register("AlertPrefab/Shop_NotEnoughTips", PowerUpShopParts.NotEnoughTips());
			Resources.Register("AlertPrefab/ListCell_CashBuyUI", PowerUpShopParts.CashBuyUI());
			Resources.Register("AlertPrefab/Pro_NotEnoughtPower", PowerUpShopParts.NotEnoughPowerAlert());
		}

		/// <summary>The widgets, cells and alerts of these two panels.</summary>
		static class PowerUpShopParts
		{
			public static T Sprite<T>(GameObject parent, string name, bool enabled = true) where T : UISprite
			{
				// Makes a new child with the sprite type T. Passing false for enabled keeps the
				// widget hidden until a cell's script turns it on.
				T s = Child(parent, name).AddComponent<T>();
				s.enabled = enabled;
				return s;
			}

			public static PUR_MainPanel_Button MainButton(GameObject parent, string name, PUR_Manager m, PURButton type)
			{
				// A main-panel button is told its manager and the type it reports, and the same
				// manager takes every type.
				PUR_MainPanel_Button b = Button<PUR_MainPanel_Button>(parent, name);
				b.n_Manager = m;
				b.n_ButtonType = type;
				return b;
			}

			public static GameObject ComponentPrefab<T>(string name) where T : Component
			{
				// The collider is what makes the prefab tappable in NGUI.
				GameObject go = PrefabRoot(name);
				go.AddComponent<BoxCollider>();
				go.AddComponent<T>();
				return Prefab(go);
			}

			/// <summary>The big card of the chosen main card.</summary>
			public static void CardInfo(GameObject go)
			{
				// Every widget of the big card is a new child of go; the five star sprites go to
				// the fields Start1 to Start5 in order.
				CardInfoMgr c = go.AddComponent<CardInfoMgr>();
				c.CardName = Label(go, "Name");
				c.CardNameBack = Sprite<UIFilledSprite>(go, "NameBack").gameObject;
				c.CardLevel = Label(go, "Level");
				c.CardExp = Sprite<UIFilledSprite>(go, "Exp").gameObject;
				c.CardType = Sprite<UIFilledSprite>(go, "Type").gameObject;
				c.CardBack = Sprite<UIFilledSprite>(go, "Back").gameObject;
				c.CardItem = Sprite<UIFilledSprite>(go, "Item").gameObject;
				c.CardAtkImg = Sprite<UISprite>(go, "AtkIcon");
				c.CardAtk = Label(go, "Atk");
				c.CardDefImg = Sprite<UISprite>(go, "DefIcon");
				c.CardDef = Label(go, "Def");
				c.CardAtkDefBackImg = Sprite<UISprite>(go, "AtkDefBack");
				c.CardHpIco = Sprite<UISprite>(go, "HpIcon");
				c.CardJobIco = Sprite<UISprite>(go, "JobIcon");
				c.CardHp = Text(go, "Hp");
				c.CardJob = Text(go, "Job");
				c.Start1 = Sprite<UIFilledSprite>(go, "Star1").gameObject;
				c.Start2 = Sprite<UIFilledSprite>(go, "Star2").gameObject;
				c.Start3 = Sprite<UIFilledSprite>(go, "Star3").gameObject;
				c.Start4 = Sprite<UIFilledSprite>(go, "Star4").gameObject;
				c.Start5 = Sprite<UIFilledSprite>(go, "Star5").gameObject;
			}

			/// <summary>A card cell's five stars (the cell's script removes those above the card's star count).</summary>
			public static GameObject Stars(GameObject parent)
			{
				GameObject stars = Child(parent, "Stars");
				// Makes Star1 to Star5, since i runs from 1 to 5 inclusive.
				for (int i = 1; i <= 5; i++) Sprite<UISprite>(stars, "Star" + i);
				return stars;
			}

			/// <summary>A card to choose as the main card: tapped, it shows the card's detail; its use button chooses it.</summary>
			public static GameObject PowerUpCell()
			{
				GameObject cell = PrefabRoot("PowerUpCell");
				cell.AddComponent<BoxCollider>();
				// The collider on the root takes the tap that shows the card's detail.
				PUR_ListPanel_PowerUpCellManager c = cell.AddComponent<PUR_ListPanel_PowerUpCellManager>();
				c.Lab_name = Label(cell, "Name");
				c.Lab_lv = Label(cell, "Level");
				c.Lab_levelStr = Label(cell, "LevelText");
				c.Lab_start = Label(cell, "StarText");
				c.img_head = Sprite<UIFilledSprite>(cell, "Head").gameObject;
				c.start = Stars(cell);
				c.img_isUse = Sprite<UIFilledSprite>(cell, "IsUse").gameObject;
				// The use button sends OnUseCard to the cell itself, where the cell's manager
				// handles it.
				MessageButton(cell, "UseButton", cell, "OnUseCard");
				return Prefab(cell);
			}

			/// <summary>A card to feed to the main card: tapped, it is marked or unmarked.</summary>
			public static GameObject MaterialCell()
			{
				GameObject cell = PrefabRoot("MaterialCell");
				cell.AddComponent<BoxCollider>();
				// This cell has no button of its own; a tap on the root collider marks or unmarks
				// it, and Check is the mark's sprite.
				PUR_ListPanel_PowerUpMaterialCellManager c = cell.AddComponent<PUR_ListPanel_PowerUpMaterialCellManager>();
				c.Lab_name = Label(cell, "Name");
				c.Lab_lv = Label(cell, "Level");
				c.Lab_levelStr = Label(cell, "LevelText");
				c.Lab_start = Label(cell, "StarText");
				c.img_head = Sprite<UIFilledSprite>(cell, "Head").gameObject;
				c.start = Stars(cell);
				c.img_backGround = Sprite<UISprite>(cell, "Background").gameObject;
				c.img_Check = Sprite<UISprite>(cell, "Check").gameObject;
				c.img_isUse = Sprite<UIFilledSprite>(cell, "IsUse").gameObject;
				return Prefab(cell);
			}

			/// <summary>The warning before all the materials are chosen, when some are of more than two stars.</summary>
			public static GameObject StarCheckTips()
			{
				GameObject tips = PrefabRoot("StarCheckTips");
				// The confirm and close buttons both get this manager, so either one closes or
				// goes ahead through it.
				PUR_ListPanel_StarCheckTipsManager m = tips.AddComponent<PUR_ListPanel_StarCheckTipsManager>();
				Label(tips, "Text");
				Button<PUR_ListPanel_StarCheckTipsMakeSureButton>(tips, "MakeSure").n_PURListPanelStarCheckTipsManager = m;
				Button<PUR_ListPanel_StarCheckTipsCloseButton>(tips, "Close").n_PURListPanelStarCheckTipsManager = m;
				return Prefab(tips);
			}

			/// <summary>A shop tab: a checkbox of the tab group that names its sale type to the list.</summary>
			public static UICheckbox SaleTab(GameObject bar, string name, SaleType type, GameObject list, out UILabel title)
			{
				GameObject tab = Child(bar, name);
				tab.AddComponent<BoxCollider>();
				UICheckbox box = tab.AddComponent<UICheckbox>();
				// Every tab of the bar gets the same radio root, the bar's transform.
				box.radioButtonRoot = bar.transform;
				// No tab starts checked, so the first sale type shown is chosen by the shop's
				// scripts, not here.
				box.startsChecked = false;
				box.checkSprite = Sprite<UISprite>(tab, "Checked");
				// On a tap this component names its sale type to the list object through the
				// message F_ChangeListTypeButton.
				Shop_SelectSaleTypeComponent s = tab.AddComponent<Shop_SelectSaleTypeComponent>();
				s.n_UIType = type;
				s.RecvTarget = list;
				s.FunctionName = "F_ChangeListTypeButton";
				title = Text(tab, "Title");
				return box;
			}

			/// <summary>The price, discount and sale signs of a cell.</summary>
			static void Signs(GameObject image, out UIFilledSprite icon, out UIFilledSprite hot, out UIFilledSprite off, out UIFilledSprite offLine,
				out UIFilledSprite recommend, out UIFilledSprite cash, out UIFilledSprite gold)
			{
				// Only the icon starts visible; the hot, discount, strike-through, recommend, cash
				// and gold signs start hidden for the cell's script to show.
				icon = Sprite<UIFilledSprite>(image, "Icon");
				hot = Sprite<UIFilledSprite>(image, "SignHot", false);
				off = Sprite<UIFilledSprite>(image, "SignOff", false);
				offLine = Sprite<UIFilledSprite>(image, "SignOffLine", false);
				recommend = Sprite<UIFilledSprite>(image, "SignRecommend", false);
				cash = Sprite<UIFilledSprite>(image, "IconCash", false);
				gold = Sprite<UIFilledSprite>(image, "IconGold", false);
			}

			/// <summary>Goods of the item list: image and signs, name, text, count held, price and sale price, buy and use buttons.</summary>
			public static GameObject ItemCell()
			{
				GameObject cell = PrefabRoot("ItemCell");
				// The cell's manager holds three sub-managers, for image, labels and buttons, each
				// on its own child named for its role.
				Shop_ListCell_ItemManager m = cell.AddComponent<Shop_ListCell_ItemManager>();
				Shop_ListCell_ImageManager img = m.n_ImageManager = Child(cell, "Image").AddComponent<Shop_ListCell_ImageManager>();
				Signs(img.gameObject, out img.n_ImageIcon, out img.n_SignHot, out img.n_SignOff, out img.n_SignOffLine, out img.n_SignRecommend, out img.n_IconCash, out img.n_IconGold);
				Shop_ListCell_LableManager lab = m.n_LableManager = Child(cell, "Labels").AddComponent<Shop_ListCell_LableManager>();
				lab.n_LableTitle = Text(lab.gameObject, "Title");
				lab.n_LableDescription = Text(lab.gameObject, "Description");
				lab.n_LableItemCount = Text(lab.gameObject, "Count");
				lab.n_LableGold = Text(lab.gameObject, "Price");
				lab.n_LableGoldOff = Text(lab.gameObject, "SalePrice");
				// The sale price starts hidden and is shown only for discounted goods.
				lab.n_LableGoldOff.enabled = false;
				Shop_ListCell_ButtonManager b = m.n_ButtonManager = Child(cell, "Buttons").AddComponent<Shop_ListCell_ButtonManager>();
				// The buy and use buttons share one component class and differ only by
				// ItemButtonType.
				Shop_ListCell_ItemButton buy = Button<Shop_ListCell_ItemButton>(b.gameObject, "Buy");
				buy.n_ItemButtonType = Shop_ListCell_ItemButtonManager.ItemButtonType.BuyButton;
				Shop_ListCell_ItemButton use = Button<Shop_ListCell_ItemButton>(b.gameObject, "Use");
				use.n_ItemButtonType = Shop_ListCell_ItemButtonManager.ItemButtonType.UseButton;
				b.n_ButtonBuy = buy.gameObject;
				b.n_ButtonUse = use.gameObject;
				// The sprite and the label ("使用") belong to the use button, not to the buy button.
				b.n_ButtonSprite = Sprite<UISprite>(use.gameObject, "Sprite");
				b.n_ButtonLable = Text(use.gameObject, "Label", "使用");
				return Prefab(cell);
			}

			static Shop_ListCell_LuckyPoke_ImageManager LuckyImage(GameObject cell)
			{
				// Same signs as the item cell, plus a hidden "SignInUse" sign; the hot cell and
				// the background cell both use this.
				Shop_ListCell_LuckyPoke_ImageManager img = Child(cell, "Image").AddComponent<Shop_ListCell_LuckyPoke_ImageManager>();
				Signs(img.gameObject, out img.n_ImageIcon, out img.n_SignHot, out img.n_SignOff, out img.n_SignOffLine, out img.n_SignRecommend, out img.n_IconCash, out img.n_IconGold);
				img.n_SignItem = Sprite<UIFilledSprite>(img.gameObject, "SignInUse", false);
				return img;
			}

			static Shop_ListCell_LuckyPoke_LableManager LuckyLabels(GameObject cell)
			{
				// Unlike the item cell's labels, these have no count-held label.
				Shop_ListCell_LuckyPoke_LableManager lab = Child(cell, "Labels").AddComponent<Shop_ListCell_LuckyPoke_LableManager>();
				lab.n_LableTitle = Text(lab.gameObject, "Title");
				lab.n_LableDescription = Text(lab.gameObject, "Description");
				lab.n_LableGold = Text(lab.gameObject, "Price");
				lab.n_LableGoldOff = Text(lab.gameObject, "SalePrice");
				lab.n_LableGoldOff.enabled = false;
				return lab;
			}

			/// <summary>Goods of the hot list: image and signs, name, price and sale price, a buy button and a free-buy one.</summary>
			public static GameObject LuckyPokeCell()
			{
				GameObject cell = PrefabRoot("LuckyPokeCell");
				Shop_ListCell_LuckyPokeManager m = cell.AddComponent<Shop_ListCell_LuckyPokeManager>();
				m.n_ImageManager = LuckyImage(cell);
				m.n_LableManager = LuckyLabels(cell);
				Shop_ListCell_LuckyPoke_ButtonManager b = m.n_ButtonManager = Child(cell, "Buttons").AddComponent<Shop_ListCell_LuckyPoke_ButtonManager>();
				Shop_ListCell_LuckyPokeButton buy = Button<Shop_ListCell_LuckyPokeButton>(b.gameObject, "Buy");
				// The free-buy button has the same component as the buy button and differs by
				// isFreeBuy. It starts inactive, and the buy button keeps a reference to it.
				Shop_ListCell_LuckyPokeButton free = Button<Shop_ListCell_LuckyPokeButton>(b.gameObject, "FreeBuy");
				free.isFreeBuy = true;
				buy.m_FreeBuyBtnObj = free.gameObject;
				// The chained assignment gives both buttons the result of one call.
				buy.n_TipsPrefab = free.n_TipsPrefab = DB_TipsPrefab();
				b.n_ButtonBuy = buy.gameObject;
				b.n_ButtonFreeBuy = free.gameObject;
				b.n_ButtonSprite = Sprite<UISprite>(buy.gameObject, "Sprite");
				b.n_ButtonLable = Text(buy.gameObject, "Label", "购买");
				free.gameObject.SetActive(false);
				// This "FreeBuy" is a direct child of the cell, holding the countdown label, and
				// is a different object from the "FreeBuy" button under "Buttons".
				m.m_FreeBuyObj = Child(cell, "FreeBuy");
				m.m_Time_label = Label(m.m_FreeBuyObj, "Time");
				return Prefab(cell);
			}

			/// <summary>A background: image, name and price; a buy button, or once owned a use button.</summary>
			public static GameObject IndividualCell()
			{
				GameObject cell = PrefabRoot("IndividualCell");
				Shop_ListCell_IndividualManager m = cell.AddComponent<Shop_ListCell_IndividualManager>();
				m.n_ImageManager = LuckyImage(cell);
				m.n_LableManager = LuckyLabels(cell);
				GameObject frame = Child(cell, "Frame");
				// The buttons sit one level deeper, under "Frame", and their manager also gets the
				// image and label managers, so it can update them when a background is bought or
				// used.
				Shop_ListCell_IndividualButtonManager b = m.n_ButtonManager = Child(frame, "Buttons").AddComponent<Shop_ListCell_IndividualButtonManager>();
				b.mShop_ListCell_LuckyPoke_ImageManager = m.n_ImageManager;
				b.mShop_ListCell_LuckyPoke_LableManager = m.n_LableManager;
				Shop_ListCell_IndividualButton buy = Button<Shop_ListCell_IndividualButton>(b.gameObject, "Buy");
				// Buy uses IndiviButton and use uses UseButton; the cell's scripts show one or the
				// other, going by whether the background is owned.
				buy.n_ButtonType = Shop_ListCell_IndividualButtonManager.ButtonType.IndiviButton;
				Shop_ListCell_IndividualButton use = Button<Shop_ListCell_IndividualButton>(b.gameObject, "Use");
				use.n_ButtonType = Shop_ListCell_IndividualButtonManager.ButtonType.UseButton;
				b.n_ButtonBuy = buy.gameObject;
				b.n_ButtonUse = use.gameObject;
				return Prefab(cell);
			}

			/// <summary>The lucky draw of one card (free once in a while) or of ten.</summary>
			public static GameObject LuckyPokePanel(string name, LuckyPoke.Type type)
			{
				GameObject go = PrefabRoot(name);
				LuckyPoke p = go.AddComponent<LuckyPoke>();
				p.type = type;
				p.priceLabel = Text(go, "Price");
				p.timeLabel = Text(go, "Time");
				p.freeText = "免费抽取一次";
				// The two button texts are the paid and the free state of the same button.
				p.btnTest = new[] { "购买", "免费" };
				GameObject button = MessageButton(go, "Button", go, "OnClickButton");
				// The label's starting text depends on the type: "购买" for a single draw, "十连抽" for
				// ten.
				p.btnFont = Text(button, "Label", type == LuckyPoke.Type.one ? "购买" : "十连抽");
				return Prefab(go);
			}

			/// <summary>A window with buttons that send messages to its root.</summary>
			static GameObject Window(string name, params string[] buttons)
			{
				GameObject w = PrefabRoot(name);
				Sprite<UISprite>(w, "Background");
				// The strings come in pairs, button name then handler name, so their count must be
				// even. For example, GeneralAlert's six strings make three buttons, OK to
				// OnClick_ok, Close to OnClick_close and Forgo to OnClick_forgo, each sending to
				// the window's root.
				for (int i = 0; i < buttons.Length; i += 2) MessageButton(w, buttons[i], w, buttons[i + 1]);
				return w;
			}

			public static GameObject GeneralAlert()
			{
				GameObject w = Window("general_Alert", "OK", "OnClick_ok", "Close", "OnClick_close", "Forgo", "OnClick_forgo");
				AlertGeneral a = w.AddComponent<AlertGeneral>();
				a.Lab_title = Text(w, "Title");
				a.Lab_content = Text(w, "Content");
				// Window made the Forgo button under the root, so it is found again by name for
				// the alert script.
				a.Btn_forgo = w.transform.Find("Forgo").gameObject;
				Sprite<UISprite>(a.Btn_forgo, "Sprite");
				return Prefab(w);
			}

			public static GameObject SuccessAnimAlert()
			{
				// The one button, Skip, sends OnTiaoGuo to the root.
				GameObject w = Window("QHZSSucess", "Skip", "OnTiaoGuo");
				SuccessAnim a = w.AddComponent<SuccessAnim>();
				a.CardImg = Sprite<UIFilledSprite>(w, "Card");
				a.eff = Sprite<UIFilledSprite>(w, "Effect");
				// The effect's atlas array is empty.
				a.effImg = new UIAtlas[0];
				return Prefab(w);
			}

			public static GameObject LevelUpAlert()
			{
				// OK and Close send OnClick_ok and OnClick_close to the root, where AlertHumanLvUp
				// receives them.
				GameObject w = Window("Qiang2Hua4HumanLvUp", "OK", "OnClick_ok", "Close", "OnClick_close");
				AlertHumanLvUp a = w.AddComponent<AlertHumanLvUp>();
				a.img_head = Sprite<UIFilledSprite>(w, "Head");
				a.Lab_name = Text(w, "Name");
				a.Lab_oldLv = Text(w, "OldLevel");
				a.Lab_newLv = Text(w, "NewLevel");
				a.Lab_oldAtk = Text(w, "OldAtk");
				a.Lab_newAtk = Text(w, "NewAtk");
				a.Lab_oldDef = Text(w, "OldDef");
				a.Lab_newDef = Text(w, "NewDef");
				return Prefab(w);
			}

			public static GameObject RebirthAlert()
			{
				// Same two buttons as the level-up alert, handled by AlertHumanReLife on the same
				// root.
				GameObject w = Window("Zhuan3Sheng3_Success", "OK", "OnClick_ok", "Close", "OnClick_close");
				AlertHumanReLife a = w.AddComponent<AlertHumanReLife>();
				a.img_head = Sprite<UIFilledSprite>(w, "Head").gameObject;
				a.Lab_title = Label(w, "Title");
				a.Lab_oldName = Label(w, "OldName");
				a.Lab_newName = Label(w, "NewName");
				return Prefab(w);
			}

			/// <summary>Asks before a purchase: its buttons sit in a row under the window (Shop_BuyTipsButton finds the window two up).</summary>
			public static GameObject BuyTips()
			{
				// No pairs are passed, so Window makes only the background; the buttons go in a
				// row one level down.
				GameObject w = Window("Shop_BuyTips");
				w.AddComponent<Shop_BuyTipsButtonManager>();
				Label(w, "Text");
				GameObject row = Child(w, "Buttons");
				Button<Shop_BuyTipsButton>(row, "Sure").n_ButtonType = Shop_BuyTipsButtonManager.ButtonType.SureButton;
				Button<Shop_BuyTipsButton>(row, "Cancel").n_ButtonType = Shop_BuyTipsButtonManager.ButtonType.CancelButton;
				Button<Shop_BuyTipsButton>(row, "Close").n_ButtonType = Shop_BuyTipsButtonManager.ButtonType.CloseButton;
				// The row's manager keeps the Sure button, found by the name it was given just
				// above.
				row.AddComponent<Shop_BuyTipsBtnObjManager>().n_ButtonBuy = row.transform.Find("Sure").gameObject;
				return Prefab(w);
			}

			/// <summary>Too little cash or gold: recharge or cancel.</summary>
			public static GameObject NotEnoughTips()
			{
				GameObject w = Window("Shop_NotEnoughTips");
				w.AddComponent<Shop_NotEnoughTipsButtonManager>();
				Shop_NotEnoughTipsManager m = w.AddComponent<Shop_NotEnoughTipsManager>();
				m.n_LableTitle = Text(w, "Title");
				m.n_LableDescription = Text(w, "Description");
				GameObject row = Child(w, "Buttons");
				// The recharge button carries the SureButton type; cancel and close are the other
				// two.
				Button<Shop_NotEnoughTipsButton>(row, "Recharge").n_ButtonType = Shop_NotEnoughTipsButtonManager.ButtonType.SureButton;
				Button<Shop_NotEnoughTipsButton>(row, "Cancel").n_ButtonType = Shop_NotEnoughTipsButtonManager.ButtonType.CancelButton;
				Button<Shop_NotEnoughTipsButton>(row, "Close").n_ButtonType = Shop_NotEnoughTipsButtonManager.ButtonType.CloseButton;
				return Prefab(w);
			}

			public static GameObject BuySuccessTips()
			{
				GameObject w = Window("Shop_BuySuccessTips");
				w.AddComponent<Shop_BuySuccessTipsManager>();
				// The label's text is set here, "购买成功".
				Label(w, "Text", "购买成功");
				Button<Shop_BuySuccessTipsButton>(w, "OK");
				return Prefab(w);
			}

			/// <summary>The recharge window: the store's products, each with a buy button.</summary>
			public static GameObject CashBuyUI()
			{
				GameObject w = Window("ListCell_CashBuyUI");
				// The root also holds the list manager, which creates cells from the cell prefab
				// under "Cells".
				CashBuyUI_CreateListCellManager m = w.AddComponent<CashBuyUI_CreateListCellManager>();
				m.n_LableTitle = Text(w, "Title");
				m.ListCellParent = Child(w, "Cells");
				m.m_FirstPromptObj = Child(w, "FirstPrompt");
				// The close button is given the window's root object to close.
				Button<Shop_RechargeCloseButton>(w, "Close").n_CashBuyUI = w;
				// The product cell is built and turned into a prefab inside the window's builder,
				// and is held only by the list manager.
				GameObject cell = PrefabRoot("ListCell_CashBuy");
				ListCell_CashBuyManager c = cell.AddComponent<ListCell_CashBuyManager>();
				c.n_LableRMB = Text(cell, "RMB");
				c.n_LabelCash = Text(cell, "Cash");
				c.n_FirstDoubleCashObj = Child(cell, "FirstDouble");
				c.n_BuyButtonManager = Button<CashBuyUI_BuyButton>(cell, "Buy");
				m.n_ListCell_CashBuyPrefab = Prefab(cell);
				return Prefab(w);
			}

			/// <summary>Too little mana or stamina: use a pill, buy one, or recharge.</summary>
			public static GameObject NotEnoughPowerAlert()
			{
				// Four pairs make four buttons, Close, Buy, Use and Money, each sending its
				// handler to the root; they are found again by name just below.
				GameObject w = Window("Pro_NotEnoughtPower", "Close", "OnClickClose", "Buy", "OnClickBuy", "Use", "OnClickUsing", "Money", "OnClickMoney");
				NotEnoughtPowerAlert a = w.AddComponent<NotEnoughtPowerAlert>();
				a.BtnClose = w.transform.Find("Close").gameObject;
				a.BtnBuy = w.transform.Find("Buy").gameObject;
				a.BtnUse = w.transform.Find("Use").gameObject;
				a.BtnMoney = w.transform.Find("Money").gameObject;
				a.title = Text(w, "Title");
				a.info = Text(w, "Info");
				a.propNum = Text(w, "PropNum");
				a.needMoney = Text(w, "NeedMoney");
				a.CoolTimeStr = Text(w, "CoolTimeText");
				a.CoolTime = Text(w, "CoolTime");
				a.useCountLabel = Text(w, "UseCount");
				a.useCountDesp = Text(w, "UseCountText");
				a.PropImg = Sprite<UISprite>(w, "Prop");
				a.CashImg = Sprite<UISprite>(w, "Cash");
				a.GoldImg = Sprite<UISprite>(w, "Gold");
				a.CanNotUse = Sprite<UISprite>(w, "CanNotUse");
				// This loads the recharge window that Resource_PowerUpShopAlerts registers on the
				// line before this alert's builder is called.
				a.Pre_ChongZhi = (GameObject)Resources.Load("AlertPrefab/ListCell_CashBuyUI");
				return Prefab(w);
			}
		}
	}
}
