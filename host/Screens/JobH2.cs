// The start of the game: the card gallery (allPanel/TujianPanel, opened from the home scene)
// with the card detail alert that it opens (AlertPrefab/CardInfo_DetailDesc), and the scenes
// of the new-player guide that the login sends a new player to (FirstPowerUpFight, the first
// fight; FirstFormation, the first formation). Art is blank: sprites and labels are empty
// widgets; the few atlases the scripts measure hold named sprites with a size.
using UnityEngine;
using Step = BeginnerGuideDataType.BeginnerGuideStep;

namespace GameHost
{
	public sealed partial class Game
	{
		/// <summary>Small builders of this file's widgets.</summary>
		static class JobH2Kit
		{
			public static T Widget<T>(GameObject parent, string name) where T : Component
			{
				return Child(parent, name).AddComponent<T>();
			}

			public static UILabel Text(GameObject parent, string name) { return Label(parent, name).GetComponent<UILabel>(); }

			/// <summary>A button whose click sends a message to a target (UIButtonMessage, as the prefab sets it).</summary>
			public static GameObject Send(GameObject parent, string name, GameObject target, string function)
			{
				return MessageButton(parent, name, target, function);
			}

			/// <summary>A button that handles its own click (the component that has OnClick).</summary>
			public static GameObject Tap<T>(GameObject parent, string name, out T handler) where T : Component
			{
				GameObject b = Child(parent, name);
				b.AddComponent<BoxCollider>();
				handler = b.AddComponent<T>();
				return b;
			}

			/// <summary>The root of a prefab being built: inactive, so that its scripts wake only in the copies that the game makes.</summary>
			public static GameObject Asset(string name)
			{
				GameObject go = new GameObject(name);
				go.SetActive(false);
				return go;
			}

			/// <summary>Makes the tree built under Asset a prefab, active as the editor saves it.</summary>
			public static GameObject Prefab(GameObject root)
			{
				Resources.AsPrefab(root);
				root.SetActive(true);
				return root;
			}

			/// <summary>An atlas asset whose sprites have the names and the size given.</summary>
			public static UIAtlas Atlas(string name, float width, float height, params string[] sprites)
			{
				GameObject go = Asset(name);
				UIAtlas atlas = go.AddComponent<UIAtlas>();
				foreach (string s in sprites) atlas.spriteList.Add(new UIAtlas.Sprite { name = s, outer = new Rect(0f, 0f, width, height) });
				Prefab(go);
				return atlas;
			}
		}

		//--------------------------------------------------------------- gallery
		/// <summary>The gallery panel that the bottom bar instantiates (UnderBarNew_BtnMgr, showBtn_type.Tujian).</summary>
		void Resource_JobH2Gallery()
		{
			GameObject root = JobH2Kit.Asset("TujianPanel");
			root.AddComponent<UIPanel>();
			TuJianView view = root.AddComponent<TuJianView>();
			// The page size (Tujian_count) comes from Adaptation, which the game's scene root holds; the host's home scene has none.
			root.AddComponent<Adaptation>();

			GameObject chose = Child(root, "ChosePanel");
			TuJianchoseMgr choseMgr = chose.AddComponent<TuJianchoseMgr>();
			choseMgr.title = JobH2Kit.Text(chose, "Title");
			choseMgr.humNum = JobH2Kit.Text(chose, "HumNum");
			choseMgr.equNum = JobH2Kit.Text(chose, "EquNum");
			choseMgr.skillNum = JobH2Kit.Text(chose, "SkillNum");
			choseMgr.GameShotImg = JobH2Kit.Widget<UIFilledSprite>(chose, "GameShot");
			choseMgr.ViewMgr = view;
			foreach (string kind in new[] { "Human", "Equ", "Skill", "Close" }) JobH2Kit.Send(chose, kind, chose, "OnClick" + kind);

			GameObject list = Child(root, "ViewPanel");
			TuJianListMgr listMgr = list.AddComponent<TuJianListMgr>();
			TuJianTabMgr tabs = Child(list, "TabPanel").AddComponent<TuJianTabMgr>();
			tabs.Btn_pre = TabButtonPrefab();
			tabs.ListMgr = listMgr;
			GameObject infos = Panel(list, "InfoListPanel(TuJian)");
			infos.AddComponent<UIDraggablePanel>();
			TuJianListPanelMgr pages = infos.AddComponent<TuJianListPanelMgr>();
			pages.Pre_Info = InfoItemPrefab();
			GameObject more = JobH2Kit.Asset("MoreBtn");
			more.AddComponent<BoxCollider>();
			more.AddComponent<UIButtonMessage>().functionName = "AddMoreInfo";
			pages.Pre_MoreBtn = JobH2Kit.Prefab(more);
			pages.Pre_LastBtn = JobH2Kit.Send(list, "LastBtn", infos, "LastPage_OnClick");
			pages.Pre_LastBtn.AddComponent<UIFilledSprite>();
			pages.Pre_NextBtn = JobH2Kit.Send(list, "NextBtn", infos, "NextPage_OnClick");
			pages.Pre_NextBtn.AddComponent<UIFilledSprite>();
			pages.Pre_PageLabel = Label(list, "PageLabel");
			listMgr.TabManager = tabs;
			listMgr.ListManager = pages;

			GameObject switcher = Child(root, "SwitchPanel");
			JobH2Kit.Send(switcher, "Back", root, "OnClickChooseBtn");

			view.chosePanel = choseMgr;
			view.viewPanel = listMgr;
			view.switchPanel = switcher;
			list.SetActive(false);
			switcher.SetActive(false);
			Resources.Register("allPanel/TujianPanel", JobH2Kit.Prefab(root));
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
			UIAtlas atlas = JobH2Kit.Atlas("TujianAtlas", 140f, 60f, sprites);
			GameObject tab = JobH2Kit.Asset("TabBtn");
			tab.AddComponent<UIPanel>();
			tab.AddComponent<BoxCollider>();
			UISprite back = JobH2Kit.Widget<UISprite>(tab, "Back");
			back.atlas = atlas;
			tab.AddComponent<TuJianTabBtn>().BtnBackImg = back;
			return JobH2Kit.Prefab(tab);
		}

		/// <summary>One card of the gallery's page: head, name, and the mask over what is not collected.</summary>
		static GameObject InfoItemPrefab()
		{
			GameObject item = JobH2Kit.Asset("TuJianInfo");
			item.AddComponent<UIPanel>();
			item.AddComponent<BoxCollider>();
			TuJianInfoMgr info = item.AddComponent<TuJianInfoMgr>();
			info.infoHead = JobH2Kit.Widget<UIFilledSprite>(item, "Head");
			info.infoName = JobH2Kit.Text(item, "Name");
			info.infoMask = new[] { JobH2Kit.Widget<UIFilledSprite>(item, "Mask"), JobH2Kit.Widget<UIFilledSprite>(item, "MaskLock") };

			GameObject skill = JobH2Kit.Asset("TuJianSkillInfo");
			TuJianSkillInfo skillInfo = skill.AddComponent<TuJianSkillInfo>();
			skillInfo.skillName = JobH2Kit.Text(skill, "Name");
			skillInfo.skillDesc = JobH2Kit.Text(skill, "Desc");
			skillInfo.skillPic = JobH2Kit.Widget<UIFilledSprite>(skill, "Pic");
			JobH2Kit.Send(skill, "Close", skill, "OnClick_Close");
			info.Pre_SkillInfo = JobH2Kit.Prefab(skill);
			return JobH2Kit.Prefab(item);
		}

		/// <summary>The card detail alert (AlertMgr's DetailDesc): the card's face and either its story and skills or an item's text.</summary>
		void Resource_JobH2CardDetail()
		{
			GameObject root = JobH2Kit.Asset("CardInfo_DetailDesc");
			CardInfo_DetailDescManager m = root.AddComponent<CardInfo_DetailDescManager>();

			m.m_CardDetailObj = Child(root, "CardDetail");
			CardDetailManager detail = m.m_CardDetailObj.AddComponent<CardDetailManager>();
			GameObject face = Child(m.m_CardDetailObj, "InfoPanel");
			face.tag = "CardDetailInfoPanel";
			CardDetail_InfoPanelManager f = face.AddComponent<CardDetail_InfoPanelManager>();
			f.n_CardNameLable = JobH2Kit.Text(face, "Name");
			f.n_CardLevelLable = JobH2Kit.Text(face, "Level");
			f.n_CardATKTitleIco = JobH2Kit.Widget<UISprite>(face, "ATKTitleIco");
			f.n_CardDEFTitleIco = JobH2Kit.Widget<UISprite>(face, "DEFTitleIco");
			f.n_CardATKTitleLable = JobH2Kit.Text(face, "ATKTitle");
			f.n_CardDEFTitleLable = JobH2Kit.Text(face, "DEFTitle");
			f.n_CardATKLable = JobH2Kit.Text(face, "ATK");
			f.n_CardDEFLable = JobH2Kit.Text(face, "DEF");
			f.n_CardJOBTitleIco = JobH2Kit.Widget<UISprite>(face, "JOBTitleIco");
			f.n_CardHPTitleIco = JobH2Kit.Widget<UISprite>(face, "HPTitleIco");
			f.n_CardJOBLabel = JobH2Kit.Text(face, "JOB");
			f.n_CardHPLabel = JobH2Kit.Text(face, "HP");
			f.n_CardImageSprite = JobH2Kit.Widget<UISprite>(Child(face, "ImageFrame"), "Image");
			f.n_CardBoxStyleSprite = JobH2Kit.Widget<UISprite>(face, "BoxStyle");
			f.n_CardPropertySprite = JobH2Kit.Widget<UISprite>(face, "Property");
			f.n_CardBGSprite = JobH2Kit.Widget<UISprite>(face, "BG");
			f.n_CardExpSprite = JobH2Kit.Widget<UIFilledSprite>(face, "Exp");
			f.n_StarSpriteArr = new UISprite[5];
			for (int i = 0; i < 5; i++) f.n_StarSpriteArr[i] = JobH2Kit.Widget<UISprite>(face, "Star" + i);
			detail.n_InfoPanelManager = f;

			m.m_MonsterDetailPanelObj = Child(root, "MonsterDetailPanel");
			CardDetail_MonsterDetailPanelManager human = m.m_MonsterDetailPanelObj.AddComponent<CardDetail_MonsterDetailPanelManager>();
			human.n_MonsterDetailPanel = Child(m.m_MonsterDetailPanelObj, "More");
			human.n_CardNameLable = JobH2Kit.Text(m.m_MonsterDetailPanelObj, "Name");
			human.n_SimpleDescriptionLable = JobH2Kit.Text(m.m_MonsterDetailPanelObj, "Description");
			human.n_SkillDescriptionLable = JobH2Kit.Text(m.m_MonsterDetailPanelObj, "Skills");
			human.n_BattleSkillDescriptionLable = JobH2Kit.Text(m.m_MonsterDetailPanelObj, "BattleSkills");

			m.m_NormalDetailPanelObj = Child(root, "NormalDetailPanel");
			CardDetail_NormalDetailPanelManager item = m.m_NormalDetailPanelObj.AddComponent<CardDetail_NormalDetailPanelManager>();
			item.n_CardDetailNormalDetail = Child(m.m_NormalDetailPanelObj, "More");
			item.n_CardNameLable = JobH2Kit.Text(m.m_NormalDetailPanelObj, "Name");
			item.n_SimpleDescriptionLable = JobH2Kit.Text(m.m_NormalDetailPanelObj, "Description");

			m.m_LeftBtnObj = JobH2Kit.Send(root, "LeftBtn", root, "");
			m.m_MidBtnObj = JobH2Kit.Send(root, "MidBtn", root, "");
			m.m_rightBtnObj = JobH2Kit.Send(root, "RightBtn", root, "");
			m.m_LeftBtnLableObj = Label(m.m_LeftBtnObj, "Label");
			m.m_MidBtnLableObj = Label(m.m_MidBtnObj, "Label");
			m.m_RightBtnLableObj = Label(m.m_rightBtnObj, "Label");
			m.nArrowObj_left = Child(root, "ArrowLeft");
			m.nArrowObj_right = Child(root, "ArrowRight");
			Resources.Register("AlertPrefab/CardInfo_DetailDesc", JobH2Kit.Prefab(root));
		}
	}
}
