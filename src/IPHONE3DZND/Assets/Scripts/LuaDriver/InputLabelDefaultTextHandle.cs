/*
 * Every frame, updates the target label according to the chosen style. Color switches between the
 * default and active colours. IsPassword masks the text only while it differs from defaultText.
 */
using UnityEngine;

public class InputLabelDefaultTextHandle : MonoBehaviour {
	

	public UILabel targetLabel;
	public string defaultText;
	public Color defaultColor;
	public Color activeColor;
	
	public enum Style
	{
		Color,
		IsPassword,
		/// <summary>
		/// Update has no case for Enable, so with this style it changes nothing.
		/// </summary>
		Enable,
	}
	public Style style;
	
	void Update ()
	{		
		switch (style) {
		case  Style.Color:
			if (targetLabel.text == defaultText) {
				targetLabel.color = defaultColor;
			} else {
				targetLabel.color = activeColor;
			}
			break;
		case  Style.IsPassword:
			if (targetLabel.text == defaultText) {
				targetLabel.password = false;
			} else {
				targetLabel.password = true;
			}
			break;
		}
	}
}
