/*
 * Every frame, colours the target label with defaultColor while its text equals defaultText, and
 * with activeColor otherwise.
 */
using UnityEngine;


public class InputLabelDefaultTextColorHandle : MonoBehaviour
{
    public UILabel targetLabel;
    public string defaultText;
    public Color defaultColor;
    public Color activeColor;

    void Update()
    {
        if (targetLabel.text == defaultText)
        {
            targetLabel.color = defaultColor;
        }
        else
        {
            targetLabel.color = activeColor;
        }
    }
}
