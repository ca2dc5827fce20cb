/*
 * Plays the hit flash on a boss and then brings the boss back into view. Start loads one effect
 * atlas into an AnimHandle at speed 12. F_PlaySwitch hides the monster's background, foreground,
 * health bar and its own sprite, shows the effect sprite and starts playback, and Update advances
 * the handle each frame. The callback BossstepAnim_NotDeath, given to the handle by name, swaps
 * the visibility back once the animation index reaches 12.
 */
using UnityEngine;


public class BossHitEnemyEffectAnim : MonoBehaviour
{
    public GameObject Anim_bg;                              // 怪物BG
    public GameObject Anim_fg;                              // 怪物雪花

    // 光
    public GameObject HitEnemyEffect;                       // 特效光效

    // 血条动画
    public GameObject Hpbg;
    public GameObject Hpfg;

    // 特效TextureAtlas
    public GameObject Eff_Huo_Atlas0;

    // 特效计时器
    private int m_AnimPlaySpeed = 12;
    private AnimHandle m_playAnimHandle = new AnimHandle();

    //  初始化对象
    private void initEffAnimObj()
    {        
        m_playAnimHandle.F_SetPlayAnimObj(HitEnemyEffect.GetComponent<UIFilledSprite>());
        m_playAnimHandle.F_AddAnimAtlas(Eff_Huo_Atlas0.GetComponent<UIAtlas>());
        m_playAnimHandle.AnimPlaySpeed = m_AnimPlaySpeed;
    }

    // 受击回调

    private void BossstepAnim_NotDeath()
    {
        // From index 12 on, each step reverses every enable change made in F_PlaySwitch, so the
        // two lists of sprites must be kept matching when one is edited.
        if (m_playAnimHandle.AnimPlayIndex >= 12)
        {
            // 关光
            HitEnemyEffect.GetComponent<UIFilledSprite>().enabled = false;

            // 开Bg
            Anim_bg.GetComponent<UIFilledSprite>().enabled = true;
            Anim_fg.GetComponent<UIFilledSprite>().enabled = true;
            Hpbg.GetComponent<UIFilledSprite>().enabled = true;
            Hpfg.GetComponent<UIFilledSprite>().enabled = true;

            // 开怪物本身
            base.gameObject.GetComponent<UIFilledSprite>().enabled = true;
        }

    }

    // 开始特效动画
    public void F_PlaySwitch()
    {
        // 光开启
        HitEnemyEffect.GetComponent<UIFilledSprite>().enabled = true;

        // 关Bg
        Anim_bg.GetComponent<UIFilledSprite>().enabled = false;
        Anim_fg.GetComponent<UIFilledSprite>().enabled = false;
        Hpbg.GetComponent<UIFilledSprite>().enabled = false;
        Hpfg.GetComponent<UIFilledSprite>().enabled = false;

        // 关怪物本身
        base.gameObject.GetComponent<UIFilledSprite>().enabled = false;
        

        // The string must match the private callback's name, since nothing else in this class
        // calls BossstepAnim_NotDeath.
        m_playAnimHandle.F_StartPlayAnim(true, false, this.transform.gameObject, "BossstepAnim_NotDeath");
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
