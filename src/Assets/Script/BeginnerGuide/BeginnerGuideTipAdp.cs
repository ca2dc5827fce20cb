/*
 * Widens the tip background once at Start to the label's character count times unitWidth, keeping
 * its height.
 */
using UnityEngine;
//相应x调整提示对话框适配脚本

public class BeginnerGuideTipAdp : MonoBehaviour
{
		public UILabel word;
		public UISlicedSprite myBgBar;
		public float unitWidth;

		public BeginnerGuideTipAdp ()
		{
		}
		// Use this for initialization
		void Start ()
		{

		string tmpContent = word.text;
		float hy = myBgBar.transform.localScale.y;
		//调整gui宽度
		myBgBar.transform.localScale = new Vector3 (tmpContent.Length * unitWidth, hy, 1);

		}

}
