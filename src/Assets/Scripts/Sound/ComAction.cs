/*
 * Plays a common-action sound at start through the GameSoundManager on the NetManager-tagged
 * object.
 */
using UnityEngine;
public class ComAction : MonoBehaviour
{
    public music_ComAction m_music_ComAction = music_ComAction.none;
    private GameSoundManager script_GameSoundManager;
	void Start ()
    {
        if (script_GameSoundManager == null)
        {
            script_GameSoundManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
        }

        // Only GetExp produces a sound; every other value, including none, is silent.
        switch (m_music_ComAction)
        {
            case music_ComAction.GetExp:
                playComActionSound(music_ComAction.GetExp);
                break;
        }
	}
	void Update () {
	
	}

    /// <summary>
    /// The manager plays comAction at the enum's integer value, and only when the sound switch is
    /// on.
    /// </summary>
    private void playComActionSound(music_ComAction em_music_ComAction)
    {
        script_GameSoundManager.F_PlayComAction(em_music_ComAction);
    }
}
