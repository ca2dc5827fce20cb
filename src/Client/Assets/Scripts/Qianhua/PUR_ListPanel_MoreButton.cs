/*
 * On click, asks the PUR_Manager on the QianhuaPanel-tagged object to run F_MoreButton if the bag
 * database's check-list data status is true; otherwise it only writes a debug log.
 */
using UnityEngine;

public class PUR_ListPanel_MoreButton : MonoBehaviour {

    private DBManager n_DBManager;
    private PUR_Manager n_PURManager;    

    void Start()
    {
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_PURManager = GameObject.FindGameObjectWithTag("QianhuaPanel").GetComponent<PUR_Manager>();
    }

    void OnClick()
    {
        if(n_DBManager.m_BagDB.F_GetCheckListDataStatus())
        {
            n_PURManager.F_MoreButton();
        }        
        else{
            Debug.Log("QQQ");
        }
    }
}
