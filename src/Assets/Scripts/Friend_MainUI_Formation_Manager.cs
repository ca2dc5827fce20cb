/*
 * Fills the formation panel from data FriendDB has already parsed, choosing the source by
 * ControlManager's mGshowBtn_type. In Friend mode the friend detail record supplies the formation
 * count, ATK and DEF. In Paihanbang and Taofa modes the count is the number of parsed formation
 * entries, while ATK and DEF come from nData[1] and nData[2]. In every handled mode nData[0] is
 * passed on as the account for each icon, and any other mode fills nothing.
 */
using UnityEngine;
using System.Collections;

public class Friend_MainUI_Formation_Manager : Friend_MainUI_TipsPanel {

    public UIButtonMessage closeBtn;

    public override void F_InitData(ArrayList nData = null)
    {
        DBManager nDBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        FriendDB nDB = nDBMgr.m_FriendDB;

        if (GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>().mGshowBtn_type == UnderBarNew_BtnMgr.showBtn_type.Friend)
        {
            FriendNetDataType.FriendDetailData friendDetailData = (FriendNetDataType.FriendDetailData)nDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendDetailType)[0];
            // An empty n_OnFormation is shown as "1" and limits the icons to the first entry.
            // Otherwise its value is both the displayed count and the icon limit, so "3" shows
            // three icons.
            if (friendDetailData.n_OnFormation.Equals(string.Empty))
            {
                GetComponent<Friend_MainUI_FormationIconCreateManager>().F_InitIcon(nDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendFormationType), 1, nData[0].ToString());
                GetComponent<Friend_MainUI_Formation_TopBarManager>().F_InitData("1", friendDetailData.n_ATKCount, friendDetailData.n_DEFCount);
            }
            else
            {
                GetComponent<Friend_MainUI_Formation_TopBarManager>().F_InitData(friendDetailData.n_OnFormation, friendDetailData.n_ATKCount, friendDetailData.n_DEFCount);
                GetComponent<Friend_MainUI_FormationIconCreateManager>().F_InitIcon(nDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendFormationType), int.Parse(friendDetailData.n_OnFormation), nData[0].ToString());
            }
        }
        else if (GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>().mGshowBtn_type == UnderBarNew_BtnMgr.showBtn_type.Paihanbang)
        {
            Debug.Log("====================================");

            // Every parsed entry is shown, since the icon limit equals the entry count.
            GetComponent<Friend_MainUI_FormationIconCreateManager>().F_InitIcon(nDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendFormationType), nDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendFormationType).Count, nData[0].ToString());
            GetComponent<Friend_MainUI_Formation_TopBarManager>().F_InitData(nDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendFormationType).Count.ToString(), nData[1].ToString(), nData[2].ToString());
        }
        else if (GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>().mGshowBtn_type == UnderBarNew_BtnMgr.showBtn_type.Taofa)
        {
            Debug.Log("====================================");

            // Handled the same way as the Paihanbang branch.
            GetComponent<Friend_MainUI_FormationIconCreateManager>().F_InitIcon(nDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendFormationType), nDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendFormationType).Count, nData[0].ToString());
            GetComponent<Friend_MainUI_Formation_TopBarManager>().F_InitData(nDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendFormationType).Count.ToString(), nData[1].ToString(), nData[2].ToString());
        }
    }
}
