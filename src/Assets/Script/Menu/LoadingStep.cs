/*
 * Opens a loading screen by sliding the upper background and text up and the lower ones down while
 * an atlas animation plays, then destroys its own object.
 */
using UnityEngine;

public class LoadingStep : MonoBehaviour
{	
    public GameObject Back_up;
    public GameObject Back_Down;
    public GameObject Font_up;
    public GameObject Font_Down;
    public UIFilledSprite Anim_img;
    public UIAtlas Anim_Atlas;
	private float m_Move;
	private int m_framCount;
	private AnimHandle m_PlayAnim=new AnimHandle(); //播放动画句柄类
	/// <summary>
	/// Used only to size each step, as 480/12 = 40 units per callback.
	/// </summary>
	private int m_PlayAnimFram=12;//播放动画的帧数
	// Use this for initialization
	void Start ()
	{
		m_PlayAnim.F_AddAnimAtlas(Anim_Atlas);
		m_PlayAnim.F_SetPlayAnimObj(Anim_img);
		m_PlayAnim.AnimPlaySpeed=11;
		m_PlayAnim.F_StartPlayAnim(true,true,gameObject,"Anim_CallBack");
		m_Move = 480f/m_PlayAnimFram;
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_PlayAnim.F_Update();		
	}
	
 	private void Anim_CallBack()
	{
		m_framCount++;
		// Callbacks 1-23 move each half 40 units, 920 in total; callback 24 stops the handle and
		// destroys this object.
		if (m_framCount < 24)
		{
            Back_up.transform.localPosition = new Vector3(Back_up.transform.localPosition.x, Back_up.transform.localPosition.y + m_Move, Back_up.transform.localPosition.z);
            Font_up.transform.localPosition = new Vector3(Font_up.transform.localPosition.x, Font_up.transform.localPosition.y + m_Move, Font_up.transform.localPosition.z);
            Back_Down.transform.localPosition = new Vector3(Back_Down.transform.localPosition.x, Back_Down.transform.localPosition.y - m_Move, Back_Down.transform.localPosition.z);
            Font_Down.transform.localPosition = new Vector3(Font_Down.transform.localPosition.x, Font_Down.transform.localPosition.y - m_Move, Font_Down.transform.localPosition.z);
		}
		else
		{
			m_PlayAnim.F_StopPlayAnim();			
			Destroy(transform.gameObject);
		}
	}
}
