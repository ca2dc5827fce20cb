/*
 * Routes menu tab clicks. An unlocked tab switches the FairyMapActivity on the same GameObject to
 * the view whose enum value equals the tab's first index. A locked tab shows a tip popup through
 * DBManager's tips manager.
 */
using UnityEngine;
      
/**
*class: FairyMenu
*desc:主菜单管理
*/
public class FairyMenu : MonoBehaviour
{
    public Tab[] tabArray;
    public string[] lockTips;
    int lastSelected;

	public void OnClickTab (int[] indexs)
	{
		GetComponent<FairyMapActivity>().Show((FairyMapActivity.ViewType)indexs[0]);
        lastSelected = indexs[0];
	}

    public void OnClickLockTab(int[] indexs)
    {
        string tip = string.Empty;
        if (indexs[0] == 1)
        {
            tip = DBManager.getInstance().F_GetStrById(261);
        }
        else if (indexs[0] == 2)
        {
            tip = DBManager.getInstance().F_GetStrById(262);
        }
        // Falls back to the inspector-set lockTips when the lookup is empty or the index is
        // neither 1 nor 2. Index n reads lockTips[n-1], so indexes start at 1.
        tip = string.IsNullOrEmpty(tip) ? lockTips[indexs[0] - 1] : tip;
        DBManager.getInstance().n_InitTipsManager.F_InitTipsPanel();
        DBManager.getInstance().n_InitTipsManager.F_InitTips(DBManager.getInstance().n_TipsPrefab, tip, -70);
    }
}
