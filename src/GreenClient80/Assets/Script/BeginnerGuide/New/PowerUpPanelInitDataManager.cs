/*
 * Builds the card-description text for the guide's power-up panel. F_InitCardDescription finds
 * DBManager when needed and splits the PlayerPrefs "UseCardId" value into m_AllUseCard. It then
 * formats strings 31 to 34 with the card count, a fixed 2, the experience range from
 * CostCardAddExp and "0", joined by newlines. CostCardNeedGold multiplies a per-card cost by the
 * number of selected ids.
 */
using UnityEngine;

public class PowerUpPanelInitDataManager : MonoBehaviour {

    public GameObject n_CardInfo;
    public UILabel n_IntoCardLable;
    private DBManager n_DBManager;
    //选中的卡片
    private string[] m_AllUseCard;
	
    public void F_InitCardData() {
       
    }

    public void F_InitCardDescription() {
        if (n_DBManager == null) {
            n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }

        string strPlayerSelectCard = PlayerPrefs.GetString("UseCardId", "-1");
        // With the default "-1", the split gives one element, so the count shown is 1; "3,7" gives
        // 2.
        m_AllUseCard = strPlayerSelectCard.Split(',');

        int nStartQH = 0;
        int nStarHadQH = 0;
        nStartQH = 2;
        nStarHadQH = 0;
        string _tempRes = n_DBManager.F_GetStrById(31); 
        string _Des = string.Format(_tempRes, m_AllUseCard.Length);
        _Des += "\n";
        _tempRes = n_DBManager.F_GetStrById(32);
        _Des += string.Format(_tempRes, (nStartQH - nStarHadQH));
        _Des += "\n";
        _tempRes = n_DBManager.F_GetStrById(33);
        _Des += string.Format(_tempRes, CostCardAddExp());
        _Des += "\n";
        _tempRes = n_DBManager.F_GetStrById(34);
        _Des += string.Format(_tempRes, "0");
        n_IntoCardLable.text = _Des;
    }
   
    //获得消耗卡片的花费
    private string CostCardNeedGold(int mainCardStart) 
	{
		if(m_AllUseCard.Length > 0)
		{
			// 计算出来的总价
			int need_gold = n_DBManager.m_ConfigDB.m_GameConfig.F_GetStartQHCost(mainCardStart) ; 
			//每张选中的卡片都要收取花费
			need_gold *= m_AllUseCard.Length;

			// Example: a cost of 500 for the star level and three ids gives "1500".
			return need_gold.ToString();
		}

		return "0";
    }

    // 吞噬卡片的经验 
    private string CostCardAddExp() {
        float special_add_exp = 0;

		//经验 = 卡牌强化的总消耗经验 + 自然升级总消耗经验 * 0.6;

		//GAP：总经验，格式为“min_of_exp-max_of_exp”
        string _strGap = string.Empty;

		//最小经验
        int MinExp = 0;
		//最大经验
        int MaxExp = 0;
      
		//自然升级总消耗经验
		int nBeginLevel = 4;
		//卡片要升级到的等级
		int nSetLevel= 1;
		int nBeHadLevelUpExp = 0;


		MinExp += n_DBManager.m_ConfigDB.m_GameConfig.F_GetStartGiveMinExp(nBeginLevel);
		MaxExp += n_DBManager.m_ConfigDB.m_GameConfig.F_GetStartGiveMaxExp(nBeginLevel);
      

        // Example: a level-experience total of 100 gives (100 + 0) * 0.6 = 60, truncated and added
        // to both ends. Giving values of min 50 and max 80 would then yield "110-140".
        special_add_exp = (float)((n_DBManager.m_ConfigDB.m_GameConfig.F_GetAllCardLvExp(nSetLevel) + nBeHadLevelUpExp) * 0.6);

        MinExp += (int)special_add_exp;
        MaxExp += (int)special_add_exp;

        _strGap = MinExp.ToString() + "-" + MaxExp.ToString();

        return _strGap;
    }
}
