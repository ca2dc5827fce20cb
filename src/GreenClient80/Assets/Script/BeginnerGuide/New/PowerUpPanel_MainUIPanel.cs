/*
 * Shows or hides the power-up panel's select button and back panel together, and can reset the
 * panel to its card-selection state.
 */
using UnityEngine;

public class PowerUpPanel_MainUIPanel : MonoBehaviour {
    public GameObject n_BackPanelManager;
    public PowerUpPanel_MainUIPanel_InfoPanelManager n_InfoPanelManager;   

    public void F_SetPanelStatus(bool nbeShow) {
        n_InfoPanelManager.F_SetPanelStatus(nbeShow);
        n_BackPanelManager.SetActiveRecursively(nbeShow);
    }

    public void F_ResetPowerUpUIPanel() {
        // The reset shows the background, hides the card info and shows the select button again.
        n_InfoPanelManager.F_SetBackgroundShowStatus();
        n_InfoPanelManager.F_SetCardInfoShowStatus(false);
        n_InfoPanelManager.F_SetPanelStatus(true);
    }
}
