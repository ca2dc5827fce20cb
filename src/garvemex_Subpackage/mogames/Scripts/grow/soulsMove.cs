/*
 * The script moves Ball along three scene waypoints and then to a fixed end point, chaining four
 * iTween moves through their oncomplete callbacks. When the last move completes, it reports hpMax
 * to DelegateMgr as gold or experience, depending on m_fontType. It then deactivates the whole
 * object and puts Ball back at the position recorded in Start, so the object can be reused. F_init
 * must be called to start each run, and Start must already have recorded the start position.
 */
using UnityEngine;
/// <summary>
/// 小球飞入经验效果
/// </summary>
public class soulsMove : MonoBehaviour
{
    //策划就给了这三个坐标现在小球位置也没生产
    public GameObject postion_1;       
    public GameObject postion_2;     
    public GameObject postion_3;      
    Vector3 vector_Start;               //起始点
    Vector3 vector_1;                   //走的曲线
    Vector3 vector_2;                   //走的曲线
    Vector3 vector_3;                   //走的曲线
    Vector3 vector_End;                 //终点坐标
    public GameObject Ball;              // 走的动画的小图片
    public GameObject Add_GoldAndExp_Font_obj;   // 那个字体预制体
    private GameObject GoldAndExpList;

    /// <summary>
    /// iTween's "speed" option makes each leg's duration depend on its length, so longer legs take
    /// longer.
    /// </summary>
    float f_Speed = 1f;          //小球移动速度

    bool b_IsAddGoldAndExp = true;   //是否播放完动画加经验
    private Vector3 m_Startpos;
    public enum fontType
    { 
        none,
        gold,
        exp
    }
    /// <summary>
    /// hpMax holds the amount sent with the Add_GoldNum or Add_ExpNum event when the flight ends.
    /// </summary>
    private int hpMax;
    public fontType m_fontType = fontType.none;
    private DelegateMgr m_DelegateMgr;


    void Start()
    {
        Find();
        m_Startpos = Ball.transform.position;
    }
    void OnDestroy()
    {
    }

           /// <summary>
           /// 播放动画的初始化
           /// </summary>
           /// <param name="vec_Start">开始点位置</param>
           /// <param name="n_HpMax">播放完动画时增加的金币或经验</param>
    public void F_init(Vector2 vec_Start,int n_HpMax)
    {
        hpMax = n_HpMax;
        float  nX= vec_Start.x - Screen.width / 2;
        float nY = vec_Start.y - Screen.height / 2;
        // The passed coordinates are applied as the local position of this object. The waypoints
        // are read as world positions when the call is made, so they follow wherever those scene
        // objects are at that moment.
        gameObject.transform.localPosition  = new Vector3(vec_Start .x , vec_Start .y ,0);
        vector_1 = postion_1.transform.position;
        vector_2 = postion_2.transform.position;
        vector_3 = postion_3.transform.position;
        // The end point is a fixed world position, not taken from a scene object.
        vector_End = new Vector3(0.5f,0.8f, 0);
        iTween.MoveTo(Ball,iTween.Hash(
        "position",vector_1, 
        "easetype", iTween.EaseType.linear,
        "oncompletetarget", gameObject, 
        "oncomplete", "F_TurnFinish1",
        "speed", f_Speed));
    }
    /// <summary>
    /// Each finish handler starts the next leg and names the next handler. The order is waypoint 1,
    /// then 2, then 3, then the end point, then F_Destroy.
    /// </summary>
    public void F_TurnFinish1()
    {

        iTween.MoveTo(Ball, iTween.Hash(
       "position", vector_2,
       "easetype", iTween.EaseType.linear,
       "oncompletetarget", gameObject,
       "oncomplete", "F_TurnFinish2",
       "speed", f_Speed));
    }
    public void F_TurnFinish2()
    {
        iTween.MoveTo(Ball, iTween.Hash(
       "position", vector_3,
       "easetype", iTween.EaseType.linear,
       "oncompletetarget", gameObject,
       "oncomplete", "F_TurnFinish3",
       "speed", f_Speed));
    }
    public void F_TurnFinish3()
    {
        iTween.MoveTo (Ball, iTween.Hash( 
        "position", vector_End, 
        "easetype", iTween.EaseType.linear, 
        "oncompletetarget", gameObject, 
        "oncomplete", "F_Destroy",
        "speed", f_Speed));
    }
    public void F_Destroy()
    {
        // Find is called again here so the event manager is resolved even if Start has not run
        // yet.
        Find();

        if (b_IsAddGoldAndExp)
        {
            // With fontType.none, no event is sent and the object is only deactivated.
            if (m_fontType == fontType.gold)
            {
                m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.Add_GoldNum, hpMax); 
            }
            else if (m_fontType == fontType.exp)
            {
                m_DelegateMgr.F_DelegateEM(EM_GAMEEVENT.Add_ExpNum, hpMax);
            }
            gameObject.SetActiveRecursively(false);

        }
        else
        {
            gameObject.SetActiveRecursively(false);

        }
        // The ball is reset after deactivation so the next F_init starts it from the original
        // spot.
        Ball.transform.position = m_Startpos;
    }

    void Find()
    {
        // The tag lookup is cached after the first success. If no object has the "NetManager" tag,
        // it throws.
        if (m_DelegateMgr == null)
        {
            m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
        }
    }
}
