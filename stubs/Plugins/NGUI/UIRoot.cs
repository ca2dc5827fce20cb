// Stands in for NGUI 2.x (the UI asset-store package): UIRoot, the top of a UI, which
// scales it to a screen height. It keeps that height.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 800;
}
