/*
 * On click, asks the AlertMgr found at Start to show the AD prefab with empty arguments.
 */
using UnityEngine;

public class LoginAdBtn : MonoBehaviour
{
	public GameObject n_LoginADPrefab;
	AlertMgr n_AlertManager;
	
	void Start ()
	{
		n_AlertManager = GameObject.FindGameObjectWithTag ("EventManager").GetComponent<AlertMgr> ();
	}
	
	void OnClick ()
	{
		n_AlertManager.F_ShowAlert (n_LoginADPrefab, string.Empty, null, string.Empty, string.Empty);
	}
}
