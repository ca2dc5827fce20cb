/*
 * Plays a short rising animation for one floating label. F_AnimPlay activates the object, puts it
 * back at its local origin and restarts the frame count. Update then moves it upward for 20 frames
 * and deactivates it.
 */
using UnityEngine;

 
public class FontMove: MonoBehaviour {
		
	 
	private bool IsAnimPlay = false;
	
	
	private int n_TimeCtl = 0;
	
	
	
	
	void Start () 
	{
		
	}
	
	 
	void Update () 
	{
		if (IsAnimPlay)
		{
			gameObject.transform.Translate(Vector3.up * Time.deltaTime * 0.05f);
		
			n_TimeCtl ++;
			if (n_TimeCtl >= 20)
			{
				IsAnimPlay = false;
				
				gameObject.SetActiveRecursively(false);
			}
			
		}
	}
	
	public void F_AnimPlay(bool b_IsAnimPlay)
	{
		gameObject.SetActiveRecursively(true);
		gameObject.transform.localPosition = new Vector3(0,0,0);
		
		n_TimeCtl = 0;
		// Passing false shows the object at its origin but neither moves nor hides it.
		IsAnimPlay = b_IsAnimPlay;
	}
	
	
}
