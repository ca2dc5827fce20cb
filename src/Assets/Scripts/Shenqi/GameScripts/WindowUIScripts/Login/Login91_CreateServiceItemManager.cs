/*
 * Builds the server list on screen from the ServerData entries that GameDataManager holds. Start
 * instantiates one item prefab per entry under ItemParent and stacks the items downward. Each item
 * gets the entry's name and status text and its own index, which Login91_SelectServerItemButton
 * later uses to fetch the same entry.
 */
using UnityEngine;
using System.Collections;

public class Login91_CreateServiceItemManager : MonoBehaviour
{
    public GameObject ItemParent;               //显示Item父节点
    public GameObject ItemPrefab;               //显示Item模板
    public GameDataManager n_GameDataManager;    //游戏数据管理器

    /// <summary>
    /// Vertical spacing between items in local units.
    /// </summary>
    float ItemDisHeight = 91f;

    #region  系统函数 

    // Use this for initialization
    void Start()
    {
        CreateServiceItem(n_GameDataManager.F_GetServerDataArr());  //用服务器数据代替
    }

    void CreateServiceItem(ArrayList ServiceDataArr)
    {
        // An empty list creates no items, and every element must be a GameDataManager.ServerData
        // or the cast below throws InvalidCastException.
        for (int i = 0; i < ServiceDataArr.Count; i++)
        {
            GameObject tmpPrefab = Instantiate(ItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;

            //附属性
            tmpPrefab.transform.parent = ItemParent.transform;
            
            // Reparenting can change the scale Unity keeps, so the scale is reset to one under the
            // parent.
            tmpPrefab.transform.localScale = Vector3.one;
            // Items go downward from the parent's origin. For example, index 2 sits at y = -(2 *
            // 91) = -182.
            tmpPrefab.transform.localPosition = new Vector3(0, -(i * ItemDisHeight), 0);

            // This index points into the same server array that
            // Login91_SelectServerItemButton.OnClick reads again on click.
            tmpPrefab.GetComponent<ServiceItemManager>().n_ItemID = i;     //为每个instance后的相应赋上Item值

            GameDataManager.ServerData tmpData = (GameDataManager.ServerData)ServiceDataArr[i];

            tmpPrefab.GetComponent<ServiceItemManager>().n_Lable.GetComponent<UILabel>().text = tmpData.n_ServerName;

            //改变服务器状态
            tmpPrefab.GetComponent<ServiceItemManager>().n_ServerStatusLabel.text = tmpData.n_ServerStatus;

        }
    }
    #endregion
}
