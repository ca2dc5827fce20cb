/*
 * Alert panel whose F_ShowAlert override reports success for any parameter.
 */
using UnityEngine;

public class PowerUpPanel_FightFailTipsManager : IAlertBase {

    public override bool F_ShowAlert(string par) {
        return true;
    }
}
