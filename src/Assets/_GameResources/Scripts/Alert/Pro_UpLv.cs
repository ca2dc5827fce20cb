/*
 * Shows the player's current level and HP and MP limits read from PlayerDB, and plays the level-up
 * sound if a sound manager exists. OK reports to AlertMgr, so F_init must run first.
 */
using UnityEngine;

//玩家升级界面：显示升级后的等级与体力、法力上限
public class Pro_UpLv : MonoBehaviour
{
	public UILabel Lab_lv;				//等级
	public UILabel Lab_hpMax;			//体力上限
	public UILabel Lab_mpMax;			//法力上限

	private AlertMgr m_AlertMgr;

	public void F_init()
	{
		m_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		PlayerDB playerDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_PlayerDB;
		Lab_lv.text = playerDB.F_getPlayerLv().ToString();
		Lab_hpMax.text = playerDB.F_getPlayerHpMax().ToString();
		Lab_mpMax.text = playerDB.F_getPlayerMpMax().ToString();
		if (GameSoundManager.getInstance() != null)
		{
			GameSoundManager.getInstance().F_PlayPlayerUpLV();
		}
	}

	//确定：关闭界面
	void OnClick_ok()
	{
		m_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
	}
}
