/*
 * A DataBase subclass that holds no state: every override returns immediately.
 */
using UnityEngine;


/// <summary>
/// 传记系统,关卡播剧情动画,目前是现实生啥子弟做啥子事
/// </summary>
public class GuanQiaDB : DataBase
{
    public GuanQiaDB() { }

    public override void F_GetGameDataFromServer()
    {
        return;
    }
    public override void F_InitData()
    {
        return;
    }

    public override void F_ReSetData()
    {
        return;
    }
   
    protected override void CheckAllDataReal()
    {
        return;
    }
}
