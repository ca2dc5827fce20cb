/*
 * Periodically gives a monster a speed-up, using the same hand-off as the timer: the Elapsed flag
 * is picked up by Update, which starts UseSkill. UseSkill calls MonstPre.ActiveSpeedUp and freezes
 * MonstPre. UpdateSpeedUpOfSkill then runs three phases. First comes a 30-frame shrink, grow and
 * shrink while frozen. Next is a shadow phase that spawns a BossShadowEffect copy of the monster's
 * sprite object every second frame. After the end time, the monster grows back to scale 1.
 * SetParmeter must run before Start.
 */
using UnityEngine;
using System.Timers;
 
public class SpeedUpSkill : MonoBehaviour
{
	//-- 数据管理器脚本
	 private DBManager script_DBManager;
	private	float nReduceSpeedTime;
	private bool nIsActiveUseSkill = false;		// 开启使用技能
	private bool nIsUseSkill = false;
	private bool nIsMonstPause = false;
	private System.Timers.Timer m_UseSkillTimer=null;
	private Transform nMyTransform;
	private int nAttackFrame = 0;
	private	MonstPre nMonstPre;
	private int nlastTime;
	private int nTimer;
	private float nSpeedUpValue = 1.0f;
	private float nScaleValue = 1.0f;
	
	
	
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
			
		m_UseSkillTimer.Interval = nTimer;
		m_UseSkillTimer.AutoReset = true;
		m_UseSkillTimer.Enabled = true;		
		
		nMyTransform = this.transform;
		nMonstPre = this.GetComponent<MonstPre>();
		
	}
	private void Update()
	{
		if(nIsActiveUseSkill){
			nIsActiveUseSkill = false;
			UseSkill();
		}else if(nIsUseSkill){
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
		 if(script_DBManager.mIsPause)
		 	return;
		 		
		nIsActiveUseSkill = true;	
	}
	
	public void UseSkill()
	{
		nIsUseSkill =true;
		
		nReduceSpeedTime = (int)Time.timeSinceLevelLoad + nlastTime;
		// The speed-up is handed to MonstPre with the same duration that sets the end time here.
		nMonstPre.ActiveSpeedUp(nSpeedUpValue,nlastTime);
		// 怪物静止
		nMonstPre.enabled = false;
		nIsMonstPause = true;
	}
	
	
	// 设置参数
	public void SetParmeter(float _speedupvalue,float _scalevalue,int _timer,int _lastTime)
	{
		nSpeedUpValue = _speedupvalue;
		nScaleValue = _scalevalue;
		
		nTimer = _timer * 1000;
		nlastTime = _lastTime;
	}
	
	
	private void UpdateSpeedUpOfSkill()
	{
		 if(script_DBManager.mIsPause)
		 	return;
		 
		if(nReduceSpeedTime > (int)Time.timeSinceLevelLoad)
		{			
			// x and y go down by 0.9 ten times, back up, then down again, leaving them at about
			// 0.35 of their start; frame 30 unfreezes MonstPre.
			if(nIsMonstPause)
			{
				//缩小
				if(nAttackFrame < 10)
				{
					Vector3 tTransform = nMyTransform.localScale;
					nMyTransform.localScale = new Vector3(tTransform.x * 0.9f,tTransform.y * 0.9f,tTransform.z);
				}
				else if(nAttackFrame < 20)
				{				
					Vector3 tTransform = nMyTransform.localScale;
					nMyTransform.localScale = new Vector3(tTransform.x / 0.9f,tTransform.y / 0.9f,tTransform.z);
				}
				else if(nAttackFrame < 30)
				{
					Vector3 tTransform = nMyTransform.localScale;
					nMyTransform.localScale = new Vector3(tTransform.x * 0.9f,tTransform.y * 0.9f,tTransform.z);
				}
				else
				{
					nAttackFrame = 0;
					nIsMonstPause = false;
					nMonstPre.enabled = true;
					nMonstPre.SetMaxInt(680);
					return;
				}
				nAttackFrame++;
			}
			else
			{
				nAttackFrame++;
				
				// nAttackFrame counts 1, 2 here, so a shadow is spawned every second frame and the
				// counter restarts.
				if(nAttackFrame > 1)
				{
					GameObject nTempShadowObj = (GameObject)Instantiate(nMonstPre.GetMonstMicObj());
					nTempShadowObj.transform.parent = nMonstPre.transform.parent;
					// The copy takes the sprite object's scale times the monster's current shrink
					// factor, so shadows match the shrunken size.
					nTempShadowObj.transform.localScale = nMyTransform.localScale.x * nMonstPre.GetMonstMicObj().transform.localScale;
					nTempShadowObj.transform.position = nMonstPre.GetMonstMicObj().transform.position;
					nTempShadowObj.AddComponent<BossShadowEffect>();
					nAttackFrame = 0;
				}
			}
				
		}
		else
		{
			//放大
			if(nAttackFrame < 10)
			{
				// Growing starts from whatever nAttackFrame was left: 0 or 1 from the shadow phase
				// gives 10 or 9 divisions by 0.9, and 10 or more gives none. The scale is then
				// snapped to 1 and the skill ends.
				Vector3 tTransform = nMyTransform.localScale;
				nMyTransform.localScale = new Vector3(tTransform.x /0.9f,tTransform.y /0.9f,tTransform.z);
			}
			else
			{
				nMyTransform.localScale = new Vector3(1,1,1);
					
				nAttackFrame = 0;
				nIsUseSkill =false;
				return;
			}
			nAttackFrame++;
		}
	}
}
