/*
 * Alert body for the replay prompt. Start looks up the alert manager and the GuanQiaCEO manager by
 * tag, so the buttons work only after Start has run. Every button reports forgo with an empty
 * string. Confirming also advances the current child id and then switches the GuanQiaCEO layer to
 * XianFuPanel, while cancel and close only report the result.
 */
using UnityEngine;
using CustomDelegate;

public class Pro_GuanQia_PlayAgainMgr : IAlertBase
{
    private AlertMgr script_AlertMgr;
    private GuanQiaCEOMgr script_GuanQiaCEOMgr;

    // Use this for initialization
    void Start ()
	{
        script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        script_GuanQiaCEOMgr = GameObject.FindGameObjectWithTag("GuanQiaCEO").GetComponent<GuanQiaCEOMgr>();
	}

    void QueDing()
    {
        Debug.Log("_______QueDing");
        script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
        script_GuanQiaCEOMgr.SwitchCurrChildId();
        script_GuanQiaCEOMgr.F_ChangeLayer(GuanQiaCEOMgr.GuanQiaCEOMgr_Type.XianFuPanel, true);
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
