using UnityEngine;

public class Btn_JumpAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().F_ChangeScence("XianFu_XT", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
	}

}
