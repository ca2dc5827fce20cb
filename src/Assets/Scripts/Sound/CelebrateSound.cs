/*
 * Celebration alert that, on start, plays its configured effect through the NetManager's
 * GameSoundManager and, when a label is assigned, shows the boss-kill cash value read from the
 * DBManager-tagged object's XianFu data.
 */
using UnityEngine;
public class CelebrateSound : IAlertBase  {
    public music_CeleEffect m_music_CeleEffect = music_CeleEffect.Celebrate;
    private GameSoundManager script_GameSoundManager;
    public UILabel Lbl_YuanBao = null;
	
	void Start () 
    {
        if (script_GameSoundManager == null)
        {
            script_GameSoundManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
        }
        playCelebrateSound(m_music_CeleEffect);
        if (Lbl_YuanBao != null)
        {
            Lbl_YuanBao.text = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_XianFuDB.F_GetKillBossRealCash().ToString();
        }
	}
	
	
	void Update () 
    {
	}

    private void playCelebrateSound(music_CeleEffect em_music_CeleEffect)
    {
        script_GameSoundManager.F_CeleEff(em_music_CeleEffect);
    }

    /// <summary>
    /// Ignores the argument and always reports success.
    /// </summary>
    public override bool F_ShowAlert(string par)
    {
        return true;
    }
}
