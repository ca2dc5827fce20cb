/*
 * Drives one Unity NGUI entry in a task or activity list: it shows the task's title, content,
 * goal, up to three collectible counts, exp/gold/cash rewards and up to three reward items, and it
 * expands and collapses a detail panel. Call F_initTaskItem first, because it fills the card ids
 * and counts that later calls read. F_SetM_EM_UIContainBg then picks the layout. For the full
 * layout it asks the task DB for current item counts, and the reply only sets a flag that Update
 * reads to rewrite the collectible labels. F_containSwitch toggles the panel, and the AnimHandle
 * calls back into the two private step methods, which move the contain node 100 units per step and
 * ask the scroll manager to shift the other items and reset its clip range. F_ClickWangCheng packs
 * the reward values into a comma string for the reward alert.
 */
using System;
using UnityEngine;

public class TaskItem : MonoBehaviour {

	public GameObject ItemNameBig;				//任务状态时该物体可见
	
	public GameObject ButtonRight_Bg;
	public GameObject C_OrangeBtn;
	public GameObject C_PurpleBtn;
	public GameObject ItemContain;
	public GameObject contain;			//整个任务的节点

	//向下点击查看“按钮”
	private int m_switch;
	/// <summary>
	/// Index of this item in the scroll list, passed to the manager so it can move the items around
	/// it; set only through F_setTaskPosNum and 0 until then.
	/// </summary>
	private int taskPosNum;
	/// <summary>
	/// Object tagged TaskSceneScroll; the code expects either a TaskScene_MainMgr or an
	/// ActivityCenter_MainMgr on it and uses the second whenever the first is missing.
	/// </summary>
	private GameObject m_TaskSceneScroll;

	private AlertMgr script_AlertMgr;
	private DBManager script_DBManager;
	private AtlasManager script_AtlasManager;
	public UIFilledSprite AnimStep;				//用于步进动画
	public UIAtlas AnimAtlas;		//动画的图集
	
	public GameObject tagetObj;					//目标


	//智能调整父节点大小
	public GameObject RwFont;					//任务文字标签
	public GameObject RwPic;					//任务收集卡牌
	/// <summary>
	/// Heights of the optional blocks, added to a base of 240 by setContainType to size ContainBg.
	/// </summary>
	private float tagPic_ScaleY = 140;
	private float RwFont_ScaleY = 33;
	private float RwPic_ScaleY = 173;
	//智能调整父节点大小 - 内容目标
	public GameObject ItemLine;
	public GameObject ContainBg;				//根节点
	/// <summary>
	/// Number of extra 21-unit text lines: each of content and goal longer than 21 characters adds
	/// one. F_initTaskItem adds to it and nothing here resets it.
	/// </summary>
	private int NeiRong_MuBiao_Multiple;


	//任务文字
	public GameObject lbl_NeiRong_Constant;
	public GameObject lbl_MuBiao_Constant;
	public GameObject lbl_BiaoTi_Small;
	public GameObject lbl_NeiRong;
	public GameObject lbl_MuBiao;

	//收集品
	public GameObject Collect_Pic1;			//收集品图片
	public GameObject Collect_NowCountAndNeed1;	//收集品当前数量/总共数量
	public GameObject Collect_Pic2;			//收集品图片
	public GameObject Collect_NowCountAndNeed2;	//收集品当前数量/总共数量
	public GameObject Collect_Pic3;			//收集品图片
	public GameObject Collect_NowCountAndNeed3;	//收集品当前数量/总共数量
	private string str_CollectCount = string.Empty;

	//奖励---两种状态时显示不同的文字
	public GameObject lbl_Rwexp_NotChange;
	public GameObject lbl_Rwexp_Change;
	public GameObject lbl_Rwgold_NotChange;
	public GameObject lbl_Rwgold_Change;
	public GameObject lbl_RwCash_NotChange;
	public GameObject lbl_RwCash_Change;

	//奖励
	public GameObject Rw_Pic1;
	public GameObject Rw_NumNow1;
	private int Rw_PicId1;
	private int m_nNumNow1;
	public UILabel m_NameLabel1;

	public GameObject Rw_Pic2;
	public GameObject Rw_NumNow2;
	private int Rw_PicId2;
	private int m_nNumNow2;
	public UILabel m_NameLabel2;

	public GameObject Rw_Pic3;
	public GameObject Rw_NumNow3;
	private int Rw_PicId3;
	private int m_nNumNow3;
	public UILabel m_NameLabel3;

    /// <summary>
    /// Index 0 is enabled while collapsed and index 1 while expanded, so the array must hold at
    /// least two colliders.
    /// </summary>
    public BoxCollider[] m_TwoCollider;	        //两个碰撞盒

	private int taskID;
	/// <summary>
	/// Created once on the first full-layout request and reused for every later item-count request.
	/// </summary>
	private CustomDelegate.AppDelegate n_AppDelegate;
	/// <summary>
	/// Advanced every frame from Update; set up at the end of F_initTaskItem.
	/// </summary>
	private AnimHandle m_playAnimHandle = new AnimHandle();
	/// <summary>
	/// Set by the item-count reply and cleared by Update once the labels are rewritten.
	/// </summary>
	private bool b_NetFinish;
	/// <summary>
	/// Card ids of the three collectible slots, sent to the task DB as a comma list; a slot whose
	/// id field is not positive keeps its earlier value, 0 by default.
	/// </summary>
	private int Pic_CardId0 , Pic_CardId1 , Pic_CardId2 ;
	private int NeedCount0 , NeedCount1 , NeedCount2;
	/// <summary>
	/// Side output of getPicByCardId: the localized name of the last looked-up card, read right
	/// after each reward lookup.
	/// </summary>
	private string n_nameLabel = string.Empty;

	private EM_UIContainBg m_EM_UIContainBg;
	/// <summary>
	/// Layout variants chosen by the caller; each one selects which of tagetObj, RwFont and RwPic
	/// are shown and how tall ContainBg becomes.
	/// </summary>
	public enum EM_UIContainBg
	{
		RwFont = 1,
		RwPic = 2,
		RwFontAndRwPic = 3,
		tagPicAndRwFont = 4,
		tagPicAndRwPic = 5,
		tagPicAndRwFontAndRwPic = 6,
	}

	#region
	/// <summary>
	/// F_initTaskItem also calls FindDB, since it may run before Start.
	/// </summary>
	void Start () {

		FindDB();

	}

	/// <summary>
	/// Looks each reference up by tag only while it is still null, so repeated calls cost little;
	/// AlertMgr comes from the EventManager object, and DBManager and AtlasManager both come from
	/// the DBManager object.
	/// </summary>
	private void FindDB()
	{
		if (m_TaskSceneScroll == null)
		{
			m_TaskSceneScroll = GameObject.FindGameObjectWithTag("TaskSceneScroll");
        }
        if (script_AlertMgr == null)
        {
            script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }
		if (script_DBManager == null)
		{
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		if (script_AtlasManager == null)
		{
			script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
		}
	}

	/// <summary>
	/// Steps the open/close animation, then applies any pending item-count reply.
	/// </summary>
	void Update () {

		m_playAnimHandle.F_Update();

		if (b_NetFinish)
		{
			b_NetFinish = false;
			// Shows current/needed, e.g. "3/5", with the current count taken from the task DB;
			// unlike F_initTaskItem, this value is not capped at the needed count.
			Collect_NowCountAndNeed1.GetComponent<UILabel>().text = script_DBManager.m_TaskDB.F_getCountByCardID(Pic_CardId0).ToString() + "/" + NeedCount0;
			Collect_NowCountAndNeed2.GetComponent<UILabel>().text = script_DBManager.m_TaskDB.F_getCountByCardID(Pic_CardId1).ToString() + "/" + NeedCount1;
			Collect_NowCountAndNeed3.GetComponent<UILabel>().text = script_DBManager.m_TaskDB.F_getCountByCardID(Pic_CardId2).ToString() + "/" + NeedCount2;
		}
	}

	/// <summary>
	/// Expects at least 22 '@'-separated fields: 0 title, 1 content, 2 goal, 3-5, 6-8 and 9-11
	/// collectible card id/current/needed, 12 exp, 13 gold, 14 cash, 15/16, 17/18 and 19/20 reward
	/// id/count, 21 task id. A missing field throws IndexOutOfRangeException, and a non-numeric one
	/// throws in int.Parse.
	/// </summary>
	public void F_initTaskItem(string str_Info)
	{
		FindDB();
        string[] n_aStr = str_Info.Split('@');

        ItemNameBig.GetComponent<UILabel>().text = n_aStr[0]; //1.任务标题
        lbl_BiaoTi_Small.GetComponent<UILabel>().text = n_aStr[0];
        lbl_NeiRong.GetComponent<UILabel>().text = n_aStr[1]; //2.内容
        lbl_MuBiao.GetComponent<UILabel>().text = n_aStr[2]; //3.目标

        // Long content pushes the goal label and its caption down one 21-unit line, and
        // setContainType later moves the blocks below by the same amount.
        if (lbl_NeiRong.GetComponent<UILabel>().text.Length > 21)	//内容目标都过长
        {
            NeiRong_MuBiao_Multiple += 1;
            lbl_MuBiao.transform.localPosition = new Vector3(lbl_MuBiao.transform.localPosition.x, lbl_MuBiao.transform.localPosition.y - 21, lbl_MuBiao.transform.localPosition.z);
            lbl_MuBiao_Constant.transform.localPosition = new Vector3(lbl_MuBiao_Constant.transform.localPosition.x, lbl_MuBiao_Constant.transform.localPosition.y - 21, lbl_MuBiao_Constant.transform.localPosition.z);
        }
        if (lbl_MuBiao.GetComponent<UILabel>().text.Length > 21)
        {
            NeiRong_MuBiao_Multiple += 1;
        }

        // A slot is filled and shown only when its card id is positive; otherwise its sprite and
        // label stay as they were.
        if (int.Parse(n_aStr[3]) > 0)     //1.收集品图片
        {
            int nCardId = int.Parse(n_aStr[3]);
			Pic_CardId0 = nCardId;
            int n_Collect1_NowCount = int.Parse(n_aStr[4]);
             int n_Collect1_AllCount = int.Parse(n_aStr[5]);
			 NeedCount0 = n_Collect1_AllCount;

            string m_str = getPicByCardId(nCardId);

            // Caps the shown count at the need, e.g. 7 of 5 displays as "5/5".
            if (n_Collect1_NowCount > n_Collect1_AllCount) 
            {
                n_Collect1_NowCount = n_Collect1_AllCount;
            }
			
			script_AtlasManager.F_ChangeCardAtlas(Collect_Pic1, m_str, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite, false, false);
            Collect_NowCountAndNeed1.GetComponent<UILabel>().text = n_Collect1_NowCount + "/" + n_Collect1_AllCount;
            
	        Collect_Pic1.GetComponent<UISprite>().enabled = true;
            Collect_NowCountAndNeed1.GetComponent<UILabel>().enabled = true;
        }
        if (int.Parse(n_aStr[6]) > 0)     //2.
        {
            int nCardId = int.Parse(n_aStr[6]);
			Pic_CardId1 = nCardId;
            int n_Collect2_NowCount = int.Parse(n_aStr[7]);
            int n_Collect2_AllCount = int.Parse(n_aStr[8]);
			NeedCount1 = n_Collect2_AllCount;

            string m_str = getPicByCardId(nCardId);

            if (n_Collect2_NowCount > n_Collect2_AllCount) 
            {
                n_Collect2_NowCount = n_Collect2_AllCount;
            }
			
			script_AtlasManager.F_ChangeCardAtlas(Collect_Pic2, m_str, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite, false, false);
            Collect_NowCountAndNeed2.GetComponent<UILabel>().text = n_Collect2_NowCount + "/" + n_Collect2_AllCount;
            
            Collect_Pic2.GetComponent<UISprite>().enabled = true;
	        Collect_NowCountAndNeed2.GetComponent<UILabel>().enabled = true;
        }
        if (int.Parse(n_aStr[9]) > 0)     //3.
        {
            int nCardId = int.Parse(n_aStr[9]);
			Pic_CardId2 = nCardId;
            int n_Collect3_NowCount = int.Parse(n_aStr[10]);
            int n_Collect3_AllCount = int.Parse(n_aStr[11]);
			NeedCount2 = n_Collect3_AllCount;

            string m_str = getPicByCardId(nCardId);

            if (n_Collect3_NowCount > n_Collect3_AllCount) 
            {
                n_Collect3_NowCount = n_Collect3_AllCount;
            }
			
			script_AtlasManager.F_ChangeCardAtlas(Collect_Pic3, m_str, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite, false, false);
            Collect_NowCountAndNeed3.GetComponent<UILabel>().text = n_Collect3_NowCount + "/" + n_Collect3_AllCount;
            
            Collect_Pic3.GetComponent<UISprite>().enabled = true;
	        Collect_NowCountAndNeed3.GetComponent<UILabel>().enabled = true;
        }
        // A zero or negative reward hides both labels but still writes "0", because
        // F_ClickWangCheng reads the reward back from this label text.
        if (int.Parse(n_aStr[12]) > 0)    //4.经验liang
        {
        	lbl_Rwexp_Change.GetComponent<UILabel>().text = n_aStr[12];
        }
        else
        {
        	lbl_Rwexp_Change.GetComponent<UILabel>().text = "0";
        	lbl_Rwexp_Change.GetComponent<UILabel>().enabled = false;
        	lbl_Rwexp_NotChange.GetComponent<UILabel>().enabled = false;
        }
        if (int.Parse(n_aStr[13]) > 0)     //5.金币liang
        {
        	lbl_Rwgold_Change.GetComponent<UILabel>().text = n_aStr[13];
        }
        else
        {
        	lbl_Rwgold_Change.GetComponent<UILabel>().text = "0";
        	lbl_Rwgold_Change.GetComponent<UILabel>().enabled = false;
        	lbl_Rwgold_NotChange.GetComponent<UILabel>().enabled = false;
        }
        if (int.Parse(n_aStr[14]) > 0)     //6.钻石liang
        {
        	lbl_RwCash_Change.GetComponent<UILabel>().text = n_aStr[14];
        }
        else
        {
        	lbl_RwCash_Change.GetComponent<UILabel>().text = "0";
        	lbl_RwCash_Change.GetComponent<UILabel>().enabled = false;
        	lbl_RwCash_NotChange.GetComponent<UILabel>().enabled = false;
        }
        // getPicByCardId also sets n_nameLabel, which is why the name label is written straight
        // after the call.
        if (int.Parse(n_aStr[15]) > 0)    //7.奖励物品图片
        {
        	Rw_PicId1 = int.Parse(n_aStr[15]);
            string m_str = string.Empty;

        	m_str = getPicByCardId(Rw_PicId1);
            m_NameLabel1.text = n_nameLabel;
			script_AtlasManager.F_ChangeCardAtlas(Rw_Pic1, m_str, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite, false, false);
        }
        else
        {
        	Rw_PicId1 = 0;
        	// An empty first reward slot deactivates the whole object, while slots 2 and 3 only
        	// disable the sprite.
        	Rw_Pic1.SetActiveRecursively(false);
            m_NameLabel1.enabled = false;

        }
        if (int.Parse(n_aStr[16]) > 0)    //8.奖励图片数量
        {
        	// The label shows the count with a "*" prefix, e.g. "*3", so the plain number is kept
        	// in m_nNumNow1 for F_ClickWangCheng.
        	Rw_NumNow1.GetComponent<UILabel>().text = "*" + n_aStr[16];	
        	m_nNumNow1 = int.Parse(n_aStr[16]);
        }
        else
        {
        	m_nNumNow1 = 0;
        	Rw_NumNow1.GetComponent<UILabel>().text = "0";
        	Rw_NumNow1.GetComponent<UILabel>().enabled = false;
        }
        if (int.Parse(n_aStr[17]) > 0)    //7.
        {
        	Rw_PicId2 = int.Parse(n_aStr[17]);
            string m_str = string.Empty;

        	m_str = getPicByCardId(Rw_PicId2);
            m_NameLabel2.text = n_nameLabel;
			script_AtlasManager.F_ChangeCardAtlas(Rw_Pic2, m_str, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite, false, false);
        }
        else
        {
        	Rw_PicId2 = 0;
        	Rw_Pic2.GetComponent<UISprite>().enabled = false;
            m_NameLabel2.enabled = false;
        }
        if (int.Parse(n_aStr[18]) > 0)    //8.
        {
        	Rw_NumNow2.GetComponent<UILabel>().text = "*" + n_aStr[18];	
        	m_nNumNow2 = int.Parse(n_aStr[18]);
        }
        else
        {
        	m_nNumNow2 = 0;
        	Rw_NumNow2.GetComponent<UILabel>().text = "0";
        	Rw_NumNow2.GetComponent<UILabel>().enabled = false;
        }
        if (int.Parse(n_aStr[19]) > 0)    //7.
        {
        	Rw_PicId3 = int.Parse(n_aStr[19]);
            string m_str = string.Empty;

        	m_str = getPicByCardId(Rw_PicId3);
            m_NameLabel3.text = n_nameLabel;
			script_AtlasManager.F_ChangeCardAtlas(Rw_Pic3, m_str, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.SlicedSprite, false, false);
        }
        else
        {
        	Rw_PicId3 = 0;
        	Rw_Pic3.GetComponent<UISprite>().enabled = false;
            m_NameLabel3.enabled = false;
        }
        if (int.Parse(n_aStr[20]) > 0)    //8.
        {
        	Rw_NumNow3.GetComponent<UILabel>().text = "*" + n_aStr[20];	
        	m_nNumNow3 = int.Parse(n_aStr[20]);
        }
        else
        {
        	m_nNumNow3 = 0;
        	Rw_NumNow3.GetComponent<UILabel>().text = "0";
        	Rw_NumNow3.GetComponent<UILabel>().enabled = false;
        }
		// Last field; sent back with the reward request.
		taskID = int.Parse(n_aStr[21]);


		// The detail panel starts collapsed, and the step animation is bound here to AnimStep and
		// AnimAtlas at speed 30.
		ItemContain.SetActiveRecursively(false);

		m_playAnimHandle.F_SetPlayAnimObj(AnimStep);
		m_playAnimHandle.F_AddAnimAtlas(AnimAtlas);
		m_playAnimHandle.AnimPlaySpeed = 30;
	}
	#endregion

	#region
	/// <summary>
	/// Completed tasks show only the orange button. Waiting and not-complete tasks show the purple
	/// button labelled "等待" or "未完成", and any other status falls back to "等待" and logs an error.
	/// </summary>
	public void F_SetButtonRight(EM_TaskDB_Status m_Task)
	{
		switch (m_Task) {
			case EM_TaskDB_Status.waitting:
				C_OrangeBtn.SetActiveRecursively(false);
                C_PurpleBtn.SetActiveRecursively(true);
                C_PurpleBtn.GetComponentInChildren<UILabel>().text = "等待";
				break;
			case EM_TaskDB_Status.notComplete:
				C_OrangeBtn.SetActiveRecursively(false);
                C_PurpleBtn.SetActiveRecursively(true);
                C_PurpleBtn.GetComponentInChildren<UILabel>().text = "未完成";
				break;
			case EM_TaskDB_Status.complete:
				C_OrangeBtn.SetActiveRecursively(true);
                C_PurpleBtn.SetActiveRecursively(false);
                break;
			default:
				C_OrangeBtn.SetActiveRecursively(false);
                C_PurpleBtn.SetActiveRecursively(true);
                C_PurpleBtn.GetComponentInChildren<UILabel>().text = "等待";
				Debug.LogError(0);
				break;
		}
	}

	/// <summary>
	/// Must run after F_initTaskItem, because for the full layout it sends the collectible ids,
	/// e.g. "101,0,205", to the task DB; the other layouts only store the type for setContainType.
	/// </summary>
	public void F_SetM_EM_UIContainBg(EM_UIContainBg EM_UIContainBg_type)
	{
		FindDB();
		m_EM_UIContainBg = EM_UIContainBg_type;
		if (m_EM_UIContainBg == EM_UIContainBg.tagPicAndRwFontAndRwPic)
		{
			if (n_AppDelegate == null)
			{
				n_AppDelegate = new CustomDelegate.AppDelegate(F_NetFinish);
			}
			string m_CardIdList =  Pic_CardId0.ToString() + "," + Pic_CardId1.ToString() + "," + Pic_CardId2.ToString();
			script_DBManager.m_TaskDB.F_SendMsg_GETITEMNUM(m_CardIdList,n_AppDelegate);
		}
	}

	/// <summary>
	/// Only sets the flag; the labels are rewritten on the next Update.
	/// </summary>
	private void F_NetFinish()
	{
		b_NetFinish = true;
	}

	public EM_UIContainBg F_GetM_EM_UIContainBg()
	{
		return m_EM_UIContainBg;
    }

    /// <summary>
    /// Odd click counts open and even ones close, so the first call opens. The running animation is
    /// stopped first, so reversing halfway doesn't leave two step loops going. Each step calls the
    /// named private method, so those names must match stepAnim_CallBack_Open and
    /// stepAnim_CallBack_Close.
    /// </summary>
    public void F_containSwitch()
    {
		m_switch++;

		m_playAnimHandle.F_StopPlayAnim();

        if (m_switch % 2 == 1)
        {
            // The panel is activated and laid out before the clip range is reset and the step
            // animation starts.
            ItemContain.SetActiveRecursively(true);
			
			setContainType(m_EM_UIContainBg);

			if (m_TaskSceneScroll.GetComponent<TaskScene_MainMgr>() != null)
			{
				m_TaskSceneScroll.GetComponent<TaskScene_MainMgr>().F_resetGameObjClipRange();

			}
			else
			{
				m_TaskSceneScroll.GetComponent<ActivityCenter_MainMgr>().F_resetGameObjClipRange();
			}

			m_playAnimHandle.F_StartPlayAnim(true,true,gameObject,"stepAnim_CallBack_Open");

            // Swaps which collider takes clicks while the panel is open.
            m_TwoCollider[0].enabled = false;
            m_TwoCollider[1].enabled = true;
        }
        else if (m_switch % 2 == 0)
        {
            m_TwoCollider[0].enabled = true;
            m_TwoCollider[1].enabled = false;

			if (m_TaskSceneScroll.GetComponent<TaskScene_MainMgr>() != null)
			{
				m_TaskSceneScroll.GetComponent<TaskScene_MainMgr>().F_resetGameObjClipRange();

			}
			else
			{
				m_TaskSceneScroll.GetComponent<ActivityCenter_MainMgr>().F_resetGameObjClipRange();
			}

			m_playAnimHandle.F_StartPlayAnim(true,true,gameObject,"stepAnim_CallBack_Close");
		}
        else
        {
			Debug.LogError(0);
        }
    }

	/// <summary>
	/// Height is 240 plus the shown blocks plus 21 per extra line. With tagPicAndRwFont and one
	/// extra line: 240 + 140 + 33 + 21 = 434. Each block's y position also drops 21 per extra line.
	/// </summary>
	private void setContainType(EM_UIContainBg EM_UIContainBg_type)
	{
		float m_TagPicRwFontRwPic_ScaleY = 0;
		switch (EM_UIContainBg_type) {
			case EM_UIContainBg.RwFont:
				showUiByTaskType(false,true,false);
                m_TagPicRwFontRwPic_ScaleY = 240 + RwFont_ScaleY;
				setFontAndPicPosY(0 - NeiRong_MuBiao_Multiple * 21, 115 - NeiRong_MuBiao_Multiple * 21, 115 - NeiRong_MuBiao_Multiple * 21, 0 - NeiRong_MuBiao_Multiple * 21);
				break;
			case EM_UIContainBg.RwPic:
				showUiByTaskType(false,false,true);
                m_TagPicRwFontRwPic_ScaleY = 240 + RwPic_ScaleY;
                setFontAndPicPosY(0 - NeiRong_MuBiao_Multiple * 21, 108 - NeiRong_MuBiao_Multiple * 21, 0 - NeiRong_MuBiao_Multiple * 21, 143 - NeiRong_MuBiao_Multiple * 21);
				break;
			case EM_UIContainBg.RwFontAndRwPic:
				showUiByTaskType(false,true,true);
                m_TagPicRwFontRwPic_ScaleY = 240 + RwFont_ScaleY + RwPic_ScaleY;
                setFontAndPicPosY(0 - NeiRong_MuBiao_Multiple * 21, 106 - NeiRong_MuBiao_Multiple * 21, 102 - NeiRong_MuBiao_Multiple * 21, 104 - NeiRong_MuBiao_Multiple * 21);

				break;

			case EM_UIContainBg.tagPicAndRwFont:
				showUiByTaskType(true,true,false);
                m_TagPicRwFontRwPic_ScaleY = 240 + tagPic_ScaleY + RwFont_ScaleY;
                setFontAndPicPosY(0 - NeiRong_MuBiao_Multiple * 21, -21 - NeiRong_MuBiao_Multiple * 21, -19 - NeiRong_MuBiao_Multiple * 21, 0 - NeiRong_MuBiao_Multiple * 21);

				break;
			case EM_UIContainBg.tagPicAndRwPic:
                showUiByTaskType(true,false,true);
                m_TagPicRwFontRwPic_ScaleY = 240 + tagPic_ScaleY + RwPic_ScaleY;
                setFontAndPicPosY(-9 - NeiRong_MuBiao_Multiple * 21, -25 - NeiRong_MuBiao_Multiple * 21, 0 - NeiRong_MuBiao_Multiple * 21, 2 - NeiRong_MuBiao_Multiple * 21);
				break;
			case EM_UIContainBg.tagPicAndRwFontAndRwPic:
                showUiByTaskType(true,true,true);
                m_TagPicRwFontRwPic_ScaleY = 240 + tagPic_ScaleY + RwFont_ScaleY + RwPic_ScaleY;
                setFontAndPicPosY(-9 - NeiRong_MuBiao_Multiple * 21, -29 - NeiRong_MuBiao_Multiple * 21, -37 - NeiRong_MuBiao_Multiple * 21, -38 - NeiRong_MuBiao_Multiple * 21);
				break;
			default:
                Debug.LogError(0);
				break;
		}

        // Only the y scale changes, which stretches the background to the computed height.
        ContainBg.transform.localScale = new Vector3(ContainBg.transform.localScale.x, m_TagPicRwFontRwPic_ScaleY + NeiRong_MuBiao_Multiple * 21, ContainBg.transform.localScale.z);
	}

	private void showUiByTaskType(bool bTagetObj = false , bool bRwFont = false , bool bRwPic = false)
	{

		// Activation is recursive, so every child of each block follows the flag.
		tagetObj.SetActiveRecursively(bTagetObj);

		RwFont.SetActiveRecursively(bRwFont);
		RwPic.SetActiveRecursively(bRwPic);	
	}
	
	/// <summary>
	/// Sets local positions with x and z at 0 and skips any object that is null.
	/// </summary>
	private void setFontAndPicPosY(int nTagetObj , int nItemLine , int nRwFont , int nRwPic)
	{
		if (tagetObj != null)
		{
			tagetObj.transform.localPosition = new Vector3(0 , nTagetObj , 0);
		}

		if (ItemLine != null)
		{
			ItemLine.transform.localPosition = new Vector3(0 , nItemLine , 0);
		}
		if (RwFont != null)
		{
			RwFont.transform.localPosition = new Vector3(0 , nRwFont , 0);
		}
		if (RwPic != null)
		{
			RwPic.transform.localPosition = new Vector3(0 , nRwPic , 0);
		}
	}


	
	/// <summary>
	/// While one more step would keep y above 0, the contain node moves down 100 and the manager
	/// shifts the other items; after that the animation stops and the clip range is reset. Starting
	/// at y = 505 this takes five steps (405, 305, 205, 105, 5), and the sixth stops because 5 -
	/// 100 is not above 0.
	/// </summary>
	private void stepAnim_CallBack_Open()//每一步弹出的动画状态
	{
		if (contain.transform.localPosition.y - 100 > 0)		//判断下该节点不能小于0
		{
			if (m_TaskSceneScroll.GetComponent<TaskScene_MainMgr>() != null)
			{
				m_TaskSceneScroll.GetComponent<TaskScene_MainMgr>().F_setOtherTaskItemByOpenOrClose(taskPosNum,true);

			}
			else
			{
				m_TaskSceneScroll.GetComponent<ActivityCenter_MainMgr>().F_setOtherTaskItemByOpenOrClose(taskPosNum,true);
			}
			contain.transform.localPosition = new Vector3(contain.transform.localPosition.x , contain.transform.localPosition.y - 100 , contain.transform.localPosition.z);
		}
		else
		{
			m_playAnimHandle.F_StopPlayAnim();

			if (m_TaskSceneScroll.GetComponent<TaskScene_MainMgr>() != null)
			{
				m_TaskSceneScroll.GetComponent<TaskScene_MainMgr>().F_resetGameObjClipRange();

			}
			else
			{
				m_TaskSceneScroll.GetComponent<ActivityCenter_MainMgr>().F_resetGameObjClipRange();
			}
		}
	}

	/// <summary>
	/// Reverse of the open step: y rises by 100 until it reaches 505, then the animation stops, the
	/// clip range is reset and the panel is hidden. From 5 it passes 105, 205, 305, 405 and 505,
	/// mirroring the open path.
	/// </summary>
	private void stepAnim_CallBack_Close()//每一步收回的动画状态
	{
		if (contain.transform.localPosition.y < 505)
		{
			if (m_TaskSceneScroll.GetComponent<TaskScene_MainMgr>() != null)
			{
				m_TaskSceneScroll.GetComponent<TaskScene_MainMgr>().F_setOtherTaskItemByOpenOrClose(taskPosNum,false);

			}
			else
			{
				m_TaskSceneScroll.GetComponent<ActivityCenter_MainMgr>().F_setOtherTaskItemByOpenOrClose(taskPosNum,false);
			}

			contain.transform.localPosition = new Vector3(contain.transform.localPosition.x, contain.transform.localPosition.y + 100 , contain.transform.localPosition.z);
		}
		else
		{
			m_playAnimHandle.F_StopPlayAnim();

			if (m_TaskSceneScroll.GetComponent<TaskScene_MainMgr>() != null)
			{
				m_TaskSceneScroll.GetComponent<TaskScene_MainMgr>().F_resetGameObjClipRange();

			}
			else
			{
				m_TaskSceneScroll.GetComponent<ActivityCenter_MainMgr>().F_resetGameObjClipRange();
			}

			ItemContain.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Negative positions are rejected with an error log, and the previous index is kept.
	/// </summary>
	public void F_setTaskPosNum(int nTaskPosNum)
	{
		if (nTaskPosNum >=0)
		{
			taskPosNum = nTaskPosNum;
		}
		else
		{
			Debug.LogError(0);
		}
		
	}


	/// <summary>
	/// Sends exp, gold, cash, three id/count pairs and the task id, e.g.
	/// "50,100,0,3001,2,0,0,0,0,17"; the first three come from label text, so hidden rewards go as
	/// "0".
	/// </summary>
	public void F_ClickWangCheng()
	{
		string strNetInfo = string.Empty;

		strNetInfo = lbl_Rwexp_Change.GetComponent<UILabel>().text + ","
					+ lbl_Rwgold_Change.GetComponent<UILabel>().text + "," 
					+ lbl_RwCash_Change.GetComponent<UILabel>().text + "," 
					+ Rw_PicId1 + "," + m_nNumNow1 + ","
					+ Rw_PicId2 + "," + m_nNumNow2 + ","
					+ Rw_PicId3 + "," + m_nNumNow3 + ","
			        + taskID;
		// The alert receives the packed string with no callback and an empty extra string.
		script_AlertMgr.F_ShowAlert(AlertMgr.EM_AlertStyle.Task_Reward,strNetInfo,null,string.Empty);
	}
	#endregion

	/// <summary>
	/// Asks DBManager which config table owns the id, then returns that entry's picture name and
	/// stores its localized name in n_nameLabel. For an unknown table it logs, returns an empty
	/// string and leaves n_nameLabel unchanged.
	/// </summary>
	private string getPicByCardId(int nCardId)
	{
		string m_str = string.Empty;
		EM_configDB m_EM_configDB = script_DBManager.F_CheckCardIdBelongToDB(nCardId);
		switch (m_EM_configDB) {
		
			case EM_configDB.equDB:
				WeaponConfigDB.EquBase m_EquBase = script_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nCardId);
				m_str = m_EquBase.pic;
                n_nameLabel = script_DBManager.m_ConfigDB.m_LanguageConfig.F_GetStringById(m_EquBase.name);
				break;
				
			case EM_configDB.generalDB:
				GeneralConfigDB.generalBase m_generalBase = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId);
				m_str = m_generalBase.pic;
                n_nameLabel = script_DBManager.m_ConfigDB.m_LanguageConfig.F_GetStringById(m_generalBase.name);
				break;

			case EM_configDB.propsDB:
				PropsConfigDB.propsBase m_propsBase = script_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(nCardId);
				m_str = m_propsBase.pic;
                n_nameLabel = script_DBManager.m_ConfigDB.m_LanguageConfig.F_GetStringById(m_propsBase.nameId);
				break;

			case EM_configDB.shatterDB:
				ShatterConfigDB.ShatterBasic m_shatterBasic = script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(nCardId);
				m_str = m_shatterBasic.strPicName;
                n_nameLabel = script_DBManager.m_ConfigDB.m_LanguageConfig.F_GetStringById(m_shatterBasic.nShatterNameId);
				break;

			default:
				Debug.LogError(0);
				break;
		}
		return m_str;
	}
}
