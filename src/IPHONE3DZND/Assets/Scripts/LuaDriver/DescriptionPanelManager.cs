/*
 * On Start, sets the description label's text to string 7 from the tagged DBManager's string
 * table.
 */
using UnityEngine;

public class DescriptionPanelManager : MonoBehaviour
{
    public GameObject n_DescriptionLable=null;
	// Use this for initialization

	void Start ()
    {
        n_DescriptionLable.GetComponent<UILabel>().text= GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().F_GetStrById(7);       
	}
}
