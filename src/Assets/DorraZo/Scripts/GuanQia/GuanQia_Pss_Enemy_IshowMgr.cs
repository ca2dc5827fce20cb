/*
 * Finds the AlertMgr on the EventManager-tagged object at start. Each frame it asks whether an
 * alert is open and keeps the negated answer in a local.
 */
using UnityEngine;

public class GuanQia_Pss_Enemy_IshowMgr : MonoBehaviour
{
    public GameObject[] m_Ctrl_Taget;
    private AlertMgr script_AlertMgr;

    private bool IsShow = true;

    void Start()
    {
        script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
    }

    void Update()
    {
        IsShow_Enable();
    }

    private void IsShow_Enable()
    {
        bool _IsShow = script_AlertMgr.F_IsHasAlert() == false ? true : false;
    }
}
