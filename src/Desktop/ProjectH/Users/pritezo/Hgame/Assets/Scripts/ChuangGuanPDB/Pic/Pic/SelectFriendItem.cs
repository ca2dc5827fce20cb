/*
 * One selectable friend row: a click toggles its checkmark and adds or removes its account in the
 * comma-separated ChuangGuanFriend global value, which holds at most five accounts. The row's own
 * m_isCheck flag drives the checkmark, and after each click the parent is told through
 * SendMessage.
 */
using UnityEngine;

public class SelectFriendItem : MonoBehaviour {
    //items
    public UILabel nameLab;
    public UILabel AtkLab;
    public UISprite checkImg;

    private bool m_isCheck = false;//是否选择

    private string m_friendNameStr = string.Empty;//玩家选择的好友名字

    private string m_Account = string.Empty;

    private DBManager m_DBMgr;//db用来更新全局key值

  
    private void OnClick()
    {
        safeUseDb();
        // safeUseDb must come first because CanClick reads and writes through m_DBMgr; CanClick
        // both updates the stored list and returns the new checked state.
        m_isCheck = CanClick();
        drawCheck();
        transform.parent.SendMessage("OnClickFriend");
    }
    //设定要显示好友信息
    public void F_SetFriendInfo(string name,string atk,string acc) {
        nameLab.text = name;
        AtkLab.text = atk;
        m_Account = acc;
        // The checkmark follows this row's own flag, not whether the account already appears in
        // the stored list.
        drawCheck();
    }
    //打开关闭选择框
    private bool CanClick()
    {
        string friendStr = m_DBMgr.F_GetGlobalVal(EM_GlobalKey.ChuangGuanFriend, string.Empty);
        
        string[] array = friendStr.Split(',');
        if (m_isCheck)
        {
            delFriendName();
            return false;
        }
        else
        {
            // Splitting an empty value yields one element, so the check allows adding while up to
            // four accounts are stored: "a,b,c,d" splits into 4 and gets a fifth, while five
            // stored entries refuse the click and leave the row unchecked.
            if (array.Length > 4)
            {
                return false;
            }
            else {
                addFriendName();
                return true;
            }
        }
    }
    //显示勾勾图片
    private void drawCheck()
    {
        checkImg.enabled = m_isCheck;
    }
    //由父class调用
    public void F_drawCheck(bool IsShow)
    {
        checkImg.enabled = IsShow;
    }
    //添加好友账号至全局key
    private void addFriendName() {
        m_friendNameStr = m_DBMgr.F_GetGlobalVal(EM_GlobalKey.ChuangGuanFriend, string.Empty);//好友账号
        if (m_friendNameStr != string.Empty)
        {
            string[] array = m_friendNameStr.Split(',');
            if (array.Length > 4)
            {
                return;
            }
            else if (array.Length == 0)
            {
            }
            else {
                m_friendNameStr = m_friendNameStr + ",";
            }
        }
        m_friendNameStr = m_friendNameStr + m_Account;
        m_DBMgr.F_SetGlobalVal(EM_GlobalKey.ChuangGuanFriend, m_friendNameStr);
    }
    //在全局key中删除选择的好友账号
    private void delFriendName()
    {
        m_friendNameStr = m_DBMgr.F_GetGlobalVal(EM_GlobalKey.ChuangGuanFriend, string.Empty);//好友账号
        if (m_friendNameStr != string.Empty)
        {
            string[] array = m_friendNameStr.Split(',');
            m_friendNameStr = string.Empty;
            for (int i = 0; i < array.Length; i++)
            {
                if (m_Account != array[i])
                {
                    // A comma is written only before a kept entry that follows other kept text:
                    // removing "a" from "a,b,c" gives "b" and then "b,c". Every entry equal to
                    // this account is dropped, not just the first.
                    if(i>0)
                    if(m_friendNameStr.Length>0)
                    {
                        m_friendNameStr += ",";
                    }
                    m_friendNameStr += array[i];
                }
            }
            m_DBMgr.F_SetGlobalVal(EM_GlobalKey.ChuangGuanFriend, m_friendNameStr);
        }
    }
    //判断db是否为空
    private void safeUseDb()
    {
        if (m_DBMgr == null)
        {
            m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
    }

    public void F_Clear_m_isCheck() {
        m_isCheck = false;
        checkImg.enabled = false;
    }
}
