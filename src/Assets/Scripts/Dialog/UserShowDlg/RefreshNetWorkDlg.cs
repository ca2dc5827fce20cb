/*
 * Reports OK to the AlertMgr on the object tagged EventManager when clicked, and showing this
 * alert always succeeds.
 */
using UnityEngine;

public class RefreshNetWorkDlg : IAlertBase
{
    void OnClick_OK()
    {
        GameObject mgr = GameObject.FindGameObjectWithTag("EventManager");
        mgr.GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK);

    }
    public override bool F_ShowAlert(string par = "")
    {
        return true;
    }
}
