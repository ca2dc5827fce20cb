/*
 * Shows a monster's speech bubble: both F_ShowTip overloads store their callback and pass the text
 * to showTipInfo, which sizes the label and background from the character count.
 */
using UnityEngine;

/// <summary>
/// 怪物说话的气泡: 显示传入的台词, 按字数调整气泡大小; 隐藏由怪物 (MonstPre) 计时控制.
/// </summary>
public class TipMonstSayPop : ITipBase
{
	private float TextSize = 22;
	private float MinBackW = 120;
	private float MaxBackW = 260;

	public UILabel PopInfo;
	public UISlicedSprite BackImg;

	public override void F_ShowTip(string par = "", GameObject CallObj = null, string Fun = "")
	{
		m_CallObj = CallObj;
		m_CallFun = Fun;
		showTipInfo(par);
	}

	public override void F_ShowTip(string par = "", CustomDelegate.TipsRetrunDelegate CallBackDeleGate = null)
	{
		m_CallBackDeleGate = CallBackDeleGate;
		showTipInfo(par);
	}

	void showTipInfo(string infoStr)
	{
		if (infoStr == null)
		{
			infoStr = string.Empty;
		}
		// Characters per row: (260-15)/(22-3) = 12.89, truncated to 12.
		float onRowCount = (int)((MaxBackW - 15) / (TextSize - 3));
		// Width is 19 per character plus 15 padding, clamped to 120..260; 5 characters give 110,
		// raised to 120.
		float BackW = Mathf.Clamp(infoStr.Length * (TextSize - 3) + 15, MinBackW, MaxBackW);
		int TextW = (int)(BackW - 15);
		// At least one row: 30 characters give ceil(30/12) = 3 rows, so the background height is
		// 3*22+20 = 86.
		int InfoRow = Mathf.Max(1, Mathf.CeilToInt(infoStr.Length / onRowCount));

		if (PopInfo != null)
		{
			PopInfo.lineWidth = TextW;
			PopInfo.transform.localPosition = new Vector3(-(TextW / 2), PopInfo.transform.localPosition.y, PopInfo.transform.localPosition.z);
			PopInfo.transform.localScale = new Vector3(TextSize, TextSize, 0);
			PopInfo.text = infoStr;
		}
		if (BackImg != null)
		{
			BackImg.transform.localScale = new Vector3(BackW, (InfoRow * TextSize + 20), 0);
		}
	}
}
