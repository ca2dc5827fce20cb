/*
 * Plays an ultimate-skill effect on this object's own UIFilledSprite. F_initEffAnimObj, run from
 * Start after FindDB, resets an AnimHandle and loads the atlas set for the player's attack type at
 * speed 12. F_PlaySwitch shows the sprite and restarts playback, Update advances it each frame,
 * and stepAnim hides the sprite again at index 24.
 */
using UnityEngine;


public class ultimateSkill_Effect : MonoBehaviour
{
    private DBManager script_DBManager;
    private GameSoundManager.EM_FightEff effectType;

    // 特效TextureAtlas
    // 火
    public GameObject Eff_Huo_Atlas;
    // 冰
    public GameObject Eff_Bing_Atlas;
    // 雷
    public GameObject[] Eff_Lei_Atlas;

    // 刀子特效
    public GameObject[] Eff_Knife_Atlas;

    private AnimHandle m_playAnimHandle = new AnimHandle();
    private int m_AnimPlaySpeed = 12;

    /// <summary>
    /// Public, and it resets the handle before loading, so it can be called again to reload the
    /// atlases. It needs script_DBManager, which FindDB sets.
    /// </summary>
    public void F_initEffAnimObj()
    {
        m_playAnimHandle.F_SetPlayAnimObj(base.gameObject.GetComponent<UIFilledSprite>());
        m_playAnimHandle.F_ReSet();
        // 根据角色中攻击的种类选择对应的atlas
        effectType = script_DBManager.m_PlayerDB.F_getEffectType();
        // fire and ice load one atlas each, mine and knife load every entry of their arrays in
        // order, and any other type loads none.
        if (effectType == GameSoundManager.EM_FightEff.fire)
        {
            m_playAnimHandle.F_AddAnimAtlas(Eff_Huo_Atlas.GetComponent<UIAtlas>());
        }
        else if (effectType == GameSoundManager.EM_FightEff.ice)
        {
            m_playAnimHandle.F_AddAnimAtlas(Eff_Bing_Atlas.GetComponent<UIAtlas>());
        }
        else if (effectType == GameSoundManager.EM_FightEff.mine)
        {
            for (int i = 0; i < Eff_Lei_Atlas.Length; i++)
            {
                m_playAnimHandle.F_AddAnimAtlas(Eff_Lei_Atlas[i].GetComponent<UIAtlas>());
            }
        }
        // 刀子
        else if (effectType == GameSoundManager.EM_FightEff.knife)
        {
            for (int i = 0; i < Eff_Knife_Atlas.Length; i++)
            {
                m_playAnimHandle.F_AddAnimAtlas(Eff_Knife_Atlas[i].GetComponent<UIAtlas>());
            }
        }
        else
        {
            Debug.LogError(GameSoundManager.EM_FightEff.fire);
        }
        m_playAnimHandle.AnimPlaySpeed = m_AnimPlaySpeed;
    }

    // 开始特效
    public void F_PlaySwitch()
    {
        // 光开启
        base.gameObject.GetComponent<UIFilledSprite>().enabled = true;

        m_playAnimHandle.F_StopPlayAnim();
        // The callback is named by string, so this must match stepAnim exactly.
        m_playAnimHandle.F_StartPlayAnim(true, false, this.transform.gameObject, "stepAnim");
    }

    private void stepAnim()
    {
        // Only the exact index 24 hides the sprite, so it stays shown if playback ends before that
        // index.
        if (m_playAnimHandle.AnimPlayIndex == 24)
        {
            base.gameObject.GetComponent<UIFilledSprite>().enabled = false;
        }
    }

    ///////////////////////////////////////////
    // Use this for initialization
    void Start()
    {
        FindDB();
        F_initEffAnimObj();
    }

    // Update is called once per frame
    void Update()
    {
        m_playAnimHandle.F_Update();
    }

    void FindDB()
    {
        if (null == script_DBManager)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
    }
}
