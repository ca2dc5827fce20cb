// Stands in for NGUI 2.x (the UI asset-store package): UIDrawCall, of which the game uses
// only the clipping modes.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None,
		HardClip,
		AlphaClip,
		SoftClip,
	}
}
