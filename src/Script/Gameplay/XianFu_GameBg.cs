/*
 * Sets the XianFu background sprite from the current big obstacle's background image name, on
 * Start and whenever UpdateEX is called, as RefreshEnemy.ResetXianfu does. FindDB finds the DB
 * manager by tag once and reads its AtlasManager.
 */
using UnityEngine;

public class XianFu_GameBg : ViewBase 
{
    private DBManager script_DBManager = null;                        //DBMgr职责对象;
    private AtlasManager script_AtlasManager = null;

    public enum BgType     //背景类型;
    {
        xian1jing4 = 1,
        yao1guai4 = 2,
        xue2jing3 = 3,
        hai2di3 = 4
    }

    public GameObject Game_Bg = null;                               //背景;

    void Start()
    {
        UpdateEX();
    }

    /// <summary>
    /// 设置背景;
    /// </summary>
    public void F_SetBg()
    {
        FindDB();
        string backName = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetCurrBigObstacleInfo().m_backImageFile;
        script_AtlasManager.F_ChangeBGAtlas(Game_Bg, backName, AtlasManager.SpriteType.FilledSprite);
    }

    public void UpdateEX()
    {
        FindDB();
        //每个南天门背景一致;
        F_SetBg();
    }

    void FindDB()
    {
        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        // Fetched again on every call, from the same object as the DB manager.
        script_AtlasManager = script_DBManager.GetComponent<AtlasManager>();
    }
}
