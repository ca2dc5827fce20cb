/*
 * Keeps a list of EventHandlers per event ID and passes each sent event to every handler in that
 * ID's list. Registering a handler twice has no effect, and unregistering an unknown pair does
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 事件管理: 把事件发给所有注册了它的 EventHandler
/// </summary>
public class EventManager : MonoBehaviour
{
	private Dictionary<EM_GAMEEVENT, List<EventHandler>> m_Handlers = new Dictionary<EM_GAMEEVENT, List<EventHandler>>();

	//-------------------------------------------------------------------
	public void F_RegisterEventHandle(EM_GAMEEVENT EventId, EventHandler nHandler)
	{
		List<EventHandler> tList;
		if (!m_Handlers.TryGetValue(EventId, out tList))
		{
			tList = new List<EventHandler>();
			m_Handlers.Add(EventId, tList);
		}
		if (!tList.Contains(nHandler)) tList.Add(nHandler);
	}

	//-------------------------------------------------------------------
	public void F_UnregisterEventHandle(EM_GAMEEVENT EventId, EventHandler nHandler)
	{
		List<EventHandler> tList;
		if (m_Handlers.TryGetValue(EventId, out tList)) tList.Remove(nHandler);
	}

	//-------------------------------------------------------------------
	/// 发送事件 (已销毁的处理者不再收到)
	public void SendEvent(EM_GAMEEVENT EventId, object Parameter1 = null, object Parameter2 = null)
	{
		List<EventHandler> tList;
		if (!m_Handlers.TryGetValue(EventId, out tList)) return;
		// Unity's == reports destroyed components as null, so handlers destroyed since registering
		// are pruned before dispatch.
		tList.RemoveAll(h => h == null);
		// A snapshot is iterated, so handlers may register or unregister during dispatch without
		// breaking the loop.
		foreach (EventHandler tHandler in tList.ToArray())
		{
			tHandler.HandleEventMsg(EventId, Parameter1, Parameter2);
		}
	}
}
