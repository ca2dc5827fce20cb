/*
 * Drives the server selection screen. On enable it reads the last-used server and the full server
 * list from the GameDataManager on the object tagged LoginPanelManager. It then shows either a
 * panel with just the last server or a scrolling list. The list is built by cloning ItemPrefab
 * once per server entry, and each clone's click is routed back to OnClickServiceItem. Choosing an
 * entry copies its labels into the first fixed slot and returns to the single-server panel, which
 * destroys the clones.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
public class CreateServiceItemManager : MonoBehaviour
{
    public GameObject lastServiceItemPanel;
    public GameObject selectServiceItemPanel;
    public GameObject background;
    public GameObject ItemParent;
    public GameObject ItemPrefab;
    /// <summary>
    /// acterWord must hold at least two entries: index 0 is appended to a server name when that
    /// server has an existing character, and index 1 is appended to the area code.
    /// </summary>
    public string[] acterWord;

    /// <summary>
    /// Vertical spacing between list rows in local units; row i sits at y = -(i * 65), so the third
    /// row (i = 2) is at -130.
    /// </summary>
    private float ItemDisHeight = 65;
    private GameDataManager.ServerData lastItemData;
    /// <summary>
    /// Slot 0 shows the last or newly chosen server on the single-server panel; slot 1 is the
    /// matching entry inside the list panel.
    /// </summary>
    public GameObject[] lastSelectedServiceObjs;
    ServiceItemManager lastSelectedServiceItem;
    ArrayList serviceItemData;
    /// <summary>
    /// Holds the cloned rows so OnDisable can destroy them; it stays null until the list is first
    /// built.
    /// </summary>
    List<ServiceItemManager> serviceItems;
    public UISprite arrows;
    public UIDraggablePanel drager;
    public UILabel lastLoginTitle;
    public UISprite lastLoginBg;
    /// <summary>
    /// Switches to the list view and rebuilds rows from serviceItemData, so it relies on OnEnable
    /// having already filled that field.
    /// </summary>
    void OnEnterServicesSelecterUI()
    {
        ShowSelectServiceItemUI();
        CreateServiceItems(serviceItemData);
    }
    void OnEnable()
    {
        background.SetActiveRecursively(true);
        lastItemData = GameObject.FindGameObjectWithTag("LoginPanelManager").GetComponent<GameDataManager>().F_GetLastServerData();
        serviceItemData = GameObject.FindGameObjectWithTag("LoginPanelManager").GetComponent<GameDataManager>().F_GetServerDataArr();
        // An empty last server name means there was no previous login, so the list is shown at
        // once instead of the single-server panel.
        if (string.IsNullOrEmpty(lastItemData.n_ServerName))
        {
            ShowSelectServiceItemUI();
            CreateServiceItems(serviceItemData);
        }
        else
        {
            ShowLastServiceItemUI();
            SetLastServiceItem(0);
        }
    }
    void ShowLastServiceItemUI()
    {
        lastServiceItemPanel.SetActiveRecursively(true);
        selectServiceItemPanel.SetActive(false);
        // Calls OnDisable directly so any list rows built earlier are destroyed when returning to
        // the single-server view.
        OnDisable();
    }
    void ShowSelectServiceItemUI()
    {
        lastServiceItemPanel.SetActive(false);
        selectServiceItemPanel.SetActiveRecursively(true);
        // Scroll arrows and dragging are enabled only past six entries: seven servers turn them
        // on, six leave them off.
        arrows.enabled = serviceItemData.Count > 6 ? true : false;
        drager.enabled = serviceItemData.Count > 6 ? true : false;
    }
    ServiceItemManager getLastServiceItem(int index)
    {
        return lastSelectedServiceObjs[index].GetComponent<ServiceItemManager>();
    }
    /// <summary>
    /// Fills the given slot with the last server's name, status and area. It then searches
    /// serviceItemData for the first entry in the same area and stores that index as the slot's
    /// item ID, leaving it at 0 when none matches. Finally it re-enables every widget under the
    /// slot, plus the last-login title and background.
    /// </summary>
    void SetLastServiceItem(int index)
    {
        lastSelectedServiceItem = getLastServiceItem(index);

        UIWidget[] W_List = lastSelectedServiceItem.GetComponentsInChildren<UIWidget>();
        string Acter = lastItemData.n_ExistActer ? acterWord[0] : string.Empty;
        lastSelectedServiceItem.n_Lable.GetComponent<UILabel>().text = lastItemData.n_ServerName + Acter;
        lastSelectedServiceItem.n_ServerStatusLabel.text = lastItemData.n_ServerStatus;
        lastSelectedServiceItem.n_AreaCode.text = lastItemData.n_ServerArea + acterWord[1];
        int n_ItemID = 0;
        for (int i = 0; i < serviceItemData.Count; i++)
        {
            GameDataManager.ServerData s_LastServer = (GameDataManager.ServerData)serviceItemData[i];
            if (s_LastServer.n_ServerArea == lastItemData.n_ServerArea)
            {
                n_ItemID = i;
                break;
            }
        }
        lastSelectedServiceItem.n_ItemID = n_ItemID;
        for (int i = 0; i < W_List.Length; i++)
        {
            W_List[i].enabled = true;
        }
        lastLoginTitle.enabled = true;
        lastLoginBg.enabled = true;
    }
    void CreateServiceItems(ArrayList ServiceDataArr)
    {
        // Hides slot 1 and the last-login header first, and shows them again only when a last
        // server exists, so a first-time player sees no empty header above the list.
        lastSelectedServiceItem = getLastServiceItem(1);
        UIWidget[] W_List = lastSelectedServiceItem.GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < W_List.Length; i++)
        {
            W_List[i].enabled = false;
        }
        lastLoginTitle.enabled = false;
        lastLoginBg.enabled = false;
        if (!string.IsNullOrEmpty(lastItemData.n_ServerName))
        {
            SetLastServiceItem(1);
        }
        serviceItems = new List<ServiceItemManager>();
        for (int i = 0; i < ServiceDataArr.Count; i++)
        {
            // Each row is cloned at the origin, then parented, given unit scale and placed by its
            // index alone.
            GameObject ItemClone = Instantiate(ItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            serviceItems.Add(ItemClone.GetComponent<ServiceItemManager>());
            ItemClone.transform.parent = ItemParent.transform;
            ItemClone.transform.localScale = Vector3.one;
            ItemClone.transform.localPosition = new Vector3(0, -(i * ItemDisHeight), 0);
            // The row's item ID is its index in ServiceDataArr, which matches the IDs
            // SetLastServiceItem looks up.
            ItemClone.GetComponent<ServiceItemManager>().n_ItemID = i;
            GameDataManager.ServerData s_Server = (GameDataManager.ServerData)ServiceDataArr[i];
            string Acter = s_Server.n_ExistActer ? acterWord[0] : string.Empty;
            ItemClone.GetComponent<ServiceItemManager>().n_Lable.GetComponent<UILabel>().text = s_Server.n_ServerName + Acter;
            ItemClone.GetComponent<ServiceItemManager>().n_ServerStatusLabel.text = s_Server.n_ServerStatus;
            ItemClone.GetComponent<ServiceItemManager>().n_AreaCode.text = s_Server.n_ServerArea + acterWord[1];
            ItemClone.GetComponent<ServiceItemManager>().IsServerOK = s_Server.isOK;
            // Clicks on the row are sent as OnClickServiceItem to this object, with the row's
            // GameObject as the argument.
            ItemClone.GetComponent<UIButtonMessage>().target = this.gameObject;
            ItemClone.GetComponent<UIButtonMessage>().functionName = "OnClickServiceItem";
        }
    }
    public void OnClickServiceItem(GameObject item)
    {
        Debug.Log("OnClickServiceItem__________:" + item.name);
        var _serviceItem = item.GetComponent<ServiceItemManager>();
        // A row whose label is disabled is ignored, so clicks on hidden entries do nothing.
        if (!_serviceItem.n_Lable.GetComponent<UILabel>().enabled) return;

        // Copies the chosen row's texts, item ID and server-ok flag into slot 0, which the
        // single-server panel then shows.
        lastSelectedServiceObjs[0].GetComponent<ServiceItemManager>().n_Lable.GetComponent<UILabel>().text = _serviceItem.n_Lable.GetComponent<UILabel>().text;
        lastSelectedServiceObjs[0].GetComponent<ServiceItemManager>().n_AreaCode.text = _serviceItem.n_AreaCode.text;
        lastSelectedServiceObjs[0].GetComponent<ServiceItemManager>().n_ServerStatusLabel.text = _serviceItem.n_ServerStatusLabel.text;
        lastSelectedServiceObjs[0].GetComponent<ServiceItemManager>().n_ItemID = _serviceItem.n_ItemID;
        lastSelectedServiceObjs[0].GetComponent<ServiceItemManager>().IsServerOK = _serviceItem.IsServerOK;
        ShowLastServiceItemUI();
    }

    void OnDisable()
    {
        // Destroys each cloned row that still exists; rows already destroyed compare equal to null
        // and are skipped.
        if (serviceItems != null && serviceItems.Count > 0)
        {
            foreach (var si in serviceItems)
            {
                if (si != null)
                    GameObject.Destroy(si.gameObject);
            }
        }
        Trashcan.trash();
    }


}
