/*
 * Shows a pre-fight alert for a checkpoint and updates the background image, then removes the
 * alert when it closes. F_ShowFightBoss looks up the checkpoint for the current monster id and
 * creates one of two alert prefabs under this object, keeping a single instance in m_attackAlert.
 * AnimAlertClose and ClickSelectFriendBtn destroy that instance and switch the ChuangGuanView
 * layer. AnimAlertClose first refreshes checkpoint data and may then open a boss box alert. The
 * DBManager is found by tag the first time it is needed.
 */
using UnityEngine;

public class FightBossMgr : MonoBehaviour {
	
	public GameObject Pre_attackAlert;
	public GameObject Pre_MonsterAlert;
	public GameObject Pre_selectBox_Boss_S;
    public GameObject Pre_selectBox_Boss_B;
	
	public ChuangGuanView ViewChuangG;
	public UIFilledSprite Game_back;

	/// <summary>
	/// Holds at most one alert. The null check in F_ShowFightBoss blocks a second one, so resetting
	/// this to null after Destroy is what lets a later call create a new alert.
	/// </summary>
	private GameObject m_attackAlert;
	
	private DBManager m_DBMgr;

	
	
	public void F_ShowFightBoss(bool isAtk){
		safeUseDb();
		if(isAtk){
		if(m_attackAlert == null){
				int tmpMonsterId = m_DBMgr.m_checkDB.V_MonsterId;
			ClearanceConfigDB.CheckPoint tmpPoint = null;
			tmpPoint = m_DBMgr.m_ConfigDB.m_ClearanceConfig.F_GetPointById(tmpMonsterId);
			// A FreeBox of -1 picks the monster alert prefab; any other value picks the attack
			// alert.
			if(tmpPoint.FreeBox != -1)
				{
				m_attackAlert = (GameObject)Instantiate(Pre_attackAlert);
				m_attackAlert.name = "attackAlert";
				m_attackAlert.transform.parent = transform;
				m_attackAlert.transform.localPosition = new Vector3 (0f, 0f, -2f);
				m_attackAlert.transform.localScale = new Vector3 (1f, 1f, 1f);
				}
				else
				{
				m_attackAlert = (GameObject)Instantiate(Pre_MonsterAlert);
				m_attackAlert.name = "MonsterAlert";
				m_attackAlert.transform.parent = transform;
				m_attackAlert.transform.localPosition = new Vector3 (0f, 0f, -2f);
				m_attackAlert.transform.localScale = new Vector3 (1f, 1f, 1f);
				}
			}
	
		}
		// Runs whether or not isAtk is set, so the background changes even when no alert is
		// created.
		GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>().F_ChangeImageAtlas(Game_back.transform.gameObject,m_DBMgr.m_checkDB.F_GetPointImgName(),new Rect(0f,0f,640f,839f),AtlasManager.SpriteType.FilledSprite);
	}
	
	void AnimAlertClose(){
		m_DBMgr.m_checkDB.F_GetAtkPointInfo(m_DBMgr.F_GetGlobalVal(EM_GlobalKey.ChuangGuanFriend, string.Empty));
		m_DBMgr.m_checkDB.F_GetPointStyle(m_DBMgr.m_checkDB.V_ScenceId);

		ViewChuangG.ChangeLayer(ChuangGuanView.ChuangGuanPanelStyle.point);
		Destroy(m_attackAlert);
		m_attackAlert = null;

		// A result of 1 shows the S box prefab and 2 shows the B box prefab; any other value shows
		// neither.
		if(m_DBMgr.m_FightingDB.F_getResult_CheckPoint_IsBoss() == 1)
		{
			GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pre_selectBox_Boss_S,string.Empty,null ,string.Empty,string.Empty);	
		}else if(m_DBMgr.m_FightingDB.F_getResult_CheckPoint_IsBoss() == 2)
		{	
		    GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlert(Pre_selectBox_Boss_B,string.Empty,null ,string.Empty,string.Empty);		
		}
	}
	
	void ClickSelectFriendBtn()
	{
		Destroy(m_attackAlert);
		m_attackAlert = null;
		ViewChuangG.ChangeLayer(ChuangGuanView.ChuangGuanPanelStyle.friend);
	}
	void F_ShowFriendList()
	{
		ViewChuangG.ChangeLayer(ChuangGuanView.ChuangGuanPanelStyle.friend);
	}
	
	/// <summary>
	/// Looks up the DBManager by tag only while the field is null; later calls reuse the stored
	/// component.
	/// </summary>
	void safeUseDb(){
		if(m_DBMgr == null){
			m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}	
	}
}
