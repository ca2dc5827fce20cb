/*
 * Builds the chapter list for the selected tab of the map. Each OnEnable marks the shared
 * FairyData stale and calls Show, which requests lock states with a callback that only raises a
 * flag. Update picks up the flag, splits the refreshed config through FairyData.F_InitData and
 * rebuilds the items. F_CreateChapterItems destroys old items, creates one per chapter in
 * increasing id order spaced by itemInterval, and shifts chapterLayer toward the furthest reached
 * chapter.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// class:FairyMapActivity
/// desc:仙府地图界面, 按页签显示普通章节、精英章节和活动章节
/// </summary>
public class FairyMapActivity : MonoBehaviour
{
    /// <summary>
    /// 地图页签, 顺序与FairyMenu的页签一致
    /// </summary>
    public enum ViewType
    {
        OrdinaryLevelMap = 0,   //普通关卡
        HeroLevelMap = 1,       //精英关卡
        ActivityChapters = 2    //活动关卡
    }

    /// <summary>
    /// 旧的地图类型名, 剧情地图即普通关卡
    /// </summary>
    public static class EM_FairyMapType
    {
        /// <summary>
        /// Alias so code asking for the story map type lands on the ordinary tab.
        /// </summary>
        public const ViewType STORY = ViewType.OrdinaryLevelMap;
    }

    public GameObject chapterItemPrefab;    //章节项预设
    public Transform chapterLayer;          //章节项的父节点
    public Vector3 itemInterval;            //相邻章节项的间隔

    public ViewType type;

    //从战斗返回时保留打开的关卡列表
    public bool keepLevels;

    //当前页签的章节项 key:章节id
    public Dictionary<int, FairyChapterItem> chapterItemDict = new Dictionary<int, FairyChapterItem>();

    private static FairyMapActivity instance;
    private CustomDelegate.AppDelegate m_LockStatsDelegate;
    private bool m_IsLockStatsRespondent;

    public static FairyMapActivity getInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // The flag is consumed once: the kept level list survives only the next enable.
        if (keepLevels)
        {
            keepLevels = false;
        }
        else if (FairyChapterItem.chapterActivityInstance != null)
        {
            Destroy(FairyChapterItem.chapterActivityInstance);
        }
        FairyData.getInstance().isDataExsit = false;    //每次显示都向服务器取章节状态(首页每次显示都会先激活地图几帧)
        Show(type);
    }

    /// <summary>
    /// 显示页签对应的章节, 没有章节数据时先向服务器取所有章节的开启状态
    /// </summary>
    public void Show(ViewType type)
    {
        this.type = type;
        if (FairyData.getInstance().isDataExsit)
        {
            F_CreateChapterItems();
            return;
        }
        if (m_LockStatsDelegate == null)
        {
            m_LockStatsDelegate = new CustomDelegate.AppDelegate(OnLockStatsResponse);
        }
        DBManager.getInstance().m_StoryObstacleDB.GetAllStoryObstacleLockStats(m_LockStatsDelegate);
    }

    private void OnLockStatsResponse()
    {
        // Only sets a flag; the data split and item creation happen on the next Update.
        m_IsLockStatsRespondent = true;
    }

    void Update()
    {
        if (m_IsLockStatsRespondent)
        {
            m_IsLockStatsRespondent = false;
            FairyData.getInstance().F_InitData(DBManager.getInstance().m_ConfigDB.m_StoryObstacleConfigDB.GetStoryObstacleDic());
            F_CreateChapterItems();
        }
    }

    /// <summary>
    /// 重新生成当前页签的章节项, 并移到最后到达的章节
    /// </summary>
    private void F_CreateChapterItems()
    {
        foreach (FairyChapterItem item in chapterItemDict.Values)
        {
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }
        chapterItemDict.Clear();

        Dictionary<int, StoryObstacleConfigDB.storyObstacleConfigBasic> chapterDict = FairyData.getInstance().getChapterDictByViewType(type);
        List<int> chapterIds = new List<int>(chapterDict.Keys);
        // Dictionary order is not defined, so ids are sorted to place items in increasing id along
        // itemInterval.
        chapterIds.Sort();

        int lastChapter = type == ViewType.HeroLevelMap ? FairyData.getInstance().lastHeroChapter : FairyData.getInstance().lastOrdinaryChapter;
        int focusIndex = 0;
        for (int i = 0; i < chapterIds.Count; i++)
        {
            GameObject obj = InstantiateTool.InstantiateByPrefab(chapterItemPrefab, chapterLayer, Vector3.one, itemInterval * i, false);
            FairyChapterItem item = obj.GetComponent<FairyChapterItem>();
            item.F_Init(chapterDict[chapterIds[i]], type);
            chapterItemDict.Add(chapterIds[i], item);
            // Keeps the last index whose id is at or below the reached chapter; activity tabs keep
            // 0. Example: ids 1..5 with lastOrdinaryChapter 3 give focusIndex 2, and chapterLayer
            // is then moved back by itemInterval*2, keeping its z.
            if (type != ViewType.ActivityChapters && chapterIds[i] <= lastChapter)
            {
                focusIndex = i;
            }
        }
        //使最后到达的章节处于界面中间
        chapterLayer.localPosition = new Vector3(0, 0, chapterLayer.localPosition.z) - itemInterval * focusIndex;
    }

    void OnDestroy()
    {
        // Clears the static reference only if it still points here, so a newer map's Awake is not
        // undone.
        if (instance == this)
        {
            instance = null;
        }
    }
}
