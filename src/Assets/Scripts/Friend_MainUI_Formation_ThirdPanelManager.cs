/*
 * Fills a friend's card-detail tips panel with equipment images and card stats. The data comes
 * either from cached friend formation data plus a card entry, or from two comma-separated strings.
 * Both overloads feed the same equipment panel and the info component on this object.
 */
using UnityEngine;
using System.Collections;

public class Friend_MainUI_Formation_ThirdPanelManager : Friend_MainUI_TipsPanel 
{
    public CardDetail_EquPanelManager n_CardDetail_EquDetailPanel;
    public override void F_InitData(ArrayList nData = null)
    {
        Debug.Log("___________________________++++++++++++++001");
        DBManager nDBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        FriendDB nFriendDB = nDBManager.m_FriendDB;
        // Only the first cached formation-detail entry is read; it supplies equipment, level and
        // experience, while nData[0] supplies card ID, attack and defense.
        FriendNetDataType.FriendFormationDetailData nFormationDetailData = (FriendNetDataType.FriendFormationDetailData)nFriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendFormationDetailType)[0];
        FriendNetDataType.FriendFormationCardData nCardData = (FriendNetDataType.FriendFormationCardData)nData[0];
        n_CardDetail_EquDetailPanel.F_SetEquImageData(nFormationDetailData.n_WeaponID.ToString(), nFormationDetailData.n_WearingID.ToString(), nFormationDetailData.n_MountID.ToString(), nFormationDetailData.n_TreasureID.ToString());
        // The card ID is parsed to long and back to string, so a non-numeric ID throws here.
        GetComponent<CardDetail_InfoPanelManager>().F_CardDetailInfo(long.Parse(nCardData.n_CardID).ToString(), nCardData.n_ATKCount.ToString(), nCardData.n_DEFCount.ToString(), nFormationDetailData.n_Level.ToString(), nFormationDetailData.n_Exp.ToString());
    }
    public void F_InitData(string _info01str, string _info02str)
    {
        // _info02str needs at least four fields in equipment order (weapon, wearing, mount,
        // treasure); _info01str needs at least five (ID, attack, defense, level, exp).
        string[] _str = _info02str.Split(',');
        n_CardDetail_EquDetailPanel.F_SetEquImageData(_str[0], _str[1], _str[2], _str[3]);
        string[] temp_str = _info01str.Split(',');
        GetComponent<CardDetail_InfoPanelManager>().F_CardDetailInfo(temp_str[0], temp_str[1], temp_str[2], temp_str[3], temp_str[4]);
    }
}
