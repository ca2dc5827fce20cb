/*
 * Handles the first crusade guide screen: Start resolves DBManager, caches the callback and sends
 * the FIGHTING request, whose reply callback writes the reward experience and gold from the
 * crusade record. The F_Cover methods send guide or player-info requests.
 * WaitDataUpdateResetOpponent starts a coroutine that overwrites the first crusade opponent's
 * display with fixed values.
 */
using UnityEngine;
using System.Collections;

public class TrueData_FirstCrusade_Mgr : MonoBehaviour {

	public UILabel RW_getExp;
	public UILabel RW_getGold;

	public  string battlerName;
	public  UIAtlas defAtlas; 

	private DBManager	n_DBManager;

	private CustomDelegate.AppDelegate n_AppDelegate;

	// Use this for initialization
	void Start ()
	{
		if(n_DBManager == null)
		{
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}

		if(n_AppDelegate == null) {
			n_AppDelegate = new CustomDelegate.AppDelegate(CallBack_setEXP_And_Gold);
		}

		setEXP_And_Gold ();
	}
	
	void setEXP_And_Gold()
	{
		n_DBManager.m_FirstDB.F_SendNet_FIGHTING(n_AppDelegate);
	}

	void CallBack_setEXP_And_Gold()
	{
		FirstDB.Crusade n_Crusade = n_DBManager.m_FirstDB.F_get_Crusade();
		RW_getExp.text = n_Crusade.GetRW_EXP.ToString();
		RW_getGold.text = n_Crusade.GetRW_Gold.ToString();
	}

	public void F_Cover1()
	{
		n_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.Cursade, -1);
	}

	public void F_Cover2()
	{

	}

	public void F_Cover3()
	{

		n_DBManager.m_PlayerDB.SendMsg_ForGetPlayerInfo();

	}

	public void F_Cover4()
	{
	}


	/*	刷新袭击者的数值
	 * 
	 * */

	public void WaitDataUpdateResetOpponent()
	{
		// 0.1 is passed as the polling interval in seconds.
		StartCoroutine("ResetOpponent00",0.1f);
	}
	IEnumerator ResetOpponent00(float wait)
	{
		while(true)
		{
			yield return new WaitForSeconds(wait);
			
			// If the title view is gone, stops every coroutine on this component and ends.
			if(TitleBtnView.getInstance() == null)
			{
				StopAllCoroutines();
				yield break;
			}
			
			// Once the opponent icon's atlas is no longer defAtlas, the opponent name, icon, level
			// and attack text are overwritten and polling stops; until then it checks again every
			// interval.
			if(TitleBtnView.getInstance().CursadeOpponent00.GetComponent<CursadeOpponent>().cardId.GetComponent<UISprite>().atlas.name != defAtlas.name)
			{
				TitleBtnView.getInstance().CursadeOpponent00.GetComponent<CursadeOpponent>()._NickName.text = battlerName;
				TitleBtnView.getInstance().CursadeOpponent00.GetComponent<CursadeOpponent>().cardId.GetComponent<UISprite>().atlas = defAtlas;
				TitleBtnView.getInstance().CursadeOpponent00.GetComponent<CursadeOpponent>().cardId.GetComponent<UISprite>().spriteName = "Icon";
				TitleBtnView.getInstance().CursadeOpponent00.GetComponent<CursadeOpponent>()._level.text = "1";
				TitleBtnView.getInstance().CursadeOpponent00.GetComponent<CursadeOpponent>()._Atk.text = "885-897";
				
				StopAllCoroutines();
			}
		}
	}

}
