using UnityEngine;

//最上端滚动条Mgr
public class ScrollLayerFunction : MonoBehaviour 
{
	//所属滚动条固定轴
	public GameObject plane_Father;
	
	//所属顶层滚动icon
	public GameObject TopScroll_Iocn;

	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

}
