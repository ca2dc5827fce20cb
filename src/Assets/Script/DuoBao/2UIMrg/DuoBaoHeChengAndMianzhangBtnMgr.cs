/*
 * Carries out the compose, collect and truce button actions of the treasure-grab screen. Compose
 * and collect send a request through the fighting data with the current treasure id and a private
 * callback that only sets a flag. Update then reads the new state, switches the right-hand button
 * through DuoBaoHcAndMZ_Mgr on the same GameObject and invokes the caller's finish callback. Truce
 * either uses prop 80004 when one is held or shows a popup built from Pre_NotEnought.
 */
using UnityEngine;


//点击左右两个按钮，执行响应的动作
public class DuoBaoHeChengAndMianzhangBtnMgr : MonoBehaviour 
{
	public GameObject Pre_NotEnought;//没有体力/主将体力上的提示工具
	
	//管理器
	private GameObject m_DBManager;//数据管理器
	
	//提示添加体力Pop
	private GameObject m_PopNotEnought;

	CustomDelegate.AppDelegate n_HeChengAppDelegate;
	CustomDelegate.AppDelegate n_HeChengAppFinishDelegate;
	bool n_beHeChengNetFinish = false;

	CustomDelegate.AppDelegate n_ShouBaoAppDelegate;
	CustomDelegate.AppDelegate n_ShowBaoAppFinishDelegate;
	bool n_beShouBaoNetFinish = false;

	CustomDelegate.AppDelegate n_NoFightAppDelegate;
	bool n_beNoFightNetFinish = false;

	/// <summary>
	/// All three flags are polled every frame, and each handler clears its flag before acting, so
	/// one reply leads to one pass.
	/// </summary>
	void Update()
	{
		F_beHeChengNetFinishProcess();
		F_beShouBaoNetFinishProcess();
		F_beNotFightNetFinishProcess();
	}

	private void F_beHeChengNetFinish()
	{
		n_beHeChengNetFinish = true;
	}

	private void F_beHeChengNetFinishProcess()
	{
		if(n_beHeChengNetFinish)
		{
			n_beHeChengNetFinish = false;
			int nIndex = 0;
			nIndex = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_N_FaBaoHeCheng_Type();
			
			//改变状态
			gameObject.GetComponent<DuoBaoHcAndMZ_Mgr>().F_RightBtnType((DuoBaoHcAndMZ_Mgr.EM_RightBtnType)nIndex);
			if(n_HeChengAppFinishDelegate != null)
			{
				n_HeChengAppFinishDelegate();
			}
		}
	}

	private void F_beShouBaoNetFinish()
	{
		n_beShouBaoNetFinish = true;
	}

	private void F_beShouBaoNetFinishProcess()
	{
		if(n_beShouBaoNetFinish)
		{
			n_beShouBaoNetFinish = false;
			long id = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getN_HeChengSucess_FaBaoId();
			
			int nIndex = 0;
			nIndex = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_N_FaBaoHeCheng_Type();
			
			gameObject.GetComponent<DuoBaoHcAndMZ_Mgr>().F_RightBtnType((DuoBaoHcAndMZ_Mgr.EM_RightBtnType)nIndex);
			
			if(n_ShowBaoAppFinishDelegate != null)
			{
				n_ShowBaoAppFinishDelegate();
			}
		}
	}

	private void F_beNoFightNetFinish()
	{
		n_beNoFightNetFinish = true;
	}

	private void F_beNotFightNetFinishProcess()
	{
		// This only clears the flag, so a truce reply changes nothing on screen here.
		if(n_beNoFightNetFinish)
		{
			n_beNoFightNetFinish = false;
		}
	}

	public void F_HeChengBtn(CustomDelegate.AppDelegate nAppDelegate = null)
	{
		Find_m_DBManager();
		int nIndex = 0;
		// A null argument keeps the finish callback stored by an earlier call.
		if(nAppDelegate != null)
		{
			n_HeChengAppFinishDelegate = nAppDelegate;
		}
		//启动合成时间
		if(m_DBManager.GetComponent<DBManager>().m_FightingDB.n_SaveCompositeButtomStatusDic.ContainsKey(m_DBManager.GetComponent<DBManager>().m_FightingDB.n_RecordOnClickScrollButtonID))
		{
			m_DBManager.GetComponent<DBManager>().m_FightingDB.n_SaveCompositeButtomStatusDic.Remove(m_DBManager.GetComponent<DBManager>().m_FightingDB.n_RecordOnClickScrollButtonID);
			m_DBManager.GetComponent<DBManager>().m_FightingDB.n_SaveCompositeButtomStatusDic.Add(m_DBManager.GetComponent<DBManager>().m_FightingDB.n_RecordOnClickScrollButtonID,false);
		}
		
		if(n_HeChengAppDelegate == null)
		{
			n_HeChengAppDelegate = new CustomDelegate.AppDelegate(this.F_beHeChengNetFinish);
		}
		//获得法宝id
		nIndex = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getN_FaBao_Id();
		// Passes 2 as the second argument. The collect button passes 3 and DuobaoScrollBtn passes
		// 1 to the same method.
		m_DBManager.GetComponent<DBManager>().m_FightingDB.SendNet_ForEntersTheDuoBaoScene(nIndex,2,n_HeChengAppDelegate);
	}

	public void F_ShouBaoBtn(CustomDelegate.AppDelegate nAppDelegate = null)
	{
		Find_m_DBManager();
		int nIndex = 0;
		if(null != nAppDelegate)
		{
			n_ShowBaoAppFinishDelegate = nAppDelegate;
		}

		if(n_ShouBaoAppDelegate == null)
		{
			n_ShouBaoAppDelegate = new CustomDelegate.AppDelegate(this.F_beShouBaoNetFinish);
		}
		nIndex = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getN_FaBao_Id();
		m_DBManager.GetComponent<DBManager>().m_FightingDB.SendNet_ForEntersTheDuoBaoScene(nIndex,3,n_ShouBaoAppDelegate);
	}

	public void F_MianZhangBtn()
	{
		Find_m_DBManager();
		// The truce path checks the held count of prop 80004 and spends one only when the count is
		// positive.
		if(m_DBManager.GetComponent<DBManager>().m_PropsDB.F_GetHasPropsNum(80004) > 0)
		{
			if(n_NoFightAppDelegate == null)
			{
				n_NoFightAppDelegate = new CustomDelegate.AppDelegate(this.F_beNoFightNetFinish);
			}
			
			m_DBManager.GetComponent<DBManager>().m_PropsDB.F_UserProp(80004,1,n_NoFightAppDelegate);
		}
		else
		{
			//没点，弹免战提示
			if(m_PopNotEnought == null)
			{
				m_PopNotEnought = (GameObject)GameObject.Instantiate(Pre_NotEnought);
				m_PopNotEnought.name = "NotEnoughtPows";
				m_PopNotEnought.transform.parent = this.transform;
				m_PopNotEnought.transform.localPosition = new Vector3(0,0,-200);
				m_PopNotEnought.transform.localScale = new Vector3(1,1,1);
				m_PopNotEnought.GetComponentInChildren<NotEnoughtPowerAlert>().F_ShowMianZhan();
			}

			Debug.Log("mianzhang_________!!!!!!!");
			
		}
	}
	
	private void Find_m_DBManager()
	{
		if(m_DBManager == null)
		{
			m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
		}
	}
}
