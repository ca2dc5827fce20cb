/*
 * Sets a tips UIInput's text from the string table by id, finding DBManager on first use. Also
 * places the tip at x -320 at a given height, keeping its z.
 */
using UnityEngine;

public class BeginnerGuide_TipsManager : MonoBehaviour
{
    public UIInput n_Input;
    private DBManager n_DBManager;

    public void F_ChangeText(int nTextID)
    {
        if (this.n_DBManager == null)
        {
            this.n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }
        this.n_Input.text = this.n_DBManager.F_GetStrById(nTextID);
    }

    public void F_SetPosition(int nPositionY)
    {
        base.GetComponent<Transform>().localPosition = new Vector3(-320f, (float)nPositionY, base.GetComponent<Transform>().localPosition.z);
    }
}
