/*
 * Component holding an inspector-assigned reference to the first challenge-level guide panel
 * manager.
 */
using UnityEngine;

public class FirstChallengeLevelGuide_ChallengeCoverButtonManager : MonoBehaviour {

    public FirstChallengeLevelGuide_ChallengeLevelUIPanelManager n_FirstChallengeLevelGuide_ChallengeLevelUIPanelManager;
    void F_ButtonFunction()
    {
        
    }

}
