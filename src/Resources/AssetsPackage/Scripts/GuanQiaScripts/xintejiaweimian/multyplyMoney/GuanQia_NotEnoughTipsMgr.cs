/*
 * Handles the popup shown when yuanbao runs short. Start finds the alert manager and the DB
 * manager through tagged objects. F_ShowAlert needs no setup and just reports success. Both
 * buttons first set the alert's return value to forgo. The recharge button then either sends a
 * buy-cash request directly for the Web91 game type or opens the shop's buy-cash alert.
 */
using UnityEngine;
/// <summary>
/// 元宝不足提示浮层
/// </summary>
public class GuanQia_NotEnoughTipsMgr : IAlertBase 
{
    AlertMgr script_AlertMgr;
    DBManager n_DBManager;
	// Use this for initialization
	void Start () 
    {
        FindDB();
	}

    /// <summary>
    /// 显示弹层
    /// </summary>
    /// <param name="par"></param>
    /// <returns></returns>
    public override bool F_ShowAlert(string par)
    {
        // par is ignored, and the popup always accepts being shown.
        return true;
    }
    /// <summary>
    /// 绑定弹层
    /// </summary>
    void FindDB()
    {
        if (script_AlertMgr == null)
        {
            script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
    }
    /// <summary>
    /// 响应按钮，充值
    /// </summary>
    void ClickChongZhi()
    {
        Debug.Log("ClickChongZhi_______");
        script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
        // Only Web91 skips the in-game shop and goes straight to the shop DB request.
        if (n_DBManager.V_GameType == EM_GameVerType.Web91)
        {
            n_DBManager.m_ShopDB.F_SendBuyCash91Request(null);
        }
        else
        {
            script_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.Shop_BuyCashUI, string.Empty);
        }
    }
    /// <summary>
    /// 响应按钮，关闭
    /// </summary>
    void ClicGuanBi()
    {
        Debug.Log("ClicGuanBi__________");
        script_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
    }
}
