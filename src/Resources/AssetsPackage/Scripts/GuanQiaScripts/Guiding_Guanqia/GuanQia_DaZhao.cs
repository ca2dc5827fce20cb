/*
 * Plays frame animations for four effects on one UISprite. Init gives each AnimHandle the Taget
 * sprite, FrameSpeed and its own atlas array. Start then starts only the Bing handle, and Update
 * ticks all four handles every frame, so any handle started later also advances.
 */
using UnityEngine;


public class GuanQia_DaZhao : MonoBehaviour
{
    public enum EM_DaZhao
    {
        none = 0,
        Bing,
        Dao,
        Huo,
        Lei
    }

    /// 
    /// 要播放动画的对象
    /// 
    public GameObject Taget;
    public UIAtlas[] UIAtlas_Bing;
    public UIAtlas[] UIAtlas_Dao;
    public UIAtlas[] UIAtlas_Huo;
    public UIAtlas[] UIAtlas_Lei;
    public int FrameSpeed = 12;
    /// <summary>
    /// All four handles drive the same UISprite, so any that run together write frames to one
    /// sprite.
    /// </summary>
    AnimHandle m_playAnimHandle_Bing = new AnimHandle();
    AnimHandle m_playAnimHandle_Dao = new AnimHandle();
    AnimHandle m_playAnimHandle_Huo = new AnimHandle();
    AnimHandle m_playAnimHandle_Lei = new AnimHandle();

    // Use this for initialization
    void Start()
    {
        // Init must come first so the Bing handle has its sprite, speed and atlases before it
        // starts.
        Init();
        m_playAnimHandle_Bing.F_StartPlayAnim(true);
    }
    // Update is called once per frame
    // 更新肯定是放在Update中的。。
    void Update()
    {
        m_playAnimHandle_Bing.F_Update();
        m_playAnimHandle_Dao.F_Update();
        m_playAnimHandle_Huo.F_Update();
        m_playAnimHandle_Lei.F_Update();
    }

    /// 
    /// 初始化
    /// 
    void Init()
    {
        // Taget must carry a UISprite. It is fetched once and shared by every handle.
        UISprite uiSprite = Taget.GetComponent<UISprite>();
        m_playAnimHandle_Bing.F_SetPlayAnimObj(uiSprite);
        m_playAnimHandle_Bing.AnimPlaySpeed = FrameSpeed;

        // Atlases are handed over in inspector array order. An empty array leaves that handle with
        // no atlas.
        for (int i = 0; i < UIAtlas_Bing.Length; i++)
        {
            m_playAnimHandle_Bing.F_AddAnimAtlas(UIAtlas_Bing[i]);
        }

        m_playAnimHandle_Dao.F_SetPlayAnimObj(uiSprite);
        m_playAnimHandle_Dao.AnimPlaySpeed = FrameSpeed;

        for (int i = 0; i < UIAtlas_Dao.Length; i++)
        {
            m_playAnimHandle_Dao.F_AddAnimAtlas(UIAtlas_Dao[i]);
        }

        m_playAnimHandle_Huo.F_SetPlayAnimObj(uiSprite);
        m_playAnimHandle_Huo.AnimPlaySpeed = FrameSpeed;

        for (int i = 0; i < UIAtlas_Huo.Length; i++)
        {
            m_playAnimHandle_Huo.F_AddAnimAtlas(UIAtlas_Huo[i]);
        }

        m_playAnimHandle_Lei.F_SetPlayAnimObj(uiSprite);
        m_playAnimHandle_Lei.AnimPlaySpeed = FrameSpeed;

        for (int i = 0; i < UIAtlas_Lei.Length; i++)
        {
            m_playAnimHandle_Lei.F_AddAnimAtlas(UIAtlas_Lei[i]);
        }


    }

}
