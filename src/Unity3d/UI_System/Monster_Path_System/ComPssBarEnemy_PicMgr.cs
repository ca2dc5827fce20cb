/*
 * On Start, sets the blue fill to a fixed value and shows the same value as a percentage.
 */
using UnityEngine;

public class ComPssBarEnemy_PicMgr : MonoBehaviour
{
    public UILabel Font_Lbl;
    public UIFilledSprite Bule_Fg;

    void Start()
    {
        F_SetFont_Lbl();
    }

    void Update()
    {
        
    }

    public void F_SetFont_Lbl() 
    {
        float Val = 0.5f;
        Bule_Fg.fillAmount = Val;
        // 0.5 × 100 gives 50, which is shown as "50%".
        string _str = (Val*100).ToString()+"%";
        Font_Lbl.text = _str;
    }
}
