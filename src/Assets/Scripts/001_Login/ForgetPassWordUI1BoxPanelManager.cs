/*
 * Holds the username input object, assigned in the inspector.
 */
using UnityEngine;

public class ForgetPassWordUI1BoxPanelManager : MonoBehaviour {
    public GameObject n_InputUserName;
}
