/*
 * Records whether the account input passed validation in slot 0 of the inherited n_InputStatus
 * array; every other input type is ignored.
 */
using UnityEngine;

public class CMEmailManager : InputStatusManager
{
    public GameObject TipsPanel = null;
    
    public override void F_SetInputStatus(InputStatusType n_InputStatusType, bool n_Status)
    {
        switch (n_InputStatusType)
        {
            case InputStatusType.Account:
                n_InputStatus [0] = n_Status;
                break;
            default:
                break;
        }
    }   
}
