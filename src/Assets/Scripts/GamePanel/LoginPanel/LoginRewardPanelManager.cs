/*
 * Runs the daily login reward spin and shows its result. Start finds the shared managers by tag,
 * hides the pouch animation and shows the prize items and the remaining spin count. F_StartTurn
 * starts the spin. F_EndTurn then handles the prize. A pouch prize hands off to the pouch
 * animation object. Any other prize updates the image, the counter and the button, stores the
 * prize, and calls F_FinishReward one second later. F_FinishReward shows the follow-up alert and
 * tips using that stored prize.
 */
using UnityEngine;

public class LoginRewardPanelManager : IAlertBase
{
	public LoginPriceTurn n_LoginPriceTurn;
	public LoginReward_Message_RewardTimesManager n_TimesManager;
	public LoginReward_Message_ImageManager n_ImageManager;
	public LoginPriceButton n_LoginPriceButton;
	public GameObject n_LevelUpPrefab;
	public GameObject n_LoginADPrefab;
	public GameObject UsePropsQKD_Anim;

	private DBManager n_DBManager;
	private AlertMgr n_AlertManager;
	private InitTipsManager n_InitTipsManager;
	private LoginDB.RewardData n_Data;
	public GameObject n_InitTipsPrefab;

	/// <summary>
	/// Always reports success, so the alert system shows this panel with no preconditions, whatever
	/// is passed in par.
	/// </summary>
	public override bool F_ShowAlert(string par = "")
	{
		return true;
	}
	
	void Start ()
	{	
		if(n_DBManager == null)
		{
			n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}

		if(n_AlertManager == null)
		{
			n_AlertManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();
		}

		if(n_InitTipsManager == null)
		{
			n_InitTipsManager = GameObject.FindGameObjectWithTag("EventManager").GetComponent<InitTipsManager>();
		}

		// Starts hidden and is turned on only when F_EndTurn lands on a pouch prize.
		UsePropsQKD_Anim.SetActiveRecursively(false);
		n_LoginPriceTurn.F_ShowPriceItem();
		
		n_TimesManager.F_SetRewardTimes(n_DBManager.m_LoginDB.F_GetRewardTimes());
	}

	public void F_StartTurn()
	{
		n_LoginPriceTurn.F_StartTurn();
	}

	public void F_EndTurn(LoginDB.RewardData nData)
	{
		LoginDB.RewardData tLoginData;
		// The prize type is read from the LoginDB record at its current reward index, not from
		// nData.
		tLoginData = n_DBManager.m_LoginDB.F_GetRewardListDataDic()[n_DBManager.m_LoginDB.F_GetRewardDataIndex()];

		if(tLoginData.n_RewardType == LoginDB.RewardType.QianKunDai)
		{
			int tPropsId;
			tPropsId = int.Parse(tLoginData.n_RewardID);
			int tPropsCardId;
			tPropsCardId = n_DBManager.m_LoginDB.F_RewardCardId();
			string tCardInfo;
			// With a props id of 12 and a card id of 34, this builds "12,34,0".
			tCardInfo = tPropsId + "," + tPropsCardId + "," + 0;
			UsePropsQKD_Anim.SetActiveRecursively(true);
			UsePropsQKD_Anim.GetComponent<UseBag_ByLogin>().F_SetUseInfo(tCardInfo);
		}
		else
		{
			// Updates the stored count before it is read back below, so the label and the zero
			// check show the new value.
			n_DBManager.m_LoginDB.F_SetRewardTimes();
			n_ImageManager.F_SetImageStatus(nData);
			n_TimesManager.F_SetRewardTimes(n_DBManager.m_LoginDB.F_GetRewardTimes());
			
			if(n_DBManager.m_LoginDB.F_GetRewardTimes() == 0)
			{
				n_LoginPriceButton.F_SetButtonBG();
			}
			
			// F_FinishReward reads this one second later through Invoke, so it must be set before
			// the Invoke call.
			n_Data = nData;
			Invoke("F_FinishReward",1f);
		}
	}

	public void F_FinishReward()
	{
		n_AlertManager.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
		n_AlertManager.F_ShowAlert(n_LoginADPrefab, string.Empty, null, string.Empty, string.Empty);

		n_InitTipsManager.F_InitTipsPanel ();
		// Uses the prize stored by F_EndTurn; if F_EndTurn has not run, n_Data has not been set
		// here.
		n_InitTipsManager.F_InitTips_LoginReward (n_InitTipsPrefab, n_Data, -70, null);
	}
}
