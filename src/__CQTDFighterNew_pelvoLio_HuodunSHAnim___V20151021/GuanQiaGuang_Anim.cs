/*
 * Scales a glow object in two steps. InitInfo records its original scale and multiplies x and y by
 * changeScalePre. F_Change_ScaleTo then uses iTween to move linearly to the original scale times
 * changeScalePre0 over changeScaleTime0 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Timers;

public class GuanQiaGuang_Anim : MonoBehaviour
{
		public  GameObject       TagetObj;
		public  float            changeScalePre;
		public  float            changeScalePre0;
		public  float            changeScaleTime0;
	
		private Vector3          TagetObj_Scale_vec;
		
		
		// Use this for initialization
		void Start ()
		{
				InitInfo ();
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}
	
		public void InitInfo ()
		{
				TagetObj_Scale_vec = new Vector3 (TagetObj.transform.localScale.x, TagetObj.transform.localScale.y, TagetObj.transform.localScale.z);
				TagetObj.transform.localScale = new Vector3 (TagetObj.transform.localScale.x * changeScalePre, TagetObj.transform.localScale.y * changeScalePre, TagetObj.transform.localScale.z);
		}
	
	
		//--- 大小变化
		public void F_Change_ScaleTo ()
		{
		
		
				Hashtable  mHashtable = new Hashtable ();
				// The target is relative to the recorded scale, not the current one: original 1,
				// changeScalePre 0.2 and changeScalePre0 1.5 go from 0.2 to 1.5, and z is scaled
				// too.
				Vector3 ChangeScale = new Vector3 (TagetObj_Scale_vec.x * changeScalePre0, TagetObj_Scale_vec.y * changeScalePre0, TagetObj_Scale_vec.z * changeScalePre0);
				mHashtable.Add ("scale", ChangeScale);
				mHashtable.Add ("time", changeScaleTime0);
				mHashtable.Add ("easeType", iTween.EaseType.linear);
		
				iTween.ScaleTo (TagetObj, mHashtable);
		
		}
}
