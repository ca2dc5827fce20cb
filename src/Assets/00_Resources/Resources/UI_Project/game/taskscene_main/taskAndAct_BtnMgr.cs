/*
 * Switches the task screen between its task tab and its activity tab, and shows the finished-task
 * count badge. A click sets the tab sprites, stores the type (2 for tasks, 1 for activities) and
 * raises Is_RefreshView. Update then calls F_RefreshView on the TaskScene_MainMgr component on the
 * next frame. OnEnable registers this object as the static instance and loads the finished-task
 * count from XianFuDB.
 */
using UnityEngine;

/// <summary>
/// TaskScene_mainUI界面，切换快捷栏的任务跟活动字样 (快捷任务栏 快捷活动栏)
/// 
/// 从其外界获得数据库引用，调用数据库操作指令：F_SendMsg_ForGetTaskStatus
/// 收集数据成功，TaskScene_mainUI进行更新显示view
/// </summary>
public class taskAndAct_BtnMgr : MonoBehaviour
{
    #region DB Simulation
    /// <summary>
    /// 数据库
    /// </summary>
    DBManager script_DBManager;
    /// <summary>
    /// 数据库
    /// </summary>
    public DBManager Script_DBManager
    {
        get { return script_DBManager; }
    }
    #endregion

    /// <summary>
    /// 改进后的拥有绘制view功能的拥有时间刷新的数据容器
    /// </summary>
    public GameObject TaskScene_MainMgr;

    /// <summary>
    /// TaskScene_mainAndAct_Titlebtns/TaskBtn
    /// </summary>
    public GameObject RenWuBtn_Bg;
	public UILabel TaskCount;
	public UISprite TaskCountBg;

    /// <summary>
    /// TaskScene_mainAndAct_TitleBtns/ActiveBtn
    /// </summary>
    public GameObject HuoDongBtn_Bg;
	public UILabel HuoDongCount;
	public UISprite HuoDongCountBg;
	public UIDraggablePanel UIDraggablePanel_MainMgr;
    /// <summary>
    /// 是否需要刷新
    /// </summary>
    bool Is_RefreshView = false;
	private int taskcount = 0;

    void Start()
    {
    }

    void OnDestroy()
    {
    }

    void Update()
    {
        if (Is_RefreshView)
        {
            // Requires the TaskScene_MainMgr object to carry a TaskScene_MainMgr component.
            TaskScene_MainMgr.GetComponent<TaskScene_MainMgr>().F_RefreshView(nType);
            Is_RefreshView = false;
        }
    }

    void FindDB()
    {
        // 获取数据库的引用
        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
    }

    private int nType = 1;

	/// <summary>
	/// F_ClickTask  点击“任务”快捷键外部调用刷新View：F_RefreshView
	/// </summary>
	public void F_ClickTask()
	{

		RenWuBtn_Bg.GetComponent<UISprite>().spriteName = "lv4";
		HuoDongBtn_Bg.GetComponent<UISprite>().spriteName = "lan2";

		nType = 2;
		Is_RefreshView = true;

        UIDraggablePanel_MainMgr.enabled = true;
	}

	/// <summary>
	/// f_ClickAtk 点击“活动”快捷键外部调用刷新View：F_RefreshView
	/// </summary>
	public void f_ClickAtk()
	{
		RenWuBtn_Bg.GetComponent<UISprite>().spriteName = "lan2";
		HuoDongBtn_Bg.GetComponent<UISprite>().spriteName = "lv4";

		nType = 1;
		Is_RefreshView = true;

		// The activity tab resets the vertical scroll bar to 0, whereas the task tab enables the
		// draggable panel instead.
		UIDraggablePanel_MainMgr.verticalScrollBar.scrollValue = 0;
	}

    private static taskAndAct_BtnMgr instance;
    private void OnEnable()
    {
		// The most recently enabled object becomes the instance; getInstance returns null until
		// one has been enabled.
		instance = this;

        FindDB();
			
		if (script_DBManager != null)
		{
			taskcount = script_DBManager.m_XianFuDB.F_GetFinishTaskCount();
			SetTaskCount(true);
		}
    }

	public static taskAndAct_BtnMgr getInstance()
	{
		return instance;
	}

	/// <summary>
	/// 已完成任务数量
	/// </summary>
	public int taskCount
	{
		// Setting the count does not update the label, so SetTaskCount must be called afterwards.
		set { taskcount = value;}
		get { return taskcount;}
	}

	public void SetTaskCount(bool enable)
	{
		// A negative count leaves the label text as it was.
		if (taskcount >= 0)
		{
			TaskCount.text = taskcount.ToString();
		}

		if (enable)
		{
			// With enable true, a text of "0" hides both the label and its background, while a
			// count of 3 shows both.
			TaskCountBg.enabled = TaskCount.text == "0" ? false : true;
			TaskCount.enabled = TaskCount.text == "0" ? false : true;
		}
	
	}

}
