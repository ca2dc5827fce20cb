// Stands in for NGUI 2.x (the UI asset-store package): UISlicedSprite, a nine-sliced sprite.
using UnityEngine;

public class UISlicedSprite : UISprite
{
	/// <summary>A sliced sprite keeps its scale: it is stretched, not sized to the image.</summary>
	public override void MakePixelPerfect() { }
}
