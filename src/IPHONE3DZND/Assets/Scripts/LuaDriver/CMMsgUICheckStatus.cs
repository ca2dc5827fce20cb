/*
 * Validates the name or password field, depending on the inherited check type, and reports each
 * outcome to the CMMsgUIManager on the linked object. Before F_CheckName runs, the name is cut to
 * six characters, passed through the string config's text replacement, and written back. Each
 * failure shows a tip looked up by id and placed at offset -130, then marks that input invalid.
 * Success marks it valid.
 */
using UnityEngine;

public class CMMsgUICheckStatus : CMMsgManager
{
    public GameObject CMMsgUIManager = null;

    public override void F_CheckMsg()
    {
        switch (n_CheckMsgType)
        {
            case CheckMsgType.Name:
                // Truncation keeps the first six characters, so a nine-character entry becomes its
                // first six; text of six characters or fewer is left alone.
                if(GetComponent<UIInput>().text.Length > 6) 
                {
                    GetComponent<UIInput>().text = GetComponent<UIInput>().text.Substring(0, 6);
                }
                // The replaced text is written back to the UIInput so that F_CheckName validates
                // the same string the player sees. Replacement runs after truncation, so the final
                // length can change if the replacement alters it.
                GetComponent<UIInput>().text = n_DBManager.m_ConfigDB.m_StringConfigDB.F_ReplaceText(GetComponent<UIInput>().text);
                switch (F_CheckName())
                {
                    case CheckStringResult.StringSuccess:
                        CMMsgUIManager.GetComponent<CMMsgUIManager>().F_SetInputStatus(InputStatusManager.InputStatusType.Name, true);
                        break;
                    case CheckStringResult.StringFormFail:
                        F_ShowTips(n_DBManager.F_GetStrById(15), -130);
                        CMMsgUIManager.GetComponent<CMMsgUIManager>().F_SetInputStatus(InputStatusManager.InputStatusType.Name, false);
                        break;
                    case CheckStringResult.StringLengthNotEnough:
                        F_ShowTips(n_DBManager.F_GetStrById(200), -130);
                        CMMsgUIManager.GetComponent<CMMsgUIManager>().F_SetInputStatus(InputStatusManager.InputStatusType.Name, false);
                        break;
                    case CheckStringResult.StringRepeat:
                        F_ShowTips(n_DBManager.F_GetStrById(16), -130);
                        CMMsgUIManager.GetComponent<CMMsgUIManager>().F_SetInputStatus(InputStatusManager.InputStatusType.Name, false);
                        break;
                }
                break;
            // The password branch has no StringRepeat case, so that result would leave the status
            // untouched and show no tip.
            case CheckMsgType.PassWord:
                switch (F_CheckPassWord())
                {
                    case CheckStringResult.StringSuccess:
                        CMMsgUIManager.GetComponent<CMMsgUIManager>().F_SetInputStatus(InputStatusManager.InputStatusType.PassWord, true);
                        break;
                    case CheckStringResult.StringFormFail:
                        F_ShowTips(n_DBManager.F_GetStrById(13), -130);
                        CMMsgUIManager.GetComponent<CMMsgUIManager>().F_SetInputStatus(InputStatusManager.InputStatusType.PassWord, false);
                        break;
                    case CheckStringResult.StringLengthNotEnough:
                        F_ShowTips(n_DBManager.F_GetStrById(12), -130);
                        CMMsgUIManager.GetComponent<CMMsgUIManager>().F_SetInputStatus(InputStatusManager.InputStatusType.PassWord, false);
                        break;
                }
                break;
        }
    }
}
