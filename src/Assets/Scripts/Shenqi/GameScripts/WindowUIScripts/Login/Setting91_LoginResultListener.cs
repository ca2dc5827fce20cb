/*
 * Handles the loginOut_91 event by reading the result from the event's dictionary. Depending on
 * it, the handler either resets game data, logs out on the device and goes to the login scene, or
 * only hides the cover. The cover is shown as soon as the event arrives, and every path that stays
 * in the scene hides it again. Start registers for the event and OnDestroy unregisters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Setting91_LoginResultListener : EventHandler
{
    public GameObject n_CoverObject;      //网络请求时候遮盖物
    private DBManager n_DBManager;       // 本地数据库管理器

    #region   系统函数
    // Use this for initialization
    void Start()
    {
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }

        RegisterEventHandle(EM_GAMEEVENT.loginOut_91);
    }

    public override void HandleEventMsg(EM_GAMEEVENT EventId, object Parameter1, object Parameter2)
    {
        if (EventId == EM_GAMEEVENT.loginOut_91)
        {
            n_CoverObject.SetActiveRecursively(true);

            // Parameter1 must be a Dictionary<string, string>. Without a "result" key, the only
            // effect is hiding the cover.
            Dictionary<string, string> tmpDataDic = (Dictionary<string, string>)Parameter1;
            if (tmpDataDic.ContainsKey("result"))
            {
                if (tmpDataDic["result"].Equals("0"))    //用户退出成功
                {
                    // Only the Web91 build leaves for the login scene; other builds just hide the
                    // cover.
                    if (n_DBManager.V_GameType == EM_GameVerType.Web91)
                    {
                        n_DBManager.F_ReSetGameNeedInfo();
                        n_DBManager.m_DeviceFun.loginOut(0);
                        n_DBManager.F_ChangeScence("login",UnderBarNew_BtnMgr.showBtn_type.ShouYe); //网页版直接跳转至登录
                    }
                    else
                    {
                        n_CoverObject.SetActiveRecursively(false);
                    }
                }
                else   //用户退出失败
                {
                    // A failed logout still goes back to login when the device's player ID differs
                    // from the stored UIN, for example 1001 against 1002. Both values must parse
                    // as int.
                    int i_playerID = int.Parse(n_DBManager.m_DeviceFun.getPlayerID().ToString());
                    int i_uin = int.Parse(n_DBManager.m_LoginDB.F_GetLoginValue().m_strUIN);
                    if (i_uin != i_playerID)      //当前玩家与session不同
                    {
                        if (n_DBManager.V_GameType == EM_GameVerType.Web91)
                        {
                            n_DBManager.F_ReSetGameNeedInfo();
                            n_DBManager.m_DeviceFun.loginOut(0);
                            n_DBManager.F_ChangeScence("login",UnderBarNew_BtnMgr.showBtn_type.ShouYe); //网页版直接跳转至登录
                        }
                        else
                        {
                            n_CoverObject.SetActiveRecursively(false);
                        }
                    }
                    else //当前玩家与session相同
                    {
                        n_CoverObject.SetActiveRecursively(false);
                    }                 
                }
            }                      
            else
            {
                n_CoverObject.SetActiveRecursively(false);
            }
        }
    }

    void OnDestroy()
    {
        UnregisterNetEvent(EM_GAMEEVENT.loginOut_91);
    }
    #endregion
}
