/*
 * Fills a stage header from config data. Start finds the DBManager by tag and reads the current
 * chapter and obstacle id. It then writes the "chapter-index" label and the chapter's name.
 */
using UnityEngine;

public class TrueData_GuanQia_Pss_Enemy : MonoBehaviour {
    public UIFilledSprite pss;                              //敌人的血量
    public UILabel Font_GuanQIaNum;                         //进行关卡数
    public UILabel Font_GuanQIaName;                        //进行关卡名

    private DBManager script_DBManager;
    private int ChapterNum;
    private int SmallChapterNum;
	// Use this for initialization
	void Start () 
    {
        script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        ChapterNum = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentChapter();
        SmallChapterNum = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId();
        Set_Font_GuanQIaNum(ChapterNum,SmallChapterNum);

        // The name is looked up by chapter only, not by obstacle.
        StoryObstacleConfigDB.storyObstacleConfigBasic basicData = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetStoryObstacleInfo(ChapterNum);
        Set_Font_GuanQIaName(basicData.m_name);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //设置关卡名
    public void Set_Font_GuanQIaName(string _str)
    {
        Font_GuanQIaName.text = _str;
    }

    //设置大关卡和小关卡数
    public void Set_Font_GuanQIaNum(int _Big, int _Small)
    {
        // The null check lets this public setter work even if it is called before Start has found
        // the manager.
        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        // The obstacle id is shown as its index from GetIdToIndex, so chapter 3 with an id mapping
        // to 2 reads "3-2".
        Font_GuanQIaNum.text = _Big.ToString()               + "-" + 
            script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.GetIdToIndex(_Small);
    }
}
