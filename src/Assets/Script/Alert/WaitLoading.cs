/*
 * Alert whose show call does nothing else and always returns true.
 */
using UnityEngine;

public class WaitLoading : IAlertBase
{
	public override bool F_ShowAlert(string par= "")
	{
		return true;
	}
}
