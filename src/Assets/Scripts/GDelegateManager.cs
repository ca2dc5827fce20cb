using UnityEngine;

/// <summary>
/// 全局回调管理 (挂在 EventManager 物体上): 战斗动画场景结束后通知关卡
/// </summary>
public class GDelegateManager : MonoBehaviour
{
    /// <summary>
    /// Boss 战斗动画结束: 通知当前关卡 (RefreshEnemy_ByGuanQia) 收起战斗动画并结算
    /// </summary>
    public void CallFun_BossFightEnd()
    {
        RefreshEnemy_ByGuanQia tRefreshEnemy = RefreshEnemy_ByGuanQia.getInstance();
        if (tRefreshEnemy != null)
        {
            tRefreshEnemy.SendMessage("BossFightingEndFun", SendMessageOptions.DontRequireReceiver);
        }
    }
}
