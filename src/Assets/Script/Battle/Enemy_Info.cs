/*
 * Tracks an enemy's hit points in battle and, for a boss, its leave countdown, its end-of-fight
 * cleanup and a network round trip on the final hit. Damage arrives through oneHitEnemy; a boss at
 * 1 HP sends a request whose callback, F_NetFinish, sets a flag that Update polls to build a
 * summary string and show an alert. Boss_LeaveTimeCD events count n_BossLeaveCD down, which first
 * shows a one-time leave bubble and later marks the boss dead. Update then resets the global boss
 * keys and the music and destroys the object.
 */
using UnityEngine;

public class Enemy_Info : EventHandler {

	public bool b_IsBoss;
	private bool BossDeath;
	bool BossTall_Leave;
	private int n_Boss_HpMax;
	/// <summary>
	/// Each Boss_LeaveTimeCD event lowers this by one: the second event brings it to 8 and shows
	/// the bubble, and the eleventh, arriving at 0, sets BossDeath.
	/// </summary>
	int n_BossLeaveCD = 10;
	public int n_Enemy_Hp;
	/// <summary>
	/// Running total of the damage passed to oneHitEnemy for a boss.
	/// </summary>
	int n_CCBossHp_Sub;
	private int n_Enemy_HpMax;
	int HitEnemy_Hp;
	public int n_Seat;
	
	bool b_SignPointInIts;
	bool b_SignPointOutIts;
	
	public GameObject Anim_Fighting;
	
	public GameObject pro_ChoiceBox;
	
	public string StrPic = string.Empty;
	
	public GameObject enemy;
	GameObject m_DBManager;
	AlertMgr script_AlertMgr;

	public GameObject BubblePop;

	public int CardId;
	DBManager script_DBManager;

	CustomDelegate.AppDelegate n_AppDelegate;
	/// <summary>
	/// Set by the network callback and cleared by Update, so each reply builds and shows the
	/// summary only once.
	/// </summary>
	bool n_NetFinish;

	// Use this for initialization
	void Start () {
		Find_DBManager();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Nothing runs until the data manager and player data exist.
		if(m_DBMgr == null || m_DBMgr.m_PlayerDB == null){
			return;
		}
		// BossDeath is never set back to false, so once set, a boss object runs the cleanup below.
		if(m_DBMgr.m_PlayerDB.F_getBossHpNow() < 0){
			BossDeath =true;
		}
		
		if(this.BossDeath && this.b_IsBoss){
			m_DBMgr.F_SetGlobalVal(EM_GlobalKey.BossMode,"0");
			m_DBMgr.F_SetGlobalVal(EM_GlobalKey.BossIfThere,"0");
			m_DBMgr.F_SetGlobalVal(EM_GlobalKey.BossIfDeath,"0");
			GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>().F_setBGMusic(GameSoundManager.EM_BGMusic.gameBG);
			m_DBMgr.m_PlayerDB.F_ReSetBossHpNow();
			// Unity destroys the object after this frame's updates, so the rest of this Update
			// still runs.
			Object.Destroy(this.gameObject);
		}
		
		// BossTall_Leave keeps the bubble to a single showing.
		if(this.n_BossLeaveCD <= 8 && ! BossTall_Leave && this.b_IsBoss){
			m_AlertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
			
			
			
			GameObject popTip = (GameObject)GameObject.Instantiate(BubblePop);
			popTip.name = "popTip_Leave";
			string strContent = "200," + m_DBManager.GetComponent<DBManager>().m_PlayerDB.F_getBoss_DialogueLeave().ToString();
			popTip.GetComponent<TipBubblePop>().F_ShowTip(strContent, null, string.Empty);
			
			popTip.transform.parent = transform;
			
			popTip.transform.localPosition = new Vector3(0,175,-150);
			popTip.transform.localScale = new Vector3(1,1,1);
			popTip.SetActiveRecursively(true);
			BossTall_Leave = true;
		}
		
		if(n_NetFinish){
			n_NetFinish = false;
			
			int nPlayerLv = m_DBManager.GetComponent<DBManager>().m_PlayerDB.F_getPlayerLv();
			
            int nBossDefMin = 0;
            nBossDefMin = m_DBManager.GetComponent<DBManager>().m_PlayerDB.f_getBossInfo_DefMin();
			
            Debug.Log("______nBossDefMin:::  " + nBossDefMin);
			
			int nBossDefMax = m_DBManager.GetComponent<DBManager>().m_PlayerDB.f_getBossInfo_DefMax();
			
			string strBossId = "1";
			
			int nFightIfSuc;
			if(m_DBManager.GetComponent<DBManager>().m_PlayerDB.f_getBossFightIfSuc()){
				nFightIfSuc = 1;
			}else{
				nFightIfSuc = 0;
			}
			int nBossCardId = m_DBManager.GetComponent<DBManager>().m_PlayerDB.F_getBossCardId();
			
			// For level 5, defence 10 to 20, a won fight and card 3, this gives "5,10,20,1,1,3".
			string strBossInfo = nPlayerLv + "," + nBossDefMin + "," + nBossDefMax + "," + strBossId + "," + nFightIfSuc + "," + nBossCardId;
			
			// Only a boss left at 1 HP by oneHitEnemy gets here; a won fight passes this object
			// and the name pro_Rw to the alert.
			if(n_Enemy_Hp <= 1){
				if(m_DBManager.GetComponent<DBManager>().m_PlayerDB.f_getBossFightIfSuc()){
					script_AlertMgr.F_ShowAlert(Anim_Fighting, strBossInfo, this.gameObject, "pro_Rw", string.Empty);
				}else{
					script_AlertMgr.F_ShowAlert(Anim_Fighting, strBossInfo, null, string.Empty, string.Empty);
				}
			}
		}
	}
	
	void OnDestroy() {
		UnregisterNetEvent(EM_GAMEEVENT.Boss_LeaveTimeCD);
	}
	
	public override void HandleEventMsg (EM_GAMEEVENT EventId,object Parameter1, object Parameter2)
	{
		// Only bosses count down.
		if(EventId == EM_GAMEEVENT.Boss_LeaveTimeCD){
			if(b_IsBoss == true){
				if(n_BossLeaveCD > 0){
					n_BossLeaveCD--;
				}else{
					BossDeath = true;
				}
			}	
		}

	}
	
	//设置怪物血量
	public void setEnemyHpAndHpMax(int nHpMax){
		// Caches the lookups here because this may be called before Start.
		Find_DBManager();
		
		if(! b_IsBoss){
			n_Enemy_Hp = nHpMax;
			n_Enemy_HpMax = nHpMax;
		}else{
			// A boss also records its maximum in n_Boss_HpMax.
			n_Enemy_Hp = nHpMax;
			n_Enemy_HpMax = nHpMax;
			n_Boss_HpMax = nHpMax;
			Debug.LogError(0);
			
		}
	}
	
	public void setSignPointInIts(bool bSignPointInIts){
		
		b_SignPointInIts = bSignPointInIts;
	}
	
	public void setSignPointOutIts(bool bSignPointOutIts){
		
		b_SignPointOutIts = bSignPointOutIts;
	}
	
	public int getEnemyHp(){
		return n_Enemy_Hp;
	}
	
	public int getEnemyHpMax(){
		return n_Enemy_HpMax;	
	}
	
	public int getBossHpMax(){
		return n_Boss_HpMax;	
	}
	
	//伤害血量
	public void oneHitEnemy(int n){
		HitEnemy_Hp = n;
		
		if(b_IsBoss){
			Find_DBManager();
			n_CCBossHp_Sub = n_CCBossHp_Sub + n;
			// At exactly 1 HP the boss does not lose HP here; the request is sent instead, and the
			// delegate is created once and reused.
			if(n_Enemy_Hp == 1){
				if(n_AppDelegate == null){
					n_AppDelegate = new CustomDelegate.AppDelegate(F_NetFinish);
				}
				
				m_DBManager.GetComponent<DBManager>().m_PlayerDB.SendNet_ForHitTheBoss(1000,n_AppDelegate);
				
			}else{
				n_Enemy_Hp = n_Enemy_Hp - n;
			}
			
			Debug.Log("_____n_Enemy_Hp::::     !!!!!   " + n_Enemy_Hp);
			
		}
		else{
			// No clamp, so a normal enemy's HP can drop below zero.
			n_Enemy_Hp = n_Enemy_Hp - n;
		}
	}
	
	
	
	/// <summary>
	/// Takes the boss's last point, plays the hit on the enemy object and resets the stored boss
	/// HP.
	/// </summary>
	public void pro_Rw(){
		script_AlertMgr.F_ShowAlert(pro_ChoiceBox, string.Empty, null, string.Empty, string.Empty);
		n_Enemy_Hp = n_Enemy_Hp - 1;
		
		enemy.GetComponent<HitTheEnemy>().hitEnemy();
			
		m_DBManager.GetComponent<DBManager>().m_PlayerDB.F_ReSetBossHpNow();
	}
	
	public bool getSignPointInIts(){
		return b_SignPointInIts;
	}
	
	public bool getSignPointOutIts(){
		return b_SignPointOutIts;
	}
	
	/// <summary>
	/// Each lookup runs only while its field is still null.
	/// </summary>
	void Find_DBManager(){
		if(m_DBManager == null){
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
		}
		if(script_DBManager == null){
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		if(script_AlertMgr == null){
			script_AlertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}
	}
	
	void F_NetFinish()
	{
		n_NetFinish = true;
	}
}
