/*
 * Shows a login check alert whose labels depend on the text passed to F_ShowAlert, and reports OK
 * to AlertMgr when its button is pressed.
 */
using System;
using UnityEngine;

public class LoginCheckManager : IAlertBase
{
    public UILabel n_LableInfo1;
    public UILabel n_LableInfo2;
    private string n_DescriptionText = string.Empty;
    public override bool F_ShowAlert(string par)
    {
        n_DescriptionText = par;
        return true;
    }
    /// <summary>
    /// Start reads the stored text only once, so F_ShowAlert must run before it. "1" keeps only the
    /// first label and "2" keeps only the second. Any other value, including empty, is written into
    /// the first label and the second is hidden.
    /// </summary>
    void Start()
    {
        if (n_DescriptionText.Equals("1"))
        {
            n_LableInfo2.enabled = false;
        }
        else if (n_DescriptionText.Equals("2"))
        {
            n_LableInfo1.enabled = false;
        }
        else
        {
            n_LableInfo1.text = n_DescriptionText;
            n_LableInfo2.enabled = false;
        }


    }
    public void F_ButtonFuncion()
    {
        GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
    }
}
