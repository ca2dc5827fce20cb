// Stands in for NGUI 2.x (the UI asset-store package): UITexture, a widget showing a
// whole texture through a material. It keeps the material.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] Material mMat;

	public Material material
	{
		get { return mMat; }
		set { mMat = value; }
	}
}
