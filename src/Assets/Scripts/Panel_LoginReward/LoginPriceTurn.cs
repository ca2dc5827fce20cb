/*
 * Reward wheel. F_ShowPriceItem lays the rewards out around a circle, F_StartTurn sends the reward
 * request, and its callback F_NetFinish records the won index. Update then spins the wheel with
 * iTween, and F_TurnFinish, named as the tween's oncomplete, reports the result and lets another
 * turn start. F_ShowPriceItem must run before F_StartTurn, because it is what caches n_DBManager.
 */
using UnityEngine;

public class LoginPriceTurn : MonoBehaviour {

	#region 数值结构
	/// <summary>
	/// Not used by the wheel code shown, which works from LoginDB.RewardData instead.
	/// </summary>
	public struct PriceItemData
	{
		public string n_PriceItemID;
		public PriceItemType n_PriceItemType;
		public string n_PriceItemDes;
	};
	public enum PriceItemType
	{
		Item = 1,
		Cash,
		Gold,
		EXP
	};
	#endregion

	#region 变量
	public GameObject n_IconParent;
	public GameObject n_PriceItem;
	public GameObject n_PriceItem_Cash;
	public GameObject n_PriceItem_Gold;
	public GameObject n_PriceItem_EXP;
	public LoginRewardPanelManager n_LoginRewardPanelManager;
	/// <summary>
	/// Number of full turns the wheel makes before stopping on the reward.
	/// </summary>
	private int n_Turn = 5;
	private int n_RewardIndex;
	public float n_Width = 166;
	public float n_Height = 166;
	/// <summary>
	/// Angle of the next item in degrees; it drops by 30 for each placed item and is never reset,
	/// so a second call to F_ShowPriceItem carries on from where the first stopped.
	/// </summary>
	private float n_Angle = 90;
	private DBManager n_DBManager;
	private bool n_NetFinish = false;
	/// <summary>
	/// Blocks a new request until F_TurnFinish runs, so repeated clicks during a spin are ignored.
	/// </summary>
	private bool n_CanStartReward = true;
	private CustomDelegate.AppDelegate n_AppDelegate;
	#endregion
	
	#region 生命周期
	void Update()
	{
		if (n_NetFinish == true)
		{
			n_NetFinish = false;
			if (n_DBManager.m_LoginDB.F_GetRewardTimes() > 0)
			{
				// The spin target is -(360 * 5 - 30 * index); for index 2 that is -1740 degrees,
				// five turns less 60 degrees, which lines up with item 2 being rotated by 360 - 2
				// * 30.
				iTween.RotateTo(gameObject, iTween.Hash("z", -(360 * n_Turn - 30 * n_RewardIndex), "time", 3, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "F_TurnFinish"));
			
			}
		}
	}
	#endregion
	public void F_ShowPriceItem()
	{
		if (n_DBManager == null)
		{
			n_DBManager = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ();
		}
		if (n_DBManager.m_LoginDB.F_GetRewardListDataDic() != null)
		{
			// The dictionary keys are expected to run 1..Count; a missing key is skipped and does
			// not use up an angle step.
			for(int i = 0; i < n_DBManager.m_LoginDB.F_GetRewardListDataDic().Count; ++i)
			{
				if (n_DBManager.m_LoginDB.F_GetRewardListDataDic().ContainsKey(i + 1))
				{
					LoginDB.RewardData rewardData = n_DBManager.m_LoginDB.F_GetRewardListDataDic()[i + 1];
					float width = n_Width;
					float height = n_Height;
					// Position on a circle centred at (width, height); at 90 degrees with 166 that
					// gives (166, 332), and at 60 degrees it gives (249, about 309.8).
					float diameterX = width * Mathf.Cos((n_Angle) * Mathf.PI / 180) + width;
					float diameterY = height * Mathf.Sin((n_Angle) * Mathf.PI / 180) + height;
					n_Angle -= 30;

					GameObject item = null;
					switch (rewardData.n_RewardType)
					{
						case LoginDB.RewardType.QianKunDai:
							item = Instantiate(n_PriceItem, Vector3.zero, Quaternion.identity) as GameObject;
							item.GetComponent<LoginPriceItemManager>().F_SetIcon(rewardData);
							break;
						case LoginDB.RewardType.Card:
							item = Instantiate(n_PriceItem, Vector3.zero, Quaternion.identity) as GameObject;
							item.GetComponent<LoginPriceItemManager>().F_SetIcon(rewardData);
							break;
						case LoginDB.RewardType.Cash:
							item = Instantiate(n_PriceItem_Cash, Vector3.zero, Quaternion.identity) as GameObject;
							break;
						case LoginDB.RewardType.Gold:
							item = Instantiate(n_PriceItem_Gold, Vector3.zero, Quaternion.identity) as GameObject;
							break;
						case LoginDB.RewardType.EXP:
							item = Instantiate(n_PriceItem_EXP, Vector3.zero, Quaternion.identity) as GameObject;
							break;
					}
					
					item.transform.parent = n_IconParent.transform;
					item.transform.localScale = Vector3.one;
					item.transform.localPosition = new Vector3(diameterX, diameterY, 0);
					item.transform.Rotate(new Vector3(0, 0, (360 - i * 30)));
					
					// The label is set for every reward type, so each of the four prefabs needs a
					// LoginPriceItemManager.
					item.GetComponent<LoginPriceItemManager>().F_SetLable(rewardData);
					// Named after the zero-based slot, which matches n_RewardIndex.
					item.name = i.ToString();
				}
			}
		}
	}
	
	public void F_StartTurn()
	{
		if (n_CanStartReward)
		{
			n_CanStartReward = false;
			// With no reward times left, no request is sent and the panel is told to finish right
			// away.
			if (n_DBManager.m_LoginDB.F_GetRewardTimes() > 0)
			{
				if (n_AppDelegate == null) 
				{
					n_AppDelegate = F_NetFinish;
				}
				n_DBManager.m_LoginDB.F_SendRewardRequest(n_AppDelegate);
			}else{
				n_LoginRewardPanelManager.F_FinishReward();
			}
		}
	}
	public void F_NetFinish()
	{
		n_NetFinish = true;
		// The server index is one-based; subtracting 1 gives the slot used for the spin angle, and
		// F_TurnFinish adds it back for the dictionary lookup.
		n_RewardIndex = n_DBManager.m_LoginDB.F_GetRewardDataIndex() - 1;
	}	
	private void F_TurnFinish()
	{
		n_LoginRewardPanelManager.F_EndTurn(n_DBManager.m_LoginDB.F_GetRewardListDataDic()[n_RewardIndex + 1]);
		n_DBManager.m_LoginDB.F_CountGetRewardResult();
		n_CanStartReward = true;
	}
}
