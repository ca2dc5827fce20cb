/*
 * Plays a frame-by-frame sprite animation on one UISprite by stepping through the sprite names of
 * one or more added atlases as if they were a single sequence. Atlases are added first, a target
 * sprite is set, then F_StartPlayAnim begins playback and the caller must call F_Update every
 * frame to advance it. A global frame index is mapped back to an atlas and a position within it by
 * countNowUseAtlas. The class also offers helpers that show or hide a button and adjust a sprite's
 * position, scale and colour.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimHandle {
    private UISprite m_PlaySprite;
    private int m_FPS = 30;
    /// <summary>
    /// Global frame position counted across all atlases in the order they were added.
    /// </summary>
    private int m_AnimIndex = 0;
    /// <summary>
    /// Position within the atlas chosen by countNowUseAtlas; it is only valid right after that
    /// call.
    /// </summary>
    private int m_loaclAtlasIndex = 0;
    /// <summary>
    /// Total number of sprite names in all atlases, used as the end of one play-through.
    /// </summary>
    private int m_allAnimCount = 0;
    private string m_funName = string.Empty;
    private float m_Delta = 0.0f;
    private float m_AnimTime =0.0f;
    private bool  m_isPlaying = false;
    private bool  m_isLoop = false;
    private bool  m_isPause = false;
    private GameObject m_tagObj;
    private List<UIAtlas> m_allAtlas = new List<UIAtlas>();
    /// <summary>
    /// Keyed by the atlas's position in m_allAtlas, so both collections share an index.
    /// </summary>
    private Dictionary<int, List<string>> m_AnimPlayImg = new Dictionary<int, List<string>>();
    public AnimHandle(){
        // At 24 frames per second each frame lasts 1/24 ≈ 0.0417 s.
        AnimPlaySpeed = 24;
    }
    public int AnimPlaySpeed
    {
        get{
            return m_FPS;
        }
        set{
            m_FPS = value;
            // A value of 0 divides by zero, giving an infinite frame time, so playback would never
            // advance.
            m_AnimTime = 1.0f/m_FPS;
        }
    }
    public int AnimPlayIndex
    {
        get{
            return m_AnimIndex;
        }
        set{
            if(value > m_allAnimCount){
                m_AnimIndex = 0;
            }else{           
                m_AnimIndex = value;
            }
        }
    }
    //此函数用于再需要的方法里添加调用，完成动画对象的更新，不需要用帧函数update的原因是因为一些特殊原因导致我们动画是在场景初加载
    //时就在播放。需要配合其他接口使用
    public void F_Update()
    {
        if(m_isPlaying)
        {
            // Leftover time is carried over, so at 24 fps a 0.1 s call advances one frame and
            // keeps about 0.058 s, letting the next call advance again; only one frame is stepped
            // per call.
            m_Delta += Time.deltaTime;
            if(m_Delta >= m_AnimTime)
            {
                m_AnimIndex++;
                m_Delta -= m_AnimTime;
                // At the end of the sequence this either wraps to the first frame or stops
                // playback, and in both cases the first frame of the first atlas is shown.
                int useAtlasIndex = countNowUseAtlas();
                if(null != m_PlaySprite)
                {
                    m_PlaySprite.atlas = m_allAtlas[useAtlasIndex];
                    m_PlaySprite.spriteName = m_AnimPlayImg[useAtlasIndex][m_loaclAtlasIndex];
                }
                                
                //每次切换图片后通知回调对象执行指定的方法
                if(null != m_tagObj)
                    m_tagObj.SendMessage(m_funName);                
            }
        }
    }
    /**
     * playFromHead:是否从动画头开始执行动画，需传入布尔类型的值
     * isLoop      ：是否循环播放动画，需传入布尔类型的值
     * callObj     ：动画每次切换图片时需要调用的对象
     * callFun     ：动画每次切换图片时需要调用的方法的方法名
     */
    public void F_StartPlayAnim(bool playFromHead = true,bool isLoop = false, GameObject callObj = null, string callFun = "")
    {        
        m_isLoop = isLoop;
        if(playFromHead)
            m_AnimIndex = 0;
        // Passing no callObj keeps any callback set by an earlier call.
        if(null != callObj)
        {
            m_tagObj = callObj;
            m_funName = callFun;
        }
        m_isPlaying = true;
        m_Delta = 0.0f;
        // The current frame is shown at once instead of waiting one frame interval.
        if(m_allAtlas.Count > 0 && null != m_PlaySprite)
        {
            int useAtlasIndex = countNowUseAtlas();
            m_PlaySprite.atlas = m_allAtlas[useAtlasIndex];
            m_PlaySprite.spriteName = m_AnimPlayImg[useAtlasIndex][m_loaclAtlasIndex];
        }
    }
    public void F_StopPlayAnim()
    {
        m_isPlaying = false;
        m_Delta = 0.0f;
    }
    /// <summary>
    /// Unlike stopping, pausing keeps the accumulated time so resuming continues mid-frame.
    /// </summary>
    public void F_PauseAnim()
    {
        m_isPause = true;
        m_isPlaying = false;
    }
    public void F_PlayAnim()
    {
        // Resuming keeps the frame index and shows nothing until the next F_Update step.
        m_isPause = false;
        m_isPlaying = true;
    }
    public bool F_IsPause()
    {
        return m_isPause;
    }
    ///返回值：bool 判断此时的动画对象是否处于播放状态
    public bool F_IsPlaying()
    {
        return m_isPlaying;
    }
    //返回值bool：判断图集是否添加成功
    public bool F_AddAnimAtlas(UIAtlas AnimAtlas)
    {
        if(null != AnimAtlas)
        {
            List<UIAtlas.Sprite> ImgDataList = AnimAtlas.spriteList;
            int keyIndex = m_allAtlas.Count;
            m_allAtlas.Add(AnimAtlas);
            m_AnimPlayImg.Add(keyIndex,new List<string>());
            for(int i = 0; i < ImgDataList.Count;i++){
                UIAtlas.Sprite ImgData = ImgDataList[i];
                m_AnimPlayImg[keyIndex].Add(ImgData.name);
            }
            // Frames are ordered by name with the default string comparison, so "run10" comes
            // before "run2".
            m_AnimPlayImg[keyIndex].Sort();
            m_allAnimCount = m_allAnimCount + ImgDataList.Count;
            return true;
        }
        return false;
    }
    public void F_SetPlayAnimObj(UISprite obj)
    {
        m_PlaySprite = obj;
    }
    //根据动画执行的总进程数动态计算当前使用的图集
    private int countNowUseAtlas()
    {
        // Walks the entries subtracting each atlas's size: with 10 and then 5 names, index 12
        // skips the first (12→2) and returns the second atlas's key with local index 2.
        if(m_AnimIndex < m_allAnimCount)
        {
            int nowIndex = m_AnimIndex;
            foreach (KeyValuePair<int, List<string>> item in m_AnimPlayImg)
            {
                if(item.Value.Count > nowIndex)
                {
                    m_loaclAtlasIndex = nowIndex;
                    return item.Key;
                }else{
                    nowIndex -= item.Value.Count;
                }                
            }
        }
        else if(m_isLoop)
        {
            // Past the last frame, a looping animation restarts at index 0 and shows the first
            // frame.
            m_AnimIndex = 0;
        }else{
            F_StopPlayAnim();                                           
        }             
        m_loaclAtlasIndex = 0;
        return 0;
    }
    public void F_ControlBtnHide(GameObject BtnObj,bool  isShow)
    {
        if(BtnObj != null)
        {
            BtnObj.GetComponent<BoxCollider>().enabled = (isShow);//按钮碰撞启用或禁用
            // GetComponentsInChildren includes components on BtnObj itself, not only its children.
            UISprite[] BtnSprites = BtnObj.GetComponentsInChildren<UISprite>();
            for(int i = 0; i < BtnSprites.Length;i++)
            {
                BtnSprites[i].enabled = isShow;//显示或隐藏Btn
            }
            UILabel[] BtnLabels = BtnObj.GetComponentsInChildren<UILabel>();
            for(int j = 0; j < BtnLabels.Length;j++)
            {
                BtnLabels[j].enabled = isShow;
            }
        }
    }
    /**
     * AlphaPoint:图片的透明值 0：透明，1不透明
     * ImgSpr:需要改变的图片的引用
     * scanfXPoint:放大图片的比例
     * scanfYPoint:放大图片的比例
    **/
    public void F_SetImgShake(UISprite ImgSpr,float scanfXPoint,float scanfYPoint ,float AlphaPoint)
    {
        // Alpha is clamped to 0..1, while the scale factors multiply the current scale, so
        // repeated calls compound.
        if(AlphaPoint > 1)
            AlphaPoint = 1;
        if(AlphaPoint < 0)
            AlphaPoint = 0;
        ImgSpr.color = new Color(ImgSpr.color.r,ImgSpr.color.g,ImgSpr.color.b,AlphaPoint);
        float scaleX = ImgSpr.transform.localScale.x * scanfXPoint;
        float scaleY = ImgSpr.transform.localScale.y * scanfYPoint;
        ImgSpr.transform.localScale = new Vector3(scaleX,scaleY, ImgSpr.transform.localScale.z);
    }
    /**
    * nImgSpr     :需要改变的图片的引用
    * nPosX       :设定图片的X坐标
    * nPosY       :设定图片的Y坐标
    * nPosZ       :设定图片的Z坐标
    * nScanfXPoint:设定图片的X缩放值
    * nScanfYPoint:设定图片的Y缩放值
    * nR         :设定图片的红色值
    * nG         :设定图片的绿色值
    * nB         :设定图片的蓝色值
    * nA         :设定图片的透明度
    **/
    public void F_SetImgMove(UISprite nImgSpr, float nPosX, float nPosY, float nPosZ, float nScanfXPoint = -1,float nScanfYPoint = -1,
                             float nR = -1,float nG = -1,float nB = -1,float nA = -1)
    {
        if(null != nImgSpr)
        {
            nImgSpr.transform.localPosition = new Vector3(nPosX, nPosY, nPosZ);
            // Any value above -1 is applied; the default -1 keeps the current value, so passing nA
            // = 0 makes the sprite fully transparent.
            float scaleX = nScanfXPoint > -1 ? nScanfXPoint : nImgSpr.transform.localScale.x;
            float scaleY = nScanfYPoint > -1 ? nScanfYPoint : nImgSpr.transform.localScale.y;
            nImgSpr.transform.localScale = new Vector3(scaleX,scaleY, nImgSpr.transform.localScale.z);
            float colR = nR > -1 ? nR : nImgSpr.color.r;
            float colG = nG > -1 ? nG : nImgSpr.color.g;
            float colB = nB > -1 ? nB : nImgSpr.color.b;
            float colA = nA > -1 ? nA : nImgSpr.color.a;
            nImgSpr.color = new Color(colR,colG,colB,colA);
        }
    }
    /***
     * 此函数主要是用于重置播放对象内部数据，节约播放功能的可复用性
    ***/
    public void F_ReSet()
    {
        // Does nothing while playing, so stop or pause first; the target sprite, loop flag and
        // speed are kept.
        if(!m_isPlaying){
            m_Delta = 0.0f;
            m_AnimPlayImg.Clear();
            m_allAnimCount = 0;
            m_AnimIndex = 0;
            m_allAtlas.Clear();
            m_loaclAtlasIndex = 0;
            m_tagObj = null;
            m_funName = string.Empty;
        }
    }
}
