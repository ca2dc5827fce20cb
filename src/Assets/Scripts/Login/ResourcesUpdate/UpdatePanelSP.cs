/*
 * Shows an update alert whose buttons report OK or Cancel to the AlertMgr on the
 * EventManager-tagged object; F_ShowAlert must store its parameter before Start runs.
 */
using UnityEngine;

public class UpdatePanelSP : IAlertBase {

	#region 变量
	public GameObject n_button_OK;
	public GameObject n_button_Canel;
	private string npar;
	#endregion

	#region 生命周期
	// Use this for initialization
	void Start () {
		// Parameter "2" leaves only the OK button, moved to x 0.
		if (npar == "2")
		{
			n_button_Canel.SetActive(false);
			n_button_OK.transform.localPosition = new Vector3(0,-116,-1);
		}
	}
	#endregion
	
	
	void OnClick_Update()
	{
		GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK);
	}
	void OnClick_Canel()
	{
		GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel);
	}
	
	
	public override bool F_ShowAlert(string par)
	{
		npar = par;
		return true;
	}
}
