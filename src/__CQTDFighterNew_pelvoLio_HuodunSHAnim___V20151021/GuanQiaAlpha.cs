/*
 * Fades a sprite's alpha up and down on a 100 ms System.Timers.Timer. The Elapsed handler only
 * sets bSwitch, and Update applies one alpha step per tick on the main thread. UseTime lists the
 * seconds each successive fade takes, alternating direction and starting from AlphaAddOrMus.
 * F_PlayAnim starts the timer and must come after init has created it.
 */
using UnityEngine;
using System.Timers;

public class GuanQiaAlpha : MonoBehaviour
{
		
		public  GameObject        TagetObj;
		public  float[]           UseTime;
		public  bool              AlphaAddOrMus;
		private System.Timers.Timer m_TimeControler;
		private float timeCount = 0.0f;
		private bool bSwitch = false;
		private int RunCount = 0;
		private int RunCount_Index = 0;
		
		
		// Use this for initialization
		void Start ()
		{
				init ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (bSwitch) {
						bSwitch = false;
						ChangeAlphaByTime ();
				}
				
		}
	
		void OnDestroy ()
		{
		
		
				if (m_TimeControler != null) {
						m_TimeControler.Enabled = false;
				}
		}
		
		private void init ()
		{
				RunCount_Index = 0;
				// UseTime needs at least one entry; each duration is turned into a truncated count
				// of 0.1 s ticks.
				RunCount = (int)(UseTime [RunCount_Index] / 0.1f);
		
		
				
				if (m_TimeControler == null) {
						m_TimeControler = new System.Timers.Timer (100);
			
						m_TimeControler.Elapsed += new ElapsedEventHandler (
								(object sender, ElapsedEventArgs e) => {
					
					
								timeCount += 0.1f;
								bSwitch = true;
								
								
								
								
								});
			
				}
		
		}
		
		public void F_PlayAnim ()
		{
				m_TimeControler.Enabled = true;
		}
		
		
		private void ChangeAlphaByTime ()
		{
				float AlphaValue = 0.0f;
				
				if (RunCount != 0) {
						// The step per tick is 1/RunCount, e.g. 0.1 for 10 ticks; a duration under
						// 0.1 s gives 0, and the alpha then stops changing.
						AlphaValue = 1f / RunCount;
				}
		
				if (AlphaAddOrMus) {
						TagetObj.GetComponent<UISprite> ().color = new Color (1f, 1f, 1f, TagetObj.GetComponent<UISprite> ().color.a + AlphaValue);
						// Going past 1, or below 0 in the other branch, clamps the alpha, flips
						// the direction and moves to the next duration.
						if (TagetObj.GetComponent<UISprite> ().color.a > 1f) {
					
								TagetObj.GetComponent<UISprite> ().color = new Color (1f, 1f, 1f, 1f);
								AlphaAddOrMus = !AlphaAddOrMus;
																
								RunCount_Index++;
								if (RunCount_Index <= UseTime.Length - 1) {
										RunCount = (int)(UseTime [RunCount_Index] / 0.1f);
								}
						}
				} else {
						TagetObj.GetComponent<UISprite> ().color = new Color (1f, 1f, 1f, TagetObj.GetComponent<UISprite> ().color.a - AlphaValue);
						if (TagetObj.GetComponent<UISprite> ().color.a < 0f) {
					
								TagetObj.GetComponent<UISprite> ().color = new Color (1f, 1f, 1f, 0f);
								AlphaAddOrMus = !AlphaAddOrMus;
																				
								RunCount_Index++;
								if (RunCount_Index <= UseTime.Length - 1) {
										RunCount = (int)(UseTime [RunCount_Index] / 0.1f);
								}
						}
				}
		
				// After the last duration the timer is switched off, leaving the sprite at its
				// final alpha.
				if (RunCount_Index > UseTime.Length - 1) {
						m_TimeControler.Enabled = false;
				}
		
		
		}
}
