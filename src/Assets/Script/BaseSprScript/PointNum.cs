/*
 * Waypoint trigger for a SoulMove: its collider is on only while the soul's target index equals
 * n_taget, and touching the dead soul advances it to the next waypoint.
 */
using UnityEngine;

public class PointNum : MonoBehaviour {
	
	public GameObject obj_soul;
	public int n_taget;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(obj_soul != null){
			if(obj_soul.GetComponent<SoulMove>().n_taget == n_taget){
				this.collider.enabled = true;
			}else{
				this.collider.enabled = false;
			}
		}
	}
	
	void OnTriggerEnter(Collider cos){
		if(obj_soul != null){
			if(cos == obj_soul.collider && obj_soul.GetComponent<SoulMove>().getSpriteDeath()){
				obj_soul.GetComponent<SoulMove>().add();
			}
		}
	}
}
