// Stands in for NGUI 2.x (the UI asset-store package): UIDraggablePanel, a clipped panel
// whose contents are dragged. Nothing is dragged here; ResetPosition puts the contents
// back where they started.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public UIScrollBar verticalScrollBar;

	bool mStartSet;
	Vector3 mStartPosition;
	Vector4 mStartClip;

	void Awake() { Remember(); }

	void Remember()
	{
		if (mStartSet) return;
		mStartSet = true;
		mStartPosition = transform.localPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) mStartClip = panel.clipRange;
	}

	/// <summary>Scrolls back to the start: the panel's position and clipping as they were, the scroll bar at 0.</summary>
	public void ResetPosition()
	{
		Remember();
		transform.localPosition = mStartPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector4 clip = panel.clipRange;
			panel.clipRange = new Vector4(mStartClip.x, mStartClip.y, clip.z, clip.w);
		}
		if (verticalScrollBar != null) verticalScrollBar.scrollValue = 0f;
	}
}
