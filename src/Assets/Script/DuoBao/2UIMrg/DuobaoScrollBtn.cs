/*
 * One cell of the top scroll bar. OnClick sends an enter request for nFaBaoId with a callback that
 * only sets n_beNetFinish. The next Update sees that flag and clears it, then does the layer work:
 * it opens the scroll layer with the stored shard count and start id, greys every cell, un-greys
 * this one and shows its name. F_setFaBaoId greys each cell except the one whose id matches the
 * shard stored under LoginDuoBaoSceneViewId. The shard count and start id must be set before a
 * click completes.
 */
using UnityEngine;

//最上端滚动栏节点
public class DuobaoScrollBtn : MonoBehaviour 
{
	private GameObject m_ScrollLayerMgr;//滚动条管理器
	private GameObject m_DBManager;//数据管理器
	
	
	public int n_ButtonIndex =-1;//按钮自己的index
	public int nFaBaoId;
	private int nFaBaoNeedShatterCount;
	private int nShatterId_Start;
	public GameObject Pic;
	private CustomDelegate.AppDelegate n_AppDelegate;
	private bool n_beNetFinish;
	private CustomDelegate.ReturnCellIndex n_Delegate;

	public UISprite HeChengZhong;		// 合成中图片
	public UISprite ShouBao;			// 收宝图片


	public enum Pic_Show_Type
	{
		none = 0,
		HeChengZhong,	// 合成中
		ShouBao			// 收宝
	}

	public int getButtonIndex()
	{
		return n_ButtonIndex;
	}
	
	// Use this for initialization
	void Start () 
	{
		FindMgr();
	}

	void Update()
	{
		if(n_beNetFinish)
		{
			n_beNetFinish = false;
			m_ScrollLayerMgr.GetComponent<ScrollLayerMgr>().F_OpenLayer(nFaBaoNeedShatterCount,nShatterId_Start);


			// The grandparent transform must carry a ScrollLayerMgr. All cells are greyed first so
			// that only this one ends up at full colour.
			this.transform.parent.parent.GetComponent<ScrollLayerMgr>().F_setAllBlackBg(true);
			this.F_setBlack_Bg_Enable(false);
			
			//设置上台法宝名
			this.transform.parent.parent.GetComponent<ScrollLayerMgr>().F_setFaBaoName(nFaBaoId);
			
		}
	}
	
	//按钮纹理状态
	public void F_SetPic_Show_Type(Pic_Show_Type _Type)
	{
		// Each case sets both sprites, so at most one of them is enabled.
		switch(_Type)
		{	
		case Pic_Show_Type.none:
			HeChengZhong.enabled = false;
			ShouBao.enabled = false;
			break;
		case Pic_Show_Type.HeChengZhong:
			HeChengZhong.enabled = true;
			ShouBao.enabled = false;
			break;
		case Pic_Show_Type.ShouBao:
			HeChengZhong.enabled = false;
			ShouBao.enabled = true;
			break;
		default:
			break;
		}
	}
	
	public void OnClick()
	{
		if(n_AppDelegate == null)
		{
			// The delegate is created on the first click and reused for later requests.
			n_AppDelegate = new CustomDelegate.AppDelegate(this.F_beNetFinish);
		}
		m_DBManager.GetComponent<DBManager>().m_FightingDB.SendNet_ForEntersTheDuoBaoScene(nFaBaoId,1,n_AppDelegate);
		
		if(n_Delegate != null && n_ButtonIndex !=-1)
		{
			// The callback runs only when F_SetDelegateAndIndex registered both a delegate and an
			// index. N_ClickIndex is set even when the index is still -1.
			n_Delegate(n_ButtonIndex);
		}
		ScrollLayerMgr.N_ClickIndex = n_ButtonIndex;
	}
	
	private void F_beNetFinish()
	{
		n_beNetFinish = true;
	}
	
	public void F_SetDelegateAndIndex(CustomDelegate.ReturnCellIndex nDelegate = null,int nIndex =-1)
	{
		n_Delegate = nDelegate;
		n_ButtonIndex = nIndex;
	}
	
	//设置碎片数量
	public void F_setFaBaoNeedShatterCount(int nCount)
	{
		nFaBaoNeedShatterCount = nCount;
	}
	//设置碎片起始id
	public void F_setShatterIdStart(int nStart)
	{
		nShatterId_Start = nStart;
	}
	
	public void F_setFaBaoId(int faBaoId)
	{
		FindMgr();
		nFaBaoId = faBaoId;
		// The global value is read as a string with default "-1" and then mapped from shard id to
		// treasure id through the shatter config.
		int n_loginShatterId = int.Parse(m_DBManager.GetComponent<DBManager>().F_GetGlobalVal(EM_GlobalKey.LoginDuoBaoSceneViewId, "-1"));
		
		int n_LoginFaBaoId = m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_ShatterConfigDB.F_getFaBaoIdbyShatterId(n_loginShatterId);
		if(nFaBaoId == n_LoginFaBaoId)
		{
			F_setBlack_Bg_Enable(false);
			//设置上台法宝名
			this.transform.parent.parent.GetComponent<ScrollLayerMgr>().F_setFaBaoName(nFaBaoId);
		}
		else
		{
			F_setBlack_Bg_Enable(true);
		}
	}
	
	/// <summary>
	/// 设置是否变灰
	/// </summary>
	/// <param name='b_Enable'>
	/// B_ enable.
	/// </param>
	public void F_setBlack_Bg_Enable(bool b_Enable)
	{
		if(b_Enable)
		{
			// 0.55 on each channel greys the sprite, and 1 restores full colour.
			Pic.GetComponent<UISprite>().color = new Color(0.55f,0.55f,0.55f);
		}
		else
		{
			Pic.GetComponent<UISprite>().color = new Color(1f,1f,1f);
		}
	}
	
	private void FindMgr()
	{
		if(m_ScrollLayerMgr == null)
		{
			m_ScrollLayerMgr = GameObject.FindGameObjectWithTag("ScrollLayerMgr_DuoBao");
		}
		
		if(m_DBManager == null)
		{
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
		}
	}
}
