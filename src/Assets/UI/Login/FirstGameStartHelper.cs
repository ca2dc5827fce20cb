/*
 * Whenever this object is enabled, it sends an OnClick message to its panel switcher button.
 */
using UnityEngine;

public class FirstGameStartHelper : MonoBehaviour {

		private void OnEnable()
		{
				GetComponent<UIPanelSwitcherButton>().SendMessage("OnClick");
		}
}
