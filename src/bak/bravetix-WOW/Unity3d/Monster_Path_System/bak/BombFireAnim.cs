/*
 * Loops a frame animation on Taget, using the atlases from UIAtlas_Anim. Start calls Init and then
 * Play, and Update advances the AnimHandle every frame.
 */
using UnityEngine;
public class BombFireAnim : MonoBehaviour
{
    public UISprite Taget;
    public UIAtlas[] UIAtlas_Anim;

    public int FrameSpeed = 12;
    private int FrameCount = 5;
    private AnimHandle m_playAnimHandle = new AnimHandle();

    private GameSoundManager script_GameSoundManager;
    
    void Start()
    {
        Init();
        Play();
    }
    
    void Update()
    {
        // Only this component calls F_Update on the handle.
        m_playAnimHandle.F_Update();
    }

    void Init()
    {
        
        // The target and atlases are given to the handle before Start calls Play. Atlases are
        // added in array order.
        m_playAnimHandle.F_SetPlayAnimObj(Taget);
        m_playAnimHandle.AnimPlaySpeed = FrameSpeed;
        for (int i = 0; i < UIAtlas_Anim.Length; i++)
        {
            m_playAnimHandle.F_AddAnimAtlas(UIAtlas_Anim[i]);
        }
    }
    public void Play(CustomDelegate.AppDelegate _appDele = null)
    {
        // This makes the same call as F_Play_LoopTrue.
        m_playAnimHandle.F_StartPlayAnim(true, true, null, string.Empty);
    }

    public void F_Play_LoopTrue()
    {
        m_playAnimHandle.F_StartPlayAnim(true, true, null, string.Empty);
    }
    public void F_Stop_LoopTrue()
    {
        m_playAnimHandle.F_StopPlayAnim();
    }
}
