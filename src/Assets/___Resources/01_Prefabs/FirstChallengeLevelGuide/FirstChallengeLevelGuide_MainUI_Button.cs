using UnityEngine;

/// <summary>
/// Sends its configured step to the panel manager found on the DataManager-tagged object, then
/// removes its own collider.
/// </summary>
public class FirstChallengeLevelGuide_MainUI_Button : BeginnerGuideDataType {
    public BeginnerGuideStep n_ButtonType = BeginnerGuideStep.Null;

    void OnClick()
    {
        if (GameObject.FindGameObjectWithTag("DataManager") != null)
        {
            FirstChallengeLevelGuide_UIPanelManager m_MainUI = GameObject.FindGameObjectWithTag("DataManager").GetComponent<FirstChallengeLevelGuide_UIPanelManager>();
            // If either lookup fails, the step is skipped silently but the collider is still
            // removed.
            if (m_MainUI != null)
            {
                m_MainUI.F_SetGameGuideStep(n_ButtonType);
            }
        }
        Destroy(gameObject.GetComponent<BoxCollider>());
    }
}
