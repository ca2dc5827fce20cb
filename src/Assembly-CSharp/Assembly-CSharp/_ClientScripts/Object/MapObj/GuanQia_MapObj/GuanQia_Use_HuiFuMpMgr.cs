/*
 * Confirm dialog that, on ShiYong, spends one of prop 80001, or one of 80002 if none of the first
 * is held. It then raises Change_GuanQia_YaoCount through DelegateMgr and closes itself through
 * AlertMgr. If neither prop is held, it closes and opens the GuanQia_NoPor_UseCash alert instead.
 * The three managers are found by tag in Start.
 */
using UnityEngine;

public class GuanQia_Use_HuiFuMpMgr : IAlertBase
{
    public GameObject GuanQia_NoPor_UseCash;

    DBManager script_DBManager;
    AlertMgr script_AlertMgr;
    DelegateMgr m_DelegateMgr;

    void Start()
    {
        FindDB();
    }

    void FindDB()
    {
        if (script_DBManager == null) { script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>(); }
        if (script_AlertMgr == null) { script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>(); }
        if (m_DelegateMgr == null) { m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>(); }
    }


    ///显示提示
    public override bool F_ShowAlert(string par)
    {
        // No setup is done on showing; true is returned unconditionally.
        return true;
    }

    void ShiYong()
    {
        Debug.Log("ShiYong_________");
        if (script_DBManager.m_PropsDB.F_GetHasPropsNum(80001) > 0)
        {
            script_DBManager.m_PropsDB.F_UserProp(80001, 1, null); m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.Change_GuanQia_YaoCount, null, null);
        }
        else if (script_DBManager.m_PropsDB.F_GetHasPropsNum(80002) > 0)
        {
            script_DBManager.m_PropsDB.F_UserProp(80002, 1, null); m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.Change_GuanQia_YaoCount, null, null);
        }
        else { script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty); script_AlertMgr.F_ShowAlert(GuanQia_NoPor_UseCash, string.Empty, null, string.Empty, string.Empty); return; }
        script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
    }

    void QuXiao()
    {
        script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
        Debug.Log("QuXiao__________");
    }

}
