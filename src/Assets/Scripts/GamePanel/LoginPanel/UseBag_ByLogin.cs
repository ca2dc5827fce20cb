/*
 * Reuses the base bag display for a login reward and, on close, decrements the reward count, hides
 * itself and returns OK.
 */
using UnityEngine;

//登录奖励抽中乾坤袋时，在登录奖励界面中显示获得的卡牌
public class UseBag_ByLogin : UseBag
{
	//参数：道具ID,卡牌ID,卡牌GID
	public void F_SetUseInfo(string nInfo)
	{
		F_SetUseInfo(nInfo, false);
	}

	//关闭：领取次数减1，关闭登录奖励界面
	protected override void F_Finish(AlertMgr.EM_AlertRetVal nRetVal, string nRetStr)
	{
		m_DBMgr.m_LoginDB.F_SetRewardTimes();
		gameObject.SetActiveRecursively(false);
		m_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
	}
}
