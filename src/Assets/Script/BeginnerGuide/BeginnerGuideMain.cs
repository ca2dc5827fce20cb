/*
 * Steps the player through the beginner tutorial by checking each frame which of several panels is
 * active, then showing, hiding or destroying the matching guide prefab. Progress lives in
 * PlayerPrefs keys: "newer" is checked for values 1, 2 and 3 and is written as 2 and 0, alongside
 * "strengthen", "propguider" and "TreasureGuide". The isDone flags make each panel's setup run
 * once per activation. Nothing runs until IsGetServerNewerStatus is true, and CheckStatus in Awake
 * decides isBeginner. On the battle panel, the talk's finish callback starts coroutines that point
 * at monsters, warn on HP loss and show fading tips.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BeginnerGuideMain : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so getInstance returns null until this object has awoken.
	/// </summary>
	private static BeginnerGuideMain main;		//自身句柄

	public bool isBeginner = true;

	public GameObject[] panels;					//需要加载指导预设的界面们，检查相应界面的激活状态
	public GameObject[] guidePerfabs;			//指导预设们，适应场景，控制其显示、动画、显示完毕后的挂载对象
	public GameObject storyGuideMgr;			//关卡指导，控制其动画、隐藏显示等

	private bool debug = true;					//是否打印提示

	public float fadeOutDuration = 5f;

	private bool isFingerHS = false;			//是否手势教学
	private GameObject fingerHSInstance;		//手势教学实例
	public GameObject fingerHSPrefab;			//手势教学

	public GameObject selecterFinger;			//手指
	public GameObject selecterTalk;				//对话框

	/// <summary>
	/// One flag per panel index, and Update reads indices 0 to 3, so the array needs at least four
	/// entries. A set flag stops that panel's block from rerunning every frame while the panel
	/// stays active. Other blocks clear it, so coming back to the panel runs its setup again.
	/// </summary>
	public bool[] isDone;

	/// <summary>
	/// Raised once per activation of the story panel. A value of 0 means first entry, which shows
	/// guidePerfabs[1]; a value above 3 hides it.
	/// </summary>
	public int storyEnterCount;					//进入关卡次数

	public GameObject fingerPre;	 //点击手势动画
	public GameObject tipPre;		//提醒框

	public GameObject BeginnerGuideTreasure;

	private GameObject tmpFinger;

	/// <summary>
	/// Gate for Update: until a caller sets it true, Update returns at once.
	/// </summary>
	private bool isGetServerNewerStatus = false;

	public bool IsGetServerNewerStatus{
		get{
			return isGetServerNewerStatus;
		}
		set{
			if(isGetServerNewerStatus != value){
				isGetServerNewerStatus = value;
			}
		}
	}

	public static BeginnerGuideMain getInstance(){
		return main;
	}

	void Awake()
	{
		main = this;
		// Called here so isBeginner is known before the first Update.
		CheckStatus();
	}

	//检测新手状态
	public void CheckStatus()
	{
		if(n_DBManager == null)
		{
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		int playerLev = n_DBManager.m_PlayerDB.F_getPlayerLv();
		// isBeginner is true only when "newer" exists, is nonzero and the level is under 30. For
		// example, newer=2 at level 12 gives true, while newer=0 or a missing key gives false.
		if(PlayerPrefs.HasKey("newer"))
		{
			if(PlayerPrefs.GetInt("newer")!=0)
			{
				if(playerLev<30)
					isBeginner = true;
				else
					isBeginner = false;
			}
			else
			{
				isBeginner = false;
			}
		}else
		{
			isBeginner = false;
		}


		  // Once DuoBao is finished, the treasure guide key is removed; otherwise it is set for
		  // players under level 30.
		  if(n_DBManager.m_LoginDB.n_LoginInfo.m_DuoBaoFinish)
		  {
		     Debug.LogWarning("DuoBao Finished!!!");
		     if(PlayerPrefs.HasKey("TreasureGuide"))
		     {
		        PlayerPrefs.DeleteKey("TreasureGuide");
		     }
		  }
		  else
		  {
		     Debug.LogWarning("DuoBao UnFinished!!!");
		      Debug.Log("playerLev = "+playerLev);
		      if(playerLev<30)
		      {
		          PlayerPrefs.SetInt("TreasureGuide",1);
		      }
		}
	}

	//初始化
	void OnEnable() {
		if(n_DBManager == null)
		{
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}

		// "ResetData" equal to 1 resets story obstacle data once and drops the key back to 0;
		// equal to 2, the key is removed.
		if(PlayerPrefs.HasKey("ResetData"))
		{
			if(PlayerPrefs.GetInt("ResetData")==1)
			{
				PlayerPrefs.SetInt("ResetData",0);
			    n_DBManager.m_ConfigDB.m_StoryObstacleConfigDB.ReSetCurStoryObstacleAllChild();
			}
			else if(PlayerPrefs.GetInt("ResetData")==2 )
			{
				PlayerPrefs.SetInt("ResetData",0);
				PlayerPrefs.DeleteKey("ResetData");
			}
		}
	}

	//分场景进行新手指导
	void Update () {

		if(!isGetServerNewerStatus)
			return;

		//是否是新手阶段？
		if(!isBeginner){

			// Only indices 0 to 2 are destroyed here; later entries are left alone.
			for ( int i = 0; i < guidePerfabs.Length; i++ ) {
				if(guidePerfabs[i]&& i<3){
					Destroy(guidePerfabs[i]);
				}
			}

			//金手指的fingerpanel
			if(guidePerfabs[0]){
				// Destroy takes effect after the frame, so guidePerfabs[0] still tests true and
				// its parent can be searched for the sibling FingerPanel.
				Transform tmpFinger = guidePerfabs[0].transform.parent.FindChild("FingerPanel");
				if(tmpFinger)
				{
					Destroy(tmpFinger.gameObject);
				}
			}

			if(selecterFinger){
				Destroy(selecterFinger);
			}


			// Turning off both the object and the component stops Update until something
			// reactivates them.
			gameObject.SetActive(false);
			enabled = false;
			return;
		}

		gameObject.SetActive(true);
		enabled = true;

		// Home panel block.
		if( panels.Length>0 && panels[0] != null && panels[0].activeSelf && !isDone[0]){
			if(debug)
				Debug.LogWarning("首页新手状态!"+PlayerPrefs.GetInt("newer"));
			if(debug)
				Debug.LogWarning("首页激活!");
			isDone[0] = true;
			isDone[1] = false;
			isDone[2] = false;
			Transform tmpFinger = null;
			if(guidePerfabs[0])
			{
				tmpFinger = guidePerfabs[0].transform.parent.FindChild("FingerPanel");
			}
			if(guidePerfabs[0])
				guidePerfabs[0].SetActive(false);
			if(tmpFinger)
			{
				tmpFinger.gameObject.SetActive(false);
			}
			// The home guide appears only while "newer" is 1; any other value destroys it and its
			// finger.
			if(guidePerfabs[0] && PlayerPrefs.GetInt("newer")==1){
				if(guidePerfabs[0]){
					guidePerfabs[0].SetActive(true);
					CommonTool.SendLogRequest(101);
				}
				if(tmpFinger){
					// Kept in the field so the story block can destroy it on the first story
					// entry.
					this.tmpFinger = tmpFinger.gameObject;
					tmpFinger.gameObject.SetActive(false);
				}

				
				GameObject BgAllCamera = GameObject.Find("alertCamera");
				
				if(BgAllCamera)
				{
					BgAllCamera.SetActive(false);
				}

			}else{
				if(debug)
					Debug.LogWarning("首页清理!"+PlayerPrefs.GetInt("newer"));
				if(guidePerfabs[0])
					Destroy(guidePerfabs[0]);
				if(tmpFinger)
					Destroy(tmpFinger.gameObject);
			}

			// isFingerHS is raised by the story block when the strengthen talk starts. The next
			// home activation then creates the gesture prefab once, resets the bottom scroll menu
			// and stops it from dragging.
			if(isFingerHS && fingerHSInstance == null){
				isFingerHS = false;
				fingerHSInstance = InstantiateTool.InstantiateByPrefab(fingerHSPrefab,panels[0].transform,Vector3.one,fingerHSPrefab.transform.localPosition);
				if(UnderBar_ScrollMgr.getInstance() != null)
				{
					UnderBar_ScrollMgr.getInstance().ScrollItemMenu.GetComponent<UIDraggablePanelRester>().Rest();
					UnderBar_ScrollMgr.getInstance().ScrollItemMenu.GetComponent<UIDraggablePanel>().enabled = false;
				}
			}

		}

		// Story panel block.
		if( panels.Length>1 && panels[1] != null && panels[1].activeSelf && !isDone[1]){
			if(debug)
				Debug.LogWarning("关卡新手状态!"+PlayerPrefs.GetInt("newer"));
			isDone[0] = false;
			isDone[2] = false;
			isDone[1] = true;
			if(debug)
				Debug.LogWarning("关卡激活="+storyEnterCount);
			Transform storyTalkTf = null;

			  if(storyGuideMgr != null){

					storyTalkTf = storyGuideMgr.transform.FindChild("FingerPanel2");
			  }

			if(storyTalkTf){
					if(debug)
							Debug.LogWarning("获得第二个手指");
					storyTalkTf.gameObject.SetActive(false);
			}else
			{
			      if(debug)
				          Debug.LogWarning("捕获不了第二个手指");
			}
			
			// A first entry with "newer" at 1 replaces the home guide with the story guide and
			// moves "newer" to 2.
			if( storyEnterCount == 0 ){
				if(PlayerPrefs.GetInt("newer") == 1){
					if(debug)
						Debug.LogWarning("第一次进入关卡");
					if(guidePerfabs[0])
						Destroy(guidePerfabs[0]);
					if(tmpFinger)
						Destroy(tmpFinger);
						
					if(guidePerfabs[1]){
						guidePerfabs[1].SetActive(true);
					}
					if(PlayerPrefs.HasKey("newer") && PlayerPrefs.GetInt("newer") != 0){
						PlayerPrefs.SetInt("newer",2);
						CommonTool.SendLogRequest(102);
					}
				}else{
					if(guidePerfabs[1])
						Destroy(guidePerfabs[1]);
					if(storyTalkTf){
						storyTalkTf.gameObject.SetActive(false);

					}

				}
			}else if(storyEnterCount>3){
				if(debug)
					Debug.LogWarning("关卡激活大于3");
				if(guidePerfabs[1])
					guidePerfabs[1].SetActive(false);
				if(storyTalkTf){
					storyTalkTf.gameObject.SetActive(false);
				}


			}

			// "strengthen" equal to 1 hides the story guide and opens the strengthen talk with its
			// finger panel.
			if(PlayerPrefs.HasKey("strengthen") && PlayerPrefs.GetInt("strengthen") == 1)
			{
				if(debug)
					Debug.LogWarning("新手教学引导结束");
				if(debug)
					Debug.LogWarning("进入关卡激活="+storyEnterCount);
			if(guidePerfabs[1])
					guidePerfabs[1].SetActive(false);
				if(storyTalkTf)
				{
					storyTalkTf.gameObject.SetActive(true);
				}
				if(debug)
					Debug.LogWarning("尝试获取对话框开启强化教学");
					if(guidePerfabs[4]){

								if(selecterTalk==null){

										// The instance replaces the prefab in the array, so later
										// runs reuse it instead of creating another.
										guidePerfabs[4] = InstantiateTool.InstantiateByPrefab(guidePerfabs[4],panels[1].transform,Vector3.one,guidePerfabs[4].transform.localPosition);
										selecterTalk = guidePerfabs[4];
								}
								if(debug)
									Debug.LogWarning("获取对话框");
								Transform labelpanel = guidePerfabs[4].transform.FindChild("LablePanel");
								if(labelpanel){


										//追加一个强化教学开始的一个对话框
										UILabel word = labelpanel.GetComponentInChildren<UILabel>();
										word.text =  n_DBManager.F_GetStrById(491);
									
								}
								isFingerHS = true;

								

					}

			}else{
			      if(storyTalkTf)
				          storyTalkTf.gameObject.SetActive(false);
			}

			storyEnterCount++;
			
		}

		// Battle panel block.
		if(panels.Length>2 && panels[2] != null && panels[2].activeSelf && !isDone[2]){
			if(debug)
				Debug.LogWarning("仙湖新手状态!"+PlayerPrefs.GetInt("newer"));
			if(selecterFinger)
				Destroy(selecterFinger);
			isDone[1] = false;
			isDone[2] = true;
			if(debug)
				Debug.LogWarning("仙湖激活=");
			if(guidePerfabs[2])
				guidePerfabs[2].SetActive(false);

		if(debug)
			Debug.LogWarning("有propguider？= "+PlayerPrefs.HasKey("propguider"));
		if(debug)
			Debug.LogWarning("newer = "+PlayerPrefs.GetInt("newer"));

			// At newer 2, the prop selection dialog is hidden and the talk is shown. OnBattle runs
			// when the talk finishes, which is why propMgr is stored.
			if(PlayerPrefs.GetInt("newer") == 2){
				if(debug)
					Debug.LogWarning("仙湖激活0=对话");
				if(RefreshEnemy_ByGuanQia.getInstance()!=null)
				{
					 Transform tmpTarget = panels[2].transform.FindChild("02GameMgr").FindChild("PropSelectDlg_Prefab(Clone)");
					if(tmpTarget!=null)
					{
						propMgr = tmpTarget.GetComponent<PropSelectDlg>();

				        propMgr.gameObject.SetActive(false);

						if(guidePerfabs[2])
						{
							guidePerfabs[2].SetActive(true);
							BeginnerGuideTalk talk = guidePerfabs[2].GetComponent<BeginnerGuideTalk>();
							talk.SetFinishedDo(OnBattle);
						}
					}
					 
				}
			}else if(PlayerPrefs.GetInt("newer") == 3 && !PlayerPrefs.HasKey("propguider")){
				if(debug)
					Debug.LogWarning("仙湖激活大于4=道具");
				if(guidePerfabs[2])
					Destroy(guidePerfabs[2]);
				if(guidePerfabs[1])
					Destroy(guidePerfabs[1]);
				if(go == null){
					go = InstantiateTool.InstantiateByPrefab(guidePerfabs[3],panels[2].transform,Vector3.one,guidePerfabs[3].transform.localPosition);
					go.SetActive(true);
				}
			}
		}

		if( panels.Length>3 && panels[3] != null && panels[3].activeSelf && !isDone[3]){
			isDone[3] = true;
			if(debug)
				Debug.LogWarning("强化激活=");
			Transform storyTalkTf = storyGuideMgr.transform.FindChild("FingerPanel2");
			// go is shared with the prop guide, so an existing prop guide instance blocks the
			// strengthen guide.
			if(go == null && PlayerPrefs.HasKey("strengthen") && PlayerPrefs.GetInt("strengthen")==1)
			{
				if(storyTalkTf)
				{
					Destroy(storyTalkTf.gameObject);
				}
				if(guidePerfabs[4])
				{
					Destroy(guidePerfabs[4]);
				}
				go = InstantiateTool.InstantiateByPrefab(guidePerfabs[5],panels[3].transform,Vector3.one,guidePerfabs[5].transform.localPosition);
				guidePerfabs[5] = go;
				guidePerfabs[5].SetActive(true);
				// Ends the tutorial: the next Update takes the cleanup branch, and "newer" 0 makes
				// CheckStatus report a non-beginner on later launches.
				isBeginner = false;
				if(PlayerPrefs.HasKey("newer"))
				{
					PlayerPrefs.SetInt("newer",0);
				}
				
			}



		}

	}







	//开始战斗指导
	void OnBattle(){
		propMgr.StartFight();
		if(debug)
			Debug.LogWarning("Start Battle Tutorials !!!");

		//开始武神界面的战斗指导，1、初始化怪物的点击指引对象
		StartCoroutine("InitMonsterFingerAnimat", 0.2f);

		StartCoroutine("CheckHpWarn", 0.3f);

	}


	#region 初始化怪物的点击指引对象
	//进入战斗阶段指导
	IEnumerator InitMonsterFingerAnimat( float wait ){
		// Repeats until BeginMonsterFingerAnimat places a finger and stops it by name.
		while(true){
			yield return new WaitForSeconds(wait);
			BeginMonsterFingerAnimat();
		}
	}

	Dictionary<int, XianFuItemBasicPre> monsters;

	//初始化怪物的手势动画
	MonstPre m;
	void BeginMonsterFingerAnimat(){
		monsters = RefreshEnemy_ByGuanQia.getInstance().GetMonstList();
		if(monsters.Count>0 && !RefreshEnemy_ByGuanQia.getInstance().GetBossTime()){
			// The integer Random.Range excludes its maximum, so with 3 monsters index is 0 to 2.
			// The loop counts i through the enumeration to find the key at that position.
			int index = Random.Range(0,monsters.Count);
			int key = 0;
			int i = 0;

			bool isListenTip = false;
			foreach ( KeyValuePair<int, XianFuItemBasicPre> item in monsters ) {
				m = item.Value as MonstPre;

				//是否捕获到炸弹小怪?
				if(m.GetMonstType()==MonstPre.MonstType.Bomb && !isListenTip){
					isListenTip = true;
					//初始提示
					if(tip==null)
						ShowTip(tipTexts[0]);
				}

				if(i == index)
					key = item.Key;
				i ++;
			}

			if(monsters[key]!=null){
				m = monsters[key] as MonstPre;

				if(m!=null){
					// Only Normal and Glod monsters get a finger; other types leave the search
					// looping after another 0.2 s.
					if(m.GetMonstType()==MonstPre.MonstType.Normal || m.GetMonstType()==MonstPre.MonstType.Glod){
						// Finger is parented to the monster at local offset (-68, 0, -10), so it
						// follows the monster.
						finger = InstantiateTool.InstantiateByPrefab(fingerPre,m.transform,Vector3.one,Vector3.zero - new Vector3(68,0,10));
						
						StopCoroutine("InitMonsterFingerAnimat");
						StartCoroutine("ListenToSelectedMonster",0.2f);
					}
					
				}
			}

		}else{
			//显示Boss提示对话框！
			if(RefreshEnemy_ByGuanQia.getInstance().GetBossTime()){
				ShowTip(tipTexts[2]);
				StopAllCoroutines();
			}else{
				// With no monsters and no boss, stops watching the selected monster.
				StopCoroutine("ListenToSelectedMonster");
			}

		}
	}

	//显示提示框，淡出后销毁
	void ShowTip( string text ){
		// The tip is parented under the battle panel, and each of its widgets fades to 0 over
		// fadeOutDuration.
		tip = InstantiateTool.InstantiateByPrefab(tipPre,panels[2].transform,Vector3.one,tipPre.transform.localPosition);
		UIWidget[] uiSets = tip.GetComponentsInChildren<UIWidget>();
		for ( int i = 0; i < uiSets.Length; i++ ) {
			TweenAlpha ta = TweenAlpha.Begin(uiSets[i].gameObject,fadeOutDuration,0f);
			ta.from = 10f;
			if(uiSets[0].gameObject.name=="Font_Tip"){
				// OnDestroyTip is invoked by name when the tween finishes; it destroys tip, which
				// lets a new tip show.
				ta.callWhenFinished = "OnDestroyTip";
				ta.eventReceiver = gameObject;
				UILabel label = uiSets[0].gameObject.GetComponent<UILabel>();
				label.text = text;
			}
		}
	}

	//监听怪物们的初始化（角色的动态坐标）
	IEnumerator ListenToSelectedMonster( float wait ){

		while(true){
			yield return new WaitForSeconds(wait);
			// A destroyed monster compares equal to null in Unity, so the search restarts.
			if(m == null){

				StartCoroutine("InitMonsterFingerAnimat",0.2f);
				yield break;

			}else if(m.transform.localPosition.x > wides[1]
			         ||m.transform.localPosition.x < wides[0]
			         || m.transform.localPosition.y > heights[1]
			         || m.transform.localPosition.y < heights[0]){
				if(finger){
					Destroy(finger);

				}
				
				StartCoroutine("InitMonsterFingerAnimat",0.2f);
				yield break;
			}

		}

	}
	#endregion

	#region 监听角色受到攻击时，提示并闪烁血条
	//监听血量变化
	IEnumerator CheckHpWarn( float wait ){
		while(true){
			yield return new WaitForSeconds(wait);

			Top_UI_Mgr ui = RefreshEnemy_ByGuanQia.getInstance().m_Top_UI_Mgr;
			// Fires the first time HP drops below max with no tip showing. It shows tipTexts[1],
			// pulses the bar shine, schedules hideShine after 4.8 s and stops itself.
			if(ui.GetPlayerCurrHP()<ui.GetPlayerAllHP()  && tip==null){

					Debug.LogWarning("Check Hp Warn !");

					if(tip==null){
						ShowTip(tipTexts[1]);

						Transform shine = RefreshEnemy_ByGuanQia.getInstance().m_Top_UI_Mgr.m_palyer_hp_bar.transform.FindChild("GuideShine");
						if(shine){
							shine.GetComponent<UISprite>().enabled = true;
							TweenAlpha ta = TweenAlpha.Begin(shine.gameObject,0.6f,1f);
							ta.from = 0f;
							ta.style = UITweener.Style.PingPong;
						}


						StartCoroutine("hideShine",4.8f);
						StopCoroutine("CheckHpWarn");
					}

			}
		}
	}

	IEnumerator hideShine( float wait ){
		yield return new WaitForSeconds(wait);
		Transform shine = RefreshEnemy_ByGuanQia.getInstance().m_Top_UI_Mgr.m_palyer_hp_bar.transform.FindChild("GuideShine");
		if(shine){
			shine.GetComponent<UISprite>().enabled = false;
			// Alpha is also zeroed, so the PingPong tween's last value does not linger if the
			// sprite is re-enabled.
			shine.GetComponent<UISprite>().alpha = 0f;
		}
	}

	#endregion

	#region 提醒
	private PropSelectDlg propMgr;
	private GameObject finger;
	public string[] tipTexts;

	public float[] wides;
	public float[] heights;

	private GameObject tip;
	private int findIndex;
	/// <summary>
	/// Cap on how many times CreateTreasureGuide reschedules itself when the panel is missing.
	/// </summary>
	private int maxFind = 8;

	private GameObject go;

	/// <summary>
	/// Must stay public and keep this exact name, because the tween calls it by string.
	/// </summary>
	public void OnDestroyTip(){
		if(tip != null){
			Destroy(tip);
		}
	}

	#endregion

	//多宝引导
	DBManager n_DBManager;
	private void CreateTreasureGuide(DelayAction d)
	{

		GameObject main = GameObject.FindGameObjectWithTag("DuoBaoPanel");
		if(main == null)
		{
			Debug.LogError("can not find DuobaoPanel(Clone)!");
			// Retries every 0.2 s; findIndex counts failures, so at most maxFind retries are
			// scheduled.
			if(findIndex < maxFind)
			{
				DelayAction.create(0.2f,d.getObject() as GameObject,CreateTreasureGuide,true);
			}
			findIndex ++;
		}
		if(main)
		{
			InstantiateTool.InstantiateByPrefab(BeginnerGuideTreasure,main.transform,Vector3.one,BeginnerGuideTreasure.transform.localPosition);
		}
		
		
	}
	
	public void OnTreasureGuide(GameObject obj)
	{
		if(n_DBManager == null)
		{
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		// The treasure guide is only offered to players under level 30.
		if(n_DBManager.m_PlayerDB.F_getPlayerLv()<30)
		{
			
			Debug.LogWarning("OnTreasureGuide");
				DelayAction da = DelayAction.create(0.2f,obj,CreateTreasureGuide,true);
				da.createMessage(obj);
		}
	}
	


}
