/*
 * Plays the hit effect on a normal enemy and brings its glow back afterwards unless the enemy has
 * died. Start finds the DBManager and loads atlases for the player's attack type into an
 * AnimHandle, along with two thresholds. Frames is the index at which the glow comes back, and
 * from FramesEnd on the glow returns only while hp is above zero and the effect sprite is hidden.
 * F_PlaySwitch or F_PlaySwitchX hides the glow, shows the effect and restarts playback with
 * stepAnim_NotDeath as the named callback, and PlayDeathEnemyEffectAnim calls F_StopPlayAnim
 * before its own effect.
 */
using UnityEngine;

public class PlayHitEnemyEffectAnim : MonoBehaviour
{
    // 受击效果
    public enum EffectType
    {
        Huo = 1
    }

   
    private DBManager script_DBManager;

    /// <summary>
    /// This object's UISprite, which the knife shake in stepAnim_NotDeath moves and tints.
    /// </summary>
    private UISprite script_UISprite;

    // 该怪物
    public GameObject Parent_Enemy;


    // 散开的光                                                     
    public GameObject Effect_Light;    

    // 散开的魔法骰子的光
    public GameObject Effect_Magic;    

    // 特效光效
    public GameObject HitEnemyEffect;

    // 播放的特效总帧数
    private int Frames;
    
    // 播放的特效按键抬起帧数
    private int FramesEnd;

    // 特效TextureAtlas
    public GameObject[] Eff_Huo_Atlas;
    public GameObject[] Eff_Bing_Atlas;
    public GameObject[] Eff_Lei_Atlas;

    // 刀子特效
    public GameObject[] Eff_Knife_Atlas;


    // 特效计时器
    private int m_AnimPlaySpeed = 12;

    private AnimHandle m_playAnimHandle = new AnimHandle();

    // ---------------------------------------------------------------------------

    // 初始化对象
    private void initEffAnimObj()
    {
        m_playAnimHandle.F_SetPlayAnimObj(HitEnemyEffect.GetComponent<UIFilledSprite>());

        // 根据角色中攻击的种类选择对应的atlas
        GameSoundManager.EM_FightEff effectType = script_DBManager.m_PlayerDB.F_getEffectType();
        // fire and knife load one atlas each, ice and mine load two, and any other type loads
        // none.
        if (effectType == GameSoundManager.EM_FightEff.fire)
        {
            m_playAnimHandle.F_AddAnimAtlas(Eff_Huo_Atlas[0].GetComponent<UIAtlas>());
        }
        else if (effectType == GameSoundManager.EM_FightEff.ice)
        {
            m_playAnimHandle.F_AddAnimAtlas(Eff_Bing_Atlas[0].GetComponent<UIAtlas>());
            m_playAnimHandle.F_AddAnimAtlas(Eff_Bing_Atlas[1].GetComponent<UIAtlas>());

        }
        else if (effectType == GameSoundManager.EM_FightEff.mine)
        {
            m_playAnimHandle.F_AddAnimAtlas(Eff_Lei_Atlas[0].GetComponent<UIAtlas>());
            m_playAnimHandle.F_AddAnimAtlas(Eff_Lei_Atlas[1].GetComponent<UIAtlas>());
        }
        else if (effectType == GameSoundManager.EM_FightEff.knife)
        {
            m_playAnimHandle.F_AddAnimAtlas(Eff_Knife_Atlas[0].GetComponent<UIAtlas>());
        }

        m_playAnimHandle.AnimPlaySpeed = m_AnimPlaySpeed;
        // Worked thresholds for ice (Frames 22, FramesEnd 12): from index 12 to 21 the effect is
        // hidden, at 22 the equality branch turns the glow on, and from 23 the FramesEnd branch
        // runs again. fire and knife use Frames -1, which only an index of -1 would match.
        if (effectType == GameSoundManager.EM_FightEff.fire)
        {
            Frames = -1;
            FramesEnd = 12;
        }
        else if (effectType == GameSoundManager.EM_FightEff.ice)
        {
            Frames = 22;
            FramesEnd = 12;

        }
        else if (effectType == GameSoundManager.EM_FightEff.mine)
        {
            Frames = 12;
            FramesEnd = 12;

        }
        else if (effectType == GameSoundManager.EM_FightEff.knife)
        {
            // 刀子特效
            Frames = -1;
            FramesEnd = 6;

        }

    }

    // 受击回调
    private void stepAnim_NotDeath()
    {
        // 高亮渐变动画
        if (m_playAnimHandle.AnimPlayIndex == Frames)
        {
            // 开光
            Effect_Light.GetComponent<UIFilledSprite>().enabled = true;

            // 开魔法骰子的光
            Effect_Magic.GetComponent<UIFilledSprite>().enabled = true;

            // Equality is checked first, so when Frames equals FramesEnd (mine, both 12) index 12
            // takes this branch. That branch shows the glow without checking hp and leaves the
            // effect visible, and index 13 then reaches the branch below.
            base.gameObject.GetComponent<UIFilledSprite>().enabled = true;
        }

        // 回复透明动画
        else if (m_playAnimHandle.AnimPlayIndex >= FramesEnd)
        {
            // A dead enemy keeps its glow hidden so the death effect can take over, and the effect
            // sprite is hidden either way.
            if (this.Parent_Enemy.GetComponent<Enemy_Info>().getEnemyHp() > 0)
            {
                // 开光
                Effect_Light.GetComponent<UIFilledSprite>().enabled = true;

                // 开魔法骰子的光
                Effect_Magic.GetComponent<UIFilledSprite>().enabled = true;

                base.gameObject.GetComponent<UIFilledSprite>().enabled = true;
            }
            HitEnemyEffect.GetComponent<UIFilledSprite>().enabled = false;
        }


        // 刀子特效
        // 伴随颤动动画
        GameSoundManager.EM_FightEff nEffect = script_DBManager.m_PlayerDB.F_getEffectType();
        // The type is re-read from DBManager on every step. For knife, indices up to 6 alternate:
        // odd ones pass the position one unit up with red and green lowered, and even ones pass it
        // one unit down in full white, giving a shake with a flicker.
        if( nEffect == GameSoundManager.EM_FightEff.knife)
        {
            if (m_playAnimHandle.AnimPlayIndex % 2 == 1 &&
            m_playAnimHandle.AnimPlayIndex <= 6)
            {
                m_playAnimHandle.F_SetImgMove(script_UISprite, transform.localPosition.x,
                                                    transform.localPosition.y + 1f,
                                                    transform.localPosition.z,
                                                    -1f,
                                                    -1f,
                                                    1f,
                                                    0.4314f,
                                                    0.471f,
                                                    -1f);
            }
            else if (m_playAnimHandle.AnimPlayIndex % 2 == 0 &&
                m_playAnimHandle.AnimPlayIndex <= 6)
            {
                m_playAnimHandle.F_SetImgMove(script_UISprite, transform.localPosition.x,
                                                    transform.localPosition.y - 1f,
                                                    transform.localPosition.z,
                                                    -1f,
                                                    -1f,
                                                    1f,
                                                    1f,
                                                    1f,
                                                    -1f);
            }
        }
    }

    // 开始特效
    public void F_PlaySwitch()
    {
        // For knife the glow and enemy sprite stay on, since the knife shake works on this
        // object's sprite.
        GameSoundManager.EM_FightEff effectType = script_DBManager.m_PlayerDB.F_getEffectType();
        if ( effectType == GameSoundManager.EM_FightEff.fire ||
             effectType == GameSoundManager.EM_FightEff.ice  ||
             effectType == GameSoundManager.EM_FightEff.mine)
        {
            // 关闭掉自己的光
            Effect_Light.GetComponent<UIFilledSprite>().enabled = false;

            // 关闭掉自己的魔法骰子的光
            Effect_Magic.GetComponent<UIFilledSprite>().enabled = false;

            base.gameObject.GetComponent<UIFilledSprite>().enabled = false;
        }

        // 光开启
        HitEnemyEffect.GetComponent<UIFilledSprite>().enabled = true;
        // Any playback already running is stopped before the new run starts, so a hit that arrives
        // during an effect begins a fresh one.
        F_StopPlayAnim();
        m_playAnimHandle.F_StartPlayAnim(true, false, this.transform.gameObject, "stepAnim_NotDeath");
    }

    /// <summary>
    /// PlayDeathEnemyEffectAnim calls this to halt the hit effect before the death effect starts.
    /// </summary>
    public void F_StopPlayAnim()
    {
        m_playAnimHandle.F_StopPlayAnim();
    }


    // Use this for initialization
    void Start()
    {
        // FindDB must come first because initEffAnimObj reads script_DBManager.
        FindDB();

        initEffAnimObj();
    }

    // Update is called once per frame
    void Update()
    {
        m_playAnimHandle.F_Update();
    }

    /// <summary>
    /// Caches the DBManager-tagged object's DBManager and this object's UISprite on first use.
    /// </summary>
    void FindDB()
    {
        if (null == script_DBManager)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (null == script_UISprite)
        {
            script_UISprite = GetComponent<UISprite>();
        }
    }

    /// <summary>
    /// 使用前判断该对象是否已经关闭并且做了F_ReSet操作
    /// </summary>
    /// <param name="nType"></param>    nType 0雷   其他火
    public void F_ChangeAnimation(int nType = 0)
    {
        // nType 0 loads two mine atlases with both thresholds set to 12. Any other value loads one
        // fire atlas with Frames -1 and FramesEnd 12.
        m_playAnimHandle.F_ReSet();
        m_playAnimHandle.F_SetPlayAnimObj(HitEnemyEffect.GetComponent<UIFilledSprite>());
        if (nType == 0)
        {
            m_playAnimHandle.F_AddAnimAtlas(Eff_Lei_Atlas[0].GetComponent<UIAtlas>());
            m_playAnimHandle.F_AddAnimAtlas(Eff_Lei_Atlas[1].GetComponent<UIAtlas>());
            Frames = 12;
            FramesEnd = 12;
        }
        else
        {
            m_playAnimHandle.F_AddAnimAtlas(Eff_Huo_Atlas[0].GetComponent<UIAtlas>());
            Frames = -1;
            FramesEnd = 12;
        }
        m_playAnimHandle.AnimPlaySpeed = m_AnimPlaySpeed;

    }

    /// <summary>
    /// Same as F_PlaySwitch, except that the glow and enemy sprite are hidden for every attack
    /// type.
    /// </summary>
    public void F_PlaySwitchX()
    {
        // 关闭掉自己的光
        Effect_Light.GetComponent<UIFilledSprite>().enabled = false;

        // 关闭掉自己的魔法骰子的光
        Effect_Magic.GetComponent<UIFilledSprite>().enabled = false;

        base.gameObject.GetComponent<UIFilledSprite>().enabled = false;

        // 光开启
        HitEnemyEffect.GetComponent<UIFilledSprite>().enabled = true;

        F_StopPlayAnim();
        m_playAnimHandle.F_StartPlayAnim(true, false, this.transform.gameObject, "stepAnim_NotDeath");
    }
}
