/*
 * Runs the silver-tree shake game. Start creates two System.Timers timers: a 1-second countdown
 * from 6 and a 200 ms counter from 5. While the countdown is above zero and GoldTreePre's drop
 * animation has finished, any accelerometer axis above 1.8 counts as a shake. A shake plays the
 * tree and coin effects and adds 4 to 7 to successCont, capped at 400. When the countdown expires,
 * the timer thread only sets shakeSwitch. Update, on Unity's main thread, then calls F_ReSetFun to
 * send the total and reset everything.
 */
using UnityEngine;
using System.Timers;

public class ShakeCtrl: MonoBehaviour {
		
	public UILabel successLab;
	
	public UILabel CountDownLab;
	
	private int successCont = 0;
	
	private float ShakeAmplitude = 1.8f;
	
	private int TimeCountDown = 6;
	
	private Timer sys_TimeCountDown;
	
	public int ShakeCD = 5;
	
	private Timer sys_ShakeCD;
	
	private bool shakeSwitch = false;
	
	private DBManager m_DBManager;
	
	
	
	private bool IsTest = false;
	
	
	
	void Start () 
	{
		m_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		
		if (sys_TimeCountDown == null)
		{
			// A System.Timers.Timer starts disabled. Ticks begin only once Enabled is set, either
			// by a shake or by F_TimeCountDown_Start.
			sys_TimeCountDown = new Timer(1000);
		    sys_TimeCountDown.Elapsed += new ElapsedEventHandler(theout);
		    sys_TimeCountDown.AutoReset = true;  
		}
		
		if (sys_ShakeCD == null)
		{
			sys_ShakeCD = new Timer(200);
		    sys_ShakeCD.Elapsed += new ElapsedEventHandler(theout_cd);
		    sys_ShakeCD.AutoReset = true;  
		}
		
	}
	
	/// <summary>
	/// Elapsed runs on a thread-pool thread, so this handler only changes fields and leaves all
	/// Unity calls to Update.
	/// </summary>
	public void theout(object source, ElapsedEventArgs e)
    {
        TimeCountDown --;
		// From 6, ticks bring the count to 5 … 0, and the seventh tick reaches -1. That seventh
		// tick stops the timer and requests the reset. Shakes stop counting once the count reaches
		// 0.
		if (TimeCountDown < 0)
		{
			TimeCountDown = 0;
			sys_TimeCountDown.Enabled = false;
			
			shakeSwitch = true;
		}
    }
	
	public void theout_cd(object source, ElapsedEventArgs e)
    {
        ShakeCD --;
		if (ShakeCD <= 0)
		{
			sys_ShakeCD.Enabled = false;
		}
    }
	void Update () 
	{
		if (JoystickSuccess() && gameObject.GetComponent<GoldTreePre>().dropAnimCompletes)
		{
			IsTest = false;
			
			gameObject.GetComponent<GoldTreePre>().F_PlayPlayAnim();
			
			ShakeCD = 5;
			
			// A shake re-enables the countdown but does not restore its value, so the round still
			// ends on schedule.
			sys_TimeCountDown.Enabled = true;
			
			// The integer overload of Random.Range excludes its maximum, so each shake adds 4 to
			// 7.
			int n_Stone = UnityEngine.Random.Range(4,8);
			successCont = successCont + n_Stone;
			
			
			//银币动画
			gameObject.GetComponent<GoldTreePre>().F_ballMove();
			
			if (successCont >= 400)
			{
				successCont = 400;
			}
			
			
			GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>().F_PlayAnimEff(music_AnimSound.goldTreeShake);//摇晃的声音
			
		}
		
		if (shakeSwitch)
		{
			shakeSwitch = false;
			F_ReSetFun();
			
		}
		
		
	}
	
	 
	
	//判断摇晃是否成功
   private bool JoystickSuccess()
	{
		// Input.acceleration is measured in g, so a jolt above 1.8 g on any one axis counts.
		if ((Mathf.Abs(Input.acceleration.z) > ShakeAmplitude || Mathf.Abs(Input.acceleration.x) > ShakeAmplitude || Mathf.Abs(Input.acceleration.y) > ShakeAmplitude) && TimeCountDown > 0)
        {
			return true;
        }
		return false;
	}
	
	public void F_TEST()
	{
		IsTest = true;
	}
	//归零的接口
	public void F_ReSetFun()
	{
		// The total is sent before being zeroed, so the server receives this round's count.
		m_DBManager.m_XianFuPropsDB.SendNet_GETSILVER_TREE (successCont);
		TimeCountDown = 6;
		successCont = 0;
		ShakeCD = 5;
		
		gameObject.GetComponent<GoldTreePre>().F_ReSetFun();
		
		//刷怪
		GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>().F_DelegateEM(EM_GAMEEVENT.MonsterMode,null,null);
	}
	
	public void F_ShakeTimeSwitch_Start()
	{
		sys_ShakeCD.Enabled = true;
	}
	
	public void F_TimeCountDown_Start()
	{
		sys_TimeCountDown.Enabled = true;
	}
	
 
	  
}
