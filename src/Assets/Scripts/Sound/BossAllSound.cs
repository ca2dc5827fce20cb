/*
 * Plays a boss sound once at start through the GameSoundManager on the NetManager-tagged object;
 * only Boss_Come triggers playback, and any other value stays silent.
 */
using UnityEngine;
public class BossAllSound : MonoBehaviour {
    public music_BossSound m_music_BossSound = music_BossSound.none;
    private GameSoundManager script_GameSoundManager;
	// Use this for initialization
    void Start()
    {
        if (script_GameSoundManager == null)
        {
            script_GameSoundManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
        }
        if (m_music_BossSound == music_BossSound.Boss_Come)
        {
            playBossAllSound(music_BossSound.Boss_Come);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The manager indexes BossEff by the enum value and plays it without checking the sound
    /// setting.
    /// </summary>
    private void playBossAllSound(music_BossSound em_music_BossSound)
    {
        script_GameSoundManager.F_PlayBossEff(em_music_BossSound);
    }
}
