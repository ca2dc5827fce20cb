/*
 * Plays frame animations on a UISprite by swapping its spriteName through a list of atlas sprite
 * names. PlayAnimation or PlayDefaultAnimation finds a UIAnimation, or builds one from an atlas
 * name prefix, and passes it to StartAnimation. StartAnimation resets the shared playback counters
 * and shows the first frame unless a delay is set. Update then advances frames at the animation's
 * fps and counts finished passes against the requested play count. On the last pass it calls
 * FinishAnimation, which clears the current animation and then fires that animation's one-shot
 * finished delegate.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 精灵帧动画: 在同一物体的 UISprite 上按帧切换图集里的精灵名.
/// 一个物体可放多段动画 (mAnimations), 按名字播放; 没配置的名字按图集里同前缀的精灵组成一段.
/// 播放完成时回调 UIAnimation 上设置的委托; createMessage 等数据存储给回调方取用.
/// </summary>
public class NSpriteAnimation : DataStorageMonoBehaviour
{
    /// <summary>
    /// 全部帧动画的音效音量 (设置里关闭声音时为 0)
    /// </summary>
    public static float animatVolume = 1f;

    /// <summary>
    /// 一段帧动画
    /// </summary>
    [System.Serializable]
    public class UIAnimation
    {
        /// <summary>
        /// F_OnFinished passes only the animation object, so nSkillId arrives as its default of 0.
        /// </summary>
        public delegate void OnDelegateAnimationFinished(NSpriteAnimation nAnimation, int nSkillId = 0);

        public string mName = string.Empty;
        public float mFps = 12f;
        public bool mLoop = false;
        public List<string> mSpriteNames = new List<string>();
        public AudioClip mSound = null;         //开始播放时的音效

        [System.NonSerialized]
        private OnDelegateAnimationFinished m_FinishedDelegate = null;
        [System.NonSerialized]
        private bool m_IsDestroyWhenFinished = false;

        /// <summary>
        /// 设置播放完成的回调; isDestroyWhenFinished 为 true 时回调后销毁动画物体
        /// </summary>
        public void SetAnimationFinishedDelegate(OnDelegateAnimationFinished nDelegate, bool isDestroyWhenFinished = false)
        {
            m_FinishedDelegate = nDelegate;
            m_IsDestroyWhenFinished = isDestroyWhenFinished;
        }

        /// <summary>
        /// 播放完: 回调一次 (回调里可以重新播放或再设回调)
        /// </summary>
        internal void F_OnFinished(NSpriteAnimation nAnimation)
        {
            // The delegate and the destroy flag are copied and cleared before the call. A callback
            // that sets a new delegate or replays the animation therefore keeps its new settings
            // instead of having them wiped afterwards.
            OnDelegateAnimationFinished tDelegate = m_FinishedDelegate;
            bool tIsDestroy = m_IsDestroyWhenFinished;
            m_FinishedDelegate = null;
            m_IsDestroyWhenFinished = false;
            if (tDelegate != null)
            {
                tDelegate(nAnimation);
            }
            // The destroy request is carried out only after the callback has returned.
            if (tIsDestroy && nAnimation != null)
            {
                UnityEngine.Object.Destroy(nAnimation.gameObject);
            }
        }
    }

    public List<UIAnimation> mAnimations = new List<UIAnimation>();
    /// <summary>
    /// Out-of-range values are clamped when the default animation is played, so a bad index still
    /// picks the first or last entry.
    /// </summary>
    public int mDefaultIndex = 0;               //默认动画的序号
    public bool mPlayOnEnable = false;          //激活时播放默认动画
    /// <summary>
    /// When set, the sprite is resized to each new frame's image size right after the frame
    /// changes.
    /// </summary>
    public bool mPixelPerfect = true;
    public string mTag = string.Empty;

    private UISprite m_Sprite;
    /// <summary>
    /// Null means nothing is playing. Update returns early and ShowFrame does nothing while it is
    /// null.
    /// </summary>
    private UIAnimation m_CurAnimation = null;
    private int m_FrameIndex = 0;
    private float m_Delta = 0f;
    /// <summary>
    /// Seconds left before the first frame appears; Update counts it down before advancing any
    /// frames.
    /// </summary>
    private float m_Delay = 0f;
    private bool m_IsLoop = false;
    /// <summary>
    /// The number of passes requested. StartAnimation forces it to at least 1, and m_PlayedTimes
    /// counts the passes completed.
    /// </summary>
    private int m_PlayTimes = 1;
    private int m_PlayedTimes = 0;

    void OnEnable()
    {
        // Skips when an animation is already current, so re-enabling the object mid-animation does
        // not restart it.
        if (mPlayOnEnable && m_CurAnimation == null)
        {
            PlayDefaultAnimation();
        }
    }

    /// <summary>
    /// 按名字播放; nPlayTimes 为播放次数 (isLoop 时一直循环), nDelay 秒后开始
    /// </summary>
    public UIAnimation PlayAnimation(string nName, int nPlayTimes, bool isLoop, float nDelay = 0f)
    {
        UIAnimation tAnimation = FindAnimation(nName);
        if (tAnimation == null)
        {
            // An unknown name becomes a new animation made of the atlas sprites starting with
            // nName. It is added to mAnimations, so later calls find it by name instead of
            // rebuilding it.
            tAnimation = CreateAnimationByPrefix(nName);
            mAnimations.Add(tAnimation);
        }
        StartAnimation(tAnimation, nPlayTimes, isLoop, nDelay);
        return tAnimation;
    }

    /// <summary>
    /// 播放默认动画 (按它自己的循环设置)
    /// </summary>
    public UIAnimation PlayDefaultAnimation()
    {
        if (mAnimations.Count == 0)
        {
            // With nothing configured, an empty prefix collects every sprite in the atlas as the
            // default animation.
            mAnimations.Add(CreateAnimationByPrefix(string.Empty));
        }
        // For example, mDefaultIndex 5 with 2 animations plays index 1.
        UIAnimation tAnimation = mAnimations[Mathf.Clamp(mDefaultIndex, 0, mAnimations.Count - 1)];
        // Uses a play count of 1; the animation's own mLoop decides whether it repeats.
        StartAnimation(tAnimation, 1, tAnimation.mLoop, 0f);
        return tAnimation;
    }

    /// <summary>
    /// 正在播放的动画, 没有时为 null
    /// </summary>
    public UIAnimation GetCurAnimation()
    {
        return m_CurAnimation;
    }

    /// <summary>
    /// 停在当前帧, 不回调
    /// </summary>
    public void StopAnimation()
    {
        // The sprite keeps its current frame, and the finished delegate stays set because
        // F_OnFinished is not called.
        m_CurAnimation = null;
    }

    void Update()
    {
        if (m_CurAnimation == null)
        {
            return;
        }
        // The delay counts down first. On the frame it runs out, the first frame is shown, and the
        // leftover time is not added to m_Delta.
        if (m_Delay > 0f)
        {
            m_Delay -= Time.deltaTime;
            if (m_Delay > 0f)
            {
                return;
            }
            ShowFrame();
        }
        // An animation with no sprites or a non-positive fps finishes immediately, which also
        // avoids dividing by zero below.
        if (m_CurAnimation.mSpriteNames.Count == 0 || m_CurAnimation.mFps <= 0f)
        {
            FinishAnimation();
            return;
        }
        m_Delta += Time.deltaTime;
        float tRate = 1f / m_CurAnimation.mFps;
        // Catches up when one frame's time spans several sprite frames. At 12 fps the rate is
        // about 0.083 s, so a 0.2 s frame advances two sprite frames and keeps about 0.033 s for
        // next time.
        while (m_CurAnimation != null && m_Delta >= tRate)
        {
            m_Delta -= tRate;
            m_FrameIndex++;
            if (m_FrameIndex >= m_CurAnimation.mSpriteNames.Count)
            {
                m_PlayedTimes++;
                // For example, with nPlayTimes 3 and 4 sprites, the third time the index passes 3,
                // m_PlayedTimes reaches 3 and the animation ends.
                if (m_IsLoop || m_PlayedTimes < m_PlayTimes)
                {
                    m_FrameIndex = 0;
                }
                else
                {
                    // The index is pulled back to the last frame so the sprite rests on it.
                    m_FrameIndex = m_CurAnimation.mSpriteNames.Count - 1;
                    FinishAnimation();
                    return;
                }
            }
            ShowFrame();
        }
    }

    private void StartAnimation(UIAnimation nAnimation, int nPlayTimes, bool isLoop, float nDelay)
    {
        m_CurAnimation = nAnimation;
        m_IsLoop = isLoop;
        // A zero or negative count becomes a single pass.
        m_PlayTimes = nPlayTimes > 0 ? nPlayTimes : 1;
        m_PlayedTimes = 0;
        m_FrameIndex = 0;
        m_Delta = 0f;
        m_Delay = nDelay;
        // With a delay, the first frame waits for Update to finish the countdown.
        if (m_Delay <= 0f)
        {
            ShowFrame();
        }
        // The sound starts right away even if the first frame is delayed, and it is skipped when
        // the global volume is 0.01 or lower. An AudioSource is added the first time one is
        // needed.
        if (nAnimation.mSound != null && animatVolume > 0.01f)
        {
            AudioSource tAudio = GetComponent<AudioSource>();
            if (tAudio == null)
            {
                tAudio = gameObject.AddComponent<AudioSource>();
            }
            tAudio.PlayOneShot(nAnimation.mSound, animatVolume);
        }
    }

    private void FinishAnimation()
    {
        UIAnimation tAnimation = m_CurAnimation;
        // Cleared before the callback, so a callback that starts another animation is not
        // overwritten after it returns.
        m_CurAnimation = null;
        tAnimation.F_OnFinished(this);
    }

    private void ShowFrame()
    {
        // Also protects against an index past the end of the list.
        if (m_CurAnimation == null || m_FrameIndex >= m_CurAnimation.mSpriteNames.Count)
        {
            return;
        }
        UISprite tSprite = GetSprite();
        if (tSprite != null)
        {
            tSprite.spriteName = m_CurAnimation.mSpriteNames[m_FrameIndex];
            if (mPixelPerfect)
            {
                tSprite.MakePixelPerfect();
            }
        }
    }

    private UISprite GetSprite()
    {
        // The UISprite is looked up on first use and then cached.
        if (m_Sprite == null)
        {
            m_Sprite = GetComponent<UISprite>();
        }
        return m_Sprite;
    }

    private UIAnimation FindAnimation(string nName)
    {
        for (int i = 0; i < mAnimations.Count; i++)
        {
            if (mAnimations[i] != null && mAnimations[i].mName == nName)
            {
                return mAnimations[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 用图集里以 nPrefix 开头的精灵 (按名字排序) 组成一段动画
    /// </summary>
    private UIAnimation CreateAnimationByPrefix(string nPrefix)
    {
        UIAnimation tAnimation = new UIAnimation();
        tAnimation.mName = nPrefix;
        UISprite tSprite = GetSprite();
        if (tSprite != null && tSprite.atlas != null)
        {
            foreach (UIAtlas.Sprite tAtlasSprite in tSprite.atlas.spriteList)
            {
                // An empty prefix matches every sprite.
                if (string.IsNullOrEmpty(nPrefix) || tAtlasSprite.name.StartsWith(nPrefix))
                {
                    tAnimation.mSpriteNames.Add(tAtlasSprite.name);
                }
            }
            // Frames are ordered by this string sort, so numbered names need equal digit counts:
            // x10 sorts before x2.
            tAnimation.mSpriteNames.Sort();
        }
        return tAnimation;
    }
}
