/*
 * Validates the account field when the inherited check type is Account and reports the outcome to
 * the CMEmailManager component on the linked object. Success marks the account input valid. Each
 * of the three failure results shows its own tip text, looked up by id in the DBManager string
 * table and placed at offset -110, and marks the input invalid.
 */
using UnityEngine;

public class CMEmailUICheckStatus : CMMsgManager
{
    /// <summary>
    /// Must be assigned and carry a CMEmailManager component, since GetComponent is called on it
    /// for every handled result.
    /// </summary>
    public GameObject CMEmailManager = null;

    public override void F_CheckMsg()
    {
        switch (n_CheckMsgType)
        {
            case CheckMsgType.Account:
                // Any result value other than the four handled here leaves the stored status
                // unchanged and shows no tip.
                switch (F_CheckAccount())
                {
                    case CheckStringResult.StringSuccess:
                        CMEmailManager.GetComponent<CMEmailManager>().F_SetInputStatus(InputStatusManager.InputStatusType.Account, true);
                        break;
                    case CheckStringResult.StringFormFail:
                        F_ShowTips(n_DBManager.F_GetStrById(9),-110);
                        CMEmailManager.GetComponent<CMEmailManager>().F_SetInputStatus(InputStatusManager.InputStatusType.Account, false);
                        break;
                    case CheckStringResult.StringLengthNotEnough:
                        F_ShowTips(n_DBManager.F_GetStrById(10),-110);
                        CMEmailManager.GetComponent<CMEmailManager>().F_SetInputStatus(InputStatusManager.InputStatusType.Account, false);
                        break;
                    case CheckStringResult.StringRepeat:
                        F_ShowTips(n_DBManager.F_GetStrById(11),-110);
                        CMEmailManager.GetComponent<CMEmailManager>().F_SetInputStatus(InputStatusManager.InputStatusType.Account, false);
                        break;
                }
                break;
        }
    }
}
