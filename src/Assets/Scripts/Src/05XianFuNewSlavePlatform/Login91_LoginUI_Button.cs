/*
 * On click, this button calls the device functions held by the object tagged DBManager: fast login
 * for tmpPlayer, account switch for Player.
 */
using UnityEngine;

public class Login91_LoginUI_Button : MonoBehaviour
{
	public enum ButtonType
	{
		tmpPlayer,
		Player
	}
	
	public ButtonType		n_TypeID;
	private DBManager		n_DBManager;
	
	void Start()
    {
		n_DBManager	= GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
    }
	
	void OnClick()
	{
		switch(n_TypeID)
		{
			case ButtonType.tmpPlayer:
				n_DBManager.m_DeviceFun.FastLogin();
				break;
			case ButtonType.Player:
				n_DBManager.m_DeviceFun.SwitchAccount();
				break;
		}
	}
}
