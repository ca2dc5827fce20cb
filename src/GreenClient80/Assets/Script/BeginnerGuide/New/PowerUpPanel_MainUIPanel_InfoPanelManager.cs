/*
 * Switches the select-main-card button, the card info and the selection background on or off. Each
 * uses SetActiveRecursively so children follow; card info and background default to shown.
 */
using UnityEngine;

public class PowerUpPanel_MainUIPanel_InfoPanelManager : MonoBehaviour {
    public GameObject n_BtnSelectMainCard;
    public GameObject n_CardInfo;
    public GameObject n_SelectBack;

    public void F_SetPanelStatus(bool nbeShow) {
        n_BtnSelectMainCard.SetActiveRecursively(nbeShow);
    }

    public void F_SetCardInfoShowStatus(bool nStatus = true) {
        n_CardInfo.SetActiveRecursively(nStatus);
    }

    public void F_SetBackgroundShowStatus(bool nbeShow = true) {
        n_SelectBack.SetActiveRecursively(nbeShow);
    }
}
