/*
 * Drives a pickup that wanders between random local points and removes itself five seconds after
 * F_init. F_init has to come before the first Update, since it fills in the rectangle, the
 * offsets, the first target and the expiry time. A press on the item, or a drag that passes in and
 * back out, destroys it and calls AddDefenseToPlayer on the manager supplied through
 * SetTop_UI_Mgr.
 */
using UnityEngine;

public class RestoreDefensePre : XianFuItemBasicPre
{
    public UISprite GoodsPic;
    private int m_seat;
    private Rect ItemRect;
    private bool b_HitSignPointIn = false;
    private bool b_HitSignPointOut = false;

    private DBManager script_DBManager;
    private GameSoundManager script_GameSoundManager;

    Vector3 n_NextPoint;
    Vector3 n_DirMove;
    float n_LastTimes;
    Top_UI_Mgr n_Top_UI_Mgr;
    float mIwith;
    float mIheight;

    public override void F_init(int nSeat)//初始化所有信息
    {
        m_seat = nSeat;
        GoodsPic = GetComponent<UISprite>();
        // Hit area in local space: its corner sits at the item's position, width is half the x
        // scale, and height is the whole y scale.
        ItemRect = new Rect(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, GoodsPic.transform.localScale.x / 2, GoodsPic.transform.localScale.y);
        float IRectWigth = ItemRect.width;//10
        float IRectHeight = ItemRect.height;//20
        // Precomputed so F_CheckIsHitByMove can turn a screen point into local space with one
        // subtraction; F_CheckIsHitByDown does the same sum inline.
        mIwith = Screen.width / 2 - IRectWigth / 2;
        mIheight = Screen.height / 2 - IRectHeight / 2;

        // Integer Random.Range excludes the upper bound, so targets fall in x -270 to 269 and y
        // -350 to 379, at z -5.
        n_NextPoint = new Vector3(UnityEngine.Random.Range(-270, 270), UnityEngine.Random.Range(-350, 380), -5);
        n_DirMove = (n_NextPoint - transform.localPosition).normalized * 5;

        n_LastTimes = Time.timeSinceLevelLoad;
        n_LastTimes += 5;
    }//初始化所有信息
    public override void F_KillDeadMonst(int _addMp = 0)//怪死亡
    { }//怪死亡
    public override void F_MonstIsDead(DropType _type = DropType.None)//怪死亡
    { }//怪死亡

    public override bool F_CheckIsHitByDown(Vector2 vec_Point)
    {
        FindDB();
        float IRectWigth = ItemRect.width;//10
        float IRectHeight = ItemRect.height;//20
        float Vpx = vec_Point.x - Screen.width / 2 + IRectWigth / 2;//全屏810
        float Vpy = vec_Point.y - Screen.height / 2 + IRectHeight / 2;//全屏483

        vec_Point.Set(Vpx, Vpy);
        ItemRect.x = transform.localPosition.x;
        ItemRect.y = transform.localPosition.y;
        if (ItemRect.Contains(vec_Point))
        {
            AddDefenseToPlayer();
        }
        return true;
    }//检测摁下时有没有点中它

    /// <summary>
    /// Three-step drag check: the first inside test sets the in flag, the first outside test after
    /// it sets the out flag, and any outside test after that grants the prop.
    /// </summary>
    public override bool F_CheckIsHitByMove(Vector2 vec_Point)
    {
        FindDB();
        //点击时点的就是这，点击是中间点在左边是正的
        float Vpx = vec_Point.x - mIwith;
        float Vpy = vec_Point.y - mIheight;

        vec_Point.Set(Vpx, Vpy);
        ItemRect.x = transform.localPosition.x;
        ItemRect.y = transform.localPosition.y;
        if (ItemRect.Contains(vec_Point))//如果该对象碰到物件
        {
            if (!(b_HitSignPointIn || b_HitSignPointOut))
            {
                b_HitSignPointIn = true;
            }
        }
        else
        {
            if (b_HitSignPointIn && !b_HitSignPointOut)
            {
                b_HitSignPointOut = true;
            }
            else
            {
                if (b_HitSignPointIn && b_HitSignPointOut)
                {
                    AddDefenseToPlayer();
                }
            }
        }
        return true;
    }//检测拖动时有没有点中它

    void Start()//初始化另一部分信息
    {
        FindDB();
    }

    void Update()
    {
        if (n_LastTimes < Time.timeSinceLevelLoad)
        {
            Destroy(gameObject);
            return;
        }
        // Because one 5-unit step is shorter than the roughly 5.5-unit threshold, the item cannot
        // skip over its target and always snaps onto it before choosing a new one.
        if ((transform.localPosition - n_NextPoint).sqrMagnitude < 30)
        {
            transform.localPosition = n_NextPoint;
            n_NextPoint = new Vector3(UnityEngine.Random.Range(-270, 270), UnityEngine.Random.Range(-350, 380), -5);
            n_DirMove = (n_NextPoint - transform.localPosition).normalized * 5;
        }
        transform.localPosition += n_DirMove;
    }//更新一部分信息

    void FindDB()
    {
        if (script_DBManager == null)
        {
            script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        if (script_GameSoundManager == null)
        {
            script_GameSoundManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
        }
    }

    public void AddDefenseToPlayer()
    {
        // The object is only removed at the end of the frame, so the manager call still executes;
        // it fails if SetTop_UI_Mgr was never called.
        Destroy(gameObject);
        n_Top_UI_Mgr.AddDefenseToPlayer();
    }

    public void SetTop_UI_Mgr(Top_UI_Mgr _Top_UI_Mgr = null)
    {
        n_Top_UI_Mgr = _Top_UI_Mgr;
    }
}
