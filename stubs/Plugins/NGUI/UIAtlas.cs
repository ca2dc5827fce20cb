// Stands in for NGUI 2.x (the UI asset-store package): UIAtlas, a texture cut into named
// sprites. It keeps its material and its list of sprites.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name = "Unity Bug";
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
	}

	[SerializeField] Material material;
	[SerializeField] List<Sprite> sprites = new List<Sprite>();

	public Material spriteMaterial
	{
		get { return material; }
		set { material = value; }
	}

	public List<Sprite> spriteList
	{
		get { return sprites; }
		set { sprites = value; }
	}

	/// <summary>The sprite of that name, or null.</summary>
	public Sprite GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (Sprite s in sprites) if (s != null && s.name == name) return s;
		return null;
	}
}
