/*
 * Holds a list-panel manager reference and a button handler that takes a guide button type.
 */
using UnityEngine;

public class FirstPanelUpFightManager_ListPanel_TipsCoverButtonManager : MonoBehaviour {

    public FirstPowerUpFight_ListPanelManager n_FirstPowerUpFight_ListPanelManager;

    public void F_ButtonFunction(BeginnerGuide_ButtonType.ButtonType nButtonType) {
        
    }
}
