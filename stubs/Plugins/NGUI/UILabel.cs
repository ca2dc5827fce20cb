// Stands in for NGUI 2.x (the UI asset-store package): UILabel, a text widget. It keeps
// its text, font, effect and line width; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	[SerializeField] UIFont mFont;
	[SerializeField] string mText = "";
	[SerializeField] int mMaxLineWidth = 0;
	[SerializeField] bool mPassword = false;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;

	public UIFont font
	{
		get { return mFont; }
		set { mFont = value; }
	}

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public int lineWidth
	{
		get { return mMaxLineWidth; }
		set { mMaxLineWidth = value; }
	}

	public bool password
	{
		get { return mPassword; }
		set { mPassword = value; }
	}

	public Effect effectStyle
	{
		get { return mEffectStyle; }
		set { mEffectStyle = value; }
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { mEffectColor = value; }
	}
}
