/*
 * Fades a UIWidget's alpha once. Start sets the starting alpha, F_Play arms the fade, and Update
 * lerps from m_FromAlpha to m_ToAlpha over m_PlayTime seconds. When the fade ends it sets
 * m_IsPlayed, so any later F_Play call returns at once.
 */
using UnityEngine;

/// <summary>
/// 大招特效里的图片渐变: F_Play 后透明度在 m_PlayTime 秒内从 m_FromAlpha 变到 m_ToAlpha.
/// F_Play 可每帧调用, 只播一次.
/// </summary>
public class ChangeUISpr_Alpha : MonoBehaviour
{
    public float m_FromAlpha = 0f;
    public float m_ToAlpha = 1f;
    public float m_PlayTime = 0.5f;

    private UIWidget m_Widget;
    private bool m_IsPlaying = false;
    private bool m_IsPlayed = false;
    private float m_Time = 0f;

    void Start()
    {
        m_Widget = GetComponent<UIWidget>();
        if (m_Widget != null && !m_IsPlayed)
        {
            m_Widget.alpha = m_FromAlpha;
        }
    }

    public void F_Play()
    {
        if (m_IsPlaying || m_IsPlayed)
        {
            return;
        }
        m_IsPlaying = true;
        m_Time = 0f;
    }

    void Update()
    {
        if (!m_IsPlaying)
        {
            return;
        }
        m_Time += Time.deltaTime;
        // A zero or negative m_PlayTime jumps straight to the end value. For example, 0.25 s into
        // a 0.5 s fade gives a factor of 0.5, which is halfway between the two alphas.
        float tFactor = m_PlayTime > 0f ? Mathf.Clamp01(m_Time / m_PlayTime) : 1f;
        if (m_Widget != null)
        {
            m_Widget.alpha = Mathf.Lerp(m_FromAlpha, m_ToAlpha, tFactor);
        }
        if (tFactor >= 1f)
        {
            m_IsPlaying = false;
            m_IsPlayed = true;
        }
    }
}
