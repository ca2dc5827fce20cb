// Stands in for NGUI 2.x (the UI asset-store package): UIButton. The game only reaches
// a button's object through it.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
