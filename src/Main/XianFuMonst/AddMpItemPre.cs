/*
 * Places an energy pickup at a seat. The pickup drifts up and down, expires after about three
 * one-second timer ticks, and is consumed when a touch or swipe meets its rectangle. F_init comes
 * first: it finds the DBManager, fixes the hit rectangle, starts the timer and prepares the effect
 * frames. On a hit, F_AnimSwitch sends the energy request, frees the seat and starts the effect
 * frames, which stepAnim follows until frame 12 destroys the object. Without a hit, the timer
 * raises Is_Death, and Update frees the seat, calls the life callback and destroys the object.
 */
using System;
using System.Timers;
using UnityEngine;

/// <summary>
/// 物品生成类
/// 由XianFupInit通过预置库生成到场景中
/// </summary>
public class AddMpItemPre : XianFuItemBasicPre
{
    /// <summary>
    /// 自身图片
    /// </summary>
    public UISprite ItemPic;

    //生成过程中所用DB变量
    private DBManager script_DBManager;
    private GameSoundManager script_GameSoundManager;
    private ItemFontList script_ItemFontList;
    //座位号
    private int m_seat;
    //判定范围，SpriteRect
    private Rect ItemRect;
    //判定点移入判定范围
    private bool b_HitSignPointIn;
    //判定点移出判定范围
    private bool b_HitSignPointOut;

    /// <summary>
    /// Popup variant fetched once in F_init; it chooses the request argument and the popup played
    /// at frame 5.
    /// </summary>
    private itemShowFontPre.Em_showFont em_itemShowFontPre;

    private CustomDelegate.AppDelegate n_AppDelegate;
    private CustomDelegate.LifeCDDelegate m_LifeCDDelegate;

    //怪物持续时间
    private System.Timers.Timer m_LifeLengthTimer;
    
    //怪物消亡是否
    private bool Is_Death;
    /// <summary>
    /// True after use; it stops repeat use and prevents the timer from marking expiry later.
    /// </summary>
    private bool IsAnim;

    /// <summary>
    /// 怪物死亡动画
    /// </summary>
    public UIAtlas[] EffAnim;

    /// <summary>
    /// 怪物动画
    /// </summary>
    public UISprite MonstEffAnimPic;

    /// <summary>
    /// Bobbing bounds. Each frame adds 0.15 to y and flips the sign at y &gt;= 1 or y &lt;= -9, so
    /// from 0 it reaches 1.05 after 7 frames and then turns down.
    /// </summary>
    private int m_ItemFloatUp = 1;
    private int m_ItemFloatDown = -9;
    private float m_ItemChangeFloat = 0.15f;
    /// <summary>
    /// Remaining ticks at 1000 ms each, so 3 means about three seconds.
    /// </summary>
    private int LifeLengthTimer = 3;
    protected AnimHandle m_playAnimHandle = new AnimHandle();

    public override void F_init(int nSeat)
    {
        FindDB();

        //设定怪物类型
        Is_Monster = false;

        m_seat = nSeat;
        
        // Built once from the object's local position, with width half of ItemPic's x scale and
        // height its y scale.
        ItemRect = new Rect(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, ItemPic.transform.localScale.x / 2, ItemPic.transform.localScale.y);

        //生成计时器
        if (m_LifeLengthTimer == null)
        {
            // Guarded by the null check, so F_init can run again without a duplicate timer.
            m_LifeLengthTimer = new System.Timers.Timer(1000);
            m_LifeLengthTimer.Elapsed += new ElapsedEventHandler(Mud_LifeLengthTimer);
            m_LifeLengthTimer.AutoReset = true;
            m_LifeLengthTimer.Enabled = true;
        }

        // 保证IOS平台下的特效稳定播放
        InitAnimEff();

        // Uses script_DBManager, which FindDB filled in at the top.
        em_itemShowFontPre = script_DBManager.m_XianFuPropsDB.F_Get_Em_showFont();
    }

    public override void F_KillDeadMonst(int _addMp = 0)
    {
    }
    /// <summary>
    /// 怪物生命周期寄时器
    /// </summary>
    /// <param name="source"></param>
    /// <param name="e"></param>
    private void Mud_LifeLengthTimer(object source, System.Timers.ElapsedEventArgs e)
    {
        // This runs on a thread-pool thread, so it only updates counters and flags; Update does
        // the scene work.
        LifeLengthTimer--;
        if (LifeLengthTimer <= 0 && !IsAnim)
        {
            Is_Death = true;
            m_LifeLengthTimer.Enabled = false;
        }
    }

    /// <summary>
    /// 生命周期回调
    /// </summary>
    /// <param name="n_LifeCDDelegate"></param>
    public void F_LifeCD(CustomDelegate.LifeCDDelegate n_LifeCDDelegate)
    {
        m_LifeCDDelegate = n_LifeCDDelegate;
    }
    /// <summary>
    /// 怪物消亡，由F_CheckIsHit调用
    /// </summary>
    public override void F_MonstIsDead( XianFuItemBasicPre.DropType _type = XianFuItemBasicPre.DropType.None)
    {
        F_PlayeAnim();
        MonstEffAnimPic.enabled = true;
    }
    /// <summary>
    /// 判定点落下时，检查是否命中
    /// </summary>
    /// <param name="vec_Point"></param>
    /// <returns></returns>
    public override bool F_CheckIsHitByDown(Vector2 vec_Point)
    {
        FindDB();

        if (script_DBManager.m_XianFuDB.F_getIsBossMode())
            return false;

        //命中判定
        bool b_ishit = false;
        // 获取自身图片尺寸
        float nwidth = ItemRect.width;
        // The point is recentered by subtracting half the screen size and adding half the
        // rectangle. For example, y 400 on a 720-high screen with height 60 gives 400 - 360 + 30 =
        // 70.
        float nheight = ItemRect.height;

        // 根据寻道图片高与宽，计算出判定X间的修正X
        float nCurX = vec_Point.x - Screen.width / 2 + nwidth / 2;
        // 根据寻道图片高与宽，计算出判定Y间的修正Y
        float nCurY = vec_Point.y - Screen.height / 2 + nheight / 2;
        // 重定义判定点
        vec_Point.Set(nCurX, nCurY);

        // 若在判定区域内
        if (ItemRect.Contains(vec_Point))
        {
            // m_life stops at zero.
            if (m_life > 0)
            {
                m_life--;
            }
            b_ishit = true;

            // True is returned even if F_AnimSwitch ignores the call because the item is already
            // in use.
            F_AnimSwitch(true);
        }
        return b_ishit;
    }
    /// <summary>
    /// 判定点移动时，检查是否命中
    /// </summary>
    /// <param name="vec_Point"></param>
    /// <returns></returns>
    public override bool F_CheckIsHitByMove(Vector2 vec_Point)
    {
        FindDB();

        if (script_DBManager.m_XianFuDB.F_getIsBossMode())
            return false;

        //命中判定
        bool b_ishit = false;

        // 获取自身图片尺寸
        float nwidth = ItemRect.width;
        float nheight = ItemRect.height;

        // 根据寻道图片高与宽，计算出判定X间的修正X
        float nCurX = vec_Point.x - Screen.width / 2 + nwidth / 2;
        // 根据寻道图片高与宽，计算出判定Y间的修正Y
        float nCurY = vec_Point.y - Screen.height / 2 + nheight / 2;
        // 重定义判定点
        vec_Point.Set(nCurX, nCurY);

        // 若在判定区域内
        if (ItemRect.Contains(vec_Point))
        {
            // A swipe counts after one inside sample, then one outside sample to set Out, then
            // another outside sample, which scores the hit and clears both flags.
            if (!b_HitSignPointIn && !b_HitSignPointOut)
            {
                b_HitSignPointIn = true;
            }
        }
        else
        {
            // When Mp is zero or less, outside samples leave the swipe state unchanged.
            if (script_DBManager.m_PlayerDB.F_getPlayerMp() <= 0)
            {
                return false;
            }

            if (b_HitSignPointIn && !b_HitSignPointOut)
            {
                b_HitSignPointOut = true;
            }
            else if(b_HitSignPointIn && b_HitSignPointOut)
            {
                if (m_life > 0)
                {
                    m_life--;
                }
                b_ishit = true;
                b_HitSignPointIn = false;
                b_HitSignPointOut = false;
                F_AnimSwitch(true);
            }
        }
        return b_ishit;
    }

    // Use this for initialization
    void Start()
    {
        FindDB();
    }

    void OnDestroy()
    {
        // Disposing the timer ends its ticks along with the object.
        if (m_LifeLengthTimer != null)
        {
            m_LifeLengthTimer.Enabled = false;
            m_LifeLengthTimer.Dispose();
            m_LifeLengthTimer = null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Is_Death)
        {
            // Reset first, so expiry is handled a single time.
            Is_Death = false;
            FindDB();
            script_DBManager.m_XianFuDB.F_changeItemCount(-1);
            script_DBManager.m_XianFuDB.F_RemoveItemInSeat(m_seat);
            
            // The callback from F_LifeCD is called without a check, so it must be set before
            // expiry.
            m_LifeCDDelegate(m_seat);
            Destroy(base.gameObject);
        }
        //开时动作，怪物缓慢飘动
        ItemPic.transform.localPosition = new Vector3(ItemPic.transform.localPosition.x,
            ItemPic.transform.localPosition.y + m_ItemChangeFloat, ItemPic.transform.localPosition.z);
        if (ItemPic.transform.localPosition.y >= m_ItemFloatUp || ItemPic.transform.localPosition.y <= m_ItemFloatDown)
        {
            m_ItemChangeFloat *= -1;
        }

        m_playAnimHandle.F_Update();
    }

    /// <summary>
    /// 物品使用，开关
    /// </summary>
    /// <param name="b_Switch"></param>
    public void F_AnimSwitch(bool b_Switch)
    {
        // Repeated use is ignored once the animation has begun.
        if(IsAnim)
            return;

        if (b_Switch)
        {
            // addMp50Percent sends 1, addMp100Percent sends 2, and any other variant sends 0.
            int bufferSeat = 0;
            if (em_itemShowFontPre == itemShowFontPre.Em_showFont.addMp50Percent)
            {
                bufferSeat = 1;
            }
            else if (em_itemShowFontPre == itemShowFontPre.Em_showFont.addMp100Percent)
            {
                bufferSeat = 2;
            }
            script_DBManager.m_XianFuPropsDB.SendNet_ADD_ENGERGY(bufferSeat);
            script_DBManager.m_XianFuDB.F_changeItemCount(-1);
            // The seat is freed immediately, before the effect finishes.
            script_DBManager.m_XianFuDB.F_RemoveItemInSeat(m_seat);

            // Set before F_MonstIsDead, so hits that arrive during the animation do nothing.
            IsAnim = true;
            F_MonstIsDead();
        }
    }
    private void FindDB()
    {
        if (script_DBManager == null)
        {
            // Each lookup runs only while its reference is null. The DBManager and NetManager tags
            // must exist; ItemFontList may be missing.
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (script_GameSoundManager == null)
        {
            script_GameSoundManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
        }
        if (script_ItemFontList == null && GameObject.FindGameObjectWithTag("ItemFontList") != null)
        {
            script_ItemFontList = GameObject.FindGameObjectWithTag("ItemFontList").GetComponent<ItemFontList>();
        }
    }
    /// <summary>
    ///设定生命周期完结回调
    /// </summary>
    public void F_SetDelegate(CustomDelegate.AppDelegate nAppDelegate = null)
    {
        // Passing null leaves any earlier delegate in place.
        if (nAppDelegate != null)
        {
            n_AppDelegate = nAppDelegate;
        }
    }
    public void F_PlayeAnim()
    {
        // The callback name is the string "stepAnim", which must match the method below.
        m_playAnimHandle.F_StartPlayAnim(true, false, gameObject, "stepAnim");
    }
    private void stepAnim()
    {
        // Frame 2 hides the item image, frame 5 plays the popup when ItemFontList exists, and
        // frame 12 destroys the object.
        if (m_playAnimHandle.AnimPlayIndex == 2)
        {
            ItemPic.enabled = false;
        }
        else if (m_playAnimHandle.AnimPlayIndex == 5)
        {
            if (script_ItemFontList != null)
            {
                script_ItemFontList.F_PlayAnim(m_seat, em_itemShowFontPre);
            }
        }
        else if (m_playAnimHandle.AnimPlayIndex == 12)
        {
            Destroy(gameObject);
        }
    }
    private void InitAnimEff()
    {
        m_playAnimHandle.F_SetPlayAnimObj(MonstEffAnimPic);
        m_playAnimHandle.AnimPlaySpeed = 12;
        // Only the first entry of EffAnim is added, so the array cannot be empty.
        m_playAnimHandle.F_AddAnimAtlas(EffAnim[0]);
    }
}
