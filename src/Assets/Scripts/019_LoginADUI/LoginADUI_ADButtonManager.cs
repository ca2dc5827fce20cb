/*
 * Drives one login-ad button: one of three setters stores an ad kind, an index and a callback, and
 * writes a label from buttonWords, and OnClickButton later passes the stored index to the callback
 * for that kind. Each setter fills only its own index and callback pair but takes the kind as an
 * argument, so the kind passed must match the setter; calling the link setter with ADLevel makes a
 * click look up the level callback instead. Pairs set by earlier calls stay stored until
 * overwritten.
 */
using UnityEngine;

public class LoginADUI_ADButtonManager : MonoBehaviour {

    public UILabel n_ButtonLabel;//Label
    /// <summary>
    /// Label texts chosen by position: the link and event setters show element 0 and the level
    /// setter element 1, so the array needs at least two entries.
    /// </summary>
    public string[] buttonWords;
    private LoginADDB.LoginADType n_ButtonType;//广告的类型
    //超级链接
    private int n_ADButtonLinkIndex;//链接序号
    private CustomDelegate.ReturnCellIndex n_ADButtonLinkDelegate;//链接ButtonDelegate
    //等级战
    private int n_ADButtonLevelIndex;//等级战序号
    private CustomDelegate.ReturnCellIndex n_ADButtonLevelDelegate;//等级战ButtonDelegate
    //活动
    private int n_ADButtonEventIndex;//活动序号
    private CustomDelegate.ReturnCellIndex n_ADButtonEventDelegate;//活动ButtonDelegate

    /// <summary>
    /// 点击
    /// </summary>
    private void OnClickButton()
    {
        Debug.Log("n_ButtonType = " + n_ButtonType);

        if (n_ButtonType == LoginADDB.LoginADType.ADLink)//链接类型广告
        {
            if (n_ADButtonLinkDelegate != null)
            {
                n_ADButtonLinkDelegate(n_ADButtonLinkIndex);
            }
        }
        else if (n_ButtonType == LoginADDB.LoginADType.ADLevel)//等级战类型广告
        {
            if (n_ADButtonLevelDelegate != null)
            {
                n_ADButtonLevelDelegate(n_ADButtonLevelIndex);
            }
        }
        else if (n_ButtonType == LoginADDB.LoginADType.ADEvent)//活动类型广告
        {
            if (n_ADButtonEventDelegate != null)
            {
                n_ADButtonEventDelegate(n_ADButtonEventIndex);
            }
        }
    }
    /// <summary>
    /// 设置ADButton参数
    /// </summary>
    public void F_SetADButtonLinkData(LoginADDB.LoginADType nType = LoginADDB.LoginADType.Null, CustomDelegate.ReturnCellIndex nDelegate = null, int nIndex = 0)
    {
        n_ButtonType = nType;
        n_ADButtonLinkIndex = nIndex;
        n_ADButtonLinkDelegate = nDelegate;
        n_ButtonLabel.text = buttonWords[0];
        Debug.Log("ADButton In Link Area say: my button is " + n_ButtonLabel.text);//调试
    }
    public void F_SetADButtonLevelData(LoginADDB.LoginADType nType = LoginADDB.LoginADType.Null, CustomDelegate.ReturnCellIndex nDelegate = null, int nIndex = 0)
    {
        Debug.LogWarning("Button Level = " + nIndex);
        n_ButtonType = nType;
        n_ADButtonLevelIndex = nIndex;
        n_ADButtonLevelDelegate = nDelegate;
        n_ButtonLabel.text = buttonWords[1];
        Debug.Log("ADButton In Level Area say: my button is " + n_ButtonLabel.text);//调试
    }
    public void F_SetADButtonEventData(LoginADDB.LoginADType nType = LoginADDB.LoginADType.Null, CustomDelegate.ReturnCellIndex nDelegate = null, int nIndex = 0)
    {
        n_ButtonType = nType;
        n_ADButtonEventIndex = nIndex;
        n_ADButtonEventDelegate = nDelegate;
        n_ButtonLabel.text = buttonWords[0];
        Debug.Log("ADButton In Event Area say: my button is " + n_ButtonLabel.text);//调试
    }
}
