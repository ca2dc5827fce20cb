/*
 * Runs a timed skill that freezes a monster, pulses its scale and then shows a fire-shield
 * animation until the skill's duration ends. A System.Timers timer ticks every nTimer milliseconds
 * and only raises a flag. Update reads that flag on Unity's main thread and calls UseSkill, which
 * disables MonstPre and records the end time. While nIsUseSkill is set, each frame runs
 * UpdateSpeedUpOfSkill, which plays a 20-frame shrink and grow pulse and then spawns the animation
 * prefab. When time runs out it restores the monster and destroys the prefab.
 */
using UnityEngine;
using System.Timers;
 
public class HuodunSkill : MonoBehaviour
{
	//-- 数据管理器脚本
	 private DBManager script_DBManager;
	/// <summary>
	/// Level time in whole seconds at which the skill ends.
	/// </summary>
	private	float nReduceSpeedTime;
	/// <summary>
	/// Set on the timer's thread and consumed in Update, so the Unity calls in UseSkill happen on
	/// the main thread.
	/// </summary>
	private bool nIsActiveUseSkill = false;		// 开启使用技能
	private bool nIsUseSkill = false;
	private bool nIsMonstPause = false;
	private System.Timers.Timer m_UseSkillTimer=null;
	private Transform nMyTransform;
	/// <summary>
	/// Frames into the pulse: 0–9 shrink, 10–19 grow, 20 finishes.
	/// </summary>
	private int nAttackFrame = 0;
	private MonstPre nMonstPre;
	private	int natkLastTime;
	private	float nAtkValue;
	private int nlastTime;
	private int nTimer;
	GameObject nHuodun_anim_Obj;
	
	private void Start()
	{	
		if(script_DBManager == null)
		{ 
			
			GameObject DBMgrObj = GameObject.FindGameObjectWithTag("DBManager");
			script_DBManager = DBMgrObj.GetComponent<DBManager>();
		}
		
		if(m_UseSkillTimer == null){
			m_UseSkillTimer = new System.Timers.Timer();
			m_UseSkillTimer.Elapsed += new ElapsedEventHandler(Timer_Use_Skill);
		}
			
		// Start reads nTimer here, so SetParmeter has to be called before Start.
		m_UseSkillTimer.Interval = nTimer;
		m_UseSkillTimer.AutoReset = true;
		m_UseSkillTimer.Enabled = true;
		
		nMyTransform = this.transform;
		nMonstPre = this.GetComponent<MonstPre>();
		
	}
	private void Update()
	{
		if(nIsActiveUseSkill)
		{
			nIsActiveUseSkill = false;
			UseSkill();
		}
		else if(nIsUseSkill)
		{
			UpdateSpeedUpOfSkill();
		}
	}
	
	void OnDestroy()
	{
		if(m_UseSkillTimer != null){
			m_UseSkillTimer.Enabled = false;
			m_UseSkillTimer.Close();
			m_UseSkillTimer.Dispose();
		}
	}
	
	
	private void Timer_Use_Skill(object source,ElapsedEventArgs e)
	{
		 // Ticks that arrive while paused are dropped, not queued.
		 if(script_DBManager.mIsPause)
		 	return;
		 		
		nIsActiveUseSkill = true;	
	}
	
	public void UseSkill()
	{
		nIsUseSkill =true;
		
		// For example, at timeSinceLevelLoad 12.7 with nlastTime 3, this gives 15, so the skill
		// runs while the truncated time is 12, 13 and 14.
		nReduceSpeedTime = (int)Time.timeSinceLevelLoad + nlastTime;
		// 怪物静止
		nMonstPre.enabled = false;
		nIsMonstPause = true;
	}
	
	
	// 设置参数
	public void SetParmeter(int _timer,int _lastTime,int _atkLastTime,float _AtkValue)
	{
		natkLastTime = _atkLastTime;
		nAtkValue = _AtkValue;
		
		// Converts seconds to the milliseconds the timer expects, so 5 becomes 5000.
		nTimer = _timer * 1000;
		nlastTime = _lastTime;
	}
	public int GetAtkLastTime()
	{
		return natkLastTime;
	}
	public float GetAtkValue()
	{
		return nAtkValue;
	}
	
	
	private void UpdateSpeedUpOfSkill()
	{
		 if(script_DBManager.mIsPause)
		 	return;
		
		if(nReduceSpeedTime > (int)Time.timeSinceLevelLoad)
		{			
			if(nIsMonstPause)
			{
				//缩小
				if(nAttackFrame < 10)
				{
					Vector3 tTransform = nMyTransform.localScale;
					// Z is left alone. After 10 frames, x and y are at about 0.95^10 ≈ 0.60 of
					// their starting size.
					nMyTransform.localScale = new Vector3(tTransform.x * 0.95f,tTransform.y * 0.95f,tTransform.z);
				}
				else if(nAttackFrame < 20)
				{				
					Vector3 tTransform = nMyTransform.localScale;
					nMyTransform.localScale = new Vector3(tTransform.x / 0.95f,tTransform.y / 0.95f,tTransform.z);
				}
				else
				{
										
					nMyTransform.localScale = new Vector3(1,1,1);
					
					nAttackFrame = 0;
					nIsMonstPause = false;
					nMonstPre.enabled = true;
					
					// Clearing nIsMonstPause means this branch runs once per activation, and the
					// null check keeps a single prefab instance.
					if(nHuodun_anim_Obj == null)
					{
						nHuodun_anim_Obj = (GameObject)Instantiate(Resources.Load("BossSkill/huodun_skill/huodun_anim_prefab"));
						nHuodun_anim_Obj.transform.parent = this.transform;
						nHuodun_anim_Obj.transform.localScale = new Vector3(1f,1f,1f);
						nHuodun_anim_Obj.transform.localPosition = new Vector3(0f,0f,1f);
					}
					
					return;
				}
				nAttackFrame++;
			}
			
		}
		else
		{
			// Duration over: undo the freeze and pulse, remove the prefab, and stop per-frame
			// updates until the next tick.
			nMyTransform.localScale = new Vector3(1,1,1);
			
			nAttackFrame = 0;
			nIsMonstPause = false;
			nMonstPre.enabled = true;
			
			if(nHuodun_anim_Obj != null)
			{
				Destroy(nHuodun_anim_Obj);
			}
			
			nIsUseSkill =false;
		}
	}
	public bool IsUseSkill()
	{
		return nIsUseSkill;	
	}
}
