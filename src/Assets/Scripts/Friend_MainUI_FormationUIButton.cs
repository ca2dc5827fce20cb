/*
 * On click, closes the second tips panel through the PaihanbangManager-tagged object if one
 * exists, otherwise through the FriendPanelManager-tagged object.
 */
using UnityEngine;

public class Friend_MainUI_FormationUIButton : MonoBehaviour {

    void OnClick()
    {
        GameObject paihanbangManager = GameObject.FindGameObjectWithTag("PaihanbangManager");
        if (paihanbangManager == null)
        {
            paihanbangManager = GameObject.FindGameObjectWithTag("FriendPanelManager");
        }
        paihanbangManager.GetComponent<Friend_MainUI_TipsPanelManager>().ClosePanel(Friend_MainUI_TipsPanelManager.PanelType.SecondPanel);
    }
}
