/*
 * Activates the stamp object, enables its filled sprite, and passes the win or lose result to
 * StampOnAnim before starting its animation.
 */
using UnityEngine;

//盖章动画：按胜负换印章图集，显示印章并播放盖章帧动画（StampOnAnim 播到指定帧时通知 MoveAndDisappearCtrl 下一步）
public class Stamp_AnimMgr : MonoBehaviour {
	
	public enum EM_Result
	{
		Win,
		Lose
	}
	
	public GameObject m_Stamp;		//印章（挂 StampOnAnim），不填为本物体
	
	public void F_AnimStart(EM_Result _Result)
	{
		GameObject n_Stamp = m_Stamp != null ? m_Stamp : gameObject;
		n_Stamp.SetActive(true);
		
		UIFilledSprite n_Sprite = n_Stamp.GetComponent<UIFilledSprite>();
		if(n_Sprite != null)
		{
			n_Sprite.enabled = true;
		}
		
		StampOnAnim n_StampOnAnim = n_Stamp.GetComponent<StampOnAnim>();
		if(n_StampOnAnim != null)
		{
			// The result is set before playAnim so the animation starts with the right outcome.
			n_StampOnAnim.F_SetResult(_Result == EM_Result.Win);
			n_StampOnAnim.playAnim();
		}
	}
}
