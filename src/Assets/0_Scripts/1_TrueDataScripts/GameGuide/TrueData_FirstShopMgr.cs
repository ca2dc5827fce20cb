/*
 * Runs a step-by-step shop tutorial. Start finds the DBManager by tag and shows dialogue 479. Each
 * call to Update_Step advances a counter and runs the matching stage: it sends a guide request,
 * moves the finger and tap-cover hints, hides or restores the character and changes its dialogue.
 * From step 6 onward it clears the hints and changes scene.
 */
using UnityEngine;

public class TrueData_FirstShopMgr : MonoBehaviour 
{
	public GameObject XiaoLongNv;
	public UILabel XiaoLongNv_Say;
	public GameObject[] n_FingerAniamtionManager;
	public GameObject[] n_TapCover;
	
    private DBManager n_DBManager;
	
	/// <summary>
	/// Incremented before the switch, so the first Update_Step call runs case 1.
	/// </summary>
	private int n_Step = 0;
	
	#region 系统函数
	// Use this for initialization
	void Start () 
	{
        FindDB();
        setXiaoLongNv_SayById(479);
	}
	private void FindDB()
	{
        if (n_DBManager == null)
        {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }		
	}
	#endregion
	
	#region 流程
	public void Update_Step()
	{
		n_Step++;
		switch(n_Step)
		{
			case 1:
				//ui效果： 不响应小明提间，提示玩家开启，指引玩家开启寻宝
				n_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.ShopQKD, -1);          
				setXiaoLongNv_SayById(480);
				break;
			case 2:
				// Turned off while hint 0 is shown and turned back on in step 4.
				XiaoLongNv.GetComponentInChildren<BoxCollider>().enabled = false;
				setTipByIndex(0);
				break;
			case 3:
				XiaoLongNv.SetActiveRecursively(false);
				setTipByIndex(-1);
				break;
			case 4:
				setTipByIndex(2);
				XiaoLongNv.SetActiveRecursively(true);
				XiaoLongNv.GetComponentInChildren<BoxCollider>().enabled = true;
				setXiaoLongNv_SayById(481);
				//ui效果：进入到购买界面，提示玩家购买
				//打开界面
				break;
			case 5:
				//ui效果：指引玩家返回到boss关				
				setXiaoLongNv_SayById(482);
				break;
			case 6:
				//ui效果：出现新功能开放提示，引导玩家点击关卡按钮进boss关
				//引导boss关
				setTipByIndex(-1);
				n_DBManager.F_ChangeScence("XianFu_XT" ,UnderBarNew_BtnMgr.showBtn_type.ShangCheng);
				break;
			// Covers any step past 6, so repeated calls keep repeating the scene change from case
			// 6.
			default:
				//完成后进boss关
				setTipByIndex(-1);
				n_DBManager.F_ChangeScence("XianFu_XT" ,UnderBarNew_BtnMgr.showBtn_type.ShangCheng);
				break;
		}	
	}
	/// <summary>
	/// Hides every finger/tap-cover pair, then shows only the pair at _Index, so -1 leaves all
	/// hidden. n_TapCover must be at least as long as n_FingerAniamtionManager.
	/// </summary>
	private void setTipByIndex(int _Index)
	{
		for(int n=0; n<n_FingerAniamtionManager.Length; n++)
		{
			n_FingerAniamtionManager[n].SetActiveRecursively(false);
			n_TapCover[n].SetActiveRecursively(false);
		}
		if(_Index == -1)
		{
			return;
		}
		n_FingerAniamtionManager[_Index].SetActiveRecursively(true);
		n_TapCover[_Index].SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Public wrapper that shows hint pair 1, which Update_Step never selects itself.
	/// </summary>
	public void F_setTipByIndex_1()
	{
		setTipByIndex(1);
	}
	#endregion
	#region 静态方法
	/// <summary>
	/// 通过字符串取得对白。
	/// </summary>
	/// <param name='_Id'>
	/// _ identifier.
	/// </param>
	private void setXiaoLongNv_SayById(int _Id)
    {
        // Needs n_DBManager to be set already, which Start does through FindDB before the first
        // lookup.
        string strInfo = n_DBManager.F_GetStrById(_Id);
		XiaoLongNv_Say.text = strInfo;
	}
	#endregion
}
