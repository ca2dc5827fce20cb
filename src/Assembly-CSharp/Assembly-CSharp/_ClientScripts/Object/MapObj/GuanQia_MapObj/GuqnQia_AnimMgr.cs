/*
 * Plays a frame animation on the Taget sprite from the given atlases at FrameSpeed. Play runs it
 * once with CallBack_Fun as its callback; when the frame index equals FrameCount, the finish
 * delegate runs and the sprite is disabled. The loop variant passes no callback, so it never
 * finishes or hides the sprite, and F_Stop_LoopTrue ends it.
 */
using UnityEngine;

public class GuqnQia_AnimMgr : MonoBehaviour
{
    public UISprite Taget;
    public int FrameSpeed = 12, FrameCount;
    public UIAtlas[] UIAtlas_Anim;

    AnimHandle m_playAnimHandle = new AnimHandle();
    CustomDelegate.AppDelegate m_AnimFinishDelegate;
    GameSoundManager script_GameSoundManager;

    void Start()
    {
        Init();
    }

    void Update()
    {
        m_playAnimHandle.F_Update();
    }

    void Init()
    {
        m_playAnimHandle.F_SetPlayAnimObj(Taget);
        m_playAnimHandle.AnimPlaySpeed = FrameSpeed;
        for (int i = 0; i < UIAtlas_Anim.Length; i++)
        { m_playAnimHandle.F_AddAnimAtlas(UIAtlas_Anim[i]); }
    }

    void CallBack_Fun()
    {
        // The check is for equality, so if the index never takes the value of FrameCount, the
        // delegate never runs and the sprite stays visible.
        if (m_playAnimHandle.AnimPlayIndex == FrameCount)
        {
            if (m_AnimFinishDelegate != null) { m_AnimFinishDelegate(); }
            if (Taget != null) { Taget.enabled = false; }
        }
    }

    /// 动画播放
    public void Play(CustomDelegate.AppDelegate _appDele = null)
    {
        m_AnimFinishDelegate = _appDele;
        m_playAnimHandle.F_StartPlayAnim(true, false, this.gameObject, "CallBack_Fun");
    }
    /// 循环播放
    public void F_Play_LoopTrue()
    {
        m_playAnimHandle.F_StartPlayAnim(true, true, null, string.Empty);
    }
    public void F_Stop_LoopTrue()
    {
        m_playAnimHandle.F_StopPlayAnim();
    }
}
