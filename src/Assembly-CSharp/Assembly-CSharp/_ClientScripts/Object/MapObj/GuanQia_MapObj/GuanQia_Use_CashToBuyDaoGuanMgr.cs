/*
 * Drives a cash-purchase alert. Start finds the alert and database managers by tag, keeps the
 * cooldown record and shows the price, and Update redraws the remaining cooldown every frame.
 * F_ShowAlert only raises a flag, so the server cooldown request is sent once, on the next Update.
 * ShiYong checks player cash against the price. Either branch closes this alert with forgo, and a
 * shortfall then opens the not-enough-cash tip.
 */
using UnityEngine;

public class GuanQia_Use_CashToBuyDaoGuanMgr : IAlertBase
{
    public GameObject GuanQia_NotEnoughTips;
    public UILabel lbl_Cash;
    public UILabel lbl_Time_CD;

    DBManager script_DBManager;
    AlertMgr script_AlertMgr;

    DaoGuanXT_DB.DaoGuan_CD tmp;
    /// <summary>
    /// Set by F_ShowAlert and cleared in Update before the request, so each showing triggers one
    /// cooldown request.
    /// </summary>
    bool Is_RefServerCD;

    void Start()
    {
        if (script_AlertMgr == null) { script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>(); }
        if (script_DBManager == null) { script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>(); }
        // Kept so that Update can read its DaoGuan seconds every frame.
        tmp = script_DBManager.m_DaoGuanXT_DB.F_getDaoGuan_CD();
        DaoGuanXT_DB.DaoGuan_Price _price = script_DBManager.m_DaoGuanXT_DB.F_GetDaoGuan_Price();
        lbl_Cash.text = _price.DaoGuan.ToString();
    }

    void Update()
    {
        lbl_Time_CD.text = UseTimeChangeToStr_ByUseTimeSecond(tmp.DaoGuan);
        if (Is_RefServerCD)
        {
            Is_RefServerCD = false;
            script_DBManager.m_DaoGuanXT_DB.GetMsgFormServer_GetDaZhaoAndDaoGuan_CD(null);
        }
    }

    ///显示提示
    public override bool F_ShowAlert(string par)
    {
        Is_RefServerCD = true;
        return true;
    }

    void ShiYong()
    {
        Debug.Log("_______ShiYong");
        DaoGuanXT_DB.DaoGuan_Price _price = script_DBManager.m_DaoGuanXT_DB.F_GetDaoGuan_Price();
        if (script_DBManager.m_PlayerDB.F_getPlayerCash() >= _price.DaoGuan)
        {
            // Only sent when cash covers the price; cash equal to the price is enough.
            script_DBManager.m_DaoGuanXT_DB.GetMsgFormServer_DaoGuan_Use(DaoGuanXT_DB.EM_UseDaoGuan.DaoGuang, null);
            GameObject.FindGameObjectWithTag("DaoGuan_TX").GetComponent<DaoGuan_TXMgr>().F_Start_DaoGuang();
            script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
        }
        else
        {
            script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
            script_AlertMgr.F_ShowAlert(GuanQia_NotEnoughTips, string.Empty, null, string.Empty, string.Empty);
        }
    }

    void QuXiao()
    {
        Debug.Log("_______QuXiao");
        script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
    }

    #region 秒数转化为为标准时间格式
    private string UseTimeChangeToStr_ByUseTimeSecond(int nSecond)
    {
        string tmpStr = string.Empty;
        if (nSecond > 0)
        {
            // Hours excludes whole days, so 90061 seconds show as 01:01:01. 3725 seconds give 1 h
            // 2 m 5 s, formatted as 01:02:05.
            System.TimeSpan tmpTimeSpan = new System.TimeSpan(0, 0, 0, nSecond, 0);
            string Format_H = string.Empty, Format_M = string.Empty, Format_S = string.Empty;
            if (tmpTimeSpan.Hours <= 9) { Format_H = "0"; }
            if (tmpTimeSpan.Minutes <= 9) { Format_M = "0"; }
            if (tmpTimeSpan.Seconds <= 9) { Format_S = "0"; }
            tmpStr = string.Format(Format_H + "{0}:" + Format_M + "{1}:" + Format_S + "{2}"
                , tmpTimeSpan.Hours, tmpTimeSpan.Minutes, tmpTimeSpan.Seconds);
        }
        else
        {
            // Zero or negative seconds show as all zeros.
            tmpStr = "00:00:00";
        }

        return tmpStr;
    }
    #endregion
}
