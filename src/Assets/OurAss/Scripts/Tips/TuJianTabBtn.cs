/*
 * One category tab. F_SetBtnInfo stores its index and sprite and sizes the background to the
 * sprite's outer rectangle through its local scale. F_GetImgW and F_GetImgH expose that size, and
 * a click sends OnClickTabBbtn with the index to TagObj without requiring a receiver.
 */
using UnityEngine;

public class TuJianTabBtn : MonoBehaviour
{
	public GameObject TagObj;
	public UISprite BtnBackImg;
	
	private float m_imgW;
	private float m_imgH;
	
	private int m_style;
	
	private string m_spName = string.Empty;
	
	public void F_SetBtnInfo(int nIndex, string strSprName)
	{
		m_style = nIndex;
		m_spName = strSprName;
		BtnBackImg.spriteName = m_spName;
		
		m_imgH = BtnBackImg.sprite.outer.height;
		m_imgW = BtnBackImg.sprite.outer.width;
		
		BtnBackImg.transform.localScale = new Vector3(m_imgW, m_imgH, 1);
	}
	
	
	public float F_GetImgW()
	{
		return m_imgW;
	}
	
	public float F_GetImgH()
	{
		return m_imgH;
	}
	
	private void OnClick()
	{
		TagObj.SendMessage("OnClickTabBbtn", m_style, SendMessageOptions.DontRequireReceiver);
	}
}
