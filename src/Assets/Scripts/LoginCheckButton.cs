/*
 * Forwards a click on this object to the linked LoginCheckManager's button handler.
 */
using UnityEngine;

public class LoginCheckButton : MonoBehaviour
{
    public LoginCheckManager n_LoginCheckManager;
	void OnClick () 
    {
        n_LoginCheckManager.F_ButtonFuncion();
	}
}
