/*
 * Handles the buy-confirmation alert. F_ShowAlert parses its parameter as an integer and stores it
 * on the buy button, and button clicks come back through F_ButtonFunction. Confirm reports that
 * index as text to the alert manager, while cancel and close both report Cancel with an empty
 * value.
 */
using UnityEngine;

public class Shop_BuyTipsButtonManager : IAlertBase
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
        // par must be a decimal integer string; anything else makes int.Parse throw before true is
        // returned.
        base.GetComponentInChildren<Shop_BuyTipsBtnObjManager>().n_ButtonBuy.GetComponent<Shop_BuyTipsButton>().F_SetButtonIndex(int.Parse(par.ToString()));
        return true;
    }

    public void F_ButtonFunction(ButtonType n_ButtonType, int Index)
    {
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

    //确认 0  买现金
    private void F_SureButton(int Index)
    {
        AlertMgr nAlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        // Example: a button given index 3 reports Confirm with "3".
        nAlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Confirm, Index.ToString());
    }

    //取消 1
    private void F_CancelButton()
    {
        AlertMgr nAlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        nAlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel, string.Empty);
        
    }

    //关闭界面 2
    private void F_CloseButton()
    {
        AlertMgr nAlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        nAlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel, string.Empty);
    }
    #endregion
}
