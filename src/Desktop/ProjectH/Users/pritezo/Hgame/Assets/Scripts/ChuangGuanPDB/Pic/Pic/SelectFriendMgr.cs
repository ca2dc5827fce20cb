/*
 * Fills the friend-selection panel: each F_ShowFriendList call looks up DBManager, fetches the
 * friend list from FriendDB, sets the two button labels from the string table and adds one row per
 * friend to friendList. The confirm button switches the ChuangGuanView to the fight panel.
 */
using UnityEngine;
using System.Collections;

public class SelectFriendMgr : MonoBehaviour {
    //item
    public FriendListGrp friendList;
    public UILabel configBtnLab;//确认按钮文字
    public UILabel friendBtnLab;//uistr表中文字

    public ChuangGuanView viewChuangG;

    private FriendDB m_FriendDB;
    private DBManager m_DBMgr;

    //*******************************
    private System.Collections.ArrayList m_FriendList = new System.Collections.ArrayList();//从FriendDB中 得到的 好友list
    private int m_FriendNum = 0;//好友人数

    //显示好友列表
    public void F_ShowFriendList() {
        m_DBMgr =  GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        m_FriendDB = m_DBMgr.m_FriendDB;
        if (m_FriendList != null)
        {
            m_FriendList.Clear();
        }
        m_FriendList = m_FriendDB.F_GetFriendSystemNetData(FriendDB.ParseXMLType.FriendListType);//获取所有好友记录

        // The count is cached from the newly fetched list and bounds the loop in showListInfo.
        m_FriendNum = m_FriendList.Count;
        showLabInfo();
        showListInfo();
    }
    //显示文本信息
    private void showLabInfo() {
        configBtnLab.text = m_DBMgr.F_GetStrById(87);
        friendBtnLab.text = m_DBMgr.F_GetStrById(85);
    }
    //显示每一条好友信息
    private void showListInfo() {
        for (int i = 0; i < m_FriendNum;i++ )
        {
            // Each entry is cast to FriendNetDataType.FriendData, so an entry of any other type
            // throws InvalidCastException here.
            friendList.F_AddFriendList((FriendNetDataType.FriendData)m_FriendList[i]);
        }
    }
    //确认按钮事件
    private void ClickOk()
    {
        viewChuangG.ChangeLayer(ChuangGuanView.ChuangGuanPanelStyle.fight);
    }

    //去掉所有的打勾
    public void F_Clear_gougou()
    {
        friendList.F_Clear_GouGou();
    }

	
}
