/*
 * Holds the change-password box's button and input objects; F_ShowAlert accepts any argument and
 * returns true.
 */
using UnityEngine;

//账户信息 [修改密码] 管理者

public class AccountBox_ModifyPassWordManager : IAlertBase
{
    //按钮管理者
    public GameObject n_ButtonManager;

    //输入管理者
    public GameObject n_InputManager;

    public override bool F_ShowAlert(string par = "")
    {
        return true;
    }
}
