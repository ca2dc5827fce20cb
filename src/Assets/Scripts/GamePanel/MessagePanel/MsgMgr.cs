/*
 * Lays out one message entry. It sets the title and body text, grows the background to fit the
 * text, and shows or hides a go-to button. The button either opens a link or returns to the task
 * scene.
 */
using UnityEngine;

public class MsgMgr : MonoBehaviour 
{
	public GameObject MsgBackGround;
	public UILabel MsgTitle;
	public UILabel MsgTxt;
	public GameObject Btn_Goto;

	/// <summary>
	/// Holds the height from the last F_ShowMsgInfo call, which F_GetItemH returns. It is zero
	/// before any call.
	/// </summary>
	private float m_backPicH;
	private float m_bottomNoBtn = 20f;
	private float m_bottomHasBtn = 140f;
	/// <summary>
	/// Pixel height of one line of body text. m_infoFontNum is the number of characters counted per
	/// line.
	/// </summary>
	private float m_infoFontH = 26f;
	private float m_infoFontNum = 22f;

	protected DBManager m_DBMgr;
	private string m_GoWebUrl = string.Empty;

	// Use this for initialization
	void Start () 
	{
		if(null == m_DBMgr)
		{
			// The DBManager is left null when no object has the tag, and OnGoToBtnClick needs it
			// when no URL is set.
			if(null != GameObject.FindGameObjectWithTag("DBManager"))
				m_DBMgr =  GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();	
		}
	}
	
	/// <summary>
	/// Turns off the button's collider and its sprite so it can neither be seen nor clicked. The
	/// GameObject itself stays active.
	/// </summary>
	private void HideBtn(GameObject btn)
	{
		btn.GetComponent<BoxCollider>().enabled = false;
		btn.GetComponentInChildren<UISlicedSprite>().enabled = false;
	}

	public void F_ShowMsgInfo(string Title, string Text, bool isNeedBtn = false, string GoWebUrl = "")
	{
		float height = 0.0f;

		MsgTitle.text = Title;
		MsgTxt.text = Text;

		int textNum = Text.Length;
		float temps = textNum / m_infoFontNum;
		// A 44-character body gives 44 / 22 = 2.0, so 3 lines and 78 units of height. A
		// 30-character body gives 1.36, so 2 lines and 52 units.
		int num = (int)temps + 1;
		if((temps - num) > 0.1)
		{
			num+=1;
		}
		height = num * m_infoFontH;
		

		// Grows from the background's current y scale, so the starting scale set in the scene
		// forms part of the final height.
		m_backPicH = MsgBackGround.transform.localScale.y;
		m_backPicH += height;

		if(isNeedBtn)
		{
			 // The button sits at the bottom of the text area. It is placed before the button
			 // padding is added.
			 Btn_Goto.transform.localPosition = new Vector3(0,-m_backPicH, -1);
			 m_backPicH += m_bottomHasBtn;
			 MsgBackGround.transform.localPosition = new Vector3(MsgBackGround.transform.localPosition.x,80,0);
		}
		else
		{
			 m_backPicH += m_bottomNoBtn;
			 HideBtn(Btn_Goto);
			 MsgBackGround.transform.localPosition = new Vector3(MsgBackGround.transform.localPosition.x,38,0);
		}

		MsgBackGround.transform.localScale = new Vector3(MsgBackGround.transform.localScale.x,m_backPicH, 1);
		// Centers the background under the entry's origin so that it extends downward by its full
		// height.
		MsgBackGround.transform.localPosition = new Vector3(MsgBackGround.transform.localPosition.x,-(m_backPicH/2),MsgBackGround.transform.localPosition.z);
		// Sizes the entry's click box to the final background so that touches match the visible
		// area.
		transform.GetComponent<BoxCollider>().size = new Vector3(MsgBackGround.transform.localScale.x, m_backPicH, 1);	

		m_GoWebUrl = GoWebUrl;
	}

	void OnGoToBtnClick()
	{
		// A non-empty URL opens in the external browser. Otherwise the button changes scene to
		// TaskScene with the home tab.
		if(m_GoWebUrl != string.Empty)
		{
			Application.OpenURL(m_GoWebUrl);
		}
		else
		{
			m_DBMgr.F_ChangeScence("TaskScene", UnderBarNew_BtnMgr.showBtn_type.ShouYe);
		}
	}
	
	public float F_GetItemH()
	{
		return m_backPicH;
	}
}
