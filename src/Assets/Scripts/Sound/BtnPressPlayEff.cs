/*
 * Plays the configured button sound on press-down by asking the GameSoundManager on the
 * NetManager-tagged object, which applies the sound switch.
 */
using UnityEngine;
public class BtnPressPlayEff : MonoBehaviour
{
    private GameObject m_NetMgr;
    public music_btnEffectType m_music_btnEffectType
             = music_btnEffectType.ClickOK_success;
    void Start()
    {
        FindDB();
    }
    void OnPress(bool isPressed)
    {
        FindDB();
        // Only press-down plays; the release callback does nothing.
        if (isPressed)
        {
            m_NetMgr.GetComponent<GameSoundManager>()
                .F_PlayBtnPressEff(m_music_btnEffectType);
        }
    }
    private void FindDB()
    {
        m_NetMgr = GameObject.FindGameObjectWithTag("NetManager");

    }
}
