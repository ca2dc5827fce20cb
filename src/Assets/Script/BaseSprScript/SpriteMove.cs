/*
 * Bobs the sprite up and down at 0.018 units per second, reversing when localPosition.y passes the
 * band edges: 0 and 10 for a boss, -93 and -83 otherwise.
 */
using UnityEngine;

public class SpriteMove : MonoBehaviour {
	
	public bool IsBoss;
	bool IsUp = true;
	
	void Start () {
		f_speedChange = 0.018f;
	}
	
	float f_speedChange;
	
	void Update () {
		if(IsBoss){
			if(IsUp){
				transform.Translate(Vector3.up * Time.deltaTime * f_speedChange);
				if(transform.localPosition.y > 10){
					IsUp = false;
				}
			}else{
				transform.Translate(Vector3.down * Time.deltaTime * f_speedChange);
				if(transform.localPosition.y < 0){
					IsUp = true;
				}
			}
			
		}else{
			if(IsUp){
				transform.Translate(Vector3.up * Time.deltaTime * f_speedChange);
				if(transform.localPosition.y > -83){
					IsUp = false;
				}
			}else{
				transform.Translate(Vector3.down * Time.deltaTime * f_speedChange);
				if(transform.localPosition.y < -93){
					IsUp = true;
				}
			}
		}
	}
}
