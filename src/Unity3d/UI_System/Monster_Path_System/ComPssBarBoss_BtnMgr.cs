/*
 * Drives a boss button on a progress bar. Start enables it, and F_SetBoss_Btn switches its
 * BoxCollider and sprite together. Click_BossBtn only logs a message, and F_SetFont_Lbl writes
 * fixed text.
 */
using UnityEngine;

public class ComPssBarBoss_BtnMgr : MonoBehaviour
{
    public UILabel Font_Lbl;
    public UIFilledSprite Red_Fg;
    public GameObject Boss_Btn;
    public UISlicedSprite Boss_Pic;

    void Start()
    {
        F_SetBoss_Btn(true);
    }

    void Click_BossBtn()
    {
        Debug.Log("Click_BossBtn_________");
    }
    public void F_SetFont_Lbl() 
    {
        string str = "Boss!!!!!";
        Font_Lbl.text = str;
    }
    public void F_SetBoss_Btn(bool IsClick) 
    {
        // GetComponent finds the BoxCollider on Boss_Btn, so that object must carry one or this
        // line throws.
        Boss_Btn.GetComponent<BoxCollider>().enabled = IsClick;
        // The sprite follows the same flag: Boss_Pic_Color when true, Boss_Pic_Hui when false.
        if (IsClick) 
        {
            Boss_Pic.spriteName = "Boss_Pic_Color";
        }
        else
            Boss_Pic.spriteName = "Boss_Pic_Hui";
    }
}
