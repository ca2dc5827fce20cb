using UnityEngine;

//首页任务按钮: 有任务完成时外围发光闪烁, 提示玩家去领取奖励
public class BtnTaskMgr : MonoBehaviour 
{
	public UISprite n_FlashSprite;					//外围发光图片
	public float n_FlashSpeed = 1.5f;				//每秒闪烁次数
	private bool m_IsFlashing = false;
	private float m_FlashTime = 0f;
	
	void Awake()
	{
		//开始时不发光, 等 HomeView 通知
		if( n_FlashSprite != null )
		{
			n_FlashSprite.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( !m_IsFlashing || n_FlashSprite == null )
			return;
		
		//透明度在 0~1 之间来回变化
		m_FlashTime += Time.deltaTime;
		n_FlashSprite.alpha = Mathf.PingPong( m_FlashTime * n_FlashSpeed * 2f, 1f );
	}
	
	/// <summary>
	/// 开关外围发光 (HomeView 每帧按任务完成状态调用)
	/// </summary>
	public void F_setFlashing( bool nFlashing )
	{
		if( m_IsFlashing == nFlashing )
			return;
		
		m_IsFlashing = nFlashing;
		m_FlashTime = 0f;
		if( n_FlashSprite != null )
		{
			n_FlashSprite.enabled = nFlashing;
			n_FlashSprite.alpha = nFlashing ? 0f : 1f;
		}
	}
}
