/*
 * Chains three animations into an endless cycle: turn, then alpha, then light, then turn again.
 * Each child manager gets a delegate that only sets a flag. Update checks the flags once per
 * frame, clears each one and starts the next stage, so a stage begins on the frame after its
 * callback rather than inside it. Start wires the delegates before setting the light flag, which
 * makes the first Update begin with the turn animation.
 */
using UnityEngine;

public class IconTipsAnimationManager : MonoBehaviour 
{
	public TurnAnimationManager n_TurnAnimationManager;
	public AlphaAnimationManager n_AlphaAnimationManager;
	public LightAnimationManager n_LightAnimationManager;
	
	private CustomDelegate.AppDelegate n_TurnAnimationFinishDelegate;
	private CustomDelegate.AppDelegate n_AlphaAnimationFinishDelegate;
	private CustomDelegate.AppDelegate n_LightAnimationFinishDelegate;
	
	/// <summary>
	/// These flags are set by the finish callbacks and consumed in Update; each true value triggers
	/// exactly one start of the following stage.
	/// </summary>
	private bool n_TurnAnimationFinishStatus;
	private bool n_AlphaAnimationFinishStatus;
	private bool n_LightAnimationFinishStatus;
	
	// Use this for initialization
	void Start () 
	{
		F_InitDelegate();
		n_TurnAnimationManager.F_SetDelegate(n_TurnAnimationFinishDelegate);
		n_AlphaAnimationManager.F_SetDelegate(n_AlphaAnimationFinishDelegate);
		n_LightAnimationManager.F_SetDelegate(n_LightAnimationFinishDelegate);		
		F_PlayAnimation();
	}
	
	private void Update()
	{		
		if(n_TurnAnimationFinishStatus)
		{
			n_TurnAnimationFinishStatus = false;
			n_AlphaAnimationManager.F_StartTimer();
		}
		
		if(n_AlphaAnimationFinishStatus)
		{
			n_AlphaAnimationFinishStatus = false;
			n_LightAnimationManager.F_PlayAnimation();
		}
		
		if(n_LightAnimationFinishStatus)
		{
			n_LightAnimationFinishStatus = false;
			n_TurnAnimationManager.F_PlayAnimation();
		}
	}
	
	/// <summary>
	/// Icon提示動畫播放：
	///  Icon旋轉->透明度閃爍2次->特效閃爍一次
	/// 流程：
	///  旋轉完呼叫透明度閃爍->透明度閃爍兩次後，回傳呼叫特效->放完特效後再回傳呼叫旋轉
	/// </summary>
	private void F_PlayAnimation()
	{	
		n_LightAnimationFinishStatus = true;
	}
	
	/// <summary>
	/// 初始化相對應的委派函式
	/// </summary>
	private void F_InitDelegate()
	{
		// The null checks mean repeat calls keep the delegate instances that the child managers
		// already hold.
		if(n_TurnAnimationFinishDelegate == null)
		{
			n_TurnAnimationFinishDelegate = new CustomDelegate.AppDelegate(F_TurnAnimationFinish);
		}
		if(n_AlphaAnimationFinishDelegate == null)
		{
			n_AlphaAnimationFinishDelegate = new CustomDelegate.AppDelegate(F_AlphaAnimationFinish);
		}
		if(n_LightAnimationFinishDelegate == null)
		{
			n_LightAnimationFinishDelegate = new CustomDelegate.AppDelegate(F_LightAnimationFinish);
		}
	}
	
	/// <summary>
	/// 旋轉完成之Callback
	/// </summary>
	private void F_TurnAnimationFinish()
	{
		n_TurnAnimationFinishStatus = true;
	}
	
	/// <summary>
	/// 透明度完成之Callback
	/// </summary>
	private void F_AlphaAnimationFinish()
	{
		n_AlphaAnimationFinishStatus = true;
	}
	
	/// <summary>
	/// 能量光芒閃過完成之Callback
	/// </summary>
	private void F_LightAnimationFinish()
	{
		n_LightAnimationFinishStatus = true;
	}
	
	/// <summary>
	/// 設置底圖，類型為提示類型.陣型、提示類型.破陣所需、提示類型.討伐所需、提示類型.能量提升
	/// </summary>
	public void F_SetAnimationBG(LoginDB.GameGuideType nType)
	{
		// Only the alpha and turn managers take the background type; the light stage is not
		// affected by it.
		n_AlphaAnimationManager.F_SetAlphaSpriteBG(nType);	
		n_TurnAnimationManager.F_SetAnimationSpriteBG(nType);
	}
}
