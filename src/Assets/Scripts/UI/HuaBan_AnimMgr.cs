/*
 * Moves four UI sprites along iTween paths on staggered timers, fading each one out near the end
 * of its cycle and restarting it from its saved starting position. Start copies the inspector
 * delays into private countdowns, records each sprite's initial position and groups the four path
 * arrays. HuaBanTaget, both delay lists and the paths all share one index. Update runs two timers
 * per sprite: a one-shot start delay that calls PlayAnimByNum, and a repeating cycle timer that
 * resets to 6 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HuaBan_AnimMgr : MonoBehaviour {
	
	public GameObject[] HuaBanTaget;
	private List<Vector3> List_HuaBanTaget;
	
	public Transform[] paths0;
	public Transform[] paths1;
	public Transform[] paths2;
	public Transform[] paths3;
	
	private List<Transform[]> List_transformPath;
	
	public List<float> List_Dic_Time;
	private List<float> List_tmp_Dic_Time;
	
	public List<float> List_StartAnim_ByNum;
	private List<float> List_tmp_StartAnim_ByNum;
	
	public bool Is_Debug;
	public GameObject[] Debug_Tmp;
	
	private void Start () {
		if( List_tmp_StartAnim_ByNum == null ){
			List_tmp_StartAnim_ByNum = new List<float>();
		}
		List_tmp_StartAnim_ByNum.Clear();
		// Copies the inspector values so that counting down never changes List_StartAnim_ByNum
		// itself.
		for( int i = 0; i < List_StartAnim_ByNum.Count; i = i + 1){
			List_tmp_StartAnim_ByNum.Add( List_StartAnim_ByNum[i] );
		}
		if( List_tmp_Dic_Time == null ){
			List_tmp_Dic_Time = new List<float>();
			for( int i = 0; i < List_Dic_Time.Count; i = i + 1){
				// The first cycle includes the start delay. For example, Dic_Time 3 and start 2
				// make the first reset happen after 5 seconds. List_StartAnim_ByNum needs at least
				// as many entries as List_Dic_Time.
				List_tmp_Dic_Time.Add( List_Dic_Time[i] + List_tmp_StartAnim_ByNum[i] );
			}
		}
		
		if( List_HuaBanTaget == null ){
			List_HuaBanTaget = new List<Vector3>();
			for( int i = 0; i < HuaBanTaget.Length; i = i + 1){
				// These are the positions each sprite jumps back to whenever its cycle restarts.
				List_HuaBanTaget.Add( HuaBanTaget[i].transform.position );
			}
		}
		
		if( List_transformPath == null ){
			List_transformPath = new List<Transform[]>();
			List_transformPath.Add( paths0 );
			List_transformPath.Add( paths1 );
			List_transformPath.Add( paths2 );
			List_transformPath.Add( paths3 );
		}
		
		if( !Is_Debug ){
			for( int i = 0; i < Debug_Tmp.Length; i = i + 1){
				Destroy(Debug_Tmp[i]);
			}
		}
	}
	
	
	void Update () {
		for( int i = 0; i < List_tmp_Dic_Time.Count; i = i + 1){
			List_tmp_Dic_Time[i] = List_tmp_Dic_Time[i] - Time.deltaTime;
			// Alpha equals the remaining time minus 1, so the sprite fades from 1 to 0 while 2 to
			// 1 seconds remain. With 1.5 seconds left, alpha is 0.5.
			if( List_tmp_Dic_Time[i] <= 2f && List_tmp_Dic_Time[i] >= 1f ){
				HuaBanTaget[i].GetComponent<UISprite>().alpha = List_tmp_Dic_Time[i] - 1f ;
			}
			if( List_tmp_Dic_Time[i] <= 0f ){
				// In a 6-second cycle the 5-second move ends one second before the reset. The fade
				// covers the move's last second, and the sprite stays invisible until the reset.
				List_tmp_Dic_Time[i] = 6f;
				HuaBanTaget[i].transform.position = List_HuaBanTaget[i];
				HuaBanTaget[i].GetComponent<UISprite>().alpha = 1f;
				moveTo( HuaBanTaget[i], List_transformPath[i] );
			}
		}
		for( int i = 0; i < List_tmp_StartAnim_ByNum.Count; i = i + 1){
			// Counts down only while positive. An entry that starts at exactly 0 never fires.
			if( List_tmp_StartAnim_ByNum[i] > 0f ){
				List_tmp_StartAnim_ByNum[i] = List_tmp_StartAnim_ByNum[i] - Time.deltaTime;
			}
			if( List_tmp_StartAnim_ByNum[i] < 0f ){
				// Clamping to 0 makes each start animation fire once.
				List_tmp_StartAnim_ByNum[i] = 0f;
				PlayAnimByNum( i );
			}
		}
	}
	
	
	/// <summary>
	/// 图片运动
	/// </summary>
	/// <param name="_Obj">物体</param>
	/// <param name="_Tra">路径</param>
	private void moveTo(GameObject _Obj, Transform[] _Tra, float _UseTime = 5f ){
		// Builds an iTween move that follows the whole path at constant speed for _UseTime seconds
		// and plays once. The sprite is enabled first so it shows during the move.
		_Obj.GetComponent<UISprite>().enabled = true;
		Hashtable _Has = new Hashtable();
		_Has.Add("path",_Tra);						//定义运动路线
		_Has.Add("easeType",iTween.EaseType.linear);//设置运动曲线
		_Has.Add("time",_UseTime);					//ani运动总时间
		_Has.Add("looptype",iTween.LoopType.none);	//等于None播放1次，PingPong来回播放，Loop循环
		iTween.MoveTo(_Obj,_Has);	
	}
	
	/// <summary>
	/// Only indices 0 to 3 are mapped. Any other value logs an error.
	/// </summary>
	private void PlayAnimByNum(int _Num){
		if( _Num == 0 ){
			moveTo( HuaBanTaget[0], paths0 );
			HuaBanTaget[0].GetComponent<GuqnQia_AnimMgr>().F_Play_LoopTrue();
		}else if( _Num == 1 ){
			moveTo( HuaBanTaget[1], paths1 );
			HuaBanTaget[1].GetComponent<GuqnQia_AnimMgr>().F_Play_LoopTrue();
		}else if( _Num == 2 ){
			moveTo( HuaBanTaget[2], paths2 );
			HuaBanTaget[2].GetComponent<GuqnQia_AnimMgr>().F_Play_LoopTrue();
		}else if( _Num == 3 ){
			moveTo( HuaBanTaget[3], paths3 );
			HuaBanTaget[3].GetComponent<GuqnQia_AnimMgr>().F_Play_LoopTrue();
		}else{
			Debug.LogError( "F_PlayAnimByNum______" );
		}
	}
	
}
