/*
 * Validates one registration input field. The inherited n_CheckMsgType chooses the check. The
 * outcome goes into result, failures show a tip, and pass or fail is reported to the
 * RegisterUIManager on the assigned object. Name and phone tips come from DBManager strings by id,
 * while account and password tips come from alertWords. BoxPanelManager reads result right after
 * calling F_CheckMsg to decide whether to go on to the next field.
 */
using UnityEngine;

public class RegisterUICheckStatus : CMMsgManager
{
	/// <summary>
	/// Tip texts indexed by failure: 0 for empty, 1 for bad format, 2 for length too short or too
	/// long, 3 for a duplicate account or a mismatched confirmation. The account and confirmation
	/// checks need all four entries.
	/// </summary>
	public string[] alertWords;
	public GameObject RegisterUIManager;

	/// <summary>
	/// Assigned by every branch except PhoneNumber. After a phone check it still holds the value
	/// from the previous check.
	/// </summary>
	public CheckStringResult result{ set; get; }

	public override void F_CheckMsg ()
	{
		switch (n_CheckMsgType) {
		// Any result without a case below, such as StringNull, shows no tip and leaves the Name
		// status unchanged.
		case CheckMsgType.Name:
			result = F_CheckName ();
			switch (result) {
			case CheckStringResult.StringSuccess:
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.Name, true);
				break;
			case CheckStringResult.StringFormFail:
				F_ShowTips (n_DBManager.F_GetStrById (15), -110);
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.Name, false);
				break;
			// This tip is fixed English text, unlike the other name tips, which are looked up by
			// id.
			case CheckStringResult.StringLengthNotEnough:
				F_ShowTips ("User Name Length Not Enough", -110);
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.Name, false);
				break;
			case CheckStringResult.StringRepeat:
				F_ShowTips (n_DBManager.F_GetStrById (16), -110);
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.Name, false);
				break;
			}
			break;	
		case CheckMsgType.PassWord:
			// If the result has no case here, no tip is shown and no status is set.
			result = F_CheckPassWord ();
			switch (result) {
			case CheckStringResult.StringSuccess:
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.PassWord, true);
				break;
			// An empty password reports failure on the Account slot, so the PassWord slot keeps
			// whatever state it had before.
			case CheckStringResult.StringNull:
				F_ShowTips (alertWords [0], -110);
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.Account, false);
				break;
			case CheckStringResult.StringFormFail:
					F_ShowTips (alertWords [1], -110);
					RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.PassWord, false);
					break;
			case CheckStringResult.StringLengthNotEnough:
					F_ShowTips (alertWords [2], -110);
					RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.PassWord, false);
					break;
			// Too short and too long share the same tip, alertWords[2].
			case CheckStringResult.StringLengthOverflow:
					F_ShowTips (alertWords [2], -110);
					RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.PassWord, false);
					break;
			}
			break;
		case CheckMsgType.PassWord2:
			// The confirmation check has one extra outcome, StringDifferent, which uses
			// alertWords[3].
			result = F_CheckPass2Word ();
			switch (result) {
			case CheckStringResult.StringSuccess:
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.PassWord2, true);
				break;
			// As with the first password, an empty confirmation marks the Account slot, not
			// PassWord2.
			case CheckStringResult.StringNull:
				F_ShowTips (alertWords [0], -110);
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.Account, false);
				break;
			case CheckStringResult.StringDifferent:
				F_ShowTips (alertWords [3], -110);
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.PassWord2, false);
				break;	
			case CheckStringResult.StringFormFail:
				F_ShowTips (alertWords [1], -110);
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.PassWord2, false);
				break;
			case CheckStringResult.StringLengthNotEnough:
				F_ShowTips (alertWords [2], -110);
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.PassWord2, false);
					break;
			case CheckStringResult.StringLengthOverflow:
				F_ShowTips (alertWords [2], -110);
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.PassWord2, false);
				break;
			}
			break;
		case CheckMsgType.Account:
			// The account check handles six outcomes, including StringRepeat for an account that
			// is already taken.
			result = F_CheckAccount ();
			switch (result) {
			case CheckStringResult.StringSuccess:
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.Account, true);
				break;
			case CheckStringResult.StringNull:
				F_ShowTips (alertWords [0], -110);
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.Account, false);
				break;
			case CheckStringResult.StringFormFail:
				F_ShowTips (alertWords [1], -110);
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.Account, false);
				break;
			case CheckStringResult.StringLengthNotEnough:
				F_ShowTips (alertWords [2], -110);
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.Account, false);
				break;
			case CheckStringResult.StringLengthOverflow:
				F_ShowTips (alertWords [2], -110);
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.Account, false);
				break;
			case CheckStringResult.StringRepeat:
				F_ShowTips (alertWords [3], -110);
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.Account, false);
				break;
			}
			break;
		case CheckMsgType.PhoneNumber:
			// The phone outcome is switched on directly and never stored in result. Its tips come
			// from DBManager ids 250 to 252.
			switch (F_CheckPhoneNum()) {
			case CheckStringResult.StringSuccess:
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.PhoneNumber, true);
				break;
			case CheckStringResult.StringFormFail:
				Debug.LogWarning ("StringFormFail !");
				F_ShowTips (n_DBManager.F_GetStrById(251), -110);
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.PhoneNumber, false);
				break;
			case CheckStringResult.StringLengthNotEnough:
				F_ShowTips (n_DBManager.F_GetStrById(250), -110);
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.PhoneNumber, false);
				break;
			case CheckStringResult.StringRepeat:
				F_ShowTips (n_DBManager.F_GetStrById(252), -110);
				RegisterUIManager.GetComponent<RegisterUIManager> ().F_SetInputStatus (InputStatusManager.InputStatusType.PhoneNumber, false);
				break;
			}
			break;
		}
	}
}
