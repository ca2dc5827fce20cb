/*
 * Alert implementation that ignores its argument and reports success every time.
 */
using UnityEngine;

public class TestAlert : IAlertBase {
    public override bool F_ShowAlert(string par)
    {
		return true;
	}
}
