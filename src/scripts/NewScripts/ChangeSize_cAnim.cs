/*
 * Once F_StarAnim is called, shrinks this object's X and Y scale from 5 down to 1. It then
 * advances the CrusadeAnimManager one step and reports completion through F_AnimComplete.
 */
using UnityEngine;

public class ChangeSize_cAnim : MonoBehaviour {

	private bool b_StarAnim = false;
	public bool b_ZoomIn = false;
	private float f_Pos;
	public GameObject CrusadeAnimManager;
	public float f_ZoomSpeed = 1.2f;
	private bool b_IsCompleteAnim = false;



	// Use this for initialization
	void Start () {
		f_Pos = 5;
	}
	
	// Update is called once per frame
	void Update () {
		if( b_StarAnim == true)
		{
			if( b_ZoomIn == true)
			{

			}
			else if( b_ZoomIn == false)
			{
				// Runs only while scale X is above 1, so the object must already be scaled up (the
				// manager sets 5) before starting; at speed 1.2 the shrink takes about 3.3
				// seconds.
				if( gameObject.transform.localScale.x > 1)
				{
					f_Pos -= f_ZoomSpeed * Time.deltaTime;
					if( f_Pos <= 1)
					{
						gameObject.transform.localScale = new Vector3( 1, 1, 1 );
						CrusadeAnimManager.GetComponent< CrusadeAnimManager >().F_NextStep();
						b_IsCompleteAnim = true;
						b_StarAnim = false;
					}
					else
					{
						gameObject.transform.localScale = new Vector3( f_Pos, f_Pos, 1 );
					}
				}
			}
		}
	}

	public void F_StarAnim()
	{
		b_StarAnim = true;
		b_IsCompleteAnim = false;
		b_ZoomIn = false;
		f_Pos = 5;
	}
	public bool F_AnimComplete()
	{
		return b_IsCompleteAnim;
	}
}
