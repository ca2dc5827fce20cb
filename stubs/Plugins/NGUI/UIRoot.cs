// Stands in for NGUI 2.x (the UI asset-store package): UIRoot, the top of a UI, which
// scales it to a screen height: its scale is 2 / manualHeight, set from its start and
// each frame, so that a world unit is half the UI's height.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 800;

	void Start() { Update(); }

	void Update()
	{
		if (manualHeight > 0) transform.localScale = Vector3.one * (2f / manualHeight);
	}
}
