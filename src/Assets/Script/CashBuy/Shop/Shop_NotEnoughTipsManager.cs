/*
 * Fills the not-enough-cash alert's title and description labels in Start with the strings for ids
 * 78 and 79 from DBManager.F_GetStrById.
 */
using UnityEngine;

public class Shop_NotEnoughTipsManager : MonoBehaviour
{
    private DBManager n_DBManager;
    
    public UILabel n_LableTitle;

    public UILabel n_LableDescription;

	// Use this for initialization
	void Start ()
	{
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }

        n_LableTitle.text = n_DBManager.F_GetStrById(78);
        n_LableDescription.text = n_DBManager.F_GetStrById(79);
		}
}
