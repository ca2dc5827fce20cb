/*
 * Each time the object is enabled, finds the sound manager on the NetManager-tagged object (once)
 * and sets both effect and sound volume to full (1).
 */
using UnityEngine;

public class BeginnerGuideOpenMusic : MonoBehaviour
{
    private GameSoundManager n_GameSoundManager;

    private void OnEnable()
    {
        if (this.n_GameSoundManager == null)
        {
            this.n_GameSoundManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
        }
        this.n_GameSoundManager.F_SetEffVol(1f);
        this.n_GameSoundManager.F_SetSoundVol(1f);
    }
}
