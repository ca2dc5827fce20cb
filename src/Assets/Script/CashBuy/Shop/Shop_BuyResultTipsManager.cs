/*
 * Shows the purchase-result prefab through the alert manager found on the EventManager-tagged
 * object; F_ShowBuyResult needs Start to have run first.
 */
using UnityEngine;

public class Shop_BuyResultTipsManager : MonoBehaviour
{
    private AlertMgr n_AlertManager;

    public GameObject n_BuyResultPrefab;

    void Start()
    {
        n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
    }

    public void F_ShowBuyResult()
    {
        n_AlertManager.F_ShowAlert(n_BuyResultPrefab, string.Empty, null, string.Empty, string.Empty);
    }
}
