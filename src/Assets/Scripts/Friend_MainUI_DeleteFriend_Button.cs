/*
 * Forwards a click to the manager component on the parent object, passing this button's configured
 * type.
 */
using UnityEngine;

public class Friend_MainUI_DeleteFriend_Button : MonoBehaviour {

    public Friend_MainUI_DeleteFriend_ButtonManager.ButtonType n_ButtonType;

    void OnClick()
    {
        transform.parent.GetComponent<Friend_MainUI_DeleteFriend_ButtonManager>().F_ButtonFunction(n_ButtonType);
    }
}
