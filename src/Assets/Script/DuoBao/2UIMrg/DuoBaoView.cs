using UnityEngine;

public class DuoBaoView : MonoBehaviour 
{
	public GameObject BasicUI_Mgr;//基本的碎片下，左边滚动列表的那个碎片UI管理器

	public GameObject ScrollLayer_Mgr;//最上面的滚动列表管理器

	public GameObject HeChengAndMianZhang_Mgr;//中间的两个按钮状态
	
	private GameObject m_DBManager;//db管理器
	
	// Use this for initialization
	void Start () 
	{
		ViewInit();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	//--------------------------------------------------------
	// function	: 整个UI视图的初始化
	// interface: private
	// input	: void
	// output	: void
	// Exception:
	//--------------------------------------------------------	
	private void ViewInit()
	{
		//左边滚动列表
		F_BasicUIMgr_OpenLayer(4,82001);
	}
	// 碎片滚动栏的打开
	public void F_BasicUIMgr_OpenLayer(int nShatterCount,int nShatterIdStart)
	{
		BasicUI_Mgr.GetComponent<BasicUIMgr_Duobao>().F_OpenLayer(nShatterCount,nShatterIdStart);
		F_RefHeChengAndMianZhang_MgrInit();
	}
	//刷新状态
	public void F_RefHeChengAndMianZhang_MgrInit()
	{
		HeChengAndMianZhang_Mgr.GetComponent<DuoBaoHcAndMZ_Mgr>().F_Init();
	}
	
	//查找数据管理器
	private void Find_DB()
	{
		if(m_DBManager == null)
		{
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
		}		
	}	
}
