/*
 * Forwards a click on its GameObject to the assigned LoginAlertManager's F_ButtonFunction; the
 * manager field must be set before any click.
 */
using UnityEngine;

public class LoginAlertButton : MonoBehaviour {

    public LoginAlertManager n_LoginAlertManager;

    private void OnClick()
    {
        n_LoginAlertManager.F_ButtonFunction();
    }
}
