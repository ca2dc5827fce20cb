/*
 * Click handler that calls F_MakeSureButton on the assigned tips manager, which reports OK to the
 * alert manager.
 */
using UnityEngine;

/**
 * 筛选界面介绍面板确认排序按钮
 */
public class PUR_ListPanel_StarCheckTipsMakeSureButton : MonoBehaviour 
{
    /// <summary>
    /// 筛选界面面板管理类
    /// </summary>
    public PUR_ListPanel_StarCheckTipsManager n_PURListPanelStarCheckTipsManager;

	void OnClick () 
    {
        n_PURListPanelStarCheckTipsManager.F_MakeSureButton();
	}
}
