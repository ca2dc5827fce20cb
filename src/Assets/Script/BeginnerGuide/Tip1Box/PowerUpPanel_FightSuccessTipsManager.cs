/*
 * Fills the success tip panel. F_ShowAlert accepts any parameter. F_SetInfo finds the DBManager
 * and AtlasManager on the object tagged "DBManager" and looks up the picture of props entry 80030.
 * It applies that picture to both icon sprites, then writes the title and the three numbers into
 * their labels.
 */
using UnityEngine;

public class PowerUpPanel_FightSuccessTipsManager : IAlertBase {
    public GameObject Sprite_Icon_Free;
    public GameObject Sprite_Icon_Buy;

    public UILabel TitleFont;
    public UILabel Gold_Font;
    public UILabel Cash_Font;
    public UILabel Cash_Font_Buy;

    private DBManager n_DBManager;
    private AtlasManager n_AtlasManager;

    public override bool F_ShowAlert(string par) {
        return true;
    }

    public void F_SetInfo(string _TitleFont, int _Gold_Font, int _Cash_Font, int _Cash_Font_Buy) {
        // Both lookups are cached, so only the first call searches by tag. Both components must
        // sit on the same tagged object.
        if (n_DBManager == null) {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }

        if (n_AtlasManager == null) {
            n_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        }

        string _strPicture = n_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(80030L).pic;
        n_AtlasManager.F_ChangeCardAtlas(Sprite_Icon_Free, _strPicture, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite);
        n_AtlasManager.F_ChangeCardAtlas(Sprite_Icon_Buy, _strPicture, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite);

        TitleFont.text = _TitleFont;
        Gold_Font.text = _Gold_Font.ToString();
        Cash_Font.text = _Cash_Font.ToString();
        Cash_Font_Buy.text = _Cash_Font_Buy.ToString();
    }
}
