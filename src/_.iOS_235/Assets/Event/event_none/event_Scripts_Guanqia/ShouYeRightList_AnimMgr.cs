/*
 * Slides an object from an offset position back to its original local position after a delay.
 * F_TimeController_Enable places it at the hidden position and starts the timer. Update waits
 * m_WaitTime, or no time at all once F_IsCloseAD_SetTrue was called, then lerps over m_MoveTime
 * and stops.
 */
using UnityEngine;

/// <summary>
/// 首页右侧按钮列表的滑入动画: 打开计时后等 m_WaitTime 秒 (广告已关闭则不等) 从屏幕外滑到原位置
/// </summary>
public class ShouYeRightList_AnimMgr : MonoBehaviour
{
    public Vector3 m_HideOffset = new Vector3(200f, 0f, 0f);   //隐藏时相对原位置的偏移
    public float m_WaitTime = 1f;
    public float m_MoveTime = 0.3f;

    private Vector3 m_ShowPos;
    private bool m_IsInit = false;
    private bool m_IsTimeController = false;
    private bool m_IsCloseAD = false;
    private float m_Time = 0f;

    void Awake()
    {
        Init();
    }

    private void Init()
    {
        if (m_IsInit)
        {
            return;
        }
        m_IsInit = true;
        // The first captured position is the show position. Running Init only once stops later
        // calls from capturing the hidden position instead.
        m_ShowPos = transform.localPosition;
    }

    /// <summary>
    /// 打开 (关闭) 计时: 打开时列表先移出屏幕, 计时到了滑入
    /// </summary>
    public void F_TimeController_Enable(bool _isEnable)
    {
        Init();
        m_IsTimeController = _isEnable;
        m_Time = 0f;
        transform.localPosition = _isEnable ? m_ShowPos + m_HideOffset : m_ShowPos;
    }

    /// <summary>
    /// 广告已关闭: 不再等待, 直接滑入
    /// </summary>
    public void F_IsCloseAD_SetTrue()
    {
        m_IsCloseAD = true;
    }

    void Update()
    {
        if (!m_IsTimeController)
        {
            return;
        }
        m_Time += Time.deltaTime;
        float tWait = m_IsCloseAD ? 0f : m_WaitTime;
        if (m_Time < tWait)
        {
            return;
        }
        // For example, with a 1 s wait and a 0.3 s move, the factor is 0.5 at 1.15 s, so the
        // object is half way. A zero move time jumps straight to the show position.
        float tFactor = m_MoveTime > 0f ? Mathf.Clamp01((m_Time - tWait) / m_MoveTime) : 1f;
        transform.localPosition = Vector3.Lerp(m_ShowPos + m_HideOffset, m_ShowPos, tFactor);
        if (tFactor >= 1f)
        {
            m_IsTimeController = false;
        }
    }
}
