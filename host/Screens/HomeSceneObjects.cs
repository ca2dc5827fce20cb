// The start of the game: the home scene's own objects (XianFu_XT) as the editor laid them
// out: the player's info bar with the MP timer and the news marquee, the scroll menu of
// features (UnderBar_ScrollMgr) with the locks of the features not yet open, the "more"
// layer and box animation of the bottom bar, the ShouYe panel (current level and its
// rewards, the GuanQiaCEO that switches it with the level choice and the level fight), and
// the XianFu panel (the idle defence: RefreshEnemy and the boss; the box button is on the
// bar, the "+N" labels on the info bar). Art is blank. The level choice and the level fight
// inside the GuanQiaCEO are built by a method GuanQiaCEO_<field>(parent) where one is
// written, bare panels otherwise; its login reward and ad windows are the prefabs
// "Prefabs/LoginRewardPanel" and "Prefabs/LoginADPanel" where a screen registers them.
using System.Reflection;
using UnityEngine;
using BtnType = UnderBarNew_BtnMgr.showBtn_type;

namespace GameHost
{
	public sealed partial class Game
	{
		/// <summary>The home scene's info bar (GuanQiaCEOMgr.mCommonUIObj) and feature menu, as the scripts find them.</summary>
		public GameObject HomeCommonUI;
		/// <summary>
		/// HomeTop fills these fields. HomeBar and HomePanel_ShouYe read HomeScroll, and ShouYe
		/// also reads HomeCommonUI, so HomeTop has to run before both.
		/// </summary>
		public UnderBar_ScrollMgr HomeScroll;
		public ZZZ_UpdateShowYeSystemControllerManager HomeLocks;

		/// <summary>The feature buttons of the scroll menu that the locks cover, in the order the lock manager counts them.</summary>
		static readonly string[] s_LockedButtons = { "Click_DuoBao", "Click_TaoFa", "Click_ZhengRong", "Click_ShangChen", "Click_RenWu", "Click_Activity", "Click_BeiBao", "Click_QIangHua", "Click_PaiHangBang" };
		/// <summary>
		/// These buttons are never covered by a lock; each one's click name is the same as its
		/// button name.
		/// </summary>
		static readonly string[] s_OpenButtons = { "Click_ShouYe", "Click_MaoXIan", "Click_ChuanGuan", "Click_Message", "Click_HaoYou", "Click_TuJian", "Click_SheZhi" };

		static GameObject Sprite(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			go.AddComponent<UISprite>();
			return go;
		}

		/// <summary>An atlas of animation frames "name_01".. (AnimHandle and UISpriteAnimation play them in name order).</summary>
		static UIAtlas FrameAtlas(GameObject parent, string name, int count)
		{
			UIAtlas atlas = Child(parent, name).AddComponent<UIAtlas>();
			for (int i = 1; i <= count; i++) atlas.spriteList.Add(new UIAtlas.Sprite { name = name + "_" + i.ToString("00") });
			return atlas;
		}

		//--------------------------------------------------------------- the info bar and the feature menu
		/// <summary>Before the panels: the camera's screen locker, the info bar, the scroll menu with its locks.</summary>
		void HomeTop(GameObject anchor)
		{
			// ScreenLocker goes on the anchor's parent, so the anchor must have one.
			anchor.transform.parent.gameObject.AddComponent<ScreenLocker>();
			HomeCommonUI = Child(anchor, "CommonUI");
			BasicPlayerInfoMgr info = Child(HomeCommonUI, "PlayerInfo").AddComponent<BasicPlayerInfoMgr>();
			// The collider and Btn_PlayerInfo make the whole info bar a button.
			info.gameObject.AddComponent<BoxCollider>();
			info.gameObject.AddComponent<Btn_PlayerInfo>();
			info.PlayerLevel = Text(info.gameObject, "Level");
			info.NickName = Text(info.gameObject, "NickName");
			info.Gold = Text(info.gameObject, "Gold");
			info.Cash = Text(info.gameObject, "Cash");
			info.ExpBar = Child(info.gameObject, "ExpBar").AddComponent<UIFilledSprite>();
			info.HpBarFont = Text(info.gameObject, "HpBar");
			info.ExpBarFont = Text(info.gameObject, "ExpBarFont");
			info.MpBarFont = Text(info.gameObject, "MpBar");
			CountDownCrl timer = Child(HomeCommonUI, "MpTimer").AddComponent<CountDownCrl>();
			timer.CountDownTime = Label(timer.gameObject, "Time");
			GuangBoTextChange news = Child(HomeCommonUI, "GuangBo").AddComponent<GuangBoTextChange>();
			news.Lab_GuangBoTextObj = Label(news.gameObject, "Text");
			AddNumLabels<Add_GoldNum>(HomeCommonUI, "Add_GoldNum");
			AddNumLabels<Add_ExpNum>(HomeCommonUI, "Add_ExpNum");

			GameObject menu = Child(anchor, "ScrollMenu");
			HomeScroll = menu.AddComponent<UnderBar_ScrollMgr>();
			HomeScroll.ScrollLayer = Child(menu, "ScrollLayer");
			HomeScroll.ScrollItemMenu = Child(HomeScroll.ScrollLayer, "Items");
			HomeScroll.ScrollItemMenu.AddComponent<UIDraggablePanel>();
			HomeScroll.Lamp_FG = new UISprite[0];
			HomeScroll.TaskBg = Sprite(menu, "TaskBg");
			// The counters start at "0" until the scripts write real values.
			HomeScroll.TaskFont = Text(menu, "TaskCount", "0");
			HomeScroll.n_LableMessageTips = Text(menu, "MessageCount", "0");
			HomeScroll.n_LabelMessageBg = Sprite(menu, "MessageBg").GetComponent<UISprite>();
			HomeScroll.m_freeBuyNumObj01 = Label(menu, "FreeBuyCount", "0");
			HomeScroll.m_freeBuyNumObj01Bg = Sprite(menu, "FreeBuyBg");
			HomeScroll.Button_JianTou = Child(menu, "Arrow");
			HomeScroll.Layer_JianTou = Child(menu, "ArrowLayer");
			HomeScroll.RenWu_Anim_Bg = Sprite(menu, "TaskAnimBg");
			HomeScroll.RenWu_Anim_XuanZhuang = Sprite(menu, "TaskAnimTurn");
			foreach (string click in s_OpenButtons) MessageButton(HomeScroll.ScrollItemMenu, click, menu, click).AddComponent<UISprite>();

			HomeLocks = menu.AddComponent<ZZZ_UpdateShowYeSystemControllerManager>();
			int n = s_LockedButtons.Length;
			HomeLocks.n_UpdateShowYeSystemLimitButtonParentArr = new GameObject[n];
			HomeLocks.n_UpdateShowYeSystemLimitButtonArr = new GameObject[n];
			HomeLocks.n_UpdateShowYeSystemLimitButtonSpriteArr = new UISprite[n];
			// This is empty rather than null, so there are no background sprites to index.
			HomeLocks.n_UpdateShowYeSystemLimitButtonSpriteBGArr = new UISprite[0];
			for (int i = 0; i < n; i++)
			{
				// Each locked button sits inside its own slot, so the lock can be placed over the
				// slot while the button stays reachable.
				GameObject slot = Child(HomeScroll.ScrollItemMenu, "Slot" + i);
				GameObject button = MessageButton(slot, s_LockedButtons[i], menu, s_LockedButtons[i]);
				// Drags that start on a button still scroll the feature menu.
				button.AddComponent<UIDragPanelContents>().draggablePanel = HomeScroll.ScrollItemMenu.GetComponent<UIDraggablePanel>();
				HomeLocks.n_UpdateShowYeSystemLimitButtonParentArr[i] = slot;
				HomeLocks.n_UpdateShowYeSystemLimitButtonArr[i] = button;
				HomeLocks.n_UpdateShowYeSystemLimitButtonSpriteArr[i] = button.AddComponent<UISprite>();
			}
			// The small lock is draggable because it sits inside the scroll menu; the big one is
			// not.
			HomeLocks.n_LimitButton_LittlePrefab = LockButton("LimitButton_Little", true);
			HomeLocks.n_LimitButton_BigPrefab = LockButton("LimitButton_Big", false);
			HomeLocks.n_UpdateShowYeSystemCover = Child(menu, "Cover");
			HomeLocks.n_UpdateShowYeSystemCover.AddComponent<BoxCollider>();
			HomeLocks.n_UpdateShowYeSystemCover.AddComponent<ZZZ_UpdateShowYeSystemControllerButton>().n_TipsPrefab = DB_TipsPrefab();
		}

		/// <summary>The lock over a feature not yet open: a click shows when it opens.</summary>
		static GameObject LockButton(string name, bool draggable)
		{
			GameObject b = new GameObject(name);
			b.AddComponent<BoxCollider>();
			if (draggable) b.AddComponent<UIDragPanelContents>();
			ZZZ_UpdateShowYeSystemControllerButton z = b.AddComponent<ZZZ_UpdateShowYeSystemControllerButton>();
			z.n_TipsPrefab = DB_TipsPrefab();
			z.n_LableText = Text(b, "Label");
			return Resources.AsPrefab(b);
		}

		/// <summary>After the panels: the menu shows the same panels; the bar's "more" layer, box animation and the player's box button.</summary>
		void HomeBar(GameObject bar)
		{
			// This is the same array as UnderBar's, not a copy, so the bar must be built before
			// HomeBar runs. The XianFu index must fall within that array.
			HomeScroll.m_CommonPanel = UnderBar.m_CommonPanel;
			HomeScroll.m_XianFuPanel = UnderBar.m_CommonPanel[(int)BtnType.XianFu].gameObject;
			UnderBarNew_BtnAdderMgr adder = bar.AddComponent<UnderBarNew_BtnAdderMgr>();
			adder.ButtonAll = Child(bar, "More");
			adder.Layer = Child(adder.ButtonAll, "Layer");
			foreach (string click in new[] { "F_Click_Beibao", "F_Click_Chuangguan", "F_Click_Liaotian", "F_Click_Haoyou", "F_Click_Tujian", "F_Click_Shezhi", "F_Click_PaiHangBang", "F_Click_Task" })
				MessageButton(adder.Layer, click, bar, click);
			UnderBarNew anim = bar.AddComponent<UnderBarNew>();
			anim.BtnMgr = bar;
			anim.m_UnderBarUIType = EM_UnderBarUI.XianFu;
			anim.BoxAnim = Sprite(bar, "BoxAnim");
			// Gives the frames BoxOpen_01 to BoxOpen_05.
			anim.BoxAnim_UIAtlas = FrameAtlas(bar, "BoxOpen", 5);
			BoxButton(bar);
		}

		//--------------------------------------------------------------- ShouYe
		MonoBehaviour HomePanel_ShouYe(GameObject parent)
		{
			GameObject p = Panel(parent, "ShouYePanel");
			UIShouYeMgr m = p.AddComponent<UIShouYeMgr>();
			GameObject ceoObj = Child(p, "GuanQiaCEO");
			ceoObj.tag = "GuanQiaCEO";
			GuanQiaCEOMgr ceo = ceoObj.AddComponent<GuanQiaCEOMgr>();
			GameObject home = ceo.UIShouYe = Child(ceoObj, "UIShouYe");
			m.ChapterNum = Text(home, "ChapterNum");
			m.ChapterName = Text(home, "ChapterName");
			m.m_LevelIndexLabel = Text(home, "LevelIndex");
			m.RW_Cash = Text(home, "RewardCash");
			m.RW_Gold = Text(home, "RewardGold");
			m.RW_Exp = Text(home, "RewardExp");
			m.Item01 = new[] { Child(home, "Item01") };
			m.Item01[0].AddComponent<UIFilledSprite>();
			m.Item02 = new[] { Child(home, "Item02") };
			m.Item02[0].AddComponent<UIFilledSprite>();
			// The clicks go to the ShouYe panel, where UIShouYeMgr sits.
			foreach (string click in new[] { "Button_Start", "Button_Choice", "Button_Left_Pic", "Button_Right_Pic" }) MessageButton(home, click, p, click);
			m.script_UnderBar_ScrollMgr = HomeScroll;
			m.m_GuanQiaCEO = ceoObj;

			// These are built in this order because DaoGuan_TX is looked up inside the XianFu part
			// just below.
			ceo.GuanQiaChoice = GuanQiaPart(ceoObj, "GuanQiaChoice");
			ceo.XianFuPanel = GuanQiaPart(ceoObj, "XianFuPanel");
			// Find with a plain name checks direct children only. A DaoGuan_TX made by the XianFu
			// builder is reused; otherwise a new one is made under the CEO.
			Transform tx = ceo.XianFuPanel.transform.Find("DaoGuan_TX");
			ceo.DaoGuan_TX = tx != null ? tx.gameObject : Child(ceoObj, "DaoGuan_TX");
			ceo.BtnAdderMgr = Child(ceoObj, "BtnAdder");
			// Five empty slots; nothing is placed in them here.
			ceo.AlertObj = new GameObject[5];
			ceo.CloseObj = new GameObject[0];
			ceo.m_OtherObj = new GameObject[0];
			ceo.mCommonUIObj = HomeCommonUI;
			ceo.ScrollLayer = HomeScroll.ScrollLayer;
			ceo.Script_UnderBar_ScrollMgr = HomeScroll;
			// Each of these is null when no screen registered the prefab, and "as" also yields
			// null for anything that is not a GameObject.
			ceo.n_LoginADPrefab = Resources.Load("Prefabs/LoginADPanel") as GameObject;
			ceo.n_LoginRewardPrefab = Resources.Load("Prefabs/LoginRewardPanel") as GameObject;
			return m;
		}

		/// <summary>A part of the GuanQiaCEO that the story levels fill: GuanQiaCEO_&lt;name&gt;(parent) where written, else a bare panel.</summary>
		GameObject GuanQiaPart(GameObject ceo, string name)
		{
			// Only non-public instance methods are found. A builder must take one GameObject and
			// return one, or Invoke or the cast throws.
			MethodInfo build = typeof(Game).GetMethod("GuanQiaCEO_" + name, BindingFlags.Instance | BindingFlags.NonPublic);
			return build != null ? (GameObject)build.Invoke(this, new object[] { ceo }) : Panel(ceo, name);
		}

		//--------------------------------------------------------------- XianFu
		/// <summary>The XianFu idle defence: RefreshEnemy with its seats, prefabs and effects (its box button is on the bar, its "+N" labels on the info bar).</summary>
		MonoBehaviour HomePanel_XianFu(GameObject parent)
		{
			GameObject p = Panel(parent, "XianFuPanel");
			RefreshEnemy re = p.AddComponent<RefreshEnemy>();
			re.PointListRoot = Child(p, "Points");
			// Points are laid out in rows of six: x = -250 + 100·(i % 6) and y = -300 + 120·(i /
			// 6). Point 25 is at (-150, 180), and the top row holds only points 24 and 25.
			for (int i = 0; i < 26; i++)
				Child(re.PointListRoot, "Point" + i).transform.localPosition = new Vector3(-250 + 100 * (i % 6), -300 + 120 * (i / 6), 0);
			re.MonstParentRoot = Child(p, "Monsters");
			re.RewardParentRoot = Child(p, "Rewards");
			re.SoulsList = Child(p, "Souls");
			GameObject openBox = Child(p, "OpenPlayerBox");
			OpenPlayerBoxPre opened = openBox.AddComponent<OpenPlayerBoxPre>();
			opened.pic = Child(openBox, "Pic");
			opened.pic.AddComponent<UIFilledSprite>();
			opened.lbl = Text(openBox, "Name");
			re.Pre_OpenPlayerBox = openBox;
			re.Pre_Monst = MonsterPrefab();
			re.Pre_Boss = BossPrefab();
			re.Pre_BoxItem = ItemPrefab<BoxItemPre>("BoxItem");
			re.Pre_ItemAddMp = ItemPrefab<AddMpItemPre>("AddMp");
			re.Pre_ItemMinusMp = ItemPrefab<MinusMpItemPre>("MinusMp");
			re.Pre_ItemAddHp = ItemPrefab<AddHpItemPre>("AddHp");
			re.Pre_ItemMinusHp = ItemPrefab<MinusHpItemPre>("MinusHp");
			re.Pre_ItemGoldTree = ItemPrefab<GoldTreeItemPre>("GoldTree");
			re.BallAnim_Exp = SoulPrefab("SoulExp", soulsMove.fontType.exp);
			re.BallAnim_Gold = SoulPrefab("SoulGold", soulsMove.fontType.gold);

			re.XianFu_GameBg = Child(p, "GameBg");
			// Bg is fetched back through GetComponent to give it its sprite.
			re.XianFu_GameBg.AddComponent<XianFu_GameBg>().Game_Bg = Child(re.XianFu_GameBg, "Bg");
			re.XianFu_GameBg.GetComponent<XianFu_GameBg>().Game_Bg.AddComponent<UIFilledSprite>();
			re.XianFu_GameBg.AddComponent<BossAppears>();
			AddBoxMgr boxes = Child(p, "AddBox").AddComponent<AddBoxMgr>();
			boxes.ItemBox = new[] { BoxItem(boxes.gameObject, "Box0"), BoxItem(boxes.gameObject, "Box1") };
			re.AddBoxMgrObj = boxes.gameObject;
			// UnderBar must already exist when this panel is built.
			re.UnderBarNew_Obj = UnderBar.gameObject;
			re.mEffectMgr = TrailEffects(p);
			re.m_OtherActiveObj = new GameObject[0];
			re.m_OtherObj = new GameObject[0];

			return re;
		}

		static T AddNumLabels<T>(GameObject parent, string name) where T : MonoBehaviour
		{
			GameObject go = Child(parent, name);
			T add = go.AddComponent<T>();
			GameObject[] fonts = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				fonts[i] = Label(go, "Font" + i);
				fonts[i].AddComponent<FontMove>();
			}
			// The field is looked up by name. If T has no public Obj_Font, GetField returns null
			// and SetValue throws; it must also accept a GameObject[].
			typeof(T).GetField("Obj_Font").SetValue(add, fonts);
			return add;
		}

		/// <summary>The player's box button: the box count, the opening animation, OPEN_BOX.</summary>
		static void BoxButton(GameObject parent)
		{
			GameObject b = Child(parent, "BoxButton");
			b.AddComponent<BoxCollider>();
			Btn_Box btn = b.AddComponent<Btn_Box>();
			btn.obj_BoxAnim = Sprite(b, "BoxAnim");
			// The atlas holds xianfu_fx_bao3xiang1_01 to _04; the starting sprite name follows the
			// same two-digit format.
			btn.obj_BoxAnim.GetComponent<UISprite>().atlas = FrameAtlas(b, "xianfu_fx_bao3xiang1", 4);
			btn.obj_BoxAnim.GetComponent<UISprite>().spriteName = "xianfu_fx_bao3xiang1_01";
			BoxAnim anim = btn.obj_BoxAnim.AddComponent<BoxAnim>();
			// The animation starts disabled, so the box stays still until it is enabled.
			anim.enabled = false;
			anim.obj_Box = Sprite(b, "Box");
			anim.obj_HuiBox = Sprite(b, "GrayBox");
			anim.obj_LblBg = Sprite(b, "CountBg");
			anim.obj_Lbl = Label(b, "Count", "0");
			anim.obj_Lbl.AddComponent<Font_PlayerInfo>().m_showPlayerInfo = Font_PlayerInfo.EM_PlayerInfo.BoxCount;
		}

		static GameObject BoxItem(GameObject parent, string name)
		{
			GameObject box = Child(parent, name);
			BoxItemPre item = box.AddComponent<BoxItemPre>();
			item.Guan = Sprite(box, "Lid");
			item.BoxPic = Sprite(box, "Pic").GetComponent<UISprite>();
			item.BoxPic.transform.localScale = new Vector3(120, 120, 1);
			item.BoxAnimRes = new[] { FrameAtlas(box, "bao3xiang1", 12) };
			return box;
		}

		/// <summary>The swipe's trail and tap effects.</summary>
		static GameObject TrailEffects(GameObject parent)
		{
			GameObject go = Child(parent, "EffectMgr");
			TrailRenderer_AllEffect fx = go.AddComponent<TrailRenderer_AllEffect>();
			fx.tapGameObject = Child(go, "Tap");
			fx.TrailRendererObj = Child(fx.tapGameObject, "Trail");
			fx.TrailRendererObj.AddComponent<TrailRenderer>();
			fx.Lei_GuanQiuObj = Child(go, "LeiBall");
			fx.Lei_Render_adder = Child(go, "LeiAdder");
			fx.knifeEffect_Texture2D = new Texture2D(2, 2) { name = "knife" };
			fx.fireEffect_Texture2D = new Texture2D(2, 2) { name = "fire" };
			fx.iceEffect_Texture2D = new Texture2D(2, 2) { name = "ice" };
			fx.mineEffect_Texture2D = new Texture2D(2, 2) { name = "mine" };
			// All three fields hold one shared empty array.
			fx.HuoEffect = fx.BingEffect = fx.LeiEffect = new GameObject[0];
			fx.ParentObject = go;
			return go;
		}

		/// <summary>The ball that flies a killed monster's exp or gold to the bar, then raises the "+N".</summary>
		static GameObject SoulPrefab(string name, soulsMove.fontType type)
		{
			GameObject go = new GameObject(name);
			soulsMove s = go.AddComponent<soulsMove>();
			s.m_fontType = type;
			s.Ball = Sprite(go, "Ball");
			s.postion_1 = Child(go, "P1");
			s.postion_2 = Child(go, "P2");
			s.postion_3 = Child(go, "P3");
			return Resources.AsPrefab(go);
		}

		static GameObject MonsterPrefab()
		{
			GameObject go = new GameObject("Monster");
			MonstPre m = go.AddComponent<MonstPre>();
			m.MonstPic = Sprite(go, "Pic").GetComponent<UISprite>();
			m.MonstEffAnimPic = Sprite(go, "Eff").GetComponent<UISprite>();
			m.MonstOtherEffAnimPic = Sprite(go, "OtherEff").GetComponent<UISprite>();
			m.nMonstHpObj = Child(go, "Hp");
			m.nMonstHpCtl = m.nMonstHpObj.AddComponent<UIFilledSprite>();
			GameObject say = Child(go, "Say");
			m.nTipBubblePop = say.AddComponent<TipMonstSayPop>();
			m.nTipBubblePop.PopInfo = Text(say, "Text");
			m.mHurtNum0 = Child(go, "Hurt").AddComponent<HurtNum>();
			m.mHurtNum0.mHurtNumLabel = Text(m.mHurtNum0.gameObject, "Num");
			return Resources.AsPrefab(go);
		}

		/// <summary>A XianFu prop (box, MP and HP potions, the gold tree's seed): its picture and the frames it vanishes with.</summary>
		static GameObject ItemPrefab<T>(string name) where T : XianFuItemBasicPre
		{
			GameObject go = new GameObject(name);
			T item = go.AddComponent<T>();
			foreach (string f in new[] { "ItemPic", "BoxPic", "MonstEffAnimPic" })
			{
				FieldInfo field = typeof(T).GetField(f);
				if (field != null) field.SetValue(item, Sprite(go, f).GetComponent<UISprite>());
			}
			foreach (string f in new[] { "EffAnim", "BoxAnimRes" })
			{
				FieldInfo field = typeof(T).GetField(f);
				// Each anim field gets 12 frames, from "EffAnim_01" to "EffAnim_12".
				if (field != null) field.SetValue(item, new[] { FrameAtlas(go, f, 12) });
			}
			FieldInfo lid = typeof(T).GetField("Guan");
			if (lid != null) lid.SetValue(item, Sprite(go, "Lid"));
			return Resources.AsPrefab(go);
		}

		/// <summary>The XianFu boss: its picture, HP bar, the KO playback, the box it leaves, its speech bubble.</summary>
		static GameObject BossPrefab()
		{
			GameObject go = new GameObject("Boss");
			BossPre boss = go.AddComponent<BossPre>();
			boss.EnemyAndHp = Child(go, "EnemyAndHp");
			boss.MonstPic = Sprite(boss.EnemyAndHp, "Pic");
			boss.MonstPic.AddComponent<UIFilledSprite>();
			boss.MonstPic.transform.localScale = new Vector3(400, 300, 1);
			boss.Hpfg = Child(boss.EnemyAndHp, "Hp").AddComponent<UIFilledSprite>();

			GameObject ko = new GameObject("Anim_Fighting");
			ko.AddComponent<FightingAllViewCtrl>();
			boss.Anim_Fighting = Resources.AsPrefab(ko);

			GameObject choice = new GameObject("Pro_ChoiceBox");
			BossBoxButton(choice, "Free", Btn_xx.EM_ChoiceBoxType.Free);
			BossBoxButton(choice, "Gold", Btn_xx.EM_ChoiceBoxType.Gold);
			boss.pro_ChoiceBox = Resources.AsPrefab(choice);

			GameObject bubble = new GameObject("BubblePop");
			TipBubblePop pop = bubble.AddComponent<TipBubblePop>();
			pop.PopInfo = Text(bubble, "Text");
			pop.BackImg = Child(bubble, "Back").AddComponent<UISlicedSprite>();
			pop.PointImg = Sprite(bubble, "Point").GetComponent<UISprite>();
			boss.BubblePop = Resources.AsPrefab(bubble);
			return Resources.AsPrefab(go);
		}

		static void BossBoxButton(GameObject box, string name, Btn_xx.EM_ChoiceBoxType type)
		{
			GameObject b = Child(box, name);
			b.AddComponent<BoxCollider>();
			Btn_xx x = b.AddComponent<Btn_xx>();
			x.m_proType = Btn_xx.EM_ProType.BossBoxGife;
			x.m_choiceBoxType = type;
			x.n_BuyButtonSprite = b.AddComponent<UISprite>();
			x.n_TipsPrefab = DB_TipsPrefab();
			x.Pro_ChongZhi = Asset("ChongZhi");
		}

		//--------------------------------------------------------------- prefabs loaded by name
		/// <summary>The box-result window (AlertMgr's Home_Pro_ComfirmBox), the window of the features that can open, the player's basic info window, and the glow of a feature just unlocked, unless another screen registered them.</summary>
		void Resource_HomeScene()
		{
			// Each block builds only when nothing is registered under its path yet. To give way to
			// another screen's version, that screen must register it before this runs.
			if (Resources.Load("AlertPrefab/Pro_ComfirmBox") == null)
			{
				GameObject box = new GameObject("Pro_ComfirmBox");
				proUiManager ui = Child(box, "Ui").AddComponent<proUiManager>();
				ui.Img_Card = Child(ui.gameObject, "Card").AddComponent<UIFilledSprite>();
				ui.Lab_CardName = Text(ui.gameObject, "Name");
				ui.Lab_CardAtk = Text(ui.gameObject, "Atk");
				ui.Lab_CardDef = Text(ui.gameObject, "Def");
				MessageButton(box, "Ok", ui.gameObject, "OnClick_ok");
				Resources.Register("AlertPrefab/Pro_ComfirmBox", Resources.AsPrefab(box));
			}
			if (Resources.Load("AlertPrefab/FeaturesOpen/FeaturesOpenPanel") == null)
			{
				GameObject window = new GameObject("FeaturesOpenPanel");
				FeaturesOpenActivity open = window.AddComponent<FeaturesOpenActivity>();
				open.itemsLayer = Child(window, "Items").transform;
				open.verticalInterval = 90;
				MessageButton(window, "Return", window, "OnReturn");
				GameObject item = new GameObject("FeatureItem");
				item.AddComponent<BoxCollider>();
				FeatureItem f = item.AddComponent<FeatureItem>();
				f.icon = Sprite(item, "Icon").GetComponent<UISprite>();
				// The atlas is made with zero frames and then filled, so it holds exactly the
				// prompt's icon names. extendAtlas is the same instance.
				f.icon.atlas = FrameAtlas(item, "FeatureIcons", 0);
				foreach (string icon in FeaturePrompt.iconNames) f.icon.atlas.spriteList.Add(new UIAtlas.Sprite { name = icon });
				f.extendAtlas = f.icon.atlas;
				f.desp = Text(item, "Desc");
				open.itemPrefab = Resources.AsPrefab(item);
				Resources.Register("AlertPrefab/FeaturesOpen/FeaturesOpenPanel", Resources.AsPrefab(window));
			}
			if (Resources.Load("AlertPrefab/Pro_PlayerBasicInfo") == null)
			{
				GameObject basic = new GameObject("Pro_PlayerBasicInfo");
				basic.AddComponent<UIPanel>();
				Resources.Register("AlertPrefab/Pro_PlayerBasicInfo", Resources.AsPrefab(basic));
			}
			if (Resources.Load("GuanqiaOhter/unlockEf_small_prefab") == null)
			{
				GameObject glow = new GameObject("unlockEf_small_prefab");
				glow.AddComponent<UISprite>();
				glow.AddComponent<unlockEf_small>();
				Resources.Register("GuanqiaOhter/unlockEf_small_prefab", Resources.AsPrefab(glow));
			}
		}
	}
}
