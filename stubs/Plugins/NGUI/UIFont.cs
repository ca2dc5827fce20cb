// Stands in for NGUI 2.x (the UI asset-store package): UIFont, a bitmap font that labels
// refer to. The game only names and assigns fonts.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
