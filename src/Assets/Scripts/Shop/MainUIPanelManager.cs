/*
 * Chooses which of two tab checkboxes starts checked and turns the shop panels back on. Awake
 * reads a flag from the shop database on the object tagged "DBManager" to pick the tab. ResetPanel
 * activates the background objects, switches on the list panel a moment later, and logs a user
 * action through NetManager.
 */
using UnityEngine;

public class MainUIPanelManager : MonoBehaviour {

    //------广告图片表
    public GameObject n_BGPanel;
    public GameObject BG;
    public GameObject n_ListScrollPanel;
    public UICheckbox n_CheckboxHot;
    public UICheckbox n_CheckboxItem;
    private int UpdateCount;
	// Use this for initialization
    void Awake()
    {
        DBManager n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        // Only one checkbox gets startsChecked: the item tab when the shop database flag is true,
        // and the hot tab otherwise. The flag's setter is called only in the item branch.
        if (n_DBManager.m_ShopDB.F_GetGotoMarketItemRowStatus())
        {
            n_DBManager.m_ShopDB.F_SetGotoMarketItemRowStatus();
            n_CheckboxItem.startsChecked = true;
        }
        else
        {
            n_CheckboxHot.startsChecked = true;
        }
        UpdateCount = 0;
    }
    bool isActive;

    void ActiveListPanel()
    {
        n_ListScrollPanel.SetActiveRecursively(true);
        n_CheckboxHot.F_ResetStatus(true);
    }
    void ResetPanel()
    {
        n_BGPanel.SetActiveRecursively(true);
        BG.SetActiveRecursively(true);
        // Invoke runs ActiveListPanel after a 0.01 second delay. The list panel is therefore
        // activated, and the hot checkbox reset, only after the background objects are already
        // active.
        Invoke("ActiveListPanel", (float)(0.01));
       string _MessageAction = "user_action?type=send&start_action_type=209&start_times=1";
        GameObject.FindGameObjectWithTag("NetManager").GetComponent<NetManager>().F_SendRequestAsyncToLog(_MessageAction, true);
    }
}
