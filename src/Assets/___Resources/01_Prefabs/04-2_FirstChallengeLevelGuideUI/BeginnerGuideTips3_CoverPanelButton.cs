/*
 * Relays a click on this object to the cover panel manager's button function.
 */
using UnityEngine;

public class BeginnerGuideTips3_CoverPanelButton : MonoBehaviour {
    public BeginnerGuideTips3_CoverPanelManager n_Manager;

    private void OnClick()
    {
        n_Manager.F_ButtonFunction();
    }
}
