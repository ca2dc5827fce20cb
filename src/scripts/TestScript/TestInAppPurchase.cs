/*
 * On start, finds the AlertMgr on the object tagged as the event manager and shows an alert built
 * from n_ADPrefab, passing empty strings and a null argument.
 */
using System;
using UnityEngine;

public class TestInAppPurchase : MonoBehaviour {

	public GameObject n_ADPrefab;
	private AlertMgr n_AlertManager;
	
	// Use this for initialization
	void Start () 
	{
		n_AlertManager = GameObject.FindGameObjectWithTag(Tags.EventManager).GetComponent<AlertMgr>();
		n_AlertManager.F_ShowAlert(n_ADPrefab,String.Empty,null,String.Empty,String.Empty);
	}
}
