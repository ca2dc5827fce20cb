// Stands in for NGUI 2.x (the UI asset-store package): UICheckbox, a toggle. It keeps
// whether it is checked, shows it on checkSprite, unchecks the others of its radio group,
// and tells functionName on eventReceiver (itself by default) when the state changes.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public UISprite checkSprite;
	public bool startsChecked = true;
	public Transform radioButtonRoot;
	public bool optionCanBeNone = false;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	bool mChecked = true;
	bool mStarted = false;

	public bool isChecked
	{
		get { return mChecked; }
		set { if (radioButtonRoot == null || value || optionCanBeNone || !mStarted) Set(value); }
	}

	void Awake()
	{
		if (checkSprite != null) checkSprite.alpha = startsChecked ? 1f : 0f;
	}

	void Start()
	{
		if (eventReceiver == null) eventReceiver = gameObject;
		mChecked = !startsChecked;
		mStarted = true;
		Set(startsChecked);
	}

	void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}

	/// <summary>
	/// This game's addition to NGUI: puts the checkbox in the state given even if it is
	/// already in it, so that the group and the receiver are told again.
	/// </summary>
	public void F_ResetStatus(bool state)
	{
		if (mStarted) mChecked = !state;
		Set(state);
	}

	void Set(bool state)
	{
		if (!mStarted)
		{
			mChecked = state;
			startsChecked = state;
			if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
		}
		else if (mChecked != state)
		{
			if (radioButtonRoot != null && state)
			{
				UICheckbox[] boxes = radioButtonRoot.GetComponentsInChildren<UICheckbox>(true);
				foreach (UICheckbox box in boxes)
					if (box != this && box.radioButtonRoot == radioButtonRoot) box.Set(false);
			}
			mChecked = state;
			if (checkSprite != null) checkSprite.alpha = mChecked ? 1f : 0f;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
		}
	}
}
