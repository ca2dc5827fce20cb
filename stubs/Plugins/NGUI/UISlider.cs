// Stands in for NGUI 2.x (the UI asset-store package): UISlider. It keeps its value from
// 0 to 1, shows it on its foreground (fill amount, or width), and tells functionName on
// eventReceiver when it changes.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public Transform foreground;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	[SerializeField] float rawValue = 1f;

	bool mInit;
	Vector3 mFullScale;

	public float sliderValue
	{
		get { return rawValue; }
		set { Set(value, false); }
	}

	void Start() { Set(rawValue, true); }

	void Set(float value, bool force)
	{
		float val = Mathf.Clamp01(value);
		if (!force && rawValue == val) return;
		rawValue = val;
		if (foreground != null)
		{
			UIFilledSprite filled = foreground.GetComponent<UIFilledSprite>();
			if (filled != null) filled.fillAmount = val;
			else
			{
				if (!mInit) { mInit = true; mFullScale = foreground.localScale; }
				foreground.localScale = new Vector3(mFullScale.x * val, mFullScale.y, mFullScale.z);
			}
		}
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, val, SendMessageOptions.DontRequireReceiver);
	}
}
