/*
 * Handles the not-enough-cash alert's buttons. On a Web91 build, confirm sends a 91 cash-purchase
 * request with no callback; on other builds it reports Confirm with the index to the alert
 * manager. Cancel and close both report Cancel and then destroy this alert object at once.
 */
using UnityEngine;

public class Shop_NotEnoughTipsButtonManager : IAlertBase
{
    //按钮类型
    public enum ButtonType
    {
        SureButton = 0,
        CancelButton = 1,
        CloseButton = 2
    }

    public override bool F_ShowAlert(string par)
    {
        // Accepts any parameter and always reports that the alert was shown.
        return true;
    }

    public void F_ButtonFunction(ButtonType n_ButtonType, int Index = 0)
    {
        Debug.Log("__________n_ButtonType:::  " + n_ButtonType);

        switch (n_ButtonType)
        {
            case ButtonType.SureButton:
                    F_SureButton(Index);
                break;
            case ButtonType.CancelButton:
                F_CancelButton();
                break;
            case ButtonType.CloseButton:
                F_CloseButton();
                break;
        }
    }

    //执行按钮内容
    #region

    //确认
    private void F_SureButton(int Index = 0)
    {
		// On the Web91 path no result is reported and nothing is destroyed, so the alert stays
		// open.
		if (GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().V_GameType == EM_GameVerType.Web91) {
	        GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_ShopDB.F_SendBuyCash91Request(null);
		} else {
	        AlertMgr nAlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
	        nAlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Confirm, Index.ToString());
		}
    }

    //取消
    private void F_CancelButton()
    {
        AlertMgr nAlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        nAlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel, string.Empty);
		// The result is reported before the object is destroyed, so the alert manager is told even
		// though this component is removed right after.
		if (gameObject!=null) 
		{
			DestroyImmediate(gameObject);
		}
    }

    //关闭界面
    private void F_CloseButton()
    {
        AlertMgr nAlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        nAlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel, string.Empty);
        if (gameObject!=null)
        {
            DestroyImmediate(gameObject);
        }
    }
    #endregion
}
