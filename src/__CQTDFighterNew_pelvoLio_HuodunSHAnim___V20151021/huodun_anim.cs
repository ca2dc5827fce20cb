/*
 * Plays three looping frame animations at once for the huodun effect. Init binds each AnimHandle
 * to its sprite and loads its atlases, Start plays them, and Update must drive all three every
 * frame through F_Update.
 */
using UnityEngine;
using System.Timers;


public class huodun_anim : MonoBehaviour
{
		public UISprite Taget;
		public UISprite Taget01;
		public UISprite Taget02;
	
		public UIAtlas[] UIAtlas_Anim;
		public UIAtlas[] UIAtlas_Anim01;
	
		public int FrameSpeed = 12;
		private int FrameCount = 5;
	
		private AnimHandle m_playAnimHandle = new AnimHandle ();
		private AnimHandle m_playAnimHandle01 = new AnimHandle ();
		private AnimHandle m_playAnimHandle02 = new AnimHandle ();
		
		private GameSoundManager script_GameSoundManager;
		
		// Use this for initialization
		void Start ()
		{
				Init ();
		
		
				Play (null);
		
		}
		
		// Update is called once per frame
		void Update ()
		{
				m_playAnimHandle.F_Update ();
				m_playAnimHandle01.F_Update ();
				m_playAnimHandle02.F_Update ();
		
		}
	
		private void Init ()
		{
				m_playAnimHandle.F_SetPlayAnimObj (Taget);
				// FrameSpeed is copied once here, so changing it after Start does not reach the
				// handles.
				m_playAnimHandle.AnimPlaySpeed = FrameSpeed;
				for (int i = 0; i < UIAtlas_Anim.Length; i++) {
						m_playAnimHandle.F_AddAnimAtlas (UIAtlas_Anim [i]);
				}
		
				m_playAnimHandle01.F_SetPlayAnimObj (Taget01);
				m_playAnimHandle01.AnimPlaySpeed = FrameSpeed;
				for (int i = 0; i < UIAtlas_Anim01.Length; i++) {
						m_playAnimHandle01.F_AddAnimAtlas (UIAtlas_Anim01 [i]);
				}
		
		
				// The third handle takes its frames from UIAtlas_Anim01, the same atlases as the
				// second.
				m_playAnimHandle02.F_SetPlayAnimObj (Taget02);
				m_playAnimHandle02.AnimPlaySpeed = FrameSpeed;
				for (int i = 0; i < UIAtlas_Anim01.Length; i++) {
						m_playAnimHandle02.F_AddAnimAtlas (UIAtlas_Anim01 [i]);
				}
		
		}
		
		

		// 播放动画
		public void Play (CustomDelegate.AppDelegate _appDele = null)
		{
				// _appDele is not forwarded; every handle is started with null.
				m_playAnimHandle.F_StartPlayAnim (true, true, null);
				m_playAnimHandle01.F_StartPlayAnim (true, true, null);
				m_playAnimHandle02.F_StartPlayAnim (true, true, null);
				
		
		}
		
		// 播放动画 -- 动画帧判断完毕之后，继续循环
		public void F_Play_LoopTrue ()
		{
		
		
				// These two methods restart or stop only the first handle; the other two keep
				// playing as they were.
				m_playAnimHandle.F_StartPlayAnim (true, true, null);
		
		}
		
		// 停止播放动画
		public void F_Stop_LoopTrue ()
		{
		
		
				m_playAnimHandle.F_StopPlayAnim ();
			
		
		}
	
}
