/*
 * Login-screen tip that can set its text and fades its label, background and NPC sprite together
 * through the TipPanel's TipsChangeAlpha.
 */
using UnityEngine;
public class LoginUI_TipsManager : TipsManager
{
     public UILabel n_LabelTips;
     public UISlicedSprite n_SlicedSpriteTipsBG;
     public UISprite npc;

    public override void F_InitTips(string TipsText = "", CustomDelegate.AppDelegate EndAnimaDelegate = null, bool nStatus = true)
    {
        // When nStatus is false, the label keeps the text it already has.
        if (nStatus)
        {
            n_LabelTips.text = TipsText;
        }

        GameObject aTipPanel = GameObject.Find("TipPanel");
        // Clears previously registered widgets first.
        aTipPanel.GetComponent<TipsChangeAlpha>().F_ResetWeight();

        aTipPanel.GetComponent<TipsChangeAlpha>().F_AddWidget(n_LabelTips);
        aTipPanel.GetComponent<TipsChangeAlpha>().F_AddWidget(n_SlicedSpriteTipsBG);
        aTipPanel.GetComponent<TipsChangeAlpha>().F_AddWidget(npc);
        aTipPanel.GetComponent<TipsChangeAlpha>().F_StartChangeAlpha(EndAnimaDelegate);

    }
}
