/*
 * Holds the trail-effect and boss-hit references, plus a script-controller toggle that takes a
 * status flag.
 */
using UnityEngine;

public class FirstPowerUpFight_MainUIPanel_BGManager : MonoBehaviour {
    public TrailRenderer_AllEffect n_TrailRenderer_AllEffect;
    public FirstPowerUpFight_MainUIPanel_HitBoss n_FirstPowerUpFight_MainUIPanel_HitBoss;

    public void F_SetScriptController(bool nStatus = false) {
    }
}
