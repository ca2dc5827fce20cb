/*
 * Slides a lord image sideways after setPlayAnim, at 4.5 units per second scaled by deltaTime, and
 * removes this component when it reaches a fixed local x. Only a rightward mover triggers the
 * LordPKBlink effect, once, as it passes x 184.8.
 */
using UnityEngine;

public class LordMoveTo : MonoBehaviour {
	
	public enum ItemMoveTo
	{
		moveToRight = 1,
		moveToLeft
		
	}
	
	public GameObject LordPKBlink;
	
	//*		CTRL
	bool b_Switch = false;
	bool b_Blink = false;
	
	
	//*		Speed
	float f_speedChange = 0;
	
	
	public ItemMoveTo m_ItemMoveTo;
	void Start () {
		f_speedChange = 4.5f;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(b_Switch)
		{
			if(m_ItemMoveTo == ItemMoveTo.moveToRight)
			{
				transform.Translate(Vector3.right*Time.deltaTime * f_speedChange);
				if(transform.localPosition.x >= 684.8f)
				{
					b_Switch = false;
					// Removing the component rather than the object stops Update while leaving the
					// image where it ended.
					Destroy(gameObject.GetComponent<LordMoveTo>());
				}
				if(transform.localPosition.x >= 184.8f && !b_Blink)
				{
					this.LordPKBlink.GetComponent<LordPKBlink>().setPlayAnim();
					b_Blink = true;
				}

			}
			else if(m_ItemMoveTo == ItemMoveTo.moveToLeft)
			{
				transform.Translate(Vector3.left*Time.deltaTime * f_speedChange);
				
				if(transform.localPosition.x <= -677.7129f)
				{
					b_Switch = false;
					Destroy(gameObject.GetComponent<LordMoveTo>());
				}
			}	
		}
		
		
	}
	
	
	public void setPlayAnim()
	{
		b_Switch = true;
	}
}
