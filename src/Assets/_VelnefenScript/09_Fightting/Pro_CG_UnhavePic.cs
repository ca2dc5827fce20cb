/*
 * Shows experience and silver from the current fight result with a leading plus when opened as an
 * alert. Reports OK to AlertMgr when the confirm button is clicked.
 */
using UnityEngine;

//战斗结果（没得到卡牌）：显示得到的经验和银两，点确定关闭
public class Pro_CG_UnhavePic : IAlertBase {
	
	public UILabel Lable_Exp;
	public UILabel Lable_Gold;
	
	//默认显示这场战斗的结果
	public override bool F_ShowAlert(string par)
	{
		FightingDB m_FightingDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FightingDB;
		F_SetExpAndGold(m_FightingDB.F_getResult_getExp(), m_FightingDB.F_getResult_getGold());
		return true;
	}
	
	public void F_SetExpAndGold(int n_Exp, int n_Gold)
	{
		if(Lable_Exp != null)
		{
			Lable_Exp.text = "+" + n_Exp;
		}
		if(Lable_Gold != null)
		{
			Lable_Gold.text = "+" + n_Gold;
		}
	}
	
	void OnClickOK()
	{
		// This hands the OK value to AlertMgr; the script does not hide itself.
		GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK);
	}
}
