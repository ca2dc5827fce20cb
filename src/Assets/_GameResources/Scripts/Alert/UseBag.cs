/*
 * Shows cards received from using a bag item. The parameter string is
 * "propsId,cardIds,cardGids[,count]", with multiple cards separated by "|". Next cycles through
 * the cards. Detail returns Confirm with "cardId,gid" for the current card. Close returns forgo
 * for a luck draw and OK otherwise. All results pass through the virtual F_Finish, and
 * F_SetUseInfo must run first because it fetches the managers.
 */
using UnityEngine;

//使用乾坤袋（开袋、抽卡、关卡奖励）获得卡牌的界面
public class UseBag : MonoBehaviour
{
	public UILabel Lab_title;			//道具名称
	public UIFilledSprite CardImg;		//获得的卡牌原画
	public UILabel Lab_cardName;		//获得的卡牌名称
	public UILabel Lab_cardNum;			//获得的数量
	public UILabel Lab_cardIndex;		//多张卡牌时：当前第几张/共几张

	protected DBManager m_DBMgr;
	protected AlertMgr m_AlertMgr;

	private string[] m_cardIdArr;		//卡牌ID
	private string[] m_cardGIdArr;		//卡牌GID
	private int m_cardIndex = 0;		//当前显示的卡牌
	private bool m_isLuckPoke = false;	//是否抽卡（关闭时返回 forgo）

	//参数：道具ID,卡牌ID(多张以|分隔),卡牌GID(多张以|分隔)[,数量]
	public void F_SetUseInfo(string nInfo, bool isLuckPoke)
	{
		m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		m_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		m_isLuckPoke = isLuckPoke;

		string[] infoList = nInfo.Split(',');
		int propsId = int.Parse(infoList[0]);
		if (m_DBMgr.m_ConfigDB.m_PropsConfig.F_IsPropsId(propsId))
		{
			Lab_title.text = m_DBMgr.F_GetStrById(m_DBMgr.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(propsId).nameId);
		}
		m_cardIdArr = infoList[1].Split('|');
		// Without a GID field the card IDs double as GIDs.
		m_cardGIdArr = infoList.Length > 2 ? infoList[2].Split('|') : m_cardIdArr;
		// The count label uses field 3 when present, otherwise the number of cards; "5,101|102"
		// shows "2".
		Lab_cardNum.text = infoList.Length > 3 ? infoList[3] : m_cardIdArr.Length.ToString();
		m_cardIndex = 0;
		showCard();
	}

	//显示当前卡牌
	private void showCard()
	{
		// The card ID must parse as an int; the name label keeps its old text if the ID is neither
		// a general nor an equipment card.
		int cardId = int.Parse(m_cardIdArr[m_cardIndex]);
		if (m_DBMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(cardId))
		{
			Lab_cardName.text = m_DBMgr.F_GetStrById(m_DBMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(cardId).name);
		}
		else if (m_DBMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(cardId))
		{
			Lab_cardName.text = m_DBMgr.F_GetStrById(m_DBMgr.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(cardId).name);
		}
		Lab_cardIndex.text = (m_cardIndex + 1) + "/" + m_cardIdArr.Length;
		AtlasManager atlasMgr = m_DBMgr.GetComponent<AtlasManager>();
		atlasMgr.F_ChangeCardAtlas(CardImg.gameObject, atlasMgr.GetPicPathByCardId(cardId), AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite, false, false);
	}

	//下一张（多张卡牌时轮流显示）
	private void OnClick_next()
	{
		// Wraps around, so with 3 cards index 2 moves back to 0.
		m_cardIndex = (m_cardIndex + 1) % m_cardIdArr.Length;
		showCard();
	}

	//查看当前卡牌详细：返回 Confirm 与 “卡牌ID,卡牌GID”
	private void OnClick_detail()
	{
		// Falls back to the card ID when the GID list is shorter than the card list.
		string gId = m_cardIndex < m_cardGIdArr.Length ? m_cardGIdArr[m_cardIndex] : m_cardIdArr[m_cardIndex];
		F_Finish(AlertMgr.EM_AlertRetVal.Confirm, m_cardIdArr[m_cardIndex] + "," + gId);
	}

	//关闭：抽卡返回 forgo，其余返回 OK
	private void OnClick_close()
	{
		F_Finish(m_isLuckPoke ? AlertMgr.EM_AlertRetVal.forgo : AlertMgr.EM_AlertRetVal.OK, string.Empty);
	}

	//结束界面，向弹出框管理器返回
	protected virtual void F_Finish(AlertMgr.EM_AlertRetVal nRetVal, string nRetStr)
	{
		m_AlertMgr.F_SetAlertRetVal(nRetVal, nRetStr);
	}
}
