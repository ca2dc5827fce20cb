/*
 * Shows one chapter entry on the map and, on click, replaces the single shared level list with a
 * fresh one for this chapter. F_Init stores the chapter id, tab type and lock flag, and fills the
 * name, star and lock visuals. OnClick either shows lockTip through the tips manager, or destroys
 * the previous list held in the static chapterActivityInstance before instantiating the prefab
 * under the map and initialising its GuanQiaChoiceMgr.
 */
using UnityEngine;

/// <summary>
/// class:FairyChapterItem
/// desc:仙府地图上的章节项, 点击打开该章节的关卡列表
/// </summary>
public class FairyChapterItem : MonoBehaviour
{
    //当前打开的章节关卡列表(GuanQiaChoiceMgr)
    public static GameObject chapterActivityInstance;

    public GameObject chapterActivityPrefab;    //章节关卡列表预设
    public UILabel nameLabel;                   //章节名
    public UILabel starsLabel;                  //已得星数/总星数
    public UISprite lockSprite;                 //未开启的遮罩
    public string lockTip;                      //未开启时的提示

    private int m_ChapterId;
    private FairyMapActivity.ViewType m_ViewType;
    private bool m_IsLock;

    public void F_Init(StoryObstacleConfigDB.storyObstacleConfigBasic chapter, FairyMapActivity.ViewType viewType)
    {
        m_ChapterId = chapter.m_bigID;
        m_ViewType = viewType;
        //开启状态: 1已通关 2已开启 3活动未开放 4未开启
        m_IsLock = chapter.m_isLock >= 3;

        nameLabel.text = chapter.m_name;
        // Maximum is three stars per level: a chapter with 8 levels and 15 stars shows "15/24".
        starsLabel.text = chapter.m_star + "/" + chapter.m_obstacleNum * 3;
        lockSprite.enabled = m_IsLock;
    }

    void OnClick()
    {
        if (m_IsLock)
        {
            DBManager.getInstance().n_InitTipsManager.F_InitTipsPanel();
            DBManager.getInstance().n_InitTipsManager.F_InitTips(DBManager.getInstance().n_TipsPrefab, lockTip, -70);
            return;
        }

        if (chapterActivityInstance != null)
        {
            Destroy(chapterActivityInstance);
        }
        chapterActivityInstance = InstantiateTool.InstantiateByPrefab(chapterActivityPrefab, FairyMapActivity.getInstance().transform, Vector3.one, Vector3.zero, false);
        GuanQiaChoiceMgr guanQiaChoiceMgr = chapterActivityInstance.GetComponent<GuanQiaChoiceMgr>();
        guanQiaChoiceMgr.InitData();
        guanQiaChoiceMgr.selectStoryObstacle(m_ChapterId, m_ViewType);
    }
}
