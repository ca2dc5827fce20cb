/*
 * Fills a tips label from either a string-table id or raw text. Both overloads stop and restart
 * the TipsManager2 timer on the same object, set the text, then call F_SetDialogTip(false).
 */
using UnityEngine;

public class BeginnerGuide_TipsManager2 : MonoBehaviour
{
    public UILabel n_Lable;
    private DBManager n_DBManager;

    public void F_ChangeText(int nTextID)
    {
        if (this.n_DBManager == null)
        {
            this.n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        // Stopping before starting makes the timer begin from zero for each new text.
        base.GetComponent<TipsManager2>().F_StopTimer();
        base.GetComponent<TipsManager2>().F_StartTimer();
        this.n_Lable.text = this.n_DBManager.F_GetStrById(nTextID);
        base.GetComponent<TipsManager2>().F_SetDialogTip(false);
    }

    public void F_ChangeText(string nTextID = "")
    {
        if (this.n_DBManager == null)
        {
            this.n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        base.GetComponent<TipsManager2>().F_StopTimer();
        base.GetComponent<TipsManager2>().F_StartTimer();
        this.n_Lable.text = nTextID;
        base.GetComponent<TipsManager2>().F_SetDialogTip(false);
    }

    public void F_SetPosition(int nPositionY)
    {
        // x is pinned to -20; only y changes and z is kept.
        base.GetComponent<Transform>().localPosition = new Vector3(-20f, (float)nPositionY, base.GetComponent<Transform>().localPosition.z);
    }
}
