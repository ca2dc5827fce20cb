/*
 * Plays the effect shown when a normal enemy dies, choosing its frames by the player's attack
 * type. Start finds the DBManager, loads the fire, ice, mine or knife atlases into an AnimHandle
 * with the frame count that counts as finished, then records the object's starting scale.
 * F_PlaySwitch, or F_PlaySwitchX for the beginner guide, hides the enemy's glow sprites, stops the
 * sibling PlayHitEnemyEffectAnim and starts playback with stepAnim_Death as the named callback.
 * That callback shakes and tints the sprite for knife, reports the death to HitTheEnemy once the
 * index reaches Frames, and can advance a guide step after five kills.
 */
using UnityEngine;

public class PlayDeathEnemyEffectAnim : MonoBehaviour {

    private DBManager script_DBManager;

    /// <summary>
    /// This object's UISprite, which the knife branch of stepAnim_Death passes to F_SetImgMove on
    /// each step.
    /// </summary>
    private UISprite  script_UISprite;

    // 散开的光                                                     
    public GameObject Effect_Light;    

    // 散开的魔法骰子的光
    public GameObject Effect_Magic;

    // 特效光效
    public GameObject HitEnemyEffect;

    // 总帧数
    private int Frames;

    // localScale
    private float localScale_X;
    /// <summary>
    /// The scale is captured once in Start, and each knife step multiplies these base values, so
    /// the per-step factors do not compound. Example: with a base scale of 2 at index 3, the sprite
    /// gets x = 2 × 1.15 = 2.3 and y = 2 × 0.7 = 1.4.
    /// </summary>
    private float localScale_Y;

    // 特效TextureAtlas
    public GameObject[] Eff_Huo_Atlas;
    public GameObject[] Eff_Bing_Atlas;
    public GameObject[] Eff_Lei_Atlas;

    // 刀子效果
    public GameObject[] Eff_knife_Atlas;

    /// <summary>
    /// Set by initEffAnimObj and forced to mine by F_PlaySwitchX; stepAnim_Death branches on this
    /// field, not on a fresh database read.
    /// </summary>
    private GameSoundManager.EM_FightEff effectType;
    /// <summary>
    /// The guide callback and step are stored by F_PlaySwitchX, and both must be set before a kill
    /// counts toward the guide.
    /// </summary>
    private CustomDelegate.BeginnerGuideStepDelegate n_BeginnerGuideStepDelegate;
    private BeginnerGuideDataType.BeginnerGuideStep n_Step;
    /// <summary>
    /// The kill counters are looked up only in F_ChangeAnimation, and n_Effect decides which of the
    /// two stepAnim_Death updates.
    /// </summary>
    FirstSkillManager n_FirstSkillManager;
    FirstEffectManager n_FirstEffectManager;

    /// <summary>
    /// A value of 0 selects FirstEffectManager as the kill counter, and any other value selects
    /// FirstSkillManager. F_ChangeAnimation sets it.
    /// </summary>
    int n_Effect = 0;
    private AnimHandle m_playAnimHandle = new AnimHandle();

    // ---------------------------------------------------------------------------

    // 初始化对象
    private void initEffAnimObj()
    {
        // This needs script_DBManager to be set, so Start calls FindDB before this method.
        m_playAnimHandle.F_SetPlayAnimObj(HitEnemyEffect.GetComponent<UIFilledSprite>());

        // 根据角色中攻击的种类选择对应的atlas
        effectType = script_DBManager.m_PlayerDB.F_getEffectType();

        // fire, ice and mine each load three atlases in array order, knife loads one, and any
        // other type loads none.
        if (effectType == GameSoundManager.EM_FightEff.fire)
        {
            m_playAnimHandle.F_AddAnimAtlas(Eff_Huo_Atlas[0].GetComponent<UIAtlas>());
            m_playAnimHandle.F_AddAnimAtlas(Eff_Huo_Atlas[1].GetComponent<UIAtlas>());
            m_playAnimHandle.F_AddAnimAtlas(Eff_Huo_Atlas[2].GetComponent<UIAtlas>());

        }
        else if (effectType == GameSoundManager.EM_FightEff.ice)
        {
            m_playAnimHandle.F_AddAnimAtlas(Eff_Bing_Atlas[0].GetComponent<UIAtlas>());
            m_playAnimHandle.F_AddAnimAtlas(Eff_Bing_Atlas[1].GetComponent<UIAtlas>());
            m_playAnimHandle.F_AddAnimAtlas(Eff_Bing_Atlas[2].GetComponent<UIAtlas>());

        }
        else if (effectType == GameSoundManager.EM_FightEff.mine)
        {
            m_playAnimHandle.F_AddAnimAtlas(Eff_Lei_Atlas[0].GetComponent<UIAtlas>());
            m_playAnimHandle.F_AddAnimAtlas(Eff_Lei_Atlas[1].GetComponent<UIAtlas>());
            m_playAnimHandle.F_AddAnimAtlas(Eff_Lei_Atlas[2].GetComponent<UIAtlas>());
        }
        else if (effectType == GameSoundManager.EM_FightEff.knife)
        {
            m_playAnimHandle.F_AddAnimAtlas(Eff_knife_Atlas[0].GetComponent<UIAtlas>());
        }

        m_playAnimHandle.AnimPlaySpeed = 12;

        // Frames is the index from which stepAnim_Death treats the effect as finished. For
        // example, fire finishes at index 35 and knife at index 8.
        if (effectType == GameSoundManager.EM_FightEff.fire)
        {
            Frames = 35;
        }
        else if (effectType == GameSoundManager.EM_FightEff.ice)
        {
            Frames = 33;
        }
        else if (effectType == GameSoundManager.EM_FightEff.mine)
        {
            Frames = 32;
        }
        else if (effectType == GameSoundManager.EM_FightEff.knife)
        {
            Frames = 8;
        }

    }


    // 受击回调
    private void stepAnim_Death()
    {
        // 刀子动画
        if (effectType == GameSoundManager.EM_FightEff.knife)
        {
            // Knife only: each index picks scale factors relative to the starting scale plus an
            // alpha, red, green and blue tint. Over the run the sprite widens and flattens, then
            // narrows and stretches tall, while blue fades from 1 to 0.18.
            float scale_x = 0f;
            float scale_y = 0f;
            
            float argb_a = 0f;
            float argb_r = 0f;
            float argb_g = 0f;
            float argb_b = 0f;
            
            // 文件夹下的真实贴图的播放序列刚好比算法下标小1
            switch (m_playAnimHandle.AnimPlayIndex)
            {
                case 1:     // （三张原文件夹的图片）
                    scale_x = localScale_X * 1.0f;
                    scale_y = localScale_Y * 1.0f;
                    argb_a = 1.0f;
                    argb_r = 1.0f;
                    argb_g = 1.0f;
                    argb_b = 1.0f;
                    break;
                case 2:     // （0003.png）
                    scale_x = localScale_X * 1.07f;
                    scale_y = localScale_Y * 0.85f;
                    argb_a = 1f;
                    argb_r = 0.2f;
                    argb_g = 0.22f;
                    argb_b = 1f;
                    break;
                case 3:     // （0002.png）
                    scale_x = localScale_X * 1.15f;
                    scale_y = localScale_Y * 0.7f;
                    argb_a = 1f;
                    argb_r = 0.43f;
                    argb_g = 0.47f;
                    argb_b = 1f;
                    break;
                case 4:     // （0004.png）
                    scale_x = localScale_X * 1.0f;
                    scale_y = localScale_Y * 0.9f;
                    argb_a = 1f;
                    argb_r = 0.43f;
                    argb_g = 0.47f;
                    argb_b = 0.84f;
                    break;
                case 5:     // （0005.png）
                    scale_x = localScale_X * 0.85f;
                    scale_y = localScale_Y * 1.13f;
                    argb_a = 1f;
                    argb_r = 0.43f;
                    argb_g = 0.47f;
                    argb_b = 0.68f;
                    break;
                case 6:    // （0006.png）
                    scale_x = localScale_X * 0.75f;
                    scale_y = localScale_Y * 1.35f;
                    argb_a = 1f;
                    argb_r = 0.43f;
                    argb_g = 0.47f;
                    argb_b = 0.5f;
                    break;
                case 7:    // （0007.png）
                    scale_x = localScale_X * 0.63f;
                    scale_y = localScale_Y * 1.55f;
                    argb_a = 1f;
                    argb_r = 0.43f;
                    argb_g = 0.47f;
                    argb_b = 0.34f;
                    break;
                case 8:     // （0008.png）
                    scale_x = localScale_X * 0.48f;
                    scale_y = localScale_Y * 1.75f;
                    argb_a = 1f;
                    argb_r = 0.43f;
                    argb_g = 0.47f;
                    argb_b = 0.18f;
                    break;
                // Any index outside 1 to 8 falls back to the base scale and an opaque white tint.
                default:
                    Debug.LogError(0);
                    scale_x = localScale_X * 1.0f;
                    scale_y = localScale_Y * 1.0f;
                    argb_a = 1.0f;
                    argb_r = 1.0f;
                    argb_g = 1.0f;
                    argb_b = 1.0f;
                    break;
            }

            // The current local position is passed as it is, so only the scale and tint change
            // between knife steps.
            m_playAnimHandle.F_SetImgMove(script_UISprite, transform.localPosition.x,
                transform.localPosition.y,
                transform.localPosition.z,
                scale_x,
                scale_y,
                argb_a,
                argb_r,
                argb_g,
                argb_b);
        }

        // From index Frames onward the death is reported to HitTheEnemy on this object. After that
        // the guide kill count is updated, but only when both a guide callback and a step are set.
        if (m_playAnimHandle.AnimPlayIndex >= Frames)
        {
            base.gameObject.GetComponent<HitTheEnemy>().F_playDeathEnemyAnimOver();

            if (n_BeginnerGuideStepDelegate != null && n_Step != BeginnerGuideDataType.BeginnerGuideStep.Null)
            {
                // The counter follows n_Effect, and the matching manager field must already have
                // been filled by F_ChangeAnimation with the same value.
                if (n_Effect == 0)
                {
                    n_FirstEffectManager.F_SetKillMonsterCount();

                    // The guide step fires only when the count equals exactly 5, so the fifth kill
                    // triggers it and the fourth or sixth does not.
                    if (n_FirstEffectManager.F_GetKillMonsterCount() == 5)
                    {
                        n_BeginnerGuideStepDelegate(n_Step);
                    }
                }
                else
                {
                    n_FirstSkillManager.F_SetKillMonsterCount();

                    if (n_FirstSkillManager.F_GetKillMonsterCount() == 5)
                    {
                        n_BeginnerGuideStepDelegate(n_Step);
                    }
                }
            }
        }
    }


    // 开始特效
    public void F_PlaySwitch()
    {
        // This local hides the effectType field, so the knife branch in stepAnim_Death still
        // follows the field's stored value.
        GameSoundManager.EM_FightEff effectType = script_DBManager.m_PlayerDB.F_getEffectType();
        // For knife the glow and enemy sprites stay visible, and the knife steps work on this
        // object's UISprite instead.
        if (effectType == GameSoundManager.EM_FightEff.fire ||
            effectType == GameSoundManager.EM_FightEff.ice ||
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

        // Stops the sibling PlayHitEnemyEffectAnim, whose stepAnim_NotDeath can re-enable the glow
        // sprites that were hidden above.
        base.GetComponent<PlayHitEnemyEffectAnim>().F_StopPlayAnim();

        // The callback name string must match stepAnim_Death exactly.
        m_playAnimHandle.F_StartPlayAnim(true, false, this.transform.gameObject, "stepAnim_Death");
    }

    ///////////////////////////////////////////

    // Use this for initialization
    void Start()
    {
        // FindDB must run first because initEffAnimObj reads script_DBManager.
        FindDB();

        initEffAnimObj();

        // The base scale is taken here, after setup, and is used by every knife step in
        // stepAnim_Death.
        localScale_X = transform.localScale.x;
        localScale_Y = transform.localScale.y;
    }

    // Update is called once per frame
    void Update()
    {
        m_playAnimHandle.F_Update();
    }

    /// <summary>
    /// Looks up the DBManager-tagged object's DBManager and this object's UISprite once each, and
    /// later calls keep the cached references.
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
    /// <param name="nEffect"></param>
    public void F_ChangeAnimation(int nEffect = 0)
    {
        // Stores which kill counter stepAnim_Death should update. The lookup below fills only the
        // matching manager and leaves it null if no object is tagged DataManager.
        n_Effect = nEffect;

        if (nEffect == 0)
        {
            if (n_FirstEffectManager == null)
            {
                GameObject nDataManager = GameObject.FindGameObjectWithTag("DataManager");
                if (nDataManager != null)
                {
                    n_FirstEffectManager = nDataManager.GetComponent<FirstEffectManager>();
                }
            }
        }
        else
        {
            if (n_FirstSkillManager == null)
            {
                GameObject nDataManager = GameObject.FindGameObjectWithTag("DataManager");
                if (nDataManager != null)
                {
                    n_FirstSkillManager = nDataManager.GetComponent<FirstSkillManager>();
                }
            }
        }
        // Rebuilds the handle with the mine atlases whatever the player's type, finishing at 32
        // frames at speed 12. nEffect changes only the kill counter, not the atlases.
        m_playAnimHandle.F_ReSet();
        m_playAnimHandle.F_SetPlayAnimObj(HitEnemyEffect.GetComponent<UIFilledSprite>());
        if (nEffect == 0)
        {
            m_playAnimHandle.F_AddAnimAtlas(Eff_Lei_Atlas[0].GetComponent<UIAtlas>());
            m_playAnimHandle.F_AddAnimAtlas(Eff_Lei_Atlas[1].GetComponent<UIAtlas>());
            m_playAnimHandle.F_AddAnimAtlas(Eff_Lei_Atlas[2].GetComponent<UIAtlas>());
        }
        else
        {
            m_playAnimHandle.F_AddAnimAtlas(Eff_Lei_Atlas[0].GetComponent<UIAtlas>());
            m_playAnimHandle.F_AddAnimAtlas(Eff_Lei_Atlas[1].GetComponent<UIAtlas>());
            m_playAnimHandle.F_AddAnimAtlas(Eff_Lei_Atlas[2].GetComponent<UIAtlas>());
        }
        Frames = 32;
        m_playAnimHandle.AnimPlaySpeed = 12;
    }

    /// <summary>
    /// 播放雷系特效设置新手引导专用回调
    /// </summary>
    /// <param name="nDelegate"></param>    回调函数
    /// <param name="nStep"></param>        回调进行的Step
    public void F_PlaySwitchX(CustomDelegate.BeginnerGuideStepDelegate nDelegate = null, BeginnerGuideDataType.BeginnerGuideStep nStep = BeginnerGuideDataType.BeginnerGuideStep.Null)
    {
        // When an argument is omitted, the value from an earlier call is kept, so a guide callback
        // set once stays active for later kills.
        if (nDelegate != null)
            n_BeginnerGuideStepDelegate = nDelegate;
        if (nStep != BeginnerGuideDataType.BeginnerGuideStep.Null)
            n_Step = nStep;

        // Forces mine so stepAnim_Death skips the knife branch. Frames is not changed here and
        // keeps the value set by Start or F_ChangeAnimation.
        effectType = GameSoundManager.EM_FightEff.mine;

        // 关闭掉自己的光
        Effect_Light.GetComponent<UIFilledSprite>().enabled = false;

        // 关闭掉自己的魔法骰子的光
        Effect_Magic.GetComponent<UIFilledSprite>().enabled = false;

        // Unlike F_PlaySwitch, this hides the glow and enemy sprites for every attack type.
        base.gameObject.GetComponent<UIFilledSprite>().enabled = false;

        // 光开启
        HitEnemyEffect.GetComponent<UIFilledSprite>().enabled = true;

        base.GetComponent<PlayHitEnemyEffectAnim>().F_StopPlayAnim();

        m_playAnimHandle.F_StartPlayAnim(true, false, this.transform.gameObject, "stepAnim_Death");
    }
}
