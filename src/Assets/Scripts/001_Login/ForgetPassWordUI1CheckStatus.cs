/*
 * When the message type is Account, passes the text of this object's UIInput to
 * F_CheckEmailIsMatch. On a match it sets the Account status to true on the
 * ForgetPassWordUI1Manager of ForgetPassWordUI; otherwise it shows tip string 9 and leaves the
 * status as it was.
 */
using UnityEngine;

public class ForgetPassWordUI1CheckStatus : CMMsgManager
{
    public GameObject ForgetPassWordUI;

    public override void F_CheckMsg()
    {
        switch (n_CheckMsgType)
        {
            case CheckMsgType.Account:
                //如果是属于邮箱格式
                if (F_CheckEmailIsMatch(GetComponent<UIInput>().text))
                {
                    //设置邮箱匹配状态
                    ForgetPassWordUI.GetComponent<ForgetPassWordUI1Manager>().F_SetInputStatus(InputStatusManager.InputStatusType.Account, true);
                }
                else
                {
                    F_ShowTips(n_DBManager.F_GetStrById(9), -110);
                }
                break;
        }
    }
}
