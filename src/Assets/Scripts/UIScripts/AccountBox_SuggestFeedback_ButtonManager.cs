/*
 * Sends the feedback text to the server and reports the outcome. Confirm posts the input text with
 * F_GetSuggestFeedbackData as the callback. The callback stores a code in n_beGetRequest, and
 * Update then shows a tip on a later frame, closes the alert on success, and clears the code.
 * Cancel closes the alert with Cancel.
 */
using UnityEngine;

//账户信息 [建议反馈] 按钮管理者

public class AccountBox_SuggestFeedback_ButtonManager : MonoBehaviour 
{
    public enum AccountBox_SuggestFeedback_ButtonType : int
    {
        ConfirmButton = 0,
        CancelButton = 1,
    }

    //通用管理者
    private SettingNetManager n_SettingNetManager;
    private DBManager n_DBManager;
    private AlertMgr n_AlertManager;
    private InitTipsManager n_InitTipsManager;

    public GameObject n_TipsPrefab;
    private CustomDelegate.AppDelegate n_AppDelegate;

    //输入框管理
    public UIInput n_InputSuggestFeedback;

    /// <summary>
    /// 0 none, 1 accepted, 2 failed; set by the callback, read and cleared by Update.
    /// </summary>
    private int n_beGetRequest;

    void Start()
    {
        //通用管理者
        if (n_SettingNetManager == null)
        {
            n_SettingNetManager = GameObject.FindGameObjectWithTag("SettingPanelManager").GetComponent<SettingNetManager>();
        }
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (n_AlertManager == null)
        {
            n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }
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
                n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(213), -270);
                n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Confirm);                
            }
            else if (n_beGetRequest == 2)
            {
                n_InitTipsManager.F_InitTips(n_TipsPrefab, n_DBManager.F_GetStrById(217), -270);
            }

            // Cleared so that each reply triggers its tip only once.
            n_beGetRequest = 0;
        }
    }

    //按钮管理者
    public void F_ButtonFunction(AccountBox_SuggestFeedback_ButtonType ButtonType)
    {
        switch (ButtonType)
        {
            case AccountBox_SuggestFeedback_ButtonType.ConfirmButton:
                {
                    ConfirmButton();
                    break;
                }
            case AccountBox_SuggestFeedback_ButtonType.CancelButton:
                {
                    CancelButton();
                    break;
                }
        }
    }

    //按钮功能 [确定]
    void ConfirmButton()
    {
        // The callback delegate is built on the first confirm and reused afterwards.
        if (n_AppDelegate == null) n_AppDelegate = new CustomDelegate.AppDelegate(F_GetSuggestFeedbackData);
        // The text is appended as typed, so "good game" becomes "&Suggestion=good game".
        n_SettingNetManager.F_SetPostValue("&Suggestion=" + n_InputSuggestFeedback.text);
        n_SettingNetManager.F_SendAsyncReqest(SettingNetManager.SettingNetReqType.SuggestionFeedback, n_AppDelegate);
    }

    //按钮功能 [取消]
    void CancelButton()
    {
        n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel);
    }

    //回调 -> 获取服务器数据
    void F_GetSuggestFeedbackData()
    {
        // An empty reply list keeps the default "2" and so counts as a failure; otherwise the
        // first element decides, and only a value that parses to 1 counts as success, so "01" also
        // gives 1.
        string SuggestResult = "2";
        if (n_SettingNetManager.F_GetSuggestFeedbackData().Count > 0)
        {
            SuggestResult = n_SettingNetManager.F_GetSuggestFeedbackData()[0].ToString();
        }

        if (int.Parse(SuggestResult) == 1)
        {
            n_beGetRequest = 1;
        }
        else
        {
            n_beGetRequest = 2;
        }
    }
}
