/*
 * Drives the tutorial treasure box. A tap or a swipe through the box starts its opening animation.
 * At frame 11 the Guan sprite is tweened away, and when the tween ends F_TurnFinish plays a second
 * animation and sends the open-box request; at that animation's frame 4 the guide moves to step
 * Ten. Two AnimHandle instances carry the animations, are ticked from Update, and get their frame
 * callbacks by method name.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class BeginnerGuide_NewItemBox : XianFuItemBasicPre
{
    public GameObject Pre_OpenPlayerBox;
    public GameObject Guan;
    public UISprite BoxPic;
    public UIAtlas[] BoxAnimRes;
    private DBManager script_DBManager;
    private GameSoundManager script_GameSoundManager;
    private Rect ItemRect;
    private bool b_HitSignPointIn;
    private bool b_HitSignPointOut;
    private bool Is_Open;
    private CustomDelegate.AppDelegate n_AppDelegate;
    private bool Is_Death;
    private int m_AnimPlaySpeed = 6;
    private AnimHandle m_playAnimHandle = new AnimHandle();
    private float m_GuanSpeed = 1.5f;
    /// <summary>
    /// Tween target for Guan. stepAnim divides it by 948, giving about (0.633, -0.949, -0.105).
    /// </summary>
    private Vector3 pos_Ver3 = new Vector3(600f, -900f, -100f);
    private bool IsAnim;
    private CustomDelegate.AppDelegate n_OtherAppDelegate;
    private DelegateMgr m_DelegateMgr;

    /// <summary>
    /// Stores the callback that F_CheckIsHitByMove calls when a swipe passes through and out of the
    /// box, so it must be set before swipes are tested.
    /// </summary>
    public void F_SetOtherAppDelegate(CustomDelegate.AppDelegate nAppDelegate)
    {
        this.n_OtherAppDelegate = nAppDelegate;
    }

    public override void F_KillDeadMonst(int _addMp = 0)
    {
    }

    private void Start()
    {
        this.m_playAnimHandle.F_SetPlayAnimObj(this.BoxPic);
        this.m_playAnimHandle.AnimPlaySpeed = this.m_AnimPlaySpeed;
        if (this.BoxAnimRes.Length == 1)
        {
            this.m_playAnimHandle.F_AddAnimAtlas(this.BoxAnimRes[0]);
        }
        // Hit rect: its origin is the box's local position, its width is half the sprite's x scale
        // and its height is the full y scale. The F_Check methods shift touch points into this
        // space.
        this.ItemRect = new Rect(base.gameObject.transform.localPosition.x, base.gameObject.transform.localPosition.y, this.BoxPic.transform.localScale.x / 2f, this.BoxPic.transform.localScale.y);
        if (this.m_DelegateMgr == null)
        {
            this.m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
        }
        this.Pre_OpenPlayerBox.SetActive(false);
    }

    public override void F_init(int nSeat)
    {
    }

    /// <summary>
    /// Frame callback for the opening animation. At frame 11 the box sprite is swapped for Guan,
    /// which moves at m_GuanSpeed and calls F_TurnFinish when it arrives.
    /// </summary>
    private void stepAnim()
    {
        if (this.m_playAnimHandle.AnimPlayIndex == 11)
        {
            this.BoxPic.enabled = false;
            this.Guan.GetComponent<UISprite>().enabled = true;
            Vector3 vector = new Vector3(this.pos_Ver3.x / 948f, this.pos_Ver3.y / 948f, this.pos_Ver3.z / 948f);
            iTween.MoveTo(this.Guan, iTween.Hash(new object[] { "position", vector, "easetype", iTween.EaseType.linear, "oncompletetarget", base.gameObject, "oncomplete", "F_TurnFinish", "speed", this.m_GuanSpeed }));
        }
    }

    private bool n_Animation2 = false;
    public GameObject BoxAnim;
    public UIAtlas BoxAnim_UIAtlas;
    private AnimHandle m_playAnimHandle2 = new AnimHandle();

    /// <summary>
    /// Frame callback for the second animation. At frame 4 it hides BoxAnim, clears n_Animation2 so
    /// Update stops ticking it, and sets guide step Ten.
    /// </summary>
    private void stepAnim2()
    {
        if (n_Animation2 == true && this.m_playAnimHandle2.AnimPlayIndex == 4)
        {
            if (this.BoxAnim != null)
                this.BoxAnim.GetComponent<UISprite>().enabled = false;
            n_Animation2 = false;
            GameObject.FindGameObjectWithTag("DataManager").GetComponent<BeginnerGuide_UIManager>().F_SetGameGuideStep(BeginnerGuideDataType.BeginnerGuideStep.Ten);
        }
    }
    public void F_TurnFinish()
    {
        if (this.BoxAnim != null)
            this.BoxAnim.GetComponent<UISprite>().enabled = false;
        // Re-arms the second handle from frame 0 at speed 12 before playing. n_Animation2 then
        // lets Update tick it.
        this.m_playAnimHandle2.F_AddAnimAtlas(this.BoxAnim_UIAtlas);
        if (this.BoxAnim != null)
        {
            this.m_playAnimHandle2.F_SetPlayAnimObj(this.BoxAnim.GetComponent<UISprite>());
            this.m_playAnimHandle2.AnimPlaySpeed = 12;
        }
        this.m_playAnimHandle2.AnimPlayIndex = 0;
        if (this.BoxAnim != null)
        {
            this.BoxAnim.GetComponent<UISprite>().enabled = true;
        }
        this.m_playAnimHandle2.F_StartPlayAnim(false, false, base.gameObject, "stepAnim2");
        this.n_Animation2 = true;
        this.F_MonstIsDead(XianFuItemBasicPre.DropType.None);
        if (this.script_DBManager == null)
        {
            this.script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        // Finds DBManager on first use (AddOpenBoxTip also reads it), then requests the box
        // opening.
        this.script_DBManager.m_XianFuDB.SendNet_ForOpenPlayerBox();
    }

    public override void F_MonstIsDead([Optional, DefaultParameterValue(XianFuItemBasicPre.DropType.None)] XianFuItemBasicPre.DropType _type)
    {
        Is_Death = true;
    }

    public override bool F_CheckIsHitByDown(Vector2 vec_Point)
    {
        bool result = false;
        float width = this.ItemRect.width;
        float height = this.ItemRect.height;
        // Turns a screen point into centre-relative coordinates shifted by half the rect. Example:
        // on a 960x640 screen, a tap at (480,320) with a 50x100 rect gives (25,50), which lies
        // inside a rect at local origin covering 0..50 by 0..100.
        float x = vec_Point.x - Screen.width / 2 + width / 2f;
        float y = vec_Point.y - Screen.height / 2 + height / 2f;
        vec_Point.Set(x, y);
        if (this.ItemRect.Contains(vec_Point))
        {
            result = true;
            this.F_AnimSwitch(true);
        }
        return result;
    }

    public override bool F_CheckIsHitByMove(Vector2 vec_Point)
    {
        bool result = false;
        float width = this.ItemRect.width;
        float height = this.ItemRect.height;
        float x = vec_Point.x - Screen.width / 2 + width / 2f;
        float y = vec_Point.y - Screen.height / 2 + height / 2f;
        vec_Point.Set(x, y);

        // Swipe state machine: the first point inside sets In, the first point outside after that
        // sets Out, and the next outside point reports a hit, clears both flags, opens the box and
        // calls n_OtherAppDelegate. Re-entering while Out is set changes nothing.
        if (ItemRect.Contains(vec_Point))
        {
            if (b_HitSignPointIn == false && b_HitSignPointOut == false)
            {
                b_HitSignPointIn = true;
            }
        }
        else
        {
            if (b_HitSignPointIn == true && b_HitSignPointOut == false)
            {
                b_HitSignPointOut = true;
            }
            else if(b_HitSignPointIn == true && b_HitSignPointOut == true)
            {
                result = true;
                b_HitSignPointIn = false;
                b_HitSignPointOut = false;
                this.F_AnimSwitch(true);
                this.n_OtherAppDelegate();
                
            }
        }
        return result;
    }

    private void Update()
    {
        if (this.Is_Death)
        {
            this.Is_Death = false;
            this.F_MonstIsDead(XianFuItemBasicPre.DropType.None);
        }
        this.m_playAnimHandle.F_Update();
        if (n_Animation2)
            this.m_playAnimHandle2.F_Update();

        // Polled every frame. While the flag stays set, the card id is passed to the open-box
        // panel on every frame.
        if (m_DelegateMgr.F_Get_IsOpenPlayerBox())
        {
            AddOpenBoxTip();
        }
    }

    void AddOpenBoxTip()
    {
        // script_DBManager is assigned only in F_TurnFinish.
        int info = script_DBManager.m_XianFuDB.F_getOpenPlayerBox_CardId();
        Pre_OpenPlayerBox.GetComponent<OpenPlayerBoxPre>().F_Add_list_CardId(info);
    }

    public void F_AnimSwitch(bool b_Switch)
    {
        // Is_Open latches on the first true switch, so the opening animation starts at most once
        // and later calls do nothing.
        if (!this.Is_Open)
        {
            this.IsAnim = true;
            if (b_Switch)
            {
                this.Is_Open = true;
                this.m_playAnimHandle.F_StartPlayAnim(true, false, base.gameObject, "stepAnim");
            }
        }
    }
}
