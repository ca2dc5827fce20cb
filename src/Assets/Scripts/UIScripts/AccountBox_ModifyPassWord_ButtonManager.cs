/*
 * Runs the confirm and cancel actions of the change-password box and handles the server reply.
 * Confirm reads the three field flags from the input manager, which it finds through the parent
 * box. Only when all three are true does it post the new and old passwords through
 * SettingNetManager, with F_GetModifyPassWordData as the callback. The callback only turns the
 * reply into a code in n_beGetRequest; Update picks the code up on a later frame, saves the new
 * password and closes the alert on success or shows a tip otherwise, then clears the code. Cancel
 * closes the alert with Cancel.
 */
using UnityEngine;

//账户信息 [修改密码] 按钮管理者

public class AccountBox_ModifyPassWord_ButtonManager : MonoBehaviour 
{
    public enum AccountBox_ModifyPassWord_ButtonType : int
    {
        ConfirmButton = 0,
        CancelButton = 1,
    }

    //通用管理者
    private AlertMgr n_AlertManager;
    private SettingNetManager n_SettingNetManager;
    private DBManager n_DBManager;
    private InitTipsManager n_InitTipsManager;
    private CustomDelegate.AppDelegate n_AppDelegate;
    /// <summary>
    /// Confirmed new password, kept from the request until a success reply so it is the value
    /// written into the login data.
    /// </summary>
    private string n_NewPassWord;

    public GameObject n_TipsPrefab;
    /// <summary>
    /// Pending reply code: 0 none, 1 changed, 2 rejected, 3 server error; written by the callback
    /// and consumed by Update.
    /// </summary>
    private int n_beGetRequest;

    void Start()
    {
        //通用管理者
        if (n_AlertManager == null)
        {
            n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }
        if (n_SettingNetManager == null)
        {
            n_SettingNetManager = GameObject.FindGameObjectWithTag("SettingPanelManager").GetComponent<SettingNetManager>();
        }
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        // The tips manager is taken from the same object as the alert manager.
        if (n_InitTipsManager == null && n_AlertManager != null)
        {
            n_InitTipsManager = n_AlertManager.gameObject.GetComponent<InitTipsManager>();
        }

        n_beGetRequest = 0;
    }

    void Update()
    {
        if (n_beGetRequest != 0)
        {
            if (n_beGetRequest == 1)
            {
                //修改密码

                n_DBManager.m_LoginDB.F_SetLoginValue(LoginDB.LoginDataType.PassWord, n_NewPassWord);

                n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Confirm);
                n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(210), -270);
            }
            else if (n_beGetRequest == 2)
            {              
                //密码错误
                n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(26), -270);
            }
            else
            {
                //服务器错误
                n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(69), -270);
            }

            // Reset so each reply is acted on once, however many frames pass before the next
            // request.
            n_beGetRequest = 0;
        }
    }

    //按钮管理者
    public void F_ButtonFunction(AccountBox_ModifyPassWord_ButtonType ButtonType)
    {
        switch (ButtonType)
        {
            case AccountBox_ModifyPassWord_ButtonType.ConfirmButton:
                {
                    ConfirmButton();
                    break;
                }
            case AccountBox_ModifyPassWord_ButtonType.CancelButton:
                {
                    CancelButton();
                    break;
                }
        }
    }

    //按钮功能 [确定]
    void ConfirmButton()
    {
        GameObject t_Box_ModifyPassWord = base.GetComponent<Transform>().parent.gameObject;
        AccountBox_ModifyPassWord_InputManager n_InputManager = t_Box_ModifyPassWord.GetComponent<AccountBox_ModifyPassWordManager>().n_InputManager.GetComponent<AccountBox_ModifyPassWord_InputManager>();

        bool[] n_InputStatusList = n_InputManager.F_GetInputStatus();
        if (n_InputStatusList[0] && n_InputStatusList[1] && n_InputStatusList[2] == true)
        {
            n_NewPassWord = n_InputManager.n_InputConfirmPassWordManager.text;
            // The delegate is created on the first confirm and reused for every later request.
            if (n_AppDelegate == null) n_AppDelegate = new CustomDelegate.AppDelegate(F_GetModifyPassWordData);
            // Fields are joined as a form string: new "abc123" and old "xyz789" give
            // "&password=abc123&oldpassword=xyz789"; the new value is taken from the confirm
            // field, whose slot 2 flag has just been checked.
            n_SettingNetManager.F_SetPostValue("&password=" + n_NewPassWord + "&oldpassword=" + n_InputManager.n_InputOldPassWordManager.text);
            n_SettingNetManager.F_SendAsyncReqest(SettingNetManager.SettingNetReqType.ModifyPassWord, n_AppDelegate);
        }
        else
        {
            // Any false flag shows the same tip text as a rejected password.
            n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(26), -270);
        }
    }

    //按钮功能 [取消]
    void CancelButton()
    {
        n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel);
    }    

    //回调 -> 获取服务器数据
    void F_GetModifyPassWordData()
    {
        // Only the first element of the reply is read: "1" means changed, "0" maps to code 3,
        // anything else to code 2.
        string PwdResult = n_SettingNetManager.F_GetModifyPassWordData()[0].ToString();

        if (PwdResult.Equals("1"))
        {
            n_beGetRequest = 1;
        }
        else if (PwdResult.Equals("0"))
        {
            n_beGetRequest = 3;
        }
        else
        {
            n_beGetRequest = 2;
        }
    }   

    //检查密码
    private CMMsgManager.CheckStringResult F_CheckPassWord(string InputText)
    {
        // The StringNull start value is overwritten on every path. Length must be 6 to 12: "abc12"
        // (5) gives StringLengthNotEnough, while "abc_123" passes the length test but fails the
        // character test with StringFormFail.
        CMMsgManager.CheckStringResult n_CheckStringResult = CMMsgManager.CheckStringResult.StringNull;

        if (InputText.Length > 5 && InputText.Length < 13)
        {
            if (F_CheckPassWordString(InputText) == true)
            {
                n_CheckStringResult = CMMsgManager.CheckStringResult.StringSuccess;
            }
            else
            {
                n_CheckStringResult = CMMsgManager.CheckStringResult.StringFormFail;
            }
        }
        else
        {
            n_CheckStringResult = CMMsgManager.CheckStringResult.StringLengthNotEnough;
        }

        return n_CheckStringResult;
    }

    //检查密码字符串
    private bool F_CheckPassWordString(string PassWord)
    {
        bool IsRight = false;

        // Only ASCII letters and digits, at least one, across the whole string.
        string strRegex = @"^[A-Za-z0-9]+$";
        System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(strRegex);
        if (re.IsMatch(PassWord))
        {
            IsRight = true;
        }

        return IsRight;
    }
}
