/*
 * Validates one password field of the change-password box and records the result in the linked
 * input manager. The field is chosen by the inherited n_CheckMsgType: OldPassWord and PassWord use
 * F_CheckPassWord, PassWord2 uses F_CheckPass2Word, and each writes its own status slot. Success
 * sets the slot true; a recognised failure shows a tip with DBManager text and sets the slot
 * false. ConfirmButton in the button manager reads these slots, so the form only submits after
 * every field has passed here.
 */
using UnityEngine;

//账户信息 [修改密码] 输入检查错误

public class AccountBox_ModifyPassWord_InputCheckStatus : CMMsgManager 
{
    /// <summary>
    /// Must be the same input manager the button manager reads, or the flags set here never gate
    /// the submit.
    /// </summary>
    public AccountBox_ModifyPassWord_InputManager n_InputManager;

    public override void F_CheckMsg()
    {
        // Any other n_CheckMsgType value does nothing.
        switch (n_CheckMsgType)
        {
            case CheckMsgType.OldPassWord:
                {
                    // Results not listed, such as StringNull, leave the old flag as it was and
                    // show no tip.
                    switch (F_CheckPassWord())
                    {
                        case CheckStringResult.StringSuccess:
                            {
                                //验证成功
                                n_InputManager.F_SetInputStatus(InputStatusManager.InputStatusType.OldPassWord, true);                                
                                break;
                            }
                        // Tip 13 is used for bad characters and tip 12 for length, with the same
                        // ids for all three fields.
                        case CheckStringResult.StringFormFail:
                            {
                                //自动弹出数字或字母错误
                                F_ShowTips(n_DBManager.F_GetStrById(13), -270);
                                n_InputManager.F_SetInputStatus(InputStatusManager.InputStatusType.OldPassWord, false);   
                                break;
                            }
                        case CheckStringResult.StringLengthNotEnough:
                            {
                                //字母或数字不足6位
                                F_ShowTips(n_DBManager.F_GetStrById(12), -270);
                                n_InputManager.F_SetInputStatus(InputStatusManager.InputStatusType.OldPassWord, false);
                                break;
                            }
                    }
                    break;
                }
            case CheckMsgType.PassWord:
                {
                    // Same checks as the old password, but the result lands in the new-password
                    // slot.
                    switch (F_CheckPassWord())
                    {
                        case CheckStringResult.StringSuccess:
                            {
                                //验证成功
                                n_InputManager.F_SetInputStatus(InputStatusManager.InputStatusType.PassWord, true);
                                break;
                            }
                        case CheckStringResult.StringFormFail:
                            {
                                //自动弹出数字或字母错误
                                F_ShowTips(n_DBManager.F_GetStrById(13), -270);
                                n_InputManager.F_SetInputStatus(InputStatusManager.InputStatusType.PassWord, false);
                                break;
                            }
                        case CheckStringResult.StringLengthNotEnough:
                            {
                                //字母或数字不足6位
                                F_ShowTips(n_DBManager.F_GetStrById(12), -270);
                                n_InputManager.F_SetInputStatus(InputStatusManager.InputStatusType.PassWord, false);
                                break;
                            }
                    }
                    break;
                }
            case CheckMsgType.PassWord2:
                {
                    // The confirm field uses F_CheckPass2Word, whose StringDifferent result adds
                    // the mismatch tip 14.
                    switch (F_CheckPass2Word())
                    {
                        case CheckStringResult.StringSuccess:
                            {
                                //验证成功
                                n_InputManager.F_SetInputStatus(InputStatusManager.InputStatusType.PassWord2, true);
                                break;
                            }
                        case CheckStringResult.StringDifferent:
                            {
                                //两次输入结果不符合
                                F_ShowTips(n_DBManager.F_GetStrById(14), -270);
                                n_InputManager.F_SetInputStatus(InputStatusManager.InputStatusType.PassWord2, false);
                                break;
                            }
                        case CheckStringResult.StringFormFail:
                            {
                                //自动弹出数字或字母错误
                                F_ShowTips(n_DBManager.F_GetStrById(13), -270);
                                n_InputManager.F_SetInputStatus(InputStatusManager.InputStatusType.PassWord2, false);
                                break;
                            }
                        case CheckStringResult.StringLengthNotEnough:
                            {
                                //字母或数字不足6位
                                F_ShowTips(n_DBManager.F_GetStrById(12), -270);
                                n_InputManager.F_SetInputStatus(InputStatusManager.InputStatusType.PassWord2, false);
                                break;
                            }
                    }
                    break;
                }
        }
    }
}
