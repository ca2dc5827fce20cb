/*
 * Fills a reward dialog: one label holds a text summary exactly as given, and indexed slots each
 * get an item icon and a "name xcount" label. Awake hides every slot first, then SetGoodsValue
 * turns on one slot at a time. The data and atlas managers it needs are looked up lazily on the
 * object tagged DBManager.
 */
using UnityEngine;

/// <summary>
/// 激活码兑换成功的奖励框：显示获得的经验、金钱、元宝，以及最多 3 件物品（图片、名字、数量）
/// </summary>
public class ExchangeAwardDialogSp : MonoBehaviour
{
    public UILabel n_ReturnLabel;           //经验、金钱、元宝
    public GameObject[] n_GoodsIcon;        //物品图片
    public UILabel[] n_GoodsLabel;          //物品名字和数量

    private DBManager script_DBManager;
    private AtlasManager script_AtlasManager;

    void Awake()
    {
        //没有奖励的格子不显示
        for (int i = 0; i < n_GoodsIcon.Length; i++)
        {
            // Slots that are never passed to SetGoodsValue stay hidden and blank.
            n_GoodsIcon[i].SetActive(false);
        }
        for (int i = 0; i < n_GoodsLabel.Length; i++)
        {
            n_GoodsLabel[i].text = string.Empty;
        }
    }

    public void SetReturnStr(string nReturnStr)
    {
        n_ReturnLabel.text = nReturnStr;
    }

    /// <summary>
    /// 显示第 nIndex 格的物品
    /// </summary>
    public void SetGoodsValue(int nIndex, int nConfigId, int nCount)
    {
        // The index must fit both arrays; out-of-range calls are ignored.
        if (nIndex < 0 || nIndex >= n_GoodsIcon.Length || nIndex >= n_GoodsLabel.Length)
        {
            return;
        }
        FindDB();

        string goodsName = string.Empty;
        // The config id is checked first as a general card, then as a weapon, then as a prop. If
        // none matches, the name stays empty and the label shows only " x" and the count, for
        // example " x3".
        if (script_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nConfigId))
        {
            goodsName = script_DBManager.F_GetStrById(script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nConfigId).name);
        }
        else if (script_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(nConfigId))
        {
            goodsName = script_DBManager.F_GetStrById(script_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nConfigId).name);
        }
        else if (script_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(nConfigId))
        {
            goodsName = script_DBManager.F_GetStrById(script_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(nConfigId).nameId);
        }

        n_GoodsIcon[nIndex].SetActive(true);
        // The icon is chosen from the config id alone, whichever table matched.
        script_AtlasManager.F_ChangeCardAtlas(n_GoodsIcon[nIndex], script_AtlasManager.GetPicPathByCardId(nConfigId), AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);
        n_GoodsLabel[nIndex].text = goodsName + " x" + nCount;
    }

    //关闭奖励框
    private void OnClick_Close()
    {
        // Destroys the whole dialog object rather than hiding it.
        Destroy(gameObject);
    }

    private void FindDB()
    {
        // Both lookups are cached after the first call. FindGameObjectWithTag returns null when no
        // object has the tag, and the GetComponent call on it then throws.
        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (script_AtlasManager == null)
        {
            script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        }
    }
}
