/*
 * On click, finds the button manager through the tagged login panel manager and passes it this
 * button's left or right type.
 */
using UnityEngine;

public class SelectCharaterButton : MonoBehaviour
{
		public SelectCharaterButtonManager.SelectCharaterButtonType n_ButtonType;

		void OnClick ()
		{
				GameObject.FindGameObjectWithTag ("LoginPanelManager").GetComponent<GamePanelManager> ().SelectCharaterUI.GetComponent<SelectCharaterUIManager> ().n_SelectCharaterButtonPanel.GetComponent<SelectCharaterButtonManager> ().F_ButtonFunction (n_ButtonType);
		}
}
