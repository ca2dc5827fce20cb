/*
 * Forwards each click to the assigned manager's F_ButtonFunction.
 */
using UnityEngine;
public class NoItemTipsButton:MonoBehaviour
{
    public NoItemTipsButtonManager n_ButtonManager;
    void OnClick()
    {
        n_ButtonManager.F_ButtonFunction();
    }
}
