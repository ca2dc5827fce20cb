/*
 * On click, passes its configured type to the AccountBox_SuggestFeedback_ButtonManager on its
 * parent object, so it must be a direct child of that box.
 */
using UnityEngine;

//账户信息 [建议反馈] 输入

public class AccountBox_SuggestFeedback_Button : MonoBehaviour 
{
    public AccountBox_SuggestFeedback_ButtonManager.AccountBox_SuggestFeedback_ButtonType n_ButtonType;

    void OnClick()
    {
        GameObject t_Box_SuggestFeedback = base.GetComponent<Transform>().parent.gameObject;
        t_Box_SuggestFeedback.GetComponent<AccountBox_SuggestFeedback_ButtonManager>().F_ButtonFunction(n_ButtonType);
    }
}
