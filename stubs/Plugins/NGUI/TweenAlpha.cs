// Stands in for NGUI 2.x (the UI asset-store package): TweenAlpha, which fades the alpha
// of the widget on its object (or the first one under it) from "from" to "to".
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIWidget mWidget;

	UIWidget widget
	{
		get
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>();
			return mWidget;
		}
	}

	float alpha
	{
		get { return widget != null ? widget.alpha : 0f; }
		set { if (widget != null) widget.alpha = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		alpha = factor >= 1f ? to : Mathf.Lerp(from, to, factor);
	}

	/// <summary>Fades go's widget from its alpha now to alpha over duration seconds.</summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
