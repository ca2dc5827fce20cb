/*
 * On click, if a "DataManager"-tagged object exists, passes this button's step to both guide
 * managers.
 */
using UnityEngine;

public class FirstPowerUpFight_MainUIPanel_Button : BeginnerGuideDataType
{
    public BeginnerGuideDataType.BeginnerGuideStep n_ButtonType;

    void OnClick() {
        if (GameObject.FindGameObjectWithTag("DataManager") != null)
        {
            FirstPowerUpFightUIManager _TmpComponent = GameObject.FindGameObjectWithTag("DataManager").GetComponent<FirstPowerUpFightUIManager>();
            _TmpComponent.F_SetGameGuideStep(n_ButtonType);
            GameObject.Find("00TrueData_FirstPowerUpFight").GetComponent<TrueData_FirstPowerUpFightMgr>().F_SetGameGuideStep(n_ButtonType);

            // Removing the BoxCollider stops further clicks, so each button advances the guide
            // only once.
            Destroy(this.gameObject.GetComponent<BoxCollider>());
        }
    }
}
