/*
 * Sets the text of one assigned label; NoItemTipsButtonManager calls it from Start.
 */
using UnityEngine;
public class NoItemTipsLableManager : MonoBehaviour
{
    public UILabel n_LabelText;
    public void F_SetLableText(string nText)
    {
        n_LabelText.text = nText;
    }
}
