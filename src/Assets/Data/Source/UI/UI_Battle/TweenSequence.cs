/*
 * Plays a chain of UITweeners one after another. InitTweens runs once, from Awake or the first
 * RunSequence; if no tweens are assigned it gathers them from this object and its children, then
 * disables them all. RunSequence resets and plays the first tween. Update waits while the current
 * tween stays enabled, treats a disabled one as finished, and moves to the next. After the last
 * tween it sets the index back to -1 and calls the finished delegate.
 */
using UnityEngine;

/// <summary>
/// 缓动序列: 依次播放一组 UITweener (上一个播完再播下一个), 全部播完回调 SetFinishedDo 设置的委托.
/// 同一物体上可挂多个序列, 用 myName 区分; createMessage 等数据存储给回调方取用.
/// </summary>
public class TweenSequence : DataStorageMonoBehaviour
{
    public delegate void OnFinishedDo(TweenSequence nSequence);

    public string myName = string.Empty;
    public UITweener[] mTweens;                 //依次播放的缓动, 不填时取本物体及子物体上的全部缓动
    public bool mRunOnEnable = true;            //激活时自动播放

    private OnFinishedDo m_OnFinishedDo = null;
    private int m_Index = -1;                   //正在播放的缓动序号, -1 为没在播放

    /// <summary>
    /// 是否正在播放
    /// </summary>
    public bool isRunning
    {
        get { return m_Index >= 0; }
    }

    private bool m_IsInit = false;

    void Awake()
    {
        InitTweens();
    }

    /// <summary>
    /// 取缓动, 先全部停住, 由序列来播
    /// </summary>
    private void InitTweens()
    {
        if (m_IsInit)
        {
            return;
        }
        m_IsInit = true;
        if (mTweens == null || mTweens.Length == 0)
        {
            // The true argument includes tweens on inactive children.
            mTweens = GetComponentsInChildren<UITweener>(true);
        }
        for (int i = 0; i < mTweens.Length; i++)
        {
            if (mTweens[i] != null)
            {
                // Disabled so they do not all start by themselves. Update uses enabled as its
                // "still playing" signal.
                mTweens[i].enabled = false;
            }
        }
    }

    void OnEnable()
    {
        if (mRunOnEnable)
        {
            RunSequence();
        }
    }

    public void SetFinishedDo(OnFinishedDo nFinishedDo)
    {
        m_OnFinishedDo = nFinishedDo;
    }

    /// <summary>
    /// 从第一个缓动开始播放 (正在播放时重新开始)
    /// </summary>
    public void RunSequence()
    {
        InitTweens();
        m_Index = 0;
        PlayTween(m_Index);
    }

    void Update()
    {
        if (m_Index < 0)
        {
            return;
        }
        // A null entry or an out-of-range index falls through at once and is skipped.
        if (m_Index < mTweens.Length && mTweens[m_Index] != null && mTweens[m_Index].enabled)
        {
            return;
        }
        m_Index++;
        if (m_Index < mTweens.Length)
        {
            PlayTween(m_Index);
            return;
        }
        // The index is reset before the callback, so a callback may call RunSequence again to
        // start a new run.
        m_Index = -1;
        if (m_OnFinishedDo != null)
        {
            m_OnFinishedDo(this);
        }
    }

    private void PlayTween(int nIndex)
    {
        if (nIndex >= mTweens.Length || mTweens[nIndex] == null)
        {
            return;
        }
        // Resetting before Play makes a replayed tween start from its beginning.
        mTweens[nIndex].Reset();
        mTweens[nIndex].Play(true);
    }
}
