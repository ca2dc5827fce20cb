/*
 * Shows a two-label alert whose title and body come from the DBManager string table, and reports
 * the player's button choice back to AlertMgr as Cancel, Confirm or forgo. F_ShowAlert resolves
 * both managers, so it must run before any click handler; otherwise m_AlertMgr is still null.
 */
using UnityEngine;

public class RefreshAlert : IAlertBase {

    public UILabel titleLab;
    public UILabel infoLab;

    protected DBManager m_DBMgr;     // DB物件
    protected AlertMgr m_AlertMgr;
    public override bool F_ShowAlert(string par = "")
    {
        SafeUseDb();

        // String ids 95 and 94 fill the title and body; the par argument is not used, and the
        // method always returns true.
        titleLab.text = m_DBMgr.F_GetStrById(95);
        infoLab.text = m_DBMgr.F_GetStrById(94);
        return true;
    }

    private void OnClick_Close()
    {
        m_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel);
    }

    private void OnClick_Left()
    {
        int oldReSet = m_DBMgr.m_checkDB.ReSetAlert_Tmp;
        m_DBMgr.m_checkDB.F_Set_ReSetAlert_Tmp(oldReSet,-1);//标记玩家已经选择重置每个星级的最高纪录
        m_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Confirm);
    }

    private void OnClick_Right()
    {
        m_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo);
    }

    private void SafeUseDb()
    {
        if (m_DBMgr == null)
        {
            m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (m_AlertMgr == null)
        {
            m_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();//脚本是在 为道具专属的 EvenManager里面
        }
    }
}
