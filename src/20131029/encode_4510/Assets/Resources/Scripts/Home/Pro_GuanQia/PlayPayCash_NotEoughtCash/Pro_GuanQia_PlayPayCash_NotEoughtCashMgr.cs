using UnityEngine;
using CustomDelegate;
public class Pro_GuanQia_PlayPayCash_NotEoughtCashMgr : IAlertBase
{

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
    void Update()
    {
	
	}
    void ChongZhi()
    {
        Debug.Log("_______ChongZhi");
    }
    void QuXiao()
    {
        Debug.Log("_______QuXiao");
    }
    void GuanBi()
    {
        Debug.Log("_______GuanBi");
    }
    public override bool F_ShowAlert(string par)
    {
        return true;
    }
}
