/*
 * Stores the tips label text and the list type that the tips button reads from its parent; the
 * one-argument overload leaves _type unchanged.
 */
using UnityEngine;

public class Formation_ListCellTipsManager : MonoBehaviour 
{
    public UILabel n_LableDescription;
    
    public CreateListCellManager.CreateListType _type;

    public void F_InitData(string nText)
    {
        
        n_LableDescription.text = nText;
    }
    public void F_InitData(string nText,CreateListCellManager.CreateListType mType)
    {
        _type = mType;
        
        n_LableDescription.text = nText;
    }
    
}
