/*
 * Declares a public GameObject reference and a private UIPanel field, with no methods.
 */
using UnityEngine;

public class ShouYeListMgr : MonoBehaviour {

    public GameObject R_List_Under;
    UIPanel script_UIPanel;
}
