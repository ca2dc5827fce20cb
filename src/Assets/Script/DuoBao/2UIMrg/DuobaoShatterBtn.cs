/*
 * Drives one fragment button in the left list. F_SetShatter looks up the fragment's treasure id,
 * owned count and picture through the DBManager object, and greys the picture when none are owned.
 * A click opens a detail alert, passing this object and the name F_AlertCallBack for the result.
 * On OK, the callback sends the snatch request with the stored fragment and treasure ids, then
 * switches DuoBaoAllView to the opponent-choice panel. Find_DB caches the DBManager lookup on
 * first use.
 */
using UnityEngine;

//左边碎片列表里的一个碎片按钮：显示碎片图和拥有数量；点击弹出碎片详情，详情里点“夺宝”去找拥有该碎片的对手
public class DuobaoShatterBtn : MonoBehaviour 
{
	public GameObject Pic;				//碎片图
	public UILabel CountLabel;			//拥有数量
	public GameObject Alert;			//打开着的碎片详情框（没打开时为 null）

	/// <summary>
	/// -1 means no fragment has been set yet; OnSend ignores clicks until F_SetShatter has run.
	/// </summary>
	private int nShatterId = -1;
	private int nFaBaoId = -1;
	private GameObject m_DBManager;		//数据管理器

	//--------------------------------------------------------
	// function	: 设置按钮对应的碎片，刷新图片和数量
	// interface: public
	// input	: int 碎片id
	// output	: void
	//--------------------------------------------------------	
	public void F_SetShatter(int _ShatterId)
	{
		Find_DB();
		nShatterId = _ShatterId;
		DBManager dbMgr = m_DBManager.GetComponent<DBManager>();
		nFaBaoId = dbMgr.m_ConfigDB.m_ShatterConfigDB.F_getFaBaoIdbyShatterId(nShatterId);

		int count = dbMgr.m_FightingDB.F_GetShatterCountByShatterId(nShatterId);
		if(CountLabel != null)
		{
			CountLabel.text = count.ToString();
		}
		if(Pic != null)
		{
			string picName = dbMgr.m_ConfigDB.m_ShatterConfigDB.F_getShatterPicPath(nShatterId);
			m_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(Pic, picName, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
			//没有的碎片变灰
			UISprite spr = Pic.GetComponent<UISprite>();
			if(spr != null)
			{
				// Full white when at least one is owned, otherwise a uniform 0.55 grey.
				spr.color = count > 0 ? new Color(1f,1f,1f) : new Color(0.55f,0.55f,0.55f);
			}
		}
	}

	void OnClick()
	{
		OnSend();
	}

	//弹出碎片详情（左键“夺宝”，右键“关闭”）
	void OnSend()
	{
		if(nShatterId < 0)
		{
			return;
		}
		// Comma-joined parameter string that carries the fragment id twice.
		Alert = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_ShowAlertWithReturn(
			AlertMgr.EM_AlertStyle.DetailDesc, nShatterId + "," + nShatterId + ",0,7", gameObject, "F_AlertCallBack");
	}

	//详情框关闭
	void F_AlertCallBack(AlertMgr.EM_AlertRetVal val)
	{
		Alert = null;
		// Alert is cleared for every result, but only OK goes on to the request.
		if(val != AlertMgr.EM_AlertRetVal.OK)
		{
			return;
		}
		//夺宝：请求拥有该碎片的对手，切到选择对手面板
		Find_DB();
		m_DBManager.GetComponent<DBManager>().m_FightingDB.SendNet_ForDuoBaoBtn(nShatterId, nFaBaoId);
		DuoBaoAllView allView = (DuoBaoAllView)FindObjectOfType(typeof(DuoBaoAllView));
		if(allView != null)
		{
			allView.F_setPanelShow(DuoBaoAllView.EM_PANEL.ChooseOpp);
		}
	}

	//查找数据管理器
	private void Find_DB()
	{
		if(m_DBManager == null)
		{
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
		}		
	}
}
