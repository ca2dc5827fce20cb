/*
 * Plays the objects in Animats one after another, polled by Update. m_Index is -1 while idle;
 * PlayAnimat sets it to 0 and starts the first object, then each frame Update waits until the
 * current one reports finished, advances and starts the next. After the last one the index returns
 * to -1 and the finish message is sent once. Objects with neither a sprite animation nor a tween
 * sequence wait mInterval seconds.
 */
using UnityEngine;

/// <summary>
/// 动画序列: 依次播放 Animats 里的每个物体 (物体上的帧动画 NSpriteAnimation 或缓动序列 TweenSequence),
/// 上一个播完再播下一个; 全部播完向 go 发送 callWhenFinished 消息 (参数为本序列).
/// </summary>
public class AnimationSequence : MonoBehaviour
{
    public GameObject[] Animats;
    public float mInterval = 0.5f;          //没有动画组件的物体停留的秒数
    public bool mPlayOnEnable = true;       //激活时自动播放
    public GameObject go;                   //接收播完消息的物体
    public string callWhenFinished;         //播完的消息名

    private int m_Index = -1;               //正在播放的序号, -1 为没在播放
    private float m_WaitTime = 0f;

    void OnEnable()
    {
        if (mPlayOnEnable)
        {
            PlayAnimat();
        }
    }

    /// <summary>
    /// 从第一个物体开始播放
    /// </summary>
    public void PlayAnimat()
    {
        if (Animats == null)
        {
            // An empty array makes the next Update finish the sequence at once and still send the
            // message.
            Animats = new GameObject[0];
        }
        m_Index = 0;
        StartAnimat(m_Index);
    }

    void Update()
    {
        if (m_Index < 0)
        {
            return;
        }
        if (m_Index < Animats.Length && !IsAnimatFinished(Animats[m_Index]))
        {
            return;
        }
        m_Index++;
        if (m_Index < Animats.Length)
        {
            StartAnimat(m_Index);
            return;
        }
        m_Index = -1;
        if (go != null && !string.IsNullOrEmpty(callWhenFinished))
        {
            go.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void StartAnimat(int nIndex)
    {
        // The wait timer is reset for every step, including null or out-of-range entries, so only
        // the current object's wait counts down.
        m_WaitTime = mInterval;
        if (nIndex >= Animats.Length || Animats[nIndex] == null)
        {
            return;
        }
        GameObject tAnimat = Animats[nIndex];
        tAnimat.SetActive(true);
        UIWidget[] tWidgets = tAnimat.GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < tWidgets.Length; i++)
        {
            tWidgets[i].enabled = true;
        }
        NSpriteAnimation tSpriteAnimation = tAnimat.GetComponent<NSpriteAnimation>();
        if (tSpriteAnimation != null && tSpriteAnimation.GetCurAnimation() == null)
        {
            tSpriteAnimation.PlayDefaultAnimation();
        }
        TweenSequence tTweenSequence = tAnimat.GetComponent<TweenSequence>();
        if (tTweenSequence != null && !tTweenSequence.isRunning)
        {
            tTweenSequence.RunSequence();
        }
    }

    /// <summary>
    /// 物体上的动画是否播完 (循环的帧动画不等); 没有动画组件的等 mInterval 秒
    /// </summary>
    private bool IsAnimatFinished(GameObject nAnimat)
    {
        // Null entries count as finished right away.
        if (nAnimat == null)
        {
            return true;
        }
        NSpriteAnimation tSpriteAnimation = nAnimat.GetComponent<NSpriteAnimation>();
        TweenSequence tTweenSequence = nAnimat.GetComponent<TweenSequence>();
        if (tSpriteAnimation == null && tTweenSequence == null)
        {
            m_WaitTime -= Time.deltaTime;
            return m_WaitTime <= 0f;
        }
        if (tSpriteAnimation != null)
        {
            NSpriteAnimation.UIAnimation tCur = tSpriteAnimation.GetCurAnimation();
            // A looping sprite animation counts as finished at once, so the sequence moves on
            // without stopping it.
            if (tCur != null && !tCur.mLoop)
            {
                return false;
            }
        }
        if (tTweenSequence != null && tTweenSequence.isRunning)
        {
            return false;
        }
        return true;
    }
}
