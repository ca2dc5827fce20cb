// Stands in for NGUI 2.x (the UI asset-store package): UISprite, a widget showing one
// sprite of an atlas. It keeps its atlas and sprite name; nothing is drawn.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	/// <summary>The atlas entry that spriteName names, or null.</summary>
	public UIAtlas.Sprite sprite
	{
		get { return (mAtlas != null && !string.IsNullOrEmpty(mSpriteName)) ? mAtlas.GetSprite(mSpriteName) : null; }
	}

	/// <summary>Scales the widget to its sprite's size in pixels, as NGUI does for a simple sprite.</summary>
	public override void MakePixelPerfect()
	{
		UIAtlas.Sprite sp = sprite;
		if (sp == null || sp.outer.width <= 0f || sp.outer.height <= 0f) return;
		Vector3 scale = transform.localScale;
		transform.localScale = new Vector3(Mathf.RoundToInt(sp.outer.width), Mathf.RoundToInt(sp.outer.height), scale.z);
	}
}
