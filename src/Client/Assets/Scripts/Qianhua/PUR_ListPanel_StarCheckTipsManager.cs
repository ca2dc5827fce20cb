/*
 * Alert panel whose two button methods report OK or Cancel, each with an empty return string, to
 * the AlertMgr on the EventManager-tagged object. F_ShowAlert accepts any parameter and just
 * returns true.
 */
using UnityEngine;

/**
 * 筛选界面介绍面板管理类
 */
public class PUR_ListPanel_StarCheckTipsManager : IAlertBase
{
    public PUR_ListPanel_StarCheckTipsManager()
    {

    }

    /**
     * 确认按钮事件
     */
    public void F_MakeSureButton()
    {
        GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
    }

    /**
     * 取消按钮事件
     */
    public void F_CloseButton()
    {
        GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel, string.Empty);
    }

    public override bool F_ShowAlert(string par)
    {
        return true;
    }
}
