/*
 * On click, stores the ids selected in SelPanel's SelMutilCard under the PlayerPrefs key
 * "UseMutliCardId", or "-1" when none are selected.
 */
using UnityEngine;

public class FirstPanelUpFightManager_ListPanel_Button : MonoBehaviour {

    public GameObject SelPanel;
    public FirstPowerUpFightUIManager n_FirstPowerUpFightUIManager;
	
    void OnClick() {
        string _tempString = string.Empty;
        if (SelPanel.GetComponent<SelMutilCard>().F_GetSelCardNum() > 0)
        {
            _tempString = SelPanel.GetComponent<SelMutilCard>().F_GetAllSelId();
        }
        else {
            _tempString = "-1";
        }

        PlayerPrefs.SetString("UseMutliCardId", _tempString);
    }
}
