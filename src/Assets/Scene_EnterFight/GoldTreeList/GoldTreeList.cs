/*
 * Each frame, asks the network manager's DelegateMgr whether the gold tree should appear and, if
 * so, plays the gold tree's drop animation.
 */
using UnityEngine;

public class GoldTreeList : MonoBehaviour {
	DelegateMgr scirpt_DelegateMgr;
	DBManager script_DBManager;
	public GoldTreePre script_GoldTreePre;

	// Use this for initialization
	void Start () {
		// Both lookups run once in Start and need objects with these tags in the scene.
		scirpt_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
		script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		
	}
	
	// Update is called once per frame
	void Update () {
		// Polled every frame, so the call repeats on every frame this returns true.
		if(scirpt_DelegateMgr.F_Get_IsAppearGoldTree())
		{
			script_GoldTreePre.F_PlayDropAnim();
		}
	}
}
