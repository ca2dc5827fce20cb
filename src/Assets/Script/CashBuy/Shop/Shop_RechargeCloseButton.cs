/*
 * Destroys the linked cash shop UI on press. Unless ControlManager's current button type is
 * Chuanguan, it also reports OK to the AlertMgr.
 */
using UnityEngine;

public class Shop_RechargeCloseButton : MonoBehaviour
{
    public GameObject n_CashBuyUI;

    /// <summary>
    /// 单击结束行的事件
    /// </summary>
    private void OnPress(bool bePress)
    {
        // Acts only on press-down. It also does nothing once n_CashBuyUI is destroyed or unset, so
        // repeated presses have no effect.
        if (bePress == true && n_CashBuyUI)
        {
            Destroy(n_CashBuyUI);

            GameObject nEventObj = GameObject.FindGameObjectWithTag("EventManager");

            ControlManager n_ControlManager = GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>();
            if (n_ControlManager.mGshowBtn_type != UnderBarNew_BtnMgr.showBtn_type.Chuanguan)
            {

                nEventObj.GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
            }
        }
    }
}
