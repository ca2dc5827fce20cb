/*
 * Spawns floating reward labels. SoulMove writes amounts into the static gold and experience
 * fields, and Update clones the matching prefab under ParentObject, passes the amount to
 * Add_Exp_Gold and zeroes the field, so each amount spawns one label. If an amount is written
 * twice before the next frame, one label shows the later value. Gold labels appear at a fixed
 * spot, and experience labels are placed along the bar by the player's progress toward the level
 * limit.
 */
using UnityEngine;

public class CreatFont : MonoBehaviour {

	public GameObject ParentObject;
	public GameObject obj_FontGold;
	public GameObject obj_FontExp;
	public GameObject obj_DataGameObject;
	
	public static int n_CreatFont_Gold = 0;
	public static int n_CreatFont_Exp;
	
	GameObject m_DBManager;
	
	void Start () {
		m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
	}
	
	// Update is called once per frame
	void Update () {
		if(n_CreatFont_Gold != 0){
			GameObject clone = Instantiate
				(obj_FontGold,ParentObject.GetComponent<Transform>().position,Quaternion.Euler(0,0,0)) as GameObject;
			Transform tf = clone.transform;
			tf.parent = ParentObject.GetComponent<Transform>();
			tf.localScale = new Vector3(30,30,1);
			tf.localPosition = new Vector3(55,452.84f,-100);
			clone.GetComponent<Add_Exp_Gold>().setText(n_CreatFont_Gold);
			n_CreatFont_Gold = 0;
		}
		if(n_CreatFont_Exp != 0){
			GameObject clone = Instantiate
				(obj_FontExp,ParentObject.GetComponent<Transform>().position,Quaternion.Euler(0,0,0)) as GameObject;
			Transform tf = clone.transform;
			tf.parent = ParentObject.GetComponent<Transform>();
			tf.localScale = new Vector3(30,30,1);
			
			Find_DBManager();
			
			int LevelNum = 0;
			LevelNum = m_DBManager.GetComponent<DBManager>().m_PlayerDB.F_getPlayerLv();
			
			float n_lessExp = (float) m_DBManager.GetComponent<DBManager>().m_PlayerDB.F_getPlayerExp() / (float) m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_GameConfig.F_getLimitExp(LevelNum);
			
			// Example: 50 of 100 experience gives 0.5, so x = 380 × 0.5 − 200 = −10; x runs from
			// −200 when empty to 180 when full.
			tf.localPosition = new Vector3(380 * n_lessExp - 200,415,-100);
			
			clone.GetComponent<Add_Exp_Gold>().setText(n_CreatFont_Exp);	
			n_CreatFont_Exp = 0;
		}
	}
	
	void Find_DBManager(){
		if(m_DBManager == null){
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
		}
	}
}
