/*
 * Lays out gallery tiles in a four-column grid and pages through them. F_ShowListInfo sets the
 * page size, resets state and the item total for the category and tab through InitMaxCountNum,
 * computes the page count, and draws the first page through NextPage_OnClick. The paging callbacks
 * share m_InfoCount, the end index of the drawn page, and n_CurrCount, the item count on that
 * page. Each callback fetches ids by index from the card or config database, checks ownership in
 * the gallery database, and spawns tiles through showInfo before updating the button sprites and
 * the page label. AddMoreInfo and ShowMoreBtn instead append batches and place a "more" button
 * below the grid.
 */
using UnityEngine;


// 展示查看卡牌，装备，技能的信息 @1
public class TuJianListPanelMgr : MonoBehaviour
{
	public GameObject Pre_Info;
	public GameObject Pre_MoreBtn;
	public GameObject Pre_NextBtn;
	public GameObject Pre_LastBtn;
	public GameObject Pre_PageLabel;
	
	private GameObject m_MoreBtn = null;
	
	//分页数
	private int m_InfoCount = 0;		//当前以显示的信息个数
	private int m_TempMaxCount = 0;		//直属于判断是否需要显示

	/// <summary>
	/// Overwritten on each F_ShowListInfo with the caller's count.
	/// </summary>
	private int m_PageCount = 12;
	private int m_CardMaxNum = 0;		//显示武将最大个数
	private int n_CurrCount = 0;		//当前页显示的个数
	private int n_countOfPage = 0;		//总页数
	
	//galleryBtn偏移量
	private float m_startPosX = -236;
	private float m_startPosY = 212;
	private float m_LineSpace = 156;
	private float m_ColumnSpacing = 196;
	private float m_MoreBtnSpace = -50;
	
	private bool m_isShowMoreBtn = false;		//是否需要显示公有坑爹的“下一页”按钮
	public int PageCount
	{
			get {
				return m_PageCount;
			}
			set {
				if(value != m_PageCount)
					m_PageCount = value;
				}
		}
	
	private TuJianView.EM_TuJianStyle m_TuJianStyle;
	private EM_SJStyle m_SJStyle;
	private EM_ZBStyle m_ZBStyle;
	private EM_JNStyle m_JNStyle;
	private DBManager m_DBMgr;
	
	//显示查看武将、装备、技能的信息 @1
	public void F_ShowListInfo(TuJianView.EM_TuJianStyle style, int nSelIndex, int count)
	{
		if (m_DBMgr == null)
			m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		
		m_PageCount = count;
		InitMaxCountNum(style, nSelIndex);
		// Ceiling division: for example, 30 items with a page size of 12 gives 2 + 1 = 3 pages; a
		// page size of zero would throw DivideByZeroException.
		n_countOfPage = m_CardMaxNum / m_PageCount + (m_CardMaxNum % m_PageCount > 0 ? 1 : 0);
		// With m_InfoCount reset to 0 by InitMaxCountNum, this draws page one.
		NextPage_OnClick();
	}
	
	//上一页按钮回调函数
	private void LastPage_OnClick() {
		int id = 0;
		bool isHas = false;
		
		// Only moves back when at least one page lies before the current one.
		if (m_InfoCount - n_CurrCount > 0)
		{
			// Rewinds to the start of the previous page. For example, with 30 items and pages of
			// 12, the last page has m_InfoCount 30 and n_CurrCount 6, so this gives 30 - 6 - 12 =
			// 12, which is where page two starts.
			m_InfoCount = m_InfoCount - n_CurrCount -m_PageCount;
		}
		else 
		{
			return;
		}
		CleanListInfo();
		
		// m_InfoCount is now the start of the page being drawn; any start of at least one page
		// size means an earlier page still exists.
		if (m_InfoCount - m_PageCount >= 0)
		{
			Pre_LastBtn.GetComponent<UIFilledSprite>().spriteName = "NextBtnSpr";
			
		}
		else 
		{
			Pre_LastBtn.GetComponent<UIFilledSprite>().spriteName = "NextBtnSpr_Dis";
		}
		
		
		// Always draws a full page, since every page before the last is full.
		for (int i = m_InfoCount; i < m_PageCount + m_InfoCount; i++) 
		{
			switch (m_TuJianStyle) 
			{
			case TuJianView.EM_TuJianStyle.human:
				id = m_DBMgr.m_CardDB.F_TuJianHumanList(i, m_SJStyle);
				isHas = m_DBMgr.m_GalleryDB.F_IsCardHaved(id);
				
				break;
			case TuJianView.EM_TuJianStyle.equ:
				id = m_DBMgr.m_CardDB.F_TuJianEquList(i, m_ZBStyle);
				isHas = m_DBMgr.m_GalleryDB.F_IsEquHaved(id);
				
				break;
			case TuJianView.EM_TuJianStyle.skill:
				id = m_DBMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillByIndex(i, m_JNStyle);
				isHas = m_DBMgr.m_GalleryDB.F_IsSkillHaved(id);
				
				break;
			default:
				break;
			}
			
			// The slot index is relative to the page start, so tiles fill the grid from its
			// top-left.
			showInfo(id, isHas, i-m_InfoCount);
		}
		
		// Moves m_InfoCount back to the end of the page just drawn.
		n_CurrCount = m_PageCount;
		m_InfoCount += n_CurrCount;
		
		// After moving back a later page exists, so the end is below the total and the next button
		// is shown enabled.
		if (m_InfoCount <= m_CardMaxNum)
		{
			Pre_NextBtn.GetComponent<UIFilledSprite>().spriteName = "NextBtnSpr";
		}
		else 
		{
			Pre_NextBtn.GetComponent<UIFilledSprite>().spriteName = "NextBtnSpr_Dis";
		}
		SetPageNum();
		
	}
	
	//当前页显示的个数
	private int CountOver()
	{
		int countNum = 0;
		
		// For example, with 30 items and pages of 12, a page starting at 24 holds 30 - 24 = 6
		// items. The count is also stored in n_CurrCount, which LastPage_OnClick uses to rewind.
		if (m_InfoCount + m_PageCount <= m_CardMaxNum) 
		{
			countNum = m_PageCount;
		}
		else 
		{
			countNum = m_CardMaxNum - m_InfoCount;
		}
		n_CurrCount = countNum;
		
		return countNum;
	}
	
	
	//下一页按钮回调函数
	private void NextPage_OnClick() {
		int id = 0;
		bool isHas = false;
		
		//处理最大页缺武将问题
		if (0 >= m_CardMaxNum || m_InfoCount >= m_CardMaxNum) 
		{
			return;
		}
		//清除已显示的武将Tag
		
		if (m_InfoCount > 0) {
			CleanListInfo();
		}
		
		// m_InfoCount is still the start of the page being drawn, so the previous button is
		// enabled from page two onward.
		if (m_InfoCount - m_PageCount >= 0)
		{
			Pre_LastBtn.GetComponent<UIFilledSprite>().spriteName = "NextBtnSpr";
		}
		else 
		{
			Pre_LastBtn.GetComponent<UIFilledSprite>().spriteName = "NextBtnSpr_Dis";
		}
		
		int num = m_InfoCount;
		//显示武将的信息
		for (int i = CountOver() + m_InfoCount; num < i; num++) 
		{
			switch (m_TuJianStyle) 
			{
			case TuJianView.EM_TuJianStyle.human:
				id = m_DBMgr.m_CardDB.F_TuJianHumanList(num, m_SJStyle);
				isHas = m_DBMgr.m_GalleryDB.F_IsCardHaved(id);
				
				break;
			case TuJianView.EM_TuJianStyle.equ:
				id = m_DBMgr.m_CardDB.F_TuJianEquList(num, m_ZBStyle);
				isHas = m_DBMgr.m_GalleryDB.F_IsEquHaved(id);
				
				break;
			case TuJianView.EM_TuJianStyle.skill:
				id = m_DBMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillByIndex(num, m_JNStyle);
				isHas = m_DBMgr.m_GalleryDB.F_IsSkillHaved(id);
				print("IsSkillHaved[" + id + "] = " + isHas);
				break;
			default:
				break;
			}
			
			showInfo(id, isHas, num - m_InfoCount);
		}
		
		m_InfoCount += n_CurrCount;
		// A strict comparison, so the page that reaches the total disables the next button.
		if ( m_InfoCount < m_CardMaxNum) 
		{
			Pre_NextBtn.GetComponent<UIFilledSprite>().spriteName = "NextBtnSpr";
		}
		else 
		{
			Pre_NextBtn.GetComponent<UIFilledSprite>().spriteName = "NextBtnSpr_Dis";
		}
		
		//标记上一下里显示的第几页以及总的就能显示数量页数
		SetPageNum();
		
	}
	// 设置当前页数值
	private void SetPageNum()
	{
		// A full page's number is end / page size, so 24 / 12 = 2. A short last page would floor
		// too low, so when the end equals the total the label shows the page count instead, giving
		// "3/3" for 30 of 30.
		Pre_PageLabel.GetComponent<UILabel>().text = ((m_InfoCount == m_CardMaxNum) ? n_countOfPage : m_InfoCount / m_PageCount) + "/" + n_countOfPage;
	}
	
	// 添加更多的信息 @1
	private void AddMoreInfo()
	{
		// Picks the end of the batch. It is the total when the remaining items fit in one batch,
		// with no more button. Otherwise it is one page further, with the button shown. For
		// example, with 12 shown, pages of 12 and 30 items, the batch ends at 24.
		if (m_InfoCount >= m_CardMaxNum)
		{
			m_isShowMoreBtn = false;
			m_TempMaxCount = m_CardMaxNum;
		}
		else if (m_InfoCount + m_PageCount >= m_CardMaxNum)
		{
			m_isShowMoreBtn = false;
			m_TempMaxCount = m_CardMaxNum;
		}
		else
		{
			m_isShowMoreBtn = true;
			m_TempMaxCount = m_InfoCount + m_PageCount;
		}
		
		int id = 0;
		bool isHas = false;
		// Entries are read at m_InfoCount, which rises by one each step, so it stays in step with
		// i.
		for (int i =  m_InfoCount; i < m_TempMaxCount; ++i)
		{	
			switch (m_TuJianStyle)
			{
			case TuJianView.EM_TuJianStyle.human:
				id = m_DBMgr.m_CardDB.F_TuJianHumanList(m_InfoCount, m_SJStyle);
				isHas = m_DBMgr.m_GalleryDB.F_IsCardHaved(id);
				
				break;
			case TuJianView.EM_TuJianStyle.equ:
				id = m_DBMgr.m_CardDB.F_TuJianEquList(m_InfoCount, m_ZBStyle);
				isHas = m_DBMgr.m_GalleryDB.F_IsEquHaved(id);
				
				break;
			case TuJianView.EM_TuJianStyle.skill:
				id = m_DBMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillByIndex(m_InfoCount, m_JNStyle);
				isHas = m_DBMgr.m_GalleryDB.F_IsSkillHaved(id);

				break;
			default:
				break;
			}
			
			showInfo(id, isHas);
			m_InfoCount++;
		}
		
		ShowMoreBtn();
	}
	
	// 显示信息level的按钮 @1		！！！
	private void showInfo(int baseId, bool isHas,int index)
	{
		GameObject insObj = (GameObject)Instantiate(Pre_Info);
		TuJianInfoMgr tempMgr = insObj.GetComponent<TuJianInfoMgr>();
		if (tempMgr != null)
		{
			float x = 0f;
			float y = 0f;
			
			tempMgr.F_SetInfo(baseId, isHas);
			tempMgr.transform.parent = transform;
		
			// The column is index % 4 times m_LineSpace from -236, and the row is index / 4 times
			// m_ColumnSpacing down from 212. For example, index 5 gives (1·156 − 236, 212 − 1·196)
			// = (-80, 16).
			x = index%4 * m_LineSpace + m_startPosX;
			y = m_startPosY - index/4 * m_ColumnSpacing;
			tempMgr.transform.localPosition = new Vector3(x, y, -1);
			tempMgr.transform.localScale = new Vector3(1f, 1f, 1f);
			Destroy(insObj.GetComponent<UIPanel>());
		}		
	}
	
	// 显示信息level的按钮 @1		！！！
	private void showInfo(int baseId, bool isHas)
	{
		GameObject insObj = (GameObject)Instantiate(Pre_Info);
		TuJianInfoMgr tempMgr = insObj.GetComponent<TuJianInfoMgr>();
		if (tempMgr != null)
		{
			float x = 0f;
			float y = 0f;
			
			tempMgr.F_SetInfo(baseId, isHas);
			tempMgr.transform.parent = transform;
		
			// Same grid, but the slot is the absolute m_InfoCount, so appended tiles continue the
			// rows below earlier batches.
			x = m_InfoCount%4 * m_LineSpace + m_startPosX;
			y = m_startPosY - m_InfoCount/4 * m_ColumnSpacing;
			tempMgr.transform.localPosition = new Vector3(x, y, -1);
			tempMgr.transform.localScale = new Vector3(1f, 1f, 1f);
			Destroy(insObj.GetComponent<UIPanel>());
		}		
	}
	
	// 显示“更多”的按钮
	private void ShowMoreBtn()
	{
		if (m_isShowMoreBtn)
		{
			// The button is created once, reused across batches, and its UIButtonMessage is aimed
			// at this object.
			if (m_MoreBtn == null)
			{
				m_MoreBtn = (GameObject)Instantiate(Pre_MoreBtn);
				m_MoreBtn.transform.parent = transform;
				m_MoreBtn.transform.localScale = new Vector3(1f, 1f, 1f);
				m_MoreBtn.GetComponent<UIButtonMessage>().target = transform.gameObject;
			}
			
			// Places the button by the number of rows filled. With 24 items there are 6 rows, so y
			// = 212 - (1176 - 50) = -914.
			float y = m_startPosY - (m_InfoCount/4 * m_ColumnSpacing + m_MoreBtnSpace);
			m_MoreBtn.transform.localPosition = new Vector3(0f, y, -1);
		}
		else
		{
			if (m_MoreBtn != null)
			{
				Destroy(m_MoreBtn);
			}
			// The reference is cleared so that a later batch that needs the button creates a new
			// one.
			m_MoreBtn = null;
		}
	}
	// 更改图鉴当前显示的最大的数量属性 @1
	private void InitMaxCountNum(TuJianView.EM_TuJianStyle style, int nSelIndex)
	{
		m_InfoCount = 0;	
		m_TempMaxCount = 0;
		m_TuJianStyle = style;
		m_MoreBtn = null;
		m_isShowMoreBtn = false;
		
		//对UI里设置的值进行赋值
		switch (m_TuJianStyle)
		{
		case TuJianView.EM_TuJianStyle.human:
			m_SJStyle = (EM_SJStyle)nSelIndex;
			m_CardMaxNum = m_DBMgr.m_CardDB.F_TuJianHumanListNum(m_SJStyle);		
			break;
		case TuJianView.EM_TuJianStyle.equ:
			m_ZBStyle = (EM_ZBStyle)nSelIndex;
			m_CardMaxNum = m_DBMgr.m_CardDB.F_TuJianEquListNum(m_ZBStyle);		
			break;
		case TuJianView.EM_TuJianStyle.skill:
			m_JNStyle = (EM_JNStyle)nSelIndex;
			m_CardMaxNum = m_DBMgr.m_ConfigDB.m_TuJianConfig.F_GetSkillNum(m_JNStyle);
			break;
		}

		// m_TempMaxCount is read only by AddMoreInfo.
		if (m_CardMaxNum <= m_PageCount)
		{
			m_TempMaxCount = m_CardMaxNum;
		}
	}
	
	private void CleanListInfo()
	{
		// Index 0 is this object's own Transform, so only the child tiles are destroyed.
		Transform[] childList = gameObject.GetComponentsInChildren<Transform>();
		for(int i = 1; i < childList.Length; ++i)
		{
			Destroy(childList[i].gameObject);
		}
		GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>().OnLevelWasLoaded(1);
	}

}
