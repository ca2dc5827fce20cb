/*
 * An empty MonoBehaviour: its constructor and OnEnable do nothing.
 */
using UnityEngine;
using System.Timers;

public class P_ReflashMonsterDeadAnima: MonoBehaviour {
	
	
	public P_ReflashMonsterDeadAnima()
	{
		
	}
	
	void OnEnable()
	{
		 
	}
	
 }
