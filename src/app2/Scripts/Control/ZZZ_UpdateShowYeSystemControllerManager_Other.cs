/*
 * A cover button with string 246 as its tip is shown while m_PowerUpFightFinishStatus is false. It
 * is hidden whenever the GuanQia_Pss_Enemy_AnimMgr on the same GameObject is animating or its
 * scroll type is CloseType. Start must find that component, or Update throws.
 */
using UnityEngine;

public class ZZZ_UpdateShowYeSystemControllerManager_Other : MonoBehaviour
{
    DBManager n_DBManager;
    public GameObject n_CoverButton;
    private GuanQia_Pss_Enemy_AnimMgr n_GuanQia_Pss_Enemy_AnimMgr;
    
    // Use this for initialization
    void Start()
    {
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_GuanQia_Pss_Enemy_AnimMgr = gameObject.GetComponent<GuanQia_Pss_Enemy_AnimMgr>();

        n_CoverButton.GetComponent<ZZZ_UpdateShowYeSystemControllerButton>().F_SetTipsText(n_DBManager.F_GetStrById(246));
        n_CoverButton.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // The animation check comes first, so it overrides the progress flag.
        if (n_GuanQia_Pss_Enemy_AnimMgr.IsAnimRuning || n_GuanQia_Pss_Enemy_AnimMgr.m_EM_JuanZhouType == GuanQia_Pss_Enemy_AnimMgr.EM_JuanZhouType.CloseType)
        {
            n_CoverButton.SetActive(false);
            return;
        }
        n_CoverButton.SetActive(!n_DBManager.m_LoginDB.F_GetBeginnerValue().m_PowerUpFightFinishStatus);
    }
}
