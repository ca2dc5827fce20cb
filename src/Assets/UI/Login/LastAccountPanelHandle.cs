/*
 * Drives the last-used-account panel. Each frame it copies the account label of a
 * NormalGameStartHandle into a drop label. Deleting the account opens a confirm/cancel alert whose
 * confirm button is wired back to OnDeleteLastAccount on this object. Confirming clears the stored
 * account through the handle and then closes the alert.
 */
using UnityEngine;

public class LastAccountPanelHandle : MonoBehaviour
{
		public NormalGameStartHandle handle;
		public LoginUIButton loginBtn;
		public GameObject n_AlertBox;
		public string words;
		public UILabel dropLabel;  
		private void Update()
		{
				if (handle != null && dropLabel != null) {
						dropLabel.text = handle.myAccountLabel.text;
				}
		}

		public void DeleteLastAccount ()
		{
				// Nothing happens unless both a handle and an alert prefab are assigned.
				if (handle != null && n_AlertBox) {
						GameObject go = InstantiateTool.InstantiateByPrefab (n_AlertBox, transform.parent, Vector3.one, Vector3.zero, false);
						UIAlertBox alert = go.GetComponent<UIAlertBox> ();
						alert.Show (words, UIAlertBox.Style.ConfirmCancel);
						alert.confirmBtn.GetComponent<UIButtonMessage> ().functionName = "OnDeleteLastAccount";
						alert.confirmBtn.GetComponent<UIButtonMessage> ().target = gameObject;
						// The alert is handed to the button message so that OnDeleteLastAccount
						// can read it back with getObject and close it.
						alert.confirmBtn.GetComponent<UIButtonMessage> ().createMessage (alert);
				}
		}
	
		public void OnDeleteLastAccount (GameObject btn)
		{
				// Passing true empties the label and the stored account, and switches the screen
				// back to the input button.
				handle.OnMyAccountLabel (true);
				UIAlertBox alert = btn.GetComponent<UIButtonMessage> ().getObject () as UIAlertBox;
				alert.OnClose ();
		}

		public void OpenLoginUI ()
		{
				loginBtn.InvokeOnClick ();
		}
}
