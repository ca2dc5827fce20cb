/*
 * Drives a repeating alpha change on an AlphaAnimation from a background System.Timers.Timer that
 * ticks every 16 ms. The timer thread only counts ticks. Update on the main thread takes the count
 * and applies one alpha step per tick, so the animation is touched only from the main thread.
 * AlphaAnimation gets two callbacks: one stops the timer, and the other forwards to the delegate
 * set through F_SetDelegate.
 */
using System.Timers;
using UnityEngine;

public class AlphaAnimationManager : MonoBehaviour
{	
	public AlphaAnimation n_AlphaAnimation;
	
	private System.Timers.Timer n_Timer;
	private bool n_UpdateStatus = true;
	private float n_CountUpdateTime;
	private float n_UpdateTimes;
	private float n_TimeInterval = 16;
	private float n_UpdateStopTime = 1000;
	private float n_AlphaUpdateSpeed;
	private int n_PendingUpdates;
	private CustomDelegate.AppDelegate n_AlphaAnimationFinishDelegate;
	private CustomDelegate.AppDelegate n_ContinueAnimationDelegate;
	private CustomDelegate.AppDelegate n_IconTipsAnimatonFinishDelegate;
	
	private void Start()
	{
		F_InitStartFinishDelegate();
		n_AlphaAnimation.F_SetStopDelegate(n_AlphaAnimationFinishDelegate);
		n_AlphaAnimation.F_SetContinueDeleagate(n_ContinueAnimationDelegate);
		
		// With 1000 ms and 16 ms this gives 62.5 ticks, so each step changes alpha by 0.016.
		n_UpdateTimes = n_UpdateStopTime / n_TimeInterval;
		n_AlphaUpdateSpeed = 1/n_UpdateTimes;
		F_InitTimer();
	}
	
	private void OnApplicationQuit()
	{
		F_StopTimer();
	}	
	
	/// <summary>
	/// 初始化計時器
	/// </summary>
	private void F_InitTimer()
	{
		if(n_Timer == null)
		{
			n_Timer = new System.Timers.Timer(n_TimeInterval);
			n_Timer.Elapsed += new System.Timers.ElapsedEventHandler(F_Update);
			n_Timer.AutoReset = true;
		}
	}
	
	/// <summary>
	/// 開啟計時器、重置Alpha
	/// </summary>
	public void F_StartTimer()
	{
		n_AlphaAnimation.F_ResetAlpha();
		if(n_Timer != null)
		{
			// Stopping first clears pending ticks, the elapsed count and the step sign, and only
			// then does the timer restart.
			F_StopTimer();
			n_Timer.Enabled = true;
			n_Timer.Start();	
		}
		else
		{
			F_InitTimer();	
			F_StopTimer();
			n_Timer.Enabled = true;
			n_Timer.Start();	
		}
	}
	
	/// <summary>
	/// 關閉計時器
	/// </summary>
	public void F_StopTimer()
	{
		if(n_Timer != null)
		{
			n_Timer.Stop();
			n_Timer.Enabled = false;
			// Ticks that were counted but not yet applied are dropped, so none leak into the next
			// run.
			System.Threading.Interlocked.Exchange(ref n_PendingUpdates, 0);
			n_CountUpdateTime = 0;
			n_AlphaUpdateSpeed = Mathf.Abs(n_AlphaUpdateSpeed);
			n_UpdateStatus = true;
		}
	}
	
	/// <summary>
	/// 設置回呼函式
	/// </summary>
	public void F_SetDelegate(CustomDelegate.AppDelegate nAppDelegate)
	{
		n_IconTipsAnimatonFinishDelegate = nAppDelegate;	
	}
	
	public void F_SetAlphaSpriteBG(LoginDB.GameGuideType nType)
	{
		n_AlphaAnimation.F_SetSpriteBG(nType);
	}
	
	/// <summary>
	/// 初始化設置之Delegate函式
	/// </summary>
	private void F_InitStartFinishDelegate()
	{
		if(n_AlphaAnimationFinishDelegate == null)
		{
			n_AlphaAnimationFinishDelegate = new CustomDelegate.AppDelegate(F_AlphaAnimationFinishDlegate);	
		}
		if(n_ContinueAnimationDelegate == null)
		{
			n_ContinueAnimationDelegate = new CustomDelegate.AppDelegate(F_ContinueAnimationDelegate);	
		}
	}

	private void Update()
	{
		int nCount = System.Threading.Interlocked.Exchange(ref n_PendingUpdates, 0);
		// Enabled is checked on every step. Once a step leads to the timer being stopped, the
		// remaining counted ticks are discarded.
		for(int i = 0; i < nCount && n_Timer != null && n_Timer.Enabled; i++)
		{
			F_UpdateAlphaStep();
		}
	}

	/// <summary>
	/// This runs on a thread-pool thread, so it only increments the counter atomically.
	/// </summary>
	private void F_Update(object source, ElapsedEventArgs e)
	{
		System.Threading.Interlocked.Increment(ref n_PendingUpdates);
	}

	private void F_UpdateAlphaStep()
	{
		if(n_UpdateStatus)
		{
			// The counter is checked before it is increased. The first 63 steps use +0.016 (63 ×
			// 16 = 1008). On the 64th step the counter resets and the step turns negative, and it
			// stays negative until F_StopTimer restores its sign.
			if(n_CountUpdateTime >= n_UpdateStopTime)
			{
				n_CountUpdateTime = 0;
				n_AlphaUpdateSpeed = -Mathf.Abs(n_AlphaUpdateSpeed);
			}
			n_CountUpdateTime += n_TimeInterval;
			n_AlphaAnimation.F_UpdateAlpha(n_AlphaUpdateSpeed);
		}
	}
	
	private void F_AlphaAnimationFinishDlegate()
	{
		F_StopTimer();	
	}
	
	/// <summary>
	/// 呼叫Update之後要執行的Delegate
	/// </summary>
	private void F_ContinueAnimationDelegate()
	{
		n_IconTipsAnimatonFinishDelegate();
	}
}
