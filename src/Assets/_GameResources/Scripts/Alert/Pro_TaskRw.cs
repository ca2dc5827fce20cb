/*
 * Shows a task reward popup: experience, gold, cash, and up to three item icons with counts. OK
 * sends the claim request for the task and then reports OK to AlertMgr. Close reports Cancel only.
 * F_SetShowInfo must run first, because it fetches the managers and the task ID.
 */
using UnityEngine;

//任务完成奖励界面：显示经验、金币、元宝与奖励物品，确定后领取奖励
public class Pro_TaskRw : MonoBehaviour
{
	public UILabel Lab_exp;				//经验
	public UILabel Lab_gold;			//金币
	public UILabel Lab_cash;			//元宝
	public UIFilledSprite[] Img_Rw;		//奖励物品图片（最多3个）
	public UILabel[] Lab_RwNum;			//奖励物品数量

	private DBManager m_DBMgr;
	private AlertMgr m_AlertMgr;
	private int m_taskId;				//任务ID

	//参数：经验,金币,元宝,物品1ID,数量1,物品2ID,数量2,物品3ID,数量3,任务ID
	public void F_SetShowInfo(string par)
	{
		m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		m_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		AtlasManager atlasMgr = m_DBMgr.GetComponent<AtlasManager>();

		string[] paras = par.Split(',');
		Lab_exp.text = paras[0];
		Lab_gold.text = paras[1];
		Lab_cash.text = paras[2];
		for (int i = 0; i < Img_Rw.Length; ++i)
		{
			// Slot i reads its ID from field 3+2i and its count from 4+2i, so slot 1 uses fields 5
			// and 6; an ID of 0 hides both.
			int rwId = int.Parse(paras[3 + i * 2]);
			bool isHas = rwId > 0;			//没有奖励物品时ID为0
			Img_Rw[i].enabled = isHas;
			Lab_RwNum[i].enabled = isHas;
			if (isHas)
			{
				atlasMgr.F_ChangeCardAtlas(Img_Rw[i].gameObject, atlasMgr.GetPicPathByCardId(rwId), AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
				Lab_RwNum[i].text = "x" + paras[4 + i * 2];
			}
		}
		// The task ID is always read from field 9, whatever the length of Img_Rw.
		m_taskId = int.Parse(paras[9]);
	}

	//确定：领取奖励
	void OnClick_ok()
	{
		// The claim request goes out before the popup reports OK.
		m_DBMgr.m_TaskDB.F_SendMsg_ForGetTheRwById(m_taskId);
		m_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
	}

	//关闭
	void OnClick_close()
	{
		m_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel, string.Empty);
	}
}
