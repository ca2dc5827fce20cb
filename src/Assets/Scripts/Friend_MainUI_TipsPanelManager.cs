/*
 * Creates popup panels under the alertCamera object: the second-level panel at z -200 and the
 * third-level panel at z -270. Each is instantiated from a prefab and filled through its
 * Friend_MainUI_TipsPanel component. Only one reference is kept per level, so opening a level
 * again replaces the reference and ClosePanel destroys only the latest instance. The third-panel
 * status flag is shared state that callers set while a third-panel request is pending and clear
 * once the panel opens.
 */
using System.Collections;
using UnityEngine;

public class Friend_MainUI_TipsPanelManager : MonoBehaviour {

    public enum PanelType
    {
        SecondPanel,
        ThirdPanel
    }

    /// <summary>
    /// Opening or closing panels does not change this flag; only F_SetShowthirdPanelStatus writes
    /// it.
    /// </summary>
    bool n_ShowthirdPanelStatus;
 
    GameObject n_SecondPanel;

    GameObject n_ThirdPanel;

    public bool F_GetShowthirdPanelStatus()
    {
        return n_ShowthirdPanelStatus;
    }

    public void F_SetShowthirdPanelStatus(bool nStatus = true)
    {
        n_ShowthirdPanelStatus = nStatus;
    }

    public void F_InitSecondPanel(GameObject nSecondPanel, ArrayList nData = null)
    {
        GameObject nCameraObj = GameObject.Find("alertCamera");
        n_SecondPanel = Instantiate(nSecondPanel) as GameObject;
        n_SecondPanel.transform.parent = nCameraObj.transform;
        n_SecondPanel.transform.localPosition = new Vector3(0, 0, -200);
        n_SecondPanel.transform.localScale = new Vector3(1, 1, 1);
        // When no data list is given, F_InitData gets its null default, so panels that read
        // entries need a list.
        if (nData != null)
            n_SecondPanel.GetComponent<Friend_MainUI_TipsPanel>().F_InitData(nData);
        else
            n_SecondPanel.GetComponent<Friend_MainUI_TipsPanel>().F_InitData();
    }

    public void F_InitThirdPanel(GameObject nThirdPanel, ArrayList nData = null)
    {
        GameObject nCameraObj = GameObject.Find("alertCamera");
        n_ThirdPanel = Instantiate(nThirdPanel) as GameObject;
        n_ThirdPanel.transform.parent = nCameraObj.transform;
        n_ThirdPanel.transform.localPosition = new Vector3(0, 0, -270);
        n_ThirdPanel.transform.localScale = new Vector3(1, 1, 1);
        if (nData != null)
            n_ThirdPanel.GetComponent<Friend_MainUI_TipsPanel>().F_InitData(nData);
        else
            n_ThirdPanel.GetComponent<Friend_MainUI_TipsPanel>().F_InitData();
    }

    public void ClosePanel(PanelType nPanelType)
    {
        switch (nPanelType)
        {
            case PanelType.SecondPanel:
                // Closing a level that was never opened does nothing.
                if (n_SecondPanel != null)
                {
                    Destroy(n_SecondPanel);
                }
                break;
            case PanelType.ThirdPanel:
                if (n_ThirdPanel != null)
                {
                    Destroy(n_ThirdPanel);
                }
                break;
        }
    }

    void ResetPanel()
    {
    }
}
