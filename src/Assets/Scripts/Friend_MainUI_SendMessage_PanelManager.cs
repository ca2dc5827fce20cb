/*
 * nData[1] is the account that messages are sent to, and nData[0] goes to the label manager for
 * display.
 */
using UnityEngine;
using System.Collections;

public class Friend_MainUI_SendMessage_PanelManager : Friend_MainUI_TipsPanel {

    public Friend_MainUI_SendMessage_ButtonManager n_ButtonManager;

    public override void F_InitData(ArrayList nData = null)
    {
        n_ButtonManager.F_SetPostValue(nData[1].ToString());
        GetComponent<Friend_MainUI_SendMessage_LableManager>().F_InitData(nData[0].ToString());
    }
}
