/*
 * Blinks a UIFilledSprite off and on after setPlayAnim is called, then tells the
 * MoveAndDisappearCtrl on m_Manager to advance and destroys its own object.
 */
using UnityEngine;

public class BlinkDisappear : MonoBehaviour {
	
	public GameObject m_Manager;
	
	bool b_Switch = false;

	float f_StarTime = 0;
	float f_changeTime = 0;
	
	int n_BlinkDisappear = 0;
	
	void Start () {
		f_StarTime = Time.fixedTime;
		f_changeTime = 0.1f;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(b_Switch)
		{
			if(Time.fixedTime - f_StarTime >= f_changeTime)
			{
				f_StarTime = Time.fixedTime;
				n_BlinkDisappear++;
				// Counts 1, 3 and 5 hide the sprite and 2 and 4 show it; at count 5 the manager
				// advances and the object is destroyed, about 0.5 s after the first toggle.
				if( n_BlinkDisappear%2 == 1)
				{
					gameObject.GetComponent<UIFilledSprite>().enabled = false;
				}
				else if ( n_BlinkDisappear%2 == 0)
				{
					gameObject.GetComponent<UIFilledSprite>().enabled = true;
				}
				if(n_BlinkDisappear > 4)
				{
					m_Manager.GetComponent<MoveAndDisappearCtrl>().setMamagerNextStep();
					Destroy(gameObject);
				}	
			}
			
		}
		
	}
	
	public void setPlayAnim()
	{
		b_Switch = true;
	}
	
}
