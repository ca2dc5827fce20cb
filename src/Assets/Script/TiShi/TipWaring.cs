/*
 * Fades a warning box in, holds it, fades it out, then destroys it. A 20 ms repeating timer adds
 * 0.02 alpha until it passes 1, about 50 ticks or one second. A one-shot 800 ms timer then starts
 * a second 20 ms timer that subtracts until alpha drops below 0 and flags destruction. The timers
 * run off the main thread and only change the shared alpha under n_AlphaLock. Update copies the
 * alpha under the same lock and applies it to the widgets.
 */
using UnityEngine;
using System.Timers;

/// <summary>
/// 弹出警示框
/// </summary>
public class TipWaring : ITipBase {

	public UILabel WaringTxt;
	public UISprite BackImg;

	private bool NeedDestroySelf = false;

	private System.Timers.Timer n_StartTimer;
	private System.Timers.Timer n_ChangeTimer;
	private System.Timers.Timer n_EndTimer;

	private float n_allWidgetAlpha = 0f;
	private readonly object n_AlphaLock = new object();

	private float n_AlphaChangeSpeed = 0.02f;
	private float n_ShowTime = 800f;


	public override void F_ShowTip(string par = "", GameObject CallObj = null, string Fun = ""){
		// The parameter must be an integer string, or int.Parse throws. The caller and callback
		// arguments are not stored.
		InitWaringTxt(par);
	}

	public override void F_ShowTip(string par, CustomDelegate.TipsRetrunDelegate CallBackDeleGate){
		InitWaringTxt(par);
	}

	void Start(){
		// Applying alpha 0 first keeps the widgets from showing at their prefab alpha before the
		// fade starts.
		ChangeWidgetAlpha(n_allWidgetAlpha);
		InitStartAlpha();
	}

	void Update(){
		float curAlpha;
		lock(n_AlphaLock){
			curAlpha = n_allWidgetAlpha;
		}
		ChangeWidgetAlpha(curAlpha);
		// The flag is set on a timer thread, but Destroy runs here on the main thread.
		if(NeedDestroySelf){
			GameObject.Destroy(this.gameObject);
		}
	}

	void InitWaringTxt(string par){
		int TextIndex = int.Parse(par);		
	}
	//设置所有节点的透明度
	void ChangeWidgetAlpha(float AlphaNum){
		WaringTxt.alpha	= AlphaNum;
		BackImg.alpha	= AlphaNum;
	}

	void InitStartAlpha(){
		if(n_StartTimer == null){
			n_StartTimer = new System.Timers.Timer(20);
			n_StartTimer.Elapsed += new ElapsedEventHandler(F_UpdateAlpha);
			n_StartTimer.AutoReset = true;
		}
		n_StartTimer.Enabled = true;
	}

	void F_UpdateAlpha(object source,ElapsedEventArgs e){
		lock(n_AlphaLock){
		n_allWidgetAlpha += n_AlphaChangeSpeed;
		if(n_allWidgetAlpha > 1){ 
			n_allWidgetAlpha = 1;
			n_StartTimer.Enabled = false;
			if(n_ChangeTimer == null){
				n_ChangeTimer		= new System.Timers.Timer(n_ShowTime);
				n_ChangeTimer.Elapsed	+= new ElapsedEventHandler(ShowTimeEnd);
				n_ChangeTimer.AutoReset	= false;
			}
			n_ChangeTimer.Enabled	= true;
		}
		}
	}

	void ShowTimeEnd(object source,ElapsedEventArgs e){
		n_ChangeTimer.Enabled = false;
		// The fade-out timer is created only once and reused if the hold ends again.
		if(n_EndTimer == null){
			n_EndTimer = new System.Timers.Timer(20);
			n_EndTimer.Elapsed += new ElapsedEventHandler(DisShowObj);
			n_EndTimer.AutoReset = true;
		}
		n_EndTimer.Enabled = true;
	}	

	void DisShowObj(object source,ElapsedEventArgs e){
		lock(n_AlphaLock){
		n_allWidgetAlpha -= n_AlphaChangeSpeed;
		if(n_allWidgetAlpha < 0){ 
			n_allWidgetAlpha = 0;
			n_EndTimer.Enabled = false;
			NeedDestroySelf = true;
		}
		}
	}
}
