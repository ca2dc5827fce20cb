/*
 * Alert body for the pay-to-play prompt. Start looks up the alert, GuanQiaCEO and DBManager
 * components by tag, then calls Setlbl_Cash for the cash label. Each of the three buttons (start
 * directly, cancel, close) reports forgo with an empty string, so the result value alone does not
 * tell them apart.
 */
using UnityEngine;
using CustomDelegate;
public class Pro_GuanQia_PlayPayCashMgr : IAlertBase
{
    public UILabel lbl_Cash;
    private AlertMgr script_AlertMgr;
    private DBManager script_DBManager;
    private GuanQiaCEOMgr script_GuanQiaCEOMgr;
    public GameObject GuanQia_NotEnoughTips;
    // Use this for initialization
    void Start ()
	{
        script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        script_GuanQiaCEOMgr = GameObject.FindGameObjectWithTag("GuanQiaCEO").GetComponent<GuanQiaCEOMgr>();

        // The tag lookup runs only while the field is still null.
        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        Setlbl_Cash();
	}
    void Setlbl_Cash()
    { 
    }
    //直接开始
    void ZhiJIeKaiShi()
    {
        Debug.Log("_______ZhiJIeKaiShi");
        script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
    }
    void QuXiao()
    {
        Debug.Log("_______QuXiao");
        script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
    }
    void GuanBi()
    {
        Debug.Log("_______GuanBi");
        script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
    }
    public override bool F_ShowAlert(string par)
    {
        return true;
    }

}
