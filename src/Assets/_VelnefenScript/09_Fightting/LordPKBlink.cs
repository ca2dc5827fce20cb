/*
 * Stretches a sprite vertically and then fades it out; when it is fully transparent it tells
 * MoveAndDisappearCtrl to advance and removes itself.
 */
using UnityEngine;

public class LordPKBlink : MonoBehaviour {
	
	//*		CTRL
	bool b_Switch = false;
	
	//*		Step
	int n_step = 0;
	

	
    
    //@ userVar
    float f_posY_Max = 2100.0f;
    float f_changeSpeed = 3000;
    
	//*		manager
	public GameObject m_Manager;

	
	
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
		
		if(b_Switch)
		{

			if( n_step == 1)
			{
                if(gameObject.transform.localScale.y <= f_posY_Max)
                {
                   gameObject.transform.localScale += new Vector3(0, f_changeSpeed*Time.deltaTime, 0);
                }
                else
                {
                    n_step++;
                }
			}
			else if( n_step == 2)
			{
				// The fade takes 0.08 alpha per frame, not per second: from alpha 1 it reaches
				// zero or below on the 13th frame.
				gameObject.GetComponent<UIFilledSprite>().color -= new Color(0, 0, 0, 0.08f);
				if(gameObject.GetComponent<UIFilledSprite>().color.a <= 0 )
				{
					m_Manager.GetComponent<MoveAndDisappearCtrl>().setMamagerNextStep();
					Destroy(gameObject.GetComponent<LordPKBlink>());
				}
			}
		}
	}
	
	
	public void setPlayAnim()
	{
		// Moving n_step from 0 to 1 starts the stretch phase in Update.
		n_step++;
		gameObject.GetComponent<UIFilledSprite>().enabled = true;
		b_Switch = true;
	}

}
