/*
 * Plays a one-shot frame animation from the UIAtlas_Anim atlases on this object's UISprite through
 * AnimHandle, at FrameSpeed. AnimHandle calls CallBack_Fun by name. When the frame index reaches
 * FrameCount (18), the object is destroyed and, if Play set a target, that target gets the
 * callback message.
 */
using UnityEngine;

public class Qinglong_LeiEffect : MonoBehaviour {
	private GameObject Taget;//效果播放完成回调对象
	private string TagetCallFun;//效果播放完成回调方法

	public UIAtlas[] UIAtlas_Anim;
	public int FrameSpeed=12;
	private int FrameCount=18;
	private AnimHandle m_playAnimHandle = new AnimHandle();	// 战草特效处理类
	void Start () {
		Init();
		m_playAnimHandle.F_StartPlayAnim(false, false, this.gameObject, "CallBack_Fun");	//播放,循环动画车
	}
	
	void Update () {
		m_playAnimHandle.F_Update();
	}
	//初始化
	private void Init(){
		m_playAnimHandle.F_SetPlayAnimObj(GetComponent<UISprite>());
		m_playAnimHandle.AnimPlaySpeed=FrameSpeed;
		m_playAnimHandle.AnimPlayIndex=0;
		//创建复合动画
		for(int i=0;i<UIAtlas_Anim.Length;i++){
			m_playAnimHandle.F_AddAnimAtlas(UIAtlas_Anim[i]);
		}
	}
	
	private void CallBack_Fun(){
		if(m_playAnimHandle.AnimPlayIndex==FrameCount){
			Destroy(this.gameObject);
			//召唤成功，播放完成回调出去
			if(Taget){
				Taget.SendMessage(TagetCallFun);
			}
		}
	}
	/// <summary>
	/// 播放（可传入回调代码）
	/// </summary>
	public void Play(GameObject _TagetObj=null,string _callfun=""){
		// Play only stores the target; playback starts in Start whether or not Play is called.
		Taget=_TagetObj;
		TagetCallFun=_callfun;
	}
}
