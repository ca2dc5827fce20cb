/*
 * Moves a soul pickup along the waypoints in obj once setSpriteDeath(true) is called, steering
 * toward the current one each frame while waypoint triggers call add. At the last waypoint the
 * soul deactivates, increments destroyEnemy's collect count, and credits experience or gold
 * through DBManager, handing the amount to CreatFont's static fields for the floating label.
 */
using UnityEngine;

public class SoulMove : MonoBehaviour {

	
	public enum ItemSoul{
		soulExp,
		soulGold,
	}
	
	public Transform[] obj;
	public int n_taget;
	public GameObject obj_destroyTaget;
	public GameObject obj_HitTheEnemy;
	
	float f_speedChange = 0.4f;
	float f_speedChangeMax = 2.8f;
	
	bool b_sprDeath;
	DBManager script_DBManager;
	
	public bool Is_Boss;
	public ItemSoul IS_itemSoul;
	
	public GameObject obj_SwitchFont;

	void Start () {
		Find_DBManager();
	}
	
	void Update () {
		if(this.getSpriteDeath()){
			transform.LookAt(obj[n_taget%obj.Length]);
			// On the last leg the speed jumps from 0.4 to 2.8, seven times faster.
			if(n_taget == obj.Length-1){
				f_speedChange = f_speedChangeMax;
			}
			transform.Translate(Vector3.forward * Time.deltaTime * f_speedChange);
			transform.localRotation = new Quaternion(0,0,0,0);
		}
	}
	
	
	public void add(){
		if(n_taget < obj.Length-1){
			n_taget ++;
		}else{
			n_taget = obj.Length-1;
			this.gameObject.SetActiveRecursively(false);
			
			obj_destroyTaget.GetComponent<destroyEnemy>().n_CollectAll = obj_destroyTaget.GetComponent<destroyEnemy>().n_CollectAll + 1;
			
			//算法 这个是怪死的时候获取经验值和金币的算法
			if(this.IS_itemSoul == ItemSoul.soulExp){
				Find_DBManager();
				
				float nExpAddper = 0f;
				nExpAddper = script_DBManager.m_PlayerDB.F_getFExpAddper();
				
				if(! Is_Boss){
					// Example: HpMax 10 with a 0.5 bonus gives 2 × 10 × 1.5 = 30 experience; a
					// boss soul grants none here.
					float nExp = 2 * obj_destroyTaget.GetComponent<Enemy_Info>().getEnemyHpMax() * (1 + nExpAddper);
					script_DBManager.m_PlayerDB.F_ChangePlayerExp((int)nExp);
					CreatFont.n_CreatFont_Exp = (int)nExp;
				}
		
			}else if(IS_itemSoul == ItemSoul.soulGold){
				
				float nGoldAddper = 0f;
				nGoldAddper = script_DBManager.m_PlayerDB.F_getFGoldAddper();
				
				Find_DBManager();
				
				// Gold is granted only when BossMode is "0"; e.g. HpMax 10 with a 0.5 bonus gives
				// (int)(11 × 10 × 1.5) = 165.
				if(script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossMode, "-1") == "0"){
					int nGold = (int)(11 * obj_destroyTaget.GetComponent<Enemy_Info>().getEnemyHpMax() * (1 + nGoldAddper));
					script_DBManager.m_PlayerDB.F_ChangePlayerGold(nGold);
					CreatFont.n_CreatFont_Gold = nGold;
				}
				
				script_DBManager.m_PlayerDB.SendNet_UPDATE_GOLD(null);
			}
			
		}
	}
	
	public bool getSpriteDeath(){
		return b_sprDeath;
	}
	public void setSpriteDeath(bool b_switch){
		b_sprDeath = b_switch;
	}
	
	void Find_DBManager(){
		if(script_DBManager == null){
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
	}
}
