/*
 * Confirm dialog for paying cash to use a restore item. On enable it shows the DaHuiFuYao price.
 * ShiYong asks the server to use the item when the player's cash covers that price, and otherwise
 * reports forgo and shows the not-enough tips alert. QuXiao closes with forgo. The server reply
 * only raises b_FinshVisitServe, and the next Update reports forgo to AlertMgr.
 */
using UnityEngine;

public class GuanQia_NoPor_UseCashMgr : IAlertBase {

    public GameObject GuanQia_NotEnoughTips;
    public UILabel LbL_Cash;
    DBManager script_DBManager;
    AlertMgr script_AlertMgr;
    DaoGuanXT_DB.DaoGuan_Price tmp;

    CustomDelegate.AppDelegate n_FunctionDelegate;
    /// <summary>
    /// Set by the server callback and cleared by Update, so the alert result is given from Update
    /// rather than inside the callback.
    /// </summary>
    bool b_FinshVisitServe;
	// Use this for initialization
	void Start () {
        FindDB();
        n_FunctionDelegate = new CustomDelegate.AppDelegate(FinshVisitServe);
	}

    void OnEnable()
    {
        // Unity calls OnEnable before Start, so the lookups must also happen here before tmp is
        // read.
        FindDB();
        LbL_Cash.text = tmp.DaHuiFuYao.ToString();
    }

    void FindDB()
    {
        if (script_AlertMgr == null)
        {
            script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }

        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }

        // tmp holds the price that ShiYong compares with the player's cash.
        tmp = script_DBManager.m_DaoGuanXT_DB.F_GetDaoGuan_Price();
        DaoGuanXT_DB.DaoGuan_Price tmp1 = script_DBManager.m_DaoGuanXT_DB.F_GetDaoGuan_Price();
        LbL_Cash.text = tmp1.DaHuiFuYao.ToString();
        
    }

    

	// Update is called once per frame
	void Update ()
    {
        if (b_FinshVisitServe)
        {
            b_FinshVisitServe = false;
            script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
        }
	}

    /// <summary>
    /// Accepts every request without reading par.
    /// </summary>
    public override bool F_ShowAlert(string par)
    {
        return true;
    }

    void ShiYong()
    {
        Debug.Log("ShiYong_________");
        // Cash equal to the price counts as enough. n_FunctionDelegate is built in Start, so this
        // depends on Start having run.
        if (script_DBManager.m_PlayerDB.F_getPlayerCash() >= tmp.DaHuiFuYao)
        {
            script_DBManager.m_DaoGuanXT_DB.GetMsgFormServer_DaoGuan_Use(DaoGuanXT_DB.EM_UseDaoGuan.HuiFuYao, n_FunctionDelegate);
        }
        else
        {
            script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
            script_AlertMgr.F_ShowAlert(GuanQia_NotEnoughTips, string.Empty);
        }
    }

    void QuXiao()
    {
        script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
        Debug.Log("QuXiao__________");
    }

    void FinshVisitServe()
    {
        b_FinshVisitServe = true;
    }
}
