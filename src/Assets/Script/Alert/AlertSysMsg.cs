/*
 * Fills a list panel with the system messages held by the DBManager's message store, one
 * instantiated prefab each, stacked downward, under a title taken as string id 56. Messages of
 * type onlyText get no go-to target; others pass theirs on. Closing sets a player flag and returns
 * Cancel to AlertMgr.
 */
using UnityEngine;

public class AlertSysMsg : MonoBehaviour {

	public GameObject ListPanel;
	public GameObject LabTitle;
	public GameObject Pre_sysInfo;

	private AlertMgr m_alertObj;
	private MessageDB m_msgObj;
	private DBManager m_dbMgrObj;
	
	/// <summary>
	/// Top position for the next item; it starts at 270 and is never reset, so a second
	/// F_SetShowInfo call stacks below the first batch.
	/// </summary>
	private float m_endBottonY = 270;
	private float m_itemFreeH = 5;
	
	public void F_SetShowInfo(string par)
	{	
		InitObj();
		LabTitle.GetComponent<UILabel>().text = m_dbMgrObj.F_GetStrById(56);

		int SysMsgNum = m_msgObj.F_GetSysMsgCount();
		for(int i=0; i<SysMsgNum; ++i )
		{
			MessageDB.SysMsg msgTmp = m_msgObj.F_GetSysMsgByIndex(i);
			CreatNew(msgTmp,i);
		}
	}

	void InitObj()
	{
		m_alertObj 	= GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		m_dbMgrObj 	= GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		m_msgObj	= m_dbMgrObj.m_MsgDB;
	}

	void CreatNew(MessageDB.SysMsg msgTmp,int i)
	{
		GameObject info = (GameObject)Instantiate(Pre_sysInfo);
		info.name = "info_"+i;
		info.transform.parent = ListPanel.transform;

		if(msgTmp.type == MessageDB.EM_SysMsgStyle.onlyText)
		{
			info.GetComponent<MsgMgr>().F_ShowMsgInfo(msgTmp.title,msgTmp.txt,false,string.Empty);
		}
		else
		{
			info.GetComponent<MsgMgr>().F_ShowMsgInfo(msgTmp.title,msgTmp.txt,true,msgTmp.goTo);
		}
		float itemHight = info.GetComponent<MsgMgr>().F_GetItemH();
		info.transform.localScale = new Vector3(1,1,1);
		info.transform.localPosition = new Vector3(0,m_endBottonY,-1);
		// Example: an item 40 high placed at 270 puts the next one at 225.
		m_endBottonY -= (itemHight + m_itemFreeH);
	}

	void OnCloseBtnClose()
	{
		m_dbMgrObj.m_PlayerDB.F_setb_XianFuRef(true);
		m_alertObj.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel,string.Empty);
	}
}
