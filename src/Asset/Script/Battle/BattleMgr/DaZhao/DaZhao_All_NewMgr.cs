/*
 * Plays one monster's big-skill effect sequence. Start seeds the timings and starts iTween scale,
 * rotate and colour work. Update counts down per-frame timers that reveal the ball animation, its
 * rays and the ball shake, while System.Timers callbacks fade sprites after being queued through
 * RunOnMain for the main thread. Tween completion callbacks chain the Boby scale steps into a
 * shake and deactivate objects once they reach their targets. A caller picks the monster with
 * F_SetMonster or F_SetMonsterX, which places the sprites, swaps the atlas material and arms the
 * overall countdown that ends in teardown.
 */
using UnityEngine;
using System.Collections;

using System.Timers;

/// <summary>
/// Must share its GameObject with a GuqnQia_AnimMgr, because GuanQiuAnim_Play fetches that
/// component from base.gameObject.
/// </summary>
public class DaZhao_All_NewMgr : MonoBehaviour {

    //
    //  处理特效
    //

    //----- <Public> -----
    public GameObject Boby; //主体部分

    /// <summary>
    /// Only its position is used, as the MoveTo destination after the shake; the F_SetMonster
    /// methods set its local y per monster.
    /// </summary>
    public GameObject Boby_Taget;//主体到达点

    public GameObject GuanQiu;//球体

    /// <summary>
    /// Each element needs a ChangeUISpr_Alpha component, played together by GuangShu_Alpha.
    /// </summary>
    public GameObject[] GuangShu;//闪光特效（4条射线）

    public GameObject Sprite_BG;//魔法阵发出的光 和 魔法阵

    /// <summary>
    /// Indexed 0 to 3 by the MoFaZhen alpha methods, so it needs at least four elements, each with
    /// ChangeUISpr_Alpha.
    /// </summary>
    public GameObject[] MoFaZhen;

    /// <summary>
    /// Indexed by the integer value of Ohter_EffectMgr.EM_Monster, so it needs one entry per enum
    /// value in enum order.
    /// </summary>
    public Material[] m_Material;//天朝四神material

    public GameObject mofazhen_Big;//魔法阵

    public GameObject mofazhen_Small;

    public GameObject mofazhenguang_00;//魔法光波

    public GameObject mofazhenguang_01;

    /// <summary>
    /// ChangeScale compares object names against this one to scale it from its own current size
    /// instead of Tmp_BobyScale.
    /// </summary>
    public GameObject Guang_zhuang;//光效

    public GameObject GuanQiu_Anim;//球体动画

    public GameObject GuanQiu_Boby;//球体方块

    /// <summary>
    /// Each ray moves onto GuanQiu_Boby and is deactivated on arrival.
    /// </summary>
    public GameObject[] Guang_Line; //球体射线

    public GameObject GuanQiu_Boby_Taget;//球体方块

    /// <summary>
    /// Told the chosen monster by both F_SetMonster methods.
    /// </summary>
    public Ohter_EffectMgr m_Ohter_EffectMgr;

    //
    //  Number 变量
    //

    //----- <Private> -----

    private Timer m_ChangeColorUseTime;//调节正常色度
    /// <summary>
    /// Seconds of colour ramp elapsed, advanced by 0.1 on each 100 ms tick of m_ChangeColorUseTime.
    /// </summary>
    private float f_ChangeColorUseTime;

    private Timer m_ChangeAlphaUseTime;//调节alpha
    /// <summary>
    /// Read by the alpha timer as its stop test; while it is zero or above the timer keeps writing
    /// tmp_Alpha.
    /// </summary>
    private float f_ChangeAlphaUseTime;


    /// <summary>
    /// Duration used to size each alpha step of the Guang_zhuang pulse; Init resets it to 0.35
    /// before the timer reads it, and each tick subtracts 0.01.
    /// </summary>
    private float f_Guang_zhuang_ChangeAlphaUseTime = 0.35f;//光效普通加强时间

    /// <summary>
    /// Captured in Init before Boby is enlarged, so later Boby scales are multiples of the authored
    /// scale rather than compounding.
    /// </summary>
    private Vector3 Tmp_BobyScale;//原始缩放值

    private Timer m_Guang_zhuang_ChangeAlphaUseTime;//光效普通调节alpha

    private Timer m_Guang_ChangeAlphaUseTime;//光效调节alpha

    private Timer f_Guang_ChangeAlphaUseTime;

    /// <summary>
    /// Counts uniform-scale completions reported to ChangeScale_CallBack; values 1, 2 and 3 pick
    /// the next Boby frame or the shake.
    /// </summary>
    private int Anim_BobyScale_Step = 0;//Boby缩放step

    /// <summary>
    /// Init enlarges Boby to 6 times Tmp_BobyScale, then Start and ChangeScale_CallBack tween it to
    /// 1.22, 1.11 and 1.18 times in turn.
    /// </summary>
    private float m_Scale_Frame00 = 6f;//动画缩放值
    private float m_Scale_Frame01 = 1.22f;//动画缩放值
    private float m_Scale_Frame02 = 1.11f;//动画缩放值
    private float m_Scale_Frame03 = 1.18f;//动画缩放值

    /// <summary>
    /// Set by ChangeShake for the Monster kind; while true, Boby_Shake counts f_Shake down to zero.
    /// </summary>
    private bool Is_Shake = false;//是否持续晃动
    private float f_Shake = 0;//晃动秒执行

    /// <summary>
    /// Counted down to zero by Shake_GuangQiu; the ball shake itself starts from AnimFinishFuntion,
    /// which sets f_Shake_GuangQiu_Stop.
    /// </summary>
    private float f_Shake_GuangQiu_Play = 2.0f;//开始晃动
    private float f_Shake_GuangQiu_Stop = 0f;//停止晃动

    private bool Is_GuanQiuAnim_Play = true;
    /// <summary>
    /// Seconds until GuanQiuAnim_Play shows the ball animation; Is_GuanQiuAnim_Play makes that
    /// happen once.
    /// </summary>
    private float f_GuanQiuAnim_Play = 1.6f;//开始执行动画时间
    /// <summary>
    /// Seconds until Guang_zhuang's sprite is enabled, 0.25 s after the ball animation starts.
    /// </summary>
    private float f_GuanQiuAnimZhuang_Play = 1.85f;

    private float f_GuanQiuAnimZhuang_Stop = 0f;//停止执行动画时间

    /// <summary>
    /// Delays for the reveal helpers below; each helper counts its value down and calls
    /// ChangeUISpr_Alpha.F_Play once the value is at or below zero.
    /// </summary>
    private float f_GuangShu_Alpha = 7f;//光束出现

    private float f_BuleBG_Alpha = 8.5f;//底部背景 出现

    private float f_MoFaZhenGuang_01 = 0.2f;//魔法阵光波 01

    private float f_MoFaZhenGuang_00 = 0.2f;//魔法阵光波 00

    private float f_MoFaZhenGuang_SmallAndBig = 0.2f;//魔法阵（大，小魔法阵）

    /// <summary>
    /// Total lifetime in seconds once Is_PlayAllAnim is set; Init overwrites it with 1 for XuanWu
    /// or 10 otherwise.
    /// </summary>
    private float f_PlayAllAnim = 10.0f;

    /// <summary>
    /// Built in Init around AnimFinishFuntion and passed to GuqnQia_AnimMgr.Play as its finish
    /// callback.
    /// </summary>
    private CustomDelegate.AppDelegate m_AnimFinishDelegate;///动画完成后回调
    private CustomDelegate.AppDelegate m_Finish_AllAnim_Delegate;//特效播放完成后，回调函数

    /// <summary>
    /// Called with nStep at teardown; both are set only through F_SetMonsterX.
    /// </summary>
    private CustomDelegate.BeginnerGuideStepDelegate m_BeginnerGuideStepDelegate;// 新手引导第2步回调

    private BeginnerGuideDataType.BeginnerGuideStep nStep;   

    /// <summary>
    /// Set only by the F_SetMonster methods; until one of them is called, Update skips teardown.
    /// </summary>
    private bool Is_PlayAllAnim = false;//是否播放动画

    //
    //  自定义类型
    //

    public enum EM_Shake
    {
        /// <summary>
        /// Gives ChangeShake no scale target and arms neither countdown.
        /// </summary>
        none,
        /// <summary>
        /// Shakes Boby toward 1.02 times its final frame scale and drives f_Shake.
        /// </summary>
        Monster, //怪
        /// <summary>
        /// Shakes toward a fixed scale of 110, 110, 100 and drives f_Shake_GuangQiu_Stop.
        /// </summary>
        GuangQiu, //光球
    };


    /// <summary>
    /// Order matters: Init must record Tmp_BobyScale before the ChangeScale call on Boby uses it.
    /// The timers built here stay disabled, except the colour timer, which starts at once.
    /// </summary>
    void Start()
    {
        Init();

        // Sets Guang_zhuang alpha to 0.8 and builds its pulse timer, left off until
        // AnimFinishFuntion enables it.
        Guang_zhuang_ChangeAlphaUseTime();

        Boby_ChangeColorUseTime();//boby变色

        Boby_ChangeAlphaUseTime();//布满整个背景

        // First Boby scale step, from 6x down to 1.22x over 0.4 s; its completion callback starts
        // the chain in ChangeScale_CallBack.
        ChangeScale(Boby, m_Scale_Frame01, 0.4f, false);//改变boby大小

        ChangeRotate(mofazhen_Big, true, 1.0f);//魔法阵
        ChangeRotate(mofazhen_Small, false, 2.0f);

        // With the last argument true, only y is tweened, ping-ponging forever, and no completion
        // callback is registered.
        ChangeScale(mofazhenguang_00, 160.0f, 0.8f, true); //魔法光波
        ChangeScale(mofazhenguang_01, 250.0f, 0.5f, true);

        ChangeRotate(Guang_zhuang, false, 0.8f);//旋转光效

        // Builds the ball fade timer, disabled until the ball shake ends in Shake_GuangQiu.
        Guang_ChangeAlphaUseTime();//光效恢复
    }

    //
    //  更新
    //
    void Update()
    {
        // Drains actions queued by timer threads. Copying under the lock and running outside it
        // keeps the lock short and lets an action queue more work for the next frame.
        System.Action[] tmp_Actions;
        lock (m_MainThreadActions)
        {
            tmp_Actions = m_MainThreadActions.ToArray();
            m_MainThreadActions.Clear();
        }
        for (int i = 0; i < tmp_Actions.Length; i++)
        {
            tmp_Actions[i]();
        }

        // The flag is cleared first, so later frames skip teardown until Destroy takes effect at
        // the end of this frame.
        if (Is_PlayAllAnim)
        {
            f_PlayAllAnim -= Time.deltaTime;
            if (f_PlayAllAnim < 0f)
            {
                Is_PlayAllAnim = false;

                if (m_Finish_AllAnim_Delegate != null) m_Finish_AllAnim_Delegate();

                // Requires a GameObject tagged DBManager that carries a DBManager component.
                GameObject g_DBMgr = GameObject.FindGameObjectWithTag("DBManager");
                DBManager tmp_DBMgr = g_DBMgr.GetComponent<DBManager>();

                tmp_DBMgr.m_StoryObstacleDB.isUseBigSkill = false;

                Debug.Log("f_PlayAllAnim___________________________________________");

                // Resets the player's effect type to its default.
                tmp_DBMgr.m_PlayerDB.F_setEffectType(tmp_DBMgr.m_PlayerDB.F_GetDefaultEffectType());

                // The parent is hidden unless it is BGPanel; this object is destroyed either way.
                if (this.gameObject.transform.parent.gameObject.name != "BGPanel")
                {
                    this.gameObject.transform.parent.gameObject.SetActive(false);
                }
                Destroy(this.gameObject);

                // Each timer is stopped and disposed so its Elapsed callbacks stop queueing work
                // for this component.
                m_ChangeColorUseTime.Stop();
                m_ChangeColorUseTime.Close();
                m_ChangeColorUseTime.Dispose();

                m_ChangeAlphaUseTime.Stop();
                m_ChangeAlphaUseTime.Close();
                m_ChangeAlphaUseTime.Dispose();

                m_Guang_zhuang_ChangeAlphaUseTime.Stop();
                m_Guang_zhuang_ChangeAlphaUseTime.Close();
                m_Guang_zhuang_ChangeAlphaUseTime.Dispose();

                m_Guang_ChangeAlphaUseTime.Stop();
                m_Guang_ChangeAlphaUseTime.Close();
                m_Guang_ChangeAlphaUseTime.Dispose();

                // The guide callback fires last, after cleanup.
                if (m_BeginnerGuideStepDelegate != null)
                {
                    m_BeginnerGuideStepDelegate(nStep);
                }

                // Skips the per-frame effect steps on the teardown frame.
                return;
            }
        }

        // Each step runs every frame and acts only while its own countdown or flag is live.
        Boby_Shake();//Boby 晃动效果
        GuanQiuAnim_Play();//球体动画
        GuanQiuAnimZhuang();//射线动画
        Shake_GuangQiu();//光球晃动

    }

    #region < Init > -------------------------------------------------------------------------------

    //
    // <字段初始化>
    //
    void Init()
    {
        // Resets timings to the same values as the field initializers, except f_BuleBG_Alpha,
        // which becomes 9.
        f_Guang_zhuang_ChangeAlphaUseTime = 0.35f;
        //动画缩放值
        m_Scale_Frame00 = 6f;
        m_Scale_Frame01 = 1.22f;
        m_Scale_Frame02 = 1.11f;
        m_Scale_Frame03 = 1.18f;

        Anim_BobyScale_Step = 0;
        Is_Shake = false;
        f_Shake = 0f;

        f_Shake_GuangQiu_Play = 2.0f;
        f_Shake_GuangQiu_Stop = 0f;

        Is_GuanQiuAnim_Play = true;
        f_GuanQiuAnim_Play = 1.6f;
        f_GuanQiuAnimZhuang_Play = 1.85f;
        f_GuanQiuAnimZhuang_Stop = 0f;

        // nEM is set only by F_SetMonster, so the 1 s XuanWu lifetime applies only when that call
        // ran before Start; F_SetMonsterX leaves nEM unchanged.
        if (nEM == Ohter_EffectMgr.EM_Monster.XuanWu)
        {
            f_PlayAllAnim = 1.0f;
        }
        else
        {
            f_PlayAllAnim = 10.0f;
        }

        f_GuangShu_Alpha = 7f;
        f_BuleBG_Alpha = 9f;
        f_MoFaZhenGuang_01 = 0.2f;
        f_MoFaZhenGuang_00 = 0.2f;
        f_MoFaZhenGuang_SmallAndBig = 0.2f;

        // Created once and reused on any later Init call.
        if (m_AnimFinishDelegate == null)
        {
            m_AnimFinishDelegate = new CustomDelegate.AppDelegate(AnimFinishFuntion);
        }

        // The authored scale is stored before enlarging: for example, a 1,1,1 Boby becomes 6,6,1,
        // with z kept.
        Tmp_BobyScale = Boby.transform.localScale;
        Boby.transform.localScale = new Vector3(Tmp_BobyScale.x * m_Scale_Frame00, Tmp_BobyScale.y * m_Scale_Frame00, Tmp_BobyScale.z);

        f_ChangeColorUseTime = 0;
        f_ChangeAlphaUseTime = 0;
    }



    //
    // 光束alpha
    //
    void GuangShu_Alpha()
    {
        // F_Play runs on this call and on each later call once the delay is at or below zero.
        f_GuangShu_Alpha -= Time.deltaTime;
        if (f_GuangShu_Alpha <= 0f)
        {
            for (int i = 0; i < GuangShu.Length; i++)
            {
                GuangShu[i].GetComponent<ChangeUISpr_Alpha>().F_Play();
            }
        }
    }

    //
    //  蓝色背景BG
    //
    void BuleBG_Alpha()
    {
        f_BuleBG_Alpha -= Time.deltaTime;
        if (f_BuleBG_Alpha <= 0f)
        {
            Sprite_BG.GetComponent<ChangeUISpr_Alpha>().F_Play();
        }
    }

    //
    //  魔法阵光波 01 出现
    //
    void MoFaZhen01_Alpha()
    {
        f_MoFaZhenGuang_01 -= Time.deltaTime;
        if (f_MoFaZhenGuang_01 <= 0f)
        {
            MoFaZhen[3].GetComponent<ChangeUISpr_Alpha>().F_Play();
        }
    }

    //
    //  魔法阵光波 00 出现
    //
    void MoFaZhen00_Alpha()
    {
        f_MoFaZhenGuang_00 -= Time.deltaTime;
        if (f_MoFaZhenGuang_00 <= 0f)
        {
            MoFaZhen[2].GetComponent<ChangeUISpr_Alpha>().F_Play();
        }
    }

    //
    //  魔法阵（大，小魔法阵）
    //
    void MoFaZhenSmallAndBig_Alpha()
    {
        f_MoFaZhenGuang_SmallAndBig -= Time.deltaTime;
        if (f_MoFaZhenGuang_SmallAndBig <= 0f)
        {
            // Indices 0 and 1 are revealed together after the same 0.2 s delay.
            MoFaZhen[0].GetComponent<ChangeUISpr_Alpha>().F_Play();
            MoFaZhen[1].GetComponent<ChangeUISpr_Alpha>().F_Play();
        }
    }

    //
    //  光效调节alpha
    //
    void Guang_ChangeAlphaUseTime()
    {
        // The sprite is captured by the closure, so the timer fades the GuanQiu_Boby sprite found
        // when it was built.
        UISprite tmp_GuanQiu = GuanQiu_Boby.GetComponent<UISprite>();
        if (m_Guang_ChangeAlphaUseTime == null)
        {
            // Each 100 ms tick lowers alpha by 0.1 on the main thread, so from full alpha the ball
            // fades out in about 10 ticks before the timer disables itself.
            m_Guang_ChangeAlphaUseTime = new Timer(100);
            float tmp = 0.1F;
            m_Guang_ChangeAlphaUseTime.Elapsed += delegate(object sender, System.Timers.ElapsedEventArgs e)
            {
                RunOnMain(delegate
                {
                    tmp_GuanQiu.alpha -= tmp;
                    if (tmp_GuanQiu.alpha <= 0)
                    {
                        m_Guang_ChangeAlphaUseTime.Enabled = false;
                    }
                });
            };
        }
        // Left disabled; Shake_GuangQiu enables it when the ball shake ends.
        m_Guang_ChangeAlphaUseTime.AutoReset = true;
        m_Guang_ChangeAlphaUseTime.Enabled = false;
    }

    //
    //  射线动画开始执行
    //
    void GuanQiuAnimZhuang()
    {
        // Reaches zero once, after 1.85 s, and is skipped from then on, so the sprite is enabled a
        // single time.
        if (f_GuanQiuAnimZhuang_Play > 0F)
        {
            f_GuanQiuAnimZhuang_Play -= Time.deltaTime;
            if (f_GuanQiuAnimZhuang_Play <= 0F)
            {
                Guang_zhuang.GetComponent<UISprite>().enabled = true;
                // Arms a 0.35 s follow-up countdown, the same length as the Guang_zhuang pulse
                // duration.
                f_GuanQiuAnimZhuang_Stop = 0.35f;
            }
        }

        if (f_GuanQiuAnimZhuang_Stop > 0F)
        {
            f_GuanQiuAnimZhuang_Stop -= Time.deltaTime;
            if (f_GuanQiuAnimZhuang_Stop <= 0F)
            {
            }
        }
    }

    //
    //  球体（方块）晃动
    //
    void Shake_GuangQiu()
    {
        if (f_Shake_GuangQiu_Play > 0f)
        {
            f_Shake_GuangQiu_Play -= Time.deltaTime;
            if (f_Shake_GuangQiu_Play <= 0f)
            {
                f_Shake_GuangQiu_Play = 0f;
            }
        }

        // Armed with 3.5 s by ChangeShake from AnimFinishFuntion. On expiry the looping shake
        // tween is stopped, the fade timer starts, and the ball moves to its target while it
        // rescales.
        if (f_Shake_GuangQiu_Stop > 0f)
        {
            f_Shake_GuangQiu_Stop -= Time.deltaTime;
            if (f_Shake_GuangQiu_Stop <= 0f)
            {
                //晃动结束

                //调节光显示

                iTween.Stop(GuanQiu_Boby);
                m_Guang_ChangeAlphaUseTime.Enabled = true;//开始调节光alpha
                // On arrival, ChangeMoveTo_CallBackFun deactivates the ball.
                ChangeMoveTo(GuanQiu_Boby, GuanQiu_Boby_Taget, 0.2f);

                // Four-argument overload: x halves and y doubles from the current scale over 0.2
                // s.
                ChangeScale(GuanQiu_Boby, 0.5f, 2.0f, 0.2f);//球体缩小，消失
            }
        }
    }

    //
    //  球体 动画开始执行
    //
    void GuanQiuAnim_Play()
    {
        // Fires once, 1.6 s in. It reveals the ball animation, starts GuqnQia_AnimMgr with
        // AnimFinishFuntion as its finish callback, and sends every ray to the ball.
        if (Is_GuanQiuAnim_Play)
        {
            f_GuanQiuAnim_Play -= Time.deltaTime;
            if (f_GuanQiuAnim_Play <= 0)
            {
                Is_GuanQiuAnim_Play = false;
                GuanQiu_Anim.GetComponent<UISprite>().enabled = true;

                base.gameObject.GetComponent<GuqnQia_AnimMgr>().Play(m_AnimFinishDelegate);
                //球体射线向指定位置移动
                for (int i = 0; i < Guang_Line.Length; i++)
                {
                    ChangeMoveTo(Guang_Line[i], GuanQiu_Boby, 0.5f);
                    ChangeScale(Guang_Line[i], 0.05f, 0.5f, false);
                }
            }
        }
    }

    //
    // Boby 晃动效果
    // 
    void Boby_Shake()
    {
        // Runs after ChangeShake(Monster) sets a 4 s countdown. On expiry the looping shake stops,
        // Boby snaps to 1.18 times its authored scale, the alpha timer starts, and Boby moves to
        // Boby_Taget, where it is deactivated.
        if (Is_Shake)
        {
            f_Shake -= Time.deltaTime;
            if (f_Shake <= 0f)
            {
                f_Shake = 0f;
                Is_Shake = false;
                iTween.Stop(Boby);

                Boby.transform.localScale = new Vector3(Tmp_BobyScale.x * m_Scale_Frame03, Tmp_BobyScale.y * m_Scale_Frame03, Tmp_BobyScale.z);

                if (m_ChangeAlphaUseTime != null)
                {
                    m_ChangeAlphaUseTime.Enabled = true;//开始调节alpha
                    ChangeMoveTo(Boby, Boby_Taget, 0.2f);
                }
            }
        }
    }

    //
    //  布满整个背景
    //
    void Boby_ChangeAlphaUseTime()
    {
        UISprite Boby_Color = Boby.GetComponent<UISprite>();
        if (m_ChangeAlphaUseTime == null)
        {
            // Step sized for a 0.2 s ramp at 10 ticks per second: 1 / (0.2 * 10) = 0.5 alpha on
            // the first tick.
            m_ChangeAlphaUseTime = new Timer(100);
            float tmp_TotleUseTime = 0.2f;
            float tmp_Alpha = 1f / (tmp_TotleUseTime * 10);
            m_ChangeAlphaUseTime.Elapsed += delegate(object sender, System.Timers.ElapsedEventArgs e)
            {
                RunOnMain(delegate
                {
                    // Reads f_ChangeAlphaUseTime, which Init sets to 0; once it is below zero, the
                    // timer disables itself and restores opaque white.
                    if (f_ChangeAlphaUseTime < 0f)
                    {
                        m_ChangeAlphaUseTime.Enabled = false;

                        Boby_Color.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                    }
                    else
                    {
                        Boby_Color.color = new Color(1.0f, 1.0f, 1.0f, tmp_Alpha);
                        tmp_Alpha = tmp_Alpha - tmp_Alpha;
                    }
                });
            };
            m_ChangeAlphaUseTime.AutoReset = true;
            m_ChangeAlphaUseTime.Enabled = false;
        }
    }

    //
    //  光效渐变
    //
    void Guang_zhuang_ChangeAlphaUseTime()
    {
        // Alpha is forced to 0.8 on every call, even when the timer already exists.
        UISprite GuangZhuang = Guang_zhuang.GetComponent<UISprite>();
        GuangZhuang.alpha = 0.8f;
        if (m_Guang_zhuang_ChangeAlphaUseTime == null)
        {
            // With alpha 0.8 and 0.35 s, each step is 0.8 / 35, about 0.0229. Step 1 rises to 1 in
            // about 9 ticks, step 2 falls to 0 in about 44 more, and step 3 disables the timer.
            m_Guang_zhuang_ChangeAlphaUseTime = new Timer(10);

            float tmp = 0;
            int tmp_Step = 1;
            // Guards the division; with a zero duration the step stays 0 and alpha does not move.
            if (f_Guang_zhuang_ChangeAlphaUseTime != 0)
            {
                tmp = GuangZhuang.alpha / (f_Guang_zhuang_ChangeAlphaUseTime * 100);
            }
            else
            {
                Debug.LogError("Guang_zhuang_ChangeAlphaUseTime_________");
            }
            m_Guang_zhuang_ChangeAlphaUseTime.Elapsed += delegate(object sender, System.Timers.ElapsedEventArgs e)
            {
                RunOnMain(delegate
                {
                    f_Guang_zhuang_ChangeAlphaUseTime -= 0.01f;
                    if (tmp_Step == 1)
                    {
                        GuangZhuang.alpha += tmp;
                        if (GuangZhuang.alpha >= 1f)
                        {
                            tmp_Step = 2;
                        }
                    }
                    else if (tmp_Step == 2)
                    {
                        GuangZhuang.alpha -= tmp;
                        if (GuangZhuang.alpha <= 0f)
                        {
                            tmp_Step = 3;
                        }
                    }
                    else
                    {
                        m_Guang_zhuang_ChangeAlphaUseTime.Enabled = false;
                    }
                });
            };
        }
        m_Guang_zhuang_ChangeAlphaUseTime.AutoReset = true;
        m_Guang_zhuang_ChangeAlphaUseTime.Enabled = false;
    }

    //
    // boby 变色
    //
    void Boby_ChangeColorUseTime()
    {
        UISprite Boby_Color = Boby.GetComponent<UISprite>();
        if (m_ChangeColorUseTime == null)
        {
            // Brightens Boby from dark to white. The channel value starts at 1 / (0.4 * 10) = 0.25
            // and doubles on each 100 ms tick (0.25, 0.5, 1, ...). Once the elapsed time passes
            // 0.4 s, the colour is set to opaque white and the timer stops.
            m_ChangeColorUseTime = new Timer(100);
            float tmp_TotleUseTime = 0.4f;
            float tmp_Color = 1 / (tmp_TotleUseTime * 10);
            m_ChangeColorUseTime.Elapsed += delegate(object sender, System.Timers.ElapsedEventArgs e)
            {
                RunOnMain(delegate
                {
                    f_ChangeColorUseTime += 0.1F;
                    if (f_ChangeColorUseTime > tmp_TotleUseTime)
                    {
                        m_ChangeColorUseTime.Enabled = false;

                        Boby_Color.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                    }
                    else
                    {
                        Boby_Color.color = new Color(tmp_Color, tmp_Color, tmp_Color, 1.0f);
                        tmp_Color = tmp_Color + tmp_Color;
                    }
                });
            };
            m_ChangeColorUseTime.AutoReset = true;
            // Unlike the other timers, this one is enabled immediately, so the ramp starts during
            // Start.
            m_ChangeColorUseTime.Enabled = true;
        }
    }

    #endregion -----------------------------------------------------------------------------------------------------

    #region < Tween > ----------------------------------------------------------------------------

    //
    // 动画完成后回调
    //
    void AnimFinishFuntion()
    {
        // Runs when the ball animation reports completion. It swaps the animated sprite for the
        // static ball, starts a 3.5 s shake, enables the Guang_zhuang pulse, and grows
        // Guang_zhuang to 1.2 times its current scale over 0.35 s.
        GuanQiu_Anim.GetComponent<UISprite>().enabled = false;//动画

        GuanQiu_Boby.GetComponent<UISprite>().enabled = true;

        //开始震动
        ChangeShake(GuanQiu_Boby, 3.5f, EM_Shake.GuangQiu);

        //光效放大 调节
        if (m_Guang_zhuang_ChangeAlphaUseTime != null)
        {
            m_Guang_zhuang_ChangeAlphaUseTime.Enabled = true;
        }
        ChangeScale(Guang_zhuang, 1.2f, 0.35f, false);
    }    

    //
    // ------ 缩放 ------
    //

    //
    //  相同缩放值，缩放效果(放大，缩小)
    //
    void ChangeScale(GameObject _Obj, float _Double, float _UseTime, bool _Double_Y = false)
    {
        // Two modes: a uniform x/y scale to a multiple with a ChangeScale_CallBack completion, or
        // a looping y ping-pong to the given absolute value.
        Hashtable ht = new Hashtable();

        if (_Double_Y == false)
        {
            Vector3 tmp_S;
            // The name match selects the base: Guang_zhuang scales from its current size, any
            // other object from Tmp_BobyScale, and every such tween reports to
            // ChangeScale_CallBack.
            if (_Obj.name.Equals(Guang_zhuang.name))
            {
                tmp_S = new Vector3(_Obj.transform.localScale.x * _Double, _Obj.transform.localScale.y * _Double, _Obj.transform.localScale.z);
            }
            else
            {
                tmp_S = new Vector3(Tmp_BobyScale.x * _Double, Tmp_BobyScale.y * _Double, Tmp_BobyScale.z);
            }
            ht.Add("scale", tmp_S);

            // iTween delivers the completion by message to this GameObject, so the string must
            // match the ChangeScale_CallBack method name.
            ht.Add("oncompletetarget", this.gameObject);
            ht.Add("oncomplete", "ChangeScale_CallBack");
        }
        else
        {
            ht.Add("y", _Double);
            ht.Add("looptype", iTween.LoopType.pingPong);
        }
        ht.Add("time", _UseTime);
        ht.Add("easetype", iTween.EaseType.linear);
        iTween.ScaleTo(_Obj, ht);

    }

    //
    // 指定缩放值，缩放效果
    //
    void ChangeScale(GameObject _Obj, float _Double_X, float _Double_Y, float _UseTime)
    {
        // Targets are multiples of the object's scale at call time, with no completion callback;
        // for example, 100,100 with 0.5 and 2 gives 50,200.
        Hashtable ht = new Hashtable();
        ht.Add("x", _Obj.transform.localScale.x * _Double_X);
        ht.Add("y", _Obj.transform.localScale.y * _Double_Y);

        ht.Add("time", _UseTime);
        ht.Add("easetype", iTween.EaseType.linear);

        iTween.ScaleTo(_Obj, ht);
    }

    //
    // 缩放效果，完成后回调函数
    //
    void ChangeScale_CallBack()
    {
        // Advanced by every uniform-scale completion. The first three counts drive Boby from 1.22
        // to 1.11, then to 1.18, then into a 4 s shake; later counts do nothing.
        Anim_BobyScale_Step++;
        if (Anim_BobyScale_Step == 1)
        {
            ChangeScale(Boby, m_Scale_Frame02, 0.1f, false);
        }
        else if (Anim_BobyScale_Step == 2)
        {
            ChangeScale(Boby, m_Scale_Frame03, 0.1f, false);
        }
        else if (Anim_BobyScale_Step == 3)
        {
            ChangeShake(Boby, 4f, EM_Shake.Monster);
        }
    }


    //
    // 晃动效果
    //
    void ChangeShake(GameObject _Obj, float _UseTime, EM_Shake _EM_Shake)
    {
        // A looping 0.08 s linear scale tween makes the shake; iTween.Stop in Boby_Shake or
        // Shake_GuangQiu ends it when the countdown armed below expires.
        Hashtable ht = new Hashtable();
        Vector3 vv;
        if (_EM_Shake == EM_Shake.Monster)
        {
            // The Monster target is 2% larger than Boby's last frame: with an authored scale of 1,
            // it is 1.18 * 1.02, about 1.2036.
            vv = new Vector3(Tmp_BobyScale.x * m_Scale_Frame03 * 1.02f, Tmp_BobyScale.y * m_Scale_Frame03 * 1.02f, Tmp_BobyScale.z);
            ht.Add("scale", vv);
        }
        else if (_EM_Shake == EM_Shake.GuangQiu)
        {
            vv = new Vector3(110, 110, 100);
            ht.Add("scale", vv);
        }
        ht.Add("looptype", iTween.LoopType.loop);
        ht.Add("easetype", iTween.EaseType.linear);
        ht.Add("time", 0.08f);
        iTween.ScaleTo(_Obj, ht);

        if (_EM_Shake == EM_Shake.Monster)
        {
            f_Shake = _UseTime;
            Is_Shake = true;//设置 Boby 震动开始执行

        }
        else if (_EM_Shake == EM_Shake.GuangQiu)
        {
            f_Shake_GuangQiu_Stop = _UseTime;//设置光球晃荡停止时间

        }

    }

    //
    // 旋转
    //
    void ChangeRotate(GameObject _Obj, bool Is_Clockwise, float _UseTime)
    {
        // RotateBy amounts are in full turns, so z of ±1 spins one revolution per _UseTime,
        // looping; negative z is used for Is_Clockwise.
        Hashtable ht = new Hashtable();
        ht.Add("time", _UseTime);
        ht.Add("easetype", iTween.EaseType.linear);
        ht.Add("looptype", iTween.LoopType.loop);
        if (Is_Clockwise)
        {
            ht.Add("z", -1);
        }
        else
        {
            ht.Add("z", 1);
        }
        iTween.RotateBy(_Obj, ht);
    }

    //
    // 移动效果
    //
    void ChangeMoveTo(GameObject _Obj, GameObject _Taget, float _UseTime)
    {
        // Moves to the target's world position, then iTween passes _Obj back through
        // oncompleteparams so ChangeMoveTo_CallBackFun can deactivate the moved object.
        Hashtable ht = new Hashtable();
        ht.Add("time", _UseTime);
        ht.Add("easetype", iTween.EaseType.linear);
        ht.Add("position", _Taget.transform);
        ht.Add("oncompletetarget", this.gameObject);
        ht.Add("oncomplete", "ChangeMoveTo_CallBackFun");
        ht.Add("oncompleteparams", _Obj);//回调传入参数
        iTween.MoveTo(_Obj, ht);

    }

    //
    // 移动效果 回调
    //
    void ChangeMoveTo_CallBackFun(GameObject _Obj)
    {
        // Deactivates the object and all its children; Boby, the ball and each ray end here on
        // arrival.
        _Obj.SetActiveRecursively(false);
    }

    #endregion -----------------------------------------------------------------------------------

    #region < SetMonster > ---------------------------------------------------------------------

    //
    //  播放 天朝四神动画
    //
    public void F_SetMonster(Ohter_EffectMgr.EM_Monster _EM,CustomDelegate.AppDelegate _Dele=null)
    {
        // A null _Dele keeps any earlier finish callback.
        if (_Dele != null)
        {
            m_Finish_AllAnim_Delegate = _Dele;
        }

        // Arms the lifetime countdown; the effect tears itself down f_PlayAllAnim seconds later.
        Is_PlayAllAnim = true;

        // The enum value indexes m_Material.
        int i = (int)_EM;
        //计算位置

        float tmp_Boby = 0f;
        float tmp_BobyTaget = 0f;
        float tmp_GuanQiu = 0f;

        // QingLong and ZhuQie share one vertical layout and BaiHu and XuanWu another; any other
        // value places all three objects at y 0.
        if (_EM == Ohter_EffectMgr.EM_Monster.QingLong || _EM == Ohter_EffectMgr.EM_Monster.ZhuQie)
        {
            tmp_Boby = 36f;
            tmp_BobyTaget = 238f;
            tmp_GuanQiu = 99.62f;
        }
        else if (_EM == Ohter_EffectMgr.EM_Monster.BaiHu || _EM == Ohter_EffectMgr.EM_Monster.XuanWu)
        {
            tmp_Boby = -120f;
            tmp_BobyTaget = 162f;
            tmp_GuanQiu = 7.80f;
        }
        Boby.transform.localPosition = new Vector3(Boby.transform.localPosition.x, tmp_Boby, Boby.transform.localPosition.z);
        Boby_Taget.transform.localPosition = new Vector3(Boby_Taget.transform.localPosition.x, tmp_BobyTaget, Boby_Taget.transform.localPosition.z);
        GuanQiu.transform.localPosition = new Vector3(GuanQiu.transform.localPosition.x, tmp_GuanQiu, GuanQiu.transform.localPosition.z);

        
        // Changes the material on the sprite's atlas object rather than on this sprite alone.
        Boby.GetComponent<UISprite>().atlas.spriteMaterial = m_Material[i];

        m_Ohter_EffectMgr.F_SetEM_Monster(_EM);
        // Stored for Init, which picks the lifetime from it.
        nEM = _EM;
    }
    
    /// <summary>
    /// 供新手引导使用
    /// </summary>
    public void F_SetMonsterX(Ohter_EffectMgr.EM_Monster _EM, CustomDelegate.BeginnerGuideStepDelegate _Dele = null, BeginnerGuideDataType.BeginnerGuideStep _nStep = BeginnerGuideDataType.BeginnerGuideStep.Null)
    {
        // Same layout and material setup as F_SetMonster, but it registers a guide-step callback
        // and step instead of a finish callback and does not store nEM.
        if (_Dele != null)
        {
            m_BeginnerGuideStepDelegate = _Dele;
        }

        // Always overwritten, so omitting _nStep passes BeginnerGuideStep.Null at teardown.
        nStep = _nStep;

        Is_PlayAllAnim = true;

        int i = (int)_EM;
        //计算位置

        float tmp_Boby = 0f;
        float tmp_BobyTaget = 0f;
        float tmp_GuanQiu = 0f;

        if (_EM == Ohter_EffectMgr.EM_Monster.QingLong || _EM == Ohter_EffectMgr.EM_Monster.ZhuQie)
        {
            tmp_Boby = 36f;
            tmp_BobyTaget = 238f;
            tmp_GuanQiu = 99.62f;
        }
        else if (_EM == Ohter_EffectMgr.EM_Monster.BaiHu || _EM == Ohter_EffectMgr.EM_Monster.XuanWu)
        {
            tmp_Boby = -120f;
            tmp_BobyTaget = 162f;
            tmp_GuanQiu = 7.80f;
        }
        Boby.transform.localPosition = new Vector3(Boby.transform.localPosition.x, tmp_Boby, Boby.transform.localPosition.z);
        Boby_Taget.transform.localPosition = new Vector3(Boby_Taget.transform.localPosition.x, tmp_BobyTaget, Boby_Taget.transform.localPosition.z);
        GuanQiu.transform.localPosition = new Vector3(GuanQiu.transform.localPosition.x, tmp_GuanQiu, GuanQiu.transform.localPosition.z);


        Boby.GetComponent<UISprite>().atlas.spriteMaterial = m_Material[i];

        m_Ohter_EffectMgr.F_SetEM_Monster(_EM);
    }
    #endregion -----------------

    #region < private > ---------------------------------------------------------
    
    /// <summary>
    /// Holds the enum's zero value until F_SetMonster sets it.
    /// </summary>
    private Ohter_EffectMgr.EM_Monster nEM;

    /// <summary>
    /// Shared between timer threads and the main thread, so every access locks on it.
    /// </summary>
    private readonly System.Collections.Generic.List<System.Action> m_MainThreadActions = new System.Collections.Generic.List<System.Action>();

    //
    //  交给主线程在 Update 中执行
    //
    private void RunOnMain(System.Action _Action)
    {
        // Only queues the action; it runs in the next Update, so timer effects can lag by up to a
        // frame.
        lock (m_MainThreadActions)
        {
            m_MainThreadActions.Add(_Action);
        }
    }

    #endregion -------------

}
