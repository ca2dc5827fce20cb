/*
 * Exposes the account and password input objects of the login box panel.
 */
using UnityEngine;

public class LoginUIBoxPanelManager : MonoBehaviour
{
	public GameObject n_InputAccount;
	public GameObject n_InputPassWord;
}
