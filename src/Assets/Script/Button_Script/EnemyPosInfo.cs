using UnityEngine;

public class EnemyPosInfo : MonoBehaviour {

    /// <summary>
    /// 每个敌人站位是否空余（塞敌人的时候就从余的位置塞）
    /// </summary>
    public bool b_IsEmpty;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
