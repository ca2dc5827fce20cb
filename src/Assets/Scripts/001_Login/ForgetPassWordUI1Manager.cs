/*
 * Records input check results: an Account status goes into slot 0 of the inherited n_InputStatus
 * array, and any other type is ignored.
 */
using UnityEngine;

public class ForgetPassWordUI1Manager : InputStatusManager
{
    public GameObject TipsPanel;

    //设置InputStatus状态
    public override void F_SetInputStatus(InputStatusType n_InputStatusType, bool n_Status)
    {
        switch (n_InputStatusType)
        {
            case InputStatusType.Account:
                n_InputStatus.SetValue(n_Status, 0);
                break;
        }
    }

}
