/*
 * Lays out formation icons in a grid under n_IconParent. F_InitIcon enables dragging only when the
 * data has enough entries, then CreateIcon instantiates one icon per entry up to the caller's
 * maximum and hands each icon its card data, index and friend account.
 */
using UnityEngine;
using System.Collections;

public class Friend_MainUI_FormationIconCreateManager : MonoBehaviour {

    public GameObject n_IconPrefab;
    public GameObject n_IconParent;
    public GameObject n_ScrollPanel;

    /// <summary>
    /// Upper bound on how many icons are created, set on each call to F_InitIcon.
    /// </summary>
    int n_IconSafeCount;
    int n_CanScrollDataCount = 8;       // 可滑动的item个数
    int n_IconRowCount = 4;             // 每行个数
    float n_IconDisWidth = 150;              // 每个之间的间隔
    float n_IconDisHeight = 289;              // 每个之间的间隔
    int n_CurrentIconIndex;

    ArrayList n_IconArr;


    public void F_InitIcon(ArrayList nFormationDataArr, int nIconMaxCount, string nFriendAccount)
    {
        // With the default of 8, seven entries leave the panel fixed, while eight or more make it
        // draggable.
        if (nFormationDataArr.Count < n_CanScrollDataCount)
        {
            n_ScrollPanel.GetComponent<UIDraggablePanel>().enabled = false;
        }
        else
        {
            n_ScrollPanel.GetComponent<UIDraggablePanel>().enabled = true;
        }
        n_IconSafeCount = nIconMaxCount;
        CreateIcon(nFormationDataArr, nFriendAccount);
    }

    void CreateIcon(ArrayList MonsterDataArr, string nFriendAccount)
    {
        if (n_IconArr == null)
        {
            n_IconArr = new ArrayList();
        }
        else
        {
            n_IconArr.Clear();
        }
        for (int i = n_CurrentIconIndex; i < MonsterDataArr.Count; ++i)
        {
            // Entries at or past n_IconSafeCount are skipped, so a maximum of 1 shows only the
            // first card.
            if (i < n_IconSafeCount)
            {
                GameObject iconObj = Instantiate(n_IconPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                n_IconArr.Add(iconObj);
                iconObj.transform.parent = n_IconParent.transform;
                iconObj.transform.localScale = Vector3.one;
                // The column is i mod 4 times 150 and the row is i div 4 times 289 downward. For i
                // = 5 the icon sits at (150, -289, 0).
                iconObj.transform.localPosition = new Vector3((i % n_IconRowCount) * n_IconDisWidth, -(i / n_IconRowCount) * n_IconDisHeight, 0);
                FriendNetDataType.FriendFormationCardData n_FormationCardData = (FriendNetDataType.FriendFormationCardData)MonsterDataArr[i];
                iconObj.GetComponent<Friend_MainUI_FormationIconManager>().F_InitData(n_FormationCardData, i, nFriendAccount);
            }
        }
    }
}
