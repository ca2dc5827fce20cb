/*
 * Groups one formation icon's widgets and pushes the same tag and captain indices into both of its
 * buttons, so either click reports the same slot.
 */
using UnityEngine;

public class IconManager : MonoBehaviour {
	
	public MainUIButton n_BtnChange;
	public MainUIButton n_BtnIcon;
	public UILabel n_LabelLevel;
	public UIFilledSprite n_IconFrame;
	public UISprite n_CaptainFrame;
	public UISprite n_CaptainTitle;
	
	public void F_SetIconTagIndex(int TagIndex, int CaptainIndex)
	{
		n_BtnChange.F_SetIconTagIndex(TagIndex, CaptainIndex);
		n_BtnIcon.F_SetIconTagIndex(TagIndex, CaptainIndex);
	}
}
