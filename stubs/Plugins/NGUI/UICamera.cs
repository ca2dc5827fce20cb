// Stands in for NGUI 2.x (the UI asset-store package): UICamera, which sends touch events
// to the objects under them. It keeps which layers receive events.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public LayerMask eventReceiverMask = -1;
}
