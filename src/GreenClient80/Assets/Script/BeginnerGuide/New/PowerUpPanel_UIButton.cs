/*
 * Power-up panel button that, on click, moves the guide on the "DataManager"-tagged
 * FirstPowerUpFightUIManager to a step chosen by its type.
 */
using UnityEngine;


public class PowerUpPanel_UIButton : MonoBehaviour {

    public enum ButtonType { 
        SelectCardButton,
        IntoCardButton,
        PowerUpButton,
    };

    public PowerUpPanelManager n_PowerUpPanelManager;
    public PowerUpPanel_UIButton.ButtonType nButtonType;
    private FirstPowerUpFightUIManager n_FirstPowerUpFightUIManager;

    void Start() {
        // The tagged object must already exist when Start runs, or the lookup throws.
        n_FirstPowerUpFightUIManager = GameObject.FindGameObjectWithTag("DataManager").GetComponent<FirstPowerUpFightUIManager>();
    }

    void OnClick() {
       // Select card leads to step Two, into card to Four, and power up to Seven.
       switch(nButtonType){

           case PowerUpPanel_UIButton.ButtonType.SelectCardButton:
               n_FirstPowerUpFightUIManager.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Two);
               break;
            case PowerUpPanel_UIButton.ButtonType.IntoCardButton:
               n_FirstPowerUpFightUIManager.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Four);
               break;
            case PowerUpPanel_UIButton.ButtonType.PowerUpButton:
               n_FirstPowerUpFightUIManager.F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Seven);
               break;
       }
    }
}
