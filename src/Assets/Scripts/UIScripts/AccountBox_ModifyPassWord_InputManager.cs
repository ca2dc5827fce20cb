/*
 * Holds the three password inputs and stores each field's check result in the inherited
 * n_InputStatus: old password at 0, new at 1, confirm at 2. ConfirmButton reads the same indices
 * through F_GetInputStatus, and other status types are ignored.
 */
using UnityEngine;

//账户信息 [修改密码] 输入管理者

public class AccountBox_ModifyPassWord_InputManager : InputStatusManager
{
    //输入管理者
    public UIInput n_InputOldPassWordManager;
    public UIInput n_InputNewPassWordManager;
    public UIInput n_InputConfirmPassWordManager;

    public override void F_SetInputStatus(InputStatusType n_InputStatusType, bool n_Status)
    {
        switch (n_InputStatusType)
        {
            case InputStatusType.OldPassWord:
                {
                    n_InputStatus[0] = n_Status;
                    break;
                }
            case InputStatusType.PassWord:
                {
                    n_InputStatus[1] = n_Status;
                    break;
                }
            case InputStatusType.PassWord2:
                {
                    n_InputStatus[2] = n_Status;
                    break;
                }
        }
    }
}
