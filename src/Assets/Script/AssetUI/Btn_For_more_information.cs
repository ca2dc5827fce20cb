/*
 * Turns a click on a title button into a call to F_ClickTitleBtn on the view manager's
 * Pro_For_more_information_ViewMgr, passing the tab that matches m_btnType.
 */
using UnityEngine;

public class Btn_For_more_information : MonoBehaviour {
    public enum BtnType
    {
        Basic = 1,
        Fight = 2,
    }
    public BtnType m_btnType;

    public GameObject ViewMgr;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// ViewMgr must be assigned and must carry that component, or the lookup fails.
	/// </summary>
	void OnClick()
    {
		if(m_btnType == BtnType.Basic)
        {
			ViewMgr.GetComponent<Pro_For_more_information_ViewMgr>().F_ClickTitleBtn(Pro_For_more_information_ViewMgr.BtnType.Basic);
        }
		if(m_btnType == BtnType.Fight)
        {
			ViewMgr.GetComponent<Pro_For_more_information_ViewMgr>().F_ClickTitleBtn(Pro_For_more_information_ViewMgr.BtnType.Fight);
        }
    }
}
