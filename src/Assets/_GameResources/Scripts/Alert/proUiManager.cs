/*
 * Shows the card, equipment or item won from a treasure box, or from the box dropped by a boss.
 * Find_DBManager caches the tagged DBManager and EventManager objects on first use, and every
 * public entry point calls it first. changerView clears the three labels and then fills them by ID
 * type. General and equipment cards get their name and attack and defence ranges. A prop gets only
 * its name. An unknown ID leaves all three labels empty. The icon is requested for every ID.
 */
using UnityEngine;

//仙府开宝箱结果界面：显示宝箱（或击杀boss宝箱）开出的卡牌
public class proUiManager : MonoBehaviour {

    public UIFilledSprite Img_Card;     //卡牌图片
    public UILabel Lab_CardName;        //卡牌名称
    public UILabel Lab_CardAtk;         //攻击
    public UILabel Lab_CardDef;         //防御

    private GameObject m_DBManager;
    private GameObject m_eventManager;

    public void Find_DBManager()
    {
        if (m_DBManager == null)
        {
            m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
        }
        if (m_eventManager == null)
        {
            m_eventManager = GameObject.FindGameObjectWithTag("EventManager");
        }
    }

    /// <summary>
    /// 显示击杀boss后开出的卡牌
    /// </summary>
    public void F_RefreshBossBoxInfoView()
    {
        Find_DBManager();
        // The card ID of the boss box comes from the box-opening state held in XianFuDB.
        changerView(m_DBManager.GetComponent<DBManager>().m_XianFuDB.F_getOpenBossBox_CardId());
    }

    /// <summary>
    /// 显示开出的卡牌
    /// </summary>
    public void changerView(int nCardId)
    {
        Find_DBManager();
        DBManager dbMgr = m_DBManager.GetComponent<DBManager>();
        // Clearing first keeps the previous card's text off the labels when the new ID fills fewer
        // of them.
        Lab_CardName.text = string.Empty;
        Lab_CardAtk.text = string.Empty;
        Lab_CardDef.text = string.Empty;
        if (dbMgr.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nCardId))
        {
            CardDB.HasHumanCard human = dbMgr.m_CardDB.F_GetCardDetailDataForID(nCardId);
            Lab_CardName.text = dbMgr.F_GetStrById(human.baseInfo.name);
            Lab_CardAtk.text = human.lv_minAtk + "-" + human.lv_maxAtk;
            Lab_CardDef.text = human.lv_minDef + "-" + human.lv_maxDef;
        }
        else if (dbMgr.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(nCardId))
        {
            CardDB.HasEquCard equ = dbMgr.m_CardDB.F_GetEquDetailDataForID(nCardId);
            Lab_CardName.text = dbMgr.F_GetStrById(equ.baseInfo.name);
            Lab_CardAtk.text = equ.lv_minAtk + "-" + equ.lv_maxAtk;
            Lab_CardDef.text = equ.lv_minDef + "-" + equ.lv_maxDef;
        }
        else if (dbMgr.m_ConfigDB.m_PropsConfig.F_IsPropsId(nCardId))
        {
            Lab_CardName.text = dbMgr.F_GetStrById(dbMgr.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(nCardId).nameId);
        }
        AtlasManager atlasMgr = m_DBManager.GetComponent<AtlasManager>();
        atlasMgr.F_ChangeCardAtlas(Img_Card.gameObject, atlasMgr.GetPicPathByCardId(nCardId), AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
    }

    //确定：关闭界面
    private void OnClick_ok()
    {
        Find_DBManager();
        // Reports OK through the AlertMgr on the cached EventManager object.
        m_eventManager.GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
    }
}
