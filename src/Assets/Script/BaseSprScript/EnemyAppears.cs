/*
 * Plays a two-phase entrance on the object's scale: X shrinks each frame until it is at most 30,
 * then Y grows until it reaches 129.
 */
using UnityEngine;

public class EnemyAppears : MonoBehaviour {
	bool b_StarAnim01;
	bool b_StarAnim02;
	float f_ParameterX = 1f;
	float f_ParameterY = 1f;
	
	void Start () {
		f_ParameterX = this.gameObject.transform.localScale.x;
		f_ParameterY = this.gameObject.transform.localScale.y;
		b_StarAnim01 = true;
		b_StarAnim02 = false;
	}
	
	void Update () {
		if(b_StarAnim01){
			f_ParameterX = f_ParameterX * (0.75f - Time.deltaTime);
			if(f_ParameterX <= 30){
				b_StarAnim01 = false;
				b_StarAnim02 = true;
			}
		}
		
		if(b_StarAnim02){
			f_ParameterY = f_ParameterY * (1.9f + Time.deltaTime);
			if(f_ParameterY >= 129){
				// The final 206 by 129 scale is still applied this frame by the assignment below,
				// because the component is only removed at the end of the frame.
				f_ParameterX = 206;
				f_ParameterY = 129;
				b_StarAnim02 = false;
				Destroy(GetComponent<EnemyAppears>());
			}
		}
		this.gameObject.transform.localScale = new Vector3(f_ParameterX, f_ParameterY, 1);
	}
}
