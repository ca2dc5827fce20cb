/*
 * Moves the winning card to the opponent's position, triggers the opponent's BlinkDisappear on
 * arrival, and then moves back. n_step 1 is the move out and n_step 2 the return, each lasting
 * f_MoveTime seconds. A losing side, or one with no opponent, does not move.
 */
using UnityEngine;

//PK 卡牌：赢的一方冲向对面的卡牌，撞上后对面闪烁消失（BlinkDisappear 通知管理器下一步），自己退回原位
public class MoveTo : MonoBehaviour {
	
	public GameObject m_Opponent;		//对面的卡牌（挂 BlinkDisappear）
	
	//*		Time
	public float f_MoveTime = 0.25f;	//冲过去（退回来）的秒数
	
	//*		CTRL
	bool b_Switch = false;
	int n_step = 0;
	float f_Time = 0;
	
	Vector3 v_StartPos;
	Vector3 v_HitPos;
	
	void Update () {
		
		if(!b_Switch)
		{
			return;
		}
		f_Time += Time.deltaTime;
		// Progress runs from 0 to 1; with f_MoveTime 0.25 and f_Time 0.1 it is 0.4, and a zero
		// move time jumps straight to 1.
		float f_factor = f_MoveTime > 0 ? Mathf.Clamp01(f_Time / f_MoveTime) : 1f;
		if(n_step == 1)
		{
			transform.position = Vector3.Lerp(v_StartPos, v_HitPos, f_factor);
			if(f_factor >= 1f)
			{
				if(m_Opponent != null && m_Opponent.GetComponent<BlinkDisappear>() != null)
				{
					m_Opponent.GetComponent<BlinkDisappear>().setPlayAnim();
				}
				// The timer restarts so the return leg gets its own full f_MoveTime.
				f_Time = 0;
				n_step++;
			}
		}
		else if(n_step == 2)
		{
			transform.position = Vector3.Lerp(v_HitPos, v_StartPos, f_factor);
			if(f_factor >= 1f)
			{
				b_Switch = false;
				n_step = 0;
			}
		}
	}
	
	//_IsWin：这一方赢（冲过去）；输的一方等着被撞
	public void setPlayAnim(bool _IsWin)
	{
		if(!_IsWin || m_Opponent == null)
		{
			return;
		}
		// Both ends are captured once here, so later movement of the opponent does not change the
		// path.
		v_StartPos = transform.position;
		v_HitPos = m_Opponent.transform.position;
		f_Time = 0;
		n_step = 1;
		b_Switch = true;
	}
}
