/*
 * Opens the update UI at startup, at once or, for the Wan37 game type, after showing a default
 * sprite and calling the device layer. F_StartTimer hides the sprite, waits 1.5 seconds, then sets
 * a flag that Update turns into the panel switch.
 */
using UnityEngine;

public class Z_ZTestPanel : MonoBehaviour {
	#region 变量
	public GamePanelManager n_PanelManager;
	public UIFilledSprite n_37WanDefault;
	private System.Timers.Timer n_BeginTimer;
	private DBManager n_DBManager;
	private bool n_ShowPanelStatus;
	#endregion

	#region 生命周期
	void Start () {
		n_DBManager = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ();
		if (n_DBManager.V_GameType == EM_GameVerType.Wan37)
		{
			n_37WanDefault.enabled = true;
			n_DBManager.m_DeviceFun.F_Wan37ShowUpdateUI();
		}else{
			n_PanelManager.F_SelectUI(GamePanelManager.LoginUIType.UpdateUI);
		}
	}

	void Update()
	{
		if (n_ShowPanelStatus)
		{
			n_ShowPanelStatus = false;
			n_PanelManager.F_SelectUI(GamePanelManager.LoginUIType.UpdateUI);
		}
	}
	#endregion

	#region 回调函数
	void F_StartTimer()
	{
		n_37WanDefault.enabled = false;
		n_BeginTimer = new System.Timers.Timer(1500);
		n_BeginTimer.Elapsed += new System.Timers.ElapsedEventHandler(F_TimerEnd);
		// One-shot: Elapsed fires once, on a pool thread rather than Unity's main thread, so the
		// handler only sets a flag.
		n_BeginTimer.AutoReset = false;
		n_BeginTimer.Start();
		n_BeginTimer.Enabled = true;
	}
	
	void F_TimerEnd(object source, System.Timers.ElapsedEventArgs e)
	{
		n_ShowPanelStatus = true;
	}
	#endregion
}
