/*
 * Fills a reward dialog with the card image, experience and silver from the current fight result
 * in FightingDB when it is shown as an alert. F_Set_Pic_Exp_Gold can also be called directly with
 * explicit values.
 */
using UnityEngine;

//战斗奖励（得到卡牌）：显示奖励的卡牌图、经验和银两
public class PriReward_Fight_Lable : IAlertBase {
	
	public GameObject Pic_Card;		//奖励的卡牌图
	public UILabel Lable_Exp;
	public UILabel Lable_Gold;
	
	//默认显示这场战斗的结果（如 Pro_CG_UnhavePic）
	public override bool F_ShowAlert(string par)
	{
		FightingDB m_FightingDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FightingDB;
		F_Set_Pic_Exp_Gold(m_FightingDB.F_getResult_CNumber(), m_FightingDB.F_getResult_getExp(), m_FightingDB.F_getResult_getGold());
		return true;
	}
	
	public void F_Set_Pic_Exp_Gold(int n_CardId, int n_Exp, int n_Gold)
	{
		// A card id of 0 or below leaves the image unchanged. Experience and gold get a leading
		// plus, e.g. 50 becomes "+50".
		if(Pic_Card != null && n_CardId > 0)
		{
			AtlasManager m_AtlasMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
			m_AtlasMgr.F_ChangeCardAtlas(Pic_Card, m_AtlasMgr.GetPicPathByCardId(n_CardId), AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
		}
		if(Lable_Exp != null)
		{
			Lable_Exp.text = "+" + n_Exp;
		}
		if(Lable_Gold != null)
		{
			Lable_Gold.text = "+" + n_Gold;
		}
	}
}
