/*
 * Drives the friend top bar. It shows the checkbox and tips in every view except add-friend,
 * writes the friend count label and writes the message count label. Both tip methods look up
 * FriendDB on first use and read data the DB has already parsed.
 */
using UnityEngine;

public class Friend_BG_TopBar_Manager : MonoBehaviour {
	
	public GameObject n_CheckBox;
	
	
	public GameObject n_Tips;
	public Friend_BG_TopBar_MessageTipsManager n_MessageTipsManager;
	
	public UILabel n_LableTips;

    private FriendDB m_FriendDB;
    	
	public void F_SetTopBarStatus(Friend_MainUIPanelManager.Friend_MainUIType n_UIType){
		
		if(n_UIType == Friend_MainUIPanelManager.Friend_MainUIType.AddFriendUI){
			
			n_CheckBox.SetActiveRecursively(false);
			n_Tips.SetActiveRecursively(false);
			
		}else{
			
			n_CheckBox.SetActiveRecursively(true);
			n_Tips.SetActiveRecursively(true);
		}
	}
	
	public void F_SetTopBarTips(){

		if(m_FriendDB==null){
			m_FriendDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FriendDB;
		}
        // Takes the first parsed friend count entry, so an empty result throws here. The label is
        // string 85 from DBManager followed by amount/max; e.g. 12 and 50 give that string plus
        // 12/50.
        FriendNetDataType.FriendCountData n_FriendAmounTemp = (FriendNetDataType.FriendCountData)m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendListCountType)[0];
		n_LableTips.text = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().F_GetStrById(85) + n_FriendAmounTemp.n_Amount.ToString() + "/" + n_FriendAmounTemp.n_AmountMax.ToString();		
	}
	
	public void F_SetTopBarMessageTips(){

		if(m_FriendDB==null){
			m_FriendDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FriendDB;
		}
        // No callback is passed here. The label below uses whatever F_GetFriendSystemNetData
        // returns at this moment, and an empty list leaves the label unchanged.
        m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendMessageAmount, null);
        
        if(m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendMessageAmountType).Count > 0)
        {
            n_MessageTipsManager.F_InitData(m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendMessageAmountType)[0].ToString());
        }
	}
}
