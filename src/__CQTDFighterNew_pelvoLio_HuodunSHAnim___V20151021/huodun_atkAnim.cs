/*
 * Applies periodic damage while a looping attack animation plays. SetTop_UI_Mgr, SetMonstPre and
 * SetParmeter must all be called before the first Update. Update then deals one hit per second
 * through Top_UI_Mgr. It destroys the object once the monster dies or the hit count passes
 * natkLastTime.
 */
using UnityEngine;
using System;
using System.Timers;


public class huodun_atkAnim : MonoBehaviour
{
		public UISprite Taget;
		public UIAtlas[] UIAtlas_Anim;
	
 		private float nLastTimer;
		public Top_UI_Mgr nTop_UI_Mgr;
		private int nNumAtk = 0;
		private MonstPre nMonstPre;
		private int natkLastTime;
		private float nAtkValue;
	
		public int FrameSpeed = 12;
		private int FrameCount = 5;
	
		private AnimHandle m_playAnimHandle = new AnimHandle ();
		
		
		private GameSoundManager script_GameSoundManager;
		
	
	public void SetTop_UI_Mgr(Top_UI_Mgr _obj)
	{
		nTop_UI_Mgr = _obj;
	}
		
		public void SetMonstPre(MonstPre _MonstPre)
		{
			nMonstPre = _MonstPre;
		}
		
		
			
		// Use this for initialization
		void Start ()
		{
				Init ();
				Play (null);
				
				nLastTimer = Time.timeSinceLevelLoad;	
		}
		
		// Update is called once per frame
		void Update ()
		{
				
				m_playAnimHandle.F_Update ();
				if(nMonstPre.m_life <= 0)
				{
					UnityEngine.Object.DestroyImmediate(this.gameObject);
				}
				else if(nLastTimer+nNumAtk + 1 < Time.timeSinceLevelLoad )
				{
					// Hit k (counting from 0) lands once more than k + 1 seconds have passed since
					// Start, at most one per frame. Damage is the player's current HP times
					// nAtkValue, truncated, e.g. 200 × 0.1 = 20.
					nTop_UI_Mgr.SetAttackPlayerAnim((int)(nTop_UI_Mgr.GetPlayerCurrHP() * nAtkValue));
					nNumAtk++;
					Debug.LogError("nNumAtk______" + nNumAtk);
				}
				// nNumAtk must exceed natkLastTime, so natkLastTime 3 gives four hits.
				if(nNumAtk > natkLastTime)
				{
					UnityEngine.Object.DestroyImmediate(this.gameObject);
				}
		}
	
		private void Init ()
		{
				m_playAnimHandle.F_SetPlayAnimObj (Taget);
				m_playAnimHandle.AnimPlaySpeed = FrameSpeed;
				for (int i = 0; i < UIAtlas_Anim.Length; i++) {
						m_playAnimHandle.F_AddAnimAtlas (UIAtlas_Anim [i]);
				}
		}
		
		// 播放动画
		public void Play (CustomDelegate.AppDelegate _appDele = null)
		{
				m_playAnimHandle.F_StartPlayAnim (true, true, null);
		}
	

		public void SetParmeter( int _atkLastTime,float _AtkValue)
		{
			
			
			natkLastTime = _atkLastTime;
			nAtkValue = _AtkValue;
			
		}
		
}
