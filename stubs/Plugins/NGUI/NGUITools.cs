// Stands in for NGUI 2.x (the UI asset-store package): NGUITools, its helper functions,
// of which the game calls FindCameraForLayer.
using UnityEngine;

public static class NGUITools
{
	/// <summary>The first active camera that draws the layer, or null.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int layerMask = 1 << layer;
		foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
		{
			Camera cam = (Camera)o;
			if (cam.enabled && (cam.cullingMask & layerMask) != 0) return cam;
		}
		return null;
	}
}
