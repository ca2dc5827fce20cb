// The home scene's panels for friends and messages, rankings, tasks and the activity centre,
// as the bottom bar loads them from Resources ("allPanel/FriendPanel", "allPanel/MessagePanel",
// "allPanel/PaihanbangPanel", "allPanel/TaskPanel", "allPanel/ActivityCenterPanel"), with the
// windows and list cells they instantiate, the task reward alert ("AlertPrefab/Pro_TaskRw") and
// the level-up window that a reward's exp can bring (AlertMgr's Home_Pro_UpLv, "AlertPrefab/Pro_UpLv").
// Art is blank: sprites and labels are empty widgets.
using UnityEngine;
using FriendUI = Friend_MainUIPanelManager.Friend_MainUIType;
using MsgType = FriendDB.ParseXMLType;

namespace GameHost
{
	public sealed partial class Game
	{
		/// <summary>
		/// Builds the friend, message and ranking prefabs and registers each under the path the
		/// bottom bar loads it from. The formation window is built once, and that same object goes
		/// to the friend detail window and, through RankingPanel, to every ranking row's detail
		/// window, so both reach one formation prefab.
		/// </summary>
		void Resource_Friends()
		{
			// One tips prefab serves both the friend panel and the message panel; each passes it
			// down to its message list, where the friend-request cell's Accept button keeps it.
			GameObject tips = TipsPrefab();
			GameObject formation = FriendsRankingsTasksParts.FormationPanel();
			// FriendDetail takes the formation prefab as an argument, so the formation window has
			// to be built first.
			GameObject detail = FriendsRankingsTasksParts.FriendDetail(formation);
			// The detail and invite windows are handed in here and end up on the friend list's
			// cells, which open them.
			Resources.Register("allPanel/FriendPanel", FriendsRankingsTasksParts.FriendPanel(detail, FriendsRankingsTasksParts.InviteWindow(), tips));
			Resources.Register("allPanel/MessagePanel", FriendsRankingsTasksParts.MessagePanel(tips));
			Resources.Register("allPanel/PaihanbangPanel", FriendsRankingsTasksParts.RankingPanel(formation));
		}

		/// <summary>
		/// Builds the task and activity prefabs and the two alerts a task reward can raise, and
		/// registers each under its resource path.
		/// </summary>
		void Resource_Tasks()
		{
			// A single task row prefab is shared: the task panel and the activity centre each set
			// this same object as their row prefab.
			GameObject item = FriendsRankingsTasksParts.TaskItem();
			Resources.Register("allPanel/TaskPanel", FriendsRankingsTasksParts.TaskPanel(item));
			Resources.Register("allPanel/ActivityCenterPanel", FriendsRankingsTasksParts.ActivityPanel(item));
			Resources.Register("AlertPrefab/Pro_TaskRw", FriendsRankingsTasksParts.TaskRewardAlert());
			Resources.Register("AlertPrefab/Pro_UpLv", FriendsRankingsTasksParts.LevelUpAlert());
		}

		/// <summary>The prefabs of these panels: each is built inactive (nothing wakes) and made an asset.</summary>
		static class FriendsRankingsTasksParts
		{
			/// <summary>
			/// Turns a child into a vertically scrolled list: the UIPanel clips it, the
			/// UIDraggablePanel drags it, and its scroll bar is a child named "ScrollBar". Callers
			/// later fetch both components with GetComponent, so they depend on this having run on
			/// the same object.
			/// </summary>
			static UIDraggablePanel Scroll(GameObject go)
			{
				go.AddComponent<UIPanel>();
				UIDraggablePanel d = go.AddComponent<UIDraggablePanel>();
				// Only the vertical bar is set; nothing here sets a horizontal one.
				d.verticalScrollBar = Widget<UIScrollBar>(go, "ScrollBar");
				return d;
			}

			/// <summary>The frames that the list cells' step animation plays (AnimHandle).</summary>
			static UIAtlas StepAtlas()
			{
				// Each call makes a new atlas object, so the system message cell and the task row
				// each hold their own atlas.
				GameObject go = new GameObject("StepAnimAtlas");
				UIAtlas a = go.AddComponent<UIAtlas>();
				// The loop starts at 1, so the four sprites are named step1 to step4, not step0 to
				// step3.
				for (int i = 1; i <= 4; i++) a.spriteList.Add(new UIAtlas.Sprite { name = "step" + i });
				// AsPrefab runs on the atlas's object before the atlas component is returned, so
				// callers get the component of that asset object.
				Resources.AsPrefab(go);
				return a;
			}

			//------------------------------------------------------------ friends
			public static GameObject FriendPanel(GameObject detail, GameObject invite, GameObject tips)
			{
				// The root carries the tag, a UIPanel, the friend manager and the tips manager;
				// everything visible lives under the MainUIPanel child.
				GameObject root = PrefabRoot("FriendPanel");
				root.tag = "FriendPanelManager";
				root.AddComponent<UIPanel>();
				FriendManager fm = root.AddComponent<FriendManager>();
				root.AddComponent<Friend_MainUI_TipsPanelManager>();
				GameObject main = Child(root, "MainUIPanel");
				Friend_MainUIPanelManager mm = main.AddComponent<Friend_MainUIPanelManager>();
				fm.n_MainUIPanel = main;
				// An empty array rather than null, so a loop over the close objects simply runs no
				// times.
				fm.m_CloseObj = new GameObject[0];

				mm.n_BGPanel = Child(main, "BGPanel");
				Friend_MainUIPanel_BGPanelManager bg = mm.n_BGPanel.AddComponent<Friend_MainUIPanel_BGPanelManager>();
				bg.n_TopBarManager = Widget<Friend_BG_TopBar_Manager>(mm.n_BGPanel, "TopBar");
				GameObject top = bg.n_TopBarManager.gameObject;
				bg.n_TopBarManager.n_CheckBox = Child(top, "CheckBox");
				// Both tabs use the CheckBox object as their radio root, so under NGUI's
				// UICheckbox checking one clears the other; the friend tab starts checked, so the
				// panel opens on the friend list.
				Tab(bg.n_TopBarManager.n_CheckBox, "FriendTab", FriendUI.FriendUI, main, true);
				Tab(bg.n_TopBarManager.n_CheckBox, "MessageTab", FriendUI.MessageUI, main, false);
				// The add-friend button uses the same target and function as the two tabs and
				// differs only in its n_UIType, so F_FriendChangeUI on the main panel picks the
				// view from that value.
				Friend_BG_TopBar_Button add = Button<Friend_BG_TopBar_Button>(bg.n_TopBarManager.n_CheckBox, "AddFriend");
				add.n_UIType = FriendUI.AddFriendUI;
				add.RecvTarget = main;
				add.FunctionName = "F_FriendChangeUI";
				bg.n_TopBarManager.n_Tips = Child(top, "Tips");
				// FriendCount is the top bar's tips label; the message tips counter beside it
				// starts at "0" and has its own sprite background.
				bg.n_TopBarManager.n_LableTips = Text(bg.n_TopBarManager.n_Tips, "FriendCount");
				Friend_BG_TopBar_MessageTipsManager mt = Widget<Friend_BG_TopBar_MessageTipsManager>(bg.n_TopBarManager.n_Tips, "MessageTips");
				mt.n_LableMessageTips = Text(mt.gameObject, "Count", "0");
				mt.BG = Child(mt.gameObject, "BG");
				mt.BG.AddComponent<UISprite>();
				bg.n_TopBarManager.n_MessageTipsManager = mt;

				// The add-friend bar is a second top bar: a back button and a search bar whose
				// search button holds both the text input and the main panel manager.
				bg.n_TopBarAddFriendManager = Widget<Friend_BG_TopBar_AddFriendManager>(mm.n_BGPanel, "AddFriendBar");
				GameObject bar = bg.n_TopBarAddFriendManager.gameObject;
				bg.n_TopBarAddFriendManager.n_Button = Button<Friend_BG_TopBar_AddFriend_BackButton>(bar, "Back").gameObject;
				bg.n_TopBarAddFriendManager.n_SearchBar = Child(bar, "SearchBar");
				Friend_BG_TopBar_AddFriend_SearchButton search = Button<Friend_BG_TopBar_AddFriend_SearchButton>(bg.n_TopBarAddFriendManager.n_SearchBar, "Search");
				search.n_InputSearch = Input(bg.n_TopBarAddFriendManager.n_SearchBar, "Input");
				search.n_PanelManager = mm;

				// The message bar holds the four message filters; each button carries its FriendDB
				// type and hands back its filled sprite for the bar's manager to keep.
				GameObject msgBar = Child(mm.n_BGPanel, "MessageBar");
				bg.n_TopBarMessageManager = msgBar.AddComponent<Friend_BG_TopBar_MessageButtonManager>();
				bg.n_TopBarMessageManager.n_SpriteAll = MessageTypeButton(msgBar, "All", MsgType.FriendMessageType);
				bg.n_TopBarMessageManager.n_SpriteSystem = MessageTypeButton(msgBar, "System", MsgType.FriendMessageSystemType);
				bg.n_TopBarMessageManager.n_SpriteFriend = MessageTypeButton(msgBar, "Friend", MsgType.FriendMessageFriendType);
				bg.n_TopBarMessageManager.n_SpriteFight = MessageTypeButton(msgBar, "Fight", MsgType.FriendMessageFightType);

				// Two covers, one for the friend view and one for the message view, each keep a
				// button child; only the message cover's button gets a BoxCollider and a sprite
				// child here.
				bg.n_CoverManager = Widget<Friend_BG_Cover_Manager>(mm.n_BGPanel, "Cover");
				bg.n_CoverManager.n_TopBarCoverButton = Child(bg.n_CoverManager.gameObject, "Button");
				bg.n_CoverManager_Message = Widget<Friend_BG_Cover_Manager_Message>(mm.n_BGPanel, "CoverMessage");
				bg.n_CoverManager_Message.n_TopBarCoverButton = Child(bg.n_CoverManager_Message.gameObject, "Button");
				bg.n_CoverManager_Message.n_TopBarCoverButton.AddComponent<BoxCollider>();
				Widget<UISprite>(bg.n_CoverManager_Message.n_TopBarCoverButton, "Sprite");

				// The friend list: Scroll makes it draggable, and its cells are created under the
				// Cells child from the prefabs set below.
				mm.n_ListScrollPanel = Child(main, "ListScrollPanel(Friend)");
				Scroll(mm.n_ListScrollPanel);
				Friend_CreateListCellManager list = mm.n_ListScrollPanel.AddComponent<Friend_CreateListCellManager>();
				list.ListCellParent = Child(mm.n_ListScrollPanel, "Cells");
				// The friend cell keeps the detail window prefab and the invite cell keeps the
				// invite window prefab, so both windows must exist before this panel is built.
				list.ListCell_ItemPrefab = FriendCell(detail);
				list.ListCell_ItemInvitePrefab = InviteCell(invite);
				// This "more" button prefab carries Friend_ListCell_MoreButton; each message list
				// gets its own, built with a different component.
				list.ListCell_MortButtonPrefab = MoreButton<Friend_ListCell_MoreButton>();
				// The tips cell is built inline: a root with a Formation_ListCellTipsManager whose
				// description label is the only field set.
				GameObject tip = PrefabRoot("ListCell_Tips");
				tip.AddComponent<Formation_ListCellTipsManager>().n_LableDescription = Text(tip, "Description");
				list.ListCell_Tips = Prefab(tip);

				// The message list is built under the main panel; its UIPanel, added by Scroll
				// inside MessageList, is handed to the message bar manager so the filters can
				// reach it.
				mm.n_MessageListScrollPanel = MessageList(main, tips);
				bg.n_TopBarMessageManager.n_MessageUIPanel = mm.n_MessageListScrollPanel.GetComponent<UIPanel>();
				return Prefab(root);
			}

			/// <summary>A tab of the friend panel's top bar: a checkbox in the bar's group that changes the panel when checked.</summary>
			static void Tab(GameObject group, string name, FriendUI type, GameObject main, bool starts)
			{
				// Button makes the checkbox; it then joins the group as a radio member and gets a
				// top-bar checkbox component that sends F_FriendChangeUI to the main panel with
				// this tab's type.
				UICheckbox c = Button<UICheckbox>(group, name);
				c.radioButtonRoot = group.transform;
				c.startsChecked = starts;
				Friend_BG_TopBar_CheckBox t = c.gameObject.AddComponent<Friend_BG_TopBar_CheckBox>();
				t.n_UIType = type;
				t.RecvTarget = main;
				t.FunctionName = "F_FriendChangeUI";
			}

			/// <summary>
			/// Returns the filled sprite added to the button, not the button itself, because the
			/// message bar manager stores sprites.
			/// </summary>
			static UIFilledSprite MessageTypeButton(GameObject bar, string name, MsgType type)
			{
				Friend_BG_TopBar_MessageButton b = Button<Friend_BG_TopBar_MessageButton>(bar, name);
				b.n_ButtonType = type;
				return b.gameObject.AddComponent<UIFilledSprite>();
			}

			/// <summary>
			/// A bare clickable prefab: a BoxCollider and the component T. The friend list and the
			/// message lists pass different types for T.
			/// </summary>
			static GameObject MoreButton<T>() where T : Component
			{
				GameObject more = PrefabRoot("MoreButton");
				more.AddComponent<BoxCollider>();
				more.AddComponent<T>();
				return Prefab(more);
			}

			/// <summary>
			/// A friend row: a title with name and level, and a button manager that keeps the
			/// detail window prefab for its Detail button.
			/// </summary>
			static GameObject FriendCell(GameObject detail)
			{
				GameObject cell = PrefabRoot("FriendCell");
				Friend_ListCell_Friend_Manager m = cell.AddComponent<Friend_ListCell_Friend_Manager>();
				m.n_TitleManager = Widget<Friend_ListCell_TitleManager>(cell, "Title");
				m.n_TitleManager.n_LableName = Text(m.n_TitleManager.gameObject, "Name");
				m.n_TitleManager.n_LableLevel = Text(m.n_TitleManager.gameObject, "Level");
				m.n_ButtonManager = Widget<Friend_ListCell_ButtonManager>(cell, "Buttons");
				m.n_ButtonManager.n_Friend_MainUI_DetailPrefab = detail;
				Button<Friend_ListCell_Button>(m.n_ButtonManager.gameObject, "Detail");
				return Prefab(cell);
			}

			/// <summary>
			/// An invite row mirrors the friend row but uses the invite components and keeps the
			/// invite window prefab instead.
			/// </summary>
			static GameObject InviteCell(GameObject invite)
			{
				GameObject cell = PrefabRoot("InviteCell");
				Friend_ListCell_InviteFriend_Manager m = cell.AddComponent<Friend_ListCell_InviteFriend_Manager>();
				m.n_TitleManager = Widget<Friend_ListCell_InviteFriend_TitleManager>(cell, "Title");
				m.n_TitleManager.n_LableName = Text(m.n_TitleManager.gameObject, "Name");
				m.n_TitleManager.n_LableLevel = Text(m.n_TitleManager.gameObject, "Level");
				m.n_ButtonManager = Widget<Friend_ListCell_InviteFriend_ButtonManager>(cell, "Buttons");
				m.n_ButtonManager.n_Friend_InviteFriend_Prefab = invite;
				Button<Friend_ListCell_InviteFriend_Button>(m.n_ButtonManager.gameObject, "Invite");
				return Prefab(cell);
			}

			/// <summary>The friend's window: card, name, attack and defence; formation, message and delete buttons.</summary>
			public static GameObject FriendDetail(GameObject formation)
			{
				// The formation window comes from the caller, while the send-message and delete
				// windows are built here on every call.
				GameObject root = PrefabRoot("Friend_MainUI_Detail");
				Friend_MainUI_DetailManager d = root.AddComponent<Friend_MainUI_DetailManager>();
				d.cardId = Child(root, "Card");
				d.cardId.AddComponent<UIFilledSprite>();
				d.nickName = Text(root, "NickName");
				d.atk = Text(root, "ATK");
				d.def = Text(root, "DEF");
				d.Friend_MainUI_FormationMessage_SecondPanel = formation;
				d.Friend_MainUI_SendMessage_SecondPanel = SendMessagePanel();
				d.Friend_MainUI_DeleteFriend_SecondPanel = DeletePanel();
				// All four buttons message the window's own root, where the detail manager sits;
				// each names one of its handler functions.
				MessageButton(root, "LookOver", root, "F_BtnLookOver");
				MessageButton(root, "SendMessage", root, "F_BtnSendMessage");
				MessageButton(root, "Delete", root, "F_BtnDelete");
				MessageButton(root, "Close", root, "F_BtnClose");
				return Prefab(root);
			}

			public static GameObject InviteWindow()
			{
				GameObject root = PrefabRoot("Friend_InviteFriend");
				Friend_MainUI_InviteFriendManager m = root.AddComponent<Friend_MainUI_InviteFriendManager>();
				m.nickName = Text(root, "NickName");
				// The same invite text is set on the ranking row in RankItem.
				m.frinendInv = "想和你做朋友";
				MessageButton(root, "Invite", root, "F_BtnInvite");
				MessageButton(root, "Close", root, "F_BtnClose");
				return Prefab(root);
			}

			static GameObject SendMessagePanel()
			{
				// Two components share the root: the panel manager and the label manager; the
				// Buttons child holds the button manager with its OK and Cancel buttons.
				GameObject root = PrefabRoot("Friend_MainUI_SendMessage_SecondPanel");
				Friend_MainUI_SendMessage_PanelManager p = root.AddComponent<Friend_MainUI_SendMessage_PanelManager>();
				Friend_MainUI_SendMessage_LableManager l = root.AddComponent<Friend_MainUI_SendMessage_LableManager>();
				l.n_LableBoxTitle = Text(root, "BoxTitle");
				l.n_LableNameTitle = Text(root, "NameTitle");
				l.n_LableName = Text(root, "Name");
				GameObject buttons = Child(root, "Buttons");
				p.n_ButtonManager = buttons.AddComponent<Friend_MainUI_SendMessage_ButtonManager>();
				// The message input is a child of the root, not of Buttons, yet it is the button
				// manager that keeps it.
				p.n_ButtonManager.n_InputMessage = Input(root, "Message").GetComponent<UIInput>();
				// OK and Cancel use one component type and are told apart only by n_ButtonType.
				Button<Friend_MainUI_SendMessage_Button>(buttons, "OK").n_ButtonType = Friend_MainUI_SendMessage_ButtonManager.ButtonType.OK;
				Button<Friend_MainUI_SendMessage_Button>(buttons, "Cancel").n_ButtonType = Friend_MainUI_SendMessage_ButtonManager.ButtonType.Cancel;
				return Prefab(root);
			}

			/// <summary>
			/// The delete confirmation window: just OK and Cancel, told apart by their button type.
			/// </summary>
			static GameObject DeletePanel()
			{
				GameObject root = PrefabRoot("Friend_MainUI_DeleteFriend_SecondPanel");
				Friend_MainUI_DeleteFriend_PanelManager p = root.AddComponent<Friend_MainUI_DeleteFriend_PanelManager>();
				p.n_ButtonManager = Widget<Friend_MainUI_DeleteFriend_ButtonManager>(root, "Buttons");
				Button<Friend_MainUI_DeleteFriend_Button>(p.n_ButtonManager.gameObject, "OK").n_ButtonType = Friend_MainUI_DeleteFriend_ButtonManager.ButtonType.OK;
				Button<Friend_MainUI_DeleteFriend_Button>(p.n_ButtonManager.gameObject, "Cancel").n_ButtonType = Friend_MainUI_DeleteFriend_ButtonManager.ButtonType.Cancel;
				return Prefab(root);
			}

			/// <summary>A player's formation (the second window): the cards' icons, their count, attack and defence.</summary>
			public static GameObject FormationPanel()
			{
				// Three managers share the root: the window manager, the icon creator and the top
				// bar with its count, attack and defence labels; icons are created under the Icons
				// child of a scrolled panel.
				GameObject root = PrefabRoot("Friend_MainUI_FormationMessage_SecondPanel");
				Friend_MainUI_Formation_Manager m = root.AddComponent<Friend_MainUI_Formation_Manager>();
				Friend_MainUI_FormationIconCreateManager icons = root.AddComponent<Friend_MainUI_FormationIconCreateManager>();
				Friend_MainUI_Formation_TopBarManager top = root.AddComponent<Friend_MainUI_Formation_TopBarManager>();
				top.n_LableFormationCount = Text(root, "FormationCount");
				top.n_LableATKCount = Text(root, "ATKCount");
				top.n_LableDEFCount = Text(root, "DEFCount");
				icons.n_ScrollPanel = Child(root, "ScrollPanel");
				Scroll(icons.n_ScrollPanel);
				icons.n_IconParent = Child(icons.n_ScrollPanel, "Icons");
				// The close button carries both the formation button component and a
				// UIButtonMessage; the window manager keeps the UIButtonMessage.
				Friend_MainUI_FormationUIButton close = Button<Friend_MainUI_FormationUIButton>(root, "Close");
				m.closeBtn = close.gameObject.AddComponent<UIButtonMessage>();

				// The icon prefab is built inline and given to the icon creator; its Icon button
				// doubles as the icon's filled sprite.
				GameObject icon = PrefabRoot("FormationIcon");
				Friend_MainUI_FormationIconManager im = icon.AddComponent<Friend_MainUI_FormationIconManager>();
				im.n_LableName = Text(icon, "Name");
				im.n_LableATK = Text(icon, "ATK");
				im.n_LableDEF = Text(icon, "DEF");
				im.n_ButtonManager = Button<Friend_MainUI_FormationIconButton>(icon, "Icon");
				im.n_ButtonIcon = im.n_ButtonManager.gameObject;
				im.n_ButtonIcon.AddComponent<UIFilledSprite>();
				// CardPanel runs once per FormationPanel call, so every icon made from this prefab
				// keeps the same card window prefab.
				im.n_ButtonManager.n_ThirdPanelPrefab_Formation = CardPanel();
				icons.n_IconPrefab = Prefab(icon);
				return Prefab(root);
			}

			/// <summary>A formation card's details (the third window): the card and its equipment.</summary>
			static GameObject CardPanel()
			{
				// Two managers share the root: the third-panel manager owns the equipment part,
				// while the card info manager holds the labels and sprites.
				GameObject root = PrefabRoot("New_Friend_MainUI_FormationDetail_ThirdPanel");
				Friend_MainUI_Formation_ThirdPanelManager t = root.AddComponent<Friend_MainUI_Formation_ThirdPanelManager>();
				CardDetail_InfoPanelManager info = root.AddComponent<CardDetail_InfoPanelManager>();
				info.n_CardNameLable = Text(root, "Name");
				info.n_CardLevelLable = Text(root, "Level");
				info.n_CardATKTitleIco = Widget<UISprite>(root, "ATKIco");
				info.n_CardDEFTitleIco = Widget<UISprite>(root, "DEFIco");
				info.n_CardATKTitleLable = Text(root, "ATKTitle");
				info.n_CardDEFTitleLable = Text(root, "DEFTitle");
				info.n_CardATKLable = Text(root, "ATK");
				info.n_CardDEFLable = Text(root, "DEF");
				info.n_CardJOBTitleIco = Widget<UISprite>(root, "JOBIco");
				info.n_CardHPTitleIco = Widget<UISprite>(root, "HPIco");
				info.n_CardJOBLabel = Text(root, "JOB");
				info.n_CardHPLabel = Text(root, "HP");
				info.n_CardImageSprite = Widget<UISprite>(root, "Image");
				info.n_CardBoxStyleSprite = Widget<UISprite>(root, "BoxStyle");
				info.n_CardPropertySprite = Widget<UISprite>(root, "Property");
				info.n_CardBGSprite = Widget<UISprite>(root, "BG");
				info.n_CardExpSprite = Widget<UIFilledSprite>(root, "Exp");
				// Five star sprites, named Star0 to Star4.
				info.n_StarSpriteArr = new UISprite[5];
				for (int i = 0; i < 5; i++) info.n_StarSpriteArr[i] = Widget<UISprite>(root, "Star" + i);
				// The equipment panel keeps only the GameObjects of its four sliced-sprite slots.
				t.n_CardDetail_EquDetailPanel = Widget<CardDetail_EquPanelManager>(root, "Equ");
				GameObject equ = t.n_CardDetail_EquDetailPanel.gameObject;
				t.n_CardDetail_EquDetailPanel.n_WeaponImg = Widget<UISlicedSprite>(equ, "Weapon").gameObject;
				t.n_CardDetail_EquDetailPanel.n_ArmorImg = Widget<UISlicedSprite>(equ, "Armor").gameObject;
				t.n_CardDetail_EquDetailPanel.n_MountsImg = Widget<UISlicedSprite>(equ, "Mounts").gameObject;
				t.n_CardDetail_EquDetailPanel.n_TreasureImg = Widget<UISlicedSprite>(equ, "Treasure").gameObject;
				Button<Friend_MainUI_Formation_UIButton>(root, "Close");
				return Prefab(root);
			}

			//------------------------------------------------------------ messages
			/// <summary>The message list (Friend_MessageCreateListCellManager) and its cells, by message type.</summary>
			static GameObject MessageList(GameObject parent, GameObject tips)
			{
				// The list is a child of the given parent, not a prefab root, so it becomes part
				// of whichever panel holds that parent. MessageList runs twice, for the friend
				// panel and the message panel, so two lists carry this tag.
				GameObject list = Child(parent, "MessageListScrollPanel");
				list.tag = "MessageListCreatePanel";
				Scroll(list);
				Friend_MessageCreateListCellManager m = list.AddComponent<Friend_MessageCreateListCellManager>();
				m.ListCellParent = Child(list, "Cells");
				// The system cell, the reply and revenge cells and the friend-request cell each
				// get their own prefab; the list manager keeps one per message kind.
				m.ListCell_ItemSystemPrefab = SystemCell();

				GameObject reply = PrefabRoot("ReplyCell");
				Friend_MessageListCell_ItemManager_Reply rm = reply.AddComponent<Friend_MessageListCell_ItemManager_Reply>();
				rm.n_Button = Button<Friend_MessageListCell_ItemButton_Reply>(reply, "Reply");
				// SendMessagePanel runs again here, apart from the call in FriendDetail, so the
				// reply button keeps a window of its own.
				rm.n_Button.n_SendMessagePrefab = SendMessagePanel();
				rm.n_LableManager = Widget<Friend_MessageListCell_ItemLableManager_Reply>(reply, "Labels");
				rm.n_LableManager.n_LableTitle = Text(rm.n_LableManager.gameObject, "Title");
				rm.n_LableManager.n_LableTime = Text(rm.n_LableManager.gameObject, "Time");
				rm.n_LableManager.n_LableDescription = Text(rm.n_LableManager.gameObject, "Description");
				m.ListCell_ItemReplyPrefab = Prefab(reply);

				GameObject revenge = PrefabRoot("RevengeCell");
				Friend_MessageListCell_ItemManager_Revenge vm = revenge.AddComponent<Friend_MessageListCell_ItemManager_Revenge>();
				vm.n_Button = Button<Friend_MessageListCell_ItemButton_Revenge>(revenge, "Revenge");
				// The revenge detail is a bare prefab root with no components added.
				vm.n_Button.n_RevengeDetailPrefab = Prefab(PrefabRoot("RevengeDetail"));
				vm.n_LableManager = Widget<Friend_MessageListCell_ItemLableManager_Revenge>(revenge, "Labels");
				vm.n_LableManager.n_LableTitle = Text(vm.n_LableManager.gameObject, "Title");
				vm.n_LableManager.n_LableTime = Text(vm.n_LableManager.gameObject, "Time");
				vm.n_LableManager.n_LableDescription = Text(vm.n_LableManager.gameObject, "Description");
				m.ListCell_ItemRevengePrefab = Prefab(revenge);

				// The friend-request cell reuses the system item manager and label manager types
				// but is stored as ListCell_ItemSystemFriendPrefab; its Accept button keeps the
				// shared tips prefab.
				GameObject request = PrefabRoot("FriendRequestCell");
				Friend_MessageListCell_ItemManager_System sm = request.AddComponent<Friend_MessageListCell_ItemManager_System>();
				sm.n_Button = Button<Friend_MessageListCell_ItemButton_System>(request, "Accept");
				sm.n_Button.n_TipsPrefab = tips;
				sm.n_LableManager = Widget<Friend_MessageListCell_ItemLableManager_System>(request, "Labels");
				sm.n_LableManager.n_LableText = Text(sm.n_LableManager.gameObject, "Text");
				sm.n_LableManager.n_LableTime = Text(sm.n_LableManager.gameObject, "Time");
				sm.n_LableManager.n_LableDescription = Text(sm.n_LableManager.gameObject, "Description");
				m.ListCell_ItemSystemFriendPrefab = Prefab(request);

				m.ListCell_MortButtonPrefab = MoreButton<Friend_MessageListCell_Ietm_MoreButton>();
				return list;
			}

			/// <summary>A system message: its text, and the drop-down board with its reward, opened and claimed by its button.</summary>
			static GameObject SystemCell()
			{
				// With UIDragPanelContents, a drag that starts on the cell moves the enclosing
				// draggable list.
				GameObject cell = PrefabRoot("SystemCell");
				cell.AddComponent<UIDragPanelContents>();
				Friend_MessageListCell_Item_SystemX_UIManager ui = cell.AddComponent<Friend_MessageListCell_Item_SystemX_UIManager>();
				Friend_ListItem item = cell.AddComponent<Friend_ListItem>();
				ui.n_LableManager = Widget<Friend_MessageListCell_Item_System_LableManager>(cell, "Labels");
				ui.n_LableManager.n_LableTime = Text(ui.n_LableManager.gameObject, "Time");
				ui.n_LableManager.n_LableDescription = Text(ui.n_LableManager.gameObject, "Description");
				// The system button component sits on the cell root, and the menu's hide button is
				// linked back to it just below.
				ui.n_Button = cell.AddComponent<Friend_MessageListCell_Item_System_Button>();
				GameObject menu = Child(cell, "Menu");
				ui.n_MenuShowManager = menu.AddComponent<MenuShow>();
				ui.n_MenuShowManager.n_CellMenu = menu;
				ui.n_MenuShowManager.n_MenuPanel = menu.AddComponent<UIPanel>();
				// The hide button's collider doubles as the menu's button collider, and the hide
				// button component is then read back from that collider's object.
				ui.n_MenuShowManager.n_ButtonCollider = Button<Friend_MessageListCell_Item_DropDownMenu_HideMenuButton>(menu, "Hide").GetComponent<BoxCollider>();
				ui.n_HideMenuButton = ui.n_MenuShowManager.n_ButtonCollider.GetComponent<Friend_MessageListCell_Item_DropDownMenu_HideMenuButton>();
				ui.n_HideMenuButton.n_Button = ui.n_Button;

				item.NeiRong = Child(cell, "NeiRong");
				item.AnimStep = Widget<UIFilledSprite>(cell, "AnimStep");
				item.AnimAtlas = StepAtlas();
				// Three button captions (view, collapse, claimed); the button's label starts on
				// the first.
				item.words = new[] { "查看", "收起", "已领取" };
				GameObject button = MessageButton(cell, "Button", cell, "ClickBtn");
				Widget<UISprite>(button, "Bg");
				item.btnLabel = Text(button, "Label", item.words[0]);

				GameObject text = Child(item.NeiRong, "Text");
				GameObject board = Child(item.NeiRong, "RewardBoard");
				// The drop-down groups run text first, then the reward board.
				ui.n_DropDownGroups = new[] { text, board };
				MsgCardDropDownBoard b = board.AddComponent<MsgCardDropDownBoard>();
				b.myBoard = Child(board, "Board").transform;
				b.n_Title = Text(b.myBoard.gameObject, "Title");
				b.n_Desp = Text(b.myBoard.gameObject, "Desp");
				// The values are exp, gold and money in that order; the help labels add a fourth,
				// for cards; the backgrounds are the card and no-card versions.
				b.n_Value = new[] { Text(b.myBoard.gameObject, "Exp"), Text(b.myBoard.gameObject, "Gold"), Text(b.myBoard.gameObject, "Money") };
				b.n_Help = new[] { Text(b.myBoard.gameObject, "ExpHelp"), Text(b.myBoard.gameObject, "GoldHelp"), Text(b.myBoard.gameObject, "MoneyHelp"), Text(b.myBoard.gameObject, "CardHelp") };
				b.n_BackGrounds = new[] { Widget<UISprite>(b.myBoard.gameObject, "CardBG"), Widget<UISprite>(b.myBoard.gameObject, "NoCardBG") };
				// Three reward card slots, Card0 to Card2, each built by HitItem under the inner
				// board.
				b.n_RewardCards = new BtnHitItem[3];
				for (int i = 0; i < 3; i++) b.n_RewardCards[i] = HitItem(b.myBoard.gameObject, "Card" + i);
				// Both position anchors are children of the board itself, not of the inner Board
				// transform that holds the labels.
				b.noCardTrans = Child(board, "NoCardPos").transform;
				b.hasCardTrans = Child(board, "HasCardPos").transform;
				return Prefab(cell);
			}

			/// <summary>
			/// A clickable reward item: a filled-sprite icon, a sprite background, a count made
			/// with Label and a name made with Text.
			/// </summary>
			static BtnHitItem HitItem(GameObject parent, string name)
			{
				BtnHitItem h = Button<BtnHitItem>(parent, name);
				h.Icon = Child(h.gameObject, "Icon");
				h.Icon.AddComponent<UIFilledSprite>();
				h.Bg = Child(h.gameObject, "Bg");
				h.Bg.AddComponent<UISprite>();
				h.FontCoutain = Label(h.gameObject, "Count");
				h.mNameLabel = Text(h.gameObject, "Name");
				return h;
			}

			public static GameObject MessagePanel(GameObject tips)
			{
				// A panel of its own for messages: four filter buttons each message the root with
				// their own handler, and the manager keeps their filled sprites.
				GameObject root = PrefabRoot("MessagePanel");
				root.AddComponent<UIPanel>();
				MessageManager m = root.AddComponent<MessageManager>();
				m.n_SpriteAll = MessageButton(root, "All", root, "OnClickMsgAllType").AddComponent<UIFilledSprite>();
				m.n_SpriteSystem = MessageButton(root, "System", root, "OnClickMsgSystemType").AddComponent<UIFilledSprite>();
				m.n_SpriteFriend = MessageButton(root, "Friend", root, "OnClickMsgFriendType").AddComponent<UIFilledSprite>();
				m.n_SpriteFight = MessageButton(root, "Fight", root, "OnClickMsgFightType").AddComponent<UIFilledSprite>();
				// The list is built under a ClipRoot child, and the manager keeps its list cell
				// manager, read from the object MessageList returns.
				m.messageLister = MessageList(Child(root, "ClipRoot(Message)"), tips).GetComponent<Friend_MessageCreateListCellManager>();
				return Prefab(root);
			}

			//------------------------------------------------------------ rankings
			public static GameObject RankingPanel(GameObject formation)
			{
				// The ranking root holds the tag, a UIPanel, the tips manager, the tab manager and
				// TopReception.
				GameObject root = PrefabRoot("PaihanbangPanel");
				root.tag = "PaihanbangManager";
				root.AddComponent<UIPanel>();
				root.AddComponent<Friend_MainUI_TipsPanelManager>();
				TopTitleListMgr tabs = root.AddComponent<TopTitleListMgr>();
				GameObject bar = Child(root, "TitleList");
				// Five tabs, each sending its own function to the root; the tab manager keeps the
				// sprite each RankTab returns.
				tabs.ScoreBtn = RankTab(bar, "ScoreBtn", root, "F_ClickScoreBtn");
				tabs.FireBtn = RankTab(bar, "FireBtn", root, "F_ClickFireBtn");
				tabs.LvBtn = RankTab(bar, "LvBtn", root, "F_ClickLvBtn");
				tabs.AtkBtn = RankTab(bar, "AtkBtn", root, "F_ClickAtkBtn");
				tabs.DefBtn = RankTab(bar, "DefBtn", root, "F_ClickDefBtn");

				TopReception r = root.AddComponent<TopReception>();
				r.ContentRoot = Child(root, "ContentRoot").transform;
				r.Content = Child(r.ContentRoot.gameObject, "Content");
				// Two list parents: index 0 for the ranking list and index 1 for the reward list,
				// which is moved 60 units down.
				r.ParentRoots = new[] { Child(root, "ListRoot").transform, Child(root, "RewardListRoot").transform };
				r.ParentRoots[1].localPosition = new Vector3(0, -60, 0);
				r.TopDespParent = Child(root, "TopDesp").transform;
				// Two description boxes, score first, then silver.
				r.TopDespBoxs = new[] { RewardDesp("ScoreDesp"), RewardDesp("FireDesp") };
				r.TopItem = RankItem(formation);

				// The reward window: a card creator that lays reward cards under its Cards child,
				// and a close button that messages the window itself.
				r.RewardShowPanel = Child(root, "RewardShowPanel");
				TopRewardCardCreater cards = r.RewardShowPanel.AddComponent<TopRewardCardCreater>();
				cards.myPanel = Child(r.RewardShowPanel, "Cards");
				cards.space = -150;
				cards.myRewardCard = RewardCard();
				MessageButton(r.RewardShowPanel, "Close", r.RewardShowPanel, "ClickCloseBtn");
				// The reward window starts hidden inside the prefab; the rest of the panel stays
				// as built.
				r.RewardShowPanel.SetActive(false);
				return Prefab(root);
			}

			/// <summary>
			/// A tab is a message button that also carries a UISprite, returned so the tab manager
			/// can change it.
			/// </summary>
			static UISprite RankTab(GameObject bar, string name, GameObject target, string function)
			{
				return MessageButton(bar, name, target, function).AddComponent<UISprite>();
			}

			/// <summary>The line above the score and silver lists; its button opens the reward list (its target is set by TopReception).</summary>
			static GameObject RewardDesp(string name)
			{
				GameObject desp = PrefabRoot(name);
				Label(desp, "Text");
				MessageButton(desp, "RewardBtn", null, "F_OnClickRewardShowBtn");
				return Prefab(desp);
			}

			static GameObject RankItem(GameObject formation)
			{
				GameObject root = PrefabRoot("TopItem");
				root.AddComponent<BoxCollider>();
				// The UIButtonMessage gets a function name but no target; NGUI's UIButtonMessage
				// sends to its own object when the target is null, and that object is where
				// TopItem sits.
				UIButtonMessage click = root.AddComponent<UIButtonMessage>();
				click.functionName = "F_getTheDetails";
				TopItem t = root.AddComponent<TopItem>();
				t.NickName = Text(root, "NickName");
				t.ContentTitle = Text(root, "ContentTitle");
				t.Content = Text(root, "Content");
				t.spr_BitsOnly_GYJ = Widget<UISprite>(root, "BitsOnly_GYJ");
				t.spr_BitsOnly = Widget<UISprite>(root, "BitsOnly");
				t.spr_Bits = Widget<UISprite>(root, "Bits");
				t.spr_TenBits = Widget<UISprite>(root, "TenBits");
				// The four rank digit sprites all start disabled.
				foreach (UISprite s in new[] { t.spr_BitsOnly_GYJ, t.spr_BitsOnly, t.spr_Bits, t.spr_TenBits }) s.enabled = false;
				t.lastNo20 = Text(root, "LastNo20");
				t.titleTexts = new[] { "积分", "银币" };
				t.frinendInv = "想和你做朋友";

				// The detail window is built inside RankItem and kept on the row prefab; it shares
				// the formation prefab with the friend detail window.
				GameObject detail = PrefabRoot("Top_MainUI_Detail");
				Top_MainUI_DetailManager d = detail.AddComponent<Top_MainUI_DetailManager>();
				d.cardId = Child(detail, "Card");
				d.cardId.AddComponent<UIFilledSprite>();
				d.nickName = Text(detail, "NickName");
				d.atk = Text(detail, "ATK");
				d.def = Text(detail, "DEF");
				d.InviteFriendMgr = Child(detail, "InviteFriend");
				MessageButton(d.InviteFriendMgr, "Button", null, "");
				d.Friend_MainUI_FormationMessage_SecondPanel = formation;
				MessageButton(detail, "LookOver", detail, "F_BtnLookOver");
				MessageButton(detail, "Close", detail, "F_BtnClose");
				t.Top_MainUI_Detail = Prefab(detail);
				return Prefab(root);
			}

			/// <summary>A reward line: cash, silver, exp and places; 1 to 3 card slots.</summary>
			static GameObject RewardCard()
			{
				// A reward line with money, gold, exp and place labels and three reward panels,
				// Reward1 to Reward3.
				GameObject root = PrefabRoot("TopRewardCard");
				TopRewardCard c = root.AddComponent<TopRewardCard>();
				c.moneyLabel = Text(root, "Money");
				c.goldLabel = Text(root, "Gold");
				c.expLabel = Text(root, "Exp");
				c.topIndexLabel = Text(root, "TopIndex");
				c.titlecover = new[] { "第", "名" };
				c.RewardPanels = new GameObject[3];
				// Panel i gets i+1 cards: Reward1 holds Card0, Reward2 holds Card0 and Card1,
				// Reward3 holds Card0 to Card2, six items in all. HitItem's result is not kept, so
				// the cards exist only as children of their panel.
				for (int i = 0; i < 3; i++)
				{
					c.RewardPanels[i] = Child(root, "Reward" + (i + 1));
					for (int j = 0; j <= i; j++) HitItem(c.RewardPanels[i], "Card" + j);
				}
				return Prefab(root);
			}

			//------------------------------------------------------------ tasks
			/// <summary>A task row: title, claim button by state, and the contents it opens (target, progress, rewards).</summary>
			public static GameObject TaskItem()
			{
				// The contain child holds the row that always shows; the ItemContain child holds
				// the contents the row opens.
				GameObject root = PrefabRoot("TaskItem");
				root.AddComponent<UIDragPanelContents>();
				TaskItem t = root.AddComponent<TaskItem>();
				t.contain = Child(root, "contain");
				t.ItemNameBig = Label(t.contain, "ItemNameBig");
				t.ButtonRight_Bg = Child(t.contain, "ButtonRight");
				// The orange button messages the row root with F_ClickWangCheng and shows a claim
				// caption; the purple button is a plain child with an empty label and no handler
				// here.
				t.C_OrangeBtn = MessageButton(t.ButtonRight_Bg, "C_OrangeBtn", root, "F_ClickWangCheng");
				Label(t.C_OrangeBtn, "Label", "领取");
				t.C_PurpleBtn = Child(t.ButtonRight_Bg, "C_PurpleBtn");
				Label(t.C_PurpleBtn, "Label");
				// Open and Close both send F_containSwitch to the row root; the row keeps their
				// two colliders.
				t.m_TwoCollider = new[] { MessageButton(t.contain, "Open", root, "F_containSwitch").GetComponent<BoxCollider>(), MessageButton(t.contain, "Close", root, "F_containSwitch").GetComponent<BoxCollider>() };
				t.AnimStep = Widget<UIFilledSprite>(t.contain, "AnimStep");
				t.AnimAtlas = StepAtlas();

				// The contents pair fixed caption labels with the labels that change per task.
				t.ItemContain = Child(root, "ItemContain");
				GameObject c = t.ItemContain;
				t.ContainBg = Child(c, "ContainBg");
				t.lbl_BiaoTi_Small = Label(c, "BiaoTi_Small");
				t.lbl_NeiRong_Constant = Label(c, "NeiRong_Constant", "内容:");
				t.lbl_NeiRong = Label(c, "NeiRong");
				t.lbl_MuBiao_Constant = Label(c, "MuBiao_Constant", "目标:");
				t.lbl_MuBiao = Label(c, "MuBiao");
				t.tagetObj = Child(c, "Taget");
				// Three collect targets, each a picture and a count label, numbered 1 to 3.
				t.Collect_Pic1 = Widget<UISprite>(t.tagetObj, "Collect_Pic1").gameObject;
				t.Collect_Pic2 = Widget<UISprite>(t.tagetObj, "Collect_Pic2").gameObject;
				t.Collect_Pic3 = Widget<UISprite>(t.tagetObj, "Collect_Pic3").gameObject;
				t.Collect_NowCountAndNeed1 = Label(t.tagetObj, "Collect_Count1");
				t.Collect_NowCountAndNeed2 = Label(t.tagetObj, "Collect_Count2");
				t.Collect_NowCountAndNeed3 = Label(t.tagetObj, "Collect_Count3");
				t.ItemLine = Child(c, "ItemLine");
				t.RwFont = Child(c, "RwFont");
				// Each reward kind has a fixed caption and a changing value: exp, silver and cash.
				t.lbl_Rwexp_NotChange = Label(t.RwFont, "Rwexp_NotChange", "经验");
				t.lbl_Rwexp_Change = Label(t.RwFont, "Rwexp");
				t.lbl_Rwgold_NotChange = Label(t.RwFont, "Rwgold_NotChange", "银币");
				t.lbl_Rwgold_Change = Label(t.RwFont, "Rwgold");
				t.lbl_RwCash_NotChange = Label(t.RwFont, "RwCash_NotChange", "元宝");
				t.lbl_RwCash_Change = Label(t.RwFont, "RwCash");
				t.RwPic = Child(c, "RwPic");
				// Three reward slots, each a picture, a count label and a name label.
				t.Rw_Pic1 = Widget<UISprite>(t.RwPic, "Rw_Pic1").gameObject;
				t.Rw_Pic2 = Widget<UISprite>(t.RwPic, "Rw_Pic2").gameObject;
				t.Rw_Pic3 = Widget<UISprite>(t.RwPic, "Rw_Pic3").gameObject;
				t.Rw_NumNow1 = Label(t.RwPic, "Rw_Num1");
				t.Rw_NumNow2 = Label(t.RwPic, "Rw_Num2");
				t.Rw_NumNow3 = Label(t.RwPic, "Rw_Num3");
				t.m_NameLabel1 = Text(t.RwPic, "Rw_Name1");
				t.m_NameLabel2 = Text(t.RwPic, "Rw_Name2");
				t.m_NameLabel3 = Text(t.RwPic, "Rw_Name3");
				return Prefab(root);
			}

			/// <summary>The scrolled list of task rows, tagged as the rows find it.</summary>
			static GameObject TaskList(GameObject root)
			{
				// Shared by the task and activity panels; Scroll adds the UIPanel that the clip
				// range is set on.
				GameObject list = Child(root, "01MainMgr");
				list.tag = "TaskSceneScroll";
				Scroll(list);
				// NGUI reads clipRange as centre x, centre y, width and height: a 605 by 614.9
				// window centred 30.3 below the list's origin.
				list.GetComponent<UIPanel>().clipRange = new Vector4(0, -30.3f, 605, 614.9f);
				return list;
			}

			public static GameObject TaskPanel(GameObject item)
			{
				GameObject root = PrefabRoot("TaskPanel");
				root.AddComponent<UIPanel>();
				GameObject list = TaskList(root);
				// The task manager sits on the list itself and creates rows under its Items child
				// from the shared row prefab.
				TaskScene_MainMgr m = list.AddComponent<TaskScene_MainMgr>();
				m.TaskItemPanel = Child(list, "Items");
				m.prefab_TaskItem = item;

				GameObject bar = Child(root, "TitleBtns");
				// The title bar's manager keeps the list and its draggable panel; both buttons
				// message the bar itself, and their counters start at "0".
				taskAndAct_BtnMgr b = bar.AddComponent<taskAndAct_BtnMgr>();
				b.TaskScene_MainMgr = list;
				b.UIDraggablePanel_MainMgr = list.GetComponent<UIDraggablePanel>();
				// The task button sends F_ClickTask; the activity button sends f_ClickAtk, the
				// same name the activity centre's bar uses.
				b.RenWuBtn_Bg = MessageButton(bar, "TaskBtn", bar, "F_ClickTask");
				b.RenWuBtn_Bg.AddComponent<UISprite>();
				b.TaskCount = Text(b.RenWuBtn_Bg, "Count", "0");
				b.TaskCountBg = Widget<UISprite>(b.RenWuBtn_Bg, "CountBg");
				b.HuoDongBtn_Bg = MessageButton(bar, "ActiveBtn", bar, "f_ClickAtk");
				b.HuoDongBtn_Bg.AddComponent<UISprite>();
				b.HuoDongCount = Text(b.HuoDongBtn_Bg, "Count", "0");
				b.HuoDongCountBg = Widget<UISprite>(b.HuoDongBtn_Bg, "CountBg");
				return Prefab(root);
			}

			public static GameObject ActivityPanel(GameObject item)
			{
				GameObject root = PrefabRoot("ActivityCenterPanel");
				root.AddComponent<UIPanel>();
				// The same list as the task panel, but with the activity manager and a "no
				// activities" tip label.
				GameObject list = TaskList(root);
				ActivityCenter_MainMgr m = list.AddComponent<ActivityCenter_MainMgr>();
				m.TaskItemPanel = Child(list, "Items");
				m.prefab_TaskItem = item;
				m.nNotTaskTipObj = Label(list, "NoTaskTip", "暂无活动");

				// The activation code window: a collider on the root, and a code input and result
				// label held by Activation_Btn.
				GameObject code = PrefabRoot("ActivityNumPanel");
				code.AddComponent<BoxCollider>();
				Activation_Btn a = code.AddComponent<Activation_Btn>();
				a.mUIInput = Input(code, "Code").GetComponent<UIInput>();
				a.mUILabel = Text(code, "Result");
				m.prefab_ActivityNumPanel = Prefab(code);

				// The exchange award dialog: a return label and three goods slots, each an icon
				// object and a label, closed by its own button.
				GameObject award = PrefabRoot("ExchangeAwardDialog");
				ExchangeAwardDialogSp e = award.AddComponent<ExchangeAwardDialogSp>();
				e.n_ReturnLabel = Text(award, "Return");
				e.n_GoodsIcon = new GameObject[3];
				e.n_GoodsLabel = new UILabel[3];
				for (int i = 0; i < 3; i++)
				{
					e.n_GoodsIcon[i] = Widget<UIFilledSprite>(award, "GoodsIcon" + i).gameObject;
					e.n_GoodsLabel[i] = Text(award, "GoodsLabel" + i);
				}
				MessageButton(award, "Close", award, "OnClick_Close");
				m.Prefab_ExchangeAwardDialog = Prefab(award);

				GameObject bar = Child(root, "TitleBtns");
				// The activity bar reuses the task bar's field names: RenWuBtn_Bg here holds the
				// activity button (f_ClickAtk) and HuoDongBtn_Bg the code button
				// (F_ClickActivationNum).
				ActivationAndAct_BtnMgr b = bar.AddComponent<ActivationAndAct_BtnMgr>();
				b.TaskScene_MainMgr = list;
				b.UIDraggablePanel_MainMgr = list.GetComponent<UIDraggablePanel>();
				b.RenWuBtn_Bg = MessageButton(bar, "ActBtn", bar, "f_ClickAtk");
				b.RenWuBtn_Bg.AddComponent<UISprite>();
				b.TaskCount = Text(b.RenWuBtn_Bg, "Count", "0");
				b.TaskCountBg = Widget<UISprite>(b.RenWuBtn_Bg, "CountBg");
				b.HuoDongBtn_Bg = MessageButton(bar, "CodeBtn", bar, "F_ClickActivationNum");
				b.HuoDongBtn_Bg.AddComponent<UISprite>();
				b.HuoDongCount = Text(b.HuoDongBtn_Bg, "Count", "0");
				b.HuoDongCountBg = Widget<UISprite>(b.HuoDongBtn_Bg, "CountBg");
				return Prefab(root);
			}

			/// <summary>The task award alert (AlertMgr's Task_Reward): exp, gold, cash and items; OK claims.</summary>
			public static GameObject TaskRewardAlert()
			{
				// Exp, gold and cash labels, plus three reward slots, Rw0 to Rw2, each a filled
				// sprite and a count label.
				GameObject root = PrefabRoot("Pro_TaskRw");
				Pro_TaskRw p = root.AddComponent<Pro_TaskRw>();
				p.Lab_exp = Text(root, "Exp");
				p.Lab_gold = Text(root, "Gold");
				p.Lab_cash = Text(root, "Cash");
				p.Img_Rw = new UIFilledSprite[3];
				p.Lab_RwNum = new UILabel[3];
				for (int i = 0; i < 3; i++)
				{
					p.Img_Rw[i] = Widget<UIFilledSprite>(root, "Rw" + i);
					p.Lab_RwNum[i] = Text(root, "RwNum" + i);
				}
				// OK and Close both message the alert root, with separate handlers.
				MessageButton(root, "OK", root, "OnClick_ok");
				MessageButton(root, "Close", root, "OnClick_close");
				return Prefab(root);
			}

			/// <summary>The player's level-up window (Pro_UpLv): the new level, stamina and mana limits; OK closes.</summary>
			public static GameObject LevelUpAlert()
			{
				// Three labels and a single OK button that messages the root.
				GameObject root = PrefabRoot("Pro_UpLv");
				Pro_UpLv p = root.AddComponent<Pro_UpLv>();
				p.Lab_lv = Text(root, "Lv");
				p.Lab_hpMax = Text(root, "HpMax");
				p.Lab_mpMax = Text(root, "MpMax");
				MessageButton(root, "OK", root, "OnClick_ok");
				return Prefab(root);
			}
		}
	}
}
