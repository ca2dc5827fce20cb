/*
 * A waiting tip whose two F_ShowTip overloads do nothing; SetClose sets a flag that makes the next
 * Update destroy the tip's GameObject.
 */
using UnityEngine;
using System.Timers;

public class TipWaitNet : ITipBase
{
	
	private bool m_CanClose = false;
	
	public override void F_ShowTip(string par = "",GameObject CallObj = null,string Fun = "")
	{
	
	}
	
	public override void F_ShowTip(string par, CustomDelegate.TipsRetrunDelegate CallBackDeleGate)
	{

	}

	void Update()
	{
		if(m_CanClose == true)
		{
			Debug.Log("删除对应对象");
			DestroyObject(transform.gameObject);
		}
	}
	
	public void SetClose()
	{
		Debug.Log("调用删除对应对象");
		m_CanClose = true;
	}
}
