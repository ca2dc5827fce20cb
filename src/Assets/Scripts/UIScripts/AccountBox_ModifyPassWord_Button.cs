/*
 * On click, passes this button's configured type to the AccountBox_ModifyPassWord_ButtonManager on
 * its parent object, so it must sit directly under that box.
 */
using UnityEngine;

//账户信息 [修改密码] 内按钮接口

public class AccountBox_ModifyPassWord_Button : MonoBehaviour 
{
    public AccountBox_ModifyPassWord_ButtonManager.AccountBox_ModifyPassWord_ButtonType n_ButtonType;

    void OnClick()
    {
        GameObject t_Menu_ModifyPassWord = base.GetComponent<Transform>().parent.gameObject;
        t_Menu_ModifyPassWord.GetComponent<AccountBox_ModifyPassWord_ButtonManager>().F_ButtonFunction(n_ButtonType);
    }
}
