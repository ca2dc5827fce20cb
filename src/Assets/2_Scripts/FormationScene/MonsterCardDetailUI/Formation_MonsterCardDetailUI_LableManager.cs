/*
 * Fills and styles the six skill description labels of the monster card detail view. F_InitData
 * shows or hides each label according to its text, and F_SetLableTextColor recolours one label
 * chosen by a zero-based index.
 */
using UnityEngine;

public class Formation_MonsterCardDetailUI_LableManager : MonoBehaviour {
    public UILabel      n_LableSkill1;
    public UILabel      n_LableSkill2;
    public UILabel      n_LableSkill3;
    public UILabel      n_LableSkill4;
    public UILabel      n_LableSkill5;
    public UILabel      n_LableSkill6;
    
    /// <summary>
    /// 刷新資料
    /// </summary>
    public void F_InitData(string nSkill1Des, string nSkill2Des, string nSkill3Des, string nSkill4Des, string nSkill5Des, string nSkill6Des = ""){
        // 排除資料為空情況
        if( !string.Empty.Equals(nSkill1Des))
            n_LableSkill1.text = nSkill1Des;
        else
            n_LableSkill1.enabled = false;
        
        // Every label follows the same rule: non-empty text is shown, and empty text disables the
        // label. No branch sets enabled back to true, so a label hidden by an earlier call stays
        // hidden. A null argument is not equal to string.Empty, so it is assigned as the text.
        if( !string.Empty.Equals(nSkill2Des))
            n_LableSkill2.text = nSkill2Des;
        else
            n_LableSkill2.enabled = false;
        
        if( !string.Empty.Equals(nSkill3Des))
            n_LableSkill3.text = nSkill3Des;
        else
            n_LableSkill3.enabled = false;
        
        if( !string.Empty.Equals(nSkill4Des))
            n_LableSkill4.text = nSkill4Des;
        else
            n_LableSkill4.enabled = false;
        
        if( !string.Empty.Equals(nSkill5Des))
            n_LableSkill5.text = nSkill5Des;
        else
            n_LableSkill5.enabled = false;

        // The sixth description defaults to empty, so five-argument calls hide the sixth label.
        // Here Equals is called on the argument itself, so passing null throws a
        // NullReferenceException.
        if( !nSkill6Des.Equals(string.Empty))
            n_LableSkill6.text = nSkill6Des;
        else
            n_LableSkill6.enabled = false;
    }
    
    /// <summary>
    /// 設置顯示文字顏色
    /// </summary>
    /// <param name="nLableID">顯示項目</param>
    public void F_SetLableTextColor(int nLableID){
        // Indices 0 to 5 map to labels 1 to 6. Each case sets that label's colour to black and its
        // effect style to None. Any other index changes nothing.
        switch(nLableID){
        case 0:
            n_LableSkill1.color = new Color(0, 0, 0, 255);
            n_LableSkill1.effectStyle = UILabel.Effect.None;
            break;
        case 1:
            n_LableSkill2.color = new Color(0, 0, 0, 255);
            n_LableSkill2.effectStyle = UILabel.Effect.None;
            break;
        case 2:
            n_LableSkill3.color = new Color(0, 0, 0, 255);
            n_LableSkill3.effectStyle = UILabel.Effect.None;
            break;
        case 3:
            n_LableSkill4.color = new Color(0, 0, 0, 255);
            n_LableSkill4.effectStyle = UILabel.Effect.None;
            break;
        case 4:
            n_LableSkill5.color = new Color(0, 0, 0, 255);
            n_LableSkill5.effectStyle = UILabel.Effect.None;
            break;
        case 5:
            n_LableSkill6.color = new Color(0, 0, 0, 255);
            n_LableSkill6.effectStyle = UILabel.Effect.None;
            break;
        }
    }
}
