/*
 * Animates a caption object on two parallel tracks. InitInfo stores the original scale, shrinks x
 * and y by changeScalePre, and creates a disabled 100 ms repeating timer. F_Change_FadeTo enables
 * the timer. Its callback sets FadeTo_Part flags, which Update turns into sprite swaps: at 0.2 s
 * Font_GGWC_Bai is shown and Font_GGWC hidden, and at 0.4 s the reverse. F_Change_ScaleTo chains
 * three linear iTween scale steps through oncomplete callbacks, each step targeting a multiple of
 * the stored original scale. Start runs InitInfo and both tracks itself.
 */
using UnityEngine;
using System.Collections;
using System.Threading;
using System.Timers;

public class GuanQiaFont_Anim : MonoBehaviour {

    public GameObject TagetObj;
    public UISprite Font_GGWC;
    public UISprite Font_GGWC_Bai;

    public float changeScalePre;

    public float changeScalePre0;
    public float changeScaleTime0;

    public float changeScalePre1;
    public float changeScaleTime1;

    public float changeScalePre2;
    public float changeScaleTime2;

    /// <summary>
    /// Scale captured before the shrink; every tween target is a multiple of this value, not of the
    /// current scale.
    /// </summary>
    private Vector3 TagetObj_Scale_vec;

    private System.Timers.Timer m_TimeControl;
    private float timeCount = 0.0f;
	// Use this for initialization
	void Start () {
        InitInfo();
        F_Change_FadeTo();
        F_Change_ScaleTo();
	}
	
    /// <summary>
    /// Fade flags are 0 while idle, 1 once set by the timer callback, and 2 after Update has
    /// applied the swap.
    /// </summary>
    private int FadeTo_Part0 = 0;
    private int FadeTo_Part1 = 0;
	// Update is called once per frame
	void Update () {
        if (FadeTo_Part0 == 1)
        {
            FadeTo_Part0 = 2;
            Change_FadeTo(true, false);
        }
        if (FadeTo_Part1 == 1)
        {
            FadeTo_Part1 = 2;
            Change_FadeTo(false, true);
        }
	}

    void OnDestroy()
    {
        m_TimeControl.Enabled = false;
    }  

    public void InitInfo()
    {
        TagetObj_Scale_vec = new Vector3(TagetObj.transform.localScale.x, TagetObj.transform.localScale.y, TagetObj.transform.localScale.z);
        // Only x and y are scaled; z keeps its original value. Example: original (1, 1, 1) with
        // changeScalePre 0.5 becomes (0.5, 0.5, 1).
        TagetObj.transform.localScale = new Vector3(TagetObj.transform.localScale.x * changeScalePre, TagetObj.transform.localScale.y * changeScalePre, TagetObj.transform.localScale.z);

        // The timer is created without being enabled; F_Change_FadeTo starts it.
        if (m_TimeControl == null)
        {
            m_TimeControl = new System.Timers.Timer(100d);
            m_TimeControl.Elapsed += new System.Timers.ElapsedEventHandler(AddTime);
            m_TimeControl.AutoReset = true;
        }
    }

    /// <summary>
    /// Starts the timed sprite swap; it does nothing if InitInfo has not yet created the timer.
    /// </summary>
    public void F_Change_FadeTo()
    {
        if (m_TimeControl != null)
        {
            m_TimeControl.Enabled = true;
        }
    }

    private void AddTime(object source, System.Timers.ElapsedEventArgs e)
    {
        timeCount += 0.1f;
        // Ticks advance 0.1 s each: the first swap is tied to 0.2 and the second to 0.4.
        if (timeCount == 0.2f)
        {
            FadeTo_Part0 = 1;
        }
        else if (timeCount == 0.4f)
        {
            FadeTo_Part1 = 1;
        }   
        return;
    }

    private void Change_FadeTo(bool FG, bool BG)
    {
        Font_GGWC_Bai.enabled = FG;
        Font_GGWC.enabled = BG;     
    }

    public void F_Change_ScaleTo()
    {
        Hashtable AnimInfo = new Hashtable();

        // Step one scales all three axes, z included, to the original times changeScalePre0 over
        // changeScaleTime0 seconds, then calls Change_ScaleTo_PartTwo on this object.
        Vector3 n_ScaleTo = new Vector3(TagetObj_Scale_vec.x * changeScalePre0, TagetObj_Scale_vec.y * changeScalePre0, TagetObj_Scale_vec.z * changeScalePre0);
        AnimInfo.Add("scale", n_ScaleTo);
        AnimInfo.Add("time", changeScaleTime0);
        AnimInfo.Add("easeType", iTween.EaseType.linear);
        AnimInfo.Add("oncompletetarget", this.gameObject);
        AnimInfo.Add("oncomplete", "Change_ScaleTo_PartTwo");

        iTween.ScaleTo(TagetObj, AnimInfo);
    }

    /// <summary>
    /// Step two follows the same pattern with changeScalePre1 and changeScaleTime1, then chains to
    /// Change_ScaleTo_PartThree.
    /// </summary>
    private void Change_ScaleTo_PartTwo()
    {
        Hashtable AnimInfo = new Hashtable();

        Vector3 n_ScaleTo = new Vector3(TagetObj_Scale_vec.x * changeScalePre1, TagetObj_Scale_vec.y * changeScalePre1, TagetObj_Scale_vec.z * changeScalePre1);
        AnimInfo.Add("scale", n_ScaleTo);
        AnimInfo.Add("time", changeScaleTime1);
        AnimInfo.Add("easeType", iTween.EaseType.linear);
        AnimInfo.Add("oncompletetarget", this.gameObject);
        AnimInfo.Add("oncomplete", "Change_ScaleTo_PartThree");

        iTween.ScaleTo(TagetObj, AnimInfo);
    }

    /// <summary>
    /// The last step sets no oncomplete, so the chain ends at the original scale times
    /// changeScalePre2.
    /// </summary>
    private void Change_ScaleTo_PartThree()
    {
        Hashtable AnimInfo = new Hashtable();

        Vector3 n_ScaleTo = new Vector3(TagetObj_Scale_vec.x * changeScalePre2, TagetObj_Scale_vec.y * changeScalePre2, TagetObj_Scale_vec.z * changeScalePre2);
        AnimInfo.Add("scale", n_ScaleTo);
        AnimInfo.Add("time", changeScaleTime2);
        AnimInfo.Add("easeType", iTween.EaseType.linear);

        iTween.ScaleTo(TagetObj, AnimInfo);
    }
}
