/*
 * Drives one stage-monster button: a health bar, a portrait, a name and cooldown label, an
 * optional speech bubble, and click routing. F_InitMonstBtn must be called first. It caches the
 * managers, reads the monster's config and check data, draws everything and starts a one-second
 * timer. The timer fires on a worker thread and only increments m_PendingTicks. Update drains that
 * count on the main thread and calls CheckTime once per tick, which counts the cooldown down and
 * redraws the label until it reaches zero. Clicks either open a single tip bubble or report the
 * monster id to the parent object.
 */
using UnityEngine;
using System;

public class PointMonstBtn : MonoBehaviour {
    public UIFilledSprite XueLiangFont;//血条前景
    public UISprite XueLiangBack;//血条背景
    public UISprite MonsertFontImg;//怪物头像
    public UISprite MonsertBackImg;//怪物背景头像
    public UILabel MonsertName;//怪物名字
    public UILabel MonsertState;//怪物打败时间
    public UIAtlas XiaoMeiAtlas;//小眉图集
    public GameObject PopTip; //pop界面

    private DBManager m_DBMgr;//数据中心
    private AtlasManager m_AtlasMgr;//图片中心

    private int m_monsertId;//怪物id
    private int m_Lastlife;//当前怪物剩余血量
    private int m_AllLift;//怪物总血量
    private int m_coolDown;//当前怪物冷却时间
    /// <summary>
    /// Set only in F_InitMonstBtn from m_Lastlife &gt; 0; it selects the bar, the portrait and
    /// whether clicks do anything.
    /// </summary>
    private bool m_IsLive = false;//当前怪物是否存活
    private bool m_IsBoss = false;//当前怪物是否是boss
    private ClearanceConfigDB.CheckPoint m_PointInfo;//当前怪物信息
    private GameObject m_PopView;
    private bool m_IsCanShow = true;//当前怪物是否显示
    private string m_XiaoMeiSprName = "UI_ChuanGuang_XT_samll_mie";//小眉头像名字

    private System.Timers.Timer m_Timer;
    /// <summary>
    /// Written by the timer thread and read and reset by Update; it is touched only through
    /// Interlocked, so no tick is lost between the two threads.
    /// </summary>
    private int m_PendingTicks;//计时器线程累计的待处理次数
    //******************属性

    public bool V_IsCanShow
    {
        get { return m_IsCanShow; }
    }
    //******************方法
    //初始化该怪物按钮
    public void F_InitMonstBtn(int MonsertId)
    {
        Debug.Log("初始化当前怪物按钮");
        // Must run first, because m_DBMgr is dereferenced on the next line and m_AtlasMgr in
        // ShowMonster.
        safeUseDb();
        m_monsertId = MonsertId;//获取怪物id
        // If no config matches the id, nothing below runs: no labels are drawn and no timer
        // starts.
        m_PointInfo = m_DBMgr.m_ConfigDB.m_ClearanceConfig.F_GetPointById(m_monsertId);//根据id获取怪物信息
        
        if(m_PointInfo!=null)
        {
            m_Lastlife = m_DBMgr.m_checkDB.F_GetPointLastLife(m_PointInfo.order);//当前怪物还剩下多少血
            m_AllLift = m_PointInfo.LifeNum;//该怪物总共有多少血
            // Both 1 and 2 count as boss; any other value, such as 0, is a normal monster.
            m_IsBoss = m_PointInfo.isBoss == 1 ? true : m_PointInfo.isBoss == 2 ? true : false;//boss标志   
            m_coolDown = m_DBMgr.m_checkDB.F_GetPointCoolTime(m_PointInfo.order);//当前怪物的冷却时间

            Debug.Log("初始化怪物" + MonsertId + "的冷却时间 = " + m_coolDown);

            Debug.Log("当前怪物id为：" + m_monsertId + "当前血量为：" + m_Lastlife + "最大血量为：" + m_AllLift);
            // Zero or negative remaining life means dead.
            if (m_Lastlife <= 0)
            {
                m_IsLive = false;
            }
            else
            {
                m_IsLive = true;
            }
            //显示该怪物血条
            ShowLifeBar();
            //显示该怪物头像
            ShowMonster();
            //显示该怪物头像下的文字信息
            showLabInfo();
            //计时器
            if (m_Timer == null)
            {
                // The timer is created once, so a repeated init only re-enables it and never adds
                // a second Elapsed handler.
                m_Timer = new System.Timers.Timer(1000);//实例化Timer类，设置间隔时间为1000毫秒（1秒）
                m_Timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerElapsed);//到达时间的时候执行事件；
                m_Timer.AutoReset = true;//设置是执行一次（false）还是一直执行(true)；
            }
            // The timer is enabled even when the cooldown is already 0; the first tick then takes
            // it to -1 and disables the timer again.
            m_Timer.Enabled = true;
            //当前怪物说出话
            ShowMonsterTalk(m_DBMgr.m_checkDB.F_GetPointIsTalk(m_PointInfo.order));
        }
        else
        {
           
        }

    }

    //显示该血条
    private void ShowLifeBar()
    {
        if (m_IsLive)//活
        {
            XueLiangFont.enabled = true;
            XueLiangBack.spriteName = "UI_ChuanGuang_XT_samll_xuetiao_01";
            // Float division, e.g. 30 of 120 gives a fill of 0.25. A total of 0 gives infinity or
            // NaN instead of throwing.
            float percentage = ((float)m_Lastlife) / ((float)m_AllLift);
            XueLiangFont.fillAmount = percentage;                              
        }
        else//死
        {  
            XueLiangFont.enabled = false;
            XueLiangBack.spriteName = "UI_ChuanGuang_XT_samll_xuetiao_02";
        }
    }

    //显示怪物
    private void ShowMonster()
    {
        if (m_IsLive)//怪物存活
        {
            MonsertBackImg.spriteName = "UI_ChuanGuang_XT_samll_di_01";//亮头像边框
            // A living monster's portrait comes from the monster atlas by monstSpr; a dead one
            // gets a fixed sprite from XiaoMeiAtlas.
            m_AtlasMgr.F_ChangeCardAtlas(MonsertFontImg.transform.gameObject,m_PointInfo.monstSpr, AtlasManager.ImageType.Monster,AtlasManager.SpriteType.FilledSprite);//亮怪物头像
        }
        else//怪物死亡
        {
            MonsertBackImg.spriteName = "UI_ChuanGuang_XT_samll_di_02";//暗头像边框
            MonsertFontImg.atlas = XiaoMeiAtlas;
            MonsertFontImg.spriteName = m_XiaoMeiSprName;//小眉头像
            
        }
        // Resizes the widget to the sprite that was just swapped in.
        MonsertFontImg.MakePixelPerfect();
    }
    //显示怪物下方的label控件信息
    private void showLabInfo()
    {
        MonsertName.text = m_DBMgr.F_GetStrById(m_PointInfo.monstNameId);
        // A boss shows a fixed string or nothing, never a countdown; other monsters show the
        // remaining cooldown.
        if (m_IsBoss)
        {
            if (m_DBMgr.m_checkDB.V_CanAtkBoss == false)
            {
                MonsertState.text = m_DBMgr.F_GetStrById(133);
            }
            else
            {
                MonsertState.text = string.Empty;
            }
        }
        else
        {
            MonsertState.text = CheckTimeStr();
        }
    }

    /***
     * 判断怪物是否说话
     ***/
    private void ShowMonsterTalk(bool isTalk)
    {
        if (isTalk)
        {
            // The bubble parameter is two string ids joined by a comma: 209 first, then the
            // monster's appear or death line.
            string par = 209 + ",";
            if (m_IsLive)
            {
                par += m_PointInfo.comeStrId;//怪物出现时台词
            }
            else
            {
                par += m_PointInfo.deadStrId;//怪物死亡时台词
            }
            
            CreatPop(par);
        }
    }
    
    //计时器线程回调，只记录次数，由主线程处理
    private void OnTimerElapsed(object source, System.Timers.ElapsedEventArgs e)
    {
        // Runs on a thread-pool thread, so it touches no Unity object and only counts.
        System.Threading.Interlocked.Increment(ref m_PendingTicks);
    }

    private void Update()
    {
        // Exchange reads and zeroes the counter in one step, so ticks that arrive during the loop
        // wait for the next frame.
        int ticks = System.Threading.Interlocked.Exchange(ref m_PendingTicks, 0);
        // After a frame hitch several ticks are applied at once, e.g. 3 ticks lower the cooldown
        // by 3. The loop stops once CheckTime disables the timer, so surplus ticks are dropped.
        for (int i = 0; i < ticks && m_Timer != null && m_Timer.Enabled; i++)
        {
            CheckTime(m_Timer, null);
        }
    }

    //计时器
    private void CheckTime(object source, System.Timers.ElapsedEventArgs e)
    {
        m_coolDown--;
        showLabInfo();
        if (m_coolDown <= 0)
        {
            m_Timer.Enabled = false;
        }
    }

    //creat pop
    private void CreatPop(string par)
    {

        // Only one bubble exists at a time; later calls do nothing until the bubble is destroyed,
        // after which Unity's null check lets a new one be made.
        if (m_PopView == null)
        {
            m_PopView = (GameObject)Instantiate(PopTip);
            m_PopView.name = "popTip";
            m_PopView.GetComponent<TipBubblePop>().F_ShowTip(par, null);
            m_PopView.transform.parent = this.transform;
            m_PopView.transform.localPosition = new Vector3(0, 110, -180);
            m_PopView.transform.localScale = new Vector3(1, 1, 1);
            m_PopView.SetActiveRecursively(true);
        }
    }
    private string CheckTimeStr()
    {
        string CheckTimeStr = string.Empty;
        if (m_coolDown > 0)
        {
            // Seconds are split into h:m:s, each padded to two digits, e.g. 3725 gives 01:02:05.
            // TimeSpan.Hours drops whole days, so 90000 s shows 01:00:00.
            TimeSpan ts = new TimeSpan(0, 0, 0, m_coolDown, 0);
            string TimeStrStart = string.Empty;
            string TimeStrMinute = string.Empty;
            string TimeStrSecond = string.Empty;
            if (ts.Hours <= 9)
            {
                TimeStrStart = "0";
            }
            if (ts.Minutes <= 9)
            {
                TimeStrMinute = "0";
            }
            if (ts.Seconds <= 9)
            {
                TimeStrSecond = "0";
            }
            CheckTimeStr = string.Format(TimeStrStart + "{0}:" + TimeStrMinute + "{1}:" + TimeStrSecond + "{2}", ts.Hours, ts.Minutes, ts.Seconds);
           
        }

        return CheckTimeStr;
    }
    //判断db是否为空
    private void safeUseDb()
    {
        if (m_DBMgr == null)
        {
            // Both managers are components on the same tagged object; each is looked up once and
            // then cached.
            m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (m_AtlasMgr == null)
        {
            m_AtlasMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        }
    }
    private void OnClick()
    {
        // A locked boss shows its tip before the liveness check, so even a dead boss answers the
        // click.
        if (m_IsBoss)
        {
            if (m_DBMgr.m_checkDB.V_CanAtkBoss == false)
            {
                string par = 209 + "," + 133;
                CreatPop(par);
                return;
            }
            
        }
        if (!m_IsLive)
        {
            return;
        }
        
        // Only a live monster off cooldown is selected: its id is stored in the check data and
        // sent to the parent as OnClickMonsterBtn.
        if (m_coolDown <= 0)
        {
            m_DBMgr.m_checkDB.V_MonsterId = m_monsertId;
            transform.parent.SendMessage("OnClickMonsterBtn", m_monsertId);
        }
        else
        {
            string par = 209 + "," + 134;
            CreatPop(par);
        }
    }
}
