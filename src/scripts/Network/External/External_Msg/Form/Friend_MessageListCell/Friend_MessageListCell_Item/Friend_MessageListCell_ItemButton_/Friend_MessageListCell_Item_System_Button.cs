/*
 * When the item is clicked, marks its message as read on the server, asks the list's cell manager
 * to open the menu below this item, and sets a flag saying the menu is shown. The hide-menu button
 * reads and clears that flag to close the menu again. F_SetMessageData must run first so the ID
 * and index are filled in.
 */
using UnityEngine;

public class Friend_MessageListCell_Item_System_Button : MonoBehaviour 
{
    private string n_MessageID;
    private int n_ButtonIndex;
	private AlertMgr n_AlertManager;
	private FriendDB m_FriendDB;
    private bool n_beShowMenu;

    private void OnClick()
    {
        // Managers are looked up by tag on the first click only, then cached.
        if (null == n_AlertManager)
        {
            n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
        }
        if (null == m_FriendDB)
        {
            m_FriendDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FriendDB;
        }
        // The post value is set immediately before the request that goes out with it.
        m_FriendDB.F_SetPostValue("&id=" + n_MessageID);
        // No callback is passed, so the response is not handled here.
        m_FriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendMessageReaded, null);
        GameObject l_DataManager = GameObject.FindGameObjectWithTag("DataManager");
        l_DataManager.GetComponent<FriendManager>().n_MainUIPanel.GetComponent<Friend_MainUIPanelManager>().n_MessageListScrollPanel.GetComponent<Friend_MessageCreateListCellManager>().F_MoveCell(n_ButtonIndex);
        // Lets the hide-menu button know there is an open menu to close.
        n_beShowMenu = true;
    }

    public void F_SetMessageData(string nID, int nIndex)
    {
		n_MessageID = nID;
		n_ButtonIndex = nIndex;
    }

    /// <summary>
    /// 得到悬浮菜单子菜单是否显示
    /// </summary>
    /// <returns></returns>
    public bool F_GetShowMenuSignStatus()
    {
        return n_beShowMenu;
    }
    
    /// <summary>
    /// 设置悬浮菜单子菜单是否现实
    /// </summary>
    /// <param name="nbeShow"></param>
    public void F_SetShowMenuSignStatus(bool nbeShow)
    {
        n_beShowMenu = nbeShow;
    }
}
