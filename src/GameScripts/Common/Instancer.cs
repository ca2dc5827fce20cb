/*
 * Instantiates a prefab under a parent with local scale and position, optionally unloading unused
 * assets and forcing garbage collection afterwards.
 */
using System;
using UnityEngine;

public class Instancer {
 
	public Instancer() { }
 
	public static GameObject InstancePrefab(UnityEngine.Object prefab,Transform parent,Vector3 scale,Vector3 position,bool trash)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		go.transform.parent = parent;
		go.transform.localScale = scale;
		go.transform.localPosition = position;
 
		if(trash)
		{
			Trashcan.trash(prefab);
		}
		return go;
	}
}
