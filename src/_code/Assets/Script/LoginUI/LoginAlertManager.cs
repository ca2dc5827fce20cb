/*
 * Alert dialog that, when shown, fills its label with the string DBManager returns for id 1 and
 * ignores the par argument. Its button action opens a fixed web page through Application.OpenURL.
 */
using UnityEngine;

/// <summary>
/// “确定”按钮提示框（继承IAlertBase）
/// </summary>

public class LoginAlertManager : IAlertBase
{
    public UILabel n_LableDescription;

    private DBManager n_DBManager;
    public override bool F_ShowAlert(string par)
    {
        // Looked up on every call, so no Start is needed first; the method always returns true.
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();

        F_SetDescription(n_DBManager.F_GetStrById(1));

        return true;
    }

    private void F_SetDescription(string nDescription)
    {
        n_LableDescription.text = nDescription;
    }

    public void F_ButtonFunction()
    {
        Application.OpenURL("http://www.tordavan.com");
    }
}
