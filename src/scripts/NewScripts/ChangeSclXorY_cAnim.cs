/*
 * Once F_StarAnim is called, grows this object's local scale on one axis (X when b_ChangeIfScl_X
 * is set, otherwise Y) toward 1 at f_ChangeSpeed per second. Crossing f_NextStepPercent on the way
 * calls F_NextStep on the CrusadeAnimManager, so its next stage starts while this growth is still
 * finishing.
 */
using UnityEngine;

public class ChangeSclXorY_cAnim : MonoBehaviour {

	private bool b_StarAnim = false;
	public bool b_ChangeIfScl_X;//外面有指定改Scl.X或Scl.Y
	public GameObject CrusadeAnimManager;
	public float f_ChangeSpeed = 1.2f;
	/// <summary>
	/// Threshold on the animated axis; at the default speed of 1.2 per second, growth from 0
	/// reaches 0.65 after about 0.54 seconds.
	/// </summary>
	private float f_NextStepPercent = 0.65f;

	void Start () {
	}

	// Update is called once per frame
	void Update () {
		if( b_StarAnim == true)
		{
			if( b_ChangeIfScl_X == true)
			{
				if( this.gameObject.transform.localScale.x < f_NextStepPercent)
				{
					this.gameObject.transform.localScale += new Vector3( f_ChangeSpeed * Time.deltaTime, 0, 0);
					// This check sits only inside the below-threshold branch, so F_NextStep fires
					// on the one frame that crosses the threshold.
					if( gameObject.transform.localScale.x > f_NextStepPercent)
					{
						CrusadeAnimManager.GetComponent< CrusadeAnimManager >().F_NextStep();
					}
				}
				else if( this.gameObject.transform.localScale.x < 1 && this.gameObject.transform.localScale.x > f_NextStepPercent)
				{
					this.gameObject.transform.localScale += new Vector3( f_ChangeSpeed * Time.deltaTime, 0, 0);
				}
				else
				{
					// Snaps every axis to 1, not only the animated one, and ends the animation.
					this.gameObject.transform.localScale = new Vector3( 1, 1, 1 );
					b_StarAnim = false;
				}
			}
			else if( b_ChangeIfScl_X == false)
			{
				if( this.gameObject.transform.localScale.y < f_NextStepPercent)
				{
					this.gameObject.transform.localScale += new Vector3( 0, f_ChangeSpeed * Time.deltaTime, 0);
					if( gameObject.transform.localScale.y > f_NextStepPercent)
					{
						CrusadeAnimManager.GetComponent< CrusadeAnimManager >().F_NextStep();
					}
				}
				else if( this.gameObject.transform.localScale.y < 1 && this.gameObject.transform.localScale.y > f_NextStepPercent)
				{
					this.gameObject.transform.localScale += new Vector3( 0, f_ChangeSpeed * Time.deltaTime, 0);
				}
				else
				{
					this.gameObject.transform.localScale = new Vector3( 1, 1, 1 );
					b_StarAnim = false;
				}
			}
		}

	}


	public void F_StopAnim()
	{
		b_StarAnim = false;
	}
	
	public void F_StarAnim()
	{
		b_StarAnim = true;
	}
}
