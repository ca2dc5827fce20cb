/*
 * The button stores a tip string and a label string that the lock manager sets right after
 * Instantiate. The label is applied only in Start, so any text set after Start is never shown. An
 * NGUI click opens the tips panel with n_TipsPrefab and the stored tip at offset -70.
 */
using UnityEngine;

public class ZZZ_UpdateShowYeSystemControllerButton : MonoBehaviour
{

    public GameObject n_TipsPrefab;

    public UILabel n_LableText;
    private string n_TipsString;
    private string n_ButtonString;

    private InitTipsManager n_InitTipsManager;

    // Use this for initialization
    void Start()
    {
        n_InitTipsManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>();

        if (n_LableText != null)
        {
            n_LableText.text = n_ButtonString;
        }
    }


    public void F_SetTipsText(string nText = "")
    {
        n_TipsString = nText;
    }

    public void F_SetButtonText(string nText = "")
    {
        n_ButtonString = nText;
    }

    void OnClick()
    {
        n_InitTipsManager.F_InitTipsPanel();
        n_InitTipsManager.F_InitTips(n_TipsPrefab, n_TipsString, -70);
    }
}
