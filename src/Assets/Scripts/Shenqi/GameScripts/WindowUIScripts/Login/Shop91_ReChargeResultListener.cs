/*
 * Subscribes to the loginOut_91 event in Start. When it fires, HandleEventMsg asks PlayerDB to
 * request player info, and OnDestroy removes the subscription.
 */
using UnityEngine;
using System;

public class Shop91_ReChargeResultListener : EventHandler
{
    #region   系统函数
    // Use this for initialization
    void Start()
    {
        F_RegisterForEvent();
    }

    public override void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        Debug.Log("hoho");
        
        // Every other event ID received is ignored.
        if (EventId == EM_GAMEEVENT.loginOut_91)
        {
            m_DBMgr.m_PlayerDB.SendMsg_ForGetPlayerInfo();        
        }
    }

    void OnDestroy()
    {
        UnregisterNetEvent(EM_GAMEEVENT.loginOut_91);
    }
    #endregion

    #region  系统自定义函数
    void F_RegisterForEvent()
    {
        RegisterEventHandle(EM_GAMEEVENT.loginOut_91);
    }
    #endregion
}
