using UnityEngine;

public class BossObject : MonoBehaviour {
    int nAtkDistSqr;
    int nCardId = 60003;
    int nHP = 100;
    int nAtkDist = 170;
    int nAtkValue = 1;
    int nDefValue = 1;
    int nLV = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
