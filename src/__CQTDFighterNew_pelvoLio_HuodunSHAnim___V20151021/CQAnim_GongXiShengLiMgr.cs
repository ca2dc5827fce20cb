/*
 * Sequences a congratulations panel. Init hides the sprites and starts a 100 ms
 * System.Timers.Timer whose handler, running off the main thread, only raises switch flags at set
 * elapsed times. Update then starts each part's fade and scale animations on the main thread. Each
 * switch goes 0 (waiting), then 1 (requested), then 2 (done), so every part plays once.
 */
using UnityEngine;
using System.Timers;

public class CQAnim_GongXiShengLiMgr : MonoBehaviour
{
		//-- 恭喜升级下的掌声动画
		public  GuanQiaFont_GXSL_Anim     Font_GXSL;
		public  GuanQiaHengFu_Anim        Sprite_Heng3Fu;
		public  GuanQiaStar_Anim          L_XingXing;
		public  GameObject                 Sprite_Guang;
		
		private System.Timers.Timer m_TimeControler;
		private float timeCount = 0.0f;
	
		private int Font_GXSL_Switch = 0;
		private int Sprite_Heng3Fu_Switch = 0;
		private int L_XingXing_Switch = 0;
		private int Sprite_Guang_Switch = 0;
	
		// Use this for initialization
		void Start ()
		{
				Init ();
		}
		
		// Update is called once per frame
		void Update ()
		{
				if (Font_GXSL_Switch == 1) {
						Font_GXSL_Switch = 2;
						Font_GXSL.F_Change_FadeTo ();
						Font_GXSL.F_Change_ScaleTo ();
				}
			
				if (Sprite_Heng3Fu_Switch == 1) {
						Sprite_Heng3Fu_Switch = 2;
						Sprite_Heng3Fu.F_Change_FadeTo ();
						Sprite_Heng3Fu.F_Change_ScaleTo ();
				}
			
				if (L_XingXing_Switch == 1) {
						L_XingXing_Switch = 2;
						L_XingXing.GetComponent<UISprite> ().enabled = true;
						L_XingXing.F_ChangeStar_MoveBy ();
						L_XingXing.F_ChangeStar_ScaleTo ();
			
				}
			
				if (Sprite_Guang_Switch == 1) {
						Sprite_Guang_Switch = 2;
						Sprite_Guang.GetComponent<UISprite> ().enabled = true;
						Sprite_Guang.GetComponent<GuanQiaAlpha> ().F_PlayAnim ();
						Sprite_Guang.GetComponent<GuanQiaGuang_Anim> ().F_Change_ScaleTo ();
			
			
				}
		
		}
	
		private void Init ()
		{
				Font_GXSL.F_Change_Font (false, false);
				Sprite_Heng3Fu.GetComponent<UISprite> ().enabled = false;
				L_XingXing.GetComponent<UISprite> ().enabled = false;
				Sprite_Guang.GetComponent<UISprite> ().enabled = false;
		
		
				if (m_TimeControler == null) {
						m_TimeControler = new System.Timers.Timer (100);
			
						// Each tick adds 0.1 to timeCount. The font and stars are requested when
						// it equals 0.2, and the glow when it equals 0.5. The timer keeps ticking
						// afterwards.
						m_TimeControler.Elapsed += new ElapsedEventHandler ((object sender, ElapsedEventArgs e) => {
				
								timeCount += 0.1f;
				
								if (timeCount == 0.2f) {
										Font_GXSL_Switch = 1;
										L_XingXing_Switch = 1;
								} else
										if (timeCount == 0.5f) {
					
												Sprite_Guang_Switch = 1;
										}
				
				
				
						});
			
						m_TimeControler.AutoReset = true;
						m_TimeControler.Enabled = true;
				}
		
				// The banner needs no delay: it is requested at once and starts on the first
				// Update.
				Sprite_Heng3Fu_Switch = 1;
		}
}
