/*
 * Once F_StarAnim is called, fades this object's UIFilledSprite alpha down to f_minTransparent
 * and, at the same time, fades two labels in toward full alpha. F_ReSetInfo restores the starting
 * look (sprite opaque white, labels transparent) before another run.
 */
using UnityEngine;

public class ChangeTransparent_cAnim : MonoBehaviour {

	private bool b_StarAnim = false;
	public bool b_ChangeIfScl_X;
	private bool b_StarAnim2 = false;
	private float f_minTransparent = 0.8f;
	public GameObject CrusadeAnimManager;
	public GameObject Label_L_Obj;
	public GameObject Label_R_Obj;
	public float f_ChangeSpeed = 1.2f;
	public float f_ChangeSpeed2 = 3.2f;



	// Update is called once per frame
	void Update () {
		if( b_StarAnim == true)
		{
			// At speed 1.2 per second, alpha goes from 1 to 0.8 in about 0.17 seconds.
			if( this.gameObject.GetComponent< UIFilledSprite >().color.a > f_minTransparent)
			{
				this.gameObject.GetComponent< UIFilledSprite >().color -= new Color( 0, 0, 0, f_ChangeSpeed * Time.deltaTime );
			}
			else
			{
				b_StarAnim = false;
			}
		}
		if( b_StarAnim2 == true)
		{
			Label_L_Obj.GetComponent< UILabel >().color += new Color( 0, 0, 0, f_ChangeSpeed2 * Time.deltaTime );
			Label_R_Obj.GetComponent< UILabel >().color += new Color( 0, 0, 0, f_ChangeSpeed2 * Time.deltaTime );
			// Only the left label's alpha ends the fade-in; the right label moves by the same
			// amount each frame.
			if( Label_L_Obj.GetComponent< UILabel >().color.a >= 1 )
			{
				b_StarAnim2 = false;
			}
		}
	}

	public void F_StarAnim()
	{
		b_StarAnim = true;
		b_StarAnim2 = true;
	}
	public void F_ReSetInfo()
	{
		UILabel object_Tmp = Label_L_Obj.GetComponent< UILabel >();
		// Both labels take the left label's RGB, so the right label's own colour is replaced.
		Label_L_Obj.GetComponent< UILabel >().color = new Color( object_Tmp.color.r, object_Tmp.color.g, object_Tmp.color.b, 0 );
		Label_R_Obj.GetComponent< UILabel >().color = new Color( object_Tmp.color.r, object_Tmp.color.g, object_Tmp.color.b, 0 );
		gameObject.GetComponent< UIFilledSprite >().color = new Color( 1, 1, 1, 1 );
	}
}
