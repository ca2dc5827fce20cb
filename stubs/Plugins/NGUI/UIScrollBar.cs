// Stands in for NGUI 2.x (the UI asset-store package): UIScrollBar. It keeps its scroll
// position, from 0 to 1.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	[SerializeField] float mScroll = 0f;

	public float scrollValue
	{
		get { return mScroll; }
		set { mScroll = Mathf.Clamp01(value); }
	}
}
