/*
 * Shows the four equipment pictures on a formation detail panel by swapping each sprite through
 * the AtlasManager found on the DBManager object.
 */
using UnityEngine;

public class Friend_MainUI_Formation_ButtonManager_ThirdPanel : MonoBehaviour {

    public GameObject n_SlicedSpriteWeapon;
    public GameObject n_SlicedSpriteArmor;
    public GameObject n_SlicedSpriteMounts;
    public GameObject n_SlicedSpriteTreasure;

    /// <summary>
    /// Every parameter defaults to empty, and an empty name leaves that slot's sprite unchanged.
    /// Callers can therefore set any subset, for example only the weapon and mounts.
    /// </summary>
    public void F_InitData(string nWeaponPic = "", string nArmorPic = "", string nMountsPic = "", string nTreasurePic = "")
    {
        // Looked up on each call rather than cached in a field.
        AtlasManager nAtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        if (nWeaponPic != string.Empty)
        {
            nAtlasManager.F_ChangeCardAtlas(n_SlicedSpriteWeapon, nWeaponPic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite);
        }
        if (nArmorPic != string.Empty)
        {
            nAtlasManager.F_ChangeCardAtlas(n_SlicedSpriteArmor, nArmorPic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite);
        }
        if (nMountsPic != string.Empty)
        {
            nAtlasManager.F_ChangeCardAtlas(n_SlicedSpriteMounts, nMountsPic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite);
        }
        if (nTreasurePic != string.Empty)
        {
            nAtlasManager.F_ChangeCardAtlas(n_SlicedSpriteTreasure, nTreasurePic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite);
        }
    }
}
