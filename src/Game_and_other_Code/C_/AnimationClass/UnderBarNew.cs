/*
 * Sets up the bottom bar for one screen type and plays a treasure-box frame animation. Start hides
 * the box sprite, loads its atlas into an AnimHandle and binds the sprite at speed 12. It then
 * tells the button manager which screen's buttons to show, based on m_UnderBarUIType.
 * F_PlayBoxAnim rewinds to frame 0, shows the sprite and starts playback, and Update drives the
 * handle every frame.
 */
using UnityEngine;

public class UnderBarNew : MonoBehaviour {

	public GameObject BtnMgr;
	public GameObject BoxAnim;
	public UIAtlas BoxAnim_UIAtlas;
	public EM_UnderBarUI m_UnderBarUIType;
	private AnimHandle  	m_playAnimHandle	= new AnimHandle();
	// Use this for initialization
	void Start () 
	{
		if (this.BoxAnim != null) 
		{
			this.BoxAnim.GetComponent<UISprite>().enabled = false;
		}
		m_playAnimHandle.F_AddAnimAtlas( BoxAnim_UIAtlas );
		
		if (this.BoxAnim != null) 
		{
			m_playAnimHandle.F_SetPlayAnimObj( this.BoxAnim.GetComponent<UISprite>() );
			m_playAnimHandle.AnimPlaySpeed = 12;
		}
		
		//按界面类型初始化底栏按钮
		switch(m_UnderBarUIType)
		{
		case EM_UnderBarUI.ShouYe:
				BtnMgr.GetComponent<UnderBarNew_BtnMgr>().F_setUIView( UnderBarNew_BtnMgr.showBtn_type.ShouYe );
			break;
			
		case EM_UnderBarUI.QiangHua:
				BtnMgr.GetComponent<UnderBarNew_BtnMgr>().F_setUIView( UnderBarNew_BtnMgr.showBtn_type.Qianghuan );
			break;
			
		case EM_UnderBarUI.Taofa:
				BtnMgr.GetComponent<UnderBarNew_BtnMgr>().F_setUIView( UnderBarNew_BtnMgr.showBtn_type.Taofa );
			break;
			
		case EM_UnderBarUI.ZhenRong:
				BtnMgr.GetComponent<UnderBarNew_BtnMgr>().F_setUIView( UnderBarNew_BtnMgr.showBtn_type.Zhengrong );
			break;
			
		case EM_UnderBarUI.ShangCheng:
				BtnMgr.GetComponent<UnderBarNew_BtnMgr>().F_setUIView( UnderBarNew_BtnMgr.showBtn_type.ShangCheng );
			break;
		
		default:break;	
		}
	}
	
	/// <summary>
	/// 播放开宝箱动画
	/// </summary>
	public void F_PlayBoxAnim()
	{
		m_playAnimHandle.AnimPlayIndex = 0;
		this.BoxAnim.GetComponent<UISprite>().enabled = true;
		// stepAnim is passed by name, together with this gameObject, as the callback target.
		m_playAnimHandle.F_StartPlayAnim( false, false, gameObject, "stepAnim" );
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_playAnimHandle.F_Update();
	}
	
	void stepAnim()
	{
		// The box sprite is hidden again once the play index reaches 4.
		if(m_playAnimHandle.AnimPlayIndex == 4)
			this.BoxAnim.GetComponent<UISprite>().enabled = false;
	}
}
