/*
 * Plays a staged reveal of a background animation, a caption sprite and four star sprites. Init
 * hides every element, requests the caption at once, and starts a repeating 100 ms
 * System.Timers.Timer. The timer's callback raises per-element switch flags at set elapsed times.
 * Update polls each flag: a 1 means start now, and it is set to 2 before the element is shown and
 * its tweens begin, so each element starts once. OnDestroy disables the timer.
 */
using UnityEngine;
using System.Timers;
using System.Threading;


public class GQAnim_GuoGuanWangChengMgr : MonoBehaviour {

    public GuanQiaBG_AnimHandle BgAnim;
    public GuanQiaStar_Anim L_Blue_Star;
    public GuanQiaStar_Anim L_Yellow_Star;
    public GuanQiaFont_Anim Font_GGWC;
    public GuanQiaStar_Anim R_Red_Star;
    public GuanQiaStar_Anim R_Yellow_Star;

    /// <summary>
    /// Elapsed fires on a thread-pool thread, so AddTime only sets switch fields and leaves every
    /// Unity call to Update.
    /// </summary>
    private System.Timers.Timer m_TimeControler;
    /// <summary>
    /// Seconds since the timer started, advanced by 0.1 on each tick.
    /// </summary>
    private float timeCount = 0.0f;

	// Use this for initialization
	void Start () {
        Init();
	}
	
    /// <summary>
    /// Each switch is 0 while idle, 1 once requested by Init or the timer, and 2 after Update has
    /// started that element.
    /// </summary>
    private int BgAnim_Switch = 0;
    private int L_Blue_Star_Switch = 0;
    private int L_Yellow_Star_Switch = 0;
    private int Font_GGWC_Switch = 0;
    private int R_Red_Star_Switch = 0;
    private int R_Yellow_Star_Switch = 0;

	// Update is called once per frame
    void Update()
    {
        if (BgAnim_Switch == 1)
        {
            BgAnim_Switch = 2;
            BgAnim.F_SetTagetSprjEnable(true);
            BgAnim.F_PlayAnim();
        }

        if (L_Blue_Star_Switch == 1)
        {
            L_Blue_Star_Switch = 2;
            L_Blue_Star.GetComponent<UISprite>().enabled = true;
            L_Blue_Star.F_ChangeStar_MoveTo();
            L_Blue_Star.F_ChangeStar_ScaleTo();
        }

        if (L_Yellow_Star_Switch == 1)
        {
            L_Yellow_Star_Switch = 2;
            L_Yellow_Star.GetComponent<UISprite>().enabled = true;
            L_Yellow_Star.F_ChangeStar_MoveTo();
            L_Yellow_Star.F_ChangeStar_ScaleTo();
        }

        if (Font_GGWC_Switch == 1)
        {
            Font_GGWC_Switch = 2;
            Font_GGWC.GetComponent<UISprite>().enabled = true;
            Font_GGWC.F_Change_ScaleTo();
            Font_GGWC.F_Change_FadeTo();
        }

        if (R_Red_Star_Switch == 1)
        {
            R_Red_Star_Switch = 2;
            R_Red_Star.GetComponent<UISprite>().enabled = true;
            R_Red_Star.F_ChangeStar_MoveTo();
            R_Red_Star.F_ChangeStar_ScaleTo();
        }

        if (R_Yellow_Star_Switch == 1)
        {
            R_Yellow_Star_Switch = 2;
            R_Yellow_Star.GetComponent<UISprite>().enabled = true;
            R_Yellow_Star.F_ChangeStar_MoveTo();
            R_Yellow_Star.F_ChangeStar_ScaleTo();
        }
    }

    void OnDestroy()
    {
        if (m_TimeControler != null)
        {
            m_TimeControler.Enabled = false;
        }
    }

    private void Init()
    {
        // Every element starts hidden and is shown only when Update handles its switch.
        BgAnim.F_SetTagetSprjEnable(false);
        L_Blue_Star.GetComponent<UISprite>().enabled = false;
        L_Yellow_Star.GetComponent<UISprite>().enabled = false;
        Font_GGWC.GetComponent<UISprite>().enabled = false;
        R_Red_Star.GetComponent<UISprite>().enabled = false;
        R_Yellow_Star.GetComponent<UISprite>().enabled = false;

        // The null check keeps a repeated Init from attaching a second timer.
        if (m_TimeControler == null)
        {
            m_TimeControler = new System.Timers.Timer(100d);
            m_TimeControler.Elapsed += new System.Timers.ElapsedEventHandler(AddTime);
            m_TimeControler.AutoReset = true;
            m_TimeControler.Enabled = true;
        }

        // The caption has no delay, so it is requested before the first tick.
        Font_GGWC_Switch = 1;
    }

    private void AddTime(object source, System.Timers.ElapsedEventArgs e)
    {
        timeCount += 0.1f;
        // Schedule: at 0.1 s the left yellow star and the background start, at 0.3 s the left blue
        // and right red stars, and at 0.5 s the right yellow star. Once timeCount passes 0.5, no
        // branch matches.
        if (timeCount == 0.1f)
        {
            L_Yellow_Star_Switch = 1;
            BgAnim_Switch = 1;
        }
        else if (timeCount == 0.3f)
        {
            L_Blue_Star_Switch = 1;
            R_Red_Star_Switch = 1;
        }
        else if (timeCount == 0.5f)
        {
            R_Yellow_Star_Switch = 1;
        }    
        
        return;
    }
}
