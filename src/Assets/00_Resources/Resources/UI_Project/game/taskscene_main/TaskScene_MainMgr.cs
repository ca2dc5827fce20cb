/*
 * Shows the task list as a vertical stack of TaskItem rows and keeps their spacing right when a
 * row expands or collapses. F_RefreshView asks TaskDB for task status of a given type, with
 * F_NetFinish as the callback. That callback only raises b_NetFinish; Update then calls task_Dic
 * to rebuild the rows on the next frame. task_Dic destroys the old rows and creates one row for
 * each task whose status is complete, notComplete or waitting, recording each row's index.
 * F_setOtherTaskItemByOpenOrClose later uses that index to shift every following row by the
 * changed row's content height.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CustomDelegate;
using UnityEngine;

/// <summary>
/// 历史任务展示所有任务条目
/// </summary>
public class TaskScene_MainMgr : MonoBehaviour
{
    #region GameObject Components
    /// <summary>
    /// 可滑动UI
    /// </summary>
    public GameObject TaskItemPanel;
    /// <summary>
    /// 单一任务的预制工程
    /// </summary>
    public GameObject prefab_TaskItem;
    #endregion

    #region Data Simulation
    private DBManager script_DBManager;
    /// <summary>
    /// 用于保存全部的任务对象（TaskDB.cs的任务状态对象）
    /// </summary>
    private Dictionary<int, TaskDB.TaskStatus> Dic_TaskDB;
    /// <summary>
    /// 用于保存全部的任务配置数据（TaskConfigDB.cs的任务配置对象）
    /// </summary>
    private Dictionary<int, TaskConfigDB.TaskConfigBasic> Dic_TaskConfigDB;
    /// <summary>
    /// AppDelegate类型（非GameObject继承的类，可以声明为类的对象使用）
    /// </summary>
    AppDelegate n_AppDelegate = null;

    bool b_NetFinish = false;
    #endregion

	/// <summary>
	/// 以变长数组的方式进行保存，数组对象是实例化的任务Item
	/// </summary>
	ArrayList Arr_taskItem = new ArrayList();
	/// <summary>
	/// Last type requested through F_RefreshView; Start requests type 2.
	/// </summary>
	int Type = 2;

    /// <summary>
    /// 启动函数，刷新任务列表
    /// </summary>
    void Start()
    {
        F_RefreshView(2);
    }

    /// <summary>
    /// 更新函数。网络数据返回后更新UI展示。
    /// </summary>
    void Update()
    {
        if (b_NetFinish)
        {
            b_NetFinish = false;
            task_Dic();
        }
    }
    /// <summary>
    ///  查找数据库资源
    /// </summary>
    void FindDB()
    {
        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
    }

	/// <summary>
	/// 改写为间接获取剪裁范围，用于解决在多个窗口展示任务Item时，出现重叠的现象
	/// </summary>
	public void F_resetGameObjClipRange()
	{
		//  UIPanel:点击任务快捷键时,需要给竖直滚动条加回滚使用
		if(GetComponent<UIPanel>().clipRange.y == -30.3f){
			// The range is rewritten only when the clip range's y is exactly -30.3, and it becomes
			// a fixed rect with that same y and a size of 605 by 614.9.
			GetComponent<UIPanel>().clipRange = new Vector4(0,-30.3f,605,614.9f);
		}
	}

    /// <summary>
    /// 点击任务状态的时候，对自己以下的TaskItem容器进行操作。进行动画展示。
    /// </summary>
    /// <param name="nCurTaskPosNum">当前关闭或者开启容器的任务Item所在变长数组中的下标</param>
    /// <param name="IsOpen">是否开启任务</param>
    public void F_setOtherTaskItemByOpenOrClose(int nCurTaskPosNum, bool IsOpen)
    {
        //  刷新列表中的显示顺序
        float tFloat = 0.0f;

        // The index must be a position in Arr_taskItem, as assigned through F_setTaskPosNum in
        // task_Dic.
        GameObject gameObject = (GameObject)Arr_taskItem[nCurTaskPosNum];

        // The shift equals the changed row's height for its layout kind; an unknown kind logs an
        // error and shifts by 0.
        switch (gameObject.GetComponent<TaskItem>().F_GetM_EM_UIContainBg())
        {
            case TaskItem.EM_UIContainBg.RwFont:
                tFloat = 42;
                break;

            case TaskItem.EM_UIContainBg.RwFontAndRwPic:
                tFloat = 79;
                break;

            case TaskItem.EM_UIContainBg.RwPic:
                tFloat = 73;
                break;

            case TaskItem.EM_UIContainBg.tagPicAndRwFont:
                tFloat = 72;
                break;

            case TaskItem.EM_UIContainBg.tagPicAndRwFontAndRwPic:
                tFloat = 107;
                break;

            case TaskItem.EM_UIContainBg.tagPicAndRwPic:
                tFloat = 100;
                break;

            default:
                Debug.LogError(0);
                break;
        }

        // Opening moves later rows down (negative y) and closing moves them back up; opening row 1
        // of the RwPic kind moves rows 2 and beyond by -73.
        if (IsOpen)
        {
            tFloat = Mathf.Abs(tFloat) * (-1);
        }
        else
        {
            tFloat = Mathf.Abs(tFloat);
        }

		for (int i = nCurTaskPosNum + 1; i < Arr_taskItem.Count; i++) {
			GameObject tGameObject = Arr_taskItem[i] as GameObject;
			tGameObject.transform.localPosition = new Vector3 (tGameObject.transform.localPosition.x, tGameObject.transform.localPosition.y + tFloat,
				tGameObject.transform.localPosition.z);
			// The clip range check runs once for each moved row.
			F_resetGameObjClipRange();
		}
    }

    /// <summary>
    /// 刷新整个整个响应界面 完成时调用F_NetFinish
    /// </summary>
    /// <param name="nType">nType</param>
    public void F_RefreshView(int nType)
    {
        FindDB();

		Type = nType;

        if (n_AppDelegate == null)
        {
            n_AppDelegate = new AppDelegate(F_NetFinish);
        }

        // The reply may arrive later, and nothing is rebuilt until Update sees b_NetFinish.
        script_DBManager.m_TaskDB.F_SendMsg_ForGetTaskStatus(nType, n_AppDelegate);
    }

    /// <summary>
    /// 读取DBManager的任务数据，实例化变长数组保存的数据条目对象。
    /// </summary>
    void task_Dic()
    {
        // Old rows are destroyed and the list is emptied before rebuilding, so row indices restart
        // at 0.
        for (int i = 0; i < Arr_taskItem.Count; i++)
        {
            DestroyObject((GameObject)Arr_taskItem[i]);
        }
        Arr_taskItem.Clear();

        int num = 0;

        string tTitleCon = string.Empty;
        string tTagCon = string.Empty;
        string tRemark = string.Empty;

        string tEndString = string.Empty;

        Dic_TaskDB = script_DBManager.m_TaskDB.m_Dic_Task;
        Dic_TaskConfigDB = script_DBManager.m_ConfigDB.m_TaskConfigDB.F_getDic_TaskConfigBasic();

        foreach (KeyValuePair<int, TaskDB.TaskStatus> item in Dic_TaskDB)
        {
            // Tasks with any other status get no row and do not advance num.
            if (item.Value.Status == (int)EM_TaskDB_Status.complete ||
                item.Value.Status == (int)EM_TaskDB_Status.notComplete ||
                item.Value.Status == (int)EM_TaskDB_Status.waitting
                )
            {

                GameObject mGameObject;

                mGameObject = Instantiate(prefab_TaskItem) as GameObject;

                // Every listed task key must also exist in the config dictionary, or the indexer
                // throws.
                tTitleCon = script_DBManager.F_GetStrById(Dic_TaskConfigDB[item.Key].titleStrId);
                tTagCon = script_DBManager.F_GetStrById(Dic_TaskConfigDB[item.Key].tagStrId);
                tRemark = script_DBManager.F_GetStrById(Dic_TaskConfigDB[item.Key].contentStrId);

                // Fields are joined with '@' in a fixed order: title, tag and remark, then three
                // (id, 0, count) groups, then exp, gold and cash, then three reward (id, count)
                // pairs, then the task key. The id and count arrays are read at indices 1 to 3, so
                // each needs at least four elements.
                tEndString = tTitleCon + "@" + tTagCon + "@" + tRemark + "@"
                           + Dic_TaskConfigDB[item.Key].m_ComTask_Id[1] + "@" + 0 + "@" + Dic_TaskConfigDB[item.Key].m_ComTask_Count[1] + "@"
                           + Dic_TaskConfigDB[item.Key].m_ComTask_Id[2] + "@" + 0 + "@" + Dic_TaskConfigDB[item.Key].m_ComTask_Count[2] + "@"
                           + Dic_TaskConfigDB[item.Key].m_ComTask_Id[3] + "@" + 0 + "@" + Dic_TaskConfigDB[item.Key].m_ComTask_Count[3] + "@"
                           + Dic_TaskConfigDB[item.Key].rwExp + "@" + Dic_TaskConfigDB[item.Key].rwGold + "@" + Dic_TaskConfigDB[item.Key].rwCash + "@"
                           + Dic_TaskConfigDB[item.Key].m_RwTask_Id[1] + "@" + Dic_TaskConfigDB[item.Key].m_RwTask_Count[1] + "@"
                           + Dic_TaskConfigDB[item.Key].m_RwTask_Id[2] + "@" + Dic_TaskConfigDB[item.Key].m_RwTask_Count[2] + "@"
                           + Dic_TaskConfigDB[item.Key].m_RwTask_Id[3] + "@" + Dic_TaskConfigDB[item.Key].m_RwTask_Count[3] + "@"
                           + item.Key;

                mGameObject.GetComponent<TaskItem>().F_initTaskItem(
                    tEndString
                    );

                mGameObject.GetComponent<TaskItem>().F_SetButtonRight((EM_TaskDB_Status)Dic_TaskDB[item.Key].Status);

                mGameObject.transform.parent = TaskItemPanel.transform;
                // Rows are spaced 110 units apart starting at y -30, so the third row (num 2) sits
                // at y -250.
                mGameObject.transform.localPosition = new Vector3(0, -30 - 110 * num, 0);
                mGameObject.GetComponent<TaskItem>().F_setTaskPosNum(num);
                mGameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                mGameObject.GetComponent<TaskItem>().F_SetM_EM_UIContainBg((TaskItem.EM_UIContainBg)Dic_TaskConfigDB[item.Key].UIBgType);

                Arr_taskItem.Add(mGameObject);
                num++;
            }
        }
    }

	/// <summary>
	/// 获取变长数组的条数 
	/// 外部使用检测是否存在：活动 or 任务
	/// </summary>
	/// <returns>变长数据的条数</returns>
	public int F_getItemCount(){
		// Counts only the rows built by the most recent task_Dic run.
		return Arr_taskItem.Count;
	}

	/// <summary>
	/// F_getnType
	/// </summary>
	/// <returns>nType</returns>
	public int F_getnType(){
		return Type;
	}

    void F_NetFinish()
    {
        b_NetFinish = true;
    }
}
