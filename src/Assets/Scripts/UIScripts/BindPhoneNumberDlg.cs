/*
 * OK validates the typed phone number, sends it through the player data and closes the alert with
 * OK; Close cancels the alert.
 */
using UnityEngine;

public class BindPhoneNumberDlg : MonoBehaviour {


    void Close_Btn()
    {
        GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel);
    }
    void OK_Btn()
    {
        string _PhoneNumStr = n_InputWt.text;
        Debug.Log("_PhoneNumStr____:" + _PhoneNumStr);
        if (!CheckPhoneNum(_PhoneNumStr))
        {
            n_ErrorLabel.text = "手机号码不正确!";
            // Invoked by name, so the method must stay named RestMessage; it clears the error
            // after 5 seconds.
            Invoke("RestMessage", 5);
            return;
        }
        GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_PlayerDB.SendMsg_BindPhoneNum(_PhoneNumStr);
        GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK);
    }
    private void RestMessage() 
    {
        n_ErrorLabel.text = "";
    }
    private bool CheckPhoneNum(string _str)
    {
        if (string.IsNullOrEmpty(_str))
        {
            return false;
        }
        // Requires exactly 11 digits, such as 13812345678: one of the listed two-digit prefixes
        // followed by nine digits.
        return System.Text.RegularExpressions.Regex.IsMatch(_str, "^(13|14|15|16|18|19)\\d{9}$");
    }

    public UIInput n_InputWt;
    public UILabel n_ErrorLabel;
}
