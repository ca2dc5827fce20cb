/*
 * Drives the game's login flow and checks both sides of it. Each test creates a GameHost.Game and
 * may first seed the server's World with accounts, players or an app version. It then advances
 * frames until a panel appears, types and clicks into that panel, and compares what the client
 * shows or stores against the server's World. AppUpdatePrompt brings up the update prompt. Remade
 * drops config tables and replays the create, receive, reset and load steps on one config.
 */
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The game keeps its state in statics (the engine's object tree), so its tests run one at a time.</summary>
	[CollectionDefinition("game", DisableParallelization = true)]
	public class GameCollection { }

	[Collection("game")]
	public class LoginTests
	{
		[Fact]
		public void NewAccountRegistersLogsInAndGetsItsPlayerInfo()
		{
			// The using block disposes the game when the test ends, even when an assert fails
			// first.
			using (GameHost.Game game = new GameHost.Game())
			{
				Assert.True(game.ReachLoginScreens());
				Assert.True(game.SignUp("hero2026", "secret88"));
				// EnterFirstServer's outcome is not checked directly; EnterGame must report
				// success and the loaded level must be XianFu_XT.
				game.EnterFirstServer();
				Assert.True(game.EnterGame());
				Assert.Equal("XianFu_XT", Application.loadedLevelName);
				// Settle is called before any reads from the client database that follow.
				game.Settle();
				Assert.Equal(1, game.DB.m_PlayerDB.F_getPlayerLv());
				Assert.Equal(1000, game.DB.m_PlayerDB.F_getPlayerGold());
				// The server account must now hold a role, and the client's login record must
				// carry the same nickname as the server's account.
				Assert.True(game.Server.World.Find("hero2026").HasRole);
				Assert.Equal(game.Server.World.Find("hero2026").Nickname, game.DB.m_LoginDB.F_GetLoginValue().m_strName);
			}
		}

		[Fact]
		public void WrongPasswordShowsTheRefusalAndDoesNotLogIn()
		{
			using (GameHost.Game game = new GameHost.Game())
			{
				// The account exists on the server before the login screens appear, so only the
				// password "wrong123" against "secret88" can cause the refusal.
				game.Server.World.AddAccount("hero2026", "secret88");
				Assert.True(game.ReachLoginScreens());
				Assert.False(game.LogIn("hero2026", "wrong123"));
				// The tip must equal entry 27 of the resource pack strings, and the server
				// selection panel stays inactive because the login did not go through.
				Assert.Equal(GameServerStandIn.ResourcePack.Strings[27], GameHost.Game.TipText());
				Assert.False(game.Panels.SelectServiceUI.activeInHierarchy);
			}
		}

		[Fact]
		public void RegisteringWithTwoDifferentPasswordsShowsTheMismatchAndRegistersNothing()
		{
			using (GameHost.Game game = new GameHost.Game())
			{
				Assert.True(game.ReachLoginScreens());
				game.OpenLoginPanel();
				// The button is found by its child name "Register"; if no child has that name,
				// Find returns null and reading .gameObject throws.
				GameHost.Game.Click(game.Panels.LoginUI.transform.Find("Register").gameObject);
				Assert.True(game.RunUntil(() => GameHost.Game.Shown(game.Panels.RegisterUI)));
				// Two more frames pass after the panel shows, before its BoxPanelManager is looked
				// up and its fields are typed into.
				game.Frames(2);
				BoxPanelManager box = game.Panels.RegisterUI.GetComponentInChildren<BoxPanelManager>();
				GameHost.Game.Type(box.n_InputEmail, "lingyun88");
				GameHost.Game.Type(box.n_InputPassWord1, "secret88");
				// The two passwords differ only in the last digit ("secret88" and "secret89").
				GameHost.Game.Type(box.n_InputPassWord2, "secret89");
				GameHost.Game.Click(game.RegisterButton);
				Assert.Equal(GameServerStandIn.ResourcePack.Strings[14], GameHost.Game.TipText());
				// Find returns null for an account the server never registered, which shows the
				// mismatch stopped the request.
				Assert.Null(game.Server.World.Find("lingyun88"));
			}
		}

		[Fact]
		public void ARoleNameTypedIsCheckedWhenEnteredAndTaken()
		{
			using (GameHost.Game game = new GameHost.Game())
			{
				game.Server.World.AddPlayer("baihu2025", "白虎");
				// An empty nickname with NicknameSet false is what makes the name prompt CMMsgUI
				// appear after entering the server.
				game.Server.World.AddPlayer("lingyun88", "").NicknameSet = false;
				Assert.True(game.ReachLoginScreens());
				Assert.True(game.LogIn("lingyun88", "pwlingyun88"));
				game.EnterFirstServer();
				Assert.True(game.RunUntil(() => GameHost.Game.Shown(game.Panels.CMMsgUI)));
				game.Frames(2);
				GameObject name = game.Panels.CMMsgUI.GetComponentInChildren<CMMsgBoxPanelManager>().n_InputName;
				GameHost.Game.Type(name, "白虎");
				// "白虎" is already held by baihu2025, so the tip must be string 16 from the client
				// database and input status 0 must stay false.
				GameHost.Game.Submit(name);
				Assert.Equal(game.DB.F_GetStrById(16), GameHost.Game.TipText());
				Assert.False(game.Panels.CMMsgUI.GetComponent<CMMsgUIManager>().F_GetInputStatus()[0]);

				// A free name is then submitted and confirmed; the game must load XianFu_XT, and
				// the server account and the client login record must both hold "云中君".
				GameHost.Game.Type(name, "云中君");
				GameHost.Game.Submit(name);
				GameHost.Game.Click(game.Panels.CMMsgUI.transform.Find("Confirm").gameObject);
				Assert.True(game.RunUntil(() => Application.loadedLevelName == "XianFu_XT"));
				Assert.Equal("云中君", game.Server.World.Find("lingyun88").Nickname);
				Assert.Equal("云中君", game.DB.m_LoginDB.F_GetLoginValue().m_strName);
			}
		}

		/// <summary>The resource check with a newer app on the server: its update prompt (Login/UpdatePanel_prefab).</summary>
		static UpdatePanelSP AppUpdatePrompt(GameHost.Game game, string version)
		{
			// The version is set before RunUntil advances the game, so the resource check sees the
			// newer app.
			game.Server.World.AppVersion = version;
			UpdatePanelSP prompt = null;
			// The assignment inside the lambda keeps the prompt found; if it never appears,
			// RunUntil reports false and the assert fails.
			Assert.True(game.RunUntil(() => (prompt = Object.FindObjectOfType<UpdatePanelSP>()) != null));
			game.Frames(2);
			// The cancel button must be active, so the player is offered the choice to put the
			// update off.
			Assert.True(prompt.n_button_Canel.activeSelf);
			return prompt;
		}

		[Fact]
		public void ANewerAppAsksForTheUpdateWhichOpensTheStoreOrIsPutOff()
		{
			using (GameHost.Game game = new GameHost.Game())
			{
				GameHost.Game.Click(AppUpdatePrompt(game, "1.1").n_button_OK);
				// Pressing OK must open exactly one URL, recorded in Application.OpenedUrls.
				Assert.Equal(new[] { "itms-apps://itunes.apple.com/cn/app/sou-shen-lu-q-ban-shui-mo/idAPP_STORE_ID?mt=8" }, Application.OpenedUrls);
			}
			using (GameHost.Game game = new GameHost.Game())
			{
				GameHost.Game.Click(AppUpdatePrompt(game, "1.0.1").n_button_Canel);	// a version of three parts is newer too
				Assert.True(game.ReachLoginScreens());
				// The list must be empty here, so it must not carry over the URL the first game
				// opened.
				Assert.Empty(Application.OpenedUrls);
			}
		}

		/// <summary>A config table lost from the database: the game makes it again, takes the rows that the resource server sends, and loads them.</summary>
		[Fact]
		public void AConfigTableTheGameMakesAgainLoadsTheServersRows()
		{
			// LoggedIn supplies a game already past login, so its ConfigDB exists before any
			// tables are dropped.
			using (GameHost.Game game = GameHost.Game.LoggedIn())
			{
				ConfigDB config = game.DB.m_ConfigDB;
				// Each Remade call is followed by a lookup of an id taken from its XML, here card
				// 7 with pic JS_7.png.
				Remade(game, config.m_GeneralConfig, "<Data><card id='7' name='7' star='1' type='1' desc='7' pic='JS_7.png' maxAtk='9' minAtk='8' maxDef='9' minDef='8'"
					+ " growMaxAtk='1' growMinAtk='1' growMaxDef='1' growMinDef='1' skill_1='0' skill_2='0' skill_3='0' skill_4='0' skill_5='0' win='' fight='' lose='' group='0'/></Data>", "generalDB");
				Assert.Equal("JS_7.png", config.m_GeneralConfig.F_GetCardInfoById(7).pic);
				Remade(game, config.m_PropsConfig, "<Data><props id='8' name='8' type='1' val='2' desc='8' pic='DJ_8.png'/></Data>", "propsDB");
				Assert.Equal("DJ_8.png", config.m_PropsConfig.F_GetPropsInfoById(8).pic);
				Remade(game, config.m_EnemyInfo_ConfigDB, "<Data><EnemyInfo ID='9' Attact='5' Defense='4' CardId='7' MoveSpeed='2'/></Data>", "EnemyInfoDB");
				Assert.Equal(7, config.m_EnemyInfo_ConfigDB.F_getEnemyInfo_ByEnemyId(9).CardId);
				// This config spans three tables, and all of them are dropped. The XML gives
				// chapter bigId 1 and a child with ID 6, so GetAllChildObstacle(1)[6] must yield
				// rewardSliver 5.
				Remade(game, config.m_StoryObstacleConfigDB, "<Data><StoryObstacleData bigId='1' TabTitle='一' name='章' storyDesc='' obstacleNum='1' backImageFile='BG_1.png' boxItemList='0' monstList='1'"
					+ " difficulty='1' playerRank='1' isActivity='0' maxSkillType='0'/><childObstacleData ID='6' name='关' dialogueType='1' dialogue='-1' dialogueafter='-1' leveltype='0'"
					+ " refreshmonstinterval='1000' monstnumlist='1,1,1' bigID='1' monstlist='900001' dropgold='10' dropboxgoods='0' bossid='0' bossdropList='0' goldmonstdropgold='0'"
					+ " star2score='1' star3score='2' needmp='1' rewardSliver='5' rewardExperience='3'/></Data>", "StoryObstacleDB", "childObstacleDB", "dialogueDB");
				Assert.Equal(5, config.m_StoryObstacleConfigDB.GetAllChildObstacle(1)[6].m_rewardSliver);
				// the same for the tables of equipment, gallery skills, shards, skills and the shop
				Remade(game, config.m_WeaponConfig, "<Data><equ id='70009' name='1' star='1' type='1' desc='1' pic='ZB.png' maxAtk='1' minAtk='1' maxDef='1' minDef='1' growMaxAtk='1' growMinAtk='1'"
					+ " growMaxDef='1' growMinDef='1' addType='0' addVal='0' addGrow='0'/></Data>", "equDB");
				Assert.Equal("ZB.png", config.m_WeaponConfig.F_GetEquInfoById(70009).pic);
				Remade(game, config.m_TuJianConfig, "<Data><skill id='5' name='5' desc='5' type='0' pic='TJ.png'/></Data>", "TuJian");
				Assert.Equal("TJ.png", config.m_TuJianConfig.F_GetSkillInfo(5).pic);
				Remade(game, config.m_ShatterConfigDB, "<Data><Shatter id='4' faBaoId='70009' ShatterNameId='4' ShatterDicId='4' PicName='SP.png'/></Data>", "ShatterDB");
				Assert.Equal(70009, config.m_ShatterConfigDB.F_getShatterById(4).nFaBaoId);
				Remade(game, config.m_skillConfig, "<Data><skillData ID='3' NameID='3' DescriptionID='3' SkillType='1' SkillEffectType='1' Value='2' Count='1' Tag1ID='0' Tag2ID='0' Tag3ID='0' Tag4ID='0' Tag5ID='0'/></Data>", "SkillDB");
				Assert.Equal(3, config.m_skillConfig.F_GetSkillData(3).m_strNameID);
				Remade(game, config.m_ShopConfig, "<Data><StoreData cnumber='2' Count='1' NameID='2' DescriptionID='2' Price='10' PriceType='1' belongType='1' Off='1' Type='1' SaleType='1' itemName=''/></Data>", "ShopDB");
				Assert.Equal(10, config.m_ShopConfig.F_GetShopItemDataForBaseID(2).m_ShopItemPrice);
			}
		}

		/// <summary>As a config whose table is missing: the game creates it (ConfigDBBase.InitConfigDB), then updates it from the server (F_UpDateConfig) with the XML given.</summary>
		static void Remade(GameHost.Game game, ConfigDBBase config, string xml, params string[] tables)
		{
			// IF EXISTS keeps a table that is already missing from failing the command, and the
			// result is closed before the table is made again.
			foreach (string table in tables) game.DB.m_SQLBaseHandle.ExecuteQuery("DROP TABLE IF EXISTS " + table).Close();
			// The tables are created empty first, then F_RecvServerConfig writes the given XML
			// rows, and RestConfig and F_LoadConfig follow so that the lookups read those rows.
			config.F_CreateSqlTable();
			config.F_RecvServerConfig(xml);
			config.RestConfig();
			config.F_LoadConfig();
		}
	}
}
