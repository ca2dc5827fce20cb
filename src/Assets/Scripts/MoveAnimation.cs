/*
 * Moves a GameObject along one axis with a looping linear iTween tween and counts completed legs.
 * It deactivates the object once the count reaches the requested number. Start runs it on its own
 * object: right, distance 200, three times. F_SetMoveFunction resets the shared counters before
 * starting the tween, so a new call restarts the count, and F_AnimationFinish is the completion
 * handler that reads them.
 */
using UnityEngine;

public class MoveAnimation : MonoBehaviour {
	public enum MoveDirection { Left, Right, Top, Bottom };
	Vector3 n_LastPosition;
	/// <summary>
	/// Number of completed legs since the last F_SetMoveFunction call.
	/// </summary>
	int n_Times = 0;														//移动测试
	int n_TimesMax = 0;														//移动最大测试

	void Start () {
		F_SetMoveFunction(this.gameObject, MoveDirection.Right, 200, 3);	//移动对象；移动方向；移动距离；移动次数
	}

	/// <summary>
	/// 动画效果调用接口
	/// </summary>
	/// <param name='nMoveObject'>
	/// 需要移动的对象
	/// </param>
	/// <param name='nDirection'>
	/// 移动方向
	/// </param>
	/// <param name='nMoveDistance'>
	/// 移动距离
	/// </param>
	/// <param name='nTimes'>
	/// 移动次数
	/// </param>
	/// <param name='nAppDelegate'>
	/// 动画播放完回调
	/// </param>
	public void F_SetMoveFunction(GameObject nMoveObject, MoveDirection nDirection, float nMoveDistance, int nTimes = 1, CustomDelegate.AppDelegate nAppDelegate = null) {
		// The distance is scaled before use: 200 gives 200/474, about 0.42 units per leg.
		float tWidth = nMoveDistance/474;												//移动合到3个框的距离计算
		n_Times = 0;
		n_TimesMax = nTimes;
		F_Move(nMoveObject, nDirection, tWidth);
	}

	/// <summary>
	/// 向左向右移动对象
	/// </summary>
	/// <param name='nMoveObject'>
	/// 需要移动的对象
	/// </param>
	/// <param name='nDirection'>
	/// 移动方向
	/// </param>
	/// <param name='nMoveDistance'>
	/// 移动距离
	/// </param>
	void F_Move (GameObject nMoveObject, MoveDirection nDirection, float nMoveDistance) {
		// The target is computed from the current position, and each case moves only one axis;
		// Left and Bottom subtract, Right and Top add.
		switch(nDirection) {
		case MoveDirection.Left:
			// The completion handler is named by the string F_AnimationFinish, so renaming that
			// method means changing all four strings.
			iTween.MoveTo(nMoveObject, iTween.Hash("x", nMoveObject.transform.position.x - nMoveDistance, //移动距离
			                                     "time", 0.8f,	                                                //移动总时间
			                                     "easetype", "linear",		                            //移动曲线
			                                     "oncomplete", "F_AnimationFinish", 	                //播放完成调用的函数（接口测试用）
			                                     "oncompleteparams", nMoveObject,					    //播放完的对象
			                                     "looptype", iTween.LoopType.loop));				    //循环调用类型
			break;
		case MoveDirection.Right:
			iTween.MoveTo(nMoveObject, iTween.Hash("x", nMoveObject.transform.position.x + nMoveDistance, 
			                                     "time", 0.8f,	
			                                     "easetype", "linear",
			                                     "oncomplete", "F_AnimationFinish",
			                                     "oncompleteparams", nMoveObject,
			                                     "looptype", iTween.LoopType.loop));
			break;
		case MoveDirection.Top:
			iTween.MoveTo(nMoveObject, iTween.Hash("y", nMoveObject.transform.position.y + nMoveDistance, 
			                                     "time", 0.8f,	
			                                     "easetype", "linear",
			                                     "oncomplete", "F_AnimationFinish",
			                                     "oncompleteparams", nMoveObject,
			                                     "looptype", iTween.LoopType.loop));
			break;
		case MoveDirection.Bottom:
			iTween.MoveTo(nMoveObject, iTween.Hash("y", nMoveObject.transform.position.y - nMoveDistance, 
			                                     "time", 0.8f,	
			                                     "easetype", "linear",
			                                     "oncomplete", "F_AnimationFinish",
			                                     "oncompleteparams", nMoveObject,
			                                     "looptype", iTween.LoopType.loop));
			break;
		}
	}
	
	/// <summary>
	/// 动画完成调用（接口测试用）
	/// </summary>
	/// <param name='nAnimationObject'>
	/// 动画完成的对象
	/// </param>
	void F_AnimationFinish (GameObject nAnimationObject) {
		n_Times++;
		// Uses equality, so with nTimes 3 the object is hidden on the third completion; with
		// nTimes 0 or less the count never matches.
		if(n_TimesMax == n_Times) {
			nAnimationObject.active = false;
		}
	}
}
