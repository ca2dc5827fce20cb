/*
 * Fills one formation icon. It looks up the card config by the numeric card ID, shows the
 * localized name and the ATK and DEF strings, and swaps the icon sprite to the card's picture. It
 * then forwards the card, index and account to the click handler so that a later click can request
 * the card's details.
 */
using UnityEngine;

public class Friend_MainUI_FormationIconManager : MonoBehaviour {

    public UILabel n_LableName;
    public UILabel n_LableATK;
    public UILabel n_LableDEF;

    public GameObject n_ButtonIcon;

    public Friend_MainUI_FormationIconButton n_ButtonManager;

    public void F_InitData(FriendNetDataType.FriendFormationCardData nData, int nButtonIndex, string nFriendAccount)
    {
        DBManager nDBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        int nId = nDBMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(int.Parse(nData.n_CardID)).name;
        string nPic = nDBMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(int.Parse(nData.n_CardID)).pic;
        n_LableName.text = nDBMgr.F_GetStrById(nId);
        n_LableATK.text = nData.n_ATKCount;
        n_LableDEF.text = nData.n_DEFCount;

        nDBMgr.gameObject.GetComponent<AtlasManager>().F_ChangeCardAtlas(n_ButtonIcon, nPic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite);
        n_ButtonManager.F_SetIconPostValue(nData, nButtonIndex, nFriendAccount);
    }
}
