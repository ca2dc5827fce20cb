/*
 * Sends the typed text two levels up the hierarchy on click, and shows a returned message in a
 * label that clears after five seconds.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Security.Cryptography;

public class Activation_Btn : MonoBehaviour
{
	public UIInput mUIInput;
	public UILabel mUILabel;
    private void OnClick()
    {
        transform.parent.parent.SendMessage("Click_Activation_Btn", mUIInput.text);
    }

    public void SetMessageReturn(string _msg)
    {
        Debug.LogError("_msg_______:" + _msg);
        mUILabel.text = _msg;
        Invoke("CloseMessage", 5f);    
    }
	
	private void CloseMessage()
	{
		mUILabel.text = string.Empty;
	}
}
