/*
 * When the object is enabled with the OnEnable event type and the RestText event, resets the
 * target label's text to the defaultText of the InputLabelDefaultTextHandle on the same object.
 * Every other combination does nothing.
 */
using UnityEngine;

public class InputLabelLifeEventHandle : MonoBehaviour
{
    public enum MEvent
    {
        RestText,//重设目标文本
        RestColor//重设目标颜色
    }

    public enum MEventType
    {
        OnEnable,	
        Start
    }
    
    public UILabel targetLabel;
    public MEventType eventType;
    public MEvent mevent;
    
    void OnEnable()
    {
        if (eventType == MEventType.OnEnable && mevent == MEvent.RestText)
        {
            // Requires an InputLabelDefaultTextHandle on this same GameObject.
            InputLabelDefaultTextHandle IDTxt = GetComponent<InputLabelDefaultTextHandle>();
            targetLabel.text = IDTxt.defaultText;
        }
    }

    void Start()
    {
    }
}
