/*
 * Animates a banner. A 100 ms System.Timers.Timer, enabled by F_Change_FadeTo, swaps which of two
 * banner sprites is shown through flags that Update applies on the main thread. F_Change_ScaleTo
 * runs three chained iTween scale stages, each started by the previous stage's oncomplete
 * callback. All scales are factors of the scale InitInfo records.
 */
using UnityEngine;
using System.Collections;
using System.Timers;

public class GuanQiaHengFu_Anim : MonoBehaviour
{

		public  GameObject       TagetObj;
		public  UISprite         Sprite_Heng3Fu;
		public  UISprite         Sprite_eng3Fu_bai;
		public  float            changeScalePre;
		public  float            changeScalePre0;
		public  float            changeScaleTime0;
		public  float            changeScalePre1;
		public  float            changeScaleTime1;
		public  float            changeScalePre2;
		public  float            changeScaleTime2;
	
		private Vector3          TagetObj_Scale_vec ;
		private System.Timers.Timer m_TimeControl;
		private float timeCount = 0.0f;
	
		/// <summary>
		/// Each flag goes 0, then 1 when the timer requests the swap, then 2 once Update has done
		/// it, so each swap runs once.
		/// </summary>
		private int FadeTo_Part0 = 0;
		private int FadeTo_Part1 = 0; 
	
		// Use this for initialization
		void Start ()
		{
				InitInfo ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (FadeTo_Part0 == 1) {
						FadeTo_Part0 = 2;
						Change_FadeTo (true, false);
				}
				if (FadeTo_Part1 == 1) {
						FadeTo_Part1 = 2;
						Change_FadeTo (false, true);
				}
		
		}
	
	
	
	
		void OnDestroy ()
		{
		
		}
	
		public void InitInfo ()
		{
				// Recorded once; calling InitInfo again after a stage has run would record the
				// scaled size instead.
				TagetObj_Scale_vec = new Vector3 (TagetObj.transform.localScale.x, TagetObj.transform.localScale.y, TagetObj.transform.localScale.z);
		
				if (m_TimeControl == null) {
						m_TimeControl = new System.Timers.Timer (100);
						m_TimeControl.Elapsed += new ElapsedEventHandler (AddTime);
						m_TimeControl.AutoReset = true;
				}
		
		}
	
		public void F_Change_FadeTo ()
		{
				// Does nothing if InitInfo has not yet created the timer.
				if (m_TimeControl != null) {
						m_TimeControl.Enabled = true;
				}
		
		}
	
		private void AddTime (object source, ElapsedEventArgs e)
		{
				timeCount += 0.1f;
		
				// The first tick (0.1) shows Heng3Fu and hides the bai sprite, and the second
				// (0.2) reverses that; later ticks match neither value.
				if (timeCount == 0.2f) {
						FadeTo_Part0 = 1;
				} else if (timeCount == 0.1f) {
						FadeTo_Part1 = 1;
				}
		
		}
	
		private void Change_FadeTo (bool FG, bool BG)
		{
				Sprite_eng3Fu_bai.enabled = FG;
				Sprite_Heng3Fu.enabled = BG;
		}
	
		//--- 大小变化
		public void F_Change_ScaleTo ()
		{
		
				Hashtable  mHashtable = new Hashtable ();
				Vector3 ChangeScale = new Vector3 (TagetObj_Scale_vec.x * changeScalePre0, TagetObj_Scale_vec.y * changeScalePre0, TagetObj_Scale_vec.z * changeScalePre0);
				mHashtable.Add ("scale", ChangeScale);
				mHashtable.Add ("time", changeScaleTime0);
				mHashtable.Add ("easeType", iTween.EaseType.linear);
				// iTween calls the oncomplete method by name on this object, so
				// Change_ScaleTo_PartTwo and Change_ScaleTo_PartThree must keep these exact names
				// even though nothing in C# calls them.
				mHashtable.Add ("oncompletetarget", this.gameObject);
				mHashtable.Add ("oncomplete", "Change_ScaleTo_PartTwo");
		
				iTween.ScaleTo (TagetObj, mHashtable);
		
		}
	
		//----  UI变化动画
		private void Change_ScaleTo_PartTwo ()
		{
				Hashtable  mHashtable = new Hashtable ();
				Vector3 ChangeScale = new Vector3 (TagetObj_Scale_vec.x * changeScalePre1, TagetObj_Scale_vec.y * changeScalePre1, TagetObj_Scale_vec.z * changeScalePre1);
				mHashtable.Add ("scale", ChangeScale);
				mHashtable.Add ("time", changeScaleTime1);
				mHashtable.Add ("easeType", iTween.EaseType.linear);
				mHashtable.Add ("oncompletetarget", this.gameObject);
				mHashtable.Add ("oncomplete", "Change_ScaleTo_PartThree");
		
				iTween.ScaleTo (TagetObj, mHashtable);
		
		}
	
	
		/// <summary>
		/// This is the final stage, so no callback is set and the chain stops here.
		/// </summary>
		private void Change_ScaleTo_PartThree ()
		{
				Hashtable  mHashtable = new Hashtable ();
				Vector3 ChangeScale = new Vector3 (TagetObj_Scale_vec.x * changeScalePre2, TagetObj_Scale_vec.y * changeScalePre2, TagetObj_Scale_vec.z * changeScalePre2);
				mHashtable.Add ("scale", ChangeScale);
				mHashtable.Add ("time", changeScaleTime2);
				mHashtable.Add ("easeType", iTween.EaseType.linear);
		
				iTween.ScaleTo (TagetObj, mHashtable);
		
		}
}
