/*
 * Calls PUR_Manager.F_MoreButton on click only while the bag database's check-list data status is
 * true, and at Start picks the button's sprite from that same status. When the status is false, a
 * click does nothing.
 */
using UnityEngine;

public class PUR_ListPanel_MoreButton2 : MonoBehaviour {

    private DBManager n_DBManager;
    private PUR_Manager n_PURManager;    

    /** 按钮图片 */
    public UISlicedSprite n_SlicedSprite;


    void Start()
    {
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_PURManager = GameObject.FindGameObjectWithTag("QianhuaPanel").GetComponent<PUR_Manager>();
        
        // The sprite is chosen once here, so a later change in the status does not update it
        // unless F_SetButtonImageStatus is called again.
        F_SetButtonImageStatus(n_DBManager.m_BagDB.F_GetCheckListDataStatus());
    }

    void OnClick()
    {
        if(n_DBManager.m_BagDB.F_GetCheckListDataStatus())
        {
            n_PURManager.F_MoreButton();
        }        
        else{
        }
    }

        /**
     * 更改按钮图片状态
     * @param nStatus bool 状态
     */
    private void F_SetButtonImageStatus(bool nStatus = true)
    {
        if(nStatus)
        {
            n_SlicedSprite.spriteName = @"geng4duo1";                                                                                    
        }
        else
        {
           n_SlicedSprite.spriteName = "AllSelectButton";
        }
    }
}
