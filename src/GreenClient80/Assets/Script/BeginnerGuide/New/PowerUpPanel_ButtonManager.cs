/*
 * Holds a power-up panel reference and a button handler that takes a guide button type.
 */
using UnityEngine;

public class PowerUpPanel_ButtonManager : MonoBehaviour {
    public PowerUpPanelManager n_PowerUpPanelManager;

    public void F_ButtonFunction(BeginnerGuide_ButtonType.ButtonType nButtonType) {
    }
}
