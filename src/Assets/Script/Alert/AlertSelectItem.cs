/*
 * Drives a dialog that filters items by star rating (1 to 5) and chooses a sort key and direction.
 * F_SetShowInfo must run before any click handler: it caches each button's check-mark sprite,
 * parses the item kind, disables the sort buttons that kind does not use and draws the state. Each
 * click handler changes a state field and redraws through ShowSelInfo. On OK the choice is encoded
 * as "stars&order&key" and handed to the AlertMgr on the object tagged EventManager, after
 * countSql has rebuilt a query fragment in m_sql.
 */
using UnityEngine;
/// <summary>
/// 整理物品窗口
/// </summary>
public class AlertSelectItem : MonoBehaviour {

	public GameObject checkBtn_OneStart;
	public GameObject checkBtn_TwoStart;
	public GameObject checkBtn_SecStart;
	public GameObject checkBtn_FouStart;
	public GameObject checkBtn_FivStart;
	public GameObject RadioBtn_Acs;
	public GameObject RadioBtn_Desc;
	public GameObject RadioBtn_start;
	public GameObject RadioBtn_lv;
	public GameObject RadioBtn_atk;
	public GameObject RadioBtn_Def;
	
	/// <summary>
	/// Check-mark sprites cached by SetBtn; each one is enabled while its option is selected.
	/// </summary>
	private UIFilledSprite FS_OneStart;
	private UIFilledSprite FS_TwoStart;
	private UIFilledSprite FS_SecStart;
	private UIFilledSprite FS_FouStart;
	private UIFilledSprite FS_FivStart;
	private UIFilledSprite FS_Acs;
	private UIFilledSprite FS_Desc;
	private UIFilledSprite FS_start;
	private UIFilledSprite FS_lv;
	private UIFilledSprite FS_atk;
	private UIFilledSprite FS_Def;

	/// <summary>
	/// Item kind passed to F_SetShowInfo as its integer value, e.g. "2" selects defEqu; it decides
	/// which sort-key buttons SetSelItem disables.
	/// </summary>
	public enum EM_SelectType
	{
		human,
		atkEqu,
		defEqu,
		zuoQi,
		faBao
	}

	private enum EM_SelectOrd
	{
		acs,
		desc
	}
	
	private enum EM_SelectGrp
	{
		start,
		lv,
		atk,
		def
	}

	private EM_SelectType m_selectStyle;
	/// <summary>
	/// The order and key start at their first members, so the dialog opens sorting ascending by
	/// star.
	/// </summary>
	private EM_SelectOrd m_ordStyle;
	private EM_SelectGrp m_grpStyle;

	/// <summary>
	/// All five star filters start checked, and the click handlers keep at least one checked from
	/// then on.
	/// </summary>
	private bool m_oneStart = true;
	private bool m_twoStart = true;
	private bool m_secStart = true;
	private bool m_fouStart = true;
	private bool m_fivStart = true;
	private GameObject m_eventMgr;
	private string m_sql;

	private string StarLV = string.Empty;
	private string SortTurn = string.Empty;
	private string SortKey = string.Empty;

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// par must parse as an int, or int.Parse throws FormatException. SetBtn has to run before
	/// ShowSelInfo, which dereferences the cached sprites.
	/// </summary>
	public void F_SetShowInfo(string par)
	{
		SetBtn();
		m_selectStyle = (EM_SelectType)int.Parse(par);
		SetSelItem();
		ShowSelInfo();
	}

	private void SetBtn()
	{
		// Takes the second UIFilledSprite found under each button as its check mark; a button with
		// fewer than two throws IndexOutOfRangeException.
		UIFilledSprite[] filValue;
		filValue = checkBtn_OneStart.GetComponentsInChildren<UIFilledSprite>();
		FS_OneStart = filValue[1];
		filValue = checkBtn_TwoStart.GetComponentsInChildren<UIFilledSprite>();
		FS_TwoStart = filValue[1];
		filValue = checkBtn_SecStart.GetComponentsInChildren<UIFilledSprite>();
		FS_SecStart = filValue[1];
		filValue = checkBtn_FouStart.GetComponentsInChildren<UIFilledSprite>();
		FS_FouStart = filValue[1];
		filValue = checkBtn_FivStart.GetComponentsInChildren<UIFilledSprite>();
		FS_FivStart = filValue[1];
		filValue = RadioBtn_Acs.GetComponentsInChildren<UIFilledSprite>();
		FS_Acs = filValue[1];
		filValue = RadioBtn_Desc.GetComponentsInChildren<UIFilledSprite>();
		FS_Desc = filValue[1];
		filValue = RadioBtn_start.GetComponentsInChildren<UIFilledSprite>();
		FS_start = filValue[1];
		filValue = RadioBtn_lv.GetComponentsInChildren<UIFilledSprite>();
		FS_lv = filValue[1];
		filValue = RadioBtn_atk.GetComponentsInChildren<UIFilledSprite>();
		FS_atk = filValue[1];
		filValue = RadioBtn_Def.GetComponentsInChildren<UIFilledSprite>();
		FS_Def = filValue[1];
	}

	private void SetSelItem()
	{
		// Only the attack and defense sort buttons are affected; human has no case, so all four
		// sort keys stay usable.
		switch(m_selectStyle)
		{
			
			case EM_SelectType.atkEqu:{
				DisAbleBtn(RadioBtn_Def);
				RadioBtn_Def.SetActiveRecursively(false);
				break;}
				
			case EM_SelectType.defEqu:{
				DisAbleBtn(RadioBtn_atk);
				// With the attack button disabled, the defense button is moved to a fixed local
				// position.
				RadioBtn_Def.transform.localPosition = new Vector3(139,5,-1);
				break;}
				
			case EM_SelectType.zuoQi:
			case EM_SelectType.faBao:{
				DisAbleBtn(RadioBtn_atk);
				DisAbleBtn(RadioBtn_Def);
				break;}
        }
			
	}
	/// <summary>
	/// 设置选框
	/// </summary>
	/// <param name="btn">Button.</param>
	private void DisAbleBtn(GameObject btn)
	{
		// Turning off the collider stops clicks from reaching the button; its sprites and one
		// label are then hidden while the object itself stays active.
		btn.GetComponent<BoxCollider>().enabled = false;
		UIFilledSprite[] filValue;
		filValue = btn.GetComponentsInChildren<UIFilledSprite>();
		for (int i=0; i<filValue.Length; ++i)
		{
			filValue[i].enabled = false;
		} 
		btn.GetComponentInChildren<UILabel>().enabled = false;
	}

	/// <summary>
	/// 显示选择的内容
	/// </summary>
	private void ShowSelInfo()
	{
		// Redraws every check mark from the state fields; order and key act as radio groups, so
		// exactly one sprite in each group ends up enabled.
		FS_OneStart.enabled 	= m_oneStart;
		FS_TwoStart.enabled		= m_twoStart;
		FS_SecStart.enabled 	= m_secStart;
		FS_FouStart.enabled		= m_fouStart;
		FS_FivStart.enabled 	= m_fivStart;

		switch(m_ordStyle)
		{
			case EM_SelectOrd.acs:{
				FS_Acs.enabled 	=  true;
				FS_Desc.enabled	=  false;
				break;}
			case EM_SelectOrd.desc:{
				FS_Acs.enabled  = false;
				FS_Desc.enabled	= true;
				break;}
        }

		switch(m_grpStyle)
		{
			case EM_SelectGrp.atk:{
				FS_atk.enabled 	=  true;
				FS_start.enabled =  false;
				FS_lv.enabled	=  false;
				FS_Def.enabled	=  false;
				break;}
				
			case EM_SelectGrp.def:{
				FS_Def.enabled 	=  true;
				FS_start.enabled =  false;
				FS_atk.enabled	=  false;
				FS_lv.enabled	=  false;
				break;}

			case EM_SelectGrp.lv:{
				FS_lv.enabled 	=  true;
				FS_start.enabled =  false;
				FS_atk.enabled	=  false;
				FS_Def.enabled	=  false;
				break;}
				
			case EM_SelectGrp.start:{
				FS_start.enabled =  true;
				FS_lv.enabled	=  false;
				FS_atk.enabled	=  false;
				FS_Def.enabled	=  false;
				break;}
        }

	}

	void Click_Ok()
	{
		// m_sql is rebuilt first, then the return string; e.g. stars 1 and 3, descending, by level
		// gives "1,3&2&2".
		countSql();
		// The tag lookup runs on each click; with no object tagged EventManager this throws
		// NullReferenceException.
		m_eventMgr = GameObject.FindGameObjectWithTag("EventManager");
		string retStr = F_CountStarLv() + F_CountSortTurn() + F_CountSortKey();
		m_eventMgr.GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK,retStr);
	}

	void Click_cancel()
	{
		m_eventMgr = GameObject.FindGameObjectWithTag("EventManager");
		m_eventMgr.GetComponent<AlertMgr>().F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel,string.Empty);
	}

	void Click_MUoneStart()
	{
		//最后一个星级不能反选
		if(m_oneStart == true && getStartCheckNum() <= 1)
		{
			return;
		}
		m_oneStart = !m_oneStart;
		ShowSelInfo();
	}

	void Click_MUtwoStart()
	{
		// Same guard as in the one-star handler and repeated in all five: with only two-star
		// checked the count is 1 and the click is ignored, so the star filter is never empty.
		if(m_twoStart == true && getStartCheckNum() <= 1)
		{
			return;
		}
		m_twoStart = !m_twoStart;
		ShowSelInfo();
	}
	void Click_MUsecStart()
	{
		if(m_secStart == true && getStartCheckNum() <= 1)
		{
			return;
		}
		m_secStart = !m_secStart;
		ShowSelInfo();
	}
	void Click_MUfouStart()
	{
		if(m_fouStart == true && getStartCheckNum() <= 1)
		{
			return;
		}
		m_fouStart = !m_fouStart;
		ShowSelInfo();
	}
	void Click_MUfivStart()
	{
		if(m_fivStart == true && getStartCheckNum() <= 1)
		{
			return;
		}
		m_fivStart = !m_fivStart;
		ShowSelInfo();
	}

	void Click_OrdAsc()
	{
		// Clicking the option that is already selected does nothing, so no redraw happens.
		if(m_ordStyle != EM_SelectOrd.acs)
		{
			m_ordStyle = EM_SelectOrd.acs;
			ShowSelInfo();
		}
	}
	void Click_OrdDesc()
	{
		if(m_ordStyle != EM_SelectOrd.desc)
		{
			m_ordStyle = EM_SelectOrd.desc;
			ShowSelInfo();
		}
	}

	void Click_ByStart()
	{
		if(m_grpStyle != EM_SelectGrp.start)
		{
			m_grpStyle = EM_SelectGrp.start;
			ShowSelInfo();
		}
	}

	void Click_ByLv()
	{
		if(m_grpStyle != EM_SelectGrp.lv)
		{
			m_grpStyle = EM_SelectGrp.lv;
			ShowSelInfo();
		}
	}

	void Click_ByAtk()
	{
		if(m_grpStyle != EM_SelectGrp.atk)
		{
			m_grpStyle = EM_SelectGrp.atk;
			ShowSelInfo();
		}
	}

	void Click_ByDef()
	{
		if(m_grpStyle != EM_SelectGrp.def)
		{
			m_grpStyle = EM_SelectGrp.def;
			ShowSelInfo();
		}
	}

	void countSql()
	{
		m_sql = string.Empty;
		// isFindLv and findKuoHao are set together: the first checked star opens the parenthesis
		// and each later one is preceded by " or ".
		bool findKuoHao = false;
		bool isFindLv = false;
		
		if(m_oneStart == true)
		{
			if(isFindLv == false)
			{
				isFindLv = true;
				m_sql += "(";
				findKuoHao = true;
			}
			else
			{
				m_sql += " or ";
			}
			m_sql += " start = 1 ";
		}
		
		if(m_twoStart == true)
		{
			if(isFindLv == false)
			{
				isFindLv = true;
				m_sql += "(";
				findKuoHao = true;
			}
			else
			{
				m_sql += " or ";
			}
			m_sql += " start = 2 ";
		}
		
		if(m_secStart == true)
		{
			if(isFindLv == false)
			{
				isFindLv = true;
				m_sql += "(";
				findKuoHao = true;
			}
			else
			{
				m_sql += " or ";
			}
			m_sql += " start = 3 ";
		}
		
		if(m_fouStart == true)
		{
			if(isFindLv == false)
			{
				isFindLv = true;
				m_sql += "(";
				findKuoHao = true;
			}
			else
			{
				m_sql += " or ";
			}
			m_sql += " start = 4 ";
		}
		
		if(m_fivStart == true)
		{
			if(isFindLv == false)
			{
				isFindLv = true;
				m_sql += "(";
				findKuoHao = true;
			}
			else
			{
				m_sql += " or ";
			}
			m_sql += " start = 5 ";
		}
		
		// Because the click guards keep at least one star checked, the group is closed here
		// whenever those guards are the only path that changes the flags.
		if(findKuoHao == true)
		{
			m_sql += " ) ";
		}
		// Example: stars 1 and 3, sort by level, descending yields "( start = 1 or start = 3 )
		// ORDER by lv desc", give or take spacing; attack and defense sort on maxAtk and maxDef.
		switch(m_grpStyle)
		{
			case EM_SelectGrp.start:{
				m_sql += " ORDER by start ";
				break;}
				
			case EM_SelectGrp.lv:{
				m_sql += " ORDER by lv ";
				break;}
				
			case EM_SelectGrp.atk:{
				m_sql += " ORDER by maxAtk ";
				break;}

			case EM_SelectGrp.def:{
				m_sql += " ORDER by maxDef ";
				break;}
		}

		switch(m_ordStyle)
		{
			case EM_SelectOrd.acs:{
				m_sql += " asc";
				break;}

			case EM_SelectOrd.desc:{
				m_sql += " desc";
				break;}
		}
	}

	/// <summary>
	/// Counts checked star boxes, from 0 to 5, for the unchecking guards.
	/// </summary>
	private int getStartCheckNum()
	{
		int ret = 0;
		if(m_oneStart == true)
		{
			ret ++;
		}
		
		if(m_twoStart == true)
		{
			ret ++;
		}
		
		if(m_secStart == true)
		{
			ret ++;
		}
		
		if(m_fouStart == true)
		{
			ret ++;
		}

		if(m_fivStart == true)
		{
			ret ++;
		}
		return ret;
	}

	private string F_CountStarLv()
	{
		StarLV = string.Empty;
		if(m_oneStart == true)
		{
			StarLV += "1,";
		}
		
		if(m_twoStart == true)
		{
			StarLV += "2,";
		}
		
		if(m_secStart == true)
		{
			StarLV += "3,";
		}
		
		if(m_fouStart == true)
		{
			StarLV += "4,";
		}
		
		if(m_fivStart == true)
		{
			StarLV += "5,";
		}

		// Trims the trailing comma, e.g. "1,3," becomes "1,3"; the check avoids Substring with
		// length -1 on an empty string.
		if(m_oneStart == true || m_twoStart == true || m_secStart == true || m_fouStart == true || m_fivStart == true)
		{
			StarLV = StarLV.Substring(0,StarLV.Length - 1);
		}

		return StarLV;
	}

	private string F_CountSortTurn()
	{
		// Order code after "&": 1 for ascending, 2 for descending.
		SortTurn = "&";
		switch(m_ordStyle)
		{
			case EM_SelectOrd.acs:{
				SortTurn += "1";
				break;}
			case EM_SelectOrd.desc:{
				SortTurn += "2";
				break;}
		}
			
		return SortTurn;
	}

	private string F_CountSortKey()
	{
		// Key code after "&": 1 star, 2 level, 3 attack, 4 defense, set by explicit cases rather
		// than taken from the enum value.
		SortKey = "&";
		switch(m_grpStyle)
		{
			case EM_SelectGrp.atk:{
				SortKey += "3";
				break;}
				
			case EM_SelectGrp.def:{
				SortKey += "4";
				break;}
				
			case EM_SelectGrp.start:{
				SortKey += "1";
				break;}
				
			case EM_SelectGrp.lv:{
				SortKey += "2";
				break;}
        }
			
		return SortKey;
	}
}
