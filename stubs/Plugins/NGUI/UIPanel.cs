// Stands in for NGUI 2.x (the UI asset-store package): UIPanel, the owner of the widgets
// under it, with its clipping rectangle. It keeps the clipping mode and range.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector4 mClipRange = Vector4.zero;

	public UIDrawCall.Clipping clipping
	{
		get { return mClipping; }
		set { mClipping = value; }
	}

	/// <summary>Centre x, y and size x, y of the clipped area.</summary>
	public Vector4 clipRange
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}
}
