/*
 * Chooses which account area the settings box shows by game version, and forwards two link buttons
 * to the device functions.
 */
using UnityEngine;

public class MainBoxManager : MonoBehaviour 
{
    //游戏设置框
    public GameObject n_BoxGameSetting;
    //游戏账户框
    public GameObject n_BoxGameAccount;

    //是否为91版本，来控制button需要不需要显示
    public GameObject n_91Accout;
    public GameObject n_91Btn;
    public GameObject n_91BBSBtn;
    private DBManager m_dbMgr;

    void Start()
    {
        if (m_dbMgr == null)
        {
            m_dbMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        // The plain account box is hidden in all three branches; Web91 and Wan37 show n_91Accout,
        // and Wan37 also hides its two 91 buttons.
        if (m_dbMgr.V_GameType == EM_GameVerType.Web91)
        {
            n_91Accout.SetActiveRecursively(true);
            n_BoxGameAccount.SetActiveRecursively(false);
        }
        else if (m_dbMgr.V_GameType == EM_GameVerType.Wan37)
        {
            n_91Accout.SetActiveRecursively(true);
            n_BoxGameAccount.SetActiveRecursively(false);

            n_91Btn.SetActiveRecursively(false);
            n_91BBSBtn.SetActiveRecursively(false);
        }
        else
        {
            n_91Accout.SetActiveRecursively(false);
            n_BoxGameAccount.SetActiveRecursively(false);
        }
        
    }
    /// <summary>
    /// Uses the m_dbMgr cached in Start, so it relies on Start having run first.
    /// </summary>
    void OnClick91()
    {
        m_dbMgr.m_DeviceFun.enter91();
    }
    void OnClick18183()
    {
        m_dbMgr.m_DeviceFun.enter18183();
    }
}
