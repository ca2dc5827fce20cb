/*
 * Runs a scripted tree sequence with three AnimHandle frame animations, all advanced in Update.
 * F_PlayDropAnim clears monsters, tweens TreePic_obj down and plays the drop frames. drop_stepAnim
 * reshapes TreePic at each step. At step 9 it sets dropAnimCompletes, starts ShakeCtrl and shows
 * the tip with the arrow animation, whose callbacks then rock shoujiPic, set IsRead and start the
 * ShakeCtrl countdown. F_PlayPlayAnim and F_ballMove act only once dropAnimCompletes is true, and
 * F_ReSetFun restores the pre-drop state so the sequence can run again.
 */
using UnityEngine;
using System.Collections;

public class GoldTreePre : MonoBehaviour {
	 
	private  float  f_Time = 0.375f;//成长时间
	public   RefreshEnemy_ByGuanQia script_RefreshEnemy_ByGuanQiaMgr;
	public   GameObject 			TreePic_obj;
	public   UISprite					TreePic;
	public   UISprite					AnimTmpPic;//动画显示层
	public   UISprite					jianTouPic;//箭头
	public	 GameObject				shoujiPic;//手机图片
	public	 GameObject				jianTouPic_Obj;//箭头图片
	public	 GameObject				TipBg_Obj;//提示信息框
	public	 GameObject				Font_Obj;//文字提示信息
	public   bool							dropAnimCompletes = false;//降落动画完成
	public   UIAtlas[]				DropAnim;//降落动画
	public   UIAtlas[]				EffAnim;//特效动画
	public   UIAtlas[]				JianTouAnim;//箭头动画
	private	 AnimHandle 			m_playAnimHandle 	 =	new AnimHandle ();
	private	 AnimHandle 			m_DropAnimHandle 	 =	new AnimHandle ();
	private	 AnimHandle 			m_JianTouAnimHandle =	new AnimHandle ();
	private	 int							n_playAnim_Speed	 =  8;
	private  DelegateMgr				m_DelegateMgr;
	private	 DBManager					script_DBManager;
	private	 int							nDropStepAnim;//第几步
	private	 bool 						IsShakeCtrl = false;//摇晃次数已满

	public GameObject ball_Pic00;//金盘 碎片
	public GameObject ball_Pic01;//金盘 碎片
	public Transform[] paths0;//金盘 碎片 白色
	public Transform[] paths1;//金盘 碎片 金色
	/// <summary>
	/// True while the drop or the effect animation runs; F_PlayPlayAnim will not start the effect
	/// while it is set.
	/// </summary>
	bool IsAnimPlay=false;
	/// <summary>
	/// Set once the phone-rocking prompt has begun; play_stepAnim hides the tip only when this is
	/// true.
	/// </summary>
	bool IsRead=false;

	// Use this for initialization
	void Start () {
		// Both managers are found by tag, so objects tagged DBManager and NetManager must exist
		// when Start runs.
		script_DBManager  = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager>(); 
		m_DelegateMgr   	= GameObject.FindGameObjectWithTag ("NetManager").GetComponent<DelegateMgr> ();
		InitAnimEff ();
	}
	
	// Update is called once per frame
	void Update () {
		m_playAnimHandle.F_Update ();//升长动画
		m_DropAnimHandle.F_Update ();//降落动画
		m_JianTouAnimHandle.F_Update ();//箭头动画
	}

	/**
	 * 初始化动画
	 */
	void InitAnimEff(){
		m_playAnimHandle.F_SetPlayAnimObj (TreePic);
		m_playAnimHandle.AnimPlaySpeed=12;
		m_playAnimHandle.F_AddAnimAtlas (EffAnim[0]);
		m_playAnimHandle.F_AddAnimAtlas (EffAnim[1]);

		m_DropAnimHandle.F_SetPlayAnimObj (AnimTmpPic);//背景显示层
		m_DropAnimHandle.AnimPlaySpeed=n_playAnim_Speed;
		m_DropAnimHandle.F_AddAnimAtlas (DropAnim[0]);
		// This starting scale equals the one drop_stepAnim uses for its first two steps, so the
		// tree does not jump when the drop begins.
		TreePic.transform.localScale = new Vector3(255,300,0);

		m_JianTouAnimHandle.F_SetPlayAnimObj (jianTouPic);//箭头动画
		m_JianTouAnimHandle.AnimPlaySpeed=4;
		m_JianTouAnimHandle.F_AddAnimAtlas (JianTouAnim[0]);
	}
	
	/**
	 * 初始化重复播放动画
	 */
	void ReSetAnim(){
		// Clears the same flags and tip as F_ReSetFun but leaves nDropStepAnim and the
		// monster-spawn flag unchanged.
		dropAnimCompletes   =  false;
		IsShakeCtrl					= 	false;
		IsAnimPlay					=  	false;
		IsRead 							= 	false;
		setTip (false);
		TreePic_obj.transform.localPosition = new Vector3(0,420,0);
	}

	/**
	 * 降落动画
	 */
	void dropTreeAnim(){
		Vector3 temp = new Vector3 (0, -0.5520833f, 0);
		// Linear move to a fixed position over f_Time (0.375 s); the reset methods put the tree
		// back at local y 420 so the next drop starts from there.
		iTween.MoveTo(TreePic_obj, iTween.Hash("position",temp,"time",f_Time,"easetype",iTween.EaseType.linear));
	}

	/**
	 * 金盘掉落动画
	 */
	void ballMove(){
		Hashtable OkHash = new Hashtable();
		OkHash.Add("path",paths0);
		OkHash.Add("easeType", iTween.EaseType.linear);
		OkHash.Add("time", 0.75f);
		OkHash.Add("looptype", iTween.LoopType.none);
		// On completion iTween calls FinishBallMove on this object, which hides the white piece
		// and returns it to local (0,0,0).
		OkHash.Add("oncompletetarget", this.gameObject);
		OkHash.Add("oncomplete", "FinishBallMove");

		Hashtable OkHash1 = new Hashtable();
		OkHash1.Add("path", paths1);
		OkHash1.Add("easeType", iTween.EaseType.linear);
		OkHash1.Add("time", 0.75f);
		OkHash1.Add("looptype", iTween.LoopType.none);
		OkHash1.Add("oncompletetarget", this.gameObject);
		OkHash1.Add("oncomplete", "FinishBallMove1");

		ball_Pic00.GetComponent <UISprite>().enabled=true;
		ball_Pic01.GetComponent <UISprite>().enabled=true;

		iTween.MoveTo(ball_Pic00, OkHash);
		iTween.MoveTo(ball_Pic01, OkHash1);
	}

	/**
	 * 设置箭头
	 */
	void setTip(bool IsSwitch){
		shoujiPic.	  GetComponent <UISprite>().enabled=IsSwitch;
		jianTouPic_Obj.GetComponent <UISprite>().enabled=IsSwitch;
		TipBg_Obj.	  GetComponent <UISprite>().enabled=IsSwitch;
		Font_Obj.	  GetComponent <UILabel> ().enabled=IsSwitch;
	}

	/**
	 * 完成掉落动画 碎片消失
	 */
	void FinishBallMove(){
		ball_Pic00.GetComponent <UISprite>().enabled=false;
		ball_Pic00.transform.localPosition=new Vector3(0,0,0);
	}
	void FinishBallMove1(){
		ball_Pic01.GetComponent <UISprite>().enabled=false;
		ball_Pic01.transform.localPosition=new Vector3(0,0,0);
	}

	/**
	 * 金币树落下 图片类型动画
	 */
	void drop_stepAnim(){
		// Each call advances one step. The scale goes wide and flat (324x276, then 345x255), then
		// tall (295x305), then wobbles around 300x300 before settling. Only F_ReSetFun zeroes the
		// counter, so a drop started without it counts past 9 and matches no branch.
		nDropStepAnim++;
		if(nDropStepAnim<3){
			TreePic.transform.localScale = new Vector3(255,300,0);
		}else if(nDropStepAnim==3){
			TreePic.transform.localScale = new Vector3(324,276,0);
		}else if(nDropStepAnim==4){
			TreePic.transform.localScale = new Vector3(345,255,0);
		}else if(nDropStepAnim==5){
			TreePic.transform.localScale = new Vector3(295,305,0);
		}else if(nDropStepAnim==6){
			TreePic.transform.localScale = new Vector3(300,300,0);
		}else if(nDropStepAnim==7){
			TreePic.transform.localScale = new Vector3(306,294,0);
		}else if(nDropStepAnim==8){
			TreePic.transform.localScale = new Vector3(300,300,0);
		}else if(nDropStepAnim==9){
			// Step 9 ends the drop: the flag unlocks F_PlayPlayAnim and F_ballMove, and the arrow
			// animation starts with JianTou_stepAnim as its callback.
			dropAnimCompletes = true;
			gameObject.GetComponent<ShakeCtrl>().F_ShakeTimeSwitch_Start();
			IsAnimPlay=false;
			setTip (true);
			m_JianTouAnimHandle.F_StartPlayAnim (true,false,this.gameObject,"JianTou_stepAnim");
		}
	}

	/**
	 * 播放闪烁动画
	 */
	void play_stepAnim(){
		// At frame 9 the tip is hidden only after the phone prompt ran. At frame 18 the effect
		// stops, or restarts itself and the shake timer while ShakeCtrl.ShakeCD is above zero.
		if(m_playAnimHandle.AnimPlayIndex==9&&IsRead){
			setTip(false);
		}else if(m_playAnimHandle.AnimPlayIndex==18){
			IsAnimPlay=false;
			if(gameObject.GetComponent<ShakeCtrl>().ShakeCD>0){
				IsAnimPlay=true;
				m_playAnimHandle.F_StartPlayAnim (true,false,this.gameObject,"play_stepAnim");
				gameObject.GetComponent<ShakeCtrl>().F_ShakeTimeSwitch_Start();
			}
		}
	}

	/**
	 * 拖动箭头动画
	 */
	void JianTou_stepAnim(){
		if(m_JianTouAnimHandle.AnimPlayIndex==2){
			m_JianTouAnimHandle.F_StartPlayAnim (true,false,this.gameObject,"JianTou_stepAnim2");
		}
	}

	/**
	 * 拖动箭头动画 手机晃动
	 */
	void JianTou_stepAnim2(){
		if(m_JianTouAnimHandle.AnimPlayIndex==2){
			Hashtable OkHashHY = new Hashtable();
			OkHashHY.Add("easeType",iTween.EaseType.linear);
			// Rocks shoujiPic to -35 degrees on z and back every 0.6 s without end, while the
			// arrow sprite is hidden.
			OkHashHY.Add("z", -35f);
			OkHashHY.Add("time",0.6f);
			OkHashHY.Add("looptype",iTween.LoopType.pingPong);
			iTween.RotateTo(shoujiPic,OkHashHY);
			jianTouPic_Obj.GetComponent <UISprite>().enabled=false;
			IsRead=true;

			gameObject.GetComponent<ShakeCtrl>().F_TimeCountDown_Start();
		}
	}

	/**
	 * 播放降落动画
	 */
	public void F_PlayDropAnim(){
		// Monsters are cleared and spawning turned off before the tree shows; F_ReSetFun turns
		// spawning back on.
		script_RefreshEnemy_ByGuanQiaMgr.RemoveAllMonster ();
		script_DBManager.m_StoryObstacleDB.F_IsNeedAddMonster(false);
		gameObject.SetActiveRecursively(true);
		IsAnimPlay=true;
		dropTreeAnim ();
		m_DropAnimHandle.F_StartPlayAnim (true,false,this.gameObject,"drop_stepAnim");
	}

	/**
	 * 播放升长动画
	 */
	public void F_PlayPlayAnim(){
		if(!IsAnimPlay&&dropAnimCompletes){
			IsAnimPlay=true;
			m_playAnimHandle.F_StartPlayAnim (true,false,this.gameObject,"play_stepAnim");
			gameObject.GetComponent<ShakeCtrl>().F_ShakeTimeSwitch_Start();
		}
	}

	/**
	 * 停止闪烁效果
	 */
	public void F_StopPlayAnim(){
		
	}

	/**
	 * 播放 金盘掉落动画
	 */
	public void F_ballMove(){
		if(dropAnimCompletes){
			ballMove ();
		}
	}

	/**
	 * 初始化该元件
	 */
	public void F_ReSetFun(){
		// Undoes F_PlayDropAnim: spawning resumes, the tree returns to local y 420, and all flags
		// and the drop-step counter go back to their start values.
		script_DBManager.m_StoryObstacleDB.F_IsNeedAddMonster(true);
		TreePic_obj.transform.localPosition = new Vector3(0,420,0);
		setTip (false);
		nDropStepAnim=0;
		dropAnimCompletes   =  false;
		IsShakeCtrl					= 	false;
		IsAnimPlay					=  	false;
		IsRead 							= 	false;
	}
}
