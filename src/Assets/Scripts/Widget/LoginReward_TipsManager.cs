/*
 * Shows a login-reward tip. It registers its labels and sprites with the TipsChangeAlpha component
 * on the TipPanel object so they fade together, then fills in the icon and name from the config
 * tables for card rewards. The fade starts before the content is set, and the optional end
 * callback is passed to the fade.
 */
using System;
using UnityEngine;
public class LoginReward_TipsManager : MonoBehaviour
{
    public UILabel n_Lable1;
    public UILabel n_Lable2;
    public UISprite n_Sprite;
    public UISprite n_SpriteBG;
    public void F_InitTips(LoginDB.RewardData nData, CustomDelegate.AppDelegate EndAnimaDelegate = null, bool nStatus = true)
    {
        GameObject aTipPanel = GameObject.Find("TipPanel");
        // Clears widgets left from a previous tip before this tip's four are registered.
        aTipPanel.GetComponent<TipsChangeAlpha>().F_ResetWeight();

        aTipPanel.GetComponent<TipsChangeAlpha>().F_AddWidget(n_Lable1);
        aTipPanel.GetComponent<TipsChangeAlpha>().F_AddWidget(n_Lable2);
        aTipPanel.GetComponent<TipsChangeAlpha>().F_AddWidget(n_Sprite);
        aTipPanel.GetComponent<TipsChangeAlpha>().F_AddWidget(n_SpriteBG);
        aTipPanel.GetComponent<TipsChangeAlpha>().F_StartChangeAlpha(EndAnimaDelegate);

        F_SetImageStatus(nData);
    }


    private void F_SetImageStatus(LoginDB.RewardData nData)
    {
        // Only card rewards change the tip; other reward types keep the prefab's image and text.
        switch (nData.n_RewardType)
        {
            case LoginDB.RewardType.Card:
                DBManager aDBmanager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
                string aImageName = string.Empty;
                string aNameStr = string.Empty;

                // The id is checked against the hero, equipment, props and shard tables in that
                // order with no early exit, so an id found in more than one table takes its image
                // and name from the last match. long.Parse throws on an id that is not a number.
                if (aDBmanager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(long.Parse(nData.n_RewardID)))
                {
                    GeneralConfigDB.generalBase aGeneralBase = aDBmanager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(long.Parse(nData.n_RewardID));
                    aImageName = aGeneralBase.pic;
                    aNameStr = aDBmanager.F_GetStrById((int)aGeneralBase.name);
                }
                if (aDBmanager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(long.Parse(nData.n_RewardID)))
                {
                    WeaponConfigDB.EquBase mEquBase = aDBmanager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(long.Parse(nData.n_RewardID));
                    aImageName = mEquBase.pic;
                    aNameStr = aDBmanager.F_GetStrById(mEquBase.name);
                }
                if (aDBmanager.m_ConfigDB.m_PropsConfig.F_IsPropsId(long.Parse(nData.n_RewardID)))
                {
                    PropsConfigDB.propsBase mPropsBase = aDBmanager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(long.Parse(nData.n_RewardID));
                    aImageName = mPropsBase.pic;
                    aNameStr = aDBmanager.F_GetStrById(mPropsBase.nameId);
                }
                if (aDBmanager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(long.Parse(nData.n_RewardID)))
                {
                    ShatterConfigDB.ShatterBasic mShatterBasic = aDBmanager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(long.Parse(nData.n_RewardID));
                    aImageName = mShatterBasic.strPicName;
                    aNameStr = aDBmanager.F_GetStrById(mShatterBasic.nShatterNameId);
                }
                // Empty results mean no table matched, and the sprite and label are left
                // unchanged.
                if (aImageName.Equals(string.Empty) == false)
                {
                    F_ChangeImage(aImageName);
                }
                if (aNameStr.Equals(string.Empty) == false)
                {
                    // The name is shown with an exclamation mark appended.
                    n_Lable2.text= aNameStr+"!";
                }
                break;
        }
    }

    /// <summary>
    /// Swaps the icon through the AtlasManager on the DBManager-tagged object, as a filled icon
    /// sprite.
    /// </summary>
    private void F_ChangeImage(string nImageName = "")
    {
        GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>().F_ChangeCardAtlas(n_Sprite.gameObject, nImageName, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite);
    }
}
