/*
 * Plays a one-shot effect for the monster type given to F_SetEM_Monster, which must be called
 * before Start because Init and play read it there. Init copies the inspector start times and
 * hides the effect sprites. play then activates the matching God_Monster entry and sets Is_Play.
 * While Is_Play holds, each Update_ method returns unless it matches m_MonsterType, so one type's
 * per-slot countdowns run each frame. QingLong slots play their effect directly, while ZhuQie and
 * XuanWu slots first tween helper sprites onto the effect and show it in the iTween completion
 * callback.
 */
using UnityEngine;
using System.Collections;

public class Ohter_EffectMgr : MonoBehaviour {
	
	public DaZhao_All_New_MusicMgr m_DaZhao_All_New_MusicMgr;
	
	public GameObject[] God_Monster;//神兽
	
	public GameObject[] QingLong_Effect;//>青龙数量大于=2
	public float[] QingLong_StartTime;
	
	public GameObject[] BaiHu_Effect;//>白虎数量大于=2
	public float[] BaiHu_StartTime;
	
	public GameObject[] ZhuQie_Effect;//>朱雀数量等于1
	public float[] ZhuQie_StartTime;
	public GameObject[] ZhuQue_TianHuo;
	
	public GameObject[] XuanWu_Effect;//>玄武数量等于1
	public float[] XuanWu_StartTime;
	public GameObject[] XuanWu_TianBing_00;
	public GameObject[] XuanWu_TianBing_01;
	
	private bool Is_Play;//播放爆炸

	/// <summary>
	/// Counts slots that have fired and is compared with the slot count to clear Is_Play.
	/// </summary>
	private int Stop_Ctrl;

	
	/// <summary>
	/// Working copies of the start times, counted down each frame so the public arrays keep their
	/// inspector values.
	/// </summary>
	private float[] Tmp_QingLong_StartTime;
	private float[] Tmp_ZhuQie_StartTime;
	private float[] Tmp_XuanWu_StartTime;
	
	// Use this for initialization
	void Start () {
		Init();
		play();
	}

	void Update () {
		if( Is_Play ){
			Update_QingLong();
			Update_BaiHu();
			Update_ZhuQie();
			Update_XuanWu();
		}
	}
	
	/// <summary>
	/// 初始化
	void Init(){
		
		m_DaZhao_All_New_MusicMgr.F_PlayJiao(m_MonsterType);
		
		Is_Play = false;
		Stop_Ctrl= 0;
		// Clone replaces the array just allocated, so every Init starts from the original start
		// times.
		if( Tmp_QingLong_StartTime == null ){Tmp_QingLong_StartTime = new float[QingLong_StartTime.Length]; }
		Tmp_QingLong_StartTime = QingLong_StartTime.Clone() as float[];
		if( Tmp_ZhuQie_StartTime == null ){Tmp_ZhuQie_StartTime = new float[ZhuQie_StartTime.Length]; }
		Tmp_ZhuQie_StartTime = ZhuQie_StartTime.Clone() as float[];
		if( Tmp_XuanWu_StartTime == null ){Tmp_XuanWu_StartTime = new float[XuanWu_StartTime.Length]; }
		Tmp_XuanWu_StartTime = XuanWu_StartTime.Clone() as float[];
		
		for( int i = 0; i < QingLong_Effect.Length; i = i + 1 ){
			QingLong_Effect[i].GetComponent<UISprite>().enabled = false;
		}
		for( int i = 0; i < XuanWu_Effect.Length; i = i + 1 ){
			XuanWu_Effect[i].GetComponent<UISprite>().enabled= false;
			// Indexed by XuanWu_Effect, so both TianBing arrays need at least as many entries;
			// ZhuQue_TianHuo must likewise cover ZhuQie_Effect below.
			XuanWu_TianBing_00[i].GetComponent<UISprite>().enabled = false;
			XuanWu_TianBing_01[i].GetComponent<UISprite>().enabled = false;
		}
		for( int i = 0; i < ZhuQie_Effect.Length; i = i + 1 ){
			ZhuQie_Effect[i].GetComponent<UISprite>().enabled = false;
			ZhuQue_TianHuo[i].GetComponent<UISprite>().enabled = false;
		}
	}//>Init
	
	/// <summary>
	/// 刷新青龙
	void Update_QingLong(){
		if( m_MonsterType != EM_Monster.QingLong ){return; }
		for( int i = 0; i < Tmp_QingLong_StartTime.Length; i = i + 1 ){//>取出所有数据
			// A start time of exactly 0 fires on the first frame, and subtracting deltaTime makes
			// it negative so later frames skip this slot.
			if( Tmp_QingLong_StartTime[i] == 0 ){//>第一次运行马上播放
				Tmp_QingLong_StartTime[i] = Tmp_QingLong_StartTime[i] - Time.deltaTime;
				QingLong_Effect[i].GetComponent<UISprite>().enabled = true;
				QingLong_Effect[i].GetComponent<GuqnQia_AnimMgr>().Play();
				m_DaZhao_All_New_MusicMgr.F_PlayEffect( EM_Monster.QingLong, i );
				Stop_Ctrl = Stop_Ctrl + 1;
			}else if( Tmp_QingLong_StartTime[i] > 0 ){//>开始倒数计时
				Tmp_QingLong_StartTime[i] = Tmp_QingLong_StartTime[i] - Time.deltaTime;
				if( Tmp_QingLong_StartTime[i] <= 0 ){//>倒数计时结束
					QingLong_Effect[i].GetComponent<UISprite>().enabled = true;
					QingLong_Effect[i].GetComponent<GuqnQia_AnimMgr>().Play();
					m_DaZhao_All_New_MusicMgr.F_PlayEffect( EM_Monster.QingLong, i );
					Stop_Ctrl = Stop_Ctrl + 1;
				}
			}
			// Stop_Ctrl reaching the slot count means every slot has fired, which stops Update's
			// dispatch.
			if( Stop_Ctrl == Tmp_QingLong_StartTime.Length ){
				Is_Play = false;
			}
		}
	}//>Update_QingLong
	
	/// <summary>
	/// 刷新白虎
	void Update_BaiHu(){
		if( m_MonsterType != EM_Monster.BaiHu ){return; } 
	}//>Update_BaiHu
	
	/// <summary>
	/// 刷新朱雀
	void Update_ZhuQie(){
		if( m_MonsterType != EM_Monster.ZhuQie ){return; }
		for( int i = 0; i < Tmp_ZhuQie_StartTime.Length; i = i + 1 ){
			if( Tmp_ZhuQie_StartTime[i] == 0 ){
				Tmp_ZhuQie_StartTime[i] = Tmp_ZhuQie_StartTime[i] - Time.deltaTime;
				ZhuQue_TianHuo[i].GetComponent<UISprite>().enabled = true;
				// The fire sprite moves onto the effect in 0.3 s, and ChangeMoveTo_CallBackFun
				// shows the effect with index i when the tween ends.
				ChangeMoveTo( ZhuQue_TianHuo[i], ZhuQie_Effect[i], 0.3f, i );
				Stop_Ctrl = Stop_Ctrl + 1;
			}else if( Tmp_ZhuQie_StartTime[i] > 0 ){//>开始倒数计时
				Tmp_ZhuQie_StartTime[i] = Tmp_ZhuQie_StartTime[i] - Time.deltaTime;
				// The fire sprite stays visible through the countdown, before it starts moving.
				ZhuQue_TianHuo[i].GetComponent<UISprite>().enabled = true;
				if( Tmp_ZhuQie_StartTime[i] <= 0 ){//>倒数计时结束
					ChangeMoveTo( ZhuQue_TianHuo[i], ZhuQie_Effect[i], 0.3f, i );
					Stop_Ctrl = Stop_Ctrl + 1;
				}
			}
			if( Stop_Ctrl == Tmp_ZhuQie_StartTime.Length ){
				Is_Play = false;
			}
		}
	}//>Update_ZhuQie
	
	/// <summary>
	/// 刷新玄武
	void Update_XuanWu(){
		if( m_MonsterType != EM_Monster.XuanWu ){return; }
		for( int i = 0; i < Tmp_XuanWu_StartTime.Length; i = i + 1 ){
			if( Tmp_XuanWu_StartTime[i] == 0 ){
				Tmp_XuanWu_StartTime[i] = Tmp_XuanWu_StartTime[i] - Time.deltaTime;
				XuanWu_TianBing_00[i].GetComponent<UISprite>().enabled = true;
				XuanWu_TianBing_01[i].GetComponent<UISprite>().enabled = true;
				// Both soldier tweens carry index i, so the completion callback runs once for each
				// of them.
				ChangeMoveTo( XuanWu_TianBing_00[i], XuanWu_Effect[i], 0.3f, i );
				ChangeMoveTo( XuanWu_TianBing_01[i], XuanWu_Effect[i], 0.3f, i );
				Stop_Ctrl = Stop_Ctrl + 1;
			}else if( Tmp_XuanWu_StartTime[i] > 0 ){//>开始倒数计时
				Tmp_XuanWu_StartTime[i] = Tmp_XuanWu_StartTime[i] - Time.deltaTime;
				XuanWu_TianBing_00[i].GetComponent<UISprite>().enabled = true;
				XuanWu_TianBing_01[i].GetComponent<UISprite>().enabled = true;
				if( Tmp_XuanWu_StartTime[i] <= 0 ){//>倒数计时结束
					ChangeMoveTo( XuanWu_TianBing_00[i], XuanWu_Effect[i], 0.3f, i );
					ChangeMoveTo( XuanWu_TianBing_01[i], XuanWu_Effect[i], 0.3f, i );
					Stop_Ctrl = Stop_Ctrl + 1;
				}
			}
		}
	}//>Update_XuanWu
	
	/// <summary>
	/// 表现移动
	private void ChangeMoveTo( GameObject _Obj, GameObject _Taget, float _UseTime, int _UnderNum = -1 ){
		// Builds iTween arguments for a linear move of _Obj to _Taget's position over _UseTime
		// seconds.
		Hashtable _Has = new Hashtable();
		_Has.Add ("time", _UseTime);
		_Has.Add("easetype",iTween.EaseType.linear );
		_Has.Add ("position", _Taget.transform);
		// A negative index skips the completion callback. iTween calls it by name on this
		// GameObject, so the method name must match ChangeMoveTo_CallBackFun.
		if( _UnderNum >= 0 ){
			_Has.Add("oncompletetarget",gameObject);
			_Has.Add("oncomplete", "ChangeMoveTo_CallBackFun");
			_Has.Add ("oncompleteparams", _UnderNum);
		}
		iTween.MoveTo(_Obj ,_Has);
	}//>ChangeMoveTo
	/// <summary>
	/// 表现回调方法
	private void ChangeMoveTo_CallBackFun( int _UnderNum){
		if( m_MonsterType == EM_Monster.ZhuQie ){
			if( _UnderNum >= 0 && _UnderNum < ZhuQie_Effect.Length ){
				ZhuQie_Effect[_UnderNum].GetComponent<UISprite>().enabled = true;
				ZhuQue_TianHuo[_UnderNum].GetComponent<UISprite>().enabled = false;
				ZhuQie_Effect[_UnderNum].GetComponent<GuqnQia_AnimMgr>().Play();
				m_DaZhao_All_New_MusicMgr.F_PlayEffect( EM_Monster.ZhuQie, _UnderNum );
			}
		}else if( m_MonsterType == EM_Monster.XuanWu ){
			if( _UnderNum >= 0 && _UnderNum < XuanWu_Effect.Length ){
				XuanWu_Effect[_UnderNum].GetComponent<UISprite>().enabled = true;
				XuanWu_TianBing_00[_UnderNum].GetComponent<UISprite>().enabled = false;
				XuanWu_TianBing_01[_UnderNum].GetComponent<UISprite>().enabled = false;
				XuanWu_Effect[_UnderNum].GetComponent<GuqnQia_AnimMgr>().Play();
				m_DaZhao_All_New_MusicMgr.F_PlayEffect( EM_Monster.XuanWu, _UnderNum );
			}
		}
	}//>ChangeMoveTo_CallBackFun
	
	
	/// <summary>
	/// 播放方法
	private void play()	{
		for( int i = 0; i < God_Monster.Length; i = i + 1){
			God_Monster[i].SetActiveRecursively(false);
		}
		// The enum ordinal indexes God_Monster, so its entries must follow QingLong, BaiHu,
		// ZhuQie, XuanWu order.
		int gng = ((int)m_MonsterType);
		God_Monster[gng].SetActiveRecursively(true);
		Is_Play = true;
	}//>play

	/// <summary>
	/// Stays QingLong, the enum default, if F_SetEM_Monster is not called before Start.
	/// </summary>
	EM_Monster m_MonsterType;
	public void F_SetEM_Monster( EM_Monster _EM ){
		m_MonsterType = _EM;
	}
	public enum EM_Monster {
		QingLong,
		BaiHu,
		ZhuQie,
		XuanWu
	}
}
