/*
 * Fades a set of UIWidgets in, holds them at full alpha, fades them out, and then calls an end
 * delegate once. Widgets are registered with F_AddWidget, and F_StartChangeAlpha starts the clock;
 * n_Time of -1 means idle. With the defaults, at n_Time 2.05 the fade-out phase gives alpha 1 -
 * (2.05 - 1.8) / 0.5 = 0.5.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 提示的渐显, 停留, 渐隐; 结束后回调
/// </summary>
public class TipsChangeAlpha : MonoBehaviour
{
	public float n_FadeInTime = 0.3f;
	public float n_StayTime = 1.5f;
	public float n_FadeOutTime = 0.5f;

	private List<UIWidget> n_Widgets = new List<UIWidget>();
	private CustomDelegate.AppDelegate n_EndDelegate = null;
	/// <summary>
	/// Set to -1 when idle, so Update does nothing until F_StartChangeAlpha sets it to 0.
	/// </summary>
	private float n_Time = -1;

	public void F_ResetWeight()
	{
		n_Widgets.Clear();
		n_Time = -1;
	}

	public void F_AddWidget(UIWidget nWidget)
	{
		if (nWidget != null) n_Widgets.Add(nWidget);
	}

	public void F_StartChangeAlpha(CustomDelegate.AppDelegate nEndDelegate = null)
	{
		n_EndDelegate = nEndDelegate;
		n_Time = 0;
		F_SetAlpha(0);
	}

	void Update()
	{
		if (n_Time < 0) return;
		n_Time += Time.deltaTime;
		if (n_Time < n_FadeInTime)
		{
			F_SetAlpha(n_Time / n_FadeInTime);
		}
		else if (n_Time < n_FadeInTime + n_StayTime)
		{
			F_SetAlpha(1);
		}
		else if (n_Time < n_FadeInTime + n_StayTime + n_FadeOutTime)
		{
			F_SetAlpha(1 - (n_Time - n_FadeInTime - n_StayTime) / n_FadeOutTime);
		}
		else
		{
			F_SetAlpha(0);
			n_Time = -1;
			// The delegate is cleared before it is called, so a callback that starts a new fade
			// keeps its own new delegate.
			CustomDelegate.AppDelegate tEnd = n_EndDelegate;
			n_EndDelegate = null;
			if (tEnd != null) tEnd();
		}
	}

	private void F_SetAlpha(float nAlpha)
	{
		foreach (UIWidget tWidget in n_Widgets)
		{
			if (tWidget != null) tWidget.alpha = nAlpha;
		}
	}
}
