/*
 * Handles the account panel's switch-account and change-password buttons, dispatched by
 * F_ButtonFunction. Switching account resets the game data, logs out of the device platform on
 * Web91 builds, clears the login flag and loads the login scene. Changing the password opens the
 * change-password prefab as an alert.
 */
using UnityEngine;

public class AccountManagerButtonManager : MonoBehaviour
{

    public enum AccountManagerButtonType : int
    {
        AccountChangeButton = 0,
        PassWordModifyButton = 1
    }

    //通用管理者
    DBManager n_DBManager;
    AlertMgr n_AlertManager;
    NetManager n_NetManager;
    public GameObject n_ModifyPassWordPrefab;

    //新手引导管理者
    BeginnerGuide_Manager n_BeginnerGuide_Manager;
    /// <summary>
    /// Managers are found by tag here and looked up again inside the button methods if still null,
    /// so those methods do not depend on Start having run.
    /// </summary>
    void Start()
    {
        //通用管理者
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (n_AlertManager == null)
        {
            n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }
        if (n_NetManager == null)
        {
            n_NetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
        }
        if (n_BeginnerGuide_Manager == null)
        {
            n_BeginnerGuide_Manager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<BeginnerGuide_Manager>();
        }
    }

    //按钮功能 [切换账号]
    void AccountChangeButton()
    {
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        // Game data is reset first, before any logout or scene change.
        n_DBManager.F_ReSetGameNeedInfo();
        if (n_NetManager == null)
        {
            n_NetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>();
        }

        if (n_DBManager.V_GameType == EM_GameVerType.Web91)//推出平台登陆界面
        {
            n_DBManager.m_DeviceFun.loginOut(0);
        }

        n_NetManager.IsLogining = false;
        n_DBManager.F_ChangeScence("login", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
       
        //360推出登陆（切换账号）
        if (Application.platform == RuntimePlatform.Android && n_DBManager.m_channel == android_channel.qihoo360)
        {
            // Set after the scene change call, and only on Android builds using the qihoo360
            // channel, to mark the next platform login as an account switch.
            DeviceAndroidMonoFunction.getInstance().qihooLoginType = qihoo_login_type.switching;
        }
    }

    //按钮功能 [修改密码]
    void PassWordModifyButton()
    {
        if (n_AlertManager == null)
        {
            n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }
        // The prefab is handed to the alert manager to show; the box's own buttons later close it
        // through F_SetAlertRetVal.
        n_AlertManager.F_ShowAlert(n_ModifyPassWordPrefab);

    }

    //按钮管理者
    public void F_ButtonFunction(AccountManagerButtonType n_ButtonType)
    {
        switch (n_ButtonType)
        {
            case AccountManagerButtonType.AccountChangeButton:
                {
                    AccountChangeButton();
                    break;
                }
            case AccountManagerButtonType.PassWordModifyButton:
                {
                    PassWordModifyButton();
                    break;
                }
        }
    }
}
