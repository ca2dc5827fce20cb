/*
 * Login-screen button that, on each click, clears story obstacle progress by setting the current
 * and last ids to -1. It then hands its ButtonID to the LoginUIButtonFunctionManager on the
 * LoginPanelManager object. Server-list buttons also need a ServiceItemManager on the same object:
 * an available server passes its item id, and an unavailable one only shows a maintenance tip. All
 * other buttons pass 0 as the id.
 */
using UnityEngine;

/// <summary>
/// 登陆界面的按钮
/// </summary>

public class LoginUIButton : MonoBehaviour {

    public LoginUIButtonFunctionManager.ButtonID n_ButtonType;

    void OnClick()
    {
        // Looked up on every click. The progress reset below runs for every button type, even when
        // the server turns out to be unavailable.
        LoginUIButtonFunctionManager n_LoginUIButtonFunctionManager = GameObject.FindGameObjectWithTag("LoginPanelManager").GetComponent<LoginUIButtonFunctionManager>();
        //重新点击闯关一次则重置闯关本地数据
        GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_ConfigDB.m_StoryObstacleConfigDB.F_SetCurrentObstacleId(-1);
        //重新点击闯关一次则重置闯关远端数据
        GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_ConfigDB.m_StoryObstacleConfigDB.F_SetLastObstacleId(-1);

        if (n_ButtonType == LoginUIButtonFunctionManager.ButtonID.ServiceButton)
        {
            Debug.LogWarning("ButtonType(ServiceButton):" + n_ButtonType.ToString());
            if (this.GetComponent<ServiceItemManager>().IsServerOK)
            {
                n_LoginUIButtonFunctionManager.F_ButtonFunction(n_ButtonType, this.GetComponent<ServiceItemManager>().n_ItemID);
            }
            else
            {
                InitTipsManager n_InitTipsManager;
                DBManager n_DBManager;

                string n_alertString = "服务器正维护, 请稍后再试。";
                n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
                n_InitTipsManager = n_DBManager.n_InitTipsManager;
                // Uses DBManager's shared tips manager and prefab, placed at -70 rather than the
                // -110 default used by CMMsgManager.
                n_InitTipsManager.F_InitTips(n_DBManager.n_TipsPrefab, n_alertString, -70);
            }
        }
        else 
        {
            Debug.LogWarning("ButtonType(LocalButton):" + n_ButtonType.ToString());
            n_LoginUIButtonFunctionManager.F_ButtonFunction(n_ButtonType, 0);
        }
    }

    /// <summary>
    /// Lets other scripts run the same path as a real click, including the progress reset.
    /// </summary>
    public void InvokeOnClick()
    {
        OnClick();
    }
}
