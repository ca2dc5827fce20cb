/*
 * Central audio player. InitSoundData creates one AudioSource per sound category on this object,
 * and most play methods put a clip from the matching inspector array on that category's source,
 * usually after checking the sound, BGM or animation switch in the DBManager's SettingDB. The
 * sources exist only after InitSoundData, so it must run before any play or volume call.
 * Background music works by request and apply: F_setBGMusic records the wanted track, Update sees
 * that it differs from the playing track and calls F_PlayNewBGMusic once, and playerMusic turns
 * the enum into an array index. Update also plays an environment layer when F_setEVBgMusicChange
 * raises a flag.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameSoundManager : MonoBehaviour
{
    public AudioClip[] BackGroundMusic;
    public AudioClip[] BtnPressEff;
    public AudioClip[] CeleEff;
    public AudioClip[] SlideEff;
    public AudioClip[] FightEff;
    public AudioClip[] DeadEff;
    public AudioClip[] AllSpell;
    public AudioClip[] comAction;
    public AudioClip[] BossEff;
    public AudioClip[] AnimEff;
    public AudioClip[] EnviEff;
    public AudioClip[] EnviAdderEff;
    public AudioClip[] DaZhaoEff;
    public AudioClip[] MonstAtkEff;
    /// <summary>
    /// Holds the track last applied by F_PlayNewBGMusic, and Update compares it with m_musicType.
    /// Both start at gameBG (0), so no change is pending at first.
    /// </summary>
    private EM_BGMusic m_playingType;

    private AudioSource m_audioObj;
    private AudioSource m_BtnEffObj;
    private AudioSource m_CeleObj;
    private AudioSource m_SlideObj;
    private AudioSource m_fightObj;
    private AudioSource m_deadObj;
    private AudioSource m_SpellObj;
    private AudioSource m_ComActObj;
    private AudioSource m_UpLvObj;
    private AudioSource m_BossObj;
    private AudioSource m_AnimObj;
    private AudioSource m_EnviObj;
    private AudioSource m_EnviAdderObj;
    private AudioSource m_DaZhaoEff;
    private AudioSource m_MonstAtkEff;
    private EM_BGMusic m_musicType;
    /// <summary>
    /// F_setEVBgMusicChange sets this and the next Update clears it, so several calls within one
    /// frame play the environment layer once.
    /// </summary>
    private bool EVBgMusicChange = false;
    private DBManager script_DBManager;

    /// <summary>
    /// Values double as indexes into BackGroundMusic; None (-1) makes playerMusic stop the music
    /// instead.
    /// </summary>
    public enum EM_BGMusic
    {
        None = -1,
        gameBG = 0,
        BossBG = 1,
        fightBG = 2,
    }

    public enum EM_BtnEffect
    {
        none = 0,
    }

    /// <summary>
    /// Each value indexes SlideEff, FightEff and DeadEff directly, so those arrays need at least
    /// four entries in this order.
    /// </summary>
    public enum EM_FightEff
    {

        fire = 0,
        ice = 1,
        mine = 2,
        knife = 3
    }

    /// <summary>
    /// InitSoundData applies these volumes to the sources it creates; later changes go through
    /// F_SetSoundVol and F_SetEffVol.
    /// </summary>
    private float m_BackSoundVol = 1f;
    private float m_gameEffVol = 1f;
    /// <summary>
    /// While this is true, Update may apply a pending track change. F_PlayNewBGMusic clears it and
    /// F_setBGMusic re-arms it from the BGM switch, so with music off a new request is recorded but
    /// not played.
    /// </summary>
    private bool BGMusicChange = true;
    private List<AudioSource> n_GameAudioSourceList = new List<AudioSource>();


    /// <summary>
    /// Start assigns this static handle. getInstance returns null until Start has run, and each
    /// started instance overwrites it.
    /// </summary>
    private static GameSoundManager manager = null;
    public static GameSoundManager getInstance()
    {
        return manager;
    }

    void Start()
    {
        manager = this;
    }
    void OnDestroy()
    {	
    }

    /// <summary>
    /// Each call adds fifteen new AudioSource components and repoints the fields at them;
    /// components added by earlier calls stay attached.
    /// </summary>
    public void InitSoundData()
    {
        // DBManager must be resolved first because the BGM check at the end reads its settings.
        FindDB();

        m_audioObj = (AudioSource)gameObject.AddComponent("AudioSource");
        // The background source takes the music volume; every other source takes the effect
        // volume.
        m_audioObj.volume = m_BackSoundVol;
        Debug.Log("set background music 1   !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!m_BackSoundVol:" + m_BackSoundVol);
        m_BtnEffObj = (AudioSource)gameObject.AddComponent("AudioSource");
        m_BtnEffObj.volume = m_gameEffVol;
        m_CeleObj = (AudioSource)gameObject.AddComponent("AudioSource");
        m_CeleObj.volume = m_gameEffVol;
        m_SlideObj = (AudioSource)gameObject.AddComponent("AudioSource");
        m_SlideObj.volume = m_gameEffVol;
        m_fightObj = (AudioSource)gameObject.AddComponent("AudioSource");
        m_fightObj.volume = m_gameEffVol;
        m_SpellObj = (AudioSource)gameObject.AddComponent("AudioSource");
        m_SpellObj.volume = m_gameEffVol;
        m_deadObj = (AudioSource)gameObject.AddComponent("AudioSource");
        m_deadObj.volume = m_gameEffVol;
        m_ComActObj = (AudioSource)gameObject.AddComponent("AudioSource");
        m_ComActObj.volume = m_gameEffVol;
        m_UpLvObj = (AudioSource)gameObject.AddComponent("AudioSource");
        m_UpLvObj.volume = m_gameEffVol;
        m_BossObj = (AudioSource)gameObject.AddComponent("AudioSource");
        m_BossObj.volume = m_gameEffVol;
        m_AnimObj = (AudioSource)gameObject.AddComponent("AudioSource");
        m_AnimObj.volume = m_gameEffVol;
        m_EnviObj = (AudioSource)gameObject.AddComponent("AudioSource");
        m_EnviObj.volume = m_gameEffVol;
        m_EnviAdderObj = (AudioSource)gameObject.AddComponent("AudioSource");
        m_EnviAdderObj.volume = m_gameEffVol;
        m_DaZhaoEff = (AudioSource)gameObject.AddComponent("AudioSource");
        m_DaZhaoEff.volume = m_gameEffVol;
        m_MonstAtkEff = (AudioSource)gameObject.AddComponent("AudioSource");
        m_MonstAtkEff.volume = m_gameEffVol;
        // If the BGM switch is on, plays whatever m_playingType holds, which is gameBG unless a
        // track was already applied.
        bool bSwitch = script_DBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingBGM);
        Debug.LogWarning("SettingBGM:" + bSwitch);
        if (bSwitch)
        {
            playerMusic();
        }
    }

    /// <summary>
    /// Clearing BGMusicChange stops Update from retrying every frame. A missing SettingDB counts as
    /// music on. With music off the source stops, m_playingType is left as it was, and the method
    /// returns false; otherwise it returns playerMusic's result.
    /// </summary>
    public bool F_PlayNewBGMusic(EM_BGMusic musicType)
    {
        BGMusicChange = false;
        bool bSwitch = true;
        if (script_DBManager.m_SettingDB != null)
        {
            bSwitch = script_DBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingBGM);
        }
        if (bSwitch)
        {//设置里是开
            m_playingType = musicType;
            return playerMusic();
        }
        else
        {
            m_audioObj.Stop();
            Debug.Log("stop backgroundmusic2 !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        }
        return false;
    }


    /// <summary>
    /// Repeats of the current request are ignored. A new request is applied by a later Update only
    /// if the BGM switch is on at this moment.
    /// </summary>
    public void F_setBGMusic(EM_BGMusic musicType)
    {
        if (m_musicType == musicType) return;
        m_musicType = musicType;
        BGMusicChange = script_DBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingBGM);//call setting dbmanager
    }

    public void F_setEVBgMusicChange()
    {
        EVBgMusicChange = true;
    }

    void Update()
    {     
        // Example: F_setBGMusic(BossBG) with music on sets m_musicType to 1 while m_playingType is
        // 0, so this frame calls F_PlayNewBGMusic(BossBG), which sets m_playingType to 1 and
        // clears the flag.
        if (BGMusicChange && m_playingType != m_musicType)
        {
            F_PlayNewBGMusic(m_musicType);
        }
 
        if (EVBgMusicChange)
        {
            EVBgMusicChange = false;
            // The stored background type is offset by one to index the environment layer, so type
            // 3 plays EnviAdderEff[2]. F_PlayEnviAdderEff ignores none and values at or past the
            // array length.
            int _musicType = script_DBManager.m_PlayerDB.F_getGameBgType(); 
            F_PlayEnviAdderEff((music_EnviAdderSound)( _musicType - 1));
        }
    }

    /// <summary>
    /// Turns m_playingType into an index. An index from 0 to BackGroundMusic.Length-1 plays that
    /// clip looped and returns true. -1 (None) stops playback. Any other value, or a missing
    /// source, returns false and leaves playback unchanged.
    /// </summary>
    private bool playerMusic()
    {
        Debug.Log("__________bSwitch  = " + (int)m_playingType);

        if (m_audioObj != null)
        {
            int nIndex = (int)m_playingType;
            if (nIndex >= 0 && nIndex < BackGroundMusic.Length)
            {
                m_audioObj.clip = BackGroundMusic[nIndex];
                m_audioObj.loop = true;
                m_audioObj.Play();
                Debug.Log("set background music 2   !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                return true;
            }
            else if (nIndex == -1)
            {
                m_audioObj.Stop();
                Debug.Log("stop backgroundmusic !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

            }
        }
        return false;
    }

    /// <summary>
    /// Indexes DaZhaoEff directly by the enum value when the sound switch is on; a new call
    /// restarts this source with the new clip.
    /// </summary>
    public void F_DaZhaoEff(music_DaZhao _music_DaZhao)
    {
        bool bSettingSoundSwitch = script_DBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingSound);
        if (bSettingSoundSwitch)
        {//设置里是开

            int nIndex = (int)_music_DaZhao;
            AudioClip _clip = null;

            _clip = DaZhaoEff[nIndex];
            m_DaZhaoEff.clip = _clip;
            m_DaZhaoEff.loop = false;
            m_DaZhaoEff.Play();
        }
    }

    public void F_CeleEff(music_CeleEffect em_music_CeleEffect)
    {
        bool bSettingSoundSwitch = script_DBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingSound);
        if (bSettingSoundSwitch)
        {//设置里是开
            AudioClip _clip = null;
            // Uses an explicit mapping rather than the enum value. An unlisted value logs an error
            // and falls back to the first clip.
            switch (em_music_CeleEffect)
            {
                case music_CeleEffect.Celebrate:
                    _clip = CeleEff[0];
                    break;
                case music_CeleEffect.Celebrate_boss:
                    _clip = CeleEff[1];
                    break;
                case music_CeleEffect.Celebrate_Ex:
                    _clip = CeleEff[2];
                    break;
                case music_CeleEffect.Celebrate_GuanQia:
                    _clip = CeleEff[3];
                    break;
                default:
                    _clip = CeleEff[0];
                    Debug.LogError(0);
                    break;
            }
            m_CeleObj.clip = _clip;
            m_CeleObj.loop = false;
            m_CeleObj.Play();
        }
    }

    public void F_PlayBtnPressEff(music_btnEffectType em_music_btnEffectType)
    {
        bool bSettingSoundSwitch = script_DBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingSound);
        if (bSettingSoundSwitch)
        {//设置里是开
            AudioClip _clip = null;
            // Each button type maps to a fixed slot in BtnPressEff, so the array order must match.
            // Unlisted types reuse slot 3, the same clip as ClickOK_success.
            switch (em_music_btnEffectType)
            {
                case music_btnEffectType.Buy:
                    _clip = BtnPressEff[0];
                    break;
                case music_btnEffectType.ClickCancel:
                    _clip = BtnPressEff[1];
                    break;
                case music_btnEffectType.ClickOK_fail:
                    _clip = BtnPressEff[2];
                    break;
                case music_btnEffectType.ClickOK_success:
                    _clip = BtnPressEff[3];
                    break;
                case music_btnEffectType.Lottery:
                    _clip = BtnPressEff[4];
                    break;
                case music_btnEffectType.MultipleChoice:
                    _clip = BtnPressEff[5];
                    break;
                case music_btnEffectType.NavigateBar:
                    _clip = BtnPressEff[6];
                    break;
                case music_btnEffectType.Unlock:
                    _clip = BtnPressEff[7];
                    break;
                case music_btnEffectType.UseItem:
                    _clip = BtnPressEff[8];
                    break;
                case music_btnEffectType.Recharge:
                    _clip = BtnPressEff[9];
                    break;
                default:
                    _clip = BtnPressEff[3];
                    break;
            }
            m_BtnEffObj.clip = _clip;
            m_BtnEffObj.loop = false;
            m_BtnEffObj.Play();
        }
    }

    /// <summary>
    /// With isStart true the clip loops until a call with false stops it; the clip is assigned in
    /// both cases. With sound off neither branch runs, so a loop started earlier keeps playing.
    /// </summary>
    public void F_PlaySlideEff(EM_FightEff effStyle, bool isStart)
    {
        bool bSettingSoundSwitch = script_DBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingSound);
        if (bSettingSoundSwitch)
        {//设置里是开
            m_SlideObj.clip = SlideEff[(int)effStyle];
            m_SlideObj.loop = isStart;
            if (isStart)
            {
                m_SlideObj.Play();
            }
            else
            {
                m_SlideObj.Stop();
            }
        }
    }

    public void F_PlayFightEff(EM_FightEff effStyle)
    {
        bool bSettingSoundSwitch = script_DBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingSound);
        if (bSettingSoundSwitch)
        {//设置里是开
            // While a previous fight sound is still playing, the request is dropped rather than
            // cutting that sound off.
            if (!m_fightObj.isPlaying)
            {
                m_fightObj.clip = FightEff[(int)effStyle];
                m_fightObj.loop = false;
                m_fightObj.Play();
            }
        }
    }

    /// <summary>
    /// Follows the same drop-while-playing rule as fight sounds, but consults no settings switch.
    /// </summary>
    public void F_PlayMonstAtkEff()
    {
        if (!m_MonstAtkEff.isPlaying)
        {
            m_MonstAtkEff.clip = MonstAtkEff[0];
            m_MonstAtkEff.loop = false;
            m_MonstAtkEff.Play();
        }
    }

    /// <summary>
    /// Every call adds a new AudioSource to the given object and loads the clip from Resources by
    /// path. No settings switch applies, and the added source stays on the object.
    /// </summary>
    public void F_playSoundByName(GameObject _Obj, string _nameStr, bool _isLoop = false)
    {
        AudioSource Audio = (AudioSource)_Obj.AddComponent("AudioSource");
        Audio.clip = Resources.Load(_nameStr) as AudioClip;
        Audio.loop = _isLoop;
        Audio.Play();
    }

    public void F_PlayDeadEff(EM_FightEff effStyle)
    {
        bool bSettingSoundSwitch = script_DBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingSound);
        if (bSettingSoundSwitch)
        {//设置里是开
            // Follows the same drop-while-playing rule as F_PlayFightEff, on a separate source, so
            // fight and death sounds can overlap.
            if (!m_deadObj.isPlaying)
            {
                m_deadObj.clip = DeadEff[(int)effStyle];
                m_deadObj.loop = false;
                m_deadObj.Play();
            }
        }
    }

    public void F_PlayAnimEff(music_AnimSound em_AnimSound)
    {
        // Controlled by the animation switch, not the sound switch.
        bool bSettingAnimationSwitch = script_DBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingAnimation);
        if (bSettingAnimationSwitch)
        {//设置里是开
            m_AnimObj.clip = AnimEff[(int)em_AnimSound];
            m_AnimObj.loop = false;
            m_AnimObj.Play();
        }
    }

    public void F_PlayEnviEff(music_EnviSound em_music_EnviSound)
    {
        bool bSettingSoundSwitch = script_DBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingSound);
        if (bSettingSoundSwitch)
        {//设置里是开
            m_EnviObj.clip = EnviEff[(int)em_music_EnviSound];
            m_EnviObj.loop = false;
            m_EnviObj.Play();
        }
    }

    public void F_PlayEnviAdderEff(music_EnviAdderSound em_music_EnviAdderSound)
    {
        // Follows the BGM switch, not the sound switch, and ignores none and values at or past
        // EnviAdderEff.Length.
        bool bSettingBgmSwitch = script_DBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingBGM);
        if (bSettingBgmSwitch && (int)em_music_EnviAdderSound < EnviAdderEff.Length && em_music_EnviAdderSound != music_EnviAdderSound.none)
        {//设置里是开
            m_EnviAdderObj.clip = EnviAdderEff[(int)em_music_EnviAdderSound];
            m_EnviAdderObj.loop = false;
            m_EnviAdderObj.Play();
        }
    }

    public void F_PlayComAction(music_ComAction em_music_ComAction)
    {
        // Despite the variable name, this reads the sound switch.
        bool bSettingBgmSwitch = script_DBManager.m_SettingDB.F_GetSettingData(SettingDB.SettingDataType.SettingSound);
        if (bSettingBgmSwitch)
        {//设置里是开
            m_ComActObj.clip = comAction[(int)em_music_ComAction];
            m_ComActObj.loop = false;
            m_ComActObj.Play();
        }
    }
    /// <summary>
    /// Plays comAction slot 1 on its own source with no settings check, so it can overlap a
    /// common-action sound.
    /// </summary>
    public void F_PlayPlayerUpLV()
    {
        m_UpLvObj.clip = comAction[1];
        m_UpLvObj.loop = false;
        m_UpLvObj.Play();
    }

    /// <summary>
    /// Indexes BossEff by the enum value with no settings check.
    /// </summary>
    public void F_PlayBossEff(music_BossSound em_music_BossSound)
    {
        m_BossObj.clip = BossEff[(int)em_music_BossSound];
        m_BossObj.loop = false;
        m_BossObj.Play();
    }

    /// <summary>
    /// Updates only the background source now; the stored value is also used by any later
    /// InitSoundData.
    /// </summary>
    public void F_SetSoundVol(float vol)
    {
        m_BackSoundVol = vol;
        m_audioObj.volume = m_BackSoundVol;
        Debug.Log("set background music 3   !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!m_BackSoundVol:" + m_BackSoundVol);
    }

    /// <summary>
    /// Updates only the button source now; the other effect sources keep the volume they were
    /// created with until InitSoundData runs again.
    /// </summary>
    public void F_SetEffVol(float vol)
    {
        m_gameEffVol = vol;
        m_BtnEffObj.volume = m_gameEffVol;
    }

    /// <summary>
    /// The DBManager lookup is cached, but the settings are re-initialised on every call.
    /// </summary>
    private void FindDB()
    {
        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        script_DBManager.m_SettingDB.F_InitData();
    }
}
