using UnityEngine;

public class BossHp_Bar : MonoBehaviour {

	public GameObject obj_HpFg;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		obj_HpFg.GetComponent<UIFilledSprite>().fillAmount =  
		(float)this.gameObject.GetComponent<Enemy_Info>().getEnemyHp()/(float)this.gameObject.GetComponent<Enemy_Info>().getBossHpMax();
	}
}
