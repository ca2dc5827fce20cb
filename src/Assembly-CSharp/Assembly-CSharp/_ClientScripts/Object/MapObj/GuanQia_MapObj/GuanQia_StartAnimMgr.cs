/*
 * Plays the chapter-intro animation on a level map. It runs a frame animation on the background
 * sprite, shows one numeral group chosen by chapter number, and fades the numerals and the
 * chapter-name label in and out by frame index. F_SetChapterNum is the entry point: it runs Init,
 * which starts the animation with CallBack_AnimFun as its callback, then picks the FontNum group
 * to show and stores it in taget_Obj for the fade-in. Update must keep driving the AnimHandle for
 * frames and callbacks to advance. The delegate given to SetCallFun runs when the fade-out reaches
 * frame 43.
 */
using UnityEngine;

public class GuanQia_StartAnimMgr : MonoBehaviour
{
    /// <summary>
    /// Numeral groups by index: 0 holds OneFont, 1 holds TwoFont, 2 holds ThreeFont, 3 is used only
    /// for chapter 1, and 4 is used for activity-type chapters; Init hides all of them first.
    /// </summary>
    public GameObject[] FontNum;
    public UILabel ChapterName;
    public UISprite[] OneFont;
    public UISprite[] TwoFont;
    public UISprite[] ThreeFont;
    public UISprite Spr_BG;
    public UIAtlas[] n_UIAtlasBG;
    public UISprite[] huodongFont;
    //数据库
    ZhongWen_FontHandle script_ZhongWen_FontHandle;
    //动画控制
    AnimHandle m_AnimHandle;
    GameObject taget_Obj;
    CustomDelegate.AppDelegate m_AppDelegate;
    //字体透明度
    float f_ChapterFont = 0;
    float f_TitleFont = 0;
    //整体透明度
    float f_AllObj = 1;

    void Start()
    {
    }

    void Update()
    {
        m_AnimHandle.F_Update();
    }

    /// <summary>
    /// The offset changes only this local copy of _Num, so F_SetChapterNum still branches on the
    /// unadjusted number while the font handle gets the adjusted one, e.g. 55 in the hero-level
    /// view becomes 5.
    /// </summary>
    void Init(int _Num)
    {
        Debug.Log("GuanQia_StartAnimMgr__>" + _Num);
        //章节id确定 如果是普通闯将关则-50使其可以用同一套资源
        //活动闯将关 －１００使其可以用同一套资源
        #region
        if (FairyMapActivity.getInstance() != null)
        {
            if (FairyMapActivity.getInstance().type == FairyMapActivity.ViewType.HeroLevelMap) { _Num = _Num - 50; }
            else if (FairyMapActivity.getInstance().type == FairyMapActivity.ViewType.ActivityChapters) { _Num = _Num - 100; }
        }
        #endregion
        if (m_AnimHandle == null) { m_AnimHandle = new AnimHandle(); }
        m_AnimHandle.F_SetPlayAnimObj(Spr_BG);
        m_AnimHandle.AnimPlaySpeed = 12;
        foreach (UIAtlas item in n_UIAtlasBG) { m_AnimHandle.F_AddAnimAtlas(item); }
        if (script_ZhongWen_FontHandle == null) { script_ZhongWen_FontHandle = new ZhongWen_FontHandle(); }
        foreach (GameObject item in FontNum) { item.SetActiveRecursively(false); }
        script_ZhongWen_FontHandle.F_Init(_Num);
        // CallBack_AnimFun, named here, drives every alpha change below, keyed on AnimPlayIndex.
        m_AnimHandle.F_StartPlayAnim(true, false, gameObject, "CallBack_AnimFun");
        SetChapterName();
    }

    void SetChapterName()
    {
        // The name comes from the current big-obstacle record, not from the number passed in.
        ChapterName.text = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_ConfigDB.m_StoryObstacleConfigDB.GetCurrBigObstacleInfo().m_name;
    }

    void CallBack_AnimFun()
    {
        ///章节字体显示时间
        SetChapterFont_Alpha();
        ///智闯大关
        SetTitleFont_Alpha();
        ///总obj
        SetAllObj_Alpha();
    }
    void SetChapterFont_Alpha()
    {
        // For frame indices 12 to 17, each callback adds 0.2 to the chosen numeral group's alpha,
        // so six steps take it from 0 past 1.
        if (m_AnimHandle.AnimPlayIndex <= 17 && m_AnimHandle.AnimPlayIndex >= 12)
        {
            f_ChapterFont += 0.2f;
            UISprite[] _UiSptite = taget_Obj.GetComponentsInChildren<UISprite>();
            for (int i = 0; i < _UiSptite.Length; i++)
            { _UiSptite[i].alpha = f_ChapterFont; }
        }
    }
    void SetTitleFont_Alpha()
    {
        // For frame indices 14 to 18, the label gains 0.25 per callback, so five steps take it
        // from 0 to 1.25.
        if (m_AnimHandle.AnimPlayIndex <= 18 && m_AnimHandle.AnimPlayIndex >= 14)
        {
            f_TitleFont += 0.25f;
            ChapterName.alpha = f_TitleFont;
        }
    }
    void SetAllObj_Alpha()
    {
        // From frame 36, every sprite under this object and the label lose 1/7 per step. Frames 36
        // to 42 bring alpha to about zero, and the eighth step, at 43, calls FinshAnim.
        if (m_AnimHandle.AnimPlayIndex >= 36)
        {
            f_AllObj -= 0.14285715f;
            UISprite[] _UiSptite = gameObject.GetComponentsInChildren<UISprite>();
            for (int i = 0; i < _UiSptite.Length; i++)
            { _UiSptite[i].alpha = f_AllObj; }
            ChapterName.alpha = f_AllObj;
            if (m_AnimHandle.AnimPlayIndex == 43) { FinshAnim(); }
        }
    }
    void FinshAnim()
    {
        if (m_AppDelegate != null) { m_AppDelegate(); }
    }

    void SetSpriteNameByStr(UISprite spr, int nNum)
    {
        string tmpStr = string.Empty;
        // Sprite names are two characters for single digits: 3 gives "03", and 10 gives "10".
        if (nNum == 10) { tmpStr = nNum.ToString(); }
        else { tmpStr = "0" + nNum.ToString(); }
        spr.spriteName = tmpStr;
    }

    ///重新设置 数结
    public void F_SetChapterNum(int _Num)
    {
        // Init must run first, because it hides every group and loads the font handle that
        // F_GetBits and F_GetTen read.
        Init(_Num);
        int Bits = 0, Ten = 0;//个位 ,十位
        // _Num becomes zero-based, and the activity checks add 1 back to test the original ID. For
        // example, chapter 21 gives 20, which takes the %10 branch (group 1), and chapter 25 gives
        // 24, which uses group 2.
        _Num = _Num - 1;
        if (DBManager.getInstance().m_ConfigDB.m_StoryObstacleConfigDB.IsActivityStoryObstacleByBigID(_Num + 1))
        {
            Debug.LogError("活动关卡___");
            FontNum[4].SetActiveRecursively(true); taget_Obj = FontNum[4];
        }
        else if (DBManager.getInstance().m_ConfigDB.m_StoryObstacleConfigDB.IscreamStoryObstacleByBigID(_Num + 1))
        {
            FontNum[4].SetActiveRecursively(true);
            huodongFont[0].spriteName = "jing";
            huodongFont[1].spriteName = "yin";
            taget_Obj = FontNum[4];
        }
        else if (_Num == 0)
        {
            FontNum[3].SetActiveRecursively(true);
            taget_Obj = FontNum[3];
        }
        else if (_Num > 0 && _Num <= 10)
        {
            FontNum[0].SetActiveRecursively(true);
            /*个*/
            Bits = script_ZhongWen_FontHandle.F_GetBits();
            SetSpriteNameByStr(OneFont[0], Bits);
            taget_Obj = FontNum[0];
        }
        else if ((_Num > 10 && _Num <= 19) || _Num % 10 == 0)
        {
            FontNum[1].SetActiveRecursively(true);
            /*个*/
            Bits = script_ZhongWen_FontHandle.F_GetBits();
            /*十*/
            Ten = script_ZhongWen_FontHandle.F_GetTen();
            SetSpriteNameByStr(TwoFont[0], Bits);
            SetSpriteNameByStr(TwoFont[1], Ten);
            taget_Obj = FontNum[1];
        }
        else if (_Num > 19 && _Num <= 99)
        {
            FontNum[2].SetActiveRecursively(true);

            /*个*/
            Bits = script_ZhongWen_FontHandle.F_GetBits();
            /*十*/
            Ten = script_ZhongWen_FontHandle.F_GetTen();
            SetSpriteNameByStr(ThreeFont[0], Bits);
            SetSpriteNameByStr(ThreeFont[1], Ten);
            taget_Obj = FontNum[2];
        }
    }
    ///返回值;
    public void SetCallFun(CustomDelegate.AppDelegate _nAppDelegate = null)
    {
        m_AppDelegate = _nAppDelegate;
    }
}
