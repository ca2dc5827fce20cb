// Stands in for NGUI 2.x (the UI asset-store package): UIWidget, the base of every widget.
// Nothing is drawn: a widget keeps its colour, alpha and pivot.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] Color mColor = Color.white;
	[SerializeField] Pivot mPivot = Pivot.Center;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	/// <summary>NGUI sizes the widget to its image's pixels; here only a sprite has a size to give.</summary>
	public virtual void MakePixelPerfect() { }
}
