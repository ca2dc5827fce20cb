/*
 * Animates one star object with iTween. InitInfo stores the original scale and shrinks x and y by
 * changeScalePre. F_ChangeStar_ScaleTo then tweens to the original times changeScalePre0, and on
 * completion to the original times changeScalePre1. F_ChangeStar_MoveTo tweens the position at the
 * same time, using changePosTime0. The scale targets come from the value InitInfo stores, so
 * InitInfo must run first.
 */
using UnityEngine;
using System.Collections;

public class GuanQiaStar_Anim : MonoBehaviour {

    public GameObject TagetObj;

    public float changeScalePre;

    public float changeScalePre0;
    public float changeScaleTime0;

    public float changeScalePre1;
    public float changeScaleTime1;

    private Vector3 TagetObj_Scale_vec;

    public Vector3 changePos_LcPos0;
    public float changePosTime0;

	// Use this for initialization
	void Start () {
        InitInfo();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void InitInfo()
    {
        TagetObj_Scale_vec = new Vector3(TagetObj.transform.localScale.x, TagetObj.transform.localScale.y, TagetObj.transform.localScale.z);
        // Only x and y are shrunk; z stays at its original value.
        TagetObj.transform.localScale = new Vector3(TagetObj.transform.localScale.x * changeScalePre, TagetObj.transform.localScale.y * changeScalePre, TagetObj.transform.localScale.z);
    }

    public void F_ChangeStar_MoveTo()
    {
        
        Hashtable AnimInfo = new Hashtable();

        AnimInfo.Add("time", changePosTime0);
        // x and y are the inspector offsets divided by 474, and z keeps the current local z.
        // Example: (237, -474) becomes (0.5, -1).
        Vector3 n_MoveTo = new Vector3((float)(changePos_LcPos0.x / 474f), (float)(changePos_LcPos0.y / 474f), TagetObj.transform.localPosition.z);
        AnimInfo.Add("position", n_MoveTo);
        AnimInfo.Add("easeType", iTween.EaseType.linear);

        iTween.MoveTo(TagetObj, AnimInfo);
    }

    public void F_ChangeStar_MoveBy()
    {
        Hashtable AnimInfo = new Hashtable();

        AnimInfo.Add("time", changePosTime0);
        // Builds the same divided offset with z set to 0 and passes it to iTween.MoveBy as a
        // relative move.
        Vector3 n_MoveTo = new Vector3((float)(changePos_LcPos0.x / 474f), (float)(changePos_LcPos0.y / 474f), 0);
        AnimInfo.Add("position", n_MoveTo);
        AnimInfo.Add("easeType", iTween.EaseType.linear);

        iTween.MoveBy(TagetObj, AnimInfo);
    }

    public void F_ChangeStar_ScaleTo()
    {
        Hashtable AnimInfo = new Hashtable();

        // First scale step over changeScaleTime0; on completion it calls
        // ChangeStar_ScaleTo_PartTwo on this object.
        Vector3 n_ScaleTo = new Vector3(TagetObj_Scale_vec.x * changeScalePre0, TagetObj_Scale_vec.y * changeScalePre0, TagetObj_Scale_vec.z * changeScalePre0);
        AnimInfo.Add("scale", n_ScaleTo);
        AnimInfo.Add("time", changeScaleTime0);
        AnimInfo.Add("easeType", iTween.EaseType.linear);
        AnimInfo.Add("oncompletetarget", this.gameObject);
        AnimInfo.Add("oncomplete", "ChangeStar_ScaleTo_PartTwo");

        iTween.ScaleTo(TagetObj, AnimInfo);
    }

    /// <summary>
    /// Final step to the original scale times changeScalePre1, with no further callback.
    /// </summary>
    private void ChangeStar_ScaleTo_PartTwo()
    {
        Hashtable AnimInfo = new Hashtable();

        Vector3 n_ScaleTo = new Vector3(TagetObj_Scale_vec.x * changeScalePre1, TagetObj_Scale_vec.y * changeScalePre1, TagetObj_Scale_vec.z * changeScalePre1);
        AnimInfo.Add("scale", n_ScaleTo);
        AnimInfo.Add("time", changeScaleTime1);
        AnimInfo.Add("easeType", iTween.EaseType.linear);

        iTween.ScaleTo(TagetObj, AnimInfo);
    }
}
