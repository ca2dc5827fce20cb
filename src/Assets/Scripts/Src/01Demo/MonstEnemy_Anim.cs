/*
 * Rocks a UISprite back and forth and, while an attack warning is on, blinks it red and white.
 * Start copies the blink interval and starts a looping iTween ping-pong rotation. Update then
 * counts down the interval each frame. F_Set_IsAttackWarning switches the blinking on or off, and
 * turning it off puts the color back to white.
 */
using UnityEngine;
using System.Collections;
/*
 * Monst的动画表现
 **/
public class MonstEnemy_Anim : MonoBehaviour {
	
		
	private float tmp_Warning_TimeDic;
	private bool Is_WarningAtt;
	
	
		
	public float Rotate_speed = 12.0f;
	public float Rotate_Val = -10.0f;
	public float Warning_TimeDic = 0.2f;
	
	
	
	
		
	void Start () {	
		Init();
		
		Pic_Rotate();
	}
	private void Init(){
		tmp_Warning_TimeDic = Warning_TimeDic;
	}
	private void Enemy_Att_Warning(){
		if(!Is_WarningAtt){
			return ;	
		}
		if(tmp_Warning_TimeDic > 0.0f){
			tmp_Warning_TimeDic -= Time.deltaTime;	
		}else{
			tmp_Warning_TimeDic = Warning_TimeDic;
			// Red has a blue channel of 0, so this test swaps white to red and red back to white
			// once per interval.
			if(gameObject.GetComponent<UISprite>().color.b>0.0f){
				gameObject.GetComponent<UISprite>().color = new Color(1.0f,0.0f,0.0f,1.0f);
			}else{
				gameObject.GetComponent<UISprite>().color = new Color(1.0f,1.0f,1.0f,1.0f);
			}
		}
	}
	
	private void Pic_Rotate(){
		
		// A speed of zero or less is replaced with the default of 12.
		if(Rotate_speed<=0.0f){
			Rotate_speed = 12.0f;	
			Debug.LogError("MonstEnemy_Anim_______  ");
		}
		
		Hashtable args = new Hashtable();
		args.Add("speed",Rotate_speed);
		// iTween's RotateBy multiplies its amounts by 360, so dividing by 360 makes the default
		// -10 a swing of 10 degrees.
		args.Add("z",Rotate_Val/360.0f);
		args.Add("easetype",iTween.EaseType.linear);
		args.Add("looptype",iTween.LoopType.pingPong);
		iTween.RotateBy(gameObject, args);
	}
	
	
	
	
	/// <summary>
	/// 设置Attack的预警状态
	/// </summary>
	/// <param name='_Warning'>
	/// If set to <c>true</c> _warning.
	/// </param>
	public void F_Set_IsAttackWarning(bool _Warning){
		Is_WarningAtt = _Warning;	
		if(!Is_WarningAtt){
			gameObject.GetComponent<UISprite>().color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
	}
	
	
	
		
	
		
	void Update () {
		
		
		Enemy_Att_Warning();
		
	}
}
