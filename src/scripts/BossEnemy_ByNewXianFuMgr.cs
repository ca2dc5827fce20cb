/*
 * Runs a boss that the player damages by swiping through it and that strikes back on a timer. A
 * drag scores a hit when the finger enters the boss's rectangle and then leaves it. Each hit
 * subtracts the player's attack, and at zero life the boss drops gold and a box and returns to its
 * ready position. Update counts down a five-second timer; when it expires, the boss plays its
 * attack animation, lowers the player's defense by m_Atk and breaks glass. Start finds the
 * managers and Init records the ready position and drag offsets; F_InitMonst must follow to set
 * stats and image.
 */
using UnityEngine;
using static GameSoundManager;

//------------BOSS管理器
public class BossEnemy_ByNewXianFuMgr : MonoBehaviour
{
    public int m_life;                                      // 血
    public int m_Atk;                                       // 攻
    public int m_HpMax;                                     // 满血值
    public int m_CardId;                                   // 怪兽自己的类型
    private Vector3 ReadyPos = new Vector3();               // 待命位置
    private float Path_Speed;                               // 路线物体的速度
    private EM_FightEff m_FightType;                        // 战斗类型

    public GameObject enemy;
    public GuqnQia_AnimMgr Script_GuqnQia_AnimMgr;

    private Vector2 m_StP;
    private Vector2 m_EnP;
    private Rect ItemRect;
    private float mIwith;
    private float mIheight;
    private bool b_HitSignPointIn;
    private bool b_HitSignPointOut;

    private Transform[] Path_Trans;                         // 移动的路径


    private float Boss_Attack_NeedTime;                     // BOSS 攻击需要的时间
    private MonstPath_PointMgr Script_MonstPath_PointMgr;
    private GoldListMgr Script_GoldListMgr;
    private BoxListMgr Script_BoxListMgr;
    private AtlasManager script_AtlasManager;
    private New_PlayerInfo_Mgr Script_New_PlayerInfo_Mgr;
    private Break_GlassMgr Script_Break_GlassMgr;

    private DBManager m_DBMgr;
    private New_PlayerInfo_Mgr.PlayerInfo m_PlayerInfo;
    void OnEnable()
    {
        FingerGestures.OnDragMove += HandleOnDragMove;
    }

    void OnDisable()
    {
        FingerGestures.OnDragMove -= HandleOnDragMove;
    }
    //-----------按住拖动临听
    void HandleOnDragMove(Vector2 fingerPos, Vector2 delta)
    {
        // The rectangle starts at the boss's local position and is half the enemy's x scale wide
        // and its full y scale high.
        ItemRect = new Rect(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y,
                            enemy.transform.localScale.x * 0.5f,
                            enemy.transform.localScale.y);
        // Shifts the screen position by the offsets from Init so it can be compared with local
        // positions.
        float newX = fingerPos.x - mIwith;
        float newY = fingerPos.y - mIheight;
        fingerPos.Set(newX, newY);
        if (ItemRect.Contains(fingerPos))
        {
            // Entering sets In, the first move outside sets Out, and the next move outside with
            // both set applies damage and clears them. One pass through the boss therefore scores
            // one hit.
            if (b_HitSignPointIn == false && b_HitSignPointOut == false)
            {
                b_HitSignPointIn = true;
            }

        }
        else
        {
            if (b_HitSignPointIn && b_HitSignPointOut == false)
            {
                b_HitSignPointOut = true;
            }
            else if (b_HitSignPointIn && b_HitSignPointOut && m_life > 0)
            {
                // Example: 500 life against an attack of 120 takes five hits, with life reaching
                // -100 on the fifth.
                m_life -= m_PlayerInfo.Attact;
                b_HitSignPointIn = false;
                b_HitSignPointOut = false;
                if (m_life <= 0)
                {
                    Script_GoldListMgr.F_SetDropItem_Gold_Pos(
                        this.gameObject.transform.localPosition);
                    Script_BoxListMgr.F_SetDropItem_Box_Pos_ByRandom(
                        this.gameObject.transform.localPosition);
                    // F_ReSet_Type sets life to 1, so the zero set after it is what stops further
                    // hits and counter-attacks.
                    this.gameObject.transform.localPosition = ReadyPos;
                    F_ReSet_Type();
                    m_life = 0;
                }
            }

        }
    }

    void Start()
    {
        Script_MonstPath_PointMgr = GameObject.Find("MonstPath_Point").GetComponent<MonstPath_PointMgr>();
        Script_GoldListMgr = GameObject.Find("GoldList").GetComponent<GoldListMgr>();
        Script_BoxListMgr = GameObject.Find("BoxList").GetComponent<BoxListMgr>();
        Script_New_PlayerInfo_Mgr = GameObject.Find("02GameMgr").GetComponent<New_PlayerInfo_Mgr>();
        Script_Break_GlassMgr = GameObject.Find("Break_Glass").GetComponent<Break_GlassMgr>();
        script_AtlasManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<AtlasManager>();
        if (m_DBMgr == null)
        {
            m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        Init();
    }

    void Update()
    {
        // The timer runs only while it is positive and the boss is alive. F_InitMonst starts it at
        // 5 seconds and each expiry restarts it at 5.
        if (Boss_Attack_NeedTime > 0 && m_life > 0)
        {
            Boss_Attack_NeedTime -= Time.deltaTime;
            if (Boss_Attack_NeedTime < 0)
            {
                Boss_Attack_NeedTime = 5;
                Script_GuqnQia_AnimMgr.GetComponent<UISprite>().enabled = true;
                Script_GuqnQia_AnimMgr.Play();
                MonsterAttack_Succ();

            }
        }
    }

    private void Init()
    {
        m_PlayerInfo = Script_New_PlayerInfo_Mgr.F_getPlayerInfo();
        Script_GuqnQia_AnimMgr.GetComponent<UISprite>().enabled = false;
        ReadyPos.Set(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);

        ItemRect = new Rect(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y,
                            enemy.transform.localScale.x * 0.5f,
                            enemy.transform.localScale.y);

        float with = ItemRect.width;
        float height = ItemRect.height;

        // Example: an 800x480 screen with a 100 by 200 rectangle gives offsets of 350 and 140.
        mIwith = Screen.width / 2 - with * 0.5f;
        mIheight = Screen.height / 2 - height * 0.5f;
    }
    public void F_InitMonst(int _Atk, int _Def, int _CId, float _MoveSpeed)
    {
        m_Atk = _Atk;
        // _Def becomes the maximum life.
        m_HpMax = _Def;
        m_CardId = _CId;
        Path_Speed = _MoveSpeed;

        GeneralConfigDB.generalBase tmp_Sql = m_DBMgr.m_ConfigDB.m_GeneralConfig.F_GetCardInfoById(_CId);

        script_AtlasManager.F_ChangeCardAtlas(enemy.gameObject, tmp_Sql.pic,
                AtlasManager.ImageType.Monster, AtlasManager.SpriteType.FilledSprite);

        m_life = m_HpMax;
        Boss_Attack_NeedTime = 5f;
    }
    //--------------重置现类型信息
    public void F_ReSet_Type()
    {
        iTween.Stop(this.gameObject);
        this.gameObject.transform.localPosition = ReadyPos;
        // Life 1 keeps the boss hittable after a reset; the kill path then overwrites it with 0.
        m_life = 1;
    }

    //----------移动路径
    public void F_RunPath()
    {
        this.gameObject.transform.localPosition =
            new Vector3(Path_Trans[0].localPosition.x,Path_Trans[0].localPosition.y, this.gameObject.transform.localPosition.z);
        // Moves along Path_Trans at Path_Speed with linear easing and repeats the path until
        // F_ReSet_Type stops iTween.
        iTween.MoveTo(this.gameObject, iTween.Hash("speed", Path_Speed, "path", Path_Trans,
            "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
    }


    private void MonsterAttack_Succ()
    {
        Script_New_PlayerInfo_Mgr.F_Minus_PlayerInfo_Defense(m_Atk);
        Script_Break_GlassMgr.F_CreateGlass();
    }

}
