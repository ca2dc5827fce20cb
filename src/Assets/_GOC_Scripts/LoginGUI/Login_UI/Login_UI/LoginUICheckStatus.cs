/*
 * Validates the login input this component sits on whenever F_CheckMsg runs. It writes a message
 * to the tips label and reports whether the field is valid to the referenced LoginUIManager.
 */
using UnityEngine;

public class LoginUICheckStatus : CMMsgManager
{
	public GameObject LoginUIManager;
	
	public override void F_CheckMsg ()
	{
		switch (n_CheckMsgType) {
		case CheckMsgType.Account:
			// An empty account fails with the length message; a non-empty one must also pass
			// F_CheckEmailIsMatch to be marked valid.
			if (GetComponent<UIInput>().text.Length > 0) {
                if (F_CheckEmailIsMatch(GetComponent<UIInput>().text))
                {
                    LoginUIManager.GetComponent<LoginUIManager>().TipsPanel.GetComponentInChildren<UILabel>().text = string.Empty;
                    LoginUIManager.GetComponent<LoginUIManager>().F_SetInputStatus(InputStatusManager.InputStatusType.Account, true);
                }
                else
                {
                    LoginUIManager.GetComponent<LoginUIManager>().TipsPanel.GetComponentInChildren<UILabel>().text = "Email Format fail";
                    LoginUIManager.GetComponent<LoginUIManager>().F_SetInputStatus(InputStatusManager.InputStatusType.Account, false);
                }
			} else {
                LoginUIManager.GetComponent<LoginUIManager>().TipsPanel.GetComponentInChildren<UILabel>().text = "Email Length not Enough";
                LoginUIManager.GetComponent<LoginUIManager>().F_SetInputStatus(InputStatusManager.InputStatusType.Account, false);
			}
			break;
		case CheckMsgType.PassWord:
			// Accepted lengths are 6 to 12 characters. A 5-character entry and a 13-character
			// entry both get the length message and a false status, and the character check does
			// not run.
			if (GetComponent<UIInput>().text.Length > 5 && GetComponent<UIInput>().text.Length < 13) {
                if (F_CheckPassWordString(GetComponent<UIInput>().text))
                {
                    LoginUIManager.GetComponent<LoginUIManager>().TipsPanel.GetComponentInChildren<UILabel>().text = string.Empty;
                    LoginUIManager.GetComponent<LoginUIManager>().F_SetInputStatus(InputStatusManager.InputStatusType.PassWord, true); 
                }
                else
                {
                    LoginUIManager.GetComponent<LoginUIManager>().TipsPanel.GetComponentInChildren<UILabel>().text = "PassWord Format fail";
                }
			} else {
                LoginUIManager.GetComponent<LoginUIManager>().TipsPanel.GetComponentInChildren<UILabel>().text = "PassWord Length not Enough";
                LoginUIManager.GetComponent<LoginUIManager>().F_SetInputStatus(InputStatusManager.InputStatusType.PassWord, false);
			}
			break;
		}
	}
}
