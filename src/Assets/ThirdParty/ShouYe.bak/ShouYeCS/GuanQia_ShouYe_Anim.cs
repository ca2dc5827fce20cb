/*
 * Drives a three-image carousel whose images show the cards from the formation dictionary. The
 * carousel advances on a finger swipe or, every few seconds, by an iTween animation. The parent
 * object Obj_Anim slides 600 units per step. Each time, the image that has fallen behind is moved
 * 1800 units to the far side and given the picture of the next card, so three objects can cycle
 * through any number of cards. System.Timers.Timer callbacks only set a counter and a flag. Update
 * reads them and does the moving on Unity's main thread. Finger callbacks are added in Reset and
 * removed in OnDisable.
 */
using UnityEngine;
using System.Collections;
using System.Timers;

public class GuanQia_ShouYe_Anim : MonoBehaviour
{
    public GameObject ItemRect_Obj;
    /// <summary>
    /// Built in Init from ItemRect_Obj's local position (x, y) and local scale (as width and
    /// height). It is the area a finger-down must land in to start a drag.
    /// </summary>
    Rect ItemRect;

    public GameObject Obj_Anim;
    /// <summary>
    /// Exactly three entries are indexed throughout, always modulo 3.
    /// </summary>
    public GameObject []Obj_Taget;

    public enum TurnROrL
    {
        None,
        Left,
        Right,
    }

    /// <summary>
    /// Set by OnFingerDragEnd and consumed once by Update, which resets it to None before calling
    /// TurnLOrR.
    /// </summary>
    TurnROrL EM_TurnLeftOrRight = TurnROrL.None;

    /// <summary>
    /// Resting x of Obj_Anim that swipes snap from, so the drag offset added in OnFingerDragMove is
    /// discarded when a turn completes.
    /// </summary>
    float Obj_Anim_NowPos;
    /// <summary>
    /// Index of the current image in Obj_Taget and CardId. Turns and the tween-complete callback
    /// move it modulo 3. Init and Reset set it to 1.
    /// </summary>
    int Obj_Taget_Key = 1;

    bool IsSwitch = false;
    /// <summary>
    /// One carousel step in local units; three steps equal the 1800 used to recycle an image.
    /// </summary>
    float speed = 600.0f;

    //Test Obj
    public UILabel NameBySJ;

    /// <summary>
    /// Divided by a screen-dependent factor in AutoPlay to give the iTween MoveBy distance.
    /// </summary>
    public float n_speed = -1200.0f;

    AtlasManager script_AtlasManager;
    DBManager script_DBManager;

    /// <summary>
    /// Filled by SetCardIdByZhengRong with card ids that line up with the three Obj_Taget slots.
    /// </summary>
    private int[] CardId = new int[3];

    bool Is_CanClick = false;//是否能点击

    /// <summary>
    /// Fires once, 1 second after Start or Reset, to open touch input. Its handler turns it off
    /// again.
    /// </summary>
    System.Timers.Timer m_Is_CanClick_Timer;//上次点击到现在的timer

    /// <summary>
    /// Set true on finger-down and false on the first drag move, so F_GetIsClick can tell a tap
    /// from a swipe.
    /// </summary>
    bool IsClick = true;//是否点击
    private ThreadSafeHandle n_ThreadSafeHandle;
    bool Is_SafeSw;

    Vector2 BeforPos = new Vector2(0.0f,0.0f);
    Vector2 NowPos = new Vector2(0.0f, 0.0f);

    System.Timers.Timer m_AutoPlay;

    /// <summary>
    /// Number of 1-second ticks of m_AutoPlay before Update runs AutoPlay, so the carousel
    /// auto-advances every 3 seconds.
    /// </summary>
    int Interval_Time = 3;
    int Interval_Time_Val = 0;

    /// <summary>
    /// Running counter that is wrapped into a 1-based formation key; it can go negative after right
    /// swipes.
    /// </summary>
    int ShowPic_Key = 1;

    /// <summary>
    /// Unity runs OnEnable before Start, so the first Init and Reset run while both timers are
    /// still null. Start then runs Init again and creates the timers.
    /// </summary>
    void Start()
    {
        if (n_ThreadSafeHandle == null)
        {
            n_ThreadSafeHandle = GameObject.FindGameObjectWithTag("NetManager").GetComponent<ThreadSafeHandle>();
        }
        Is_SafeSw = true;
        Init();

        //开启时间间隔
        if (null == m_AutoPlay)
        {
            // The handler runs on a timer thread and only increments the counter; Update performs
            // the slide.
            m_AutoPlay = new System.Timers.Timer(1000);
            //绑定Elapsed事件   
            m_AutoPlay.Elapsed += new System.Timers.ElapsedEventHandler((object sender, ElapsedEventArgs e) =>
            {
                Interval_Time_Val++;
            });  
            m_AutoPlay.AutoReset = true;

            // With one card or none there is nothing to cycle, so auto-play stays off.
            if (script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count > 1)
            {
                m_AutoPlay.Enabled = true;
            }
            else
            {
                m_AutoPlay.Enabled = false;
            }
        }

        if (null == m_Is_CanClick_Timer)
        {
            // The handler sets Is_CanClick and disables the timer, so despite AutoReset it fires
            // once per enable.
            m_Is_CanClick_Timer = new System.Timers.Timer(1000);
            //绑定Elapsed事件
            m_Is_CanClick_Timer.Elapsed += new System.Timers.ElapsedEventHandler((object sender, ElapsedEventArgs e) =>
            {
                Is_CanClick = true;
                m_Is_CanClick_Timer.Enabled = false;
            });
            m_Is_CanClick_Timer.AutoReset = true;
            m_Is_CanClick_Timer.Enabled = true;
        }
        else
        {
            m_Is_CanClick_Timer.Enabled = true;
        }
    }

    /// <summary>
    /// m_AutoPlay exists only after Start has run.
    /// </summary>
    public void EnableMoveTimer(bool _isEnable)
    {
        m_AutoPlay.Enabled = _isEnable;
    }
    

    /// <summary>
    /// Applies a card's picture to one object and also overwrites the shared NameBySJ label with
    /// that card's name.
    /// </summary>
    public void SetCardImg(GameObject _obj, int _cardID)
    {
        if (_obj == null)
            return;


        string _name = GetPicPathByCardId(_cardID);      
        script_AtlasManager.F_ChangeCardAtlas(_obj, _name, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite);
        //名称
        NameBySJ.text = script_DBManager.F_GetStrById(script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(_cardID).name);
    }

    /// <summary>
    /// The tick count is compared with ==, and AutoPlay resets it to 0 on each match; a turn
    /// requested by a swipe runs on the frame after the drag ends.
    /// </summary>
    void Update()
    {
        //切换大图
        if (Interval_Time_Val == Interval_Time)
        {
            Interval_Time_Val = 0;
            AutoPlay();
        }

        if (EM_TurnLeftOrRight == TurnROrL.Left)
        {
            EM_TurnLeftOrRight = TurnROrL.None;
            TurnLOrR(TurnROrL.Left);
        }
        else if (EM_TurnLeftOrRight == TurnROrL.Right)
        {
            EM_TurnLeftOrRight = TurnROrL.None;
            TurnLOrR(TurnROrL.Right);
        }
    }

    /// <summary>
    /// Rebuilds the images from the formation data and re-arms input each time the object is shown.
    /// </summary>
    void OnEnable()
    {
        Debug.LogWarning("ShouYeAnima OnEnable___________");
        Init();
        Reset();
    }

    /// <summary>
    /// Paired with Reset's subscriptions; without this, handlers would stay attached to the static
    /// FingerGestures events after the object is hidden.
    /// </summary>
    void OnDisable()
    {
        DisableFingerGestures();

        if (m_AutoPlay != null)
        {
            m_AutoPlay.Enabled = false;
        }
    }

    public void DisableFingerGestures()
    {
        FingerGestures.OnFingerDragMove -= OnFingerDragMove;
        FingerGestures.OnFingerDragEnd -= OnFingerDragEnd;
        FingerGestures.OnFingerDown -= OnFingerDown;
        FingerGestures.OnFingerUp -= OnFingerUp;
    }

    /// <summary>
    /// Returns the carousel to its starting state but leaves ShowPic_Key unchanged.
    /// </summary>
    public void Reset()
    {
        Obj_Taget_Key = 1;

        Interval_Time_Val = 0;
        Interval_Time = 3;

        Obj_Anim_NowPos = 0.0f;
        EM_TurnLeftOrRight = TurnROrL.None;
        BeforPos = new Vector2(0.0f, 0.0f);
        NowPos = new Vector2(0.0f, 0.0f);
        IsSwitch = false;
        IsClick = true;
        Is_CanClick = false;


        // Each call adds another subscription, so Reset should be balanced by
        // DisableFingerGestures.
        FingerGestures.OnFingerDragMove += OnFingerDragMove;
        FingerGestures.OnFingerDragEnd += OnFingerDragEnd;
        FingerGestures.OnFingerDown += OnFingerDown;
        FingerGestures.OnFingerUp += OnFingerUp;

        if (m_AutoPlay != null)
        {
            if (script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count > 1)
            {
                m_AutoPlay.Enabled = true;
            }
            else
            {
                m_AutoPlay.Enabled = false;
            }           	
        }

        // Input stays blocked until m_Is_CanClick_Timer fires about 1 second later.
        Is_CanClick = false;
        if (m_Is_CanClick_Timer != null)
        {
            m_Is_CanClick_Timer.Enabled = true;
        }
    }

    /// <summary>
    /// FindDB must come first because the steps after it read the managers; the images then go back
    /// to their start positions and are refilled from the formation.
    /// </summary>
    public void Init()
    {
        FindDB();

        //起始大小
        ItemRect = new Rect(ItemRect_Obj.transform.localPosition.x, ItemRect_Obj.transform.localPosition.y, ItemRect_Obj.transform.localScale.x, ItemRect_Obj.transform.localScale.y);

        // 设置显示位置
        ReSet_OBJPos();

        //获取整容界面英雄CardId

        SetCardIdByZhengRong();
        ChangeCardAtlasByZhengRong();
        
    }

    /// <summary>
    /// Puts Obj_Anim at x 0 and all three images at the same fixed x, undoing any ±1800 shifts.
    /// </summary>
    private void ReSet_OBJPos()
    {
        Obj_Anim.transform.localPosition = new Vector3(0.0f, 0.0f, Obj_Anim.transform.localPosition.z);
        Obj_Taget[0].gameObject.transform.localPosition = new Vector3(-86.83f, 0.0f, Obj_Taget[0].gameObject.transform.localPosition.z);
        Obj_Taget[1].gameObject.transform.localPosition = new Vector3(-86.83f, 0.0f, Obj_Taget[1].gameObject.transform.localPosition.z);
        Obj_Taget[2].gameObject.transform.localPosition = new Vector3(-86.83f, 0.0f, Obj_Taget[2].gameObject.transform.localPosition.z);
    }

    private void FindDB()
    {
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
    /// Pauses auto-play and decides whether a drag may move the carousel. A drag counts only if
    /// finger 0 went down inside ItemRect after the 1-second input delay.
    /// </summary>
    void OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        if (Obj_Anim == null || !gameObject.activeSelf)
        {
            return;
        }

        if (!Is_CanClick)
        {
            return;
        }

        //点击判断
        IsClick = true;

        if (fingerIndex != 0)
            return;

        //点击了图片
        if (m_AutoPlay != null)
        {
            m_AutoPlay.Enabled = false;
            Interval_Time_Val = 0;
        }

        float width = ItemRect.width;
        float height = ItemRect.height;
        // Moves the screen point so the screen centre sits at half the rect size. Example: on a
        // 960x540 screen with width 600 and height 300, a touch at (480,270) becomes (300,150),
        // which lies inside a rect at (0,0).
        float x = fingerPos.x - Screen.width / 2 + width / 2f;
        float y = fingerPos.y - Screen.height / 2 + height / 2f;

        fingerPos.Set(x, y);
        if (ItemRect.Contains(fingerPos))
        {
            IsSwitch = true;
            BeforPos = fingerPos;
        }
        else
        {
            IsSwitch = false;
            BeforPos = new Vector2(0.0f, 0.0f);
        }
    }

    /// <summary>
    /// Ends the pause from OnFingerDown and restarts the 3-second count from zero.
    /// </summary>
    void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        if (Obj_Anim == null || !gameObject.activeSelf)
        {
            return;
        }

        if (m_AutoPlay != null)
        {
            if (script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count > 1)
            {
                m_AutoPlay.Enabled = true;
            }
            else
            {
                m_AutoPlay.Enabled = false;
            }

            Interval_Time_Val = 0;
        }
    }

    /// <summary>
    /// Runs without the Is_CanClick or finger checks. The swipe direction comes from the recorded
    /// start and last x; equal x requests no turn.
    /// </summary>
    void OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
    {
        if (Obj_Anim == null || !gameObject.activeSelf)
        {
            return;
        }

        IsSwitch = false;
        // Start x greater than end x means the finger moved left, so the next image comes in from
        // the right.
        if (BeforPos.x > NowPos.x)
        {
            EM_TurnLeftOrRight = TurnROrL.Left;
        }
        else if (BeforPos.x < NowPos.x)
        {
            EM_TurnLeftOrRight = TurnROrL.Right;
        }

        BeforPos = new Vector2(0.0f, 0.0f);
        NowPos = new Vector2(0.0f, 0.0f);
    }

    /// <summary>
    /// While a drag that started in ItemRect goes on, Obj_Anim follows the finger horizontally and
    /// NowPos tracks the latest point.
    /// </summary>
    void OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        if (Obj_Anim == null || !gameObject.activeSelf)
        {
            return;
        }


        if (!Is_CanClick)
        {
            return;
        }

        //点击修改
        IsClick = false;

        if (fingerIndex != 0)
            return;

        if (!IsSwitch)
        {
            return;
        }

        NowPos = fingerPos;
        Obj_Anim.transform.localPosition = new Vector3(Obj_Anim.transform.localPosition.x + delta.x, Obj_Anim.transform.localPosition.y, Obj_Anim.transform.localPosition.z);
    }

    /// <summary>
    /// Snaps Obj_Anim one step from Obj_Anim_NowPos and makes the next image the current one. It
    /// also moves the image on the far side by 1800 and loads the following card into the current
    /// slot. Right mirrors Left.
    /// </summary>
    private void TurnLOrR(TurnROrL n_TurnROrL)
    {
        if (n_TurnROrL == TurnROrL.Left)
        {
            // The position is truncated to a whole number before it is applied.
            int tag = (int)(Obj_Anim_NowPos - speed);
            Obj_Anim.transform.localPosition = new Vector3(tag, Obj_Anim.transform.localPosition.y, Obj_Anim.transform.localPosition.z);
            Obj_Anim_NowPos = Obj_Anim.transform.localPosition.x;

            Obj_Taget_Key++;

            if (Obj_Taget_Key > 2)
            {
                Obj_Taget_Key = 0;
            }

            // tag1 is the slot after the new current one; it is the one pushed 1800 to the right.
            int tag1 = Obj_Taget_Key + 1;
            if (tag1 > 2)
            {
                tag1 = 0;
            }

            Obj_Taget[tag1].gameObject.transform.localPosition = new Vector3(Obj_Taget[tag1].gameObject.transform.localPosition.x + 1800.0f, Obj_Taget[tag1].gameObject.transform.localPosition.y, Obj_Taget[tag1].gameObject.transform.localPosition.z);

            NameBySJ.text = script_DBManager.F_GetStrById(CardId[Obj_Taget_Key]);

            ShowPic_Key++;
            // Wraps the counter to a key from 1 to Count. Example with Count 4: ShowPic_Key 5
            // gives 4 % 4 + 1 = 1. For a negative value the branch adds Count first: ShowPic_Key
            // -2 gives (-3 % 4 + 4) % 4 + 1 = 2.
            int _key = (ShowPic_Key - 1) % script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count + 1;
            if (ShowPic_Key - 1 < 0)
            {
               _key = ((ShowPic_Key - 1) % script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count + script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count) % script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count + 1;
            }

            string _cardId = script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[_key].n_CardID;
            string pic = GetPicPathByCardId(int.Parse(_cardId));
            // (tag1 + 2) % 3 equals Obj_Taget_Key, so the picture goes into the slot that just
            // became current. The data index passed is zero-based (_key - 1).
            script_AtlasManager.F_ChangeCardAtlas(Obj_Taget[(tag1 + 2) % 3], pic, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite);
            Obj_Taget[(tag1 + 2) % 3].GetComponent<ZZ_Help_IconButton>().F_SetDataIndex(_key - 1);

            //名称
            NameBySJ.text = script_DBManager.F_GetStrById(script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(long.Parse(_cardId)).name);
        }
        else if (n_TurnROrL == TurnROrL.Right)
        {
            // Same steps as Left with signs reversed: the key goes down modulo 3 and the slot
            // before it moves 1800 to the left.
            int tag = (int)(Obj_Anim_NowPos + speed);
            Obj_Anim.transform.localPosition = new Vector3(tag, Obj_Anim.transform.localPosition.y, Obj_Anim.transform.localPosition.z);
            Obj_Anim_NowPos = Obj_Anim.transform.localPosition.x;

            Obj_Taget_Key--;

            if (Obj_Taget_Key < 0)
            {
                Obj_Taget_Key = 2;
            }


            int tag1 = Obj_Taget_Key - 1;
            if (tag1 < 0)
            {
                tag1 = 2;
            }
            Obj_Taget[tag1].gameObject.transform.localPosition = new Vector3(Obj_Taget[tag1].gameObject.transform.localPosition.x - 1800.0f, Obj_Taget[tag1].gameObject.transform.localPosition.y, Obj_Taget[tag1].gameObject.transform.localPosition.z);

            NameBySJ.text = script_DBManager.F_GetStrById(CardId[Obj_Taget_Key]);

            ShowPic_Key--;
            int _key = (ShowPic_Key - 1) % script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count + 1;
            if (ShowPic_Key - 1 < 0)
            {
                _key = ((ShowPic_Key - 1) % script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count + script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count) % script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count + 1;
            }

            string _cardId = script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[_key].n_CardID;
            string pic = GetPicPathByCardId(int.Parse(_cardId));

            // C# % keeps the sign, so 3 is added when the result is negative. Example:
            // Obj_Taget_Key 1 gives tag1 0, and (0 - 2) % 3 = -2 becomes 1, which is Obj_Taget_Key
            // again.
            int tag2 = (tag1 - 2) % 3;
            if (tag2 < 0)
            {
                tag2 = (tag1 - 2) % 3 + 3;
            }
            script_AtlasManager.F_ChangeCardAtlas(Obj_Taget[tag2], pic, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite);
            Obj_Taget[tag2].GetComponent<ZZ_Help_IconButton>().F_SetDataIndex(_key - 1);

            //名称
            NameBySJ.text = script_DBManager.F_GetStrById(script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(long.Parse(_cardId)).name);
        }
    }

    #region 自动播放

    /// <summary>
    /// Starts a 0.75-second iTween MoveBy of Obj_Anim. The start callback loads the next picture
    /// and the complete callback advances the keys.
    /// </summary>
    private void AutoPlay()
    {
        System.Collections.Hashtable r_hash = new System.Collections.Hashtable();

        r_hash.Add("time", 0.75f);

        if (Application.platform == RuntimePlatform.Android)
        {
           // Scales the move by screen shape on Android. Example at 1920x1080: 1080 * 540 / 1920 /
           // 960 ≈ 0.316, times 12 ≈ 3.8, divisor ≈ 956.2, x ≈ -1.255. On other platforms it is
           // -1200 / 948 ≈ -1.266.
           r_hash.Add("x", n_speed / (960.0f - 12.0f * (Screen.height * (540.0f / Screen.width) / 960.0f)));
        }
        else
        {
           r_hash.Add("x", n_speed / 948.0f);
        }    
        r_hash.Add("oncompletetarget", gameObject);
        r_hash.Add("oncomplete", "AutoPlay_ITween_CallBack");
        r_hash.Add("onstarttarget", gameObject);
        r_hash.Add("onstart", "AutoPlay_ITween_CallBack_Start");

        iTween.MoveBy(Obj_Anim, r_hash);
        // Records the resting x as 600 left of the position at call time, so a later swipe snaps
        // relative to where the tween will end.
        Obj_Anim_NowPos = Obj_Anim.transform.localPosition.x - speed;
    }

    //开始 
    private void AutoPlay_ITween_CallBack_Start()
    {
        // Works out the slot that will become current without changing Obj_Taget_Key;
        // AutoPlay_ITween_CallBack makes that change when the tween ends.
        int tag;

        tag = Obj_Taget_Key;
        tag++;

        if (tag > 2)
        {
            tag = 0;
        }

        int tag1 = tag + 1;
        // tag1 wraps when tag is 2. Once per three auto steps, all positions go back to their
        // start to undo the accumulated 1800 shifts.
        if (tag1 > 2)
        {
            ReSet_OBJPos();

            tag1 = 0;
        }

        //目标图替换成新图
        int showKey = ShowPic_Key;
        // Uses a copy of ShowPic_Key so that only the completion callback advances the real
        // counter. The card loaded is the one after the current one.
        showKey++;
        int _key = (showKey - 1) % script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count + 1;
        if (showKey - 1 < 0)
        {
            _key = ((showKey - 1) % script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count + script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count) % script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count + 1;
        }

        string CardId = script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[_key].n_CardID;
        string pic = GetPicPathByCardId(int.Parse(CardId));
        script_AtlasManager.F_ChangeCardAtlas(Obj_Taget[(tag1 + 2) % 3], pic, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite);

        //名称
        NameBySJ.text = script_DBManager.F_GetStrById(script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(long.Parse(CardId)).name);
        Obj_Taget[(tag1 + 2) % 3].GetComponent<ZZ_Help_IconButton>().F_SetDataIndex(_key - 1);
    }

    //结束位置   
    private void AutoPlay_ITween_CallBack()
    {
        // Commits the step that the start callback previewed: the key goes up modulo 3, the
        // following slot is recycled 1800 to the right, and the picture counter advances.
        Obj_Taget_Key++;

        if (Obj_Taget_Key > 2)
        {
            Obj_Taget_Key = 0;
        }

        int tag1 = Obj_Taget_Key + 1;
        if (tag1 > 2)
        {
            tag1 = 0;
        }

        Obj_Taget[tag1].gameObject.transform.localPosition = new Vector3(Obj_Taget[tag1].gameObject.transform.localPosition.x + 1800.0f, Obj_Taget[tag1].gameObject.transform.localPosition.y, Obj_Taget[tag1].gameObject.transform.localPosition.z);
        ShowPic_Key++;
    }

    #endregion

    /// <summary>
    /// 设置CardId，可上阵
    /// </summary>
    private void SetCardIdByZhengRong()
    {
        // Loads formation keys 1, 2 and 3 into CardId[1], CardId[2] and CardId[0], and returns to
        // key 1 whenever a key is missing. Example with two cards: key 3 is missing, so CardId[0]
        // receives key 1's card again.
        FindDB();

        //清空
        CardId[0] = 0;
        CardId[1] = 0;
        CardId[2] = 0;

        Obj_Taget_Key = 1;
        int Key = 1 ;
        for (int i = 0; i < 3; ++i)
        {
            //保证Key存在
            if (!script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().ContainsKey(Key))
            {
                Key = 1;
            }
 
            Debug.Log("Key = " + Key + "Count = " + script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic().Count);
            FormationNetDataType.FormationCardData _data = script_DBManager.m_FormationDB.F_GetOnFormationCardDataDic()[Key];
            int key2 = i + 1;
            if (key2 == 3)
            {
                key2 = 0;
            }
            CardId[key2] = int.Parse(_data.n_CardID);
            Key++;
        }

        // Obj_Taget_Key is 1 here, so the label shows the card from formation key 1.
        NameBySJ.text = script_DBManager.F_GetStrById(script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(CardId[Obj_Taget_Key]).name);
        for (int i = 0; i < 3; ++i)
        {
            Debug.Log("________XXX:::   " + CardId[i]);
        }

    }


    /// <summary>
    /// //通过正容界面，设置三个图片对应的图片
    /// </summary>
    private void ChangeCardAtlasByZhengRong()
    {
        FindDB();

        string pic = GetPicPathByCardId(CardId[0]);
        script_AtlasManager.F_ChangeCardAtlas(Obj_Taget[0], pic, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite);

        pic = GetPicPathByCardId(CardId[1]);
        script_AtlasManager.F_ChangeCardAtlas(Obj_Taget[1], pic, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite);

        pic = GetPicPathByCardId(CardId[2]);
        script_AtlasManager.F_ChangeCardAtlas(Obj_Taget[2], pic, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite);

        // Data indices 2, 0, 1 match the zero-based formation keys that SetCardIdByZhengRong put
        // into slots 0, 1 and 2.
        GameObject ttmpObj = Obj_Taget[0];
        ttmpObj.GetComponent<ZZ_Help_IconButton>().F_SetDataIndex(2);
        GameObject ttmpObj1 = Obj_Taget[1];
        ttmpObj1.GetComponent<ZZ_Help_IconButton>().F_SetDataIndex(0);
        GameObject ttmpObj2 = Obj_Taget[2];
        ttmpObj2.GetComponent<ZZ_Help_IconButton>().F_SetDataIndex(1);
    }

    /// <summary>
    /// Checks the general, weapon, props and shatter configs in that order and uses the first one
    /// that knows the id. An id none of them knows gets the fixed default picture name.
    /// </summary>
    private string GetPicPathByCardId(int nCardId)
    {
        string _picPath = "JS_0020.png";
        //武将卡
        if (script_DBManager.m_ConfigDB.m_GeneralConfig.F_IsHumanCardId(nCardId))
        {
            _picPath = script_DBManager.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(nCardId).pic;
        }
        //装备卡
        else if (script_DBManager.m_ConfigDB.m_WeaponConfig.F_IsEquCardId(nCardId))
        {
            _picPath = script_DBManager.m_ConfigDB.m_WeaponConfig.F_GetEquInfoById(nCardId).pic;
        }
        //道具卡
        else if (script_DBManager.m_ConfigDB.m_PropsConfig.F_IsPropsId(nCardId))
        {
            _picPath = script_DBManager.m_ConfigDB.m_PropsConfig.F_GetPropsInfoById(nCardId).pic;
        }
        else if (script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_IsShatterId(nCardId))
        {
            _picPath = script_DBManager.m_ConfigDB.m_ShatterConfigDB.F_getShatterById(nCardId).strPicName;
        }

        return _picPath;
    }

    

    /// <summary>
    /// 获取中间图片对应的order
    /// </summary>
    /// <returns></returns>
    public int F_GetObj_Taget_Key()
    {
        // Maps the current slot down by one, with 0 kept at 0: keys 0 and 1 give 0, and key 2
        // gives 1.
        int _key = Obj_Taget_Key - 1;
        if (_key < 0)
            _key = 0;
        return _key;
    }

    /// <summary>
    /// Returns false if the latest finger-down was followed by a drag move.
    /// </summary>
    public bool F_GetIsClick()
    {
        return IsClick;
    }
    
}
