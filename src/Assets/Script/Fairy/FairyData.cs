/*
 * Holds the lazily created shared chapter data for the map, split by chapter type. F_InitData
 * sorts each configured chapter by m_isActivity (1 activity, 2 hero, anything else ordinary) and
 * sets isDataExsit. getChapterDictByViewType then hands the matching dictionary to the map view,
 * and any tab other than hero or activity gets the ordinary one.
 */
using System.Collections.Generic;

/// <summary>
/// class:FairyData
/// desc:仙府地图的章节数据, 包括各类章节的开启状态、星级和玩家到达的最后章节
/// </summary>
public class FairyData
{
    private static FairyData instance;

    //章节数据是否已从服务器同步, 通关一个章节后置为false以便重新同步
    public bool isDataExsit;

    //到达的最后一个普通章节(服务器HURDLES_INFO的commonBigHurdlesId)
    public int lastOrdinaryChapter = 1;

    //到达的最后一个精英章节(服务器HURDLES_INFO的bestBigHurdlesId)
    public int lastHeroChapter = 51;

    //普通章节 key:章节id
    public Dictionary<int, StoryObstacleConfigDB.storyObstacleConfigBasic> ordinaryChapterDict = new Dictionary<int, StoryObstacleConfigDB.storyObstacleConfigBasic>();

    //精英章节 key:章节id
    public Dictionary<int, StoryObstacleConfigDB.storyObstacleConfigBasic> heroChapterDict = new Dictionary<int, StoryObstacleConfigDB.storyObstacleConfigBasic>();

    //活动章节 key:章节id
    private Dictionary<int, StoryObstacleConfigDB.storyObstacleConfigBasic> activityChapterDict = new Dictionary<int, StoryObstacleConfigDB.storyObstacleConfigBasic>();

    public static FairyData getInstance()
    {
        if (instance == null)
        {
            instance = new FairyData();
        }
        return instance;
    }

    /// <summary>
    /// 页签对应的章节类型, 即配置中的isActivity: 0普通 1活动 2精英
    /// </summary>
    public int getDataTypeByViewType(FairyMapActivity.ViewType type)
    {
        // Unlisted view types, including OrdinaryLevelMap, fall through to 0.
        switch (type)
        {
            case FairyMapActivity.ViewType.ActivityChapters:
                return 1;
            case FairyMapActivity.ViewType.HeroLevelMap:
                return 2;
            default:
                return 0;
        }
    }

    public Dictionary<int, StoryObstacleConfigDB.storyObstacleConfigBasic> getChapterDictByViewType(FairyMapActivity.ViewType type)
    {
        // Returns the live field, not a copy, so callers see the next F_InitData refill.
        switch (type)
        {
            case FairyMapActivity.ViewType.ActivityChapters:
                return activityChapterDict;
            case FairyMapActivity.ViewType.HeroLevelMap:
                return heroChapterDict;
            default:
                return ordinaryChapterDict;
        }
    }

    /// <summary>
    /// 按章节类型拆分章节配置(已带服务器的开启状态和星级)
    /// </summary>
    public void F_InitData(Dictionary<int, StoryObstacleConfigDB.storyObstacleConfigBasic> storyObstacleDic)
    {
        // Clearing first makes a repeated call replace the old split instead of adding to it.
        ordinaryChapterDict.Clear();
        heroChapterDict.Clear();
        activityChapterDict.Clear();
        // Add throws on a duplicate key, but all keys come from one source dictionary, so each is
        // unique here.
        foreach (KeyValuePair<int, StoryObstacleConfigDB.storyObstacleConfigBasic> pair in storyObstacleDic)
        {
            switch (pair.Value.m_isActivity)
            {
                case 1:
                    activityChapterDict.Add(pair.Key, pair.Value);
                    break;
                case 2:
                    heroChapterDict.Add(pair.Key, pair.Value);
                    break;
                default:
                    ordinaryChapterDict.Add(pair.Key, pair.Value);
                    break;
            }
        }
        // Set only after all three dictionaries are refilled, so Show can then build items without
        // asking the server.
        isDataExsit = true;
    }
}
