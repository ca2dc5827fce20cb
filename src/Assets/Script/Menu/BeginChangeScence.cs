/*
 * Plays a short intro animation. Start gives an AnimHandle the loading atlas, the Anim_Play sprite
 * and Anim_CallBack as its callback, then shrinks and dims the halo and hides the text and icon.
 * Update drives the handle each frame, and each callback advances one step of the halo, text and
 * icon animation. At step 14 it stops the handle and messages the DBManager-tagged object.
 */
using UnityEngine;

public class BeginChangeScence : MonoBehaviour
{	
	public UISprite Anim_Font;
	public UISprite Anim_Back;
	public UISprite Anim_Icon;
	public UISprite Anim_Play;
	public UIAtlas Loading_Atlas;
	/// <summary>
	/// Step counter, raised once per callback; values above 14 change nothing.
	/// </summary>
	private int m_AnimFram=0; //控制时间轴
    private GameObject m_DBMgr;
	private AnimHandle m_PlayAnim=new AnimHandle();
	// Use this for initialization
	void Start ()
	{
		m_PlayAnim.F_AddAnimAtlas(Loading_Atlas);
		m_PlayAnim.F_SetPlayAnimObj(Anim_Play);
		m_PlayAnim.AnimPlaySpeed=18;
		m_PlayAnim.F_StartPlayAnim(true,true,gameObject,"Anim_CallBack");
		//放大背景缩小背景透明度
		Anim_Back.transform.localScale=new Vector3(19.4f,20.8f,Anim_Back.transform.localScale.z);//光晕大小
		Anim_Font.color=new Color(Anim_Font.color.r,Anim_Font.color.g,Anim_Font.color.b,0);//战歌文字清空
		Anim_Icon.color=new Color(Anim_Icon.color.r,Anim_Icon.color.g,Anim_Icon.color.b,0);//刀剑图标透明度
		Anim_Back.color=new Color(Anim_Back.color.r,Anim_Back.color.g,Anim_Back.color.b,0.1f);//光晕透明度
        // Found once here for SendPlayEnd; if no object has this tag, the field stays null.
        m_DBMgr = GameObject.FindGameObjectWithTag("DBManager");
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_PlayAnim.F_Update();		
	}
	
 	private void Anim_CallBack()
	{
		m_AnimFram++;
		if (m_AnimFram < 15)
		{
            
            if (m_AnimFram < 14)
            {
				Anim_Back.transform.localScale=new Vector3(Anim_Back.transform.localScale.x+84f,Anim_Back.transform.localScale.y+115f,Anim_Back.transform.localScale.z);//光晕大小
				// Starting from 0.1, alpha rises 0.1 per step over steps 1–13.
				Anim_Back.color=new Color(Anim_Back.color.r,Anim_Back.color.g,Anim_Back.color.b,Anim_Back.color.a+0.1f);//光晕透明度
				// Steps 10–13 add 0.25 each, so text and icon reach alpha 1.0 at step 13, the step
				// that hides the halo.
				if(m_AnimFram>=10)
				{
					Anim_Font.enabled=true;
					Anim_Icon.enabled=true;
					Anim_Font.color=new Color(Anim_Font.color.r,Anim_Font.color.g,Anim_Font.color.b,Anim_Font.color.a+0.25f);//战歌文字透明度
					Anim_Icon.color=new Color(Anim_Icon.color.r,Anim_Icon.color.g,Anim_Icon.color.b,Anim_Icon.color.a+0.25f);//刀剑图标透明度
					if(m_AnimFram == 13)
					{
						Anim_Back.enabled = false;
					}
				}
            }
           	else if (m_AnimFram == 14)
			{
				m_PlayAnim.F_StopPlayAnim();
				SendPlayEnd();
			}
		}
	}

	private void SendPlayEnd()
	{
		m_DBMgr.SendMessage("ChangeScenceAnimPlayEnd");
	}
}
