// Stands in for NGUI 2.x (the UI asset-store package): UIAnchor, which pins an object to
// a side of the screen. Nothing is laid out here; the game only looks the component up.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
}
