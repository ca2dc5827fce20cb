/*
 * Opens the card gallery of a logged-in player and checks its collected and total counts, its
 * pages of 12 cards, its tabs and a card's detail window. Open waits until the server's counts and
 * the role card 60127 have arrived. Tap waits two frames instead of settling. Page reads the cards
 * on the list page shown. Collected treats a card as owned when all of its masks are disabled.
 */
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The card gallery (图鉴): counts, pages of cards with the collected ones unmasked, tabs, a card's detail.</summary>
	[Collection("game")]
	public class GalleryTests
	{
		/// <summary>Opens the gallery as the bottom bar's gallery button does, and waits for the server's counts.</summary>
		static TuJianView Open(GameHost.Game game)
		{
			// The false argument is passed on to F_ChangeStats with the gallery panel type.
			game.DB.F_ChangeStats(UnderBarNew_BtnMgr.showBtn_type.Tujian, false);
			TuJianView view = null;
			Assert.True(game.RunUntil(() =>
			{
				view = Object.FindObjectOfType<TuJianView>();
				// Waits until "0/0" has given way to the counts from the server and card 60127 is
				// recorded as held.
				return view != null && view.chosePanel.humNum.text != "0/0" && game.DB.m_GalleryDB.F_IsCardHaved(60127);
			}));
			return view;
		}

		static void Tap(GameHost.Game game, GameObject button)
		{
			GameHost.Game.Click(button);
			// Two frames let the tapped panel redraw before it is read.
			game.Frames(2);
		}

		static TuJianInfoMgr[] Page(TuJianView view) { return view.viewPanel.ListManager.GetComponentsInChildren<TuJianInfoMgr>(); }

		/// <summary>
		/// All is true on an empty mask array, so a card without masks counts as collected.
		/// </summary>
		static bool Collected(TuJianInfoMgr card) { return card.infoMask.All(m => !m.enabled); }

		/// <summary>
		/// The sprite name ends in "_Dis" while the button is disabled.
		/// </summary>
		static string NextSprite(TuJianView view) { return view.viewPanel.ListManager.Pre_NextBtn.GetComponent<UIFilledSprite>().spriteName; }

		static string PageLabel(TuJianView view) { return view.viewPanel.ListManager.Pre_PageLabel.GetComponent<UILabel>().text; }

		/// <summary>The world's cards of a kind (generalDB's type: 1 人, 2 仙, ...).</summary>
		static CardConfig[] Kind(int race) { return GameWorld.CardConfigs.Values.Where(c => c.Race == race).ToArray(); }

		[Fact]
		public void GalleryShowsTheCountsPagesThroughTheCardsAndOpensOne()
		{
			using (GameHost.Game game = GameHost.Game.LoggedIn())
			{
				Player me = game.Server.World.Find("hero2026");
				game.Server.World.NewEquipment(me, 70001);	// 青锋剑
				game.Server.World.NewEquipment(me, 70002);	// 玄铁甲
				TuJianView view = Open(game);
				// Only the role card is held, against every configured card; both new equipment
				// pieces count, and no skills do.
				Assert.Equal("1/" + GameWorld.CardConfigs.Count, view.chosePanel.humNum.text);
				Assert.Equal("2/" + GameWorld.EquipmentConfigs.Count, view.chosePanel.equNum.text);
				Assert.Equal("0/" + GameWorld.GallerySkillConfigs.Count, view.chosePanel.skillNum.text);

				// the 人 tab: two pages, none of them collected
				Tap(game, view.chosePanel.transform.Find("Human").gameObject);
				TuJianInfoMgr[] page = Page(view);
				// The 人 tab shows 12 cards a page, so with N 人 cards page 2 shows N-12; the "1/2"
				// label puts N between 13 and 24.
				Assert.Equal(12, page.Length);
				Assert.DoesNotContain(page, Collected);
				Assert.Equal("1/2", PageLabel(view));
				Tap(game, view.viewPanel.ListManager.Pre_NextBtn);
				Assert.Equal(Kind(1).Length - 12, Page(view).Length);
				Assert.Equal("2/2", PageLabel(view));
				// On the last page the next button shows its disabled sprite.
				Assert.Equal("NextBtnSpr_Dis", NextSprite(view));

				// the 仙 tab holds the role card, the only one collected, and opens it
				Tap(game, view.viewPanel.TabManager.GetComponentsInChildren<TuJianTabBtn>()[1].gameObject);
				TuJianInfoMgr mine = Page(view).Single(Collected);
				Assert.Equal("逍遥剑仙", mine.infoName.text);
				Tap(game, mine.gameObject);
				CardInfo_DetailDescManager detail = Object.FindObjectOfType<CardInfo_DetailDescManager>();
				Assert.Equal("逍遥剑仙", detail.m_CardDetailObj.GetComponent<CardDetailManager>().n_InfoPanelManager.n_CardNameLable.text);
				CardDetail_MonsterDetailPanelManager story = detail.m_MonsterDetailPanelObj.GetComponent<CardDetail_MonsterDetailPanelManager>();
				Assert.Equal(GameWorld.CardConfigs[60127].Desc, story.n_SimpleDescriptionLable.text);
				Assert.Contains(GameWorld.SkillConfigs[1001].Desc, story.n_SkillDescriptionLable.text);
				// The detail window's right button closes it.
				Tap(game, detail.m_rightBtnObj);
				Assert.Null(Object.FindObjectOfType<CardInfo_DetailDescManager>());

				Tap(game, view.switchPanel.transform.Find("Back").gameObject);
				Tap(game, view.chosePanel.transform.Find("Equ").gameObject);
				page = Page(view);
				// The equipment tab lists only equipment of type 11, all on one page.
				Assert.Equal(GameWorld.EquipmentConfigs.Values.Count(e => e.Type == 11), page.Length);
				Assert.Equal(new[] { "青锋剑" }, page.Where(Collected).Select(c => c.infoName.text));
				Assert.Equal("NextBtnSpr_Dis", NextSprite(view));
				Tap(game, page[0].gameObject);
				detail = Object.FindObjectOfType<CardInfo_DetailDescManager>();
				Assert.Equal("青锋剑", detail.m_NormalDetailPanelObj.GetComponent<CardDetail_NormalDetailPanelManager>().n_CardNameLable.text);
			}
		}

		[Fact]
		public void PagesGoBackAndEachTabListsItsOwnKindOfCard()
		{
			using (GameHost.Game game = GameHost.Game.LoggedIn())
			{
				TuJianView view = Open(game);
				Tap(game, view.chosePanel.transform.Find("Human").gameObject);
				TuJianListPanelMgr pages = view.viewPanel.ListManager;
				Tap(game, pages.Pre_NextBtn);
				// A second next on the last page stays at 2/2.
				Tap(game, pages.Pre_NextBtn);
				Assert.Equal("2/2", PageLabel(view));
				Tap(game, pages.Pre_LastBtn);
				Assert.Equal(12, Page(view).Length);
				Assert.Equal("1/2", PageLabel(view));
				Assert.Equal("NextBtnSpr", NextSprite(view));
				// On page 1 next is enabled and the back button shows the disabled sprite.
				Assert.Equal("NextBtnSpr_Dis", pages.Pre_LastBtn.GetComponent<UIFilledSprite>().spriteName);

				TuJianTabBtn[] tabs = view.viewPanel.TabManager.GetComponentsInChildren<TuJianTabBtn>();
				Assert.Equal(4, tabs.Length);
				Tap(game, tabs[1].gameObject);
				// Names are compared sorted, so the page's order does not matter.
				Assert.Equal(Kind(2).Select(c => c.Name).OrderBy(n => n), Page(view).Select(c => c.infoName.text).OrderBy(n => n));
				Assert.Equal("Tujian_XT_02_xian2", tabs[1].BtnBackImg.spriteName);

				Tap(game, view.switchPanel.transform.Find("Back").gameObject);
				Tap(game, view.chosePanel.transform.Find("Skill").gameObject);
				// The skill view has two tabs and only the one card "神将之力".
				Assert.Equal(2, view.viewPanel.TabManager.GetComponentsInChildren<TuJianTabBtn>().Length);
				Assert.Equal("神将之力", Page(view).Single().infoName.text);
			}
		}
	}
}
