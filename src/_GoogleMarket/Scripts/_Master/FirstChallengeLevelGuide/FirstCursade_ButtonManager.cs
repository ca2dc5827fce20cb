/*
 * Holds a crusade panel manager reference and a button handler whose body is empty.
 */
using UnityEngine;

public class FirstCursade_ButtonManager : BeginnerGuide_ButtonType {

    public FirstCursade_PanelManager n_PanelManager;


    public void F_ButtonFunction(ButtonType nButtonType)
    {
        
    }
}
