/*
 * Sets the icons of four equipment-slot buttons from item IDs in weapon, armor, mount, treasure
 * order. A nonzero ID has its picture looked up and applied through the AtlasManager. A zero ID
 * resets the button's sliced sprite to the default atlas and that slot's fixed placeholder sprite.
 * A null or empty list changes nothing, and a null entry leaves its button as it was.
 */
using UnityEngine;
using System.Collections;
public class ZZ_Help_DetailUI_ButtonBGChangeManager : MonoBehaviour {

	public GameObject WeaponButton;
	public GameObject ArmorButton;
	public GameObject MountsButton;
	public GameObject TreasureButton;
	
	public UIAtlas n_DefaultAtlas;

	/// <summary>
	/// A non-empty list must have at least four entries, since indexes 0 to 3 are read. Entries are
	/// parsed from ToString, so ints and numeric strings both work; for example, "0" selects the
	/// placeholder.
	/// </summary>
	public void F_InitButton(ArrayList ImageData){
		if (ImageData != null && ImageData.Count > 0){
			// Both the DBManager and the AtlasManager come from the same tagged object.
			DBManager nDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
			AtlasManager nAtlas = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
			if (ImageData != null && ImageData.Count > 0){
				if (ImageData[0] != null){
					if (int.Parse(ImageData[0].ToString()) != 0){
						// All four slots, not only the weapon, get their picture through
						// m_WeaponConfig.F_GetEquInfoById.
						nAtlas.F_ChangeCardAtlas(WeaponButton.GetComponentInChildren<UISlicedSprite>().gameObject,nDB.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(int.Parse(ImageData[0].ToString())).pic,AtlasManager.ImageType.Icon,AtlasManager.SpriteType.SlicedSprite);
					}else{
						WeaponButton.GetComponentInChildren<UISlicedSprite>().atlas = n_DefaultAtlas;
						WeaponButton.GetComponentInChildren<UISlicedSprite>().spriteName = "UI_ZhenRong_Wuqi01_button01";
					}
				}
				if (ImageData[1] != null){
					if (int.Parse(ImageData[1].ToString()) != 0){
						nAtlas.F_ChangeCardAtlas(ArmorButton.GetComponentInChildren<UISlicedSprite>().gameObject,nDB.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(int.Parse(ImageData[1].ToString())).pic,AtlasManager.ImageType.Icon,AtlasManager.SpriteType.SlicedSprite);
					}else{
						ArmorButton.GetComponentInChildren<UISlicedSprite>().atlas = n_DefaultAtlas;
						ArmorButton.GetComponentInChildren<UISlicedSprite>().spriteName = "UI_ZhenRong_Wuqi01_button02";
					}
				}
				if (ImageData[2] != null){
					if (int.Parse(ImageData[2].ToString()) != 0){
						nAtlas.F_ChangeCardAtlas(MountsButton.GetComponentInChildren<UISlicedSprite>().gameObject,nDB.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(int.Parse(ImageData[2].ToString())).pic,AtlasManager.ImageType.Icon,AtlasManager.SpriteType.SlicedSprite);
					}else{
						MountsButton.GetComponentInChildren<UISlicedSprite>().atlas = n_DefaultAtlas;
						MountsButton.GetComponentInChildren<UISlicedSprite>().spriteName = "UI_ZhenRong_Wuqi01_button03";
					}
				}
				if (ImageData[3] != null){
					if (int.Parse(ImageData[3].ToString()) != 0){
						nAtlas.F_ChangeCardAtlas(TreasureButton.GetComponentInChildren<UISlicedSprite>().gameObject,nDB.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(int.Parse(ImageData[3].ToString())).pic,AtlasManager.ImageType.Icon,AtlasManager.SpriteType.SlicedSprite);
					}else{
						TreasureButton.GetComponentInChildren<UISlicedSprite>().atlas = n_DefaultAtlas;
						TreasureButton.GetComponentInChildren<UISlicedSprite>().spriteName = "UI_ZhenRong_Wuqi01_button04";
					}
				}
			}
		}
	}
}
