/*
 * At start, tweens ChangePanel to y = 0 over three seconds with sine ease-in-out.
 */
using UnityEngine;

public class ShowListMoveAnimationManager : MonoBehaviour
{
    public GameObject ChangePanel;
    // Use this for initialization
    void Start()
    {
        iTween.MoveTo(ChangePanel, iTween.Hash("y", 0, "time",3, "EaseType", iTween.EaseType.easeInOutSine));
    }
}
