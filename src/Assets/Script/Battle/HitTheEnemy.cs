/*
 * Applies a one-point hit to the enemy in obj_destroyTaget and reports whether it died. When
 * BossMode is "1", a kill marks both souls as dead so they start moving and tells destroyEnemy to
 * destroy the enemy. Outside XianFu boss mode, a kill plays the death effects, bumps the shared
 * kill counter, may count a box drop and refreshes MP from the enemy's max HP. F_hitEnemyX is the
 * beginner-guide variant: it only hits a living enemy, adds MP through XianFuDB, reports the kill
 * to the story server and passes the guide delegate and step to the death animation.
 */
using UnityEngine;
using CustomDelegate;
using static BeginnerGuideDataType;

public class HitTheEnemy : MonoBehaviour {
	public GameObject obj_destroyTaget;
	
	public GameObject obj_sprEnemy;
	public GameObject obj_sprSoul;
	public GameObject obj_sprSoul_Gold;
	
	GameSoundManager script_GameSoundManager;
	DBManager script_DBManager;

	void Start () {
		Find_DBManager();
		
		// Registers the enemy, soul and gold soul with destroyEnemy in the not-destroyed state
		// before any hit.
		obj_destroyTaget.GetComponent<destroyEnemy>().setEnemyDestroy(false , obj_sprEnemy, obj_sprSoul, obj_sprSoul_Gold);
	}

	
	void Update () {

	}
	
	void OnClick() {
		
	}
	
	void OnPress() {
		
	}
	
	void OnRelease() {
		
	}
	
	//打击怪物  
	public bool hitEnemy(){
		// The hit lands before the mode checks, so HP drops even when the method returns false.
		obj_destroyTaget.GetComponent<Enemy_Info>().oneHitEnemy(1);
		if(script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossMode,"-1") == "1"){
			if(obj_destroyTaget.GetComponent<Enemy_Info>().getEnemyHp() <= 0){
				F_playDeathEnemyAnimOver();
				script_DBManager.m_PlayerDB.f_setBossFightSwitch_false();
				return true;
			}else{
				return false;
			}
		}else if(! script_DBManager.m_XianFuDB.F_getIsBossMode()){
			if(obj_destroyTaget.GetComponent<Enemy_Info>().getEnemyHp() <= 0){
				//播放死斑动画
				gameObject.GetComponent<PlayDeathEnemyEffectAnim>().F_PlaySwitch();
				
				//播放击中死亡的怪的音效
				script_GameSoundManager.F_PlayDeadEff(script_DBManager.m_PlayerDB.F_getEffectType());
				
				int enemy_HpMax = obj_destroyTaget.GetComponent<Enemy_Info>().getEnemyHpMax();
				
				//加载怪物死亡个数
				string str_KillCount = (int.Parse(script_DBManager.F_GetGlobalVal(EM_GlobalKey.KillEnemyCountMutual,"-1")) + 1).ToString();
				script_DBManager.F_SetGlobalVal(EM_GlobalKey.KillEnemyCountMutual,str_KillCount);
				
				//判断是否掉落宝箱
				if(Random.Range(0,100) <= 5){
					int n_CCboxCount = int.Parse(script_DBManager.F_GetGlobalVal(EM_GlobalKey.CCboxCount,"-1"));
					n_CCboxCount ++;
					script_DBManager.F_SetGlobalVal(EM_GlobalKey.CCboxCount,n_CCboxCount.ToString());
				}

				
				script_DBManager.m_PlayerDB.F_RefreshMpStatus(enemy_HpMax);
				
				// The counter is not reset here, so from the fifth kill on every kill sends the
				// box count to the server.
				if(int.Parse(script_DBManager.F_GetGlobalVal(EM_GlobalKey.KillEnemyCountMutual,"-1")) >= 5){
					script_DBManager.m_PlayerDB.SendNet_ForSetPlayerBoxCount();
				}
				
				return true;
			}else{
				gameObject.GetComponent<PlayHitEnemyEffectAnim>().F_PlaySwitch();
				script_GameSoundManager.F_PlayFightEff(script_DBManager.m_PlayerDB.F_getEffectType());
				return false;
			}
		
		}
		
		return false;
	}
	
	/// <summary>
	/// Setting both souls dead makes SoulMove.Update start steering them along their waypoints.
	/// </summary>
	public void F_playDeathEnemyAnimOver(){
		obj_sprSoul.GetComponent<SoulMove>().setSpriteDeath(true);
		obj_sprSoul_Gold.GetComponent<SoulMove>().setSpriteDeath(true);
		obj_destroyTaget.GetComponent<destroyEnemy>().setEnemyDestroy(true,obj_sprEnemy,obj_sprSoul,obj_sprSoul_Gold);
		
	}
	
	/// <summary>
	/// Caches the sound manager, found on the NetManager-tagged object, and DBManager; both hit
	/// methods use them without null checks.
	/// </summary>
	void Find_DBManager(){
		if(script_GameSoundManager == null){
			script_GameSoundManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
		}
		if(script_DBManager == null){
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
	}
	
	//用于新手
	public bool F_hitEnemyX(BeginnerGuideStepDelegate nDelegate = null,BeginnerGuideStep nStep = BeginnerGuideStep.Null,int nEffect = 0)
	{
			// Unlike hitEnemy, a dead enemy is not hit again: HP at 0 or below returns false at
			// once.
			if(obj_destroyTaget.GetComponent<Enemy_Info>().getEnemyHp() > 0){
				obj_destroyTaget.GetComponent<Enemy_Info>().oneHitEnemy(1);
				//增加mp_M点
				script_DBManager.m_XianFuDB.F_AddMediumMp(1);
				//将mp_M转为mp
				script_DBManager.m_XianFuDB.F_ChangeMediumMpToAbleMp(1);
				//击杀怪物(存储击杀数到服务器去)
				int nObstacleId = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentChapter();
				// nObstacleId is only logged; the kill is sent for the current obstacle id with a
				// count of 1.
				int nStepId = script_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.F_GetCurrentObstacleId();
				Debug.Log("Flase:::::   " + nObstacleId + "   " + nStepId);
				script_DBManager.m_StoryObstacleDB.UpdateKillMonstToServer(nStepId,1,null);
			}else{
				return false;
			}
		
		
		if(script_DBManager.F_GetGlobalVal(EM_GlobalKey.BossMode,"-1") == "1"){
			if(obj_destroyTaget.GetComponent<Enemy_Info>().getEnemyHp() <= 0){
				F_playDeathEnemyAnimOver();
				script_DBManager.m_PlayerDB.f_setBossFightSwitch_false();
				return true;
			}else{
				return false;
			}
		}else if(! script_DBManager.m_XianFuDB.F_getIsBossMode()){
			if(obj_destroyTaget.GetComponent<Enemy_Info>().getEnemyHp() <= 0){
				//播放死斑动画
				gameObject.GetComponent<PlayDeathEnemyEffectAnim>().F_ChangeAnimation(nEffect);
				gameObject.GetComponent<PlayDeathEnemyEffectAnim>().F_PlaySwitchX(nDelegate,nStep);
				
				//播放击中死亡的怪的音效
				script_GameSoundManager.F_PlayDeadEff(GameSoundManager.EM_FightEff.mine);
				
				int enemy_HpMax = obj_destroyTaget.GetComponent<Enemy_Info>().getEnemyHpMax();
				
				//加载怪物死亡个数
				string str_KillCount = (int.Parse(script_DBManager.F_GetGlobalVal(EM_GlobalKey.KillEnemyCountMutual,"-1")) + 1).ToString();
				script_DBManager.F_SetGlobalVal(EM_GlobalKey.KillEnemyCountMutual,str_KillCount);

				// Unlike hitEnemy, this path rolls no box drop.
				script_DBManager.m_PlayerDB.F_RefreshMpStatus(enemy_HpMax);
				
				if(int.Parse(script_DBManager.F_GetGlobalVal(EM_GlobalKey.KillEnemyCountMutual,"-1")) >= 5){
					script_DBManager.m_PlayerDB.SendNet_ForSetPlayerBoxCount();
				}
				
				return true;
			}else{
				gameObject.GetComponent<PlayHitEnemyEffectAnim>().F_ChangeAnimation(nEffect);
				gameObject.GetComponent<PlayHitEnemyEffectAnim>().F_PlaySwitchX();
				script_GameSoundManager.F_PlayFightEff(GameSoundManager.EM_FightEff.mine);
				return false;
			}
		
		}
		
		return false;
	}
}
