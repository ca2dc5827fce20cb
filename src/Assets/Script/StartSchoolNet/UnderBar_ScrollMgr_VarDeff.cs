/*
 * Lines up the buttons in n_ButtonSortArr along x, 100 units apart, and sets each one's box
 * collider to 120 by 100.
 */
using UnityEngine;

public class UnderBar_ScrollMgr_VarDeff : MonoBehaviour {
	public GameObject PaiHangBang;

	public GameObject[] After_PaiHangBangIcon_TELTATIX;
	
	public GameObject[] n_ButtonSortArr;
	
	// Use this for initialization
	void Start () {
		for(int i = 0; i < n_ButtonSortArr.Length; i++)
		{
			// The first button keeps its place and anchors the row; each later one keeps its own y
			// and z.
			if(i > 0){
				n_ButtonSortArr[i].transform.localPosition = 
				new Vector3(n_ButtonSortArr[i - 1].transform.localPosition.x + 100,n_ButtonSortArr[i].transform.localPosition.y,n_ButtonSortArr[i].transform.localPosition.z);
			}
			
			n_ButtonSortArr[i].GetComponent<BoxCollider>().size = new Vector3(120f,100f,1f);
		}
	}
}
