// The start of the game: the story and the challenge map of the home scene "XianFu_XT".
// The ShouYe panel holds the story's manager GuanQiaCEO: the home page of the story (UIShouYe),
// the chapter map (GuanQiaChoice: FairyMapActivity, whose chapters open GuanQiaChoiceMgr) and,
// beside the ShouYe panel, the XianFu panel where a level is fought (RefreshEnemy_ByGuanQia with
// the auto battle BattleManager). The prefabs that these screens load (helper list, prop dialog, battle
// UI and units, result, the challenge map "allPanel/ChuanguanPanel"...) are registered here.
using System.Collections.Generic;
using UnityEngine;
using static GameHost.Game.StoryMapParts;

namespace GameHost
{
	public sealed partial class Game
	{
		/// <summary>The story's manager and its layers, as the tests reach them.</summary>
		public GuanQiaCEOMgr StoryCEO;
		public UIShouYeMgr StoryHome;
		public FairyMapActivity StoryMap;
		public XianFuPanelManager_ByGuanQia StoryFight;

		/// <summary>
		/// The chapter map of the GuanQiaCEO (HomeSceneObjects.cs's HomePanel_ShouYe builds the manager and its home page and calls this):
		/// FairyMapActivity, whose chapters open GuanQiaChoiceMgr. With it the story's tip.
		/// </summary>
		GameObject GuanQiaCEO_GuanQiaChoice(GameObject ceoGo)
		{
			GuanQiaCEOMgr ceo = StoryCEO = ceoGo.GetComponent<GuanQiaCEOMgr>();
			StoryHome = ceoGo.transform.parent.GetComponent<UIShouYeMgr>();
			GameObject tip = Child(ceoGo, "GuanQia_Tip");
			GuanQia_TipMgr tipMgr = tip.AddComponent<GuanQia_TipMgr>();
			tipMgr.Font_Tip = Text(tip, "Font").gameObject;
			tipMgr.Sprite_Tip = Widget<UISprite>(tip, "Bg").gameObject;
			ceo.Script_GuanQia_Tip = tipMgr;

			GameObject map = Child(ceoGo, "GuanQiaChoice");
			FairyMapActivity fm = StoryMap = map.AddComponent<FairyMapActivity>();
			fm.chapterLayer = Child(map, "ChapterLayer").transform;
			fm.itemInterval = new Vector3(0f, -160f, 0f);
			fm.chapterItemPrefab = ChapterItemPrefab();
			FairyMenu menu = map.AddComponent<FairyMenu>();
			menu.tabArray = new Tab[0];
			menu.lockTips = new[] { "", "" };
			// the beginner guide that watches this map is built with the scene's other parts (GuideHome.cs)
			return map;
		}

		/// <summary>
		/// The fight panel of a level (XianFuPanelManager_ByGuanQia with RefreshEnemy_ByGuanQia and the auto battle): beside the
		/// ShouYe panel, hidden until a level is fought (GuanQiaCEOMgr keeps its parent active). Inside it, it would wake each time
		/// the panel shows (UIShouYeMgr.ResetPanel activates all the panel holds) and, at the scene's start, be hidden again by
		/// the other bar in the same frame, before its scripts' Start.
		/// </summary>
		GameObject GuanQiaCEO_XianFuPanel(GameObject ceoGo)
		{
			GameObject panel = XianFuPanelOf(ceoGo.transform.parent.parent.gameObject).gameObject;
			panel.SetActive(false);
			return panel;
		}

		XianFuPanelManager_ByGuanQia XianFuPanelOf(GameObject parent)
		{
			if (StoryFight != null) return StoryFight;
			GameObject panel = Child(parent, "XianFuPanel");
			XianFuPanelManager_ByGuanQia xf = StoryFight = panel.AddComponent<XianFuPanelManager_ByGuanQia>();
			GameObject bg = Child(panel, "XianFu_GameBg");
			bg.AddComponent<XianFu_GameBg>().Game_Bg = Widget<UIFilledSprite>(bg, "Bg").gameObject;

			GameObject top = Child(panel, "Top_UI");
			Top_UI_Mgr topMgr = TopUI(top);

			GameObject game = Child(panel, "02GameMgr");
			RefreshEnemy_ByGuanQia re = game.AddComponent<RefreshEnemy_ByGuanQia>();
			BattleManager bm = game.AddComponent<BattleManager>();
			bm.BattleMonstListParent = Child(game, "BattleMonstList");
			re.MonstParentRoot = Child(game, "MonstParentRoot");
			re.XianFu_GameBg = bg;
			re.m_RootGameObj = panel;
			re.m_Top_UI_Mgr = topMgr;
			re.m_MonstAtkMask_Obj = Child(game, "MonstAtkMask");
			re.m_OtherActiveObj = new GameObject[0];
			re.m_OtherObj = new GameObject[0];
			GameObject tx = Child(panel, "DaoGuan_TX");
			tx.SetActive(false);
			DaoGuan_TXMgr txMgr = tx.AddComponent<DaoGuan_TXMgr>();
			txMgr.FG_Nu = Widget<UIFilledSprite>(tx, "FG_Nu");
			txMgr.FG_Lei = Widget<UIFilledSprite>(tx, "FG_Lei");
			txMgr.Yao_GeShu_Font = Text(tx, "Yao");
			re.script_DaoGuan_TXMgr = txMgr;
			xf.m_RefreshEnemy = re;
			return xf;
		}

		/// <summary>The prefabs of a story level: helper list, props, start animation, battle UI and units, result.</summary>
		void Resource_Story()
		{
			Resources.Register("Guanqia/FriendHelpPanel", FriendHelpPanelPrefab());
			Resources.Register("GuanqiaOhter/PropSelectDlg_Prefab", PropDialogPrefab());
			Resources.Register("Guanqia/GuanQia_StartAnim", StartAnimPrefab());
			Resources.Register("BattleView/BattleUIPanel", BattleUIPrefab());
			Resources.Register("Guanqia/MonstObject", BattleUnitPrefab());
			Resources.Register("GuanqiaOhter/DropTypeAnim", DropPrefab());
			Resources.Register("GuanqiaOhter/BossAppear_Eff", BossAppearPrefab());
			Resources.Register("GuanqiaOhter/KO_Boss_Pre", KOBossPrefab());
			Resources.Register("GuanqiaOhter/05ResultUI", ResultPrefab());
			Resources.Register("GuanqiaOhter/ResultCard_Prefab", ResultCardPrefab());
			// the alert "not enough energy" (AlertPrefab/Pro_NotEnoughtPower) is the shop's (Resource_PowerUpShopAlerts)
		}

		/// <summary>The challenge map (ChuangGuan): scenes, the waves of points of a scene, the fight with friends.</summary>
		void Resource_ChallengeMap()
		{
			GameObject root = Asset("ChuanguanPanel");
			root.AddComponent<UIPanel>();
			ChuangGuanView view = root.AddComponent<ChuangGuanView>();

			GameObject mapGo = Child(root, "MapPanel");
			MapPanelMgr map = view.MapPanel = mapGo.AddComponent<MapPanelMgr>();
			map.ChuangGuan_View = view;
			map.Pre_PointBtn = SceneButtonPrefab();

			GameObject pointGo = Child(root, "PointPanel");
			PointPanedMgr point = view.PointPanel = pointGo.AddComponent<PointPanedMgr>();
			point.ChuangGuan_View = view;
			point.Pre_TabBtn = WaveTabPrefab();
			point.Pre_MonstBtn = PointButtonPrefab();
			MessageButton(root, "PointBack", root, "OnClickPointBack");

			GameObject fightGo = Child(root, "FightPanel");
			FightBossMgr fight = view.FightPanel = fightGo.AddComponent<FightBossMgr>();
			fight.ViewChuangG = view;
			fight.Game_back = Widget<UIFilledSprite>(fightGo, "Game_back");
			GameObject templates = Child(root, "Templates");
			templates.SetActive(false);
			fight.Pre_attackAlert = FightAlert(templates, "attackAlert", fightGo);
			fight.Pre_MonsterAlert = FightAlert(templates, "MonsterAlert", fightGo);

			GameObject friendGo = Child(root, "FriendPanel");
			SelectFriendMgr friends = view.FriendPanel = friendGo.AddComponent<SelectFriendMgr>();
			friends.viewChuangG = view;
			friends.configBtnLab = Text(MessageButton(friendGo, "Ok", friendGo, "ClickOk"), "Label");
			friends.friendBtnLab = Text(friendGo, "FriendBtn");
			GameObject listGo = Child(friendGo, "FriendList");
			FriendListGrp list = friends.friendList = listGo.AddComponent<FriendListGrp>();
			list.FriendNumLab = Text(friendGo, "FriendNum");
			list.Pre_FriendInfo = FriendItemPrefab();
			Resources.Register("allPanel/ChuanguanPanel", Resources.AsPrefab(root));
		}

		/// <summary>The objects of these screens, built as their scenes and prefabs hold them.</summary>
		internal static class StoryMapParts
		{
			/// <summary>The bar over a level: score, gold, hp, combo, level name, the props in use.</summary>
			internal static Top_UI_Mgr TopUI(GameObject top)
			{
				Top_UI_Mgr t = top.AddComponent<Top_UI_Mgr>();
				t.mPlayBtnSprite = Child(top, "PlayBtn").AddComponent<UISlicedSprite>();
				t.m_HurtNumAttackScore = HurtNumber(top, "HurtScore");
				t.m_HurtNumAttackPlayer = HurtNumber(top, "HurtPlayer");
				t.m_Zongshanhai_Label = Text(top, "Zongshanhai");
				t.m_Gold_Label = Text(top, "Gold");
				t.m_PlayerHP_Label = Text(top, "PlayerHP");
				t.m_Continuousattacks_Label = Text(top, "Continuousattacks");
				t.m_Last_Continuousattacks_Label = Text(top, "LastContinuousattacks");
				t.m_LevelNameLabel = Text(top, "LevelName");
				t.m_CardNumLabel = Text(top, "CardNum");
				GameObject hp = Child(top, "HP_Bar");
				t.m_palyer_hp_bar = hp.AddComponent<UISlider>();
				t.m_palyer_hp_bar.foreground = Child(hp, "Foreground").transform;
				t.m_palyer_hp_bar.foreground.gameObject.AddComponent<UISlicedSprite>();
				GameObject shine = Child(hp, "FrameShine");
				shine.AddComponent<UISprite>();
				shine.AddComponent<TweenAlpha>().enabled = false;
				GameObject shineBar = Child(hp, "HP_ShineBar");
				shineBar.AddComponent<UISlicedSprite>();
				shineBar.AddComponent<TweenAlpha>().enabled = false;
				t.cover_m_palyer_hp_bar = Widget<UIFilledSprite>(top, "HP_Cover");
				GameObject shineSlider = Child(top, "HP_Shine");
				t.shine_palyer_hp_bar = shineSlider.AddComponent<UISlider>();
				Child(shineSlider, "Bar").AddComponent<UISlicedSprite>();
				t.m_baihuSprite = Widget<UISprite>(Child(top, "Baihu"), "Sprite");
				t.m_xunwuSprite = Widget<UISprite>(Child(top, "Xunwu"), "Sprite");
				t.m_baihuNumLabel = Text(top, "BaihuNum");
				t.m_xunwuNumLabel = Text(top, "XunwuNum");
				t.m_ObjProp00 = Child(top, "Prop00");
				t.m_ObjProp01 = Child(top, "Prop01");
				t.m_ObjProp02 = Child(top, "Prop02");
				return t;
			}

			internal static HurtNum HurtNumber(GameObject parent, string name)
			{
				GameObject go = Child(parent, name);
				HurtNum h = go.AddComponent<HurtNum>();
				h.mHurtNumLabel = Text(go, "Label");
				return h;
			}

			/// <summary>A chapter of the map: its name, stars, lock; a tap opens its level list (GuanQiaChoiceMgr).</summary>
			internal static GameObject ChapterItemPrefab()
			{
				GameObject item = Asset("FairyChapterItem");
				item.AddComponent<BoxCollider>();
				FairyChapterItem c = item.AddComponent<FairyChapterItem>();
				c.nameLabel = Text(item, "Name");
				c.starsLabel = Text(item, "Stars");
				c.lockSprite = Widget<UISprite>(item, "Lock");
				c.lockTip = "章节未开启";
				c.chapterActivityPrefab = LevelListPrefab();
				return Resources.AsPrefab(item);
			}

			/// <summary>The level list of a chapter: its levels, the stars of the chapter and its star chests.</summary>
			internal static GameObject LevelListPrefab()
			{
				GameObject list = Asset("GuanQiaChoice");
				GuanQiaChoiceMgr m = list.AddComponent<GuanQiaChoiceMgr>();
				m.TitleFont = Text(list, "Title");
				m.titleFrame = Widget<UISprite>(list, "TitleFrame");
				m.background = Child(list, "Background").AddComponent<UITexture>();
				m.returnBtnBg = Widget<UISprite>(MessageButton(list, "Return", list, "OnReturn"), "Bg");
				m.mats = new List<Material> { new Material((Shader)null), new Material((Shader)null), new Material((Shader)null) };
				m.typeNames = new List<string> { "Ordinary", "Hero", "Activity" };
				m.SonPreList = Child(list, "SonPreList");
				m.SonPreList.AddComponent<UIDraggablePanel>();
				m.Lock_Pic = Child(list, "Lock_Pic");
				m.GuanQiaChoiceSonPre = LevelItemPrefab();
				GameObject chest = MessageButton(list, "Chest", list, "OnClickChest");
				m.totalStarsFont = Text(chest, "TotalStars");
				m.clickHint = Text(chest, "ClickHint");
				m.rewardCountBg = Widget<UISprite>(chest, "RewardCountBg");
				m.rewardCountLb = Text(chest, "RewardCount");
				m.chestShine = Widget<UISprite>(chest, "ChestShine");
				m.chest = Widget<UISprite>(chest, "Chest");
				m.rewardsBoard = StarsRewardBoard(list);
				return Resources.AsPrefab(list);
			}

			/// <summary>The star chests of a chapter: three rewards, each taken once when the stars reach it.</summary>
			internal static GameObject StarsRewardBoard(GameObject parent)
			{
				GameObject board = Child(parent, "RewardsBoard");
				GuanQiaStarsRewardMgr b = board.AddComponent<GuanQiaStarsRewardMgr>();
				MessageButton(board, "Close", board, "ClickCloseBtn");
				b.RewardGroupList = new List<GuanQiaStarsRewardSon>();
				for (int i = 0; i < 3; i++)
				{
					GameObject group = Child(board, "Reward" + i);
					GuanQiaStarsRewardSon s = group.AddComponent<GuanQiaStarsRewardSon>();
					s.titleStarsNum = Text(group, "TitleStars");
					s.yuanbaoLabel = Text(group, "Yuanbao");
					s.coinLabel = Text(group, "Coin");
					GameObject button = MessageButton(group, "Receive", group, "ClickCardBtn");
					s.statusLabel = Text(button, "Status");
					s.statusBtnBg = Widget<UISprite>(button, "Bg");
					s.statusText = new[] { "未达成", "领取", "已领取" };
					s.rwThings = new[] { Widget<UIFilledSprite>(group, "Thing0").gameObject, Widget<UIFilledSprite>(group, "Thing1").gameObject };
					s.rwLabels = new UILabel[4];
					for (int k = 0; k < 2; k++)
					{
						GameObject count = Child(group, "Count" + k);
						Widget<UISprite>(count, "Multiply");
						s.rwLabels[k] = Text(count, "Label");
					}
					s.rwLabels[2] = Text(group, "Name0");
					s.rwLabels[3] = Text(group, "Name1");
					b.RewardGroupList.Add(s);
				}
				board.SetActive(false);
				return board;
			}

			/// <summary>A level of a chapter: number, name, energy, challenges left, stars, its boss's drops; a tap starts it.</summary>
			internal static GameObject LevelItemPrefab()
			{
				GameObject item = Asset("GuanQiaChoiceSon");
				item.AddComponent<BoxCollider>();
				GuanQiaChoiceSonMgr s = item.AddComponent<GuanQiaChoiceSonMgr>();
				UIButtonMessage click = item.AddComponent<UIButtonMessage>();
				click.target = item;
				click.functionName = "F_OnClick";
				s.Lbl_PointsNum = Text(item, "PointsNum");
				s.Lbl_PointsName = Text(item, "PointsName");
				s.LbI_Energy = Text(item, "Energy");
				s.challengeLabel = Text(item, "Challenge");
				s.ProgessFinished = Widget<UISprite>(item, "Finished");
				s.ProgessNewOp = Child(item, "NewOpen");
				s.Stars = new[] { Widget<UISprite>(item, "Star0"), Widget<UISprite>(item, "Star1"), Widget<UISprite>(item, "Star2") };
				s.RwThing = new[] { Widget<UIFilledSprite>(MessageButton(item, "Left", item, "ClickLeft"), "Icon").gameObject, Widget<UIFilledSprite>(MessageButton(item, "Right", item, "ClickRight"), "Icon").gameObject };
				s.background = Widget<UISprite>(item, "Background");
				s.bgNames = new[] { "Ordinary_bg", "Hero_bg", "Activity_bg" };
				s.Yun = Widget<UISprite>(item, "Yun");
				return Resources.AsPrefab(item);
			}

			/// <summary>The helpers offered before a level, or the fight without one.</summary>
			internal static GameObject FriendHelpPanelPrefab()
			{
				GameObject panel = Asset("FriendHelpPanel");
				FriendHelpPanel p = panel.AddComponent<FriendHelpPanel>();
				p.helperLayer = Child(Child(panel, "PlayerListPanel"), "Helpers").transform;
				p.verticalInterval = 110f;
				MessageButton(panel, "StartFight", panel, "OnClick_StartFight");

				GameObject helper = Asset("HelpPlayerInfo");
				helper.AddComponent<BoxCollider>();
				HelpPlayerInfo h = helper.AddComponent<HelpPlayerInfo>();
				UIButtonMessage pick = helper.AddComponent<UIButtonMessage>();
				pick.target = helper;
				pick.functionName = "F_OnClick";
				h.nIsFriendSprite = Widget<UISprite>(helper, "IsFriend");
				h.nCardSprite = Widget<UISprite>(MessageButton(helper, "CardIcon", helper, "F_OnClickCardIcon"), "Card");
				h.nCardFrame = Widget<UISprite>(helper, "CardFrame");
				h.nRestSprite = Widget<UISprite>(helper, "Rest");
				h.nRestSprite.enabled = false;
				h.nPlayerLVLabel = Text(helper, "PlayerLV");
				GameObject cardLv = Child(helper, "CardLV");
				h.nCardLVLabel = Text(cardLv, "Label");
				Text(cardLv, "LVLabel_Desp");
				h.nPlayerNameLabel = Text(helper, "PlayerName");
				h.nCDHourLabel = Text(helper, "CDHour");
				h.nCDMinLabel = Text(helper, "CDMin");
				h.nCDSplit = Text(helper, "CDSplit");
				h.nRestLabel = Text(helper, "RestLabel");
				h.lockTip = "助战玩家休息中";
				p.helperPrefab = Resources.AsPrefab(helper);
				return Resources.AsPrefab(panel);
			}

			/// <summary>The fight props before a level: eight props to buy or pick, then the fight.</summary>
			internal static GameObject PropDialogPrefab()
			{
				GameObject dlg = Asset("PropSelectDlg_Prefab");
				PropSelectDlg d = dlg.AddComponent<PropSelectDlg>();
				d.m_PropItemListObj = Child(dlg, "PropItemList");
				d.m_PropItemListObj.AddComponent<UIDraggablePanel>();
				d.m_ItemParentObj = Child(d.m_PropItemListObj, "Items");
				d.m_yuanbaoLabel = Text(dlg, "Yuanbao");
				d.m_yinlianLabel = Text(dlg, "Yinlian");
				MessageButton(dlg, "Start", dlg, "StartFight");
				MessageButton(dlg, "Back", dlg, "OnBackLastPanel");

				GameObject item = Asset("FightPropDataItem");
				item.AddComponent<BoxCollider>();
				FightPropDataItem f = item.AddComponent<FightPropDataItem>();
				f.m_PicObj = Widget<UIFilledSprite>(item, "Pic").gameObject;
				f.m_NameLabel = Text(item, "Name");
				f.m_PriceLabel = Text(item, "Price");
				f.m_NumLabel = Text(item, "Num");
				f.m_ActiveObj = Child(item, "Active");
				d.m_ItemPrefab = Resources.AsPrefab(item);

				GameObject notEnough = Asset("GuanQia_NotEnoughTips");
				notEnough.AddComponent<GuanQia_NotEnoughTipsMgr>();
				Text(notEnough, "Text");
				d.GuanQia_NotEnoughTips = Resources.AsPrefab(notEnough);
				return Resources.AsPrefab(dlg);
			}

			/// <summary>The animation that opens the first level of a chapter: its 44 frames, the chapter's number and name.</summary>
			internal static GameObject StartAnimPrefab()
			{
				GameObject anim = Asset("GuanQia_StartAnim");
				GuanQia_StartAnimMgr a = anim.AddComponent<GuanQia_StartAnimMgr>();
				a.Spr_BG = Widget<UISprite>(anim, "Bg");
				UIAtlas frames = Child(anim, "Frames").AddComponent<UIAtlas>();
				for (int i = 0; i < 44; i++) frames.spriteList.Add(new UIAtlas.Sprite { name = "start_" + i.ToString("00") });
				a.n_UIAtlasBG = new[] { frames };
				a.ChapterName = Text(anim, "ChapterName");
				a.FontNum = new GameObject[5];
				for (int i = 0; i < 5; i++) { a.FontNum[i] = Child(anim, "FontNum" + i); Widget<UISprite>(a.FontNum[i], "Font"); }
				a.OneFont = new[] { Widget<UISprite>(a.FontNum[0], "One") };
				a.TwoFont = new[] { Widget<UISprite>(a.FontNum[1], "Bits"), Widget<UISprite>(a.FontNum[1], "Ten") };
				a.ThreeFont = new[] { Widget<UISprite>(a.FontNum[2], "Bits"), Widget<UISprite>(a.FontNum[2], "Ten") };
				a.huodongFont = new[] { Widget<UISprite>(a.FontNum[4], "Huo"), Widget<UISprite>(a.FontNum[4], "Dong") };
				return Resources.AsPrefab(anim);
			}

			/// <summary>The UI of the auto battle: time, units alive on each side, items and coins, the words and the helper's card.</summary>
			internal static GameObject BattleUIPrefab()
			{
				GameObject ui = Asset("BattleUIPanel");
				BattleUI b = ui.AddComponent<BattleUI>();
				GameObject layer = Child(ui, "UILayer");
				b.UILayer = layer.transform;
				b.playerCloud = Child(ui, "PlayerCloud").transform;
				b.enemyCloud = Child(ui, "EnemyCloud").transform;
				b.captainBtnsLayer = Child(layer, "CaptainBtns").transform;
				b.skillBtnRefuser = Child(layer, "SkillBtnRefuser").AddComponent<BoxCollider>();
				b.secondLabel = Text(layer, "Second");
				b.playCampCount = Text(layer, "PlayCampCount");
				b.enemyCampCount = Text(layer, "EnemyCampCount");
				b.itemLabel = Text(layer, "Item", "0");
				b.coinLabel = Text(layer, "Coin", "0");
				GameObject speed = MessageButton(layer, "Speed", ui, "OnClickSpeedChangeButton");
				b.speedIcon = Widget<UISprite>(speed, "Icon");
				b.speedStatus = Widget<UISprite>(speed, "Status");
				b.speedIconStrings = new[] { "X1", "X2", "30级开启加速" };
				b.mask = Child(layer, "Mask").AddComponent<UISlicedSprite>();
				b.light = Child(layer, "Light");
				b.btnDistance = new Vector3(100f, 0f, 0f);
				b.battleStart_Prefab = WordPrefab("BattleStart");
				b.timeOver_Prefab = WordPrefab("TimeOver");
				b.fullKilled_Prefab = WordPrefab("FullKilled");
				GameObject card = Asset("FriendInfoCard");
				FriendInfoCard f = card.AddComponent<FriendInfoCard>();
				f.friendName = Text(card, "Name");
				f.friendLevel = Text(card, "Level");
				f.generalSprite = Widget<UISprite>(card, "General");
				b.friendInfo_Prefab = Resources.AsPrefab(card);
				b.captainBtn_Prefab = CaptainButtonPrefab();
				return Resources.AsPrefab(ui);
			}

			/// <summary>The button of a captain's skill (a card's skill_7): its icon (greyed by the atlas's material while cooling down), the cool-down fill, and the effect its click plays.</summary>
			internal static GameObject CaptainButtonPrefab()
			{
				GameObject btn = Asset("CaptainSkillButton");
				CaptainSkillButton c = btn.AddComponent<CaptainSkillButton>();
				c.mCollider = btn.AddComponent<BoxCollider>();
				c.icon = Widget<UISprite>(btn, "Icon");
				c.icon.atlas = Child(btn, "IconAtlas").AddComponent<UIAtlas>();
				c.icon.atlas.spriteMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
				c.cdSprite = Widget<UIFilledSprite>(btn, "CD");
				c.starsFrame = Widget<UISprite>(btn, "StarsFrame");
				c.statusTab = Widget<UISprite>(btn, "Status");
				c.activeSprite = Widget<UISprite>(btn, "Active");
				c.skillReleasing = Widget<UISprite>(btn, "Releasing");
				c.guideFiniger = Child(btn, "GuideFinger");
				GameObject effect = Asset("CaptainSkillEffect");
				CaptainSkillManager m = effect.AddComponent<CaptainSkillManager>();
				m.role = Widget<UISprite>(effect, "Role");
				m.nameLabel = Text(effect, "Name");
				c.skillEffectPrefab = Resources.AsPrefab(effect);
				return Resources.AsPrefab(btn);
			}

			/// <summary>A word of the battle (start, time over, all killed): its "Root" plays a tween sequence.</summary>
			internal static GameObject WordPrefab(string name)
			{
				GameObject word = Asset(name);
				GameObject root = Child(word, "Root");
				Widget<UISprite>(root, "Word");
				root.AddComponent<TweenSequence>();
				return Resources.AsPrefab(word);
			}

			/// <summary>A unit of the auto battle: MonstObject and its view (icon, hp and anger bars, hit and death effects).</summary>
			internal static GameObject BattleUnitPrefab()
			{
				GameObject unit = Asset("MonstObject");
				unit.AddComponent<MonstObject>();
				unit.AddComponent<SphereCollider>();
				GameObject view = Child(unit, "View");
				BattlerView v = view.AddComponent<BattlerView>();
				TweenSequence gethit = view.AddComponent<TweenSequence>();
				gethit.myName = "Gethit";
				gethit.mRunOnEnable = false;
				v.battlerIcon = Widget<UISprite>(view, "Icon").gameObject;
				v.hpSlot = Widget<UIFilledSprite>(view, "HpSlot");
				v.spSlot = Widget<UIFilledSprite>(view, "SpSlot");
				v.slotFrame = Widget<UISprite>(view, "SlotFrame");
				v.jobSprite = Widget<UISprite>(view, "Job");
				v.cloud = Widget<UISprite>(view, "Cloud");
				v.cloudAtlas = new[] { Child(view, "CloudAtlas0").AddComponent<UIAtlas>(), Child(view, "CloudAtlas1").AddComponent<UIAtlas>() };
				v.countLayer = Child(view, "CountLayer").transform;
				v.bubbleLayer = Child(view, "BubbleLayer").transform;
				v.attackObject = EffectPrefab("Attack", 2);
				v.gethitObject = EffectPrefab("Gethit", 2);
				v.cureObject = EffectPrefab("Cure", 2);
				v.dyingObject = EffectPrefab("Dying", 1);
				v.ordCountPrefab = CountPrefab("OrdCount");
				v.hurtCountPrefab = CountPrefab("HurtCount");
				v.cureCountPrefab = CountPrefab("CureCount");
				v.skillBorderPrefab = Resources.AsPrefab(Asset("SkillBorder"));
				v.SkillIDGroup = new List<string>();
				return Resources.AsPrefab(unit);
			}

			/// <summary>An effect with its frame animation <paramref name="depth"/> levels down (the view destroys from there up).</summary>
			internal static GameObject EffectPrefab(string name, int depth)
			{
				GameObject effect = Asset(name);
				GameObject at = effect;
				for (int i = 0; i < depth; i++) at = Child(at, i == depth - 1 ? "Anim" : "Hand");
				at.AddComponent<UISprite>();
				at.AddComponent<NSpriteAnimation>();
				return Resources.AsPrefab(effect);
			}

			internal static GameObject CountPrefab(string name)
			{
				GameObject count = Asset(name);
				Text(Child(count, "Root"), "Value");
				return Resources.AsPrefab(count);
			}

			internal static GameObject DropPrefab()
			{
				GameObject drop = Asset("DropTypeAnim");
				DropGoldAnim d = drop.AddComponent<DropGoldAnim>();
				d.m_DropSprite = drop.AddComponent<UISprite>();
				return Resources.AsPrefab(drop);
			}

			/// <summary>The boss coming: three steps, the last a tween sequence whose end brings the boss in.</summary>
			internal static GameObject BossAppearPrefab()
			{
				GameObject eff = Asset("BossAppear_Eff");
				AnimationSequence a = eff.AddComponent<AnimationSequence>();
				a.Animats = new GameObject[3];
				for (int i = 0; i < 3; i++)
				{
					a.Animats[i] = Child(eff, "Step" + i);
					Widget<UISprite>(a.Animats[i], "Sprite");
					a.Animats[i].SetActive(false);
				}
				a.Animats[2].AddComponent<TweenSequence>();
				return Resources.AsPrefab(eff);
			}

			/// <summary>The boss knocked out: the blades, the particles, and the stars of the rating.</summary>
			internal static GameObject KOBossPrefab()
			{
				GameObject ko = Asset("KO_Boss_Pre");
				KOBossEffectMgr k = ko.AddComponent<KOBossEffectMgr>();
				k.animate = Child(ko, "Animate").AddComponent<AnimationSequence>();
				k.animate.mPlayOnEnable = false;
				k.animate.Animats = new[] { Child(k.animate.gameObject, "Blades") };
				Widget<UISprite>(k.animate.Animats[0], "Sprite");
				k.particle = Child(ko, "Particle").AddComponent<AnimationSequence>();
				k.particle.mPlayOnEnable = false;
				k.particle.Animats = new GameObject[0];
				Widget<UISprite>(k.particle.gameObject, "Sprite");
				k.tweenActions = Child(ko, "TweenActions");
				GameObject starLayer = Child(Child(k.tweenActions, "Stars"), "Layer");
				k.stars = new GameObject[3];
				k.starBgs = new UISprite[3];
				for (int i = 0; i < 3; i++)
				{
					k.starBgs[i] = Widget<UISprite>(starLayer, "StarBg" + i);
					k.stars[i] = Widget<UISprite>(starLayer, "Star" + i).gameObject;
				}
				k.blockCollider = ko.AddComponent<BoxCollider>();
				UIButtonMessage tap = ko.AddComponent<UIButtonMessage>();
				tap.target = ko;
				tap.functionName = "ClickCallBack";
				return Resources.AsPrefab(ko);
			}

			/// <summary>The result of a level: won or lost, the level, the rewards, the exp bar and the cards won.</summary>
			internal static GameObject ResultPrefab()
			{
				GameObject result = Asset("05ResultUI");
				ResultUIMgr r = result.AddComponent<ResultUIMgr>();
				r.m_WinPanel = Child(result, "Win");
				r.m_FailPanel = Child(result, "Fail");
				r.m_TitleLabel = Text(result, "Title");
				r.m_LvLabel = Text(result, "Lv");
				r.m_GoldLabel = Text(r.m_WinPanel, "Gold");
				r.m_CashLabel = Text(r.m_WinPanel, "Cash");
				r.m_ExpLabel = Text(result, "Exp");
				r.m_ExpBar = Widget<UIFilledSprite>(result, "ExpBar");
				r.m_CardLayer = Child(r.m_WinPanel, "Cards").transform;
				MessageButton(result, "Back", result, "OnClickBack");
				MessageButton(result, "QiangHua", result, "OnClickQiangHua");
				MessageButton(result, "Shop", result, "OnClickShop");
				return Resources.AsPrefab(result);
			}

			internal static GameObject ResultCardPrefab()
			{
				GameObject card = Asset("ResultCard_Prefab");
				Widget<UIFilledSprite>(card, "ResultCard");
				Text(card, "Name");
				return Resources.AsPrefab(card);
			}

			/// <summary>A scene of the map: name, image, the time before it may be reset; a tap enters it (or asks to reset it).</summary>
			internal static GameObject SceneButtonPrefab()
			{
				GameObject b = Asset("PointBtn");
				b.AddComponent<BoxCollider>();
				CheckPointBtnGrp g = b.AddComponent<CheckPointBtnGrp>();
				g.PtName = Text(b, "Name");
				g.PtDesc = Text(b, "Desc");
				g.PtTip = Text(b, "Tip");
				g.PtImg = Widget<UIFilledSprite>(b, "Img");
				g.Pre_InitTip = TipsPrefab();

				GameObject alert = Asset("RefreshAlert");
				RefreshAlert r = alert.AddComponent<RefreshAlert>();
				r.titleLab = Text(alert, "Title");
				r.infoLab = Text(alert, "Info");
				MessageButton(alert, "Close", alert, "OnClick_Close");
				MessageButton(alert, "Left", alert, "OnClick_Left");
				MessageButton(alert, "Right", alert, "OnClick_Right");
				g.Pre_RefreshAlert = Resources.AsPrefab(alert);
				return Resources.AsPrefab(b);
			}

			internal static GameObject WaveTabPrefab()
			{
				GameObject tab = Asset("PointTab");
				PointTabBtnGrp t = tab.AddComponent<PointTabBtnGrp>();
				t.FontImg = Widget<UISprite>(tab, "Font");
				t.PointLab = Text(tab, "Label");
				return Resources.AsPrefab(tab);
			}

			/// <summary>A point of a wave: its life bar, picture, name and state (rest time, boss locked); a tap fights it.</summary>
			internal static GameObject PointButtonPrefab()
			{
				GameObject b = Asset("MonstBtn");
				b.AddComponent<BoxCollider>();
				PointMonstBtn m = b.AddComponent<PointMonstBtn>();
				m.XueLiangFont = Widget<UIFilledSprite>(b, "LifeFont");
				m.XueLiangBack = Widget<UISprite>(b, "LifeBack");
				m.MonsertFontImg = Widget<UISprite>(b, "Font");
				m.MonsertBackImg = Widget<UISprite>(b, "Back");
				m.MonsertName = Text(b, "Name");
				m.MonsertState = Text(b, "State");
				m.XiaoMeiAtlas = Child(b, "XiaoMeiAtlas").AddComponent<UIAtlas>();
				GameObject pop = Asset("TipBubblePop");
				TipBubblePop p = pop.AddComponent<TipBubblePop>();
				p.PopInfo = Text(pop, "Info");
				p.BackImg = Child(pop, "Back").AddComponent<UISlicedSprite>();
				p.PointImg = Widget<UISprite>(pop, "Point");
				m.PopTip = Resources.AsPrefab(pop);
				return Resources.AsPrefab(b);
			}

			/// <summary>The alert over the fight layer: pick friends, or fight (its close sends the fight).</summary>
			internal static GameObject FightAlert(GameObject parent, string name, GameObject fightPanel)
			{
				GameObject alert = Child(parent, name);
				Text(alert, "Text");
				MessageButton(alert, "SelectFriend", fightPanel, "ClickSelectFriendBtn");
				MessageButton(alert, "Attack", fightPanel, "AnimAlertClose");
				return alert;
			}

			internal static GameObject FriendItemPrefab()
			{
				GameObject item = Asset("SelectFriendItem");
				item.AddComponent<BoxCollider>();
				SelectFriendItem s = item.AddComponent<SelectFriendItem>();
				s.nameLab = Text(item, "Name");
				s.AtkLab = Text(item, "Atk");
				s.checkImg = Widget<UISprite>(item, "Check");
				return Resources.AsPrefab(item);
			}
		}
	}
}
