/*
 * Base for tip boxes: it holds the shared callback fields, the hide delay and timer, and two empty
 * virtual F_ShowTip overloads for subclasses to override, one taking a callback object and method
 * name, the other a delegate.
 */
using UnityEngine;
using System.Timers;

/// <summary>
/// 提示框基类: 回调与自动隐藏的计时 (计时由各提示框自己处理)
/// </summary>
public class ITipBase : MonoBehaviour
{
	protected CustomDelegate.TipsRetrunDelegate m_CallBackDeleGate = null;
	protected GameObject m_CallObj = null;
	protected string m_CallFun = string.Empty;
	protected float m_HideScend = 3000;			// 自动隐藏时间 (毫秒)
	protected Timer m_HideTime = null;
	protected bool m_IsCanHide = false;

	public virtual void F_ShowTip(string par = "", GameObject CallObj = null, string Fun = "")
	{
	}

	public virtual void F_ShowTip(string par = "", CustomDelegate.TipsRetrunDelegate CallBackDeleGate = null)
	{
	}
}
