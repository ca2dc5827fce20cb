/*
 * Places a waypoint. A normal point is set once, at Start, at its offset from obj_EnemyTaget's
 * position. A final point sits at the absolute f_DISpostion coordinates and is pinned there again
 * every frame; z is kept in each case.
 */
using UnityEngine;

public class PointPostion : MonoBehaviour {
	
	public float f_DISpostionX;
	public float f_DISpostionY;
	public bool b_finalPoint;
	public GameObject obj_EnemyTaget;

	float posX;
	float posY;
	
	// Use this for initialization
	void Start () {
		if(! b_finalPoint){
			posX = obj_EnemyTaget.transform.position.x + f_DISpostionX;
			posY = obj_EnemyTaget.transform.position.y + f_DISpostionY;
			transform.position = new Vector3(posX,posY,transform.position.z);
		}
		if(b_finalPoint){
			posX = f_DISpostionX;
			posY = f_DISpostionY;
			transform.position = new Vector3(posX,posY,transform.position.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(b_finalPoint){
			posX = f_DISpostionX;
			posY = f_DISpostionY;
			transform.position = new Vector3(posX,posY,transform.position.z);
		}
	}
}
