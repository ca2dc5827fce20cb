/*
 * Shows one side's lord image by growing its local scale from zero to its original scale over
 * f_AppearTime seconds, and fills the dialog label with a string looked up by id. F_LordAppear
 * starts the animation and records the target scale. Update advances it each frame and clears
 * m_AppearLord when it finishes. Starting a new appearance first snaps any unfinished one to its
 * full scale.
 */
using UnityEngine;

//主将出场：主将图放大出现，台词框显示主将的台词
public class PlayAnimGeneralManager : MonoBehaviour {
	
	public GameObject PlayerLord;		//我方主将图
	public GameObject OpponentLord;		//对方主将图
	public GameObject Dislog_BG;		//台词框
	public UILabel Dislog_Lable;		//台词
	
	public float f_AppearTime = 0.3f;	//出场放大的秒数
	
	GameObject m_AppearLord;
	Vector3 v_LordScale;
	float f_Time = 0;
	
	void Update () {
		
		if(m_AppearLord == null)
		{
			return;
		}
		f_Time += Time.deltaTime;
		// A zero or negative f_AppearTime gives factor 1, so the lord appears at full size at
		// once. For example, with 0.3 s and 0.15 s elapsed, the lord is at half scale.
		float f_factor = f_AppearTime > 0 ? Mathf.Clamp01(f_Time / f_AppearTime) : 1f;
		m_AppearLord.transform.localScale = v_LordScale * f_factor;
		if(f_factor >= 1f)
		{
			m_AppearLord = null;
		}
	}
	
	public void playerLordAppearAnim(int n_StrId)
	{
		F_LordAppear(PlayerLord, n_StrId);
	}
	
	public void OpponentLordAppearAnim(int n_StrId)
	{
		F_LordAppear(OpponentLord, n_StrId);
	}
	
	//显示或隐藏台词框
	public void setShowOrHitDislog_BG(bool b_Show)
	{
		if(Dislog_BG != null)
		{
			Dislog_BG.SetActive(b_Show);
		}
		if(Dislog_Lable != null)
		{
			Dislog_Lable.enabled = b_Show;
		}
	}
	
	public void hideDislogBG()
	{
		setShowOrHitDislog_BG(false);
	}
	
	void F_LordAppear(GameObject n_Lord, int n_StrId)
	{
		// An interrupted animation is finished at its stored scale so that lord is not left
		// part-grown.
		if(m_AppearLord != null)
		{
			m_AppearLord.transform.localScale = v_LordScale;
		}
		if(n_Lord != null)
		{
			n_Lord.SetActive(true);
			UIFilledSprite n_Sprite = n_Lord.GetComponent<UIFilledSprite>();
			if(n_Sprite != null)
			{
				n_Sprite.enabled = true;
			}
			m_AppearLord = n_Lord;
			// This is read after the restore above, so a repeat call on the same lord
			// mid-animation still records its full scale, not a partial one.
			v_LordScale = n_Lord.transform.localScale;
			n_Lord.transform.localScale = Vector3.zero;
			f_Time = 0;
		}
		if(Dislog_Lable != null)
		{
			Dislog_Lable.text = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().F_GetStrById(n_StrId);
		}
		setShowOrHitDislog_BG(true);
	}
}
