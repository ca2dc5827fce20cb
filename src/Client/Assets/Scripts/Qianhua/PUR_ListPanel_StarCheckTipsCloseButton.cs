/*
 * Click handler that calls F_CloseButton on the assigned tips manager, which reports Cancel to the
 * alert manager.
 */
using UnityEngine;

/**
 * 筛选界面介绍面板关闭按钮
 */
public class PUR_ListPanel_StarCheckTipsCloseButton : MonoBehaviour
{
    /// <summary>
    /// 筛选界面面板管理类
    /// </summary>
    public PUR_ListPanel_StarCheckTipsManager n_PURListPanelStarCheckTipsManager;

	void OnClick () 
    {
        n_PURListPanelStarCheckTipsManager.F_CloseButton();
	}
}
