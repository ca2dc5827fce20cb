using UnityEngine;

/// <summary>
/// 弹出框基类: AlertMgr 实例化弹出框后调用 F_ShowAlert
/// </summary>
public class IAlertBase : MonoBehaviour
{
	public virtual bool F_ShowAlert(string par)
	{
		return true;
	}
}
