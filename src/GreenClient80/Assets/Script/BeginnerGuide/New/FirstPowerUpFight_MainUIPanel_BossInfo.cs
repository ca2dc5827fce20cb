/*
 * Holds the guide boss's state for the drag-to-hit step. Two flags record whether a drag entered
 * the boss area and then left it, and the filled sprite is the boss's blood bar. When the bar runs
 * out, the fight animation alert and the tip panel are driven from here. Start must run before
 * F_ShowFightAnimation, because Start caches the AlertMgr.
 */
using UnityEngine;

public class FirstPowerUpFight_MainUIPanel_BossInfo : MonoBehaviour {
    public UIFilledSprite n_BloodSprite;
    public GameObject n_FightAnimation;
    public FirstPowerUpFight_MainUIPanel_UIManager n_FirstPowerUpFight_MainUIPanel_UIManager;
    private AlertMgr n_AlertManager;

    private bool b_SignPointInIts = false;
    private bool b_SignPointOutIts = false;

    void Start() {
        n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
    }

    public void F_SetSignPointInIts(bool bSignPointInIts) {
        b_SignPointInIts = bSignPointInIts;
    }

    public void F_SetSignPointOutIts(bool bSignPointOutIts) {
        b_SignPointOutIts = bSignPointOutIts;
    }

    public bool F_GetSignPointInlts() {
        return b_SignPointInIts;
    }

    public bool F_GetSignPointOults() {
        return b_SignPointOutIts;
    }

    public void F_SetBloodValue(float nValue = 0.1f) {
        // Subtracts rather than sets: with the default 0.1, a full bar of 1.0 drops to 0.9, then
        // 0.8, one step per call.
        n_BloodSprite.fillAmount -= nValue;
    }

    public void F_ClearBloodValue() {
        n_BloodSprite.fillAmount = 0.0f;
    }

    public float F_GetBloodValue() {
        return n_BloodSprite.fillAmount;
    }

    public void F_ShowFightAnimation() {
        string _tempString = "0, 2500, 2500, 1, 0, 60341";
        n_AlertManager.F_ShowAlert(n_FightAnimation, _tempString, null, string.Empty, string.Empty);
    }

    /// <summary>
    /// Forwards to the UI manager; the default false hides the tips.
    /// </summary>
    public void F_ShowTipsStatus(bool nStatus = false) {
        n_FirstPowerUpFight_MainUIPanel_UIManager.F_SetTipsShowStatus(nStatus);
    }
}
