/*
 * Fills the main-card slot of the power-up and rebirth tabs. It shows either the empty selection
 * object or the card info panel, filled from the bag's stored power-up or rebirth entry, and sets
 * the header label from the string table. F_InitScript must run first so the DBManager reference
 * exists. The last tab passed to F_SetMainCardInfo is recorded so F_GetLastButtonType can report
 * it.
 */
using UnityEngine;

public class PUR_MainPanel_SelMainCardInfoManager : MonoBehaviour
{
    public UILabel n_SelMainCardInfoLable;

    public GameObject n_SelMainCard;
    public GameObject n_SelCardInfo;

    private DBManager n_DBManager;

    /// <summary>
    /// Reports PowerUp until F_SetMainCardInfo is first called.
    /// </summary>
    private PUR_MainPanel_TabButtonManager.ButtonType n_RecordLastButtonType = PUR_MainPanel_TabButtonManager.ButtonType.PowerUp;

    /// <summary>
    /// Assigns only when not yet set and the tagged object exists, so repeated calls do no extra
    /// work. If the object is missing, the field stays null and F_SetMainCardInfo throws.
    /// </summary>
    public void F_InitScript()
    {
        if (n_DBManager == null && GameObject.FindGameObjectWithTag("DBManager") != null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
    }
    public void F_SetMainCardInfo(PUR_MainPanel_TabButtonManager.ButtonType nButtonType)
    {
        // Both objects are hidden first so only one ends up shown. For a button type other than
        // PowerUp or ReBirth, both stay hidden and the label keeps its old text.
        n_SelMainCard.SetActiveRecursively(false);
        n_SelCardInfo.SetActiveRecursively(false);
        // Recorded before the switch, so even an unhandled button type becomes the reported last
        // type.
        n_RecordLastButtonType = nButtonType;
        switch (nButtonType)
        {
            case PUR_MainPanel_TabButtonManager.ButtonType.PowerUp:
                // A data type of None means no main card is selected, so the empty selection
                // object is shown.
                if (n_DBManager.m_BagDB.F_GetPowerUpCardData().n_DataType == Bag_TabButtonManager.TabButtonType.None)
                {
                    n_SelMainCard.SetActiveRecursively(true);
                }
                else
                {
                    n_SelCardInfo.SetActiveRecursively(true);
                    //设置强化的主卡信息
                    int n_CardID = int.Parse(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardID);
                    int n_CardATKMax = int.Parse(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardATKMax);
                    int n_CardATKMin = int.Parse(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardATKMin);
                    int n_CardDEFMax = int.Parse(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardDEFMax);
                    int n_CardDEFMin = int.Parse(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardDEFMin);
                    int n_CardLevel = int.Parse(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardLevel);
                    int n_CardEXP = int.Parse(n_DBManager.m_BagDB.F_GetPowerUpCardData().n_CardExp);
                    // n_SelCardInfo must carry a CardInfoMgr, or GetComponent returns null and
                    // this call throws.
                    n_SelCardInfo.GetComponent<CardInfoMgr>().F_SetCardInfo(
                                                                 n_CardID,
                                                                 n_CardATKMax,
                                                                 n_CardATKMin,
                                                                 n_CardDEFMax,
                                                                 n_CardDEFMin,
                                                                 n_CardLevel,
                                                                 n_CardEXP);
                }
                // Set whether or not a card is selected; the rebirth tab uses string id 514
                // instead.
                n_SelMainCardInfoLable.text = n_DBManager.F_GetStrById(513);
                break;
            case PUR_MainPanel_TabButtonManager.ButtonType.ReBirth:
                // Mirrors the power-up case but reads the bag's rebirth entry.
                if (n_DBManager.m_BagDB.F_GetRebirthCardData().n_DataType == Bag_TabButtonManager.TabButtonType.None)
                {
                    n_SelMainCard.SetActiveRecursively(true);
                }
                else
                {
                    n_SelCardInfo.SetActiveRecursively(true);
                    //设置转生的主卡信息
                    int n_CardID = int.Parse(n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardID);
                    int n_CardATKMax = int.Parse(n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardATKMax);
                    int n_CardATKMin = int.Parse(n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardATKMin);
                    int n_CardDEFMax = int.Parse(n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardDEFMax);
                    int n_CardDEFMin = int.Parse(n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardDEFMin);
                    int n_CardLevel = int.Parse(n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardLevel);
                    int n_CardEXP = int.Parse(n_DBManager.m_BagDB.F_GetRebirthCardData().n_CardExp);
                    n_SelCardInfo.GetComponent<CardInfoMgr>().F_SetCardInfo(
                                                                 n_CardID,
                                                                 n_CardATKMax,
                                                                 n_CardATKMin,
                                                                 n_CardDEFMax,
                                                                 n_CardDEFMin,
                                                                 n_CardLevel,
                                                                 n_CardEXP);
                }
                n_SelMainCardInfoLable.text = n_DBManager.F_GetStrById(514);
                break;
        }
    }
    /// <summary>
    /// Returns the type stored by the most recent F_SetMainCardInfo call, or PowerUp before any
    /// call.
    /// </summary>
    public PUR_MainPanel_TabButtonManager.ButtonType F_GetLastButtonType()
    {
        return n_RecordLastButtonType;
    }
}
