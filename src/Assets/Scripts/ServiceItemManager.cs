/*
 * Holds the labels, item ID and server-ok flag of one server row or slot, and fades its child
 * widgets in whenever it is enabled. Its enter button either asks the login manager to enter the
 * server with this item ID or, when the server is not OK, shows a fixed tip text.
 */
using UnityEngine;

public class ServiceItemManager : MonoBehaviour {
    public GameObject n_Button;
    public GameObject n_Lable;
    public int n_ItemID;
    public UILabel n_ServerStatusLabel;
    public UILabel n_AreaCode;

    private bool isServerOK = true;
    public bool IsServerOK
    {
      get
      {
        return isServerOK;
      }
      set
      {
        isServerOK = value;
      }
    }
	void OnEnable ()
    {
        UIWidget[] W_List = GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < W_List.Length; i++)
        {
            // Each child widget fades from alpha 0 to 1 over 0.3 seconds; setting from after Begin
            // makes the fade start at 0 even if the widget was already visible.
            TweenAlpha TA = TweenAlpha.Begin(W_List[i].gameObject, 0.3f, 1);
            TA.from = 0;
        }
	}
	
    void OnClickEnterServiceBtn()
    {
		LoginUIButtonFunctionManager mLoginUIButtonFunctionManager = GameObject.FindGameObjectWithTag("LoginPanelManager").GetComponent<LoginUIButtonFunctionManager>(); 
		if(isServerOK)
		{
			mLoginUIButtonFunctionManager.F_ButtonFunction(LoginUIButtonFunctionManager.ButtonID.ServiceButton,n_ItemID);
		}
		else
		{
			string str = "服务器正维护, 请稍后再试。";
            DBManager m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
            m_DBMgr.n_InitTipsManager.F_InitTips(m_DBMgr.n_TipsPrefab, str, -70);
		}
    }
}
