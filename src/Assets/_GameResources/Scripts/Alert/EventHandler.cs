/*
 * Base component for objects that receive game events. safeUseDB caches managers from the objects
 * tagged "DBManager", "NetManager" and "EventManager". It skips tags that are not found and only
 * fills fields that are still null, so calling it again later picks up managers that appeared
 * after Awake. Subclasses register for event IDs with EventManager and override HandleEventMsg to
 * receive them.
 */
using UnityEngine;

/// <summary>
/// 事件处理基类: 取得各管理器, 向 EventManager 注册要处理的事件
/// </summary>
public class EventHandler : MonoBehaviour
{
	protected DBManager m_DBMgr;
	protected NetManager m_NetMgr;
	protected EventManager m_EventMgr;
	protected AlertMgr m_AlertMgr;
	protected AtlasManager m_AtlasMgr;
	protected GameSoundManager m_SoundMgr;
	protected DelegateMgr m_DelegateMgr;

	void Awake()
	{
		safeUseDB();
	}

	//-------------------------------------------------------------------
	/// 取得各管理器 (已取得的不再查找)
	protected void safeUseDB()
	{
		GameObject tDB = GameObject.FindGameObjectWithTag("DBManager");
		GameObject tNet = GameObject.FindGameObjectWithTag("NetManager");
		GameObject tEvent = GameObject.FindGameObjectWithTag("EventManager");
		if (tDB != null)
		{
			if (m_DBMgr == null) m_DBMgr = tDB.GetComponent<DBManager>();
			if (m_AtlasMgr == null) m_AtlasMgr = tDB.GetComponent<AtlasManager>();
		}
		if (tNet != null)
		{
			if (m_NetMgr == null) m_NetMgr = tNet.GetComponent<NetManager>();
			if (m_SoundMgr == null) m_SoundMgr = tNet.GetComponent<GameSoundManager>();
			if (m_DelegateMgr == null) m_DelegateMgr = tNet.GetComponent<DelegateMgr>();
		}
		if (tEvent != null)
		{
			if (m_EventMgr == null) m_EventMgr = tEvent.GetComponent<EventManager>();
			if (m_AlertMgr == null) m_AlertMgr = tEvent.GetComponent<AlertMgr>();
		}
	}

	//-------------------------------------------------------------------
	protected void RegisterEventHandle(EM_GAMEEVENT EventId)
	{
		// Refreshes the cache first in case EventManager did not exist at Awake; if it still does
		// not, registration is skipped without error.
		safeUseDB();
		if (m_EventMgr != null) m_EventMgr.F_RegisterEventHandle(EventId, this);
	}

	//-------------------------------------------------------------------
	protected void UnregisterNetEvent(EM_GAMEEVENT EventId)
	{
		// Does not refresh the cache, so it relies on an earlier successful register.
		if (m_EventMgr != null) m_EventMgr.F_UnregisterEventHandle(EventId, this);
	}

	//-------------------------------------------------------------------
	public virtual void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
	{
	}
}
