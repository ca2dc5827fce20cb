/*
 * Holds a reference to the email input object; Start does nothing.
 */
using UnityEngine;

public class CMEmailBoxPanelManager : MonoBehaviour
{
    public GameObject n_InputEmail = null;

    void Start()
    {

    }
}
