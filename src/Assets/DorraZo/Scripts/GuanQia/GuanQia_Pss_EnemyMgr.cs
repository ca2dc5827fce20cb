/*
 * Fills the stage header. F_Init reads the current chapter and obstacle id from the story config,
 * writes them as a "chapter-index" label and shows the obstacle name. Set_Font_GuanQIaNumPss shows
 * the kill progress as text and as a bar.
 */
using UnityEngine;
using System.Timers;

public class GuanQia_Pss_EnemyMgr : MonoBehaviour
{
    public UIFilledSprite pss;
    public UILabel Font_GuanQIaNum;
    public UILabel Font_GuanQIaName;
    public UILabel Font_GuanQIaNumPss;

    private int ChapterNum;
    private int SmallChapterNum;

    private int NowKillEnemy;
    private int NeetToKillEnemy;

    private DBManager script_DBManager = null;

    private void F_Init(int _NowCount, int _NeedToCount)
    {
        ChapterNum = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentChapter();
        SmallChapterNum = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId();

        Set_Font_GuanQIaNum(ChapterNum, SmallChapterNum);

        StoryObstacleConfigDB.ChildObstacleConfigBasic _ChildObstacleConfigBasic =
            script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetChildObstacleConfigBasicOfId(SmallChapterNum);

        Set_Font_GuanQIaName(_ChildObstacleConfigBasic.m_name);
    }

    public void Set_Font_GuanQIaName(string _str)
    {
        Font_GuanQIaName.text = _str;
    }

    public void Set_Font_GuanQIaNum(int _Big, int _Small)
    {
        // Looks DBManager up on first use and caches it.
        if (script_DBManager == null)
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();


        // The second number comes from GetIdToIndex, not from the raw obstacle id.
        Font_GuanQIaNum.text = _Big.ToString() + "-" + script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetIdToIndex(_Small);
    }



    public void Set_Font_GuanQIaNumPss(int _NowCount, int _NeedToCount)
    {
        // For example, 3 of 10 gives "3/10" and a fill of 0.3; a zero target gives infinity or
        // NaN.
        float _pss = ((float)_NowCount) / ((float)_NeedToCount);

        Font_GuanQIaNumPss.text = _NowCount.ToString() + "/" + _NeedToCount.ToString();

        pss.fillAmount = _pss;
    }
}
