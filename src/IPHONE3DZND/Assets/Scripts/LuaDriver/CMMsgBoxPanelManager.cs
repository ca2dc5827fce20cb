/*
 * Holds references to the name and password input objects; it has no behaviour of its own.
 */
using UnityEngine;

public class CMMsgBoxPanelManager : MonoBehaviour
{
    public GameObject n_InputName = null;
    public GameObject n_InputPassWord =null;
}
