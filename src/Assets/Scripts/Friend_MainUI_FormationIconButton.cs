/*
 * Opens the detail panel for one formation card. F_SetIconPostValue stores the card, its slot
 * index and the friend account, and a click posts a FriendFormationDetail request for that slot.
 * The completion delegate only sets a flag. Update then builds the detail panel from the stored
 * card data, either through the tips panel manager when one was found or by instantiating the
 * prefab under alertCamera itself. The manager's third-panel status stops a second request while
 * one is still pending.
 */
using UnityEngine;
using System.Collections;

using CustomDelegate;
public class Friend_MainUI_FormationIconButton : MonoBehaviour {

    public GameObject n_ThirdPanelPrefab_Formation;

    FriendNetDataType.FriendFormationCardData n_CardData;
    int n_ButtonIndex;
    string n_FriendAccount;

    /// <summary>
    /// F_NetFinish raises this flag and Update consumes it once.
    /// </summary>
    bool n_beNetFinish = false;
    Friend_MainUI_TipsPanelManager n_TipsPanelManager;

    AppDelegate n_AppDelegate;
    GameObject generalDetailInfoCard;
    void Update()
    {
        if (n_beNetFinish)
        {
            n_beNetFinish = false;
            ArrayList nData = new ArrayList();
            nData.Add(n_CardData);
            if (n_TipsPanelManager != null)
            {
                n_TipsPanelManager.F_InitThirdPanel(n_ThirdPanelPrefab_Formation, nData);
                // The status is cleared once the panel exists, so it only blocks clicks while a
                // request is in flight.
                n_TipsPanelManager.F_SetShowthirdPanelStatus(false);
            }
            else
            {
                // Without a tips panel manager the prefab is instantiated here, and
                // generalDetailInfoCard keeps only the latest instance.
                CreateGeneralDetailInfoCard(nData);

            }
        }
    }
    void CreateGeneralDetailInfoCard(ArrayList nData = null)
    {
        GameObject nCameraObj = GameObject.Find("alertCamera");
        generalDetailInfoCard = Instantiate(n_ThirdPanelPrefab_Formation) as GameObject;
        generalDetailInfoCard.transform.parent = nCameraObj.transform;
        // Uses the same local position and scale as F_InitThirdPanel, so both paths place the
        // panel identically.
        generalDetailInfoCard.transform.localPosition = new Vector3(0, 0, -270);
        generalDetailInfoCard.transform.localScale = new Vector3(1, 1, 1);
        if (nData != null)
            generalDetailInfoCard.GetComponent<Friend_MainUI_TipsPanel>().F_InitData(nData);
        else
            generalDetailInfoCard.GetComponent<Friend_MainUI_TipsPanel>().F_InitData();        
    }
    void OnClick()
    {
        if (n_TipsPanelManager == null)
        {
            // An object tagged PaihanbangManager, when present, takes priority over the
            // FriendPanelManager object as the source of the tips panel manager.
            GameObject paihanbangManager = GameObject.FindGameObjectWithTag("PaihanbangManager");
            if (paihanbangManager == null)
            {
                n_TipsPanelManager = GameObject.FindGameObjectWithTag("FriendPanelManager").GetComponent<Friend_MainUI_TipsPanelManager>();
            }
            else
            {
                n_TipsPanelManager = (paihanbangManager.GetComponent<Friend_MainUI_TipsPanelManager>());
            }
        }
        // A null manager still lets the request through. With a manager, a click is ignored while
        // its third-panel status is set.
        if (n_TipsPanelManager==null || !n_TipsPanelManager.F_GetShowthirdPanelStatus())
        {
         if (n_TipsPanelManager != null)
            {
                n_TipsPanelManager.F_SetShowthirdPanelStatus();
 
            }



            if (n_AppDelegate == null)
            {
                n_AppDelegate = new AppDelegate(F_NetFinish);
            }
            FriendDB nFriendDB = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().m_FriendDB;
            // The slot number is one-based, so button index 0 posts slot=1 and index 3 posts
            // "&slot=4".
            nFriendDB.F_SetPostValue("&friendAccount=" + n_FriendAccount + "&slot=" + (n_ButtonIndex + 1));
           
            nFriendDB.F_SendRequestAsync(FriendDB.RequestType.FriendFormationDetail, n_AppDelegate);
        }
    }

    public void F_SetIconPostValue(FriendNetDataType.FriendFormationCardData nCardData, int nButtonIndex, string nFriendAccount)
    {
        n_CardData = nCardData;
        n_ButtonIndex = nButtonIndex;
        n_FriendAccount = nFriendAccount;
    }

    void F_NetFinish()
    {
        n_beNetFinish = true;
    }
}
