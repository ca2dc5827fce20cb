using UnityEngine;

/// <summary>
/// 仙府 (关卡战斗) 面板: 切到面板时重新开始当前关卡
/// </summary>
public class XianFuPanelManager_ByGuanQia : MonoBehaviour
{
    public RefreshEnemy_ByGuanQia m_RefreshEnemy;

    /// <summary>
    /// 重置面板: 刷新背景, 重新开始当前关卡的战斗流程
    /// </summary>
    public void ResetPanel()
    {
        if (m_RefreshEnemy == null)
        {
            m_RefreshEnemy = GetComponentInChildren<RefreshEnemy_ByGuanQia>();
        }
        if (m_RefreshEnemy != null)
        {
            m_RefreshEnemy.ResetXianfu();
        }
    }
}
