/*
 * Purchase-success alert that accepts any parameter and always returns true.
 */
using UnityEngine;

public class Shop_BuySuccessTipsManager : IAlertBase 
{

	void Start () 
	{
	}

    public override bool F_ShowAlert(string par)
    {
        return true;
    }
}
