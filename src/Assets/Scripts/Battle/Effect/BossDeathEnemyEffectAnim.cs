/*
 * Plays a boss's death effect as a frame animation through an AnimHandle. Start loads two effect
 * atlases into the handle at speed 12. F_PlaySwitch shows the effect sprite, hides the monster's
 * background, foreground and both health-bar sprites, and starts playback, while Update advances
 * the handle every frame. The handle is given BossstepAnim_Death by name as its callback, and that
 * method reports the end to the HitTheEnemy component on the same object.
 */
using UnityEngine;

public class BossDeathEnemyEffectAnim : MonoBehaviour {

    public GameObject Anim_bg;                              // 怪物BG
    public GameObject Anim_fg;

    // 光
    public GameObject HitEnemyEffect;                       // 特效光效

    // 特效TextureAtlas
    public GameObject Eff_Huo_Atlas1;
    public GameObject Eff_Huo_Atlas2;


    private int m_AnimPlaySpeed = 12;
    private AnimHandle m_playAnimHandle = new AnimHandle();

    // 血条
    public GameObject Hpbg;
    public GameObject Hpfg;

    // ---------------------------------------------------------------------------

    // 初始化对象
    private void initEffAnimObj()
    {
        m_playAnimHandle.F_SetPlayAnimObj(HitEnemyEffect.GetComponent<UIFilledSprite>());
        m_playAnimHandle.F_AddAnimAtlas(Eff_Huo_Atlas1.GetComponent<UIAtlas>());
        m_playAnimHandle.F_AddAnimAtlas(Eff_Huo_Atlas2.GetComponent<UIAtlas>());
        m_playAnimHandle.AnimPlaySpeed = m_AnimPlaySpeed;
    }

    // 死亡动画回调

    private void BossstepAnim_Death()
    {
        // From index 16 onward each callback notifies HitTheEnemy, so that component must sit on
        // this same game object.
        if (m_playAnimHandle.AnimPlayIndex >= 16)
        {
            base.gameObject.GetComponent<HitTheEnemy>().F_playDeathEnemyAnimOver();
        }
    }


    // 开始特效
    public void F_PlaySwitch()
    {
        HitEnemyEffect.GetComponent<UIFilledSprite>().enabled = true;

        Anim_bg.GetComponent<UIFilledSprite>().enabled = false;
        Anim_fg.GetComponent<UIFilledSprite>().enabled = false;
        Hpbg.GetComponent<UIFilledSprite>().enabled = false;
        Hpfg.GetComponent<UIFilledSprite>().enabled = false;
        
        // The callback is passed as a method-name string, so renaming BossstepAnim_Death means
        // changing this string too.
        m_playAnimHandle.F_StartPlayAnim(true, false, this.transform.gameObject, "BossstepAnim_Death");
    }

    ///////////////////////////////////////////

    // Use this for initialization
    void Start()
    {
        initEffAnimObj();
    }

    // Update is called once per frame
    void Update()
    {
        m_playAnimHandle.F_Update();
    }
}
