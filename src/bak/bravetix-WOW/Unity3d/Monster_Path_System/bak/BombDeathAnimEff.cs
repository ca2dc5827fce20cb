/*
 * Plays a one-shot frame animation through AnimHandle on Taget, using the atlases in UIAtlas_Anim.
 * When CallBack_Fun runs at AnimPlayIndex 4, it stops the animation and shows nBgSprite. Update
 * then fades both sprites over a countdown and destroys the parent object. Init must run before
 * Play, as Start does.
 */
using UnityEngine;

public class BombDeathAnimEff : MonoBehaviour
{
    public UISprite Taget;
    public UISprite nBgSprite;
    public UIAtlas[] UIAtlas_Anim;
    public UIAtlas mUIAtlasBG;
    public int FrameSpeed = 12;
    private int FrameCount = 5;

    private CustomDelegate.AppDelegate m_AnimFinishDelegate;

    private AnimHandle m_playAnimHandle = new AnimHandle();

    private GameSoundManager script_GameSoundManager;

    void Start()
    {
        Init();
        Play();
    }
    void Update()
    {
        // While timeScale is below 0.5, the parent is destroyed. Destroy is deferred, so the rest
        // of this Update still runs.
        if (Time.timeScale < 0.5f)
        {
            Destroy(gameObject.transform.parent.gameObject);
        }
        // nTimeOut is -1 until the fade begins. From 12 it counts down, removing 0.1 alpha per
        // frame, and at 1 it destroys the parent. Meanwhile the animation is not updated.
        if (nTimeOut > 0)
        {
            if (nTimeOut == 1)
            {
                Destroy(gameObject.transform.parent.gameObject);
            }
            nBgSprite.alpha -= 0.1f;
            Taget.alpha -= 0.1f;
            nTimeOut--;
        }
        else
        {
            m_playAnimHandle.F_Update();
        }
    }

    void Init()
    {

        // The background sits at the world origin and stays hidden until the callback shows it.
        nBgSprite.transform.position = new Vector3(0, 0, 0);
        nBgSprite.gameObject.SetActive(false);
        m_playAnimHandle.F_SetPlayAnimObj(Taget);
        m_playAnimHandle.AnimPlaySpeed = FrameSpeed;
        for (int i = 0; i < UIAtlas_Anim.Length; i++)
        {
            m_playAnimHandle.F_AddAnimAtlas(UIAtlas_Anim[i]);
        }
        
    }

    void CallBack_Fun()
    {
        if (m_playAnimHandle.AnimPlayIndex == 4)
        {
            F_Stop_LoopTrue();
            // Without nBgSprite no countdown starts, so only the timeScale check destroys the
            // parent.
            if (nBgSprite)
            {
                nBgSprite.gameObject.SetActive(true);
                nTimeOut = 12;
            }
        }
    }
    int nTimeOut = -1;
    public void Play(CustomDelegate.AppDelegate _appDele = null)
    {
        m_AnimFinishDelegate = _appDele;
        // This passes this object and the name CallBack_Fun. F_Play_LoopTrue passes neither, and
        // its second flag is true.
        m_playAnimHandle.F_StartPlayAnim(true, false, this.gameObject, "CallBack_Fun");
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
