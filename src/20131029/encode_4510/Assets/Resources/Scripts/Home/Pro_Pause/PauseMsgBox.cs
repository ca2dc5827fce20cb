/*
 * Pause dialog. Start sets the DBManager pause flag and freezes scaled time with timeScale 0. Each
 * button first calls ActiveGame to clear the flag and restore timeScale 1, then reports its
 * result: confirm gives forgo, while cancel and close give Cancel.
 */
using UnityEngine;
using CustomDelegate;
public class PauseMsgBox : IAlertBase
{
    private AlertMgr script_AlertMgr;
    private DBManager script_DBManager;
    // Use this for initialization
    void Start ()
	{
        script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        script_DBManager.mIsPause = true;
        Time.timeScale = 0;
	}

    void QueDing()
    {
        // Resuming comes before the result call, so anything that call runs already sees the game
        // unpaused.
        ActiveGame();
        script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
    }
    void QuXiao()
    {
        ActiveGame();
        script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel, string.Empty);
    }
    void GuanBi()
    {
        ActiveGame();
        script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel, string.Empty);
    }
    void ActiveGame()
    {
        script_DBManager.mIsPause = false;
        Time.timeScale = 1;
    }
    public override bool F_ShowAlert(string par)
    {
        return true;
    }
}
