/*
 * On click, this button calls the device functions on the object tagged DBManager: F_Login37wan
 * for Login, F_LoginChangeAccount for Logout.
 */
using UnityEngine;

public class Wan37Relate_LoginButton : MonoBehaviour
{
	public enum ButtonType
	{
		Login,
		Logout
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
			case ButtonType.Login:
				n_DBManager.m_DeviceFun.F_Login37wan();
				break;
			case ButtonType.Logout:
				//换用户名
				n_DBManager.m_DeviceFun.F_LoginChangeAccount();
				break;
		}
    }
}
