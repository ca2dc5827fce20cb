/*
 * Sets the icons of the weapon, armor, mount and treasure buttons from a list of item ids. The
 * first four entries map to those buttons in that order. An entry that is null or parses to 0
 * leaves its button's sprite unchanged. Each nonzero id is looked up in the weapon config to get
 * the picture name passed to AtlasManager.
 */
using UnityEngine;
using System.Collections;

public class Detail_ButtonPanel : MonoBehaviour {
	//武器，防具，坐骑，宝物类型按钮
	public GameObject WeaponButton, ArmorButton, MountsButton, TreasureButton;
	
	/// <summary>
	/// Entries are read through ToString and int.Parse, so boxed ints and numeric strings both
	/// work, and a non-numeric entry throws FormatException. For example, [1001, 0, null, 2003]
	/// changes only the weapon and treasure icons.
	/// </summary>
	public void F_InitButton(ArrayList ImageData)
	{
		if (ImageData != null && ImageData.Count > 0)
		{
			DBManager tDBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
			AtlasManager tAtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
			if (ImageData != null && ImageData.Count > 0)
			{
				if (ImageData[0] != null && int.Parse(ImageData[0].ToString()) != 0)
				{
					tAtlasManager.F_ChangeCardAtlas((WeaponButton.GetComponentInChildren<UISlicedSprite>()).gameObject, 
					                            tDBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(int.Parse(ImageData[0].ToString())).pic,
					                            AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite, false, false);
				}

				if (ImageData[1] != null && int.Parse(ImageData[1].ToString()) != 0)
				{
					tAtlasManager.F_ChangeCardAtlas((ArmorButton.GetComponentInChildren<UISlicedSprite>()).gameObject,
					                            tDBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(int.Parse(ImageData[1].ToString())).pic,
					                            AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite, false, false);
				}
				if (ImageData[2] != null && int.Parse(ImageData[2].ToString()) != 0)
				{
					tAtlasManager.F_ChangeCardAtlas((MountsButton.GetComponentInChildren<UISlicedSprite>()).gameObject,
					                            tDBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(int.Parse(ImageData[2].ToString())).pic,
					                            AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite, false, false);
				}

				if (ImageData[3] != null && int.Parse(ImageData[3].ToString()) != 0)
				{
					tAtlasManager.F_ChangeCardAtlas((TreasureButton.GetComponentInChildren<UISlicedSprite>()).gameObject,
					                            tDBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(int.Parse(ImageData[3].ToString())).pic,
					                            AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite, false, false);
				}
			}
		}
	}
}
