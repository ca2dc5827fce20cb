/*
 * Shows the four equipment icons of a card: weapon, armor, mount and treasure. F_SetEquImageData
 * stores the IDs, finds the DBManager and AtlasManager on first use and then redraws every slot.
 * An ID of "0" shows a fixed placeholder sprite from n_DefaultAtlas. Any other ID is resolved to a
 * picture through the weapon config and drawn through AtlasManager.
 */
using UnityEngine;

public class CardDetail_EquPanelManager : MonoBehaviour
{
	/// <summary>
	/// Atlas that holds the four placeholder sprites for empty slots.
	/// </summary>
	public UIAtlas n_DefaultAtlas;
	public GameObject n_WeaponImg;
	public GameObject n_ArmorImg;
	public GameObject n_MountsImg;
	public GameObject n_TreasureImg;
	
	/// <summary>
	/// The last IDs passed to F_SetEquImageData. They are only forwarded to F_SetEquImage.
	/// </summary>
	private string n_WeaponID;
	private string n_ArmorID;
	private string n_MountsID;
	private string n_TreasureID;
	
	private DBManager n_DBManager;
	private AtlasManager n_AtlasManager;
	// Use this for initialization
	void Start ()
	{}

	/// <summary>
	/// Start does no setup, so this entry point finds both managers itself and can be called before
	/// Start has run.
	/// </summary>
	public void F_SetEquImageData(string nWeaponID = "70001",
								string nArmorID = "70002",
								string nMountsID = "70003",
								string nTreasureID = "70004")
	{
		n_WeaponID = nWeaponID;
		n_ArmorID = nArmorID;
		n_MountsID = nMountsID;
		n_TreasureID = nTreasureID;
		
		if(n_DBManager == null)
		{
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		if(n_AtlasManager == null)
		{
			// Both managers are components on the same object tagged "DBManager".
			n_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
		}
		
		F_SetEquImage(	n_WeaponID,
						n_ArmorID,
						n_MountsID,
						n_TreasureID);
	}
	
	private void F_SetEquImage(	string nWeaponID = "70001",
								string nArmorID = "70002",
								string nMountsID = "70003",
								string nTreasureID = "70004")
	{
		// Repeats the lazy lookup so this method does not depend on its caller having done it.
		if(n_DBManager == null)
		{
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		if(n_AtlasManager == null)
		{
			n_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
		}
		
		// Each ID is compared as the string "0". Other values go through int.Parse and the config
		// lookup.
		if(nWeaponID.Equals("0"))
		{
			UISlicedSprite nNewUITexture = n_WeaponImg.GetComponent<UISlicedSprite>();
			nNewUITexture.atlas = n_DefaultAtlas;
			nNewUITexture.spriteName = "UI_ZhenRong_Wuqi01_button01";
		}else{
			// Every slot, armor, mount and treasure included, resolves its picture through
			// m_WeaponConfig.
			n_AtlasManager.F_ChangeCardAtlas(n_WeaponImg, n_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(int.Parse(nWeaponID)).pic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite, false, false);
		}
		
		if(nArmorID.Equals("0"))
		{
			UISlicedSprite nNewUITexture = n_ArmorImg.GetComponent<UISlicedSprite>();
			nNewUITexture.atlas = n_DefaultAtlas;
			nNewUITexture.spriteName = "UI_ZhenRong_Wuqi01_button02";
		}else{
			n_AtlasManager.F_ChangeCardAtlas(n_ArmorImg, n_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(int.Parse(nArmorID)).pic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite, false, false);
		}
		
		if(nMountsID.Equals("0"))
		{
			UISlicedSprite nNewUITexture = n_MountsImg.GetComponent<UISlicedSprite>();
			nNewUITexture.atlas = n_DefaultAtlas;
			nNewUITexture.spriteName = "UI_ZhenRong_Wuqi01_button03";
		}else{
			// Only the mount slot checks for a missing config entry. In that case it logs and
			// leaves the current sprite as it is.
			if (n_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(int.Parse(nMountsID)) == null) {
			
				print("EquInfo is null !");
			}else{
			Debug.Log("nMountsID = "+nMountsID);
			
			n_AtlasManager.F_ChangeCardAtlas(n_MountsImg, n_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(int.Parse(nMountsID)).pic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite, false, false);
			}
		}
		
		if(nTreasureID.Equals("0"))
		{
			UISlicedSprite nNewUITexture = n_TreasureImg.GetComponent<UISlicedSprite>();
			nNewUITexture.atlas = n_DefaultAtlas;
			nNewUITexture.spriteName = "UI_ZhenRong_Wuqi01_button04";
		}else{
			n_AtlasManager.F_ChangeCardAtlas(n_TreasureImg, n_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(int.Parse(nTreasureID)).pic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite, false, false);
		}
	}
}
