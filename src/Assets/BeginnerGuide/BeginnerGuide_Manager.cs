using UnityEngine;

/// <summary>
/// 新手引导管理器, 挂在 "NetManager" 标签对象上。
/// 各引导界面 (首次讨伐, 首次强化, 首次挑战关卡, 新手引导主界面, 账号管理, 底部导航栏) 启动时取得它的引用;
/// 引导步骤本身由各界面自己与 LoginDB 的引导记录管理, 这里不需要其他成员。
/// </summary>
public class BeginnerGuide_Manager : MonoBehaviour
{
}
