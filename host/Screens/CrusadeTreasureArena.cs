// The crusade, treasure and arena screens, as their scenes and prefabs hold them: the home
// scene's Taofa panel (the crusade: TaoFaPanelManager, CrusadeAnimManager, TitleBtnView with
// its CursadeOpponent seats and ProInfoOpponent), the treasure panel "allPanel/DuobaoPanel"
// (DuoBaoAllView, DuoBaoView, ScrollLayerMgr, BasicUIMgr_Duobao, DuoBaoHcAndMZ_Mgr), the
// synthesis animation "AlertPrefab/Shou1Qu3Sucess" (He2Cheng2), the arena panel
// "allPanel/ArenaPanel" (ArenaViewHandle, ArenaMainMenu, ArenaItemCreater, ArenaRewardCreater)
// and the fight playback that crusade and treasure show (FightingAllViewCtrl,
// MoveAndDisappearCtrl). Art is blank: sprites and labels are empty widgets; the few sprite
// animations have atlases of blank frames.
using UnityEngine;
using BtnType = DuoBaoHeChengAndMianzhangBtn.EM_BtnType;

namespace GameHost
{
	public sealed partial class Game
	{
		/// <summary>The crusade/treasure choice (CrusadeAnimManager and its animations), whose crusade button shows the crusade panel.</summary>
		static CrusadeAnimManager CrusadeChoice(GameObject choose, GameObject crusade)
		{
			// Each of the manager's animated parts is a child of the choice object. Each animation
			// component added here gets the choice object itself as its CrusadeAnimManager, not
			// the CrusadeAnimManager component, so they all report to the same GameObject.
			CrusadeAnimManager anim = choose.AddComponent<CrusadeAnimManager>();
			anim.BtnTaoFa = Child(choose, "BtnTaoFa");
			anim.BtnTaoFa.AddComponent<UISprite>();
			anim.BtnTaoFa.AddComponent<BoxCollider>();
			anim.BtnTaoFa.AddComponent<ChangeSize_cAnim>().CrusadeAnimManager = choose;
			// Only the crusade button gets a panel switcher. A click hides the choice and shows
			// the crusade list, while the treasure button below gets just its size animation.
			UIPanelSwitcherButton toCrusade = anim.BtnTaoFa.AddComponent<UIPanelSwitcherButton>();
			toCrusade.hidePanels = new[] { choose };
			toCrusade.showPanels = new[] { crusade };
			anim.BtnDuoBao = Child(choose, "BtnDuoBao");
			anim.BtnDuoBao.AddComponent<ChangeSize_cAnim>().CrusadeAnimManager = choose;
			// The treasure button's text is a UISlicedSprite on its Label child, not a text
			// widget, so it fits the blank-art scheme like the other sprites.
			Child(anim.BtnDuoBao, "Label").AddComponent<UISlicedSprite>();
			anim.SprHui = Child(choose, "SprHui");
			anim.SprHui.AddComponent<UIFilledSprite>();
			// The grey fade gets both side labels, crusade on the left and treasure on the right,
			// so it can fade them together with SprHui.
			ChangeTransparent_cAnim hui = anim.SprHui.AddComponent<ChangeTransparent_cAnim>();
			hui.CrusadeAnimManager = choose;
			hui.Label_L_Obj = Label(choose, "LabelTaoFa");
			hui.Label_R_Obj = Label(choose, "LabelDuoBao");
			anim.SprBgCloud = Child(choose, "SprBgCloud");
			anim.SprBgCloud.AddComponent<ChangeSclXorY_cAnim>().CrusadeAnimManager = choose;
			anim.SprBgInk = Child(choose, "SprBgInk");
			// Cloud and ink both use ChangeSclXorY_cAnim tied to the choice object. They differ
			// only in the flag set below.
			ChangeSclXorY_cAnim ink = anim.SprBgInk.AddComponent<ChangeSclXorY_cAnim>();
			ink.CrusadeAnimManager = choose;
			// Only the ink background sets b_ChangeIfScl_X; the cloud keeps the component's
			// default.
			ink.b_ChangeIfScl_X = true;
			return anim;
		}

		/// <summary>The home scene's Taofa panel: the crusade/treasure choice, then the crusade list.</summary>
		MonoBehaviour HomePanel_Taofa(GameObject parent)
		{
			GameObject root = Panel(parent, "TaofaPanel");
			TaoFaPanelManager panels = root.AddComponent<TaoFaPanelManager>();
			// CursadeCtrlManager is added with no fields set here, so whatever it needs it must
			// find at run time.
			root.AddComponent<CursadeCtrlManager>();

			GameObject choose = Child(root, "Choose");
			GameObject crusade = Child(root, "Crusade");
			CrusadeAnimManager anim = CrusadeChoice(choose, crusade);
			// The crusade button has a second handler next to its panel switcher. It sends
			// F_clickTheRefresh to the crusade list, the same message the Refresh button sends, so
			// entering the crusade also asks the list to refresh.
			UIButtonMessage refresh = anim.BtnTaoFa.AddComponent<UIButtonMessage>();
			refresh.target = crusade;
			refresh.functionName = "F_clickTheRefresh";

			// The two labels share one component type and differ only in m_ItemTybe, Atk or Def.
			Label(crusade, "Atk").AddComponent<CrusadeAtkAndDef_Lab>().m_ItemTybe = CrusadeAtkAndDef_Lab.ItemTybe.Atk;
			Label(crusade, "Def").AddComponent<CrusadeAtkAndDef_Lab>().m_ItemTybe = CrusadeAtkAndDef_Lab.ItemTybe.Def;
			MessageButton(crusade, "Refresh", crusade, "F_clickTheRefresh");
			// The list's own seats live on the crusade object, but its details popup is created
			// under the panel root, beside Choose and Crusade. Each call to FightPrefab builds a
			// new fight playback for this list.
			OpponentList(crusade, root, FightPrefab());
			// The crusade list starts hidden, so the choice shows first. n_Panels has the choice
			// at index 0 and the crusade list at index 1.
			crusade.SetActive(false);
			panels.n_Panels = new[] { choose, crusade };
			return panels;
		}

		/// <summary>A list of opponents (TitleBtnView with five CursadeOpponent seats) and its details popup beside it.</summary>
		static TitleBtnView OpponentList(GameObject list, GameObject popupParent, GameObject fight)
		{
			TitleBtnView view = list.AddComponent<TitleBtnView>();
			// Anim_Fighting takes the fight prefab passed in, so crusade and treasure each hold
			// the playback built for their own list.
			view.Anim_Fighting = fight;
			view.ViewContent = Child(list, "ViewContent");
			// NoneContent is the label for an empty list. It starts hidden.
			view.NoneContent = Label(list, "NoneContent");
			view.NoneContent.SetActive(false);
			// Five seats. Each seat button sends a one-based message to the list object, while
			// n_seatNum stays zero-based: i = 0 sends F_clickBtn01_Opponent with seat 0, and i = 4
			// sends F_clickBtn05_Opponent with seat 4.
			for (int i = 0; i < 5; i++)
			{
				GameObject seat = MessageButton(view.ViewContent, "Opponent" + i, list, "F_clickBtn0" + (i + 1) + "_Opponent");
				CursadeOpponent o = seat.AddComponent<CursadeOpponent>();
				o.n_seatNum = i;
				o.NickName = Label(seat, "NickName");
				o.Atk = Label(seat, "Atk");
				o.level = Label(seat, "Level");
				o.cardId = BlankSprite(seat, "Card");
				o.LV_Pic = BlankSprite(seat, "LvPic");
				o.DaoZi_Pic = BlankSprite(seat, "DaoZiPic");
				// Only the first seat is also kept in CursadeOpponent00.
				if (i == 0) view.CursadeOpponent00 = seat;
			}
			// The popup is a child of popupParent, not of the list. Hiding the list therefore does
			// not hide the popup.
			GameObject popup = Child(popupParent, "ProInfo");
			ProInfoOpponent info = popup.AddComponent<ProInfoOpponent>();
			info.NickName = Label(popup, "NickName");
			info.Atk = Label(popup, "Atk");
			info.Def = Label(popup, "Def");
			info.WinGetGold = Label(popup, "WinGetGold");
			info.WinGetExp = Label(popup, "WinGetExp");
			info.ShatterName = Label(popup, "ShatterName");
			info.LostGold = Label(popup, "LostGold");
			info.LostGetExp = Label(popup, "LostGetExp");
			info.CardGnlId_Pic = BlankSprite(popup, "Card");
			info.probabilityLabel = Text(popup, "Probability");
			// Four fixed words, one per index, for the probability label; an index outside 0 to 3
			// has no word.
			info.probabilityWords = new[] { "很低", "较低", "一般", "较高" };
			// The popup's Fight button sends F_clickFight_Pro to the list object, so the
			// TitleBtnView, not the popup, handles starting the fight.
			MessageButton(popup, "Fight", list, "F_clickFight_Pro");
			GameObject closeButton = Child(popup, "Close");
			closeButton.AddComponent<BoxCollider>();
			// The close switcher has an empty showPanels array, so a click only hides the popup.
			UIPanelSwitcherButton close = closeButton.AddComponent<UIPanelSwitcherButton>();
			close.hidePanels = new[] { popup };
			close.showPanels = new GameObject[0];
			// The popup starts hidden until a seat is chosen.
			popup.SetActive(false);
			view.ProInfo = info;
			return view;
		}

		/// <summary>A child that shows a blank sprite (an empty UIFilledSprite).</summary>
		static GameObject BlankSprite(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			go.AddComponent<UIFilledSprite>();
			return go;
		}

		/// <summary>An atlas of blank frames name00, name01... (the animations play its sprites in name order).</summary>
		static UIAtlas BlankFramesAtlas(string name, int frames)
		{
			// Each frame is named after the atlas plus a two-digit index. For example,
			// ("StampWin", 3) yields StampWin00, StampWin01 and StampWin02. The "00" format keeps
			// name order equal to index order for up to 100 frames.
			GameObject go = Asset(name);
			UIAtlas atlas = go.AddComponent<UIAtlas>();
			for (int i = 0; i < frames; i++) atlas.spriteList.Add(new UIAtlas.Sprite { name = name + i.ToString("00") });
			Resources.AsPrefab(go);
			return atlas;
		}

		static UIFilledSprite FramesSprite(GameObject parent, string name, UIAtlas atlas)
		{
			// This relies on BlankSprite having added a UIFilledSprite. The sprite starts on the
			// atlas's first frame, so the atlas must hold at least one frame.
			UIFilledSprite s = BlankSprite(parent, name).GetComponent<UIFilledSprite>();
			s.atlas = atlas;
			s.spriteName = atlas.spriteList[0].name;
			return s;
		}

		/// <summary>
		/// The fight playback (Anim_Fighting, an alert): the three card pairs clash and are stamped,
		/// the captains meet, the centre stamp shows the result, then the result alert.
		/// </summary>
		static GameObject FightPrefab()
		{
			GameObject root = Asset("Anim_Fighting");
			FightingAllViewCtrl view = root.AddComponent<FightingAllViewCtrl>();
			MoveAndDisappearCtrl ctrl = root.AddComponent<MoveAndDisappearCtrl>();
			AnimManager anim = root.AddComponent<AnimManager>();
			// The two controllers reference each other: the view reaches the move controller
			// through ctrl, and the controller reaches the view through Anim_Fighting.
			view.ctrl = ctrl;
			ctrl.Anim_Fighting = view;

			// Three atlases of three blank frames each. FightFrames is shared by the appear and
			// both hit animations, and the win and lose atlases go to the stamps.
			UIAtlas frames = BlankFramesAtlas("FightFrames", 3), win = BlankFramesAtlas("StampWin", 3), lose = BlankFramesAtlas("StampLose", 3);
			anim.anim_ObAppera = FramesSprite(root, "Appear", frames).gameObject;
			anim.anim_ObHit01 = FramesSprite(root, "Hit01", frames).gameObject;
			anim.anim_ObHit02 = FramesSprite(root, "Hit02", frames).gameObject;
			// The appear and hit animations get identical settings: root as manager, play speed 60
			// and n_NameChange 1.
			foreach (GameObject a in new[] { anim.anim_ObAppera, anim.anim_ObHit01, anim.anim_ObHit02 })
			{
				PlayAnim p = a.AddComponent<PlayAnim>();
				p.m_manager = root;
				p.n_playSpeed = 60;
				p.n_NameChange = 1;
			}

			GameObject[] players = new GameObject[3], opponents = new GameObject[3], stamps = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				players[i] = BlankSprite(root, "Player0" + (i + 1));
				// With x = -150 + 150 * i the three slots sit at x -150, 0 and 150. Players are at
				// y -150 and opponents at y 150, so pair i faces straight across.
				players[i].transform.localPosition = new Vector3(-150 + 150 * i, -150, 0);
				opponents[i] = BlankSprite(root, "Opponent0" + (i + 1));
				opponents[i].transform.localPosition = new Vector3(-150 + 150 * i, 150, 0);
				// Every stamp starts on the win atlas's first frame. StampOnAnim holds both
				// atlases, so it can switch to the lose frames.
				stamps[i] = FramesSprite(root, "Stamp0" + (i + 1), win).gameObject;
				stamps[i].AddComponent<Stamp_AnimMgr>();
				stamps[i].AddComponent<StampOn>();
				StampOnAnim s = stamps[i].AddComponent<StampOnAnim>();
				s.m_manager = root;
				s.m_FightingAllViewCtrl = root;
				s.winAtlas = win;
				s.lostAtlas = lose;
				s.n_playSpeed = 60;
				// Only the middle stamp (i = 1, Stamp02) is the centre stamp, and it alone gets
				// n_NameChange 0. The outer stamps get 1, like the other animations.
				s.IsCenterStamp = i == 1;
				s.n_NameChange = s.IsCenterStamp ? 0 : 1;
			}
			for (int i = 0; i < 3; i++)
			{
				// The pairs are wired after all six cards exist. Player i's MoveTo targets
				// opponent i and the other way round, so each pair moves toward each other, and
				// both report their blink-out to root.
				players[i].AddComponent<MoveTo>().m_Opponent = opponents[i];
				opponents[i].AddComponent<MoveTo>().m_Opponent = players[i];
				players[i].AddComponent<BlinkDisappear>().m_Manager = root;
				opponents[i].AddComponent<BlinkDisappear>().m_Manager = root;
			}
			ctrl.Player01 = players[0]; ctrl.Player02 = players[1]; ctrl.Player03 = players[2];
			ctrl.Opponent01 = opponents[0]; ctrl.Opponent02 = opponents[1]; ctrl.Opponent03 = opponents[2];
			// Each stamp object carries both the stamp and its animation components, so the Stamp
			// and Stamp_AnimMgr fields point at the same object.
			ctrl.Stamp01 = ctrl.Stamp_AnimMgr01 = stamps[0];
			ctrl.Stamp02 = ctrl.Stamp_AnimMgr02 = stamps[1];
			ctrl.Stamp03 = ctrl.Stamp_AnimMgr03 = stamps[2];

			// One LordPKBlink object is shared by both lords' movers.
			GameObject pk = BlankSprite(root, "LordPK");
			pk.AddComponent<LordPKBlink>().m_Manager = root;
			ctrl.PlayerLord = BlankSprite(root, "PlayerLord");
			// The player lord appears at x 184 and moves right. The opponent lord appears at x
			// -670 and moves left.
			ctrl.PlayerLord.AddComponent<ObLordAppear>().f_LordPostionX = 184f;
			LordMoveTo toRight = ctrl.PlayerLord.AddComponent<LordMoveTo>();
			toRight.m_ItemMoveTo = LordMoveTo.ItemMoveTo.moveToRight;
			toRight.LordPKBlink = pk;
			ctrl.OpponentLord = BlankSprite(root, "OpponentLord");
			ctrl.OpponentLord.AddComponent<ObLordAppear>().f_LordPostionX = -670f;
			LordMoveTo toLeft = ctrl.OpponentLord.AddComponent<LordMoveTo>();
			toLeft.m_ItemMoveTo = LordMoveTo.ItemMoveTo.moveToLeft;
			toLeft.LordPKBlink = pk;

			ctrl.GeneralManager = Child(root, "General");
			// The general manager gets both lord objects and a dialog background and text of its
			// own.
			PlayAnimGeneralManager general = ctrl.GeneralManager.AddComponent<PlayAnimGeneralManager>();
			general.PlayerLord = ctrl.PlayerLord;
			general.OpponentLord = ctrl.OpponentLord;
			general.Dislog_BG = BlankSprite(ctrl.GeneralManager, "DislogBG");
			general.Dislog_Lable = Text(ctrl.GeneralManager, "Dislog");

			// The card result is its own prefab. One no-card prefab serves both
			// Pro_Fighting_UnhavePic and Pro_CG_UnhavePic.
			ctrl.Pro_Fighting_HavePic = RewardCardAlert();
			ctrl.Pro_Fighting_UnhavePic = ctrl.Pro_CG_UnhavePic = ResultAlert("Pro_CG_UnhavePic");

			ctrl.ButtonManager = Child(root, "Buttons");
			ButtonManager buttons = ctrl.ButtonManager.AddComponent<ButtonManager>();
			view.buttonMgr = buttons;
			buttons.Under_bar = Child(ctrl.ButtonManager, "UnderBar");
			// JumpAnim and CompStrength send their messages to the ButtonManager object itself,
			// where the ButtonManager component receives them.
			buttons.Btn_JumpAnim = MessageButton(ctrl.ButtonManager, "JumpAnim", ctrl.ButtonManager, "JumpAnim");
			MessageButton(ctrl.ButtonManager, "CompStrength", ctrl.ButtonManager, "CompStrength");
			// The crusade-win, treasure-win and lost confirm boxes are plain children with no
			// components added here.
			buttons.Pro_ComfirmBox_Win_Taofa = Child(ctrl.ButtonManager, "WinTaofa");
			buttons.Pro_ComfirmBox_Win_Duobao = Child(ctrl.ButtonManager, "WinDuobao");
			buttons.Pro_ComfirmBox_Lost = Child(ctrl.ButtonManager, "Lost");
			// ButtonManager gets the same three result alerts that the move controller holds.
			buttons.Pro_Fighting_HavePic = ctrl.Pro_Fighting_HavePic;
			buttons.Pro_Fighting_UnhavePic = ctrl.Pro_Fighting_UnhavePic;
			buttons.Pro_CG_UnhavePic = ctrl.Pro_CG_UnhavePic;
			// The strength view is a child of the fight root and is assigned to both
			// pro_CompStrength and FightingView.
			buttons.pro_CompStrength = buttons.FightingView = StrengthView(root);
			return Resources.AsPrefab(root);
		}

		/// <summary>The strength comparison (FightingView): levels, ranges, and twenty card slots a side.</summary>
		static GameObject StrengthView(GameObject fight)
		{
			GameObject go = Child(fight, "CompStrength");
			FightingView v = go.AddComponent<FightingView>();
			// Anim_Fighting points back at the fight root that owns this view.
			v.Anim_Fighting = fight;
			v.lab_PlayerLv = Label(go, "PlayerLv");
			v.lab_PlayerAtkRange = Label(go, "PlayerAtkRange");
			v.lab_PlayerBattleGnlCount = Label(go, "PlayerCount");
			v.lab_OpponentLv = Label(go, "OpponentLv");
			v.lab_OpponentDefRange = Label(go, "OpponentDefRange");
			v.lab_OpponentBattleGnlCount = Label(go, "OpponentCount");
			v.lab_PlayerNickName = Label(go, "PlayerNickName");
			v.lab_PlayerLv_pro = Label(go, "PlayerLvPro");
			v.lab_PlayerAllAtk = Label(go, "PlayerAllAtk");
			v.lab_PlayerBasicAtk = Label(go, "PlayerBasicAtk");
			v.lab_OpponentNickName = Label(go, "OpponentNickName");
			v.lab_OpponentLv_pro = Label(go, "OpponentLvPro");
			v.lab_OpponentAllDef = Label(go, "OpponentAllDef");
			v.lab_OpponentBasicDef = Label(go, "OpponentBasicDef");
			v.Player_Icon = BlankSprite(go, "PlayerIcon");
			v.Opponent_Icon = BlankSprite(go, "OpponentIcon");
			// Twenty slots per side, named Player0 to Player19 and Opponent0 to Opponent19, so
			// index i in each array matches the name suffix.
			v.CompGnl_Player = new GameObject[20];
			v.CompGnl_Opponent = new GameObject[20];
			for (int i = 0; i < 20; i++)
			{
				v.CompGnl_Player[i] = StrengthCard(go, "Player" + i);
				v.CompGnl_Opponent[i] = StrengthCard(go, "Opponent" + i);
			}
			return go;
		}

		static GameObject StrengthCard(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			// Each slot has a card picture, a name, the restraint and be-restrained markers, and
			// one attack-or-defence label.
			CompStrength_Fight c = go.AddComponent<CompStrength_Fight>();
			c.CardId_Pic = BlankSprite(go, "Pic");
			c.CardId_Name = Label(go, "Name");
			c.Restraint = BlankSprite(go, "Restraint");
			c.BeRestraint = BlankSprite(go, "BeRestraint");
			c.AtkOrDef = Label(go, "AtkOrDef");
			return go;
		}

		/// <summary>The fight's result without a card: the exp and silver won, and OK.</summary>
		static GameObject ResultAlert(string name)
		{
			// The name is a parameter, but the only call here passes "Pro_CG_UnhavePic".
			GameObject go = Asset(name);
			Pro_CG_UnhavePic r = go.AddComponent<Pro_CG_UnhavePic>();
			r.Lable_Exp = Text(go, "Exp");
			r.Lable_Gold = Text(go, "Gold");
			// OK sends OnClickOK to the alert object itself.
			MessageButton(go, "OK", go, "OnClickOK");
			return Resources.AsPrefab(go);
		}

		/// <summary>The fight's result with a card (a shard or a card won).</summary>
		static GameObject RewardCardAlert()
		{
			GameObject go = Asset("Pro_Fighting_HavePic");
			PriReward_Fight_Lable r = go.AddComponent<PriReward_Fight_Lable>();
			r.Pic_Card = BlankSprite(go, "Card");
			r.Lable_Exp = Text(go, "Exp");
			r.Lable_Gold = Text(go, "Gold");
			GameObject close = Child(go, "Close");
			close.AddComponent<BoxCollider>();
			// Here Close uses Btn_xx with type XX instead of a message button, unlike the no-card
			// alert's OK.
			close.AddComponent<Btn_xx>().m_proType = Btn_xx.EM_ProType.XX;
			return Resources.AsPrefab(go);
		}

		//--------------------------------------------------------------- treasure
		/// <summary>The treasure panel (UnderBarNew_BtnMgr loads it for showBtn_type.Duobao) and its synthesis animation.</summary>
		void Resource_Treasure()
		{
			GameObject root = Asset("DuobaoPanel");
			// The treasure root gets its own UIPanel, and both DuoBaoAllView and DuoBaoView sit on
			// it.
			root.AddComponent<UIPanel>();
			DuoBaoAllView all = root.AddComponent<DuoBaoAllView>();
			DuoBaoView view = root.AddComponent<DuoBaoView>();
			all.panel_Main = Child(root, "Main");
			all.panel_ChooseOpp = Child(root, "ChooseOpp");

			view.ScrollLayer_Mgr = Child(all.panel_Main, "4ScrollLayer_Mgr");
			// The scroll manager carries the ScrollLayerMgr_DuoBao tag, so it can be looked up by
			// tag.
			view.ScrollLayer_Mgr.tag = "ScrollLayerMgr_DuoBao";
			ScrollLayerMgr scroll = view.ScrollLayer_Mgr.AddComponent<ScrollLayerMgr>();
			scroll.m_DuoBaoView = root;
			scroll.FaBaoName = Text(view.ScrollLayer_Mgr, "FaBaoName");
			// One object is both the father panel and the scroll panel. Its UIPanel is read with
			// GetComponent, which relies on Panel having added one.
			scroll.n_FatherPanel = scroll.n_ScrollPanel = Panel(view.ScrollLayer_Mgr, "ScrollPanel");
			scroll.n_ScrollPanelScript = scroll.n_ScrollPanel.GetComponent<UIPanel>();
			GameObject item = Asset("FaBaoItem");
			item.AddComponent<BoxCollider>();
			// Each treasure item is a clickable DuobaoScrollBtn with a picture and two status
			// sprites.
			DuobaoScrollBtn itemBtn = item.AddComponent<DuobaoScrollBtn>();
			itemBtn.Pic = Child(item, "Pic");
			itemBtn.Pic.AddComponent<UISlicedSprite>();
			itemBtn.HeChengZhong = Child(item, "HeChengZhong").AddComponent<UISprite>();
			itemBtn.ShouBao = Child(item, "ShouBao").AddComponent<UISprite>();
			// The item is made into a prefab and handed to the scroll manager as FaBaoItem.
			scroll.FaBaoItem = Resources.AsPrefab(item);
			// The two arrow buttons are named after the enum values, left and right. Apart from
			// direction they hold the same references: the scroll manager, its object, its panel
			// and the cached UIPanel.
			foreach (ScrollBtn.LeftOrRight side in new[] { ScrollBtn.LeftOrRight.left, ScrollBtn.LeftOrRight.right })
			{
				GameObject b = Child(view.ScrollLayer_Mgr, side.ToString());
				b.AddComponent<BoxCollider>();
				ScrollBtn sb = b.AddComponent<ScrollBtn>();
				sb.m_LeftOrRight = side;
				sb.ScrollLayer_MgrObj = view.ScrollLayer_Mgr;
				sb.n_ScrollLayerMgr = scroll;
				sb.n_ScrollPanel = scroll.n_ScrollPanel;
				sb.n_ScrollPanelScript = scroll.n_ScrollPanelScript;
			}

			view.BasicUI_Mgr = Child(all.panel_Main, "BasicUI");
			BasicUIMgr_Duobao basic = view.BasicUI_Mgr.AddComponent<BasicUIMgr_Duobao>();
			// Six shard buttons, each with a picture and a count label that starts at "0". All of
			// them start hidden.
			basic.ShatterBtns = new DuobaoShatterBtn[6];
			for (int i = 0; i < 6; i++)
			{
				GameObject s = Child(view.BasicUI_Mgr, "Shatter" + i);
				s.AddComponent<BoxCollider>();
				basic.ShatterBtns[i] = s.AddComponent<DuobaoShatterBtn>();
				basic.ShatterBtns[i].Pic = BlankSprite(s, "Pic");
				basic.ShatterBtns[i].CountLabel = Text(s, "Count", "0");
				s.SetActive(false);
			}

			view.HeChengAndMianZhang_Mgr = Child(all.panel_Main, "HeChengAndMianZhang");
			GameObject hm = view.HeChengAndMianZhang_Mgr;
			DuoBaoHcAndMZ_Mgr mgr = hm.AddComponent<DuoBaoHcAndMZ_Mgr>();
			// The not-enough popup goes on DuoBaoHeChengAndMianzhangBtnMgr, not on
			// DuoBaoHcAndMZ_Mgr.
			hm.AddComponent<DuoBaoHeChengAndMianzhangBtnMgr>().Pre_NotEnought = NotEnoughPowerPrefab();
			mgr.BasicUI_Mgr = view.BasicUI_Mgr;
			mgr.n_SelLimitCheckTipsPrefab = TipsPrefab();
			// The three action buttons take their type from the enum: MianZhan is Mian2Zhang4,
			// HeCheng is He2Cheng2 and ShouBao is Shou1Bao2. Each gets hm as its manager and the
			// basic UI object.
			mgr.Button_MianZhan = HcMzButton(hm, "MianZhan", BtnType.Mian2Zhang4, view.BasicUI_Mgr);
			mgr.MainZhanZhong_hui = BlankSprite(hm, "MianZhanZhong");
			// Each cooldown text is a Time label under its own CD child, one for the truce and one
			// for synthesis.
			mgr.CD_Mz_Font = Label(Child(hm, "MianZhanCD"), "Time");
			mgr.Button_hecheng = HcMzButton(hm, "HeCheng", BtnType.He2Cheng2, view.BasicUI_Mgr);
			// Only the grey synthesis button sends a message, OnClickhechenghui to hm. The grey
			// truce sprite and grey collect sprite are plain sprites.
			mgr.hecheng_Btn_hui = MessageButton(hm, "HeChengHui", hm, "OnClickhechenghui");
			mgr.hecheng_Btn_hui.AddComponent<UISprite>();
			mgr.Button_shouBao = HcMzButton(hm, "ShouBao", BtnType.Shou1Bao2, view.BasicUI_Mgr);
			mgr.shouBao_Btn_hui = BlankSprite(hm, "ShouBaoHui");
			mgr.CD_Hc_Font = Label(Child(hm, "HeChengCD"), "Time");

			// The treasure reuses the crusade's opponent list on ChooseOpp with a fight playback
			// of its own, and its popup goes under the treasure root.
			OpponentList(all.panel_ChooseOpp, root, FightPrefab());
			GameObject backButton = Child(all.panel_ChooseOpp, "Back");
			backButton.AddComponent<BoxCollider>();
			// Back hides the opponent list and shows Main. ChooseOpp starts hidden, so Main is
			// what opens first.
			UIPanelSwitcherButton back = backButton.AddComponent<UIPanelSwitcherButton>();
			back.hidePanels = new[] { all.panel_ChooseOpp };
			back.showPanels = new[] { all.panel_Main };
			all.panel_ChooseOpp.SetActive(false);
			// The guide is added while the root is still being built, before the panel is
			// registered under allPanel/DuobaoPanel.
			TreasureGuidePanel(root);
			Resources.Register("allPanel/DuobaoPanel", Resources.AsPrefab(root));
			// The synthesis animation is registered under its own alert key, separate from the
			// panel.
			Resources.Register("AlertPrefab/Shou1Qu3Sucess", SynthesisPrefab());
		}

		static GameObject HcMzButton(GameObject parent, string name, BtnType type, GameObject basicUI)
		{
			GameObject b = Child(parent, name);
			b.AddComponent<BoxCollider>();
			b.AddComponent<UISprite>();
			DuoBaoHeChengAndMianzhangBtn btn = b.AddComponent<DuoBaoHeChengAndMianzhangBtn>();
			// The button's type, manager and basic UI are all set from the arguments. Its manager
			// is always the parent it is created under.
			btn.emBtnType = type;
			btn.HeChengAndMianZhang_Mgr = parent;
			btn.BasicUI_Mgr = basicUI;
			return b;
		}

		/// <summary>The popup that offers the truce item to use or buy (NotEnoughtPowerAlert).</summary>
		static GameObject NotEnoughPowerPrefab()
		{
			GameObject root = Asset("NotEnoughtPows");
			GameObject box = Child(root, "Box");
			// The alert component sits on the Box child, and all four buttons send their messages
			// to that box.
			NotEnoughtPowerAlert a = box.AddComponent<NotEnoughtPowerAlert>();
			a.BtnClose = MessageButton(box, "Close", box, "OnClickClose");
			a.BtnBuy = MessageButton(box, "Buy", box, "OnClickBuy");
			a.BtnUse = MessageButton(box, "Use", box, "OnClickUsing");
			a.BtnMoney = MessageButton(box, "Money", box, "OnClickMoney");
			a.title = Text(box, "Title");
			a.info = Text(box, "Info");
			a.propNum = Text(box, "PropNum");
			a.needMoney = Text(box, "NeedMoney");
			a.CoolTimeStr = Text(box, "CoolTimeStr");
			a.CoolTime = Text(box, "CoolTime");
			a.useCountLabel = Text(box, "UseCount");
			a.useCountDesp = Text(box, "UseCountDesp");
			a.PropImg = BlankSprite(box, "PropImg").GetComponent<UISprite>();
			a.CashImg = BlankSprite(box, "CashImg").GetComponent<UISprite>();
			a.GoldImg = BlankSprite(box, "GoldImg").GetComponent<UISprite>();
			a.CanNotUse = BlankSprite(box, "CanNotUse").GetComponent<UISprite>();
			// The recharge popup is an empty asset made into a prefab and kept in Pre_ChongZhi.
			a.Pre_ChongZhi = Resources.AsPrefab(Asset("ChongZhi"));
			return Resources.AsPrefab(root);
		}

		/// <summary>The synthesis animation (He2Cheng2): the shards fly into the stove and the treasure comes out.</summary>
		static GameObject SynthesisPrefab()
		{
			GameObject go = Asset("Shou1Qu3Sucess");
			He2Cheng2 h = go.AddComponent<He2Cheng2>();
			// A single 20-frame blank atlas is shared by all ten image fields set below.
			UIAtlas frames = BlankFramesAtlas("HeChengFrames", 20);
			h.bg = BlankSprite(go, "Bg").GetComponent<UIFilledSprite>();
			h.black = BlankSprite(go, "Black").GetComponent<UIFilledSprite>();
			h.eff = BlankSprite(go, "Eff").GetComponent<UIFilledSprite>();
			h.Item1 = BlankSprite(go, "Item1").GetComponent<UIFilledSprite>();
			h.Item2 = BlankSprite(go, "Item2").GetComponent<UIFilledSprite>();
			h.Item3 = BlankSprite(go, "Item3").GetComponent<UIFilledSprite>();
			h.Item4 = BlankSprite(go, "Item4").GetComponent<UIFilledSprite>();
			h.Item5 = BlankSprite(go, "Item5").GetComponent<UIFilledSprite>();
			h.Item6 = BlankSprite(go, "Item6").GetComponent<UIFilledSprite>();
			h.Stove = BlankSprite(go, "Stove").GetComponent<UIFilledSprite>();
			h.Ball = BlankSprite(go, "Ball").GetComponent<UIFilledSprite>();
			h.BallBlack = BlankSprite(go, "BallBlack").GetComponent<UIFilledSprite>();
			// LightEff is a UISlicedSprite; the other sprites are UIFilledSprites.
			h.LightEff = Child(go, "LightEff").AddComponent<UISlicedSprite>();
			h.blackImg = h.BallImg_part1 = h.BallImg_part2 = h.BallImg_part3 = h.LightPillar = frames;
			h.flayImg_part1 = h.flayImg_part2 = h.flayImg_part3 = h.lightImg_part1 = h.lightImg_part2 = frames;
			// Skip sends OnTiaoGuo to the animation object itself.
			h.Btn_Skip = MessageButton(go, "Skip", go, "OnTiaoGuo");
			return Resources.AsPrefab(go);
		}

		//--------------------------------------------------------------- arena
		/// <summary>
		/// The arena panel: tabs (opponents, ranking, rewards), the player's board (rank, score,
		/// challenges, regain timer), the list of ArenaItem rows and the reward cards. The game's
		/// UnderBar_ScrollMgr loads it for showBtn_type.Paihanbang.
		/// </summary>
		void Resource_Arena()
		{
			GameObject root = Asset("ArenaPanel");
			root.AddComponent<UIPanel>();
			ArenaViewHandle handle = root.AddComponent<ArenaViewHandle>();
			ArenaMainMenu menu = root.AddComponent<ArenaMainMenu>();
			// The menu holds the view handle, so menu actions can reach the handle's parts.
			menu.handle = handle;
			menu.detailPanel = Child(root, "DetailPanel").transform;
			// The detail board is its own prefab, and its Close sends OnClickClose to the board.
			// The root's Detail button sends OnClickDetail to the root.
			GameObject detail = Asset("DetailBoard");
			MessageButton(detail, "Close", detail, "OnClickClose");
			menu.detailBoardPrefab = Resources.AsPrefab(detail);
			MessageButton(root, "Detail", root, "OnClickDetail");
			GameObject tabs = Child(root, "Tabs");
			// Three tabs named after the ViewType values. Each tab targets the root, and its
			// single index is the enum's int value, so selecting a tab selects that view type.
			foreach (ArenaViewHandle.ViewType t in new[] { ArenaViewHandle.ViewType.ArenaBattler, ArenaViewHandle.ViewType.ArenaRank, ArenaViewHandle.ViewType.ArenaReward })
			{
				GameObject b = Child(tabs, t.ToString());
				b.AddComponent<BoxCollider>();
				Tab tab = b.AddComponent<Tab>();
				tab.target = root;
				tab.indexs = new[] { (int)t };
				tab.selectedObj = BlankSprite(b, "Selected");
			}

			GameObject board = Child(root, "StatusBoard");
			// The status board fills four texts: rank, score, challenges left and the regain
			// timer.
			handle.statusBoard = board.AddComponent<ArenaPlayerStatusBoard>();
			handle.statusBoard.currentRank = Text(board, "Rank");
			handle.statusBoard.currentScore = Text(board, "Score");
			handle.statusBoard.challengeCount = Text(board, "Challenges");
			handle.statusBoard.regainTime = Text(board, "Regain");

			GameObject list = Child(root, "List");
			handle.creater = list.AddComponent<ArenaItemCreater>();
			// Rows are parented to Items inside the clip panel, not to List itself.
			handle.creater.itemParent = Child(Panel(list, "ClipPanel(Arena)"), "Items").transform;
			handle.creater.ArenaBattlerPrefab = ArenaItemPrefab();

			GameObject rewards = Child(root, "Rewards");
			handle.rewardCreater = rewards.AddComponent<ArenaRewardCreater>();
			// Reward cards and season rewards get separate parents under Rewards.
			handle.rewardCreater.rewardCardParent = Child(rewards, "Card").transform;
			handle.rewardCreater.seasonRewardParent = Child(rewards, "Season").transform;
			handle.rewardCreater.rewardCardPrefab = ArenaRewardCardPrefab();
			// BattleLayer is the transform the handle uses for the battle view.
			handle.battleViewLayer = Child(root, "BattleLayer").transform;
			Resources.Register("allPanel/ArenaPanel", Resources.AsPrefab(root));
		}

		static GameObject ArenaItemPrefab()
		{
			GameObject go = Asset("ArenaItem");
			ArenaItem a = go.AddComponent<ArenaItem>();
			a.background = BlankSprite(go, "Background").GetComponent<UISprite>();
			a.forground = BlankSprite(go, "Forground").GetComponent<UISprite>();
			a.heroIcons = new BtnHitItem[5];
			// Five hero icons per row, Hero0 to Hero4.
			for (int i = 0; i < 5; i++) a.heroIcons[i] = ArenaHitItem(go, "Hero" + i);
			a.lev = Text(go, "Lv");
			a.nickname = Text(go, "NickName");
			a.getscore = Text(go, "GetScore");
			a.score = Text(go, "Score");
			a.ranking = Text(go, "Ranking");
			a.wincount = Text(go, "WinCount");
			a.getdesp = Text(go, "GetDesp");
			a.getslot = BlankSprite(go, "GetSlot").GetComponent<UISprite>();
			// The challenge and formation buttons are kept by their UIButtonMessage.
			a.challengebutton = MessageButton(go, "Challenge", go, "").GetComponent<UIButtonMessage>();
			a.formationbutton = MessageButton(go, "Formation", go, "").GetComponent<UIButtonMessage>();
			a.playerHint = BlankSprite(go, "PlayerHint").GetComponent<UISprite>();
			// The score ranges pair with the colours by index: "0~5" with white, "6~10" with green
			// and "11~999999" with yellow.
			a.scoreareas = new[] { "0~5", "6~10", "11~999999" };
			a.scorecolors = new[] { Color.white, Color.green, Color.yellow };
			a.battleViewPrefab = ArenaBattleViewPrefab();
			a.alertBoxPrefab = ArenaAlertBoxPrefab();
			a.rechargePrefab = Resources.AsPrefab(Asset("Recharge"));
			a.resultCardPrefab = ArenaResultPrefab();
			// The prompt, refusal, failure and close texts are set here as fixed strings.
			a.requremorechance = "挑战次数已用完, 花费20元宝再挑战一次?";
			a.pleaserecharge = "元宝不足, 请充值";
			a.payfail = "购买挑战次数失败";
			a.close = "关闭";
			// needGold is read from GameWorld.ArenaRecoverCash once, when this prefab is built.
			a.needGold = GameServerStandIn.GameWorld.ArenaRecoverCash;
			return Resources.AsPrefab(go);
		}

		static BtnHitItem ArenaHitItem(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			go.AddComponent<BoxCollider>();
			BtnHitItem h = go.AddComponent<BtnHitItem>();
			h.Icon = BlankSprite(go, "Icon");
			h.Bg = BlankSprite(go, "Bg");
			h.FontCoutain = Label(go, "Count");
			h.mNameLabel = Text(go, "Name");
			return h;
		}

		/// <summary>The arena fight's view (BattleManager); its UI (BattleUI) is the fights' resource "BattleView/BattleUIPanel".</summary>
		static GameObject ArenaBattleViewPrefab()
		{
			GameObject go = Asset("BattleView");
			BattleManager m = go.AddComponent<BattleManager>();
			// IsPvp marks the arena fight as player against player, and the fighters go under the
			// Monsters child.
			m.IsPvp = true;
			m.BattleMonstListParent = Child(go, "Monsters");
			return Resources.AsPrefab(go);
		}

		/// <summary>The box that asks to pay for one more challenge (UIAlertBox; the buttons' parent's parent is the box).</summary>
		static GameObject ArenaAlertBoxPrefab()
		{
			GameObject box = Asset("ArenaAlertBox");
			UIAlertBox a = box.AddComponent<UIAlertBox>();
			// The buttons sit under Buttons, so the box is their parent's parent. Both confirm and
			// cancel send OnClose to the box.
			GameObject buttons = Child(box, "Buttons");
			a.messageLabel = Text(box, "Text");
			a.confirmBtn = MessageButton(buttons, "Confirm", box, "OnClose").GetComponent<UIButtonMessage>();
			a.cancelBtn = MessageButton(buttons, "Cancel", box, "OnClose").GetComponent<UIButtonMessage>();
			// Each button gets a Label child with its own fixed text.
			Label(a.confirmBtn.gameObject, "Label", "确定");
			Label(a.cancelBtn.gameObject, "Label", "取消");
			return Resources.AsPrefab(box);
		}

		static GameObject ArenaResultPrefab()
		{
			GameObject go = Asset("ArenaBattleResult");
			ArenaBattleResultAlert r = go.AddComponent<ArenaBattleResultAlert>();
			r.resultSlotsRoot = Child(go, "Slots");
			r.resultTextSprites = new System.Collections.Generic.List<UISprite>();
			// Three result slots, each with a TweenScale that starts disabled. resultTextSprites
			// keeps slot order, Slot0 to Slot2.
			for (int i = 0; i < 3; i++)
			{
				GameObject s = BlankSprite(r.resultSlotsRoot, "Slot" + i);
				s.AddComponent<TweenScale>().enabled = false;
				r.resultTextSprites.Add(s.GetComponent<UISprite>());
			}
			// The coin effect is a separate prefab with a single coin sprite, spawned under
			// CoinsLayer.
			GameObject coins = Asset("Coins");
			BlankSprite(coins, "Coin");
			r.resultCoinsPrefab = Resources.AsPrefab(coins);
			r.resultCoinsParent = Child(go, "CoinsLayer").transform;
			r.title = BlankSprite(go, "Title").GetComponent<UISprite>();
			r.playerWord = Text(go, "Word");
			r.score = Text(go, "Score");
			// Four fixed sprite names for the result texts and titles. btnPoses gives two button
			// positions, the origin and 100 units lower.
			r.spritenames = new[] { "win", "lose", "title_win", "title_lose" };
			r.btnTra = Child(go, "Buttons").transform;
			r.btnPoses = new[] { Vector3.zero, new Vector3(0, -100, 0) };
			// The background array holds the win background at index 0 and the lose background at
			// index 1.
			r.backgrounds = new[] { BlankSprite(go, "BgWin").GetComponent<UISprite>(), BlankSprite(go, "BgLose").GetComponent<UISprite>() };
			r.btnHintsPanel = Child(go, "Hints");
			MessageButton(r.btnTra.gameObject, "Close", go, "OnClickClose");
			return Resources.AsPrefab(go);
		}

		/// <summary>The season and daily reward cards (ArenaRewardUIManager) and the list of all season rewards.</summary>
		static GameObject ArenaRewardCardPrefab()
		{
			GameObject go = Asset("ArenaReward");
			ArenaRewardUIManager m = go.AddComponent<ArenaRewardUIManager>();
			m.seasonCoins = Text(go, "SeasonCoins");
			m.seasonCash = Text(go, "SeasonCash");
			m.seasonDesp = Text(go, "SeasonDesp");
			m.dallyCoins = Text(go, "DallyCoins");
			m.dallyCash = Text(go, "DallyCash");
			m.dallyDesp = Text(go, "DallyDesp");
			m.weekStrings = new[] { "周一", "周二", "周三", "周四", "周五", "周六", "周日" };
			m.seasonItemGroups = ArenaItemGroups(go, "Season");
			m.dallyItemGroups = ArenaItemGroups(go, "Dally");
			// The panel order is season card, daily card, season none, daily none. Only the two
			// cards start visible.
			m.rewardPanels = new[] { Child(go, "SeasonCard"), Child(go, "DallyCard"), Child(go, "SeasonNone"), Child(go, "DallyNone") };
			m.rewardPanels[2].SetActive(false);
			m.rewardPanels[3].SetActive(false);
			MessageButton(go, "AllSeasonRewards", go, "OnClickShowAllSeasonRewards");

			GameObject all = Asset("AllSeasonRewards");
			// The all-season list builds its rows from the SeasonRewardItem prefab under Items,
			// and its Close sends OnClickClose to the list.
			AreanSeasonRewardsCreater c = all.AddComponent<AreanSeasonRewardsCreater>();
			c.rewardItemParent = Child(all, "Items").transform;
			MessageButton(all, "Close", all, "OnClickClose");
			GameObject item = Asset("SeasonRewardItem");
			ArenaSeasonRewardsItem i = item.AddComponent<ArenaSeasonRewardsItem>();
			i.seasonCoins = Text(item, "Coins");
			i.seasonCash = Text(item, "Cash");
			i.seasonItemGroups = ArenaItemGroups(item, "Items");
			// despWords holds the two fixed words that rankLabel uses around the rank number, and
			// nocardtext is the text used when a rank has no card.
			i.despWords = new[] { "第", "名" };
			i.rankLabel = Text(item, "Rank");
			i.nocardtext = "无";
			c.rewardItemPrefab = Resources.AsPrefab(item);
			m.allSeasonRewardsPrefab = Resources.AsPrefab(all);
			return Resources.AsPrefab(go);
		}

		/// <summary>Three groups of one, two and three reward items, hidden until a reward fills one.</summary>
		static GameObject[] ArenaItemGroups(GameObject parent, string name)
		{
			// Group g gets g + 1 items. For example, with "Season" the groups are Season1 with
			// Item0, Season2 with Item0 and Item1, and Season3 with Item0 to Item2, six hit items
			// in all. Every group starts hidden.
			GameObject[] groups = new GameObject[3];
			for (int g = 0; g < 3; g++)
			{
				groups[g] = Child(parent, name + (g + 1));
				for (int i = 0; i <= g; i++) ArenaHitItem(groups[g], "Item" + i);
				groups[g].SetActive(false);
			}
			return groups;
		}
	}
}
